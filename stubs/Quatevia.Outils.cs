/*
 * Stand-in for the maker's Quatevia.Outils libraries, which can't be had: the user's folder
 * settings (ParamRep), the folder zipper (ZipLib) and the web address of the About links
 * (FinessManagement). Only the members PREFACE_SSR calls.
 */
using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;

namespace Quatevia.Outils.ParamRep.Properties
{
    /// <summary>User settings holding the work and backup folders chosen by the user.</summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string RepertoireTravail
        {
            get { return (string)this["RepertoireTravail"]; }
            set { this["RepertoireTravail"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string RepertoireSauvegarde
        {
            get { return (string)this["RepertoireSauvegarde"]; }
            set { this["RepertoireSauvegarde"] = value; }
        }
    }
}

namespace Quatevia.Outils.ParamRep
{
    public static class ParamRepertoire
    {
        /// <summary>True when the folder exists and a file can be created in it.</summary>
        public static bool VerifAuthorisationRep(string sDir)
        {
            if (string.IsNullOrEmpty(sDir) || !Directory.Exists(sDir))
                return false;
            string sTest = Path.Combine(sDir, "~" + Guid.NewGuid().ToString("N") + ".tmp");
            try
            {
                File.WriteAllText(sTest, string.Empty);
                File.Delete(sTest);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Stores the work and backup folders in the user settings.</summary>
        public static void SaveParamRepertoire(string sDirTravail, string sDirSauvegarde, string sAutre)
        {
            Properties.Settings.Default.RepertoireTravail = sDirTravail;
            Properties.Settings.Default.RepertoireSauvegarde = sDirSauvegarde;
            Properties.Settings.Default.Save();
        }

        /// <summary>Copies the files of sSource into sDestination, creating it.</summary>
        public static void CopierVersRepertoire(string sSource, string sDestination)
        {
            Directory.CreateDirectory(sDestination);
            if (!Directory.Exists(sSource))
                return;
            foreach (string sFic in Directory.GetFiles(sSource))
                File.Copy(sFic, Path.Combine(sDestination, Path.GetFileName(sFic)), true);
        }
    }
}

namespace Quatevia.Outils.ZipLib
{
    public class QuateviaZipNetLib
    {
        public string FolderToZip { get; set; }
        public string ZipFileName { get; set; }

        /// <summary>Zips the files of FolderToZip into ZipFileName, replacing an older zip.</summary>
        public void ZipFolder()
        {
            if (File.Exists(ZipFileName))
                File.Delete(ZipFileName);
            using (ZipArchive zip = ZipFile.Open(ZipFileName, ZipArchiveMode.Create))
            {
                foreach (string sFic in Directory.GetFiles(FolderToZip))
                    zip.CreateEntryFromFile(sFic, Path.GetFileName(sFic));
            }
        }
    }
}

namespace Quatevia.Outils.FinessManagement
{
    public static class ConstFinessIO
    {
        public const string QUATEVIA_WEB_SITE = "https://www.example.org/";
    }
}
