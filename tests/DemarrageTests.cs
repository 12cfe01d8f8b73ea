/*
 * Checks startup configuration against the program's real output folder. It covers the year and
 * period lists filled into two combo boxes and the period code read back from a selection. It also
 * covers ini values written by one instance and read by another, and the version signature
 * compared with the stored one. The quarterly case fills the lists in a separate application
 * domain, so its altered config file applies only there.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PREFACE_SSR.Tests
{
    public class DemarrageTests : Programme
    {
        [Fact]
        public void Listes_annee_periode_et_parametres_ini()
        {
            var gst = new configuration.OGestionInterface { OConfCurr = NouvelleConfig() };
            var cbPeriode = new ComboBox();
            var cbAnnee = new ComboBox();
            gst.InitCbTrim(cbPeriode, cbAnnee);

            Assert.Equal("2020", cbAnnee.Items[0]);
            // The last year listed is the one after the current year, so this bound follows the
            // clock.
            Assert.Equal((DateTime.Now.Year + 1).ToString(), cbAnnee.Items[cbAnnee.Items.Count - 1]);
            // Twelve monthly periods of 2020, then the whole year
            Assert.Equal(13, cbPeriode.Items.Count);
            Assert.Equal("Du 30 Decembre au 2 Février Année1 mois)", cbPeriode.Items[0]);
            Assert.Equal("Du 1 Janvier au 31 Décembre Année en cours", cbPeriode.Items[12]);
            cbPeriode.SelectedIndex = 2;
            // For a monthly item the code is the index plus one, so index 2 gives "3"; the
            // whole-year item at index 12 gives "0".
            Assert.Equal("3", gst.RenvoiPer(cbPeriode));
            cbPeriode.SelectedIndex = 12;
            Assert.Equal("0", gst.RenvoiPer(cbPeriode));

            Assert.Equal(string.Empty, gst.RenvoiVariableIni("annee"));
            // A second write to the same key replaces the first, and a new instance over a new
            // config reads the stored value, so the value outlives the instance that wrote it.
            gst.EcritVariableIni("annee", "2023");
            gst.EcritVariableIni("annee", "2024");
            gst.EcritVariableIni("libtrim", "Du 1 Mars");
            var relu = new configuration.OGestionInterface { OConfCurr = NouvelleConfig() };
            Assert.Equal("2024", relu.RenvoiVariableIni("annee"));
            // Given that configuration, OTraitement exposes the libtrim value as its period label.
            Assert.Equal("Du 1 Mars", new traitement.OTraitement { OConf = relu.OConfCurr }.sLibPeriode);
        }

        [Fact]
        public void Periodes_trimestrielles_si_NbMois_vaut_3()
        {
            // The program's own config, NbMois set to 3, in a domain of its own
            string sConfig = Path.Combine(DossierTravail, "trimestres.config");
            File.WriteAllText(sConfig, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace("key=\"NbMois\" value=\"1\"", "key=\"NbMois\" value=\"3\""));
            // The new domain shares the base folder but reads the altered config; Unload in
            // finally removes it even if the callback or an assert throws.
            var domaine = AppDomain.CreateDomain("NbMois3", null, new AppDomainSetup { ApplicationBase = DossierAppli, ConfigurationFile = sConfig });
            try
            {
                domaine.DoCallBack(ListePeriodes);
                // Cumulated months 3, 6, 9, 12, then the whole year; the second period is month 6
                Assert.Equal("5 6", domaine.GetData("periodes"));
            }
            finally
            {
                AppDomain.Unload(domaine);
            }
        }

        /// <summary>
        /// Runs in the other domain and so cannot return a value; it stores the item count and the
        /// second item's code as one space-joined string in domain data.
        /// </summary>
        private static void ListePeriodes()
        {
            var gst = new configuration.OGestionInterface();
            var cbPeriode = new ComboBox();
            gst.InitCbTrim(cbPeriode, new ComboBox());
            cbPeriode.SelectedIndex = 1;
            AppDomain.CurrentDomain.SetData("periodes", cbPeriode.Items.Count + " " + gst.RenvoiPer(cbPeriode));
        }

        [Fact]
        public void Signature_concorde_puis_differe_si_un_fichier_signe_change()
        {
            // The expected value is the second semicolon-separated field of the first line of
            // signature.txt.
            string sSignature = File.ReadAllLines(Path.Combine(DossierAppli, "signature.txt"))[0].Split(';')[1];
            var trait = new traitement.OTraitement();
            Assert.Equal(sSignature, trait.CalcCtlVersion(NouvelleConfig()));

            // A copy of the program folder plus Tables/ciografts.txt lets one file be changed
            // without touching the real output; appending text to the copied executable must
            // change the computed signature.
            string sCopie = Path.Combine(DossierTravail, "appli");
            Directory.CreateDirectory(Path.Combine(sCopie, "Tables"));
            foreach (string sFic in Directory.GetFiles(DossierAppli))
                File.Copy(sFic, Path.Combine(sCopie, Path.GetFileName(sFic)));
            File.Copy(Path.Combine(DossierAppli, "Tables", "ciografts.txt"), Path.Combine(sCopie, "Tables", "ciografts.txt"));
            File.AppendAllText(Path.Combine(sCopie, "TRT_FILE.exe"), "modifié");
            Assert.NotEqual(sSignature, trait.CalcCtlVersion(NouvelleConfig(sCopie)));
        }
    }
}
