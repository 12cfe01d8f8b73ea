using System;
using System.Configuration;
using System.Windows.Forms;
using System.Drawing;
using commun;
using configuration.format;
namespace configuration
{
    public class OGestionInterface
    {
        private OConfig ConfCurr;
        public OConfig OConfCurr
        {
            get
            {
                return ConfCurr;
            }
            set
            {
                ConfCurr = value;
            }
        }

        private IniFile OIni = null;

        /// <summary>
        /// Constructeur
        /// </summary>
        public OGestionInterface() { }
        /// <summary>
        /// Initialisation des comboboxes
        /// </summary>
        /// <param name="OPeriode">Périodes</param>
        /// <param name="OAnnee">Années</param>
        public void InitCbTrim(ComboBox OPeriode, ComboBox OAnnee)
        {
            CreaAnnee(OAnnee);
            CreaPeriode(OPeriode, OAnnee);
        }

        /// <summary>
        /// Création des élements des comboboxs
        /// </summary>
        /// <param name="OPeriode">Periodes</param>
        /// <param name="OAnnee">Années</param>
        public void CreaPeriode(ComboBox OPeriode, ComboBox OAnnee)
        {
            string sPer = string.Empty;
            string sAnLib = string.Empty;
            int iPer = 0;
            try
            {
                sPer = RecupPer();
                if (sPer == "-1" || sPer == "-2" || sPer == "0" || sPer == "1")
                    sPer = "1";
                sAnLib = "Année";
                iPer = Convert.ToInt32(sPer);

                DateTime dt14jdebut, dt14jfin, dtLast;

                DateTime dt04japr = new DateTime(Convert.ToInt32(RenvoiAnnee(OAnnee)), 1, 4);
                dt14jdebut = RenvDimPrecSemDu4(new DateTime(Convert.ToInt32(RenvoiAnnee(OAnnee)), 1, 4)).AddDays(1);

                dtLast = dt04japr.AddMonths(iPer);
                dt14jfin = RenvDimPrecSemDu4(dtLast);

                for (int i = 0; i < configuration.format.OFmtInterface.Mois.Length; i += iPer)
                {
                    OPeriode.Items.Add("Du " + dt14jdebut.Day
                    + " " + configuration.format.OFmtInterface.Mois[dt14jdebut.Month - 1]
                    + " au " + dt14jfin.Day
                    + " " + configuration.format.OFmtInterface.Mois[dt14jfin.Month - 1]
                    + " " + sAnLib
                    + Convert.ToString(i + iPer) + " mois)");
                    dtLast = dtLast.AddMonths(iPer);
                    dt14jfin = RenvDimPrecSemDu4(dtLast);
                }

                OPeriode.Items.Add("Du 1 Janvier au 31 Décembre " + sAnLib + " en cours");

            }
            catch (Exception ex)
            {
                throw new OException("Erreur dans CreaPeriode :" + Environment.NewLine + ex.Message, ex.InnerException);
            }
	


        }

        /// <summary>
        /// Rafraichissement de la combobox des périodes
        /// </summary>
        /// <param name="OPeriode"></param>
        public void RefreshCbTrim(ComboBox OPeriode, ComboBox OAnnee)
        {
            OPeriode.Items.Clear();
            OPeriode.Refresh();
            CreaPeriode(OPeriode, OAnnee);
        }

        /// <summary>
        /// Calcul du 4 - 14j
        /// </summary>
        /// <param name="dt4DuMois">date à calculer</param>
        /// <returns>date du 4 - 14j</returns>
        public DateTime RenvDimPrecSemDu4(DateTime dt4DuMois)
        {
            do
            {
                dt4DuMois = dt4DuMois.AddDays(-1);
            } while (dt4DuMois.DayOfWeek != DayOfWeek.Sunday);

            return dt4DuMois;
        }

