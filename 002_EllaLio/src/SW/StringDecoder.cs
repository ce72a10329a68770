using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SW
{
    /// <summary>
    /// String decoder of the obfuscated assemblies: the encoded texts are lost, so every string is kept
    /// by its id in the plain table StringDecoder.txt (one "id TAB text" a line, "\n" for a new line),
    /// embedded in this assembly. An id that the table does not hold gives back the text as it is.
    /// </summary>
    public static class StringDecoder
    {
        static readonly Dictionary<int, string> _table = Load();

        static Dictionary<int, string> Load()
        {
            var table = new Dictionary<int, string>();
            using (Stream stream = typeof(StringDecoder).Assembly.GetManifestResourceStream("SW.StringDecoder.txt"))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int tab = line.IndexOf('\t');
                    if (line.StartsWith("#") || tab < 0)
                        continue;
                    table[int.Parse(line.Substring(0, tab))] = line.Substring(tab + 1).Replace("\\n", Environment.NewLine);
                }
            }
            return table;
        }

        public static string GetString(string text, int id)
        {
            string value;
            return _table.TryGetValue(id, out value) ? value : text;
        }

        public static string Decode(string text, int id)
        {
            return GetString(text, id);
        }
    }
}
