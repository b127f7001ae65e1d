using System;
using System.Collections.Generic;
using System.IO;

namespace SWD_GUI
{
    /// <summary>
    /// A job or settings ini file ([Section] lines, then Key=Value lines). Section and key names are
    /// compared ignoring case, as the Windows profile functions do. A missing key reads as
    /// "ErrorNoValueFound"; a write adds the section or key where missing and keeps every other line.
    /// </summary>
    public class IniFile
    {
        public string path;

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            int end;
            int at = FindKey(lines, Section, Key, out end);
            if (at >= 0)
                lines[at] = Key + "=" + Value;
            else if (end >= 0)
                lines.Insert(end, Key + "=" + Value);
            else
            {
                lines.Add("[" + Section + "]");
                lines.Add(Key + "=" + Value);
            }
            File.WriteAllLines(path, lines.ToArray());
        }

        public string IniReadValue(string Section, string Key)
        {
            if (!File.Exists(path))
                return "ErrorNoValueFound";
            string[] lines = File.ReadAllLines(path);
            int end;
            int at = FindKey(lines, Section, Key, out end);
            if (at < 0)
                return "ErrorNoValueFound";
            return lines[at].Substring(lines[at].IndexOf('=') + 1).Trim();
        }

        // The key's line in the section, or -1; end is the line after the section's last entry (where
        // a new key goes), or -1 when the section is missing.
        private static int FindKey(IList<string> lines, string section, string key, out int end)
        {
            bool inSection = false;
            end = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = String.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                        end = i + 1;
                    continue;
                }
                if (!inSection || line.Length == 0)
                    continue;
                int eq = line.IndexOf('=');
                if (eq > 0 && String.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
                end = i + 1;
            }
            return -1;
        }
    }
}
