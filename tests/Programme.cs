using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PREFACE_SSR.Tests
{
    /// <summary>
    /// The program's folder (the test output, laid out by the build) and a fresh work folder
    /// set as the user's work folder, as ParamRep keeps it.
    /// </summary>
    public abstract class Programme : IDisposable
    {
        protected static readonly string DossierAppli = AppDomain.CurrentDomain.BaseDirectory;
        protected static readonly string Exemple = Path.Combine(DossierAppli, "data", "rsf_ace_exemple.txt");
        protected readonly string DossierTravail = Path.Combine(Path.GetTempPath(), "preface_ssr_tests_" + Guid.NewGuid().ToString("N"));

        protected Programme()
        {
            Directory.CreateDirectory(DossierTravail);
            Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail = DossierTravail;
            Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireSauvegarde = string.Empty;
        }

        protected configuration.OConfig NouvelleConfig(string sDossierAppli = null)
        {
            return new configuration.OConfig(Path.Combine(sDossierAppli ?? DossierAppli, "PREFACE_SSR.exe"));
        }

        public void Dispose()
        {
            Directory.Delete(DossierTravail, true);
        }
    }
}
