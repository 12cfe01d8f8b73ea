/*
 * Runs billing checks on a source file. ControlFact calls the native leclc routine and fails if it
 * returns nonzero. ControlFiness checks each record's geographic FINESS against a reference list
 * and appends each mismatch to a log. GestionFicFact renames that log after the processed file,
 * and GestionDelFic removes the working files. Initialise must be called first because the
 * constructor leaves the file names unset, and sFicUtil must be set before either check. The log
 * name in FicLog is shared state, changed both by its setter and by GestionFicFact.
 */
using System;
using System.Text;
using System.IO;

using commun;

using Quatevia.ControlFiness;

using System.Collections.Generic;
using System.Linq;


namespace traitement
{
    /// <summary>
    /// Classe de gestion des contrôles
    /// </summary>
    public class OControl
    {
        #region variables privées

        /// <summary>
        /// Fichier factures intermédiaire
        /// </summary>
        private string FicFactInter;

        /// <summary>
        /// Fichier log des contrôles de facturation
        /// </summary>
        private string FicLog;

        /// <summary>
        /// Fichier source
        /// </summary>
        private string FicEnt;
        /// <summary>
        /// Extension du log des contrôles de facturation
        /// </summary>
        private string ExtLog;
        /// <summary>
        /// Liste des finess
        /// </summary>
        private System.Collections.Generic.List<CtrlFiness> _lstFINESS;
        #endregion

        #region constructeur
        public OControl()
        : base()
        {
            // Extension added by GestionFicFact when it renames the log.
            ExtLog = ".ERR";
        }

        /// <summary>
        /// Native check routine exported with the cdecl convention; the four strings are the
        /// directory, the billing file, the temporary output name and a one-letter mode.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("lecletc.dll", EntryPoint = "leclc", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public extern static int leclc(string drep, string ficfacture, string ficfacttemp, string letter);
        #endregion

        #region méthodes public
        /// <summary>
        /// Initialisation des noms de fichiers
        /// </summary>
        public void Initialise()
        {
            // Sets the working file names; the log name set here has no prefix, unlike values
            // passed through the sFicFactLog setter.
            FicFactInter = "RSF_FACT_ANO.TXT";
            FicLog = "erreur.TXT";
        }

        #region Propriétés
        /// <summary>
        /// Fichier Factures temporaire contenant les VIDHOSP anonymisés : RSF_FACT_ANO.TXT
        /// </summary>
        public string sFicFactInter
        {
            get
            {
                return FicFactInter;
            }
        }

        /// <summary>
        /// Fichier source en première entrée => intermédiaire
        /// </summary>
        public string sFicUtil
        {
            get
            {
                return FicEnt;
            }

            set
            {
                FicEnt = value;
            }
        }

        /// <summary>
        /// Fichier Log des contrôles de facturation
        /// </summary>
        public string sFicFactLog
        {
            get
            {
                return FicLog;
            }

            set
            {
                // The setter adds a leading backslash and "ERRORS_" prefix, for example "X.ERR"
                // becomes "\ERRORS_X.ERR".
                FicLog = "\\ERRORS_" + value;
            }
        }

        public System.Collections.Generic.List<CtrlFiness> lstFINESS
        {
            get { return _lstFINESS;}
            set { _lstFINESS = value;}
        }
        #endregion

        /// <summary>
        /// lance l'outil de contrôle de facturation
        /// </summary>
        private int lance_controle(string sRep, string sFicFact, string sFicFactTemp, string sLetter)
        {
            try
            {
                // Exceptions raised while calling the native routine, such as a missing library or
                // entry point, are rethrown as OException.
                return leclc(sRep, sFicFact, sFicFactTemp, sLetter);
            }
            catch (Exception e)
            {
                throw new OException("Erreur lance_controle :" + e.Message);
            }
        }

        /// <summary>
        /// Contrôles de facturation
        /// </summary>
        public void ControlFact(string sDir)
        {
            // The directory is passed with a trailing backslash, with mode "f"; any nonzero return
            // code counts as a failed check.
            if (lance_controle(sDir + "\\", sFicUtil, "RSF_FACT_ANO.TXT", "f") != 0)
            {
                throw new OException("Erreur lors du contrôle de facturation sur le fichier RSF_FACT_ANO.TXT");
            }
        }

