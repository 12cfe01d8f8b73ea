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
            gst.EcritVariableIni("libtrim", "Du 3 Mars au 30 Mars Année3 mois)");

            // As ClassPp.btLanc_Click joins the job
            var trait = new traitement.OTraitement { OConf = conf, sFicEnt = Exemple };
            conf.RefreshDossiers();
            trait.TraitFacture("710780115", "3", "2024");
            trait.Exportation();
            trait.GestionFic(true);
            trait.GestionLog();
            string sExp = trait.sFicExp, sLogFact = trait.sLogFact, sLogPreTt = trait.sLogPreTt,
                   sLogPreTtErr = trait.sLogPreTtErr, sFicCorresp = trait.sFicCorresp;
            trait.GestionSupprFic();
            conf.DeleteDossiers();
            trait.Dispose();

            Assert.Equal("710780115.2024.3.EXP", Path.GetFileName(sExp.Replace('\\', '/')));
            using (var exp = ZipFile.OpenRead(sExp))
            using (var donnees = new ZipArchive(exp.GetEntry("MonoFichier.ZIP").Open()))
            {
                Assert.Equal(new[] { "PRI710780115.2024.3.AN", "PRI710780115.2024.3.TXT", "SIGDATIM.TXT" },
                             donnees.Entries.Select(e => e.Name).OrderBy(n => n, StringComparer.Ordinal).ToArray());
                string[] pri = Lire(donnees.GetEntry("PRI710780115.2024.3.TXT"));
                Assert.Equal(8, pri.Length);
                Assert.StartsWith("00000001PRIEJ710780115000000001", pri[0]);
                Assert.Equal("067", pri[0].Substring(37, 3));
                string[] an = Lire(donnees.GetEntry("PRI710780115.2024.3.AN"));
                Assert.Equal(2, an.Length);
                Assert.DoesNotContain("1560371123456", an[0]);
            }
            string[] sauvegardes = Directory.GetFiles(conf.sDirSauv).Select(Path.GetFileName).ToArray();
            Assert.Contains(sauvegardes, f => f.StartsWith("710780115.2024.3.") && f.EndsWith(".IN.ZIP"));
            Assert.Contains(sauvegardes, f => f.StartsWith("710780115.2024.3.") && f.EndsWith(".OUT.ZIP"));

            string sLog = File.ReadAllText(sLogPreTt, Encoding.Default);
            Assert.Contains("PERIODE Trimestre = \tDu 3 Mars au 30 Mars Année3 mois)-2024", sLog);
            Assert.Contains("Nombre de lignes dans le fichier à traiter =  10", sLog);
            Assert.Contains("Type RSF suivi Pilote des Traitements\tZ710780115", File.ReadAllText(sLogPreTtErr, Encoding.Default));
            Assert.Contains("000012345 / 000000001", File.ReadAllLines(sFicCorresp, Encoding.Default));
            Assert.Contains("FINESS = \t\t710780115", File.ReadAllText(sLogFact, Encoding.Default));
            Assert.Contains("Ligne 6 A 000000002", File.ReadAllText(sLogFact, Encoding.Default));
        }

        private static string[] Lire(ZipArchiveEntry entree)
        {
            using (var sr = new StreamReader(entree.Open(), Encoding.Default))
                return sr.ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
