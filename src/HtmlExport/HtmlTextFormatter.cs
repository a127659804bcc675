/*
 * Turns arbitrary names into file-name or identifier strings, and turns text into HTML-ready
 * strings, through chains of string and regex replacements. ToIdentifier builds on ToFileName.
 * ToHtmlText runs EncodeHtml and then KeepSpaces, while ToHtmlEntities runs its own longer
 * replacement chain before the same KeepSpaces step. All literal search and replacement strings
 * come from StringTable, and the four static regex fields are shared only by the two name methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace HtmlExport
{
    public static partial class HtmlTextFormatter
    {
        /// <summary>
        /// ToIdentifier tests ToFileName's output against this pattern and prepends the StringTable
        /// 68758 string to any result that does not match.
        /// </summary>
        private static readonly Regex IdentifierPattern;
        private static readonly Regex InvalidCharsPattern;
        /// <summary>
        /// The key is the replacement text and the value is the pattern to find, the reverse of a
        /// search-to-replacement map.
        /// </summary>
        private static readonly Dictionary<string, Regex> Replacements;
        /// <summary>
        /// When the raw name matches, ToFileName skips all other processing and returns the name
        /// with the prefix added, without lowercasing it.
        /// </summary>
        private static readonly Regex PrefixPattern;

        // Build B's ftc.utL and build A's fyuM.TextMarkup set these four fields from hidden strings
        // whose build C ids are not known, so they are left unset.

        public static string ToIdentifier(object name)
        {
            // ToFileName casts name to string, so any non-string argument throws
            // InvalidCastException before the identifier check runs.
            string result = HtmlTextFormatter.ToFileName(name);
            if (!HtmlTextFormatter.IdentifierPattern.IsMatch(result))
            {
                result = StringTable.Get(68758) + result;
            }
            return result;
        }

        public static string ToFileName(object name)
        {
            // The cast lets null through, but Regex.IsMatch throws ArgumentNullException on a null
            // input.
            if (HtmlTextFormatter.PrefixPattern.IsMatch((string)name))
            {
                return StringTable.Get(68758) + (string)name;
            }
            foreach (KeyValuePair<string, Regex> keyValuePair in HtmlTextFormatter.Replacements)
            {
                // The replacements run in table order on the running value of name (as build B's
                // twin keeps each result).
                name = keyValuePair.Value.Replace((string)name, keyValuePair.Key);
            }
            // Every match of InvalidCharsPattern becomes the same StringTable string that
            // ToIdentifier and the prefix branch prepend.
            string b = HtmlTextFormatter.InvalidCharsPattern.Replace((string)name, StringTable.Get(68758));
            char[] array = b.ToCharArray();
            // The lambda tests for underscores, and the result is compared with half of b's length
            // using integer division. For a 9-character b the threshold is 4, so 3 underscores
            // take the early lowercase return and 4 fall through to the character-by-character
            // path.
            if (Wgh.zgc.Count<char>(array, ch => ch == '_') < b.Length / 2)
            {
                return b.ToLowerInvariant();
            }
            // This fallback works on name as the replacement table left it rather than on b, so it
            // discards the pattern-based replacement made above.
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            // Each character the platform rejects in file names becomes an underscore, so this
            // path's output depends on the operating system the code runs on.
            for (int i = 0; i < invalidFileNameChars.Length; i++)
            {
                char c = invalidFileNameChars[i];
                name = ((string)name).Replace(c, '_');
            }
            // Twenty-one fixed StringTable strings are each replaced with the prefix string, left
            // to right, each call working on the output of the one before.
            name = ((string)name).Replace(StringTable.Get(53636), StringTable.Get(68758)).Replace(StringTable.Get(22070), StringTable.Get(68758)).Replace(StringTable.Get(3272), StringTable.Get(68758)).Replace(StringTable.Get(93046), StringTable.Get(68758)).Replace(StringTable.Get(1512), StringTable.Get(68758)).Replace(StringTable.Get(34780), StringTable.Get(68758)).Replace(StringTable.Get(320460), StringTable.Get(68758)).Replace(StringTable.Get(19288), StringTable.Get(68758)).Replace(StringTable.Get(261004), StringTable.Get(68758)).Replace(StringTable.Get(32352), StringTable.Get(68758)).Replace(StringTable.Get(204508), StringTable.Get(68758)).Replace(StringTable.Get(320466), StringTable.Get(68758)).Replace(StringTable.Get(45918), StringTable.Get(68758)).Replace(StringTable.Get(46718), StringTable.Get(68758)).Replace(StringTable.Get(210826), StringTable.Get(68758)).Replace(StringTable.Get(80042), StringTable.Get(68758)).Replace(StringTable.Get(81880), StringTable.Get(68758)).Replace(StringTable.Get(105956), StringTable.Get(68758)).Replace(StringTable.Get(320472), StringTable.Get(68758)).Replace(StringTable.Get(45972), StringTable.Get(68758)).Replace(StringTable.Get(46150), StringTable.Get(68758));
            return ((string)name).ToLowerInvariant();
        }

        public static string EncodeHtml(this object text)
        {
            // Line breaks are normalized before any replacement. Each Replace then works on the
            // output of the one before, so text inserted by an earlier step can be matched by a
            // later one, and reordering the chain can change the result. The last two search
            // strings map to the same replacement.
            return MelsaVan.StringExtensions.NormalizeLineBreaks(text).Replace(StringTable.Get(32352), StringTable.Get(320478)).Replace(StringTable.Get(83566), StringTable.Get(320492)).Replace(StringTable.Get(83580), StringTable.Get(320504)).Replace(StringTable.Get(38276), StringTable.Get(320516)).Replace(StringTable.Get(33078), StringTable.Get(320532)).Replace(StringTable.Get(2700), StringTable.Get(319086)).Replace(StringTable.Get(320548), StringTable.Get(319086));
        }

        public static string ToHtmlText(this object text, bool atLineStart = true)
        {
            // Encoding runs first so KeepSpaces sees the encoded text, and atLineStart is passed
            // through unchanged.
            return HtmlTextFormatter.KeepSpaces(HtmlTextFormatter.EncodeHtml(text), atLineStart);
        }

        private static string KeepSpaces(this object text, bool atLineStart)
        {
            // Only when the caller says the text begins a line is the leading occurrence
            // rewritten, and ReplaceFirst is given a start index of 0.
            if (atLineStart && ((string)text).StartsWith(StringTable.Get(3272)))
            {
                text = MelsaVan.StringExtensions.ReplaceFirst(text, StringTable.Get(3272), StringTable.Get(320554), 0);
            }
            // Occurrences of the StringTable 90524 string are rewritten whatever atLineStart is.
            return ((string)text).Replace(StringTable.Get(90524), StringTable.Get(320570)).Replace(StringTable.Get(90524), StringTable.Get(320570));
        }

        public static string ToHtmlEntities(object text, bool atLineStart = true)
        {
            // Unlike EncodeHtml, this chain does not normalize line breaks. It removes one string
            // outright by replacing it with an empty string and adds many more mappings. The call
            // order matters because each Replace works on the previous result.
            return HtmlTextFormatter.KeepSpaces(((string)text).Replace(StringTable.Get(29814), StringTable.Get(220920)).Replace(StringTable.Get(32352), StringTable.Get(320478)).Replace(StringTable.Get(83566), StringTable.Get(320492)).Replace(StringTable.Get(83580), StringTable.Get(320504)).Replace(StringTable.Get(38276), StringTable.Get(320516)).Replace(StringTable.Get(45324), StringTable.Get(319086)).Replace(StringTable.Get(2700), StringTable.Get(319086)).Replace(StringTable.Get(7580), "").Replace(StringTable.Get(320460), StringTable.Get(320588)).Replace(StringTable.Get(33078), StringTable.Get(320532)).Replace(StringTable.Get(320602), StringTable.Get(320608)).Replace(StringTable.Get(320628), StringTable.Get(320634)).Replace(StringTable.Get(320654), StringTable.Get(320660)).Replace(StringTable.Get(320680), StringTable.Get(320686)).Replace(StringTable.Get(320706), StringTable.Get(320712)).Replace(StringTable.Get(320732), StringTable.Get(320738)).Replace(StringTable.Get(320758), StringTable.Get(320764)).Replace(StringTable.Get(320784), StringTable.Get(320790)).Replace(StringTable.Get(320810), StringTable.Get(320816)).Replace(StringTable.Get(320548), StringTable.Get(320836)).Replace(StringTable.Get(320856), StringTable.Get(320862)).Replace(StringTable.Get(320882), StringTable.Get(320888)).Replace(StringTable.Get(320908), StringTable.Get(320914)).Replace(StringTable.Get(320934), StringTable.Get(320940)).Replace(StringTable.Get(320960), StringTable.Get(320966)).Replace(StringTable.Get(320986), StringTable.Get(320992)).Replace(StringTable.Get(321012), StringTable.Get(321018)).Replace(StringTable.Get(321038), StringTable.Get(321044)).Replace(StringTable.Get(321064), StringTable.Get(321070)).Replace(StringTable.Get(321090), StringTable.Get(321096)).Replace(StringTable.Get(321116), StringTable.Get(321122)).Replace(StringTable.Get(321142), StringTable.Get(321148)).Replace(StringTable.Get(321168), StringTable.Get(321174)).Replace(StringTable.Get(321194), StringTable.Get(321200)).Replace(StringTable.Get(321220), StringTable.Get(321226)).Replace(StringTable.Get(321246), StringTable.Get(321252)).Replace(StringTable.Get(321272), StringTable.Get(321278)).Replace(StringTable.Get(321298), StringTable.Get(321304)).Replace(StringTable.Get(321324), StringTable.Get(321330)).Replace(StringTable.Get(321350), StringTable.Get(321356)), atLineStart);
        }
    }
}