        /// <summary>
        /// Création des éléments de la combobox des années
        /// </summary>
        /// <param name="OAnnee">combobox des années</param>
        public void CreaAnnee(ComboBox OAnnee)
        {
            try
            {
                int i = Convert.ToInt32(RecupAnRef());
                while (i <= DateTime.Now.Year + 1)
                {
                    OAnnee.Items.Add(i.ToString());
                    i++;
                }
            }
            catch (Exception ex)
            {
                throw new OException("Erreur dans CreaAnnee :" + Environment.NewLine + ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Accés au fichier de configuration et récupération de la valeur trimestre/mois/sem
        /// </summary>
        /// <returns>Valeur du paramètre</returns>
        private string RecupPer()
        {
            return System.Configuration.ConfigurationManager.AppSettings["NbMois"];
        }

        /// <summary>
        /// Accés au fichier de configuration et récupération de l'année de départ
        /// </summary>
        /// <returns>Valeur de l'année de départ</returns>
        private string RecupAnRef()
        {
            return System.Configuration.ConfigurationManager.AppSettings["AnneeDebut"];
        }

        /// <summary>
        /// Renvoi de l'année
        /// </summary>
        /// <param name="OAnnee">combobox année</param>
        /// <returns>valeur de l'année</returns>
        public string RenvoiAnnee(ComboBox OAnnee)
        {
            return RenvoiLib(OAnnee);
        }

        /// <summary>
        /// Renvoi de la périodes
        /// </summary>
        /// <param name="OPeriode">combobox périodes</param>
        /// <returns>valeur des périodes</returns>
        public string RenvoiPer(ComboBox OPeriode)
        {
            string valeur = OPeriode.Text;
            int val;
            if (valeur.Trim() != string.Empty && OPeriode.Items.Contains(valeur))
                val = (OPeriode.Items.IndexOf(valeur) + 1) * Convert.ToInt32(RecupPer());
            else
                val = (OPeriode.SelectedIndex + 1) * Convert.ToInt32(RecupPer());

            if (val < 0)
                val = 1;
            if (OPeriode.SelectedIndex == OPeriode.Items.Count - 1)
                val = 0;

            return val.ToString();
        }

        /// <summary>
        /// Renvoi du libellé des périodes
        /// </summary>
        /// <param name="OPeriode">combobox periode</param>
        /// <returns></returns>
        public string RenvoiPerLib(ComboBox OPeriode)
        {
            return RenvoiLib(OPeriode);
        }

        /// <summary>
        /// Renvoi du texte de l'élément selectionné
        /// </summary>
        /// <param name="OCombo"></param>
        /// <returns>Texte selectionné</returns>
        private string RenvoiLib(ComboBox OCombo)
        {
            string valeur = OCombo.Text;
            int i = OCombo.SelectedIndex;
            if (valeur.Trim() != string.Empty && OCombo.Items.Contains(valeur))
                valeur = OCombo.Items[OCombo.Items.IndexOf(valeur)].ToString();
            else if (i < 0)
                valeur = OCombo.Items[0].ToString();
            else
                valeur = OCombo.Items[OCombo.SelectedIndex].ToString();

            return valeur;
        }

        /// <summary>
        /// Fonction pour récupérer la couleur de fond de l'application
        /// </summary>
        /// <returns>La couleur indiquée dans le fichier de config</returns>
        public Color RecupBackGrdCfg()
        {
            Color col = System.Drawing.Color.FromKnownColor(KnownColor.Control);
            try
            {
                string[] elemcol ;
                elemcol = ConfigurationManager.AppSettings["FondApp"].Split(',');
                col = Color.FromArgb(Convert.ToByte(elemcol[0]), Convert.ToByte(elemcol[1]), Convert.ToByte(elemcol[2]));
            }
            catch
            {
            }
            return col;
        }


        /// <summary>
        /// Permet de récupérer le contenu d'un paramètre dans le fichier ini
        /// </summary>
        /// <param name="sParametre">Libellé du paramètre à récupérer</param>
        /// <returns>Contenu du paramètre</returns>
        public string RenvoiVariableIni(string sParametre)
        {
            if (OIni == null)
                OIni = new IniFile(OConfCurr.IniFile);
            return OIni.IniReadValue("PARAM", sParametre);
        }

        /// <summary>
        /// Permet de mettre à jour la valeur d'un paramètre du fichier ini
        /// </summary>
        /// <param name="sParametre">Libellé du paramètre à mettre à jour</param>
        /// <param name="sValeur">Valeur du paramètre à mettre à jour</param>
        public void EcritVariableIni(string sParametre, string sValeur)
        {
            if (OIni == null)
                OIni = new IniFile(OConfCurr.IniFile);

            OIni.IniWriteValue("PARAM", sParametre, sValeur);
        }


        public void Dispose()
        {
            
        }
    }
}
