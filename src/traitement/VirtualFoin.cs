namespace traitement
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// Gestion du disque virtuel de la casse à outils FINESS.
    /// </summary>
    public class VirtualFoin
    {
        private string fichierimage, repfoin;

        /// <summary>
        /// Initializes a new instance of the VirtualFoin class.
        /// </summary>
        public VirtualFoin()
        {
            try
            {
                repfoin = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\FONCTIONS_SSR7";
                if (!Directory.Exists(repfoin))
                {
                    Directory.CreateDirectory(repfoin);
                }

                fichierimage = repfoin + "\\converFoin.iso";
                CopyImageFoin();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Lit le contenu d'une ressource incorporée.
        /// </summary>
        public static byte[] GetResource(string resourceName)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            BinaryReader reader = null;
            try
            {
                reader = new BinaryReader(assembly.GetManifestResourceStream(resourceName), Encoding.Default);
                return reader.ReadBytes((int)reader.BaseStream.Length);
            }
            catch
            {
                throw;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Ecrit le fichier iso depuis les resources.
        /// </summary>
        private void CopyImageFoin()
        {
            FileStream objFileStream = null;
            BinaryWriter objWriter = null;
            try
            {
                objFileStream = new FileStream(fichierimage, FileMode.Create);
                objWriter = new BinaryWriter(objFileStream, Encoding.Default);
                objWriter.Write(GetResource("PREFACE_SSR.Resources.converFoin.iso"));
            }
            catch
            {
                throw;
            }
            finally
            {
                if (objFileStream != null)
                {
                    objFileStream.Close();
                }

                if (objWriter != null)
                {
                    objWriter.Close();
                }
            }
        }

        /// <summary>
        /// Monter le disque virtuel de la casse à outils FINESS.
        /// </summary>
        /// <returns>
        /// true or false.
        /// </returns>
        public bool MountDiskFoin()
        {
            try
            {
                CopyImageFoin();
                return MapFolder.VolumeFunctions.MapFolderToDrive("Q:", repfoin);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Démonter le disque virtuel de la casse à outils FINESS.
        /// </summary>
        public void UnMountDiskFoin()
        {
            try
            {
                MapFolder.VolumeFunctions.UnmapFolderFromDrive("Q:", repfoin);
            }
            catch
            {
                throw;
            }
            finally
            {
                File.Delete(fichierimage);
            }
        }
    }
}
