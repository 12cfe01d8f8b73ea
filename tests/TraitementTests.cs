/*
 * Tests the processing chain on files written into the per-test work folder. It runs the whole job
 * on the sample file, then each step alone: the preliminary control that numbers and recodes
 * lines, the FINESS check, the building of output lines and of the intermediate file, and the
 * export archive. Fixed-width input lines come from Ligne and A, and files from Fichier. Results
 * are read back at zero-based column offsets. The full-job test copies the output paths before
 * GestionSupprFic, DeleteDossiers and Dispose run, so the asserts can still read those files
 * afterwards.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Xunit;

namespace PREFACE_SSR.Tests
{
    public class TraitementTests : Programme
    {
        [Fact]
        public void Traiter_exemple_produit_export_sauvegardes_et_logs()
        {
            var conf = NouvelleConfig();
            var gst = new configuration.OGestionInterface { OConfCurr = conf };
            // The period label written here reappears in the pretreatment log below, followed by a
            // hyphen and the year.
            gst.EcritVariableIni("libtrim", "Du 3 Mars au 30 Mars Année3 mois)");

            // As ClassPp.btLanc_Click joins the job
            var trait = new traitement.OTraitement { OConf = conf, sFicEnt = Exemple };
            conf.RefreshDossiers();
            // The arguments are FINESS, period and year; the export name below puts them in the
            // order FINESS.year.period.
            trait.TraitFacture("710780115", "3", "2024");
            trait.Exportation();
            trait.GestionFic(true);
            trait.GestionLog();
            string sExp = trait.sFicExp, sLogFact = trait.sLogFact, sLogPreTt = trait.sLogPreTt,
                   sLogPreTtErr = trait.sLogPreTtErr, sFicCorresp = trait.sFicCorresp;
            trait.GestionSupprFic();
            conf.DeleteDossiers();
            trait.Dispose();

            // Separators are turned into forward slashes so GetFileName splits the path whichever
            // separator it holds.
            Assert.Equal("710780115.2024.3.EXP", Path.GetFileName(sExp.Replace('\\', '/')));
            // The export is a zip with an inner zip entry; the inner names are sorted ordinally so
            // the check does not depend on archive order.
            using (var exp = ZipFile.OpenRead(sExp))
            using (var donnees = new ZipArchive(exp.GetEntry("MonoFichier.ZIP").Open()))
            {
                Assert.Equal(new[] { "PRI710780115.2024.3.AN", "PRI710780115.2024.3.TXT", "SIGDATIM.TXT" },
                             donnees.Entries.Select(e => e.Name).OrderBy(n => n, StringComparer.Ordinal).ToArray());
                string[] pri = Lire(donnees.GetEntry("PRI710780115.2024.3.TXT"));
                Assert.Equal(8, pri.Length);
                Assert.StartsWith("00000001PRIEJ710780115000000001", pri[0]);
                Assert.Equal("067", pri[0].Substring(37, 3));
                // The ZD line is found by its five-character type at offset 8, then five fields
                // are checked at their offsets.
                string sZd = pri.First(l => l.Substring(8, 5) == "PRIZD");
                Assert.Equal(new[] { "CSARR", "    0", "04032024", "    4", "08032024" },
                             new[] { sZd.Substring(37, 5), sZd.Substring(45, 5), sZd.Substring(50, 8), sZd.Substring(129, 5), sZd.Substring(134, 8) });
                string[] an = Lire(donnees.GetEntry("PRI710780115.2024.3.AN"));
                Assert.Equal(2, an.Length);
                Assert.DoesNotContain("1560371123456", an[0]);
            }
            // The backup folder must hold both an input and an output backup, each named from
            // FINESS, year and period.
            string[] sauvegardes = Directory.GetFiles(conf.sDirSauv).Select(Path.GetFileName).ToArray();
            Assert.Contains(sauvegardes, f => f.StartsWith("710780115.2024.3.") && f.EndsWith(".IN.ZIP"));
            Assert.Contains(sauvegardes, f => f.StartsWith("710780115.2024.3.") && f.EndsWith(".OUT.ZIP"));

            // Logs are read with the system default code page so the accented expected text
            // matches.
            string sLog = File.ReadAllText(sLogPreTt, Encoding.Default);
            Assert.Contains("PERIODE Trimestre = \tDu 3 Mars au 30 Mars Année3 mois)-2024", sLog);
            Assert.Contains("Nombre de lignes dans le fichier à traiter =  10", sLog);
            Assert.Contains("Type RSF suivi Pilote des Traitements\tZ710780115", File.ReadAllText(sLogPreTtErr, Encoding.Default));
            // The correspondence file pairs an original entry number with its sequential number,
            // separated by " / ".
            Assert.Contains("000012345 / 000000001", File.ReadAllLines(sFicCorresp, Encoding.Default));
            Assert.Contains("FINESS = \t\t710780115", File.ReadAllText(sLogFact, Encoding.Default));
            Assert.Contains("Ligne 6 A 000000002", File.ReadAllText(sLogFact, Encoding.Default));

            // Where dates read 18.12.2026 (fr-CH), the backup still takes its ddMMyyyyHHmmss stamp
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // The previous culture is restored in finally even if backup creation throws, so
                // later code on this thread keeps its culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fr-CH");
                var sauv = new sauvegarde.OSauvegarde { OConfCurr = conf };
                sauv.MajParam("CH");
                string sDossier = Directory.CreateDirectory(Path.Combine(DossierTravail, "sauve")).FullName;
                sauv.CreaSauvegarde(sDossier, sDossier);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            // The name must be the prefix passed to MajParam, fourteen digits and .IN.ZIP; a
            // culture-formatted date with dots would not match.
            Assert.Contains(Directory.GetFiles(conf.sDirSauv).Select(Path.GetFileName), f => System.Text.RegularExpressions.Regex.IsMatch(f, @"^CH\.\d{14}\.IN\.ZIP$"));
        }

        /// <summary>A fixed-width line of the given length, blank but for the fields given.</summary>
        private static string Ligne(int iLongueur, params object[] champs)
        {
            // Starts from iLongueur spaces and overwrites each position/value pair in turn, so a
            // later pair wins on overlap. For example, Ligne(5, 1, "ab") gives " ab  ". champs
            // must alternate int and string; an odd count, a wrong type, or a value running past
            // the end throws.
            var sb = new StringBuilder(new string(' ', iLongueur));
            for (int i = 0; i < champs.Length; i += 2)
            {
                int iPos = (int)champs[i];
                string sVal = (string)champs[i + 1];
                sb.Remove(iPos, sVal.Length).Insert(iPos, sVal);
            }
            return sb.ToString();
        }

        private string Fichier(string sNom, params string[] lignes)
        {
            // The file goes into the work folder in the default code page, one array item per
            // line, and its full path is returned.
            string sChemin = Path.Combine(DossierTravail, sNom);
            File.WriteAllLines(sChemin, lignes, Encoding.Default);
            return sChemin;
        }

        private static string A(string sSexe, string sEntree, string sNaiss, string sDateEnt, int iLongueur = 265)
        {
            // Places the two fixed identifiers at 1 and 10, sSexe at 19, sEntree at 39 and sNaiss
            // at 75, with sDateEnt both at 84 and at 92; the default length is 265.
            return Ligne(iLongueur, 0, "A", 1, "710780115", 10, "710780131", 19, sSexe, 20, "1", 39, sEntree, 75, sNaiss, 84, sDateEnt, 92, sDateEnt);
        }

        [Fact]
        public void ControlPrel_type_compte_numerote_recode_et_calcule_age_et_delais()
        {
            // The fourth line is one character shorter than the other A lines, and the fifth is a
            // C tied to it. Both land in the error file, and the log counts 5 valid lines out of
            // 8.
            string sFic = Fichier("prel.txt",
                A("1", "000000111", "01011980", "15032024"),
                Ligne(155, 0, "B", 1, "710780115", 37, "000000111", 69, "20032024"),
                Ligne(156, 0, "8", 1, "710780115", 37, "000000111", 66, "15032024", 84, "16032024", 102, "17032024", 120, "18032024", 138, "19032024"),
                A("1", "000000222", "01011980", "15032024", 264),
                Ligne(152, 0, "C", 1, "710780115", 37, "000000222", 69, "20032024"),
                A("9", "000000333", "20032024", "15032024"),
                A("2", "000000444", "01011980", "15032024"),
                Ligne(80, 0, "Z", 1, "710780115"));
            var prel = new traitement.OTtPrel { sFicUtil = sFic };
            prel.MajParam("P");
            // Output names are appended directly to the folder passed, so the paths below are
            // concatenated rather than combined.
            prel.ControlPrel(DossierTravail);

            Assert.True(prel.bTtOk);
            string[] gen = File.ReadAllLines(DossierTravail + prel.sFicGen, Encoding.Default);
            // The generated file opens with a 59-space line, followed by the five valid lines.
            Assert.Equal(new string(' ', 59), gen[0]);
            Assert.Equal(6, gen.Length);
            // Sequential numbers replace the entry numbers; sex 1 is recoded 2, sex 2 X, an unknown sex takes the civility
            Assert.Equal("000000001", gen[1].Substring(39, 9));
            Assert.Equal("2", gen[1].Substring(19, 1));
            Assert.Equal("000000001", gen[2].Substring(37, 9));
            Assert.Equal("000000001", gen[3].Substring(37, 9));
            Assert.Equal("000000002", gen[4].Substring(39, 9));
            Assert.Equal("1", gen[4].Substring(19, 1));
            Assert.Equal("X", gen[5].Substring(19, 1));
            // An sNaiss 44 years before sDateEnt gives 044, and the third A, born after its entry,
            // gives 999. The five dates of the 8 line, one day apart from the entry date, give
            // delays 0 to 4.
            Assert.Equal(new[] { "044", "    5", "    0    1    2    3    4", "999", "044" },
                         File.ReadAllLines(DossierTravail + prel.sFicDelai, Encoding.Default));
            // Only kept A lines get sequential numbers; the short A is absent, and its linked
            // lines are not numbered either.
            Assert.Equal(new[] { "NumEntreeORiginal / NumSequentiel", "000000111 / 000000001", "000000333 / 000000002", "000000444 / 000000003" },
                         File.ReadAllLines(DossierTravail + prel.sFicCorr, Encoding.Default));

            string sLog = File.ReadAllText(DossierTravail + prel.sFicLog, Encoding.Default);
            Assert.Contains("à traiter =  8", sLog);
            Assert.Contains("lignes valides =  5", sLog);
            Assert.Contains("pour tous codes =  1", sLog);
            Assert.Contains("lignes erronées =  1", sLog);
            Assert.Contains("lignes liées=[ 1]", sLog);
            string[] err = File.ReadAllLines(DossierTravail + prel.sFicErr, Encoding.Default);
            Assert.Equal(4, err.Length);
            // An error line holds the right-aligned input line number, a tab, the message, another
            // tab and the input line.
            Assert.StartsWith(" 4\tLigne erronnée\tA", err[1]);
            Assert.StartsWith(" 5\tLigne 'A' non conforme\tC", err[2]);

            // A file whose every line is in error is not processed
            prel.sFicUtil = Fichier("erreurs.txt", Ligne(80, 0, "Z"));
            // prel is reused, so each ControlPrel call sets bTtOk afresh rather than keeping the
            // earlier true.
            prel.ControlPrel(DossierTravail);
            Assert.False(prel.bTtOk);
        }

        [Fact]
        public void ControlFiness_signale_les_finess_geographiques_inconnus()
        {
            var conf = NouvelleConfig();
            var ctr = new traitement.OControl();
            ctr.Initialise();
            ctr.sFicUtil = Fichier("finess.txt",
                A("1", "000000001", "01011980", "15032024"),
                Ligne(265, 0, "A", 1, "710780115", 10, "999999999", 39, "000000002"),
                Ligne(155, 0, "B", 1, "710780115", 37, "000000002"));
            // The second A carries 999999999 at offset 10, and it alone is reported, with its line
            // number, type and entry number.
            ctr.ControlFiness(conf.sDirRef, DossierTravail + "/");
            Assert.Equal(new[] { "Ligne 2 A 000000002 Finess 999999999" },
                         File.ReadAllLines(Path.Combine(DossierTravail, "erreur.TXT"), Encoding.Default));

            // The work folder holds no reference tables, and ControlFiness then throws OException.
            Assert.Throws<commun.OException>(() => ctr.ControlFiness(DossierTravail, DossierTravail + "/"));
        }

        [Fact]
        public void CreaAno_place_age_sexe_code_geo_et_delais_selon_le_type()
        {
            // sDebut is 37 characters, and each input line is a one-character type followed by a
            // record. A carries EJ, B carries JF, C carries EV and 8 carries ZD. The X line yields
            // no output, so five of six lines come out.
            string sDebut = "00000001PRIEJ710780115000000001      ";
            // After the three blanks come a one-character field, a five-character code and filler;
            // in the output the x is dropped, 9 blanks follow CG and 21 blanks end the line.
            string sEj = sDebut + "   " + "2" + "71000" + new string('d', 83) + "x" + "CG" + new string('f', 19);
            string sJf = sDebut.Replace("PRIEJ", "PRIJF") + "     " + "JFJFJF";
            string sEv = sDebut.Replace("PRIEJ", "PRIEV") + "     " + "EVEVEV";
            string sZd = sDebut.Replace("PRIEJ", "PRIZD") + new string('z', 100);
            string sEjPolynesie = sEj.Replace("71000", "98713");
            var conf = NouvelleConfig();
            // CreaAno reads Ano.tmp from the config's work folder, and PRIP.AN gets its line after
            // the FINESS.
            File.WriteAllLines(conf.sDirWks + "Ano.tmp", new[] { "ANO1" }, Encoding.Default);
            var ano = new traitement.OAnonymisation
            {
                OCnfCurr = conf,
                sFicUtil = Fichier("fact.txt", "A" + sEj, "A" + sEjPolynesie, "B" + sJf, "X" + sDebut.Replace("PRIEJ", "PRIXX"), "C" + sEv, "8" + sZd),
                sFicDelai = Fichier("delai.txt", "044", "050", "    5", "    6", "    0    1    2    3    4"),
            };
            ano.MajParam("P");
            // With prefix P the outputs are PRIP.TXT and PRIP.AN, and the folder is passed with a
            // trailing slash.
            ano.CreaAno(DossierTravail + "/");

            string[] pri = File.ReadAllLines(Path.Combine(DossierTravail, "PRIP.TXT"), Encoding.Default);
            Assert.Equal(5, pri.Length);
            // Tables/Ville71.TXT knows no commune: a department's code, a territory's own code
            Assert.Equal(sDebut + "044" + "2" + "71999" + new string('d', 83) + "CG" + new string(' ', 9) + new string('f', 19) + new string(' ', 21), pri[0]);
            Assert.Equal(sDebut + "050" + "2" + "MMM  " + new string('d', 83) + "CG" + new string(' ', 9) + new string('f', 19) + new string(' ', 21), pri[1]);
            // In JF the delay replaces the five blanks after sDebut and three blanks follow it; in
            // EV the delay replaces them with no padding.
            Assert.Equal(sJf.Substring(0, 37) + "    5" + "   " + "JFJFJF", pri[2]);
            Assert.Equal(sEv.Substring(0, 37) + "    6" + "EVEVEV", pri[3]);
            // The ZD line keeps its length and receives the five delays every 21 characters from
            // offset 45.
            foreach (var delai in new[] { Tuple.Create(45, "    0"), Tuple.Create(66, "    1"), Tuple.Create(87, "    2"), Tuple.Create(108, "    3"), Tuple.Create(129, "    4") })
                Assert.Equal(delai.Item2, pri[4].Substring(delai.Item1, 5));
            Assert.Equal(sZd.Length, pri[4].Length);
            Assert.Equal(new[] { "710780115ANO1" }, File.ReadAllLines(Path.Combine(DossierTravail, "PRIP.AN"), Encoding.Default));
        }

        [Fact]
        public void CreaAnoInter_ecrit_chaque_champ_du_sejour_a_sa_place()
        {
            // A 63-character marker for the block copied from offset 202 to the end of the
            // intermediate line.
            string sVar2018 = "V" + new string('2', 61) + "V";
            // The two lines differ only in sDateEnt, and the same number is placed at 21 and 48.
            Func<string, string> A_NIR = sDateEnt => Ligne(265, 0, "A", 1, "710780115", 19, "X", 20, "1", 21, "1560371123456", 34, "12", 36, "001",
                39, "000000001", 48, "1560371123456", 61, "12", 75, "12061956", 83, "1", 84, sDateEnt, 92, "08032024", 202, sVar2018);
            var ano = new traitement.OAnonymisation { OCnfCurr = NouvelleConfig(), sFicUtil = Fichier("gen.txt", A_NIR("04032024"), A_NIR("01011939")) };
            ano.CreaAnoInter();

            string[] inter = File.ReadAllLines(ano.sFicAnoTemp, Encoding.Default);
            // Same number for the patient and the insured: the same pseudonym, if the code civil keeps its place
            Assert.Equal(inter[0].Substring(5, 17), inter[0].Substring(22, 17));
            Assert.Equal("A", inter[0].Substring(4, 1));
            // From offset 44: an eight-digit sequence, the dates from 84 and 92, the three
            // characters from 36, the one from 83, 41 blanks, twelve zeros, then the copied block.
            Assert.Equal("00000001" + "04032024" + "08032024" + "001" + "1" + new string(' ', 41) + "000000000000" + sVar2018, inter[0].Substring(44));
            // An entry before 1940 gets the stay number 99999
            Assert.Equal("99999", inter[1].Substring(39, 5));
            // Both lines keep the same width whatever the entry date.
            Assert.Equal(inter[0].Length, inter[1].Length);
        }

        [Fact]
        public void Exportation_nomme_l_archive_et_son_entete_selon_les_parametres()
        {
            var conf = NouvelleConfig();
            var exp = new exportation.OExportation { OConfCurr = conf, sSgnAppli = "APP", sSgnDATIM = "DATIM" };
            exp.MajParam("710780115.2024.3");
            exp.MajParam(string.Empty);
            // After a call with the base name and one with an empty string, sNomExp is sDirExp, a
            // backslash, the base and .EXP.
            Assert.Equal(conf.sDirExp + @"\710780115.2024.3.EXP", exp.sNomExp);

            exp.AjoutExport(Fichier("donnees.txt", "x"));
            exp.GenereExport();
            Assert.True(File.Exists(exp.sNomExp));
            // The header fields are split from the base name, and the two signatures come from the
            // object's properties.
            Assert.Equal(new[] { "710780115", "2024", "3", "DATIM", "APP" },
                         new[] { exp.Finess, exp.Annee, exp.Periode, exp.ArchiveID, exp.SignatureApplicationGeneratrice });
        }

        private static string[] Lire(ZipArchiveEntry entree)
        {
            // The entry is split on CRLF or LF and empty entries are dropped, so a trailing
            // newline adds no element.
            using (var sr = new StreamReader(entree.Open(), Encoding.Default))
                return sr.ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
