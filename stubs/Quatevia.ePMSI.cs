/*
 * Stand-in for the maker's Quatevia.ePMSI library, which can't be had: file signatures
 * (ControlIntegrite), the ePOP export archive (ePOPArchive), the basket of files to copy or
 * transmit (Basket) and the client of the ePMSI platform. The platform is a sign-in server that
 * can't be had: ClientTransmitter only delivers to a folder of this machine and refuses any
 * other address.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Quatevia.ePMSI
{
    public static class ControlIntegrite
    {
        /// <summary>Upper-case hex MD5 of all the files' bytes, read one after another.</summary>
        public static string CalculVersion(string[] lstFic)
        {
            using (MD5 md5 = MD5.Create())
            {
                foreach (string sFic in lstFic)
                {
                    byte[] contenu = File.ReadAllBytes(sFic);
                    md5.TransformBlock(contenu, 0, contenu.Length, null, 0);
                }
                md5.TransformFinalBlock(new byte[0], 0, 0);
                return BitConverter.ToString(md5.Hash).Replace("-", string.Empty);
            }
        }
    }

    public class ePOPArchive
    {
        private readonly List<string> fichiers = new List<string>();

        public string Annee { get; set; }
        public string Finess { get; set; }
        public string Periode { get; set; }
        public string ArchiveFilePath { get; set; }
        public string ApplicationCible { get; set; }
        public string ChampPMSI { get; set; }
        public string TypeArchive { get; set; }
        public string Statut { get; set; }
        public string ApplicationGeneratrice { get; set; }
        public string SignatureApplicationGeneratrice { get; set; }
        public string ArchiveID { get; set; }
        public string NbPartiesArchive { get; set; }
        public string NumeroArchive { get; set; }
        public string DatafileName { get; set; }
        public string RepertoireTemporaire { get; set; }

        public void ajoutFichier(string sFichier)
        {
            fichiers.Add(sFichier);
        }

        /// <summary>
        /// Writes ArchiveFilePath: a zip holding a header (one Name=value line per property) and
        /// DatafileName, itself a zip of the added files.
        /// </summary>
        public void construitArchive()
        {
            string sDonnees = Path.Combine(RepertoireTemporaire, DatafileName);
            if (File.Exists(sDonnees))
                File.Delete(sDonnees);
            try
            {
                using (ZipArchive zip = ZipFile.Open(sDonnees, ZipArchiveMode.Create))
                {
                    foreach (string sFic in fichiers)
                        zip.CreateEntryFromFile(sFic, Path.GetFileName(sFic));
                }
                if (File.Exists(ArchiveFilePath))
                    File.Delete(ArchiveFilePath);
                using (ZipArchive zip = ZipFile.Open(ArchiveFilePath, ZipArchiveMode.Create))
                {
                    using (StreamWriter sw = new StreamWriter(zip.CreateEntry("Entete.txt").Open(), Encoding.UTF8))
                    {
                        foreach (var p in typeof(ePOPArchive).GetProperties())
                            sw.WriteLine(p.Name + "=" + p.GetValue(this));
                    }
                    zip.CreateEntryFromFile(sDonnees, DatafileName);
                }
            }
            finally
            {
                if (File.Exists(sDonnees))
                    File.Delete(sDonnees);
            }
        }
    }

    public class Basket
    {
        private readonly List<string> fichiers = new List<string>();

        public Basket(string sName)
        {
        }

        public void AddFile(string sFichier)
        {
            fichiers.Add(sFichier);
        }

        /// <summary>Copies the basket's files into the folder.</summary>
        public void Export(string sDossier)
        {
            Directory.CreateDirectory(sDossier);
            foreach (string sFic in fichiers)
                File.Copy(sFic, Path.Combine(sDossier, Path.GetFileName(sFic)), true);
        }

        /// <summary>Signature of this library's own assembly file.</summary>
        public static string CalculateEpopSigning()
        {
            return ControlIntegrite.CalculVersion(new[] { typeof(Basket).Assembly.Location });
        }
    }

    public class EPOPClientConfiguration
    {
        public string EpmsiURL { get; set; }

        public void LoadFromFile()
        {
            EpmsiURL = ConfigurationManager.AppSettings["EpmsiURL"];
        }
    }
}

namespace Quatevia.ePMSI.UI
{
    public static class ClientTransmitter
    {
        /// <summary>
        /// Delivers the basket to configuration.EpmsiURL, or when it is empty to the EpmsiURL
        /// appSetting. Only a local folder (a path or a file: address, relative to the program's
        /// folder) can be reached here.
        /// </summary>
        public static void TransmitBasket(Basket oBasket, EPOPClientConfiguration oConfiguration)
        {
            string sCible = oConfiguration.EpmsiURL;
            if (string.IsNullOrEmpty(sCible))
                sCible = ConfigurationManager.AppSettings["EpmsiURL"];
            if (string.IsNullOrEmpty(sCible))
                throw new InvalidOperationException("Aucune adresse de la plateforme ePMSI n'est configurée");

            Uri uri;
            if (Uri.TryCreate(sCible, UriKind.Absolute, out uri) && !uri.IsFile)
                throw new InvalidOperationException("La plateforme ePMSI " + sCible + " est injoignable");

            string sDossier = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, uri != null ? uri.LocalPath : sCible);
            oBasket.Export(sDossier);
            MessageBox.Show("Transmission effectuée vers " + sDossier, "Transmission", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
