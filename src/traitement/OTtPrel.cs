/*
 * Runs a preliminary check and rewrite of a fixed-width RSF input file. ControlPrel reads the file
 * named by sFicUtil line by line and types each line through RSF_ACE.Typage. It renumbers accepted
 * 'A' lines and the block lines that follow them and writes them to the .txt output, with an age
 * or day-count line per record in the .delai output. Rejected lines become OErrPrel entries and
 * entry-number mappings become TRA entries; once the input is closed they feed the .log summary,
 * .err detail and .tra correspondence files. MajParam and sFicUtil must be set before ControlPrel;
 * bTtOk holds the outcome.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

using preface_ssr.domaine;

namespace traitement {
    public class OTtPrel
    {
        /// <summary>
        /// Output names as stored by the setters below: each has a leading backslash and an
        /// extension, and ControlPrel appends it to its directory argument.
        /// </summary>
        string FicLog = string.Empty;
        string FicErr = string.Empty;
        string FicGen = string.Empty;
        string FicDelai = string.Empty;
        /// <summary>
        /// Input path used as given: unlike the other names it gets no prefix or extension and is
        /// opened without the directory.
        /// </summary>
        string FicUtil = string.Empty;
        /// <summary>
        /// Set at the end of ControlPrel. It is false when every counted line was rejected, which
        /// includes an input with no non-blank line.
        /// </summary>
        public bool bTtOk = false;
        private string _sFicCorr;

        /// <summary>
        /// Keys of the counters in ControlPrel. nbLigFic counts non-blank lines, nbErrTYP counts
        /// lines typed exactly as RSF_ACE_SSR, nbErrTYP_A counts lines rejected through their 'A'
        /// line, and nbErrLG counts lines that are too short, of wrong length or unparsable.
        /// </summary>
        private enum libNbDictionary
        {
            nbLigFic,
            nbErrTYP,
            nbErrTYP_A,
            nbErrLG,
        }

        public OTtPrel()
        {

        }

        public string sFicLog
        {
            // The setter stores a backslash-prefixed name with the extension, so the value must be
            // a bare name and the directory it is joined to must not end with a separator; for
            // "lot1" the getter returns \lot1.log.
            set { FicLog = "\\" + value + ".log"; }
            get { return FicLog; }
        }
        public string sFicErr
        {
            set { FicErr = "\\" + value + ".err"; }
            get { return FicErr; }
        }
        public string sFicGen
        {
            set { FicGen = "\\" + value + ".txt"; }
            get { return FicGen; }
        }

        //11/03/2013
        public string sFicDelai
        {
            set { FicDelai = "\\" + value + ".delai"; }
            get { return FicDelai; }
        }

        public string sFicUtil { set { FicUtil = value; } get { return FicUtil; } }

        /// <summary>
        /// Names the .tra correspondence file written by FichierCorrespondance, decorated like the
        /// other outputs.
        /// </summary>
        public string sFicCorr { set { _sFicCorr = "\\" + value + ".tra"; } get { return _sFicCorr; } }

        /// <summary>
        /// Derives all five output names from one base name; for "lot1" this gives \lot1.txt,
        /// \lot1.log, \lot1.err, \lot1.tra and \lot1.delai. sFicUtil is not touched and must be set
        /// separately.
        /// </summary>
        public void MajParam(string sParametres)
        {
            sFicGen = sParametres;
            sFicLog = sParametres;
            sFicErr = sParametres;
            sFicCorr = sParametres;
            sFicDelai = sParametres;
        }

        /// <summary>
        /// sDir is put in front of every output name by plain concatenation. The .txt and .delai
        /// writers stay open during the read loop, and the three reports are written only after it
        /// ends, so a failure while reading writes no report in this call. Any exception is
        /// rethrown as commun.OException carrying only the original message.
        /// </summary>
        public void ControlPrel(string sDir)
        {
            //Conteneur correspondance
            List<TRA> LstCorrNum = new System.Collections.Generic.List<TRA>();
            //Conteneur erreur
            List<OErrPrel> LstErr = new System.Collections.Generic.List<OErrPrel>();
            //Conteneur des NB Erreurs (clé, valeur) : (NbLigFic, NbErreurs) 
            Dictionary<libNbDictionary, int> NbLigFic = new Dictionary<libNbDictionary, int>();
            StringBuilder sbTmp = new StringBuilder(300);
            //clé
            NbLigFic.Add(libNbDictionary.nbLigFic, 0);
            NbLigFic.Add(libNbDictionary.nbErrTYP, 0);
            NbLigFic.Add(libNbDictionary.nbErrTYP_A, 0);
            NbLigFic.Add(libNbDictionary.nbErrLG, 0);
            string sLigneRsf = string.Empty;
            // sDateEntSej keeps the date read from the last accepted 'A' line and is the reference
            // for the day counts of the block lines after it; it stays empty until the first
            // accepted A line.
            string sDateEntSej = string.Empty, sDateCurr = string.Empty;
            // Count of accepted 'A' lines. It becomes the new entry number of the current A line
            // and of the block lines that follow it.
            int iNumLigTra = 0;
            // True while the latest A line was accepted, and also before any A line. An A line
            // that fails its length check or parsing sets it false, which rejects the following
            // lines until a good A line sets it back.
            bool InfoLigneRsfA_Nok = true;
            // Records whether the first output line has been written, either the input's RSF_ACE
            // header or a 59-space filler line.
            bool bPurgeLigVide = false;
            // The four extra dates read from Format 8 block lines.
            string Date2_05 = string.Empty, Date3_09 = string.Empty, Date4_13 = string.Empty, Date5_17 = string.Empty;

            
            try {
                // Index 0 of both lists is a default placeholder. This is why the error count is
                // taken as LstErr.Count - 1, and why the .err and .tra files each start with that
                // default entry.
                LstCorrNum.Add(new TRA());
                LstErr.Add(new OErrPrel());

                //Lecture du fichier                
                using (StreamReader SR = new StreamReader(sFicUtil, Encoding.Default))
                using (StreamWriter SW = new StreamWriter(sDir + sFicGen, false, Encoding.Default))
                using (StreamWriter SWJours = new StreamWriter(sDir + sFicDelai, false, Encoding.Default))
                {
#region ***
                    
                    // Both writers are opened before reading with append off, so the .txt and
                    // .delai outputs are truncated even when the input yields no line.
                    while ((sLigneRsf = SR.ReadLine()) != null)
                    {
                        // Lines holding only whitespace are skipped entirely and never counted.
                        if (sLigneRsf.Trim() != string.Empty)
                        {
                            // This count is also the line number stored in each OErrPrel, so it
                            // skips blank lines and can differ from the physical line number.
                            NbLigFic[libNbDictionary.nbLigFic] += 1;
                            //
                            RSF_ACE ACE = RSF_ACE.Typage(sLigneRsf);
                            // The type tests below compare exact runtime types, so each branch
                            // matches one class only and never its subclasses.
                            if (ACE.bLongueurMinimale)
                            {
                                // An exact RSF_ACE line is taken as the header and copied
                                // unchanged, without renumbering or further checks.
                                if (ACE.GetType() == typeof(RSF_ACE))
                                {
                                    //Ecriture de l'entete du fichier qui ne convient pas
                                    SW.WriteLine(sLigneRsf);
                                    bPurgeLigVide = true;
                                }
                                else
                                {
                                    //conservation à chaque fichier envoyé par l'QUATEVIA ligne contenant "         " pour version 2016-2017
                                    if (!bPurgeLigVide)
                                    {
                                        // If the first typed line is not a header, a line of 59
                                        // spaces is written in its place, once per file; a header
                                        // that comes later is still copied after it.
                                        SW.WriteLine(string.Empty.PadLeft(59, ' '));
                                        bPurgeLigVide = true;
                                    }

                                    //Filtre fichier Autre RSF, supprimer
                                    if (ACE.GetType() == typeof(RSF_ACE_SSR))
                                    {
                                        // A line whose runtime type is exactly RSF_ACE_SSR is
                                        // counted as a type error and left out of the output.
                                        NbLigFic[libNbDictionary.nbErrTYP] += 1;
                                        LstErr.Add(new OErrPrel(NbLigFic[libNbDictionary.nbLigFic], "Type RSF suivi Pilote des Traitements", sLigneRsf)); 
                                    }
                                    else //Fichier ACE_ssr
                                    {
                                        //Verif longueur 
                                        if (!ACE.bLongueurCorrecte)
                                        {
                                            // A length error on an 'A' line also clears the flag,
                                            // so the block lines after it are rejected under
                                            // nbErrTYP_A until a valid A line resets it.
                                            NbLigFic[libNbDictionary.nbErrLG] += 1;
                                            LstErr.Add(new OErrPrel(NbLigFic[libNbDictionary.nbLigFic], "Ligne erronnée", sLigneRsf)); 
                                            if (ACE.GetType() == typeof(RSF_ACE_A_SSR))
                                                //Ligne 'A'
                                                InfoLigneRsfA_Nok = false;
                                        }
                                        else
                                        {
                                            //Traitement Ligne A
                                            if (ACE.GetType() == typeof(RSF_ACE_A_SSR))
                                            {
#region *Traitement ligne 'A'*
                                                //Parse méthode qui existe pour chaque R/
                                                RSF_ACE_A_SSR R1 = RSF_ACE_A_SSR.Parse(sLigneRsf);
                                                // An accepted A line gets the running count
                                                // zero-padded to LG_NUM_ENTREE; for example, the
                                                // third accepted A line gets 3 padded with zeros.
                                                // The original entry number is paired with it in a
                                                // TRA entry before Replace rewrites that field. The
                                                // sex code is then recoded, and the rewritten line
                                                // goes to the .txt output.
                                                if (R1 != null)
                                                {
                                                    //incrementation numero enreg
                                                    iNumLigTra += 1;
                                                    //constitution fichier de correspondance Numéro ligne entree
                                                    LstCorrNum.Add(new TRA(R1.sNumEntree, iNumLigTra.ToString().PadLeft(RSF_ACE_SSR.LG_NUM_ENTREE, '0')));
                                                    //Numero enregistrement dans la ligne
                                                    R1.Replace(RSF_ACE.NUM_ENTREE, iNumLigTra.ToString().PadLeft(RSF_ACE_SSR.LG_NUM_ENTREE, '0'));
                                                    //Recod sex
                                                    RecodSex(R1);

                                                    SW.WriteLine(R1.ToString());                                               

                                                    // Both dates come from the raw input line at
                                                    // positions given by the parsed record. CalculAge
                                                    // takes the second one as the birth date, so the
                                                    // .delai line of an A record is the three-character
                                                    // age at entry.
                                                    sDateEntSej = sLigneRsf.Substring(R1.iPosDat1, RSF_ACE.LG_DATE);
                                                    sDateCurr = sLigneRsf.Substring(R1.iPosDat2, RSF_ACE.LG_DATE);
                                                    // Extra dates left from the previous stay are
                                                    // discarded when a new A line starts.
                                                    Date2_05 = Date3_09 = Date4_13 = Date5_17 = string.Empty;

                                                    //12/03/2013
                                                    //Calcul Age
                                                    SWJours.WriteLine(CalculAge(sDateEntSej, sDateCurr));

                                                    // Marks the stay as accepted so its following block
                                                    // lines are processed.
                                                    InfoLigneRsfA_Nok = true;                                            
#endregion
                                                }
                                                else
                                                {
                                                    // A parse failure rejects the A line and, through
                                                    // the flag, the lines that follow it.
                                                    NbLigFic[libNbDictionary.nbErrTYP_A] += 1;
                                                    LstErr.Add(new OErrPrel(NbLigFic[libNbDictionary.nbLigFic], "Ligne 'A' non conforme", sLigneRsf));
                                                    InfoLigneRsfA_Nok = false;
                                                }
                                            }
                                            else if (!InfoLigneRsfA_Nok)
                                            {
                                                // Any non-A line after a rejected A line is logged
                                                // as 'Ligne 'A' non conforme' under nbErrTYP_A, even
                                                // if it is well formed itself.
                                                NbLigFic[libNbDictionary.nbErrTYP_A] += 1;
                                                LstErr.Add(new OErrPrel(NbLigFic[libNbDictionary.nbLigFic], "Ligne 'A' non conforme", sLigneRsf));
                                            }
                                            //Lignes A et suivantes acceptées
                                            else 
                                            {
                                                #region *Traitement Bloc (BCMPL,...)*
                                                        // Only RSF_ACE_BCHMPL_SSR block lines are processed
                                                        // here. An accepted line of any other type reaches
                                                        // no branch, so it is neither written nor recorded
                                                        // as an error.
                                                        if (ACE.GetType() == typeof(RSF_ACE_BCHMPL_SSR))
                                                        {
                                                            RSF_ACE_BCHMPL_SSR R1 = RSF_ACE_BCHMPL_SSR.Parse(sLigneRsf);
                                                            // The block line takes the entry number of the A
                                                            // line it follows, which ties it to that stay in the
                                                            // output. Before any accepted A line this number is
                                                            // 0, padded.
                                                            if (R1 != null)
                                                            {
                                                                //Numero enregistrement dans la ligne
                                                                R1.Replace(RSF_ACE.NUM_ENTREE, iNumLigTra.ToString().PadLeft(RSF_ACE_SSR.LG_NUM_ENTREE, '0'));

                                                                sDateCurr = sLigneRsf.Substring(R1.iPosDat1, RSF_ACE.LG_DATE);
                                                                // Format "8" lines carry four more dates, read from
                                                                // the raw line like the first.
                                                                if (R1.Format == "8")
                                                                {
                                                                    Date2_05 = sLigneRsf.Substring(R1.iPosDat2, RSF_ACE.LG_DATE);
                                                                    Date3_09 = sLigneRsf.Substring(R1.iPosDat3, RSF_ACE.LG_DATE);
                                                                    Date4_13 = sLigneRsf.Substring(R1.iPosDat4, RSF_ACE.LG_DATE);
                                                                    Date5_17 = sLigneRsf.Substring(R1.iPosDat5, RSF_ACE.LG_DATE);
                                                                }
                                                            
                                                                // Each day count is a 5-character field measured
                                                                // from the stay's entry date. A Format 8 line
                                                                // therefore writes five fields back to back (25
                                                                // characters), and other lines write one field.
                                                                // Before any accepted A line sDateEntSej is empty,
                                                                // so the fields come out blank.
                                                                SW.WriteLine(R1.ToString());

                                                                //12/03/2013 Calcul du nb de jours
                                                                if (R1.Format == "8")
                                                                    SWJours.WriteLine("{0}{1}{2}{3}{4}", 
                                                                        NbJoursEntre2Dates(sDateEntSej, sDateCurr), 
                                                                        NbJoursEntre2Dates(sDateEntSej, Date2_05),
                                                                        NbJoursEntre2Dates(sDateEntSej, Date3_09),
                                                                        NbJoursEntre2Dates(sDateEntSej, Date4_13),
                                                                        NbJoursEntre2Dates(sDateEntSej, Date5_17));
                                                                else
                                                                    SWJours.WriteLine(NbJoursEntre2Dates(sDateEntSej, sDateCurr));
                                                            }
                                                            else
                                                            {
                                                                // A block line that fails to parse counts as a
                                                                // length error, not a type error.
                                                                NbLigFic[libNbDictionary.nbErrLG] += 1;
                                                                LstErr.Add(new OErrPrel(NbLigFic[libNbDictionary.nbLigFic], "Ligne erronnée", sLigneRsf)); 
                                                            }
                                                        }
#endregion                                            
                                            }
                                        }
                                    }
                                }//gestion ligne à blanc
                            }
                            else
                            {
                                // Lines below the minimal length are rejected here without being
                                // typed further.
                                NbLigFic[libNbDictionary.nbErrLG] += 1;
                                LstErr.Add(new OErrPrel(NbLigFic[libNbDictionary.nbLigFic], "Ligne erronnée", sLigneRsf));
                            }
                        }
                    }//while sLigneRsf != null
#endregion                                        
                }

                // Each rejected line adds exactly one OErrPrel and one counter increment, so
                // LstErr.Count - 1 equals nbErrTYP + nbErrLG + nbErrTYP_A.
                RapportGeneralTtPreliminaire(sDir, NbLigFic, LstErr.Count-1);
                RapportDetailleTtPreliminaire(sDir, LstErr);
                FichierCorrespondance(sDir, LstCorrNum);

                // With 10 counted lines and 10 errors bTtOk is false; with 10 lines and 3 errors
                // it is true. An input with no counted line gives 0 == 0 and thus false.
                bTtOk = ((LstErr.Count - 1) != NbLigFic[libNbDictionary.nbLigFic]);
            }
            catch (Exception exc) {
                throw new commun.OException("Erreur traitement brut" + Environment.NewLine + exc.Message);
            }
        }

        /// <summary>
        /// Fonction de transposition d'un fichier RSF 16 vers RSF 17
        /// </summary>
        /// <param name="sLigne">ligne de fichier RSF utilisateur à convertir</param>
        /// <param name="TypeRSF">Type de RSF</param>
        /// <param name="sbTmp">StringBuilder de stockage de la ligne recodée</param>
        /// <returns>ligne au format RSF 17</returns>
        private string Transpose2016To2017(string sLigne, RSF_ACE_SSR TypeRSF, StringBuilder sbTmp)
        {
            // Rebuilds a line for the 2017 layout by copying fixed slices of the input and
            // inserting runs of spaces, chosen by the record's Format. The shared sbTmp is cleared
            // first so none of its earlier content reaches the result. A Format not listed leaves
            // it empty, and an empty string is returned.
            try
            {
                sbTmp.Remove(0, sbTmp.Length);
                switch (TypeRSF.Format)
                {
                    case ("ACE"):
                        {
                            // ACE: six blank runs totalling 37 spaces are inserted after offsets
                            // 10, 39, 43, 45, 142 and 146, so an input of length n becomes n + 37
                            // characters; the input must be at least 146 characters long.
                            sbTmp.Append(sLigne.Substring(0,10));
                            sbTmp.Append(string.Empty.PadLeft(9));
                            sbTmp.Append(sLigne.Substring(10, 29));
                            sbTmp.Append(string.Empty.PadLeft(15));
                            sbTmp.Append(sLigne.Substring(39, 4));
                            sbTmp.Append(string.Empty.PadLeft(2));
                            sbTmp.Append(sLigne.Substring(43, 2));
                            sbTmp.Append(string.Empty.PadLeft(1));
                            sbTmp.Append(sLigne.Substring(45, 97));
                            sbTmp.Append(string.Empty.PadLeft(1));
                            sbTmp.Append(sLigne.Substring(142, 4));
                            sbTmp.Append(string.Empty.PadLeft(9));
                            sbTmp.Append(sLigne.Substring(146));
                        }
                        break;
            
                    case ("CCAM"):
                    case ("1"):
                        {
                            // CCAM and "1": 9 spaces after offset 10 and 15 after offset 37 add 24
                            // characters.
                            sbTmp.Append(sLigne.Substring(0,10));
                            sbTmp.Append(string.Empty.PadLeft(9));
                            sbTmp.Append(sLigne.Substring(10, 27));
                            sbTmp.Append(string.Empty.PadLeft(15));
                            sbTmp.Append(sLigne.Substring(37));
                        }
						break;
		
                    case ("R1"):
                        {
                            // R1: the same two insertions plus 18 trailing spaces, 42 characters
                            // in all.
                            sbTmp.Append(sLigne.Substring(0, 10));
                            sbTmp.Append(string.Empty.PadLeft(9));
                            sbTmp.Append(sLigne.Substring(10, 27));
                            sbTmp.Append(string.Empty.PadLeft(15));
                            sbTmp.Append(sLigne.Substring(37));
                            sbTmp.Append(string.Empty.PadLeft(18));
                        }
						break;
		
                    case ("R2"):
                        {
                            // R2: only the first 110 input characters are kept, with blanks of 9,
                            // 15, 6 and 15 inserted, which always gives 155 characters.
                            sbTmp.Append(sLigne.Substring(0, 10));
                            sbTmp.Append(string.Empty.PadLeft(9));
                            sbTmp.Append(sLigne.Substring(10, 27));
                            sbTmp.Append(string.Empty.PadLeft(15));
                            sbTmp.Append(sLigne.Substring(37, 30));
                            sbTmp.Append(string.Empty.PadLeft(6));
                            sbTmp.Append(sLigne.Substring(67, 43));
                            sbTmp.Append(string.Empty.PadLeft(15));
                        }
						break;

                    case ("CONCEPT_ANNEXE"):
                    case ("H006"):
                        {
                            // CONCEPT_ANNEXE and H006: besides the 9 and 15 blanks, the 18
                            // characters at offset 19 are placed ahead of the 9 characters at
                            // offset 10, swapping the two fields.
                            sbTmp.Append(sLigne.Substring(0, 10));
                            sbTmp.Append(string.Empty.PadLeft(9));
                            sbTmp.Append(sLigne.Substring(19, 18));
                            sbTmp.Append(sLigne.Substring(10, 9));
                            sbTmp.Append(string.Empty.PadLeft(15));
                            sbTmp.Append(sLigne.Substring(37));
                        }
						break;
                }
            }
            catch(Exception exc)
            {
                // A line too short for its slices raises an ArgumentOutOfRangeException, rethrown
                // here as a plain Exception carrying its message and stack trace.
                throw new Exception("Erreur TranspertQUATEVIA" + Environment.NewLine + exc.Message + Environment.NewLine + exc.StackTrace + Environment.NewLine);
            }

            return sbTmp.ToString();
        }

        /// <summary>
        /// Fonction de transposition des fichiers RSF 17 pour passage 2017-2018
        /// </summary>
        /// <param name="sLigne"></param>
        /// <param name="TypeRSF"></param>
        /// <param name="sbTmp"></param>
        /// <returns></returns>
        private string Transpose2017To2018(string sLigne, RSF_ACE_SSR TypeRSF, StringBuilder sbTmp)
        {
            // Clears the shared builder, then appends 63 spaces to ACE lines and copies every
            // other format unchanged.
            try
            {
                sbTmp.Remove(0, sbTmp.Length);
                switch (TypeRSF.Format)
                {
                    case ("ACE"):
                        {
                            sbTmp.Append(sLigne);
                            sbTmp.Append(string.Empty.PadLeft(63));
                        }
                        break;
                    default:
                        {
                            sbTmp.Append(sLigne);
                        }
                        break;
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Erreur Transpert Annee en annee" + Environment.NewLine + exc.Message + Environment.NewLine + exc.StackTrace + Environment.NewLine);
            }
            
            return sbTmp.ToString();
        }
        
        /// <summary>
        /// Calcul de l'age
        /// </summary>
        /// <param name="DatEntSej">Format sLigneRsf.Substring(418,8)</param>
        /// <param name="DatNaiss">Format sLigneRsf.Substring(133,8)</param>
        private static string CalculAge(string DatEntSej, string DatNaiss)
        {
            //On suppose que l'age ne dépassera pas 999 ans
            string sDelai = string.Empty;
            // Both dates are read as ddMMyyyy through fixed substrings: day at 0, month at 2, year
            // at 4. The age is the year difference, less one if the birthday has not come yet in
            // the entry year. For example, entry 15032013 and birth 20061980 give 33, and March
            // being before June brings it to 32, returned as "032".
            try
            {
                DateTime DateNaiss = new DateTime(Convert.ToInt32(DatNaiss.Substring(4, 4)),
                                        Convert.ToInt32(DatNaiss.Substring(2, 2)),
                                        Convert.ToInt32(DatNaiss.Substring(0, 2)));
                DateTime DateEntSej = new DateTime(Convert.ToInt32(DatEntSej.Substring(4, 4)),
                                        Convert.ToInt32(DatEntSej.Substring(2, 2)),
                                        Convert.ToInt32(DatEntSej.Substring(0, 2)));

                int iAge = DateEntSej.Year - DateNaiss.Year;

                if ((DateEntSej.Month < DateNaiss.Month) || ((DateEntSej.Month == DateNaiss.Month) && (DateEntSej.Day < DateNaiss.Day))) iAge--;

                // The result always has three characters: a negative age or one above 999 becomes
                // "999", and an age of zero becomes "000".
                if (iAge > 999)
                    sDelai = "999";
                else if (iAge < 0)
                    sDelai = "999";
                else if (iAge > 0)
                    sDelai = iAge.ToString().PadLeft(3, '0');
                else
                    sDelai = "000";
            }
            catch
            {
                // Non-numeric text, an impossible date, or a null or too-short string throws, and
                // the result is "999", as for an out-of-range age.
                sDelai = "999";
            }
            
            return sDelai;
        }        

        /// <summary>
        /// calcul delai entre 2 dates
        /// </summary>
        /// <param name="date1"></param>
        /// <param name="date2"></param>
        /// <returns></returns>
        public static string NbJoursEntre2Dates(string date1, string date2)
        {
            //Date with day.month.year format

            DateTime dDate1 ;
            DateTime dDate2 ;

            // Both dates must match ddMMyyyy exactly under the invariant culture; if either fails,
            // five spaces are returned so the field keeps its width. Otherwise the result is date2
            // minus date1 in days, clamped to -9999..99999 and left-padded to 5; for example,
            // 01012013 to 11012013 gives "   10".
            if ((DateTime.TryParseExact(date1, "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dDate1)) &&
                (DateTime.TryParseExact(date2, "ddMMyyyy", CultureInfo.InvariantCulture,DateTimeStyles.None, out dDate2)))
            {
                TimeSpan nbJours = dDate2 - dDate1;

                int nbjrs = 0;

                if (nbJours.Days < -9999)
                    nbjrs = -9999;
                else if (nbJours.Days > 99999)
                    nbjrs = 99999;
                else
                    nbjrs = nbJours.Days;

                return nbjrs.ToString().PadLeft(5); 
            }
            else
                return "".PadLeft(5); 

        }

        //Recodification sexe dans le RSF pour respect avec numsocsej dans psycom
        private void RecodSex(RSF_ACE_A_SSR OLigneCurr)
        {
            // Recodes the sex field of an A line in place. "1" becomes "2", "2" becomes "X", "X"
            // is kept, and any other value is replaced by the line's civility code. The result is
            // always written back to the SEXE field through Replace, and each step is traced to
            // the console.
            string sSextmp=string.Empty;
            string sSexeCivilte=string.Empty;
            try
            {
                sSextmp = OLigneCurr.sSexe;
                Console.WriteLine("Avant recod sSextmp " + sSextmp);
                sSexeCivilte = OLigneCurr.sCodeCiv;
                Console.WriteLine("Avant recod sSexeCivilte " + sSexeCivilte);
                if (sSextmp != "X")
                {
                    Console.WriteLine("Debut if sSextmp " + sSextmp);

                    //Gestion NS non accepté dans le format psycom
                    if (sSextmp != "1" && sSextmp != "2")
                    {
                        //Si la variable NS est renseigné , le privilegier à la variable civilité
                        sSextmp = sSexeCivilte;
                        Console.WriteLine("sSextmp = sSexeCivilte " + sSextmp);
                    }
                    else if(sSextmp == "1") //Recod sexe de M à 2
                    {
                        sSextmp = "2";
                    }
                    else 
                    {
                        sSextmp = "X";
                    }
                }

                Console.WriteLine("Apres recod " + sSextmp);

                OLigneCurr.Replace(RSF_ACE.SEXE, sSextmp);
            }
            catch(Exception exc)
            {
                // The original exception is kept as the inner exception.
                throw new Exception("Recod sex ligne lev" + Environment.NewLine,exc);
            }
            finally
            {
                sSextmp = null;
                sSexeCivilte = null;
            }
        }
        
        /// <summary>
        /// Ecriture du rapport de controle pré-tt
        /// </summary>
        /// <param name="sDir"></param>
        /// <param name="NbLig"></param>
        /// <param name="nbTotErr"></param>
        private void RapportGeneralTtPreliminaire(string sDir, Dictionary<OTtPrel.libNbDictionary, int> NbLig, int nbTotErr)
        {
            // Writes the .log summary. The valid count is counted lines minus total errors: 1250
            // lines and 50 errors give 1200 valid, printed as 1 200. The writer is closed in
            // finally even if a write fails.
            StreamWriter SW = null;

            try
            {
                SW = new StreamWriter(sDir + this.sFicLog, false, Encoding.Default);

                SW.WriteLine("Nombre de lignes dans le fichier à traiter = {0}", NbLig[libNbDictionary.nbLigFic].ToString("# ##0"));
                SW.WriteLine("Nombre de lignes valides = {0}", (NbLig[libNbDictionary.nbLigFic] - nbTotErr).ToString("# ##0"));
                SW.WriteLine();
                SW.WriteLine("Nombre TOTAL d'erreurs dans le fichier = {0}", nbTotErr.ToString("# ##0"));
                SW.WriteLine("Les erreurs sont de deux ordres :");
                SW.WriteLine("Nombre de lignes erronées pour tous codes = {0}", NbLig[libNbDictionary.nbErrTYP].ToString("# ##0"));
                SW.WriteLine("Nombre de lignes erronées = {0}", NbLig[libNbDictionary.nbErrLG].ToString("# ##0"));
                SW.WriteLine("Nombre de lignes invalidées . C.a.d les types de lignes corrects mais supprimés du traitement pour non respect de la taille des lignes liées=[{0}]", NbLig[libNbDictionary.nbErrTYP_A].ToString("# ##0"));
            }
            catch (Exception exc)
            {
                throw new commun.OException("Erreur globale controle preliminaire" + Environment.NewLine + exc.Message);
            }
            finally
            {
                if (SW != null)
                    SW.Close();

                SW = null;
            }
        }

        /// <summary>
        /// Ecriture du fichier d'erreur lignes non conformes
        /// </summary>
        /// <param name="sDir"></param>
        /// <param name="LstErr"></param>
        private void RapportDetailleTtPreliminaire(string sDir, List<OErrPrel> LstErr)
        {
            // Writes one tab-separated line per OErrPrel in list order. The placeholder entry
            // comes first and prints as two tabs.
            StreamWriter SW = null;

            try
            {
                SW = new StreamWriter(sDir + this.sFicErr, false, Encoding.Default);
                foreach (OErrPrel lErr in LstErr)
                {
                    SW.WriteLine(lErr.ToString());
                }
            }
            catch (Exception exc)
            {
                throw new commun.OException("Détaillé controle préliminaire" + Environment.NewLine + exc.Message);
            }
            finally
            {
                if (SW != null)
                    SW.Close();

                SW = null;
            }
        }

        /// <summary>
        /// Fichier de correspondance entre le numero enreg en entrée vs le numero enreg en sortie
        /// </summary>
        /// <param name="sDir"></param>
        /// <param name="LstCorr"></param>
        private void FichierCorrespondance(string sDir, List<TRA> LstCorr)
        {
            // Writes the TRA pairs in the order their A lines were accepted, after the default
            // entry added first.
            StreamWriter SW = null;

            try
            {
                SW = new StreamWriter(sDir + this.sFicCorr, false, Encoding.Default);
                foreach (TRA lTra in LstCorr)
                {
                    SW.WriteLine(lTra.ToString());
                }
            }
            catch (Exception exc)
            {
                throw new commun.OException("Fichier de numéros de correspondance" + Environment.NewLine + exc.Message);
            }
            finally
            {
                if (SW != null)
                    SW.Close();

                SW = null;
            }
        }

        /// <summary>
        /// Clears only the log, output and input names; the other names and bTtOk keep their
        /// values.
        /// </summary>
        public void Dispose()
        {
            FicLog = null;
            FicGen = null;
            FicUtil = null;
        }
    }
}
