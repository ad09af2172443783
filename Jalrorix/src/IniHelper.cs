using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Jalrorix
{
    /// <summary>
    /// Reads and writes "key=value" entries under "[section]" headers of one INI file; section
    /// and key names match without regard to case.
    /// </summary>
    public class IniHelper
    {
        private static readonly object _locker = new object();
        private string mPath;

        public IniHelper(string path)
        {
            mPath = path;
        }

        /// <summary>
        /// Returns the value, or "" when the file, section or key is missing.
        /// </summary>
        public string ReadIni(string section, string key)
        {
            lock (_locker)
            {
                List<string> lines = ReadLines();
                int index = FindKey(lines, section, key);
                if (index < 0)
                {
                    return "";
                }
                string line = lines[index];
                return line.Substring(line.IndexOf('=') + 1).Trim();
            }
        }

        public void WriteIni(string section, string key, string value)
        {
            lock (_locker)
            {
                List<string> lines = ReadLines();
                string entry = key + "=" + value;
                int index = FindKey(lines, section, key);
                if (index >= 0)
                {
                    lines[index] = entry;
                }
                else
                {
                    int sectionIndex = FindSection(lines, section);
                    if (sectionIndex < 0)
                    {
                        lines.Add("[" + section + "]");
                        lines.Add(entry);
                    }
                    else
                    {
                        int end = sectionIndex + 1;
                        while (end < lines.Count && !IsSection(lines[end]))
                        {
                            end++;
                        }
                        while (end > sectionIndex + 1 && lines[end - 1].Trim().Length == 0)
                        {
                            end--;
                        }
                        lines.Insert(end, entry);
                    }
                }
                File.WriteAllLines(mPath, lines.ToArray(), Encoding.UTF8);
            }
        }

        private List<string> ReadLines()
        {
            if (!File.Exists(mPath))
            {
                return new List<string>();
            }
            return new List<string>(File.ReadAllLines(mPath, Encoding.UTF8));
        }

        private static bool IsSection(string line)
        {
            string text = line.Trim();
            return text.StartsWith("[") && text.EndsWith("]");
        }

        private static int FindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (IsSection(lines[i]) && string.Equals(lines[i].Trim().Trim('[', ']').Trim(), section, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        private static int FindKey(List<string> lines, string section, string key)
        {
            int start = FindSection(lines, section);
            if (start < 0)
            {
                return -1;
            }
            for (int i = start + 1; i < lines.Count && !IsSection(lines[i]); i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
