/*
 * Reads and writes key/value pairs in an INI file through the Windows kernel32 private profile
 * functions, always against the file path given to the constructor.
 */
using System.Text;

namespace commun
{
    public class IniFile
    {
        public string path;
        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);
        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, path);
        }

        public string IniReadValue(string Section, string Key)
        {
            // Values longer than the 255-character buffer come back truncated, and a missing
            // section or key yields the empty default passed on the next line.
            System.Text.StringBuilder temp = new System.Text.StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
            return temp.ToString();
        }
    }
}
