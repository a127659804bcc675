using System;
using System.Collections.Generic;
using System.Text;
using Quaratia.Constants;
using Quaratia.Platform;
using Jxxn;
using yxda;

namespace x2q
{
    /// <summary>
    /// One run of text in a single format (build C; the twin is U5V.I5K in B): the font's family,
    /// weight, style and stretch (its typeface, xxAk.dxAN), size in points, colour and
    /// decorations. A filter of style overrides, when set, hides the values that equal it.
    /// </summary>
    public class j27 : C9f.z9O, txxe.IMaster, a9v.l92
    {
        private string family = xxAk.dxAN.smfz;
        private double size = 9.75;
        private int weight = 400;
        private AxFontStyle style;
        private int stretch = 5;
        private bool underline;
        private bool strikethrough;
        private nxAg.NxAU color = nxAg.NxAU.Black;
        private double characterSpacing;
        private Baseline textBaseline;
        private Cxdq<double> sizeOverride;
        private Cxdq<bool> underlineOverride;
        private Cxdq<GxQJ.NxQk> colorOverride;
        private Cxdq<bool> strikethroughOverride;
        private Cxdq<double> characterSpacingOverride;
        private Cxdq<Baseline> baselineOverride;
        private Sxxh.ixxc filter;

        public j27(string _Text = "", txxe.IMaster Conduit = null)
        {
            Text = _Text;
            if (Conduit != null)
            {
                uCQU(Conduit);
            }
        }

        public string Family
        {
            get => family;
            set => family = value;
        }

        /// <summary>Font size in points.</summary>
        public double Size
        {
            get => size;
            set => size = value;
        }

        public int Weight
        {
            get => weight;
            set => weight = value;
        }

        public AxFontStyle Style
        {
            get => style;
            set => style = value;
        }

        public int Stretch
        {
            get => stretch;
            set => stretch = value;
        }

        public bool Underline
        {
            get => underline;
            set => underline = value;
        }

        public bool Strikethrough
        {
            get => strikethrough;
            set => strikethrough = value;
        }

        public nxAg.NxAU Color
        {
            get => color;
            set => color = value;
        }

        public double CharacterSpacing
        {
            get => characterSpacing;
            set => characterSpacing = value;
        }

        public Baseline TextBaseline
        {
            get => textBaseline;
            set => textBaseline = value;
        }

