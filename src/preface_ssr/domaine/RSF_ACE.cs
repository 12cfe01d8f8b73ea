/*
 * Classifies one RSF ACE text line and creates the matching record object with its length flags
 * set. Typage tests for blank input first, then for the exact header length, then reads the first
 * character, upper-cased, which chooses the subclass, the exact length expected and the Format
 * code. Only the A branch sets date offsets here; the B, C, 0, 1, 2 and 8 objects get theirs from
 * RSF_ACE_BCHMPL_SSR.Parse.
 */
using System;

namespace preface_ssr.domaine
{
    public class RSF_ACE
    {
        /// <summary>
        /// Field positions and lengths in the fixed-width record; the subclasses pass the lengths
        /// to Substring, and LG_TAILLEENTETE is the exact length Typage treats as a header line.
        /// </summary>
        public const int POS_TYPE_ENR = 0;
        public const int POS_FINESS = 1;
        public const int POS_FINESSGEO = 10;
        public const int LG_NUMADMINSEJ = 20;

        public const int LG_NUM_SECU = 13;
        public const int LG_CLE_NUM_SECU = 2;
        public const int LG_FINESS = 9;
        public const int LG_DATE = 8;
        public const int LG_SEXE = 1;
        public const int LG_CODCIV = 1;
        public const int LG_TYPE_ENR = 1;
        public const int LG_RG_BENEF = 3;
        public const int LG_RG_NAISS = 1;
        public const int LG_TAILLEENTETE = 59;

        /// <summary>
        /// Variable names matched by the Replace methods of the subclasses.
        /// </summary>
        public const string NUM_ENTREE = "NUM_ENTREE";
        public const string SEXE = "SEXE";

        /// <summary>
        /// Set by Typage: bLongueurCorrecte when the line has exactly the length expected for its
        /// format, bLongueurMinimale when the line is not blank.
        /// </summary>
        public bool bLongueurCorrecte;
        public bool bLongueurCorrecteAnnee;
        public bool bLongueurCorrecteMCO;
        public bool bLongueurMinimale;

        public string Format;
        /// <summary>
        /// Start offsets of date fields in the record, left at 0 when the format has none.
        /// </summary>
        public int iPosDat1 { get; set; }
        public int iPosDat2 { get; set; }
        public int iPosDat3 { get; set; }
        public int iPosDat4 { get; set; }
        public int iPosDat5 { get; set; }
        //verif des long+pos
        public static RSF_ACE Typage(string sRSFCurr)
        {
            RSF_ACE renvoi = null;
            // A null line throws NullReferenceException at Trim; a line of spaces only counts as
            // blank and takes the else branch.
            if (sRSFCurr.Trim().Length >= 1)
            {
                // Tested before the first character, so a 59-character line starting with A is
                // still a header: a plain RSF_ACE with Format null and only bLongueurMinimale set.
                if (sRSFCurr.Length == LG_TAILLEENTETE)//59 caract
                {
                    renvoi = new RSF_ACE();
                    renvoi.bLongueurMinimale = true;
                }
                else
                {
                    // ToUpper lets a lower-case code match too; for example a 155-character line
                    // starting with b becomes an RSF_ACE_BCHMPL_SSR with Format B and
                    // bLongueurCorrecte true, while 154 characters gives the same object with
                    // bLongueurCorrecte false.
                    switch (sRSFCurr.Substring(0, 1).ToUpper()) //format enr
                    {
                        case "A":
                            renvoi = new RSF_ACE_A_SSR();
                            // A wrong length is only recorded in the flags; the object is still
                            // returned.
                            renvoi.bLongueurCorrecte = sRSFCurr.Length == 265;
                            renvoi.bLongueurCorrecteAnnee = sRSFCurr.Length == 265;
                            renvoi.bLongueurMinimale = true;
                            renvoi.Format = "A";
                            renvoi.iPosDat1 = 84;
                            renvoi.iPosDat2 = 75;
                            break;
                        case "B":
                            renvoi = new RSF_ACE_BCHMPL_SSR();
                            renvoi.bLongueurCorrecte = sRSFCurr.Length == 155;
                            renvoi.bLongueurCorrecteAnnee = sRSFCurr.Length == 155;
                            renvoi.bLongueurMinimale = true;
                            renvoi.Format = "B";
                            break;
                        case "C":
                            renvoi = new RSF_ACE_BCHMPL_SSR();
                            renvoi.bLongueurCorrecte = sRSFCurr.Length == 152;
                            renvoi.bLongueurCorrecteAnnee = sRSFCurr.Length == 152;
                            renvoi.bLongueurMinimale = true;
                            renvoi.Format = "C";
                            break;
                        case "0":
                            renvoi = new RSF_ACE_BCHMPL_SSR();
                            renvoi.bLongueurCorrecte = sRSFCurr.Length == 128;
                            renvoi.bLongueurCorrecteAnnee = sRSFCurr.Length == 128;
                            renvoi.bLongueurMinimale = true;
                            renvoi.Format = "0";
                            break;
                        case "1":
                            renvoi = new RSF_ACE_BCHMPL_SSR();
                            renvoi.bLongueurCorrecte = sRSFCurr.Length == 119;
                            renvoi.bLongueurCorrecteAnnee = sRSFCurr.Length == 119;
                            renvoi.bLongueurMinimale = true;
                            renvoi.Format = "1";
                            break;
                        case "2":
                            renvoi = new RSF_ACE_BCHMPL_SSR();
                            renvoi.bLongueurCorrecte = sRSFCurr.Length == 112;
                            renvoi.bLongueurCorrecteAnnee = sRSFCurr.Length == 112;
                            renvoi.bLongueurMinimale = true;
                            renvoi.Format = "2";
                            break;
                        case "8":
                            renvoi = new RSF_ACE_BCHMPL_SSR();
                            renvoi.bLongueurCorrecte = sRSFCurr.Length == 156;
                            renvoi.bLongueurCorrecteAnnee = sRSFCurr.Length == 156;
                            renvoi.bLongueurMinimale = true;
                            renvoi.Format = "8";
                            break;
                        // Any other first character still yields an object, flagged as not having
                        // the correct length but meeting the minimum.
                        default:
                            renvoi = new RSF_ACE_SSR();
                            renvoi.bLongueurCorrecte = false;
                            renvoi.bLongueurMinimale = true;
                            renvoi.Format = commun.OFmt.sRSF_FMT_4;
                            renvoi.iPosDat1 = 0;
                            renvoi.iPosDat2 = 0;
                            renvoi.iPosDat3 = 0;
                            renvoi.iPosDat4 = 0;
                            renvoi.iPosDat5 = 0;
                            break;
                    }
                }
            }
            else
            {
                // Same default object as an unknown code; bLongueurMinimale being false is the
                // only difference.
                renvoi = new RSF_ACE_SSR();
                renvoi.bLongueurCorrecte = false;
                renvoi.bLongueurMinimale = false;
                renvoi.Format = commun.OFmt.sRSF_FMT_4;
                renvoi.iPosDat1 = 0;
                renvoi.iPosDat2 = 0;
                renvoi.iPosDat3 = 0;
                renvoi.iPosDat4 = 0;
                renvoi.iPosDat5 = 0;

            }
            return renvoi;
        }
    }
}
