using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace uxaH
{
    /// <summary>
    /// Build C's SVG reading helpers (build A's twin is Quaratia.Import.QuaratiaXmlHandler, build
    /// B's erSr.BrSy).
    /// </summary>
    public static class pxad
    {
        private static readonly Regex CssDeclarationRegex = new Regex(@"([\w\-]+)\s*:\s*([^;]+)", RegexOptions.Compiled);

        /// <summary>
        /// Parses "key: value; ..." into a dictionary. Entries that do not match are skipped, and a
        /// repeated key keeps its last value. Values are not trimmed at the end.
        /// </summary>
        internal static Dictionary<string, string> cWxl(object style)
        {
            var dictionary = new Dictionary<string, string>();
            string[] entries = ((string)style).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string entry in entries)
            {
                Match match = CssDeclarationRegex.Match(entry);
                if (!match.Success) continue;
                dictionary[match.Groups[1].Value] = match.Groups[2].Value;
            }
            return dictionary;
        }
    }
}
