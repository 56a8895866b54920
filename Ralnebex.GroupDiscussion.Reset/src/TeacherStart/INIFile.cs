using System;
using System.IO;

namespace TeacherStart
{
    /// <summary>
    /// Reads values from an ini file ("[Section]" lines and "Key=Value" lines). A relative name
    /// resolves against the program's base directory; a missing file, section or key reads as "".
    /// Section and key names match ignoring case.
    /// </summary>
    internal class INIFile
    {
        private readonly string _path;

        public INIFile(string path)
        {
            _path = path.GetAbsolutePath();
        }

        public string IniReadValue(string section, string key)
        {
            if (!File.Exists(_path))
                return "";

            string current = null;
            foreach (var raw in File.ReadAllLines(_path))
            {
                var line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                var index = line.IndexOf('=');
                if (index > 0 && current.EqualsIgnoreCase(section) && line.Substring(0, index).Trim().EqualsIgnoreCase(key))
                {
                    return line.Substring(index + 1).Trim();
                }
            }
            return "";
        }
    }
}
