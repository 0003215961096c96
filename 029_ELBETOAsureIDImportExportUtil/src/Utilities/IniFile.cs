using System;
using System.Collections.Generic;
using System.IO;

namespace ELBETO.AsureID.ImportExportUtil.Utilities
{
    /// <summary>
    /// Reads and writes an INI file (such as the Schema.ini of a text import); each change is
    /// written to the file at once.
    /// </summary>
    public class IniFile
    {
        private readonly string _Path;

        public IniFile(string path)
        {
            // Callers build the path with '\\'; on other systems the folder separator differs.
            _Path = path.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Removes a section and all its keys.
        /// </summary>
        public void DeleteSection(string section)
        {
            List<string> lines = ReadLines();
            int start = FindSection(lines, section);
            if (start < 0)
                return;
            int end = SectionEnd(lines, start);
            lines.RemoveRange(start, end - start);
            File.WriteAllLines(_Path, lines.ToArray());
        }

        /// <summary>
        /// Sets key=value in a section, adding the section or key where missing.
        /// </summary>
        public void WriteValue(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int start = FindSection(lines, section);
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            else
            {
                int end = SectionEnd(lines, start);
                int at = -1;
                for (int i = start + 1; i < end; i++)
                {
                    int eq = lines[i].IndexOf('=');
                    if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        at = i;
                }
                if (at >= 0)
                    lines[at] = key + "=" + value;
                else
                    lines.Insert(end, key + "=" + value);
            }
            File.WriteAllLines(_Path, lines.ToArray());
        }

        private List<string> ReadLines()
        {
            return File.Exists(_Path) ? new List<string>(File.ReadAllLines(_Path)) : new List<string>();
        }

        private static int FindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
                if (string.Equals(lines[i].Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase))
                    return i;
            return -1;
        }

        private static int SectionEnd(List<string> lines, int start)
        {
            int end = start + 1;
            while (end < lines.Count && !lines[end].TrimStart().StartsWith("["))
                end++;
            return end;
        }
    }
}
