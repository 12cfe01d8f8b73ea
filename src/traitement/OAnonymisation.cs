/*
 * Produces anonymised output files from fixed-width records in two passes that share this object's
 * state. CreaAnoInter reads sFicUtil, passes each SSR stay record through the Magic anonymiser in
 * AnoEnrgt, derives a stay identifier with CalcIdSej, and writes one fixed-layout line per stay to
 * the temporary Ano.tmp file. CreaAno then reads sFicUtil, rewrites each known PRI record with
 * values taken in order from the sFicDelai file, and copies Ano.tmp into the .AN output, prefixing
 * each line with a FINESS. OCnfCurr, sFicUtil, sFicDelai and MajParam must be set first,
 * CreaAnoInter must run before CreaAno, and Dispose deletes the temporary files.
 */
using System;
using System.Text;

using System.IO;

#region Using Quatevia
using commun;
using commun.facture;

using Quatevia.PIVOINE.SERVICE;
#endregion

namespace traitement
{ 
    /// <summary>
    /// Classe de gestion de l'anonymisation
    /// </summary>
    public class OAnonymisation
	{
        #region Variables privées
        /// <summary>
        /// Configuration en cours
        /// </summary>
        private configuration.OConfig MyConfig;
        /// <summary>
        /// Fichier source :
        /// - de la première étape d'anonymisation
        /// - du calcul des ids_sejour et sdr
        /// </summary>
        private string FicEnt;

        /// <summary>
        /// Fichier en sortie de l'anonymisation :
        /// - au CD concernant le différé
        /// - à l'audit pour l'anonymisation définitive
        /// </summary>
        private string FicAnoDef;
        /// <summary>
        /// Fichier en sortie définitif de l'anonymisation
        /// </summary>
        private string FicAno;

        StringBuilder sbInter;

        /// <summary>
        /// Signature returned by the anonymiser for the record being processed; AnoEnrgt writes it
        /// and CreaAnoInter reads it straight after through AnoIntRecord.Init, so the two calls
        /// must stay in that order.
        /// </summary>
        string sSignCurr;

        /// <summary>
        /// Correspondence file read one line at a time by CreaAno, in step with the records that
        /// consume a line.
        /// </summary>
        string FicDelai;
        #endregion

        #region Constructeur
        /// <summary>
        /// Constructeur
        /// </summary>
        public OAnonymisation()
        : base()
        {
            sbInter = new StringBuilder(255);
        }
        #endregion

        #region Propriétés
        /// <summary>
        /// Configuration en cours
        /// </summary>
        public configuration.OConfig OCnfCurr
        {
            get
            {
                return MyConfig;
            }

            set
            {
                MyConfig = value;
            }
        }

        /// <summary>
        /// Fichier source en première entrée :
        /// - de la première étape d'anonymisation
        /// - du calcul des ids_sejour et sdr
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
        /// Fichier de correspondance pour les deux étapes de l'anonymisation
        /// </summary>
        public string sFicDelai
        {
            get
            {
                return FicDelai;
            }

            set
            {
                FicDelai = value;
            }
        }

        /// <summary>
        /// Fichier intermédiaire de la première étape d'anonymisation
        /// </summary>
        public string sFicAnoTemp
        {
            get
            {
                // The working directory from the configuration is joined to the name by plain
                // concatenation, so OCnfCurr must be set, or a NullReferenceException follows, and
                // sDirWks must already end with a separator.
                return OCnfCurr.sDirWks + "Ano.tmp";
            }
        }
        /// <summary>
        /// Fichier intermédiaire pour le croisement des AN soig et facturation
        /// </summary>
        public string sFicVidHosp
        {
            get
            {
                // Built the same way as sFicAnoTemp; within this class only Dispose uses it, to
                // delete the file.
                return OCnfCurr.sDirWks + "RSF_ANO.TXT";
            }
        }

        /// <summary>
        /// Fichier en sortie :
        /// - au CD concernant le différé
        /// - à l'audit pour l'anonymisation définitive
        /// </summary>
        public string sFicAnoDef
        {
            get
            {
                return FicAnoDef;
            }

            set
            {
                // The given value is wrapped into a file name, for example "123" becomes
                // "PRI123.TXT"; CreaAno prefixes it with the output directory.
                FicAnoDef = "PRI" + value + ".TXT";
            }
        }

