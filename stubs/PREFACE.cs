/*
 * Stand-in for the maker's PREFACE library, which can't be had: FichierVer writes the version
 * file of a run (SIGDATIM.TXT), one key=value a line.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PREFACE
{
    public class FichierVer
    {
        private readonly List<string> lignes = new List<string>();

        public FichierVer(string sSignatureDatim, string sSignatureCnam, string sNomSauvegarde)
        {
            AjouterLigne("SignatureDATIM", sSignatureDatim);
            AjouterLigne("SignatureCNAM", sSignatureCnam);
            AjouterLigne("NomSauvegarde", sNomSauvegarde);
        }

        public void AjouterLigne(string sCle, string sValeur)
        {
            lignes.Add(sCle + "=" + sValeur);
        }

        public void Generer(FileInfo oFichier)
        {
            File.WriteAllLines(oFichier.FullName, lignes, Encoding.Default);
        }
    }
}
