using System;
using System.Collections.Generic;
using System.Text;
using Quaratia.Constants;
using Quaratia.DataModel.Properties;
using Quaratia.Platform;

namespace Y1ko
{
    /// <summary>
    /// One run of rich text in a single font and colour (build B's twin is U5V.I5K). A filter,
    /// when set, hides every run value that equals the filter's own.
    /// </summary>
    public class g1kh : J1aX.q1aW, global::Contracts.ITypefaceSource
    {
        private string family = eAhI.tAhV.pAoj;
        private double size = 9.75;
        private int weight = 400;
        private AxFontStyle style;
        private int stretch = 5;
        private bool underline;
        private bool strikethrough;
        private KABK.fABu color = KABK.fABu.Black;
        private double characterSpacing;
        private Baseline textBaseline;
        private DataProperty<double> sizeOverride;
        private DataProperty<bool> underlineOverride;
        private DataProperty<gAlY.qAlB> colorOverride;
        private DataProperty<bool> strikethroughOverride;
        private DataProperty<double> characterSpacingOverride;
        private DataProperty<Baseline> baselineOverride;
        private gAg0.QAge filter;

        public g1kh(string text = "", global::Contracts.ITypefaceSource conduit = null)
        {
            Text = text;
            if (conduit != null)
            {
                mLea(conduit);
            }
        }

        public string Family { get => family; set => family = value; }

        /// <summary>Font size in points.</summary>
        public double Size { get => size; set => size = value; }

        public int Weight { get => weight; set => weight = value; }

        public AxFontStyle Style { get => style; set => style = value; }

        public int Stretch { get => stretch; set => stretch = value; }

        public bool Underline { get => underline; set => underline = value; }

        public bool Strikethrough { get => strikethrough; set => strikethrough = value; }

        public KABK.fABu Color { get => color; set => color = value; }

        public double CharacterSpacing { get => characterSpacing; set => characterSpacing = value; }

        public Baseline TextBaseline { get => textBaseline; set => textBaseline = value; }

        public gAg0.QAge Filter
        {
            get => filter;
            // Setting the filter caches its property for each run value; clearing it drops them all,
            // so ValueAsObject then reports the run's own values.
            set
            {
                filter = value;
                if (filter != null)
                {
                    sizeOverride = (DataProperty<double>)value[PName.FONT_SIZE];
                    underlineOverride = (DataProperty<bool>)value[PName.UNDERLINE];
                    colorOverride = (DataProperty<gAlY.qAlB>)value[PName.FORE_GROUND_FILL];
                    strikethroughOverride = (DataProperty<bool>)value[PName.STRIKETHROUGH];
                    characterSpacingOverride = (DataProperty<double>)value[PName.CHARACTER_SPACING];
                    baselineOverride = (DataProperty<Baseline>)value[PName.TEXT_BASELINE];
                }
                else
                {
                    sizeOverride = null;
                    underlineOverride = null;
                    colorOverride = null;
                    strikethroughOverride = null;
                    characterSpacingOverride = null;
                    baselineOverride = null;
                }
            }
        }

        /// <summary>A single run has no child inlines, so both accessors throw.</summary>
        public override List<J1aX.q1aW> Inlines
        {
            get => throw new InvalidOperationException();
            protected set => throw new InvalidOperationException();
        }

        public bool MustGenerateTypeface
        {
            get
            {
                // Without a filter a typeface is always built; with one, as soon as family, weight,
                // style or stretch differs from the filter's.
                if (Filter == null)
                {
                    return true;
                }
                if (!XA19.eA1s.MA1w<string>(Filter.QAg7(), Family))
                {
                    return true;
                }
                if (!XA19.eA1s.MA1w<int>(Filter.JANU(), Weight))
                {
                    return true;
                }
                if (!XA19.eA1s.MA1w<AxFontStyle>(Filter.IANA(), Style))
                {
                    return true;
                }
                return !XA19.eA1s.MA1w<int>(Filter.jANq(), Stretch);
            }
        }

        public eAhI.tAhV Typeface
        {
            get
            {
                // The filter, when present, marks on the new typeface which parts it overrides.
                eAhI.tAhV result = new eAhI.tAhV(Family, Weight, Style, Stretch, 0d);
                if (Filter != null)
                {
                    result.vAh1(Filter);
                }
                return result;
            }
            // Only family, weight, style and stretch are taken; size and colour stay as they are.
            set
            {
                Family = value.Family;
                Weight = value.Weight;
                Style = value.Style;
                Stretch = value.Stretch;
            }
        }

        public eAhI.tAhV TypefaceForRender => Typeface;

