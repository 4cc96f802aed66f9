using System;
using System.Collections.Generic;
using System.IO;

namespace CaldaRen
{
    public static class XmlSerialization
    {
        /// <summary>
        /// Reads the comment lines at the top of a file ("&lt;!-- KEY: value --&gt;" with the XML
        /// markers, "# KEY: value" for a script) as key/value pairs, stopping at the first line that
        /// is not such a comment. Blank lines are passed over.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> GetStartComments(string path, string commentStart, string commentEnd)
        {
            List<KeyValuePair<string, string>> comments = new List<KeyValuePair<string, string>>();
            foreach (string fileLine in File.ReadLines(path))
            {
                string line = fileLine.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                if (!line.StartsWith(commentStart, StringComparison.Ordinal) ||
                    (commentEnd.Length > 0 && !line.EndsWith(commentEnd, StringComparison.Ordinal)))
                {
                    break;
                }
                line = line.Substring(commentStart.Length, line.Length - commentStart.Length - commentEnd.Length);
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    comments.Add(new KeyValuePair<string, string>(line.Substring(0, colon).Trim(), line.Substring(colon + 1).Trim()));
                }
            }
            return comments;
        }
    }
}