        /// <summary>
        /// Setting the filter caches one override per run property; clearing it drops them all,
        /// so ValueAsObject then reports every value of the run.
        /// </summary>
        public Sxxh.ixxc Filter
        {
            get => filter;
            set
            {
                filter = value;
                if (filter != null)
                {
                    sizeOverride = (Cxdq<double>)value[PName.FONT_SIZE];
                    underlineOverride = (Cxdq<bool>)value[PName.UNDERLINE];
                    colorOverride = (Cxdq<GxQJ.NxQk>)value[PName.FORE_GROUND_FILL];
                    strikethroughOverride = (Cxdq<bool>)value[PName.STRIKETHROUGH];
                    characterSpacingOverride = (Cxdq<double>)value[PName.CHARACTER_SPACING];
                    baselineOverride = (Cxdq<Baseline>)value[PName.TEXT_BASELINE];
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
        public override List<C9f.z9O> Inlines
        {
            get => throw new InvalidOperationException();
            protected set => throw new InvalidOperationException();
        }

        /// <summary>
        /// Without a filter a typeface must always be built; with one, as soon as family, weight,
        /// style or stretch differs from it.
        /// </summary>
        public bool MustGenerateTypeface
        {
            get
            {
                if (Filter == null)
                {
                    return true;
                }
                return !Filter.WmxH().cm3v(Family) || !Filter.pmat().cm3v(Weight) || !Filter.jmaM().cm3v(Style) || !Filter.MmaT().cm3v(Stretch);
            }
        }

        /// <summary>
        /// The filter, when present, is applied to the new typeface. Setting takes only family,
        /// weight, style and stretch.
        /// </summary>
        public xxAk.dxAN Typeface
        {
            get
            {
                xxAk.dxAN result = new xxAk.dxAN(Family, Weight, Style, Stretch, 0d);
                if (Filter != null)
                {
                    result.sm2N(Filter);
                }
                return result;
            }
            set
            {
                Family = value.Family;
                Weight = value.Weight;
                Style = value.Style;
                Stretch = value.Stretch;
            }
        }

        public xxAk.dxAN TypefaceForRender => Typeface;

        /// <summary>
        /// Applies the page's view conditions to the run (build B's I5K.Sqej, build A's
        /// g1kh.L1kQ): only when they override the colour style, the run takes their font
        /// family unless its own family is a style variant, and its colour takes their
        /// saturation.
        /// </summary>
        public void SetStyleResolver(IxxO.hxx0 source)
        {
            if (!Xxsz.fxsm.QmWR(source))
            {
                return;
            }
            xxAk.dxAN typeface = Typeface;
            if (!pxAF.gxAJ.fm59(typeface.Family))
            {
                typeface.Family = source.umk5().Value;
                Typeface = typeface.am2A();
            }
            Color = Color.nm7U(Xxsz.fxsm.ColorSaturation(source));
        }

        /// <summary>
        /// Returns null for a run property whose value equals the filter's override, so callers
        /// treat it as not set on this run. Paragraph properties come from Paragraph.
        /// </summary>
        public object ValueAsObject(PName prop)
        {
            switch (prop)
            {
                case PName.FONT_SIZE:
                    // Within 1E-05, so rounding from point and pixel conversion still matches.
                    if (sizeOverride.Fm3h() && Math.Abs(sizeOverride.Value - Size) <= 1E-05)
                    {
                        return null;
                    }
                    return Size;
                case PName.UNDERLINE:
                    if (underlineOverride.Fm3h() && underlineOverride.Value == Underline)
                    {
                        return null;
                    }
                    return Underline;
                case PName.FORE_GROUND_FILL:
                    if (colorOverride.Fm3h() && !(colorOverride.Value.Color != Color))
                    {
                        return null;
                    }
                    return Color.Cm7N();
                case PName.CHARACTER_SPACING:
                    if (characterSpacingOverride.Fm3h() && characterSpacingOverride.Value == CharacterSpacing)
                    {
                        return null;
                    }
                    return CharacterSpacing;
                case PName.TEXT_BASELINE:
                    if (baselineOverride.Fm3h() && baselineOverride.Value == TextBaseline)
                    {
                        return null;
                    }
                    return TextBaseline;
                case PName.STRIKETHROUGH:
                    if (strikethroughOverride.Fm3h() && strikethroughOverride.Value == Strikethrough)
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
        /// Takes over every value the conduit defines; the typeface parts only where its typeface
        /// marks them as present.
        /// </summary>
        public override void uCQU(txxe.IMaster Conduit)
        {
            if (qvu2())
            {
                throw new InvalidOperationException();
            }
            xxAk.dxAN conduitTypeface = Conduit.TypefaceForRender;
            if (conduitTypeface.YmfB())
            {
                Family = conduitTypeface.Family;
            }
            if (conduitTypeface.fmfP())
            {
                Weight = conduitTypeface.Weight;
            }
            if (conduitTypeface.Dmf3())
            {
                Style = conduitTypeface.Style;
            }
            if (conduitTypeface.LmfK())
            {
                Stretch = conduitTypeface.Stretch;
            }
            object fontSize = Conduit.ValueAsObject(PName.FONT_SIZE);
            if (fontSize != null)
            {
                Size = (double)fontSize;
            }
            object underlineValue = Conduit.ValueAsObject(PName.UNDERLINE);
            if (underlineValue != null)
            {
                Underline = (bool)underlineValue;
            }
            object fill = Conduit.ValueAsObject(PName.FORE_GROUND_FILL);
            if (fill != null)
            {
                Color = ((GxQJ.NxQk)fill).Color;
            }
            object spacing = Conduit.ValueAsObject(PName.CHARACTER_SPACING);
            if (spacing != null)
            {
                CharacterSpacing = (double)spacing;
            }
            object baseline = Conduit.ValueAsObject(PName.TEXT_BASELINE);
            if (baseline != null)
            {
                TextBaseline = (Baseline)baseline;
            }
            object strike = Conduit.ValueAsObject(PName.STRIKETHROUGH);
            if (strike != null)
            {
                Strikethrough = (bool)strike;
            }
        }

        public static bool operator ==(j27 a, j27 b)
        {
            if ((object)a != null)
            {
                return a.SameRun(b);
            }
            return (object)b == null;
        }

        public static bool operator !=(j27 a, j27 b)
        {
            return !(a == b);
        }

        public override bool Equals(object a)
        {
            return SameRun(a as j27);
        }

        public override bool Equals(C9f.z9O a, bool b = false)
        {
            return SameRun(a as j27);
        }

        private bool SameRun(j27 a)
        {
            if ((object)a == null)
            {
                return false;
            }
            if (!Text.Equals(a.Text))
            {
                return false;
            }
            return SameFormat(a);
        }

        /// <summary>Compares formatting only, without text; doubles are compared exactly.</summary>
        private bool SameFormat(j27 a)
        {
            return Family == a.Family && Size == a.Size && Weight == a.Weight && Style == a.Style && Stretch == a.Stretch && Underline == a.Underline && Color == a.Color && TextBaseline == a.TextBaseline && CharacterSpacing == a.CharacterSpacing && Strikethrough == a.Strikethrough;
        }

        /// <summary>
        /// Text is appended only when every formatting value matches, so a merged run keeps one
        /// format.
        /// </summary>
        public override bool Combine(N90.Q9t inline)
        {
            j27 a = inline as j27;
            if ((object)a == null || !SameFormat(a))
            {
                return false;
            }
            Text = Text + a.Text;
            return true;
        }

        /// <summary>Only the text is hashed, which stays consistent with equality.</summary>
        public override int GetHashCode()
        {
            return Text.GetHashCode();
        }

        /// <summary>A run writes itself out as the paragraph run (G2L.B2j) made from it.</summary>
        public CmB.kmo BCFY()
        {
            return ((a9v.l92)new G2L.B2j(this)).BCFY();
        }

        public override object Clone()
        {
            return CopyWithText(Text);
        }

        /// <summary>The copy takes no filter, so it reports every property.</summary>
        private j27 CopyWithText(string text)
        {
            return new j27(text)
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

        internal override C9f.z9O GCiw(bool toUpper)
        {
            return CopyWithText(toUpper ? Text.ToUpper() : Text.ToLower());
        }

        /// <summary>A run yields only itself, and is its own first and last run.</summary>
        public override IEnumerable<j27> cCYH()
        {
            yield return this;
        }

        public override j27 eCYb()
        {
            return this;
        }

        public override j27 jCiC()
        {
            return this;
        }

        public override int Length => Text.Length;

        public override bool IsEmpty()
        {
            return Text.Length == 0;
        }

        public override void nCiB(StringBuilder sb)
        {
            sb.Append(Text);
        }

        /// <summary>
        /// Steps the size one grid step up or down (in pixels, then back to points), kept within
        /// the font size limits, so repeated steps stop there.
        /// </summary>
        public void CvqK(bool toBigger)
        {
            Size = toBigger ? Math.Min(NextLargerSize(Size), norratra.HtN.CvnY) : Math.Max(NextSmallerSize(Size), norratra.HtN.mvnU);
        }

        /// <summary>
        /// One step is added before flooring to the step, so an off-grid size lands on the next
        /// grid point above it, never past it.
        /// </summary>
        private static double NextLargerSize(double points)
        {
            double pixels = Shared.Numerics.NumberExtensions.PointsToPixels(points);
            double step = SizeStep(pixels);
            return Shared.Numerics.NumberExtensions.PixelsToPoints(Shared.Numerics.NumberExtensions.FloorToMultiple(pixels + step, step));
        }

        /// <summary>
        /// A size on the grid drops a full step; an off-grid size only drops to the grid point
        /// below it.
        /// </summary>
        private static double NextSmallerSize(double points)
        {
            double pixels = Shared.Numerics.NumberExtensions.PointsToPixels(points);
            double step = SizeStep(pixels);
            double result = Shared.Numerics.NumberExtensions.FloorToMultiple(pixels, step);
            if (result == pixels)
            {
                result -= step;
            }
            return Shared.Numerics.NumberExtensions.PixelsToPoints(result);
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

        /// <summary>Drops the first chars characters; throws if chars exceeds Length.</summary>
        public override void CCiV(int chars)
        {
            Text = Text.Substring(chars);
        }

        /// <summary>Keeps all but the last chars characters; throws if chars exceeds Length.</summary>
        public override void OCi7(int chars)
        {
            Text = Text.Substring(0, Length - chars);
        }
    }
}