        /// <summary>
        /// Gives null for a run value that equals the filter's, so callers treat it as not set on
        /// this run. Paragraph values are read from the paragraph without any filter check.
        /// </summary>
        public object ValueAsObject(PName prop)
        {
            switch (prop)
            {
                case PName.FONT_SIZE:
                    // Font size matches within 1E-05, so point and pixel rounding still counts as
                    // equal.
                    if (XA19.eA1s.eA1T(sizeOverride) && global::Utilities.Numerics.NumericExtensions.IsNear(sizeOverride.Value, Size, 1E-05))
                    {
                        return null;
                    }
                    return Size;
                case PName.UNDERLINE:
                    if (XA19.eA1s.eA1T(underlineOverride) && underlineOverride.Value == Underline)
                    {
                        return null;
                    }
                    return Underline;
                case PName.FORE_GROUND_FILL:
                    if (XA19.eA1s.eA1T(colorOverride) && colorOverride.Value.Color == Color)
                    {
                        return null;
                    }
                    return Color.PAB2();
                case PName.CHARACTER_SPACING:
                    if (XA19.eA1s.eA1T(characterSpacingOverride) && characterSpacingOverride.Value == CharacterSpacing)
                    {
                        return null;
                    }
                    return CharacterSpacing;
                case PName.TEXT_BASELINE:
                    if (XA19.eA1s.eA1T(baselineOverride) && baselineOverride.Value == TextBaseline)
                    {
                        return null;
                    }
                    return TextBaseline;
                case PName.STRIKETHROUGH:
                    if (XA19.eA1s.eA1T(strikethroughOverride) && strikethroughOverride.Value == Strikethrough)
                    {
                        return null;
                    }
                    return Strikethrough;
                case PName.HORIZONTAL_ALIGNMENT:
                    return Paragraph.HorizontalAlignment;
                case PName.LINE_SPACING:
                    return Paragraph.LineSpacing;
                case PName.LIST_INFO:
                    return Paragraph.ListInfo;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Takes over every value the conduit defines; a locked run throws.
        /// </summary>
        public override void mLea(global::Contracts.ITypefaceSource conduit)
        {
            if (u1aK())
            {
                throw new Exception();
            }
            // Each typeface part is copied only when the conduit's typeface marks it as set.
            eAhI.tAhV conduitTypeface = conduit.TypefaceForRender;
            if (conduitTypeface.OAhh())
            {
                Family = conduitTypeface.Family;
            }
            if (conduitTypeface.zAhS())
            {
                Weight = conduitTypeface.Weight;
            }
            if (conduitTypeface.VAhK())
            {
                Style = conduitTypeface.Style;
            }
            if (conduitTypeface.QAha())
            {
                Stretch = conduitTypeface.Stretch;
            }
            object fontSize = conduit.ValueAsObject(PName.FONT_SIZE);
            if (fontSize != null)
            {
                Size = (double)fontSize;
            }
            object underlineValue = conduit.ValueAsObject(PName.UNDERLINE);
            if (underlineValue != null)
            {
                Underline = (bool)underlineValue;
            }
            object fill = conduit.ValueAsObject(PName.FORE_GROUND_FILL);
            if (fill != null)
            {
                Color = ((gAlY.qAlB)fill).Color;
            }
            object spacing = conduit.ValueAsObject(PName.CHARACTER_SPACING);
            if (spacing != null)
            {
                CharacterSpacing = (double)spacing;
            }
            object baseline = conduit.ValueAsObject(PName.TEXT_BASELINE);
            if (baseline != null)
            {
                TextBaseline = (Baseline)baseline;
            }
            object strike = conduit.ValueAsObject(PName.STRIKETHROUGH);
            if (strike != null)
            {
                Strikethrough = (bool)strike;
            }
        }

        /// <summary>
        /// Applies the page style, as build B does: a family for which IsStyleVariant is false is
        /// replaced by the page's font, and the colour always takes the page's saturation. A style
        /// for which TO5C is false leaves the run as it is.
        /// </summary>
        public void L1kQ(iA1F.HA1L source)
        {
            if (!VOPp.oOP2.TO5C(source))
            {
                return;
            }
            eAhI.tAhV typeface = Typeface;
            if (!FontServices.FontSpec.IsStyleVariant(typeface.Family))
            {
                typeface.Family = source.jAy2().Value;
                Typeface = typeface.qAh9();
            }
            Color = Color.tAYx(VOPp.oOP2.ColorSaturation(source));
        }

        public static bool operator ==(g1kh a, g1kh b)
        {
            if ((object)a != null)
            {
                return a.SameRun(b);
            }
            return (object)b == null;
        }

        public static bool operator !=(g1kh a, g1kh b) => !(a == b);

        public override bool Equals(object a) => SameRun(a as g1kh);

        public override bool Equals(J1aX.q1aW a, bool b = false) => SameRun(a as g1kh);

        private bool SameRun(g1kh other)
        {
            if ((object)other == null)
            {
                return false;
            }
            return Text.Equals(other.Text) && SameFormat(other);
        }

        /// <summary>
        /// Compares formatting only, without text; size and spacing are compared exactly.
        /// </summary>
        private bool SameFormat(g1kh a)
        {
            return Family == a.Family && Size == a.Size && Weight == a.Weight && Style == a.Style
                && Stretch == a.Stretch && Underline == a.Underline && Color == a.Color
                && TextBaseline == a.TextBaseline && CharacterSpacing == a.CharacterSpacing
                && Strikethrough == a.Strikethrough;
        }

        /// <summary>
        /// Text is appended only when every formatting value matches, so a merged run keeps one
        /// format.
        /// </summary>
        public override bool Combine(p1a0.e1ae inline)
        {
            g1kh a = inline as g1kh;
            if ((object)a == null || !SameFormat(a))
            {
                return false;
            }
            Text = Text + a.Text;
            return true;
        }

        /// <summary>
        /// Only the text goes into the hash, which stays consistent with equality because equal
        /// runs have equal text.
        /// </summary>
        public override int GetHashCode() => Text.GetHashCode();

        public void p1kn(bool bold, bool italic)
        {
            eAhI.tAhV typeface = Typeface;
            typeface.Bold = bold;
            typeface.Italic = italic;
            Typeface = typeface;
        }

        /// <summary>
        /// Steps the size one grid step up or down (in pixels, then back to points), kept within
        /// the font size limits, so repeated steps stop there.
        /// </summary>
        public void r1k0(bool toBigger)
        {
            Size = toBigger ? Math.Min(NextLargerSize(Size), gUig.yUir.gUGR) : Math.Max(NextSmallerSize(Size), gUig.yUir.fUGC);
        }

        /// <summary>
        /// One step is added before rounding down to the step, so an off-grid size lands on the
        /// next grid point above it, never past it.
        /// </summary>
        private static double NextLargerSize(double points)
        {
            double pixels = global::Utilities.Numerics.NumericExtensions.PointsToPixels(points);
            double step = SizeStep(pixels);
            return global::Utilities.Numerics.NumericExtensions.PixelsToPoints(global::Utilities.Numerics.NumericExtensions.RoundDownToMultiple(pixels + step, step));
        }

        /// <summary>
        /// A size on the grid drops a full step; an off-grid size only drops to the grid point
        /// below it.
        /// </summary>
        private static double NextSmallerSize(double points)
        {
            double pixels = global::Utilities.Numerics.NumericExtensions.PointsToPixels(points);
            double step = SizeStep(pixels);
            double result = global::Utilities.Numerics.NumericExtensions.RoundDownToMultiple(pixels, step);
            if (result == pixels)
            {
                result -= step;
            }
            return global::Utilities.Numerics.NumericExtensions.PixelsToPoints(result);
        }

        /// <summary>Steps are 1 below 14 px, 2 below 32 px and 4 from 32 px up.</summary>
        private static double SizeStep(double pixels)
        {
            if (pixels < 14.0)
            {
                return 1.0;
            }
            if (pixels < 32.0)
            {
                return 2.0;
            }
            return 4.0;
        }

        public override object Clone() => CopyWithText(Text);

        /// <summary>
        /// The copy takes no filter, so ValueAsObject on it reports every value.
        /// </summary>
        private g1kh CopyWithText(string text)
        {
            return new g1kh(text)
            {
                Family = Family,
                Size = Size,
                Weight = Weight,
                Style = Style,
                Stretch = Stretch,
                Underline = Underline,
                Color = Color,
                CharacterSpacing = CharacterSpacing,
                TextBaseline = TextBaseline,
                Strikethrough = Strikethrough
            };
        }

        internal override J1aX.q1aW mL4q(bool toUpper) => CopyWithText(toUpper ? Text.ToUpper() : Text.ToLower());

        /// <summary>A run yields only itself, and is its own first and last run.</summary>
        public override IEnumerable<g1kh> YL5R()
        {
            yield return this;
        }

        public override g1kh oL56() => this;

        public override g1kh QL4O() => this;

        public override int Length => Text.Length;

        public override bool IsEmpty() => Text.Length == 0;

        public override void NL4F(StringBuilder sb) => sb.Append(Text);

        /// <summary>Drops the first chars characters; more than Length throws.</summary>
        public override void GL4A(int chars) => Text = Text.Substring(chars);

        /// <summary>Keeps all but the last chars characters; more than Length throws.</summary>
        public override void TL4M(int chars) => Text = Text.Substring(0, Length - chars);
    }
}
