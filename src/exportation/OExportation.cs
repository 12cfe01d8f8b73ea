/*
 * Builds the transmission archive for a run from its parameters and signatures. MajParam splits
 * the dot-separated parameters into facility, year and period, which name the archive and fill its
 * header. The caller must set sSgnAppli and sSgnDATIM before GenereExport, which writes them as
 * the generating application's signature and as the archive ID. OConfCurr supplies the export
 * folder, the work folder, the application name and the version, while AjoutExport passes extra
 * files to the base archive.
 */
using System;
using System.IO;
using System.Windows.Forms;
using PREFACE;
using Quatevia.Magiclib;
using commun;
using Quatevia.Outils.ZipLib;



namespace exportation
{
    public class OExportation : Quatevia.ePMSI.ePOPArchive
    {
        #region  Déclaration des variables selon concept

        #region session
        private configuration.OConfig MyConfig;
        private string SgnApp;
        private string SgnDAT;
        #endregion        
        #region variables devant etre declarees en plus pour objets (Concept)
        private string[] Param;
        private string NomExp;
        #endregion
        #endregion

        #region Declaration des constructeurs

        /// <summary>
        /// Constructeur
        /// </summary>
        public OExportation()
        {
            SgnApp = string.Empty;
            SgnDAT = string.Empty;
            #region variables devant etre initialise pour objets (Concept)
            // Three empty parts keep the accessors in range before MajParam; until then the
            // archive path is sDirExp\.EXP.
            Param = new string[] { string.Empty, string.Empty, string.Empty };
            NomExp = string.Empty;
            #endregion
        }

        #endregion

        #region Definition des Accesseurs

        #region session
        /// <summary>
        /// Accesseur Get Set OConfCurr
        /// </summary>
        public configuration.OConfig OConfCurr
        {
            get { return this.MyConfig; }
            set { this.MyConfig = value; }
        }

        /// <summary>
        /// Parameter positions: facility first, year second, period third.
        /// </summary>
        private string sFiness { get { return Param[0]; } }
        private string sPeriode { get { return Param[2]; } }
        private string sAnnee { get { return Param[1]; } }
        /// <summary>
        /// accesseur données calculées
        /// </summary>
        public string sNomExp { get { return OConfCurr.sDirExp + @"\" + NomExp + ".EXP"; } }
        
        public string sSgnAppli { get { return SgnApp; } set { SgnApp = value; } }        
        public string sSgnDATIM { get { return SgnDAT; } set { SgnDAT = value; } }        
        #endregion

        #endregion


        #region Mise à jour du paramétrage

        /// <summary>
        /// MajParam : Extraction du paramètre de traitement
        /// </summary>
        public void MajParam(string sParametres)
        {
            // Empty or null parameters keep the previous values. For "F.Y.P", NomExp becomes
            // "F.Y.P" and the archive becomes sDirExp\F.Y.P.EXP. With fewer than three parts,
            // reading sPeriode throws; any extra parts are ignored.
            if (sParametres != string.Empty && sParametres != null)
            {
                Param = sParametres.Split('.');
                NomExp = sFiness + "." + sAnnee + "." + sPeriode;
            }
        }

        #endregion

        #region Fonctions

        public void GenereExport()
        {
            // Any archive with the same name is removed first, so the build starts from an empty
            // file.
            if (File.Exists(sNomExp))
            {
                File.Delete(sNomExp);
            }
            try
            {
                this.Annee = sAnnee;
                this.Finess = sFiness;
                this.Periode = sPeriode;
                this.ArchiveFilePath = sNomExp;
                // These header values are fixed: target application, field, archive type and
                // definitive status.
                this.ApplicationCible = "SSR MCO";
                this.ChampPMSI = "ACCUEIL&HAD";
                this.TypeArchive = "RecueilUnivesel";
                this.Statut = "Définitif";
                this.ApplicationGeneratrice = OConfCurr.sAppli + "-" + OConfCurr.sVersion;
                this.SignatureApplicationGeneratrice = sSgnAppli;
                // The processing signature becomes the archive ID; if it was never set, it goes in
                // as an empty string.
                this.ArchiveID = sSgnDATIM;
                this.NbPartiesArchive = "1";
                this.NumeroArchive = "1";
                this.DatafileName = "MonoFichier.ZIP";
                // The work folder is passed with a trailing backslash.
                this.RepertoireTemporaire = OConfCurr.sDirWks + @"\";
                // Builds from the properties assigned above, so all of them must be set before
                // this call.
                this.construitArchive();
            }
            catch (Exception ex)
            {
                throw new OException("Erreur " + Environment.NewLine + ex.Message, ex);
            }
        }


        public void AjoutExport(string sFichier)
        {
            // Hands the file to the base archive's ajoutFichier.
            ajoutFichier(sFichier);
        }





        #endregion

        #region Element de la fonction Dispose selon Concept & autre

        /// <summary>
        /// Dispose des variables non typées
        /// </summary>
        public void Dispose()
        {
            // After this, MajParam must run again before the facility, year or period accessors
            // are read, because they index into Param.
            Param = null;
            if (OConfCurr != null) 
            {
                NomExp = null;
            }
        }

        #endregion

    }
}
