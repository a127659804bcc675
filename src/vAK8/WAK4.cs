/*
 * Represents one text run of a dAKv text shape. Its position, font, alignment and color come from
 * optional attributes and fall back to the owner's values. wAKJ splits the run's text into lines,
 * and each line becomes a g1kh run scaled by a magnification.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Quaratia.Platform;
using OMAM;
using FontServices;
using pA5n = global::Geometry.Rect;
using sAKn;
using Y1ko;

namespace vAK8
{
    public class WAK4
    {
        internal WAK4(dAKv owner, jMAA data = null)
        {
            this.owner = owner;
            if (data != null)
            {
                // X defaults to 0 but Y defaults to NaN. A run without X therefore still fills a
                // NaN owner X with 0, while a missing Y leaves the owner's Y alone.
                double num = 0.0;
                double num2 = double.NaN;
                dAKv.xAKW(data, "X", ref num);
                dAKv.xAKW(data, "Y", ref num2);
                if (global::Utilities.Numerics.NumericExtensions.IsNaN(this.owner.Bounds.Location.X))
                {
                    this.owner.Bounds.Location = new global::Quaratia.Geometry.Vector2D(num, this.owner.Bounds.Location.Y);
                }
                if (!global::Utilities.Numerics.NumericExtensions.IsNaN(num2) && global::Utilities.Numerics.NumericExtensions.IsNaN(this.owner.Bounds.Location.Y))
                {
                    this.owner.Bounds.Location = new global::Quaratia.Geometry.Vector2D(this.owner.Bounds.Location.X, num2);
                }
                oAlI = num;
                pAly = num2;
                FontSpec font = null;
                AxStringAlignment alignment = this.owner.yAKl;
                double extra = 0.0;
                // Generate builds a new FontSpec from the owner's font, so changes made by zAK0
                // land on that FontSpec rather than on the owner's CAKu. Alignment starts from the
                // owner's value.
                dAKv.zAK0(data, new Func<FontSpec>(Generate), ref font, ref YAlg, ref alignment, ref extra);
                YAlV = alignment;
                if (font != null)
                {
                    Font = font;
                }
                if (Font != null)
                {
                    string offset = data.YMAL("verticalTextOffset");
                    if (!string.IsNullOrWhiteSpace(offset))
                    {
                        // Shifts this run's own oAlI by the offset, parsed in points relative to
                        // the run font's PAQq value.
                        oAlI += global::Quaratia.Import.QuaratiaXmlHandler.ParseLength(offset, global::Quaratia.Import.QuaratiaXmlHandler.Unit.pt, Font.PAQq());
                    }
                }
                string text = data.YMAL("color");
                KABK.fABu parsed;
                // Only a color string that VMA6 parses sets a run fill; otherwise Color falls back
                // to the owner.
                if (text != null && NMAR.hMAC.VMA6(text, out parsed))
                {
                    fill = new gMMd.fMMt(parsed);
                }
            }
            // YAlg takes the owner's JAKK flag, which CreateRun reads to mark each line oblique.
            YAlg = this.owner.JAKK;
        }

        private FontSpec Generate()
        {
            return new FontSpec(owner.CAKu.Family, owner.CAKu.PAQq())
            {
                Bold = owner.CAKu.Bold,
                Underline = owner.CAKu.Underline,
                Italic = owner.CAKu.Italic,
                Family = owner.CAKu.Family
            };
        }

        public IEnumerable<g1kh> wAKJ(double magnification)
        {
            // Normalizes newlines in TAlr, splits on the literal "<br>" and drops empty pieces.
            // For example, "a<br><br>b" gives two runs, "a" and "b".
            string[] array = Regex.Split(EVXj.StringExtensions.NormalizeNewLines(TAlr), "<br>");
            return eVaz.mVap.Select<string, g1kh>(eVaz.mVap.CVkx<string>(array, line => line.Length > 0), line => CreateRun(magnification, line));
        }

        private g1kh CreateRun(double magnification, string text)
        {
            // Size is the font's oAQs value times magnification, so 12 at magnification 2 gives
            // 24.
            g1kh run = new g1kh(text, null)
            {
                Color = this.Color,
                Family = this.Font.Family,
                Size = this.Font.oAQs() * magnification,
                Typeface = this.Font.HAQ1(),
                Underline = this.Font.Underline
            };
            if (YAlg)
            {
                run.Typeface.Style = AxFontStyle.Oblique;
            }
            return run;
        }

        public string TAlr;

        public readonly bool YAlg;

        private readonly gMMd.fMMt fill;

        private FontSpec fontOverride;

        public readonly AxStringAlignment YAlV;

        public double oAlI;

        public double pAly;

        private readonly dAKv owner;

        public FontSpec Font
        {
            // Returns the run's own font when one was set, and otherwise the owner's CAKu.
            get
            {
                if (this.fontOverride != null)
                {
                    return this.fontOverride;
                }
                return this.owner.CAKu;
            }
            set
            {
                this.fontOverride = value;
            }
        }

        public KABK.fABu Color
        {
            // Prefers the run's fill, then the owner's fill when it is an fMMt, and otherwise
            // black.
            get
            {
                if (this.fill != null)
                {
                    return this.fill.HMMm;
                }
                if ((this.owner.Fill as gMMd.fMMt) != null)
                {
                    return (this.owner.Fill as gMMd.fMMt).HMMm;
                }
                return KABK.fABu.Black;
            }
        }
    }
}
