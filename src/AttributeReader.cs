/*
 * Finds a named value in text of one Name: value pair per line, matching names case-insensitively
 * and returning empty when absent.
 */
using System;

namespace Site_Video_Capture
{
    public static class AttributeReader
    {
        public static string ReadAttribute(string name, string attributes)
        {
            foreach (string line in (attributes ?? string.Empty).Split('\n'))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && string.Equals(line.Substring(0, colon).Trim(), name, StringComparison.OrdinalIgnoreCase))
                {
                    // The first match wins, and Trim also drops a trailing \r.
                    return line.Substring(colon + 1).Trim();
                }
            }
            return string.Empty;
        }
    }
}
