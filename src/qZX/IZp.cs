using System;
using System.Collections.Generic;

namespace qZX
{
    /// <summary>
    /// Build C's update publish panel, of which only the static link fitting is written here: the
    /// publish status popup (MZ6.oZZ) and the overwrite panel (tZe.bZK) call it. Twin of the
    /// readable PublishPanels.Update.PublishUpdatePanel.FitUrl. The separators that the readable
    /// twin puts after the head and between middle and tail are hidden strings that build C's own
    /// files do not use, so they are left empty; the dot and the shortening suffix use the ids
    /// build C's own files use for them.
    /// </summary>
    public class IZp
    {
        /// <summary>
        /// Splits a slash-separated value into head, tail and middle. Three segments mean the last
        /// segment is split at its first dot: the text before the dot becomes tail, the trimmed
        /// rest becomes middle, and nameFirst is true. Four segments take the third and fourth as
        /// middle and tail. Any other count returns an empty list, which eMhn treats as nothing
        /// to fit.
        /// </summary>
        private static (List<string>, bool) SplitUrl(object text)
        {
            List<string> parts = new List<string>();
            string[] segments = ((string)text).Split(new[] { '/' }, StringSplitOptions.None);
            string head = string.Concat(segments[0], "");
            string tail;
            string middle;
            bool nameFirst = false;
            if (segments.Length == 3)
            {
                tail = segments[2].Split(new[] { '.' }, StringSplitOptions.None)[0];
                // Removing tail.Length + 1 characters also drops the dot itself.
                middle = segments[2].Remove(0, tail.Length + 1).Trim();
                nameFirst = true;
            }
            else if (segments.Length == 4)
            {
                middle = segments[2];
                tail = segments[3];
            }
            else
            {
                return (parts, false);
            }
            parts.Add(head);
            parts.Add(tail);
            parts.Add(middle);
            return (parts, nameFirst);
        }

        /// <summary>
        /// Returns an empty string for blank or unsplittable input. Text that already fits, or a
        /// maxWidth of zero or less, comes back unchanged. Otherwise only the middle part is
        /// trimmed one character at a time until middle plus suffix fits in the width that head and
        /// tail leave.
        /// </summary>
        public static string eMhn(object text, double maxWidth, object font)
        {
            string result = "";
            if (!global::MelsaVan.StringExtensions.IsNotEmpty(text))
            {
                return result;
            }
            (List<string> parts, bool nameFirst) = SplitUrl(text);
            bool shortened = false;
            if (parts.Count == 0)
            {
                return result;
            }
            string head = parts[0];
            string tail = parts[1];
            string middle = parts[2];
            // The 10000 width limit measures each string on a single line, so the widths compare
            // directly with maxWidth.
            double fullWidth = GnV.JnP.AsDf(text, font, 10000d, true).Width;
            double fixedWidth = GnV.JnP.AsDf(string.Concat(head, tail), font, 10000d, true).Width;
            if (maxWidth <= 0d || fullWidth <= maxWidth)
            {
                return (string)text;
            }
            double available = maxWidth - fixedWidth;
            double middleWidth = GnV.JnP.AsDf(string.Concat(middle, wxDc.FxDB.bJku(32214)), font, 10000d, true).Width;
            while (middleWidth > available)
            {
                // Once the middle is down to three characters, the original text is returned
                // untrimmed rather than an almost empty middle.
                if (middle.Length <= 3)
                {
                    return (string)text;
                }
                middle = middle.Remove(middle.Length - 1).Trim();
                shortened = true;
                middleWidth = GnV.JnP.AsDf(string.Concat(middle, wxDc.FxDB.bJku(32214)), font, 10000d, true).Width;
            }
            // The suffix is added only when at least one character was cut.
            if (shortened)
            {
                middle = string.Concat(middle, wxDc.FxDB.bJku(32214));
            }
            // A dotted last segment puts the tail before the middle.
            if (nameFirst)
            {
                result = string.Concat(head, tail, wxDc.FxDB.bJku(1512), middle);
            }
            else
            {
                result = string.Concat(head, middle, "", tail);
            }
            return result;
        }
    }
}