        /// <summary>
        /// Fichier en sortie définitif de l'anonymisation
        /// </summary>
        public string sFicAno
        {
            get
            {
                return FicAno;
            }

            set
            {
                FicAno = "PRI" + value + ".AN"; 
            }
        }
        #endregion

        #region Méthodes public

        /// <summary>
        /// Derives both output file names from one parameter, for example "123" gives "PRI123.TXT"
        /// and "PRI123.AN"; call it before CreaAno.
        /// </summary>
        public void MajParam(string sParametres) 
        { 
            sFicAnoDef = sParametres;
            sFicAno = sParametres;
        }

        /// <summary>
        /// First pass: writes one anonymised line per SSR stay to sFicAnoTemp, overwriting any
        /// previous content, and ignores every other record type.
        /// </summary>
        public void CreaAnoInter()
        {
            string sChaine = string.Empty;
            AnoIntRecord Fmt = new AnoIntRecord();
            string sIdSej = string.Empty;
            
            try
            {

                using (StreamReader sf = new StreamReader(sFicUtil, Encoding.Default))
                {
                    using (StreamWriter sf2 = new StreamWriter(sFicAnoTemp, false, Encoding.Default))
                    {
                        while ((sChaine = sf.ReadLine()) != null)
                        {
                            // Only records whose typed object is exactly RSF_ACE_A_SSR are
                            // processed; the exact GetType comparison excludes derived types.
                            if (preface_ssr.domaine.RSF_ACE.Typage(sChaine).GetType() == typeof(preface_ssr.domaine.RSF_ACE_A_SSR))
                            {
                                // Séjour SSR
                                preface_ssr.domaine.RSF_ACE_A_SSR Fmt_Pre = preface_ssr.domaine.RSF_ACE_A_SSR.Parse(sChaine);
                                // AnoEnrgt sets sSignCurr, which Fmt.Init then reads, so the
                                // anonymisation call must come first.
                                AnoEnrgt(Fmt_Pre.RenvoiVidHosp());
                                Fmt.Init(sSignCurr);
                                // The 17-character anonymisat taken from the signature and the
                                // stay's entry date give a six-character identifier, five digits
                                // followed by a letter, or the fallback "99999A".
                                sIdSej = CalcIdSej(Fmt.sNumANO, Fmt_Pre.sDateEnt);

                                // The identifier's trailing letter is written before the
                                // anonymisat and its five digits after the second anonymisat, for
                                // example "00730A" contributes "A" and later "00730"; 41 blanks
                                // sit between the regime fields and the 2018 fields.
                                sf2.WriteLine("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}{13}{14}{15}",
                                        Fmt.sCRSec, Fmt.sCRDatnais,Fmt.sCRSex,Fmt.sCRAdm,
                                        sIdSej.Substring(5, 1),
                                        Fmt.sNumANO, Fmt.sNumANOInd, sIdSej.Substring(0, 5),
                                        Fmt_Pre.sNumSequentiel, Fmt_Pre.sDateEnt, Fmt_Pre.sDateSor,
                                        Fmt_Pre.sRgBenef, Fmt_Pre.sRgNaiss,
                                        string.Empty.PadLeft(41), Fmt.sCRVar2018, Fmt_Pre.sVar2018
                                      );
                            }
                        } //~while((sChaine = sf.ReadLine()) != null)
                    } //~using (StreamWriter sf2 = new StreamWriter(sFicAnoTemp, false, Encoding.Default))
                } // ~using (StreamReader sf = new StreamReader(sFicUtil, Encoding.Default) )
            }
            catch (OException e)
            {
                // Only OException is caught and rethrown with the method name as prefix; other
                // exceptions pass through unchanged.
                throw new OException("CreaAnoInter : " + e.Message);
            }
            finally
            {
                sChaine = null;
                sIdSej = null;
                // The finally block runs on both success and failure, so the record helper is
                // released either way.
                Fmt.Dispose();
                Fmt = null;
            }
        }

