/*
 * Drives two settings dialogs as a user would: each is shown with an owner, its private controls
 * are reached by reflection and filled, and OK is clicked. The saved settings or configuration are
 * checked after the form is disposed.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PREFACE_SSR.Tests
{
    public class DialoguesTests : Programme
    {
        /// <summary>
        /// Reads a private instance field by name; a wrong name makes GetField return null so the
        /// call throws, and a wrong type fails the cast.
        /// </summary>
        private static T Controle<T>(Form frm, string sNom)
        {
            return (T)frm.GetType().GetField(sNom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
        }

        [Fact]
        public void ParamOpt_OK_enregistre_dossier_de_travail_et_affichage()
        {
            var conf = NouvelleConfig();
            string sAutre = Path.Combine(DossierTravail, "autre");
            Directory.CreateDirectory(sAutre);
            using (var proprietaire = new Form())
            using (var frm = new configuration.OParamOpt { Config = conf })
            {
                // Both forms are shown because PerformClick has effect only on a button that can
                // be selected, which needs a visible form.
                proprietaire.Show();
                frm.Show(proprietaire);
                Controle<TextBox>(frm, "ztDirApp").Text = sAutre;
                Controle<CheckBox>(frm, "cbAffichParam").Checked = false;
                Controle<Button>(frm, "btOK").PerformClick();
                Assert.Equal(DialogResult.OK, frm.DialogResult);
            }
            // OK updates both the shared work-folder setting and the given config, whose ini path
            // moves under the chosen folder.
            Assert.Equal(sAutre, Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail);
            Assert.Equal(sAutre, conf.sDirApp);
            Assert.StartsWith(sAutre, conf.IniFile);
            Assert.False(preface_ssr.Properties.Settings.Default.AffichParam);
        }

        [Fact]
        public void Coeff_OK_enregistre_les_coefficients()
        {
            using (var proprietaire = new Form())
            using (var frm = new configuration.Coeff())
            {
                proprietaire.Show();
                frm.Show(proprietaire);
                Controle<TextBox>(frm, "ztCoeffGeo").Text = "1,07";
                Controle<TextBox>(frm, "ztCoeffTrans").Text = "1,02";
                Controle<TextBox>(frm, "ztCoeffGeoMars").Text = "1,08";
                Controle<TextBox>(frm, "ztCoeffTransMars").Text = "1,03";
                Controle<Button>(frm, "btOK").PerformClick();
            }
            // Reload rereads the stored settings, so the asserts check what OK saved rather than
            // values held in memory.
            preface_ssr.Properties.Settings.Default.Reload();
            Assert.Equal("1,07", preface_ssr.Properties.Settings.Default.CoeffGeo);
            Assert.Equal("1,02", preface_ssr.Properties.Settings.Default.CoeffTrans);
            Assert.Equal("1,08", preface_ssr.Properties.Settings.Default.CoeffGeoMars);
            Assert.Equal("1,03", preface_ssr.Properties.Settings.Default.CoeffTransMars);
        }
    }
}