        /// <summary>
        /// Contrôles sur la validité du n° finess
        /// </summary>
        public void ControlFiness(string sDirRef, string sDirWork)
        {
            List<string> lstFinessJuridiqueTechnique = new List<string>();
            StringBuilder sFinessValue = new StringBuilder();
            StringBuilder sVidhosp = new StringBuilder();
            int nbLigneLue = 0;

            try
            {
                // The reference list is loaded from a file in the FINESS folder under sDirRef, and
                // only each entry's establishment number is kept.
                CtrlFinessSrv MyMgSrv = new CtrlFinessSrv(sDirRef + "\\FINESS\\ET_LIGNE.QUATEVIA");

                //on Charge la List <CtrlFiness>
                foreach (CtrlFiness c in MyMgSrv.LstFinessReferentiel)
                {
                    lstFinessJuridiqueTechnique.Add(c.NoFinessEta);
                }

                using (StreamReader sf = new StreamReader(sFicUtil, Encoding.Default))
                {
                    // The log is opened in append mode, so mismatches from repeated runs
                    // accumulate in the same file.
                    using (StreamWriter sf1 = new StreamWriter(sDirWork + sFicFactLog, true, Encoding.Default))
                    {
                        string sRead;

                        while ((sRead = sf.ReadLine()) != null)
                        {
                            // Line numbers start at 1 and are written into each log entry.
                            nbLigneLue++;
                            preface_ssr.domaine.RSF_ACE Struct_temp = preface_ssr.domaine.RSF_ACE.Typage(sRead);

                            sVidhosp.Clear();
                            sFinessValue.Clear();

                            if (Struct_temp.GetType() == typeof(preface_ssr.domaine.RSF_ACE_A_SSR))
                            {
                                // For A-type SSR records the entry number is read at fixed offset
                                // 39; other record types use the offset defined on
                                // RSF_ACE_autres_SSR.
                                sVidhosp.Append(sRead.Substring(39, preface_ssr.domaine.RSF_ACE_SSR.LG_NUM_ENTREE));
                            }
                            else
                            {
                                sVidhosp.Append(sRead.Substring(preface_ssr.domaine.RSF_ACE_autres_SSR.POS_NUM_ENTREE, preface_ssr.domaine.RSF_ACE_SSR.LG_NUM_ENTREE));
                            }

                            // The FINESS is taken at the geographic position for every record
                            // type.
                            sFinessValue.Append(sRead.Substring(preface_ssr.domaine.RSF_ACE.POS_FINESSGEO, preface_ssr.domaine.RSF_ACE.LG_FINESS));

                            // Blank FINESS values are skipped; otherwise the comparison is exact
                            // and untrimmed, so a value with padding that differs from the
                            // reference is logged as a mismatch.
                            if (sFinessValue.ToString().Trim() != string.Empty && !lstFinessJuridiqueTechnique.Contains(sFinessValue.ToString()))
                            {
                                //We write in erreur.txt
                                sf1.WriteLine(string.Format("Ligne {0} {1} {2} Finess {3}", nbLigneLue, Struct_temp.Format, sVidhosp.ToString(), sFinessValue.ToString()));
                            }
                        }
                    }
                }
                return;
            }
            catch
            {
                // Any failure, including a missing reference or source file, surfaces as an
                // OException with this fixed message.
                throw new OException("Erreur lors de l'extraction du log des contrôles de facturation -> fct ControlFiness");
            }
            finally
            {
                if (lstFinessJuridiqueTechnique != null) lstFinessJuridiqueTechnique.Clear();
                lstFinessJuridiqueTechnique = null;

                if (sFinessValue != null) sFinessValue.Clear();
                sFinessValue = null;

                if (sVidhosp != null) sVidhosp.Clear();
                sVidhosp = null;
            }
        }

        /// <summary>
        /// Renomme le fichier d'erreurs avec le nom du fichier a traiter
        /// </summary>
        public void GestionFicFact(string sDir, String sParam)
        {
            // When the log exists it is copied to "ERRORS_" plus the parameter plus ".ERR" in the
            // same directory, overwriting any earlier copy, and then deleted; for "X" the copy is
            // sDir + "ERRORS_X.ERR".
            string chemin = sDir + sFicFactLog;
            if (File.Exists(chemin))
            {
                System.IO.File.Copy(chemin, sDir + "ERRORS_" + sParam + ExtLog, true);    // pour diagnostic Dev
                System.IO.File.Delete(chemin);                                            // pour prod
                // After this, the setter stores "\ERRORS_" plus the parameter plus ".ERR" as the
                // log name, so a later call looks for the log under that name.
                sFicFactLog = sParam + ExtLog;
            }
        }

        /// <summary>
        /// Suppression des fichiers
        /// </summary>
        public void GestionDelFic(string sDir)
        {
            // Relies on Initialise having set sFicFactInter; the other names are fixed literals,
            // and the "erreur.TXT" delete does not follow any renamed log name.
            System.IO.File.Delete(sDir + sFicFactInter);                    //RSF_FACT_ANO.TXT
            System.IO.File.Delete(sDir + "erreur.TXT");                     //erreur.TXT
            System.IO.File.Delete(sDir + "msg_facture.txt");
            System.IO.File.Delete(sDir + "temp_facture.txt");
            System.IO.File.Delete(sDir + "temp_rum.txt");
        }
        
        #endregion

        #region destructeur
        /// <summary>
        /// Libère les ressources allouées
        /// </summary>
        public void Dispose()
        {
            //nettoyage
            FicFactInter=null;
            // Only clears the name fields; no files are deleted and the FINESS list is left as it
            // is.
            FicLog = null;
            FicEnt = null;
            ExtLog = null;
        }
        #endregion

    }
}