        /// <summary>
        /// Crée les fichiers en sortie de l'anonymisation.
        /// </summary>
        public void CreaAno(string sDirSauvOut)
        {
            // Second pass: writes the definitive text file with values from the delay file spliced
            // in, then writes the .AN file from the first pass's temporary output.
            OFmt_RAFAELA Fmt = new OFmt_RAFAELA();
            CodeGeo GeoLocaliser = new CodeGeo();
            string sChaine = string.Empty;
            string sEnrgtPRI = string.Empty;
            string szFinessEtabGeo = string.Empty;
            string szCodeGeo = string.Empty;
            string sDaDate = string.Empty;

            try
            {
                using (StreamReader sf = new StreamReader(sFicUtil, Encoding.Default))
                {
                    using (StreamWriter sf2 = new StreamWriter(sDirSauvOut + sFicAnoDef, false, Encoding.Default))
                    {
                        // Each record type handled below consumes exactly one line of the delay
                        // file, so that file must list its values in the same order as those
                        // records appear in the source.
                        using (StreamReader sfc = new StreamReader(sFicDelai, Encoding.Default))
                        {
                            while ((sChaine = sf.ReadLine()) != null)
                            {
                                // Suppression du tag du type d'enregistrement
                                sEnrgtPRI = sChaine.Substring(1);
                                // The first character, the record tag, is dropped before parsing,
                                // so every offset below counts from the second character of the
                                // source line.
                                Fmt.Init(sEnrgtPRI);

                                // For the PRIEJ record the FINESS is remembered for the second
                                // phase and the postal code is turned into a geographic code,
                                // padded to five characters.
                                if (Fmt.sTYPE_ENRGT == "PRIEJ")
                                {
                                    szFinessEtabGeo = Fmt.sFINESS;
                                    // The postal code lookup uses a town table read from the
                                    // configured tables directory.
                                    szCodeGeo = GeoLocaliser.CodePost2CodeGeo(Fmt.sCODEPOST, OCnfCurr.sDirTab + @"\Ville71.TXT").PadRight(5);
                                    sf2.WriteLine("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
                                        Fmt.sChain1, sfc.ReadLine(), Fmt.sSexe, szCodeGeo,
                                        Fmt.sChain2, Fmt.sCODEGESTION,
                                        string.Empty.PadLeft(9),
                                        Fmt.sChain3,
                                        string.Empty.PadLeft(21));
                                }
                                else
                                {
                                    // Record types other than PRIEJ that are not listed below fall
                                    // to the default branch, which writes nothing and reads no
                                    // delay line.
                                    switch (Fmt.sTYPE_ENRGT)
                                    {
                                        case "PRIJF":
                                            // Characters 37 to 41 are replaced by the delay line
                                            // followed by three blanks; the rest of the record is
                                            // kept.
                                            sf2.WriteLine("{0}{1}{2}{3}",
                                                sEnrgtPRI.Substring(0, 37),
                                                sfc.ReadLine(),
                                                string.Empty.PadLeft(3),
                                                sEnrgtPRI.Substring(42));
                                            break;
                                        case "PRIEV":
                                        case "PRIPP":
                                        case "PRIPS":
                                            // Characters 37 to 41 are replaced by the delay line
                                            // alone, so the line is kept at its original length
                                            // only when the delay line is five characters long.
                                            sf2.WriteLine("{0}{1}{2}",
                                                sEnrgtPRI.Substring(0, 37),
                                                sfc.ReadLine(),
                                                sEnrgtPRI.Substring(42));
                                            break;
                                        case "PRIZD":
                                            string sLigneDelai = sfc.ReadLine();
                                            // The delay line holds five 5-character values that
                                            // replace positions 45, 66, 87, 108 and 129, each 21
                                            // characters apart with 16 kept characters between
                                            // them; the delay line needs at least 25 characters
                                            // and the record at least 134.
                                            sf2.WriteLine("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}",
                                                sEnrgtPRI.Substring(0, 45),
                                                sLigneDelai.Substring(0, 5),
                                                sEnrgtPRI.Substring(50, 16),
                                                sLigneDelai.Substring(5, 5),
                                                sEnrgtPRI.Substring(71, 16),
                                                sLigneDelai.Substring(10, 5),
                                                sEnrgtPRI.Substring(92, 16),
                                                sLigneDelai.Substring(15, 5),
                                                sEnrgtPRI.Substring(113, 16),
                                                sLigneDelai.Substring(20, 5),
                                                sEnrgtPRI.Substring(134)
                                                );
                                            break;
                                        // Unlisted record types are dropped from the output.
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Copies every line of the first pass's temporary file into the .AN file, so
                // CreaAnoInter must already have produced it.
                using (StreamReader sf2 = new StreamReader(sFicAnoTemp, Encoding.Default))
                {
                    using (StreamWriter sf3 = new StreamWriter(sDirSauvOut + sFicAno, false, Encoding.Default))
                    {
                        while ((sDaDate = sf2.ReadLine()) != null)
                        {
                            // The prefix is the FINESS of the last PRIEJ record read above, and it
                            // is empty when there was none.
                            sf3.WriteLine("{0}{1}", szFinessEtabGeo, sDaDate);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // Any failure is rethrown as an OException whose message starts with the method
                // name and a line break.
                throw new OException("CreaAno : " + Environment.NewLine + ee.Message, ee.InnerException);
            }
            finally
            {
                // Releases the postal code helper and the record parser whether or not an
                // exception was raised.
                GeoLocaliser.LibFlux();
                Fmt.Dispose(); Fmt = null;
                sChaine = null;
                sEnrgtPRI = null;
                szFinessEtabGeo = null;
                sDaDate = null;
                szCodeGeo = null;
            }
        }
        #endregion

        #region méthodes privées

        /// <summary>
        /// Anonymisation d'un enregistrement PREFACE_SSR contenant des informations sur les séjours hospitaliers
        /// </summary>
        private void AnoEnrgt(string sEnrgt)
        {
            // Runs one stay record through the Magic anonymiser (input VidHosp, then Init, then
            // Process) and stores its output in sSignCurr for the caller.
            Quatevia.Magiclib.Magic MyMagic = new Quatevia.Magiclib.Magic();
            try
            {
                MyMagic.VidHosp = sEnrgt;
                MyMagic.Init();
                MyMagic.Process();

                // The result is shared through the field rather than returned, and CreaAnoInter
                // reads it right after this call.
                sSignCurr = MyMagic.AnoHosp;
            }
            catch (OException e)
            {
                // On failure the signature is cleared before rethrowing, so a later read does not
                // see the previous record's value.
                sSignCurr = string.Empty;
                throw new OException("AnoEnrgt : " + e.Message);
            }
            finally
            {
                // Cleanup runs on every path, including the failure path.
                MyMagic.Cleanup();
                MyMagic = null;
            }
        }

        /// <summary>
        /// calcule l'ids_sejour à partir d'un IPP en entrée
        /// </summary>
        static public string CalcIdSej(string IPP, string DateRef)
        {
            try
            {

                // The first eight characters are read as two-digit day, two-digit month and
                // four-digit year, joined with slashes and parsed.
                DateTime dDateRef = DateTime.Parse(DateRef.Substring(0, 2) + "/" + DateRef.Substring(2, 2) + "/" + DateRef.Substring(4, 4));
                if (dDateRef.Year < 1940)
                {
                    // Reference dates before 1940 give the fallback identifier.
                    return "99999A";
                }

                int IPP2 = 0;
                // Adds the character codes of the first 17 characters; a shorter or null IPP
                // throws, and the catch below turns that into the fallback.
                for (int i = 0; i < 17; i++)
                {
                    IPP2 += IPP[i];
                }
                // Derives a pseudo date from the sum: for a sum of 1000 the day is 1000 % 27 + 1 =
                // 2, the month 1000 % 11 + 1 = 11 and the year 1940 + 10 = 1950, giving
                // 02/11/1950. Days stay within 1 to 27 and months within 1 to 11.
                int Sj = (IPP2 % 27) + 1;
                int Sm = (IPP2 % 11) + 1;
                int Sa = 1940 + (IPP2 % 11);

                DateTime Futur = DateTime.Parse(Sj.ToString().PadLeft(2, '0') + "/" + Sm.ToString().PadLeft(2, '0') + "/" + Sa.ToString().PadLeft(4, '0'));

                TimeSpan Delai = dDateRef.Subtract(Futur);

                // The absolute number of days between the two dates is left-padded to five digits
                // and suffixed with "A", for example 730 days gives "00730A".
                return (Delai.Duration().TotalDays.ToString()).PadLeft(5, '0') + "A";
            }
            catch
            {
                // Any parsing or indexing failure yields the fallback "99999A" instead of an
                // exception.
                return "99999A";
            }
        }

        #endregion

        #region destructeur
        /// <summary>
        /// Libère les ressources allouées
        /// </summary>
        public void Dispose()
        {
            // Clears the fields and deletes both temporary files, so it should only be called
            // after CreaAno has read Ano.tmp.
            FicEnt = null;
            FicAnoDef = null;
            sbInter = null;
            sSignCurr = null;

            // File deletion depends on the configuration because both temporary paths are built
            // from its working directory.
            if (OCnfCurr != null)
            {
                if (File.Exists(sFicAnoTemp))
                {
                    File.Delete(this.sFicAnoTemp);
                }
                if (File.Exists(sFicVidHosp))
                {
                    File.Delete(this.sFicVidHosp);
                }
            }
        }
        #endregion

        #region Classe internes

        /// <summary>
        /// Reads fixed positions from an anonymiser signature; Init must be called before any
        /// property, and each property throws if the signature is too short for its offset.
        /// </summary>
        public class AnoIntRecord
	    {
		    #region Variables privées
		    /// <summary>
		    /// Enregistrement en cours
		    /// </summary>
            private string sEngtSsrhab;
		    #endregion

		    #region Constructeurs
		    public AnoIntRecord()
		    : base()
		    {
                sEngtSsrhab = string.Empty;
		    }
			#endregion

		    #region Propriétés
            /// <summary>
            /// One-character key at offset 19.
            /// </summary>
            public string sCRSec  
            { 
                get
                {
                    return sEngtSsrhab.Substring(19,1);
                }
            }
            // Clef de recomposition de l'anonymisat DATNAIS
            public string sCRDatnais  
            { 
                get
                {
                    return sEngtSsrhab.Substring(20,1);
                }
            }
            // Clef de recomposition de l'anonymisat SEX
            public string sCRSex  
            { 
                get
                {
                    return sEngtSsrhab.Substring(21,1);
                }
            }
            // Clef de recomposition de l'anonymisat ADM
            public string sCRAdm  
            { 
                get
                {
                    return sEngtSsrhab.Substring(22,1);
                }
            }
		    // anonymisat VID_HOSP
		    public string sNumANO  
            { 
                get
                {
                    // Seventeen characters from offset 23, which matches the 17 characters that
                    // CalcIdSej sums.
                    return sEngtSsrhab.Substring(23,17);
                }
            }
            /// <summary>
            /// Second 17-character anonymisat, at offset 60, immediately after the 20-character
            /// field starting at 40.
            /// </summary>
            public string sNumANOInd
		    {
			    get
			    {
                    return sEngtSsrhab.Substring(60,17);
			    }
		    }
            // NUM_ADMIN
            public string sNumAdmin 
		    { 
			    get
			    {
                    // Twenty characters from offset 40, with surrounding spaces trimmed.
                    return sEngtSsrhab.Substring(40,20).Trim();
			    }
		    }
		    // régime de l'assuré (on prend le rbenef)
		    public string sRgBenef
		    { 
			    get
			    {
                    return sEngtSsrhab.Substring(254, 3);
			    }
		    }
		    // régime de naissance
		    public string sRgNaiss
		    { 
			    get
			    {
                    return sEngtSsrhab.Substring(253, 1);
			    }
		    }
            // CRVAR2018 => On récupère tout depuis le col 128 à 139
            public string sCRVar2018
            { 
                get
                {
                    return sEngtSsrhab.Substring(127, 12);
                }
            }
            // VAR2018 => On récupère tout depuis le col 337 à 399
            public string sVar2018 
		    { 
			    get
			    {
                    return sEngtSsrhab.Substring(336, 63);
			    }
		    }
		    #endregion
		
		    #region méthodes publiques
            /// <summary>
            /// Only stores the reference; all parsing is done lazily by the properties.
            /// </summary>
            public void Init(string sEnrgt)
		    {
                sEngtSsrhab = sEnrgt;
		    }
		    /// <summary>
		    /// Libère les ressources
		    /// </summary>
		    public void Dispose()
		    {
                sEngtSsrhab = null;
		    }
		    #endregion
	    }
        #endregion
    }
}
