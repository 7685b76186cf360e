using System.Collections.Generic;
using System.IO;

namespace Tools
{
    /// <summary>
    /// Ini files in managed code: [section] lines followed by key=value lines.
    /// </summary>
    public static class IniHelper
    {
        /// <summary>
        /// Creates the file, and its folder, where they are missing.
        /// </summary>
        public static void ini_creat(string file)
        {
            string folder = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            if (!File.Exists(file))
            {
                File.WriteAllText(file, "");
            }
        }

        /// <summary>
        /// Sets key=value under [section], adding the section or the key where missing; every
        /// other line stays.
        /// </summary>
        public static void Ini_Write(string section, string key, string value, string file)
        {
            List<string> lines = new List<string>(File.Exists(file) ? File.ReadAllLines(file) : new string[0]);
            int start = lines.FindIndex(l => l.Trim() == "[" + section + "]");
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                start = lines.Count - 1;
            }
            int end = lines.FindIndex(start + 1, l => l.TrimStart().StartsWith("["));
            if (end < 0)
            {
                end = lines.Count;
            }
            int at = lines.FindIndex(start + 1, end - start - 1, l => l.Split('=')[0].Trim() == key);
            if (at < 0)
            {
                lines.Insert(end, key + "=" + value);
            }
            else
            {
                lines[at] = key + "=" + value;
            }
            File.WriteAllLines(file, lines);
        }
    }
}
