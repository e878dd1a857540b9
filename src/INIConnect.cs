using System;
using System.IO;
namespace WindowsApplication1
{
    /// <summary>
    /// Reads Windows-style INI files: "[SECTION]" header lines, then "KEY=value" lines.
    /// </summary>
    public class INIConnect
    {
        /// <summary>
        /// Returns the value of KeyName in section SectionName of the file INIPath, or DefaultValue
        /// when the file, the section or the key is missing. Names are compared without regard to
        /// case.
        /// </summary>
        public static string INIRead(string INIPath, string SectionName, string KeyName, string DefaultValue)
        {
            if (!File.Exists(INIPath))
            {
                return DefaultValue;
            }
            string Section = null;
            foreach (string FileLine in File.ReadAllLines(INIPath))
            {
                string Line = FileLine.Trim();
                int EqualsAt = Line.IndexOf('=');
                if (Line.StartsWith("[") && Line.EndsWith("]"))
                {
                    Section = Line.Substring(1, Line.Length - 2).Trim();
                }
                else if (EqualsAt > 0 && string.Equals(Section, SectionName, StringComparison.OrdinalIgnoreCase) && string.Equals(Line.Substring(0, EqualsAt).Trim(), KeyName, StringComparison.OrdinalIgnoreCase))
                {
                    return Line.Substring(EqualsAt + 1).Trim();
                }
            }
            return DefaultValue;
        }
    }
}
