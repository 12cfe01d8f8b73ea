/*
 * Backs up one processing run and records an integrity signature for it. MajParam must run first,
 * because it builds the timestamped save name from the run parameters. CreaSauvegarde uses that
 * name to zip the input and output folders, and CreaFicSignDatim uses it to pick the run's files
 * and to label the version file. OConfCurr must be set before any of these, since every path comes
 * from it. The signature is kept in sSngDATIM and written, with sSngCNAM, to SIGDATIM.TXT in the
 * output backup folder, which Dispose deletes again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PREFACE;
using Quatevia.Outils.ZipLib;
using commun;
using Quatevia.ePMSI;

namespace sauvegarde
{
    /// <summary>
    /// Each backup sets the inherited FolderToZip and ZipFileName and then calls ZipFolder, so the
    /// two settings must be assigned together before every zip.
    /// </summary>
    public class OSauvegarde : QuateviaZipNetLib
    {
        #region  Déclaration des variables selon concept 
        
        /// <summary>
        /// Relative archive names set by MajParam; each starts with a backslash so it can be
        /// appended directly to the backup folder path.
        /// </summary>
        private string sNomSauvIn, sNomSauvOut;
        /// <summary>
        /// Raw run parameters; CreaFicSignDatim keeps only the files whose name starts with this
        /// value.
        /// </summary>
        private string ParamTrait;
        #region session
        private string SIGDATIM , SIGCNAM;
        private configuration.OConfig CnfCurr;
        #endregion
        #region variables devant etre declarees en plus pour objets (Concept)
        /// <summary>
        /// _sNomSauv is the parameters plus the timestamp, shared by both archive names and the
        /// version file.
        /// </summary>
        private string _sNomSauv, _sDateTt, _sParametres;
        #endregion

        #endregion

        #region Declaration des constructeurs

        /// <summary>
        /// Constructeur
        /// </summary>
        public OSauvegarde()
        {
            #region variables devant etre initialise pour objets (Concept)

            SIGDATIM = string.Empty;
            SIGCNAM = string.Empty;
            _sNomSauv = string.Empty;
            _sDateTt = string.Empty;
            _sParametres = string.Empty;
            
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
            get { return this.CnfCurr; }
            set { this.CnfCurr = value; }
        }
        public string sFicSIGDATIM
        {
            // Reads OConfCurr, so it fails until a configuration has been assigned.
            get { return OConfCurr.sDirSauvOut + "\\SIGDATIM.TXT"; }
        }
        public string sSngDATIM
        {
            get { return SIGDATIM; }
            set { SIGDATIM = value; }
        }
        public string sSngCNAM
        {
            get { return SIGCNAM; }
            set { SIGCNAM = value; }
        }
        #endregion

        #endregion

        #region Mise à jour du paramétrage

        /// <summary>
        /// MajParam : Extraction du paramètre de traitement
        /// </summary>
        public void MajParam(string sParametres)
        {
            // With parameters "P" and a run at 09:05:03, _sNomSauv becomes "P.ddMMyyyy090503" and
            // the archives end in ".IN.ZIP" and ".OUT.ZIP". Calling again takes a new timestamp
            // and replaces all these names.
            _sDateTt = CalcDateHeurTt();
            _sParametres = sParametres;
            _sNomSauv = _sParametres + "." + _sDateTt;
            sNomSauvIn = "\\" + _sNomSauv + ".IN.ZIP";
            sNomSauvOut = "\\" + _sNomSauv + ".OUT.ZIP";
            ParamTrait = sParametres;
        }

        #endregion

        #region Fonctions
        /// <summary>
        /// Initialise
        /// </summary>
        public void Initialise()
        {

        }

        /// <summary>
        /// Calcul de l'horodatage du traitement
        /// </summary>
        private string CalcDateHeurTt()
        {
            char[] Sep = {'/',':'};
            DateTime Dat = DateTime.Now;
            // Splitting on the separators leaves the day, month and year pieces, which the format
            // has already padded to fixed widths.
            string[] DatTT = Dat.Date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture).Split(Sep);


            // The result is 14 digits in the order ddMMyyyyHHmmss. At 9:05:03 the time part is
            // "090503", because the hours, minutes and seconds are each padded to two digits.
            return
                DatTT[0].PadLeft(2, '0')
                + DatTT[1].PadLeft(2, '0')
                + DatTT[2].PadLeft(4, '0')
                + Dat.Hour.ToString().PadLeft(2, '0')
                + Dat.Minute.ToString().PadLeft(2, '0')
                + Dat.Second.ToString().PadLeft(2, '0');
        }

        /// <summary>
        /// MajParam must have run, since both archive names come from it; the input folder is
        /// zipped before the output folder.
        /// </summary>
        public void CreaSauvegarde(string sDirIn, string sDirOut)
        {
            try
            {
                // sauvegarde des 2 répertoires
                this.FolderToZip = sDirIn;
                this.ZipFileName = OConfCurr.sDirSauv + sNomSauvIn;
                this.ZipFolder();
                // sauvegarde des 2 répertoires
                this.FolderToZip = sDirOut;
                this.ZipFileName = OConfCurr.sDirSauv + sNomSauvOut;
                this.ZipFolder();

            }
            catch (Exception ex)
            {
                // A failure in either zip is rethrown as OException with the original message
                // appended.
                throw new OException("Erreur De Création de Sauvegarde : " + Environment.NewLine + ex.Message, ex.InnerException);
            }
        }



      


        /// <summary>
        /// sauvegarde supplémentaire des EXP
        /// </summary>
        /// <param name="sDirIn"></param>
        /// <param name="sFicAAj"></param>
        public void AjoutSauvegarde(string sDirIn, string sFicAAj)
        {
            FileInfo FicSrc = new FileInfo(sFicAAj);
            // Copies the file into sDirIn under its own name, overwriting any file already there
            // with that name.
            File.Copy(FicSrc.FullName, sDirIn + "\\" + FicSrc.Name, true);
        }

        /// <summary>
        /// Collecte des fichiers contents dans la sauvegarde selon les fichiers de versions enregistrés
        /// </summary>
        public void CreaFicSignDatim(string[] sZipSauvIn, string[] sZipSauvOut)
        {
            // Fabrication table fichiers
            ArrayList Fics = new ArrayList();
            // repertoire propre à la fonction de traitement 
            string sDirTrait = OConfCurr.sDirWks + @"\___TEMP___";
            // alim Array
            Fics.AddRange(sZipSauvIn);
            // Both arrays hold full file paths, and input and output files are treated the same
            // way.
            Fics.AddRange(sZipSauvOut);
            // Repertoire de travail de la sauvegarde
            if (!Directory.Exists(sDirTrait)) 
            {
                Directory.CreateDirectory(sDirTrait);
            }

            
            try
            {
                // Passage des fichiers des sauvegardes dans le répertoire de travail
                for (int i = 0; i < Fics.Count; i++)
                {
                    // The last segment of the path is the bare file name, used both for filtering
                    // and as the copy's name.
                    string[] sPartiesChemin = Fics[i].ToString().Split('\\', '/');
                    string sFile = sPartiesChemin[sPartiesChemin.Length - 1];
                    // Recherche de fichiers spécifiques à exclure
                    // si fichiers de paramétrages sont récupérés 
                    if (!sFile.EndsWith(".UNI") &&
                        !sFile.EndsWith(".ERR") &&
                        !sFile.EndsWith(".EXP") &&
                        sFile.StartsWith(ParamTrait)) 
                    {
                        // Only files of this run (name starts with the parameters) that are not
                        // .UNI, .ERR or .EXP are copied. The copy does not overwrite, so a name
                        // that appears twice across the lists throws and stops the signature.
                        File.Copy(Fics[i].ToString(), sDirTrait + "\\" + sFile);
                    }
                }
                // calcul signature
                string[] FichierIN_OUT = Directory.GetFiles(sDirTrait);
                // Sorting by path makes the signature independent of the order in which the two
                // arrays were given.
                Array.Sort(FichierIN_OUT);
                sSngDATIM = ControlIntegrite.CalculVersion(FichierIN_OUT);

                // The version file carries both signatures and the dated save name, which ties the
                // signature to this backup.
                FichierVer SnchToWrite = new FichierVer(sSngDATIM, sSngCNAM, _sNomSauv);
                SnchToWrite.AjouterLigne("VersionApplication", OConfCurr.sVersion);
                SnchToWrite.Generer(new FileInfo(sFicSIGDATIM));
                //Ecrit sur disque Signatures des Fichiers en entrees et sorties de traitement

            }
            catch (Exception ex)
            {
                throw new OException("Erreur De Création de Signature Fichiers Session : " + Environment.NewLine + ex.Message, ex.InnerException);
            }
            finally
            {
                // suppression fichiers DATIM de travail
                DirectoryInfo Wks = new DirectoryInfo(sDirTrait);
                // This cleanup runs whether the signature succeeded or failed.
                foreach (FileInfo f in Wks.GetFiles())
                {
                    f.Delete();
                }
                Directory.Delete(sDirTrait);
            }
  
        }
        
        #endregion

        #region Element de la fonction Dispose selon Concept & autre

        /// <summary>
        /// Dispose des variables non typées
        /// </summary>
        public void Dispose()
        {
            sNomSauvIn = null;
            sNomSauvOut = null;
            if (OConfCurr != null)
            {
                // The version file is deleted only when a configuration is set, because its path
                // is built from that configuration.
                if (File.Exists(sFicSIGDATIM))
                {
                    File.Delete(sFicSIGDATIM);
                }
            }
        }

        #endregion
    }
}
