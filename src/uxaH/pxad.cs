using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Quaratia.Platform.Drawing;
using Shared.Numerics;
using FxDB = wxDc.FxDB;

namespace uxaH
{
    /// <summary>
    /// Build C's SVG reader: it turns an SVG text into the element tree of <see cref="Graphic"/>
    /// (build A's twin is Quaratia.Import.QuaratiaXmlHandler, build B's erSr.BrSy), and holds the
    /// length, viewBox and style helpers the element model shares.
    /// </summary>
    public partial class pxad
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

        /// <summary>
        /// Length units; each name is the unit's suffix in SVG text.
        /// </summary>
        public enum Unit
        {
            none,
            em,
            ex,
            px,
            pt,
            pc,
            cm,
            mm,
            @in,
            percentage,
        }

        /// <summary>
        /// Pixels per unit. For example, cm is 96/2.54, about 37.8 px.
        /// </summary>
        private static readonly Dictionary<Unit, double> PixelsPerUnit = new Dictionary<Unit, double>
        {
            { Unit.none, 1d },
            { Unit.em, 16d },
            { Unit.ex, 7.15625 },
            { Unit.px, 1d },
            { Unit.pt, 4d / 3 },
            { Unit.pc, 16d },
            { Unit.cm, 96d / 2.54 },
            { Unit.mm, 96d / (10 * 2.54) },
            { Unit.@in, 96d },
            { Unit.percentage, 0.0166666675f },
        };

        /// <summary>
        /// Converts a length to pixels by its two-letter unit suffix: em counts emSize, ex 0.6 times
        /// emSize, pt 4/3, so 12pt becomes 16; a percent marker divides by 100. Blank text gives 0,
        /// text that is not a number throws.
        /// A unit other than px divides the result by that unit's factor.
        /// </summary>
        internal static double sWxp(object text, Unit unit, double emSize)
        {
            if (string.IsNullOrWhiteSpace((string)text)) return 0d;
            string value = ((string)text).Trim();
            double factor = 1d;
            int length = value.Length;
            Unit suffix;
            // The suffix is read through the unit names, so digits never count as a suffix.
            if (length > 1 && char.IsLetter(value[length - 1]) && char.IsLetter(value[length - 2]) && Enum.TryParse(value.Substring(length - 2, 2), out suffix))
            {
                value = value.Substring(0, length - 2);
                factor = suffix == Unit.em ? emSize : suffix == Unit.ex ? emSize * 0.6 : PixelsPerUnit[suffix];
            }
            else if (value.EndsWith(FxDB.bJku(19288)))
            {
                // A trailing percent marker gives a fraction: "50%" reads as 0.5 (build B's wcRI).
                value = value.Substring(0, length - 1);
                factor = 0.01;
            }
            double number;
            if (!global::MelsaVan.StringExtensions.TryParseDouble(value, out number))
                throw new FormatException((string)text);
            if (unit != Unit.px && PixelsPerUnit.ContainsKey(unit))
                factor = factor / PixelsPerUnit[unit];
            return factor * number;
        }

        /// <summary>
        /// NaN coordinates become 0, so a missing attribute never puts NaN into the model.
        /// </summary>
        public static global::Geometry.Vector2D CreatePoint(double x, double y)
        {
            if (double.IsNaN(x)) x = 0d;
            if (double.IsNaN(y)) y = 0d;
            return new global::Geometry.Vector2D(x, y);
        }

        /// <summary>
        /// Reads "x y width height"; values may be separated by spaces or commas, and any missing
        /// value stays 0.
        /// </summary>
        internal static gxqi.Qxqy YWaw(object text)
        {
            string[] values = ((string)text).Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            double[] box = new double[4];
            for (int i = 0; i < values.Length && i < 4; i++)
            {
                box[i] = sWxp(values[i], Unit.px, 1d);
            }
            return new gxqi.Qxqy(box[0], box[1], box[2], box[3]);
        }
    }
}
