/*
 * Stand-in for the maker's MapFolder library, which maps a folder to a Windows drive letter.
 * There are no drive letters here: the mappings are only kept in memory.
 */
using System.Collections.Generic;

namespace MapFolder
{
    public static class VolumeFunctions
    {
        private static readonly Dictionary<string, string> mappages = new Dictionary<string, string>();

        public static bool MapFolderToDrive(string sLecteur, string sDossier)
        {
            if (mappages.ContainsKey(sLecteur.ToUpper()))
                return false;
            mappages[sLecteur.ToUpper()] = sDossier;
            return true;
        }

        public static bool UnmapFolderFromDrive(string sLecteur, string sDossier)
        {
            return DriveIsMappedTo(sLecteur) == sDossier && mappages.Remove(sLecteur.ToUpper());
        }

        /// <summary>The folder mapped to the drive, or "" when it is unmapped.</summary>
        public static string DriveIsMappedTo(string sLecteur)
        {
            string sDossier;
            return mappages.TryGetValue(sLecteur.ToUpper(), out sDossier) ? sDossier : string.Empty;
        }
    }
}
