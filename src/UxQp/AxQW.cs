/*
 * Represents a text path element that holds a base font, an oblique flag, an alignment, a line
 * spacing and a list of axQg spans. The node constructor reads position and font attributes into
 * these fields. MmXE and DmXI are static so axQg can run the same attribute parsing for each span
 * against its own copy of the font. TmXl is the way spans are created and attached to this owner.
 */
using System;
using System.Collections.Generic;
using AxQ5;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using bgW;
using FxQy;
using pxAF;
using uUy = global::MelsaVan.StringExtensions;
using uxaH;
using Wgh;
using wxDc;
using xxAk;
using Shared.Numerics;
using txaS = SxaK.txaS;

namespace UxQp
{
    public class AxQW : CPathDataCommon
    {
        /// <summary>
        /// Spans in the order TmXl created them.
        /// </summary>
        public List<axQg> YmXC;
        public readonly gxAJ ImXb;
        /// <summary>
        /// MmXE sets this to true only for the third style value it recognizes; each span copies it
        /// into dmXS.
        /// </summary>
        public readonly bool OmXD;
        public readonly AxStringAlignment PmX7;
        /// <summary>
        /// Line spacing, which stays NaN unless the node supplies the attribute that MmXE reads
        /// last.
        /// </summary>
        public double bmXo;

        public AxQW(dxaQ.uxaA node, txaS stroke = null) : base(double.NaN, null, null, stroke, FillRuleSvg.Unspecified)
        {
            bmXo = double.NaN;
            YmXC = new List<axQg>();
            double x = double.NaN;
            double y = double.NaN;
            AxQW.DmXI(node, FxDB.bJku(80828), ref x);
            AxQW.DmXI(node, FxDB.bJku(80834), ref y);
            gxAJ font = null;
            // The factory runs because font is null, so the base font starts from a family named
            // in FxDB at size 12 before the node's attributes change it.
            AxQW.MmXE(node, () => new gxAJ(FxDB.bJku(440954), 12), ref font, ref this.OmXD, ref this.PmX7, ref this.bmXo);
            this.ImXb = font;
            var padding = node.aWak(FxDB.bJku(318352));
            if (!string.IsNullOrWhiteSpace(padding))
                x += pxad.sWxp(padding, pxad.Unit.pt, this.ImXb.nm5U());
            // Places a 1 by 1 box at x, y; NaN components are later filled in by axQg's
            // constructor.
            base.Geometry = new gxqi.Qxqy(x, y, 1d, 1d);
        }

        /// <summary>
        /// Returns the first face whose name words all occur in the uppercased style name, using a
        /// fold with a true seed and &amp;; for example, "Bold Italic" matches "BOLDITALIC". If no
        /// face matches, it returns the typeface itself.
        /// </summary>
        private static dxAN FindFace(object typeface, object styleName)
        {
            var name = ((string)styleName).ToUpper();
            foreach (var face in ((dxAN)typeface).PmfX())
            {
                var words = face.Am5q.ToUpper().Split(' ');
                if (zgc.OT4v(words, true, (bool current, string word) => current & name.Contains(word)))
                    return face;
            }
            return (dxAN)typeface;
        }

