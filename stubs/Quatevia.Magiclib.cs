/*
 * Stand-in for the maker's Quatevia.Magiclib pseudonymisation library, which can't be had.
 * Magic reads a VIDHOSP record (RSF_ACE_A_SSR.RenvoiVidHosp) and gives back the record that
 * OAnonymisation.AnoIntRecord reads: return codes, then irreversible pseudonyms (a keyed one-way
 * hash, HMAC-SHA-256 cut to 17 upper-case characters) of the patient's and the beneficiary's
 * numbers, keys, birth date and sex (as OTtPrel.RecodSex leaves it: 2 for 1, X for 2).
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Quatevia.Magiclib
{
    public class Magic
    {
        private static readonly byte[] Cle = Encoding.ASCII.GetBytes("PREFACE_SSR stand-in pseudonymisation key");

        public string VidHosp { get; set; }
        public string AnoHosp { get; private set; }

        public void Init()
        {
            AnoHosp = string.Empty;
            VidHosp = (VidHosp ?? string.Empty).PadRight(330);
        }

        public void Process()
        {
            string sNum = VidHosp.Substring(0, 13), sCle = VidHosp.Substring(13, 2);
            string sDatNais = VidHosp.Substring(19, 8), sSexe = VidHosp.Substring(27, 1);
            string sNumInd = VidHosp.Substring(38, 13), sCleInd = VidHosp.Substring(51, 2);

            char cNum = CodeRetour(sNum + sCle, IsNumero(sNum) && IsChiffres(sCle));
            char cDat = CodeRetour(sDatNais, DateTime.TryParseExact(sDatNais, "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d));
            char cSexe = CodeRetour(sSexe, sSexe == "1" || sSexe == "2" || sSexe == "X");
            char cEnr = (cNum == '0' && cDat == '0' && cSexe == '0') ? '0' : '1';

            StringBuilder sb = new StringBuilder(new string(' ', 399));
            sb[19] = cNum; sb[20] = cDat; sb[21] = cSexe; sb[22] = cEnr;
            Place(sb, 23, Pseudonyme(sNum + sCle + sDatNais + sSexe));
            Place(sb, 60, Pseudonyme(sNumInd + sCleInd + sDatNais + sSexe));
            Place(sb, 127, new string('0', 12));
            Place(sb, 253, VidHosp.Substring(166, 4));
            Place(sb, 336, VidHosp.Substring(267, 63));
            AnoHosp = sb.ToString();
        }

        public void Cleanup()
        {
            VidHosp = null;
        }

        private static char CodeRetour(string sChamp, bool bValide)
        {
            if (sChamp.Trim().Length == 0) return '1';
            return bValide ? '0' : '2';
        }

        private static bool IsChiffres(string s)
        {
            foreach (char c in s) if (!char.IsDigit(c)) return false;
            return true;
        }

        // Corsica's numbers carry 2A or 2B in place of the department's digits.
        private static bool IsNumero(string s)
        {
            return IsChiffres(s.Substring(0, 5)) && (IsChiffres(s.Substring(5, 2)) || s.Substring(5, 2) == "2A" || s.Substring(5, 2) == "2B") && IsChiffres(s.Substring(7));
        }

        private static string Pseudonyme(string sDonnees)
        {
            using (HMACSHA256 h = new HMACSHA256(Cle))
            {
                byte[] hash = h.ComputeHash(Encoding.ASCII.GetBytes(sDonnees));
                return BitConverter.ToString(hash).Replace("-", string.Empty).Substring(0, 17).ToUpperInvariant();
            }
        }

        private static void Place(StringBuilder sb, int iPos, string sValeur)
        {
            for (int i = 0; i < sValeur.Length; i++) sb[iPos + i] = sValeur[i];
        }
    }
}