        /// <summary>
        /// Creates the font only when none was passed in, and always resets oblique to false; every
        /// other output changes only when its attribute is present and recognized.
        /// </summary>
        internal static void MmXE(object node, Func<gxAJ> createFont, ref gxAJ font, ref bool oblique, ref AxStringAlignment alignment, ref double lineSpacing)
        {
            if (font == null)
                font = createFont();
            double fontSize = double.NaN;
            oblique = false;
            AxQW.DmXI(node, FxDB.bJku(314214), ref fontSize);
            if (!NumberExtensions.IsNaN(fontSize))
                font.Lm5Y(fontSize);
            var family = (node as dxaQ.uxaA).aWak(FxDB.bJku(285344));
            if (!string.IsNullOrWhiteSpace(family))
            {
                if (family.Contains(FxDB.bJku(3172)))
                {
                    var parts = family.Split(',');
                    // For a value like "X-Bold,Y", the family becomes Y after Strip, and "Bold" is
                    // matched against the typeface's faces from PmfX.
                    font.Family = uUy.Strip(zgc.Last(parts));
                    var names = zgc.First(parts).Split('-');
                    // The length check guards the names[1] index, and the face lookup runs only
                    // when PTqx holds for the faces.
                    if (names.Length > 1 && zgc.PTqx(font.Om5e().PmfX()))
                    {
                        var face = AxQW.FindFace(font.Om5e(), names[1]);
                        font.Bold = face.Bold;
                        font.Italic = face.Italic;
                        font.Om5e().Weight = face.Weight;
                    }
                }
                else
                    font.Family = family;
            }
            var weightText = (node as dxaQ.uxaA).aWak(FxDB.bJku(145976));
            if (!string.IsNullOrWhiteSpace(weightText))
            {
                // -1 means no numeric weight, so the typeface weight is written only when
                // ApplyWeight parsed a positive number.
                int weight = -1;
                AxQW.ApplyWeight(font, weightText, ref weight);
                if (weight > 0)
                    font.Om5e().Weight = weight;
            }
            var decoration = (node as dxaQ.uxaA).aWak(FxDB.bJku(317540));
            if (!string.IsNullOrWhiteSpace(decoration))
            {
                // Only two decoration values are acted on, one setting underline and one clearing
                // it; any other value leaves the font unchanged.
                if (decoration.Equals(FxDB.bJku(138332)))
                    font.Underline = true;
                else if (decoration.Equals(FxDB.bJku(271380)))
                    font.Underline = false;
            }
            var style = (node as dxaQ.uxaA).aWak(FxDB.bJku(146002));
            if (!string.IsNullOrWhiteSpace(style))
            {
                if (style == FxDB.bJku(285394))
                    font.Italic = false;
                else if (style == FxDB.bJku(46064))
                    font.Italic = true;
                else if (style == FxDB.bJku(367930))
                {
                    // This third style value makes the font italic and is the only path that sets
                    // oblique.
                    font.Italic = true;
                    oblique = true;
                }
            }
            var align = (node as dxaQ.uxaA).aWak(FxDB.bJku(403946));
            if (!string.IsNullOrWhiteSpace(align))
            {
                // Two values map to Near; a value that matches none of them leaves the caller's
                // alignment in place.
                if (align == FxDB.bJku(72234) || align == FxDB.bJku(316490))
                    alignment = AxStringAlignment.Near;
                else if (align == FxDB.bJku(138134))
                    alignment = AxStringAlignment.Center;
                else if (align == FxDB.bJku(404128))
                    alignment = AxStringAlignment.Far;
            }
            AxQW.DmXI(node, FxDB.bJku(413662), ref lineSpacing);
        }

        /// <summary>
        /// Leaves value unchanged when the attribute is missing or blank, so callers preset the
        /// default they want, such as NaN or 0.
        /// </summary>
        internal static void DmXI(object node, object key, ref double value)
        {
            var text = ((dxaQ.uxaA)node).aWak((string)key);
            if (!string.IsNullOrWhiteSpace(text))
                value = pxad.sWxp(text, pxad.Unit.px, 1);
        }

        public axQg TmXl(dxaQ.uxaA node = null)
        {
            // Constructing with this as owner can write the owner's NaN location components before
            // the span is added to YmXC.
            var line = new axQg(this, node);
            YmXC.Add(line);
            return line;
        }

        /// <summary>
        /// Takes bounds and a font directly and reads no node attributes; line spacing stays NaN
        /// and OmXD stays false.
        /// </summary>
        public AxQW(gxqi.Qxqy bounds, gxAJ font, AxStringAlignment alignment = AxStringAlignment.Near, double strokeWidth = double.NaN, txaS stroke = null, double[] dashes = null, txaS fill = null, FillRuleSvg fillRule = FillRuleSvg.Unspecified) : base(strokeWidth, stroke, dashes, fill, fillRule)
        {
            bmXo = double.NaN;
            Geometry = bounds;
            ImXb = font;
            PmX7 = alignment;
        }

        private static void ApplyWeight(object font, object weightText, ref int weight)
        {
            int parsed;
            // A number sets Bold when it is above 400, so 700 gives bold and 400 does not, and it
            // is returned as the weight.
            if (int.TryParse((string)weightText, out parsed))
            {
                (font as gxAJ).Bold = parsed > 400;
                weight = parsed;
            }
            else if ((string)weightText == FxDB.bJku(285394))
            {
                (font as gxAJ).Bold = false;
            }
            else if ((string)weightText == FxDB.bJku(442718))
            {
                (font as gxAJ).Bold = false;
            }
            else if ((string)weightText == FxDB.bJku(138320))
            {
                (font as gxAJ).Bold = true;
            }
            else if ((string)weightText == FxDB.bJku(442736))
            {
                (font as gxAJ).Bold = true;
            }
        }
    }
}
