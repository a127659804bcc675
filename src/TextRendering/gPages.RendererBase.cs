/*
 * Lays out styled text at a requested width through three per-thread caches, and turns a
 * fragment's runs into an SVG-namespaced XML element. Layout builds a MeasureKey and probes
 * RecentCache, MainCache and AlternateCache in that order. Only on a miss does it call the
 * subclass's Measure, storing the result in the cache StoreCache picks. Any result not found in
 * RecentCache is copied there. MeasureKey equality can let a cached untrimmed, fragment-free
 * result serve a wider request, and LayoutResult.GetValidWidth decides which results qualify.
 * ToXml gets runs from the subclass, and BuildTextElement writes the first run's font as base
 * attributes, then one child per non-empty run carrying only what differs from that base.
 */
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using System.Collections.Generic;
using System.Diagnostics;

namespace TextRendering
{
    public abstract class TextRendererBase
    {
        /// <summary>
        /// Chooses only where Layout stores fresh measurements; lookups read all three caches
        /// whatever its value.
        /// </summary>
        public static bool UseAlternateCache;

        /// <summary>
        /// ThreadLocal gives each thread its own instance, so entries stored on one thread are not
        /// seen by another; Layout checks this cache first and refills it on every lookup that
        /// missed it.
        /// </summary>
        private static System.Threading.ThreadLocal<global::Caching.LruCache<TextRendererBase.MeasureKey, TextRendererBase.LayoutResult>> s_recentCache;

        /// <summary>
        /// Probed second by Layout, and the store target while UseAlternateCache is false.
        /// </summary>
        private static System.Threading.ThreadLocal<global::Caching.LruCache<TextRendererBase.MeasureKey, TextRendererBase.LayoutResult>> s_mainCache;

        /// <summary>
        /// Probed last by Layout, and the store target while UseAlternateCache is true.
        /// </summary>
        private static System.Threading.ThreadLocal<global::Caching.LruCache<TextRendererBase.MeasureKey, TextRendererBase.LayoutResult>> s_alternateCache;

        private LineHeightOptions _lineHeight;

        private readonly T1Db.CompositeTextSpan _renderString;

        private static readonly System.Collections.Generic.Dictionary<AxStringAlignment, string> s_alignmentNames;

        /// <summary>
        /// The span and line height are set only here, because the span field is readonly and
        /// LineHeight has a private setter.
        /// </summary>
        protected TextRendererBase(T1Db.CompositeTextSpan renderString, LineHeightOptions lineHeight)
        {
            dLvA.DLvO.MTTr();
            _renderString = renderString;
            LineHeight = lineHeight;
        }

        /// <summary>
        /// Evaluated on every store, so flipping UseAlternateCache between calls redirects later
        /// measurements without moving existing entries.
        /// </summary>
        private static global::Caching.LruCache<TextRendererBase.MeasureKey, TextRendererBase.LayoutResult> StoreCache
        {
            get
            {
                if (UseAlternateCache)
                {
                    return AlternateCache;
                }
                return MainCache;
            }
        }

        public static global::Caching.LruCache<TextRendererBase.MeasureKey, TextRendererBase.LayoutResult> RecentCache
        {
            get
            {
                return s_recentCache.Value;
            }
        }

        public static global::Caching.LruCache<TextRendererBase.MeasureKey, TextRendererBase.LayoutResult> MainCache
        {
            get
            {
                return s_mainCache.Value;
            }
        }

        public static global::Caching.LruCache<TextRendererBase.MeasureKey, TextRendererBase.LayoutResult> AlternateCache
        {
            get
            {
                return s_alternateCache.Value;
            }
        }

        public LineHeightOptions LineHeight
        {
            get
            {
                return _lineHeight;
            }
            private set
            {
                _lineHeight = value;
            }
        }

        protected T1Db.CompositeTextSpan RenderString
        {
            get
            {
                return _renderString;
            }
        }

        public abstract void Draw(xAkU.PAk1 context, global::Geometry.Rect fragment, AxStringAlignment alignment = AxStringAlignment.Near, bool flag = false, AxStringTrimming trimming = AxStringTrimming.Word);

        /// <summary>
        /// Called by Layout only when none of the three caches matches; the result's trimming flag,
        /// size and fragments then decide through GetValidWidth whether it may serve wider
        /// requests.
        /// </summary>
        protected abstract TextRendererBase.LayoutResult Measure(double width);

        /// <summary>
        /// Always allows caching; a result whose fragments are not empty gets the 2147483647
        /// SpecialWidth, so it matches a different width only when that width is at least
        /// 2147483647.
        /// </summary>
        public System.Collections.Generic.Dictionary<nIFf.KIFQ, System.Collections.Generic.List<global::Geometry.Rect>> GetFragments(double width)
        {
            return Layout(width, true).Fragments;
        }

        /// <summary>
        /// Returns the requested width unchanged with only the laid-out height; example, width 300
        /// with text laid out 120 wide yields 300 by that height.
        /// </summary>
        public global::Geometry.Size2D MeasureSize(double width, bool cache = true)
        {
            double requestedWidth = width;
            global::Geometry.Size2D size = Layout(width, cache).Size;
            return new global::Geometry.Size2D(requestedWidth, size.Height);
        }

        public virtual TextRendererBase.LayoutResult Layout(double width, bool cache = true)
        {
            // The key uses LineHeightOptions.Default and non-strict span matching, and its
            // SpecialWidth starts at the 2147483647 sentinel.
            TextRendererBase.MeasureKey key = new TextRendererBase.MeasureKey(RenderString, width, LineHeightOptions.Default, false);
            // Turns on wider-width matching in MeasureKey.Matches for these three lookups, and
            // only when RenderString.Multiple() returns true.
            TextRendererBase.MeasureKey.AllowWiderMatch = RenderString.Multiple();
            bool missedRecent = false;
            TextRendererBase.LayoutResult result = RecentCache[key];
            if (result == null)
            {
                // Remembers the miss so a result found deeper, or newly measured, is copied into
                // RecentCache below.
                missedRecent = true;
                result = MainCache[key];
                if (result == null)
                {
                    result = AlternateCache[key];
                }
            }
            // Cleared before measuring, so Matches reverts to exact-width comparison for the
            // stores below and any other cache access.
            TextRendererBase.MeasureKey.AllowWiderMatch = false;
            if (result == null)
            {
                result = Measure(width);
                // Set after measuring so the stored key records from which width the result may be
                // reused; example, requested 200, measured 150 wide, untrimmed with no fragments,
                // gives SpecialWidth 150, while a trimmed result keeps the sentinel.
                key.SpecialWidth = result.GetValidWidth(width);
                // With cache false the result skips the main or alternate cache but still reaches
                // RecentCache through the step below.
                if (cache)
                {
                    StoreCache[key] = result;
                }
            }
            // Runs for hits from MainCache or AlternateCache as well as for new measurements; a
            // key promoted from a deeper hit still holds the sentinel SpecialWidth, since that is
            // set only after a fresh Measure.
            if (missedRecent)
            {
                RecentCache[key] = result;
            }
            return result;
        }

        public global::Geometry.Size2D GetNaturalSize(bool cache = true)
        {
            // Lays out at the fixed width 10000, the same fallback MeasureText uses for a
            // non-positive maxWidth.
            return Layout(10000d, cache).Size;
        }

        public static global::Geometry.Size2D MeasureText(object text, object font, LineHeightOptions lineHeight, double maxWidth = 10000d, bool useCache = true)
        {
            // text must be a string or null, since any other type makes the cast throw
            // InvalidCastException; null or empty text returns Size2D.Zero without creating a
            // renderer.
            if (string.IsNullOrEmpty((string)text))
            {
                return global::Geometry.Size2D.Zero;
            }
            // Wraps the text and font in a span with KABK.fABu.Black, near alignment, wrapping and
            // no trimming, and gets a renderer for it from B12G.C123.O127().hL2k.
            TextRendererBase renderer = B12G.C123.O127().hL2k(new T1Db.CompositeTextSpan((string)text, (FontServices.FontSpec)font, KABK.fABu.Black, AxStringAlignment.Near, AxWordWrapping.Wrap, AxStringTrimming.None), lineHeight);
            double width;
            // A zero or negative maxWidth falls back to 10000; example, maxWidth -1 lays out at
            // 10000 and maxWidth 250 at 250.
            if (maxWidth <= 0d)
            {
                width = 10000d;
            }
            else
            {
                width = maxWidth;
            }
            // The laid-out size is rounded with Ceiling before it is returned.
            global::Geometry.Size2D size = renderer.Layout(width, true).Size;
            return size.Ceiling();
        }

        public System.Xml.Linq.XElement ToXml(global::Geometry.Rect fragment)
        {
            List<ValueTypes.ValuePair<S1C1.u1Cy, global::Quaratia.Geometry.Vector2D>> runs = GetRuns(fragment);
            // Returns null, not an empty element, when eVaz.mVap.yV7Q reports false for the
            // subclass's runs.
            if (!eVaz.mVap.yV7Q<ValueTypes.ValuePair<S1C1.u1Cy, global::Quaratia.Geometry.Vector2D>>(runs))
            {
                return null;
            }
            return BuildTextElement(runs);
        }

        /// <summary>
        /// First of each pair carries the run's text and styling and Second its position;
        /// BuildTextElement writes no coordinates for a position containing NaN.
        /// </summary>
        public abstract List<ValueTypes.ValuePair<S1C1.u1Cy, global::Quaratia.Geometry.Vector2D>> GetRuns(global::Geometry.Rect fragment);

        public abstract double GetOffset(UO8i.zO8b value);

        public abstract List<int> GetLineOffsets(double width);

        private static System.Xml.Linq.XElement BuildTextElement(List<ValueTypes.ValuePair<S1C1.u1Cy, global::Quaratia.Geometry.Vector2D>> runs)
        {
            // The outer element is in the SVG namespace, as is every child added below.
            System.Xml.Linq.XElement textElement = new System.Xml.Linq.XElement(SvgElements.SvgElement.SvgNamespace + lLQ0.ELQe.ULf1(79990));
            // The first pair in the list, even one of zero length, supplies every base attribute
            // that later spans are compared with.
            ValueTypes.ValuePair<S1C1.u1Cy, global::Quaratia.Geometry.Vector2D> firstRun = eVaz.mVap.First<ValueTypes.ValuePair<S1C1.u1Cy, global::Quaratia.Geometry.Vector2D>>(runs);
            S1C1.u1Cy baseFont = firstRun.First;
            string baseFamily = GetFontFamily(baseFont);
            SetFontFamily(baseFamily, textElement);
            SetFontWeight(baseFont.Weight, textElement);
            SetFontSize(baseFont.Size, textElement);
            // Goes through the IfChanged helper with Normal as the base, so a style is written
            // only when it is neither None nor Normal.
            if (baseFont.Style != AxFontStyle.None)
            {
                SetFontStyleIfChanged(baseFont.Style, AxFontStyle.Normal, textElement);
            }
            SetFontStretch(baseFont.Stretch, textElement);
            KABK.fABu baseColor = baseFont.Color;
            // The fill string and opacity are kept so each later span can compare against them.
            string baseFill = baseColor.SAYO();
            SetFill(baseFill, textElement);
            double baseOpacity = baseColor.DAYo();
            SetFillOpacity(baseOpacity, textElement);
            // The first fixed pair uses the same attribute key and fallback value that
            // SetTextDecoration writes for an undecorated span.
            oM1j.fM1T.eM1l(textElement, lLQ0.ELQe.ULf1(325312), lLQ0.ELQe.ULf1(277840));
            oM1j.fM1T.eM1l(textElement, lLQ0.ELQe.ULf1(414972), lLQ0.ELQe.ULf1(71150));
            SetLetterSpacing(baseFont.CharacterSpacing, textElement);
            // Stays true until the first run with positive length is written, so that span gets no
            // override attributes and takes everything from the outer element.
            bool isFirst = true;
            List<ValueTypes.ValuePair<S1C1.u1Cy, global::Quaratia.Geometry.Vector2D>>.Enumerator enumerator = runs.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    ValueTypes.ValuePair<S1C1.u1Cy, global::Quaratia.Geometry.Vector2D> run = enumerator.Current;
                    S1C1.u1Cy font = run.First;
                    // Zero-length runs produce no child at all and leave isFirst unchanged.
                    if (font.Length > 0)
                    {
                        System.Xml.Linq.XElement span = new System.Xml.Linq.XElement(SvgElements.SvgElement.SvgNamespace + lLQ0.ELQe.ULf1(414998));
                        // Later spans write only attributes that differ from the base; doubles are
                        // compared within 1E-05, strings and integers exactly.
                        if (!isFirst)
                        {
                            SetFontFamilyIfChanged(GetFontFamily(font), baseFamily, span);
                            SetFontWeightIfChanged(font.Weight, baseFont.Weight, span);
                            SetFontSizeIfChanged(font.Size, baseFont.Size, span);
                            SetFontStyleIfChanged(font.Style, baseFont.Style, span);
                            SetFontStretchIfChanged(font.Stretch, baseFont.Stretch, span);
                            KABK.fABu color = font.Color;
                            SetFillIfChanged(color, baseFill, span);
                            SetFillOpacityIfChanged(color, baseOpacity, span);
                            SetLetterSpacingIfChanged(font.CharacterSpacing, baseFont.CharacterSpacing, span);
                        }
                        // Decoration is written on every span, including the first, even when it
                        // equals the outer element's value.
                        SetTextDecoration(font, span);
                        global::Quaratia.Geometry.Vector2D decoration = run.Second;
                        // A position with any NaN component gets two fixed attributes instead of
                        // coordinates.
                        if (!decoration.HasNaN)
                        {
                            SvgImport.Transforms.SvgTransform.WriteCoordinates(span, decoration, lLQ0.ELQe.ULf1(79912), lLQ0.ELQe.ULf1(79918));
                        }
                        else
                        {
                            oM1j.fM1T.eM1l(span, lLQ0.ELQe.ULf1(415012), lLQ0.ELQe.ULf1(415020));
                        }
                        ((System.Xml.Linq.XContainer)span).Add((object)new System.Xml.Linq.XText(font.Text));
                        isFirst = false;
                        ((System.Xml.Linq.XContainer)textElement).Add((object)span);
                    }
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            return textElement;
        }

        private static string GetFontFamily(object run)
        {
            // The face comes from the run's L1CU, and its LAoH result is the face name passed to
            // BuildFontFamily.
            eAhI.tAhV face = ((S1C1.u1Cy)run).L1CU();
            return BuildFontFamily(((S1C1.u1Cy)run).Family, face.LAoH());
        }

        private static void SetFontFamily(object family, object element)
        {
            oM1j.fM1T.eM1l(element, lLQ0.ELQe.ULf1(291186), family);
        }

        private static void SetFontFamilyIfChanged(object family, object baseFamily, object element)
        {
            // Ordinal, case-sensitive comparison, so a family differing only in case is written
            // again.
            if (!((string)family).Equals((string)baseFamily))
            {
                SetFontFamily(family, element);
            }
        }

        private static void SetFontWeight(int weight, object element)
        {
            oM1j.fM1T.FM1S(element, lLQ0.ELQe.ULf1(144036), weight);
        }

        private static void SetFontWeightIfChanged(int weight, int baseWeight, object element)
        {
            if (weight != baseWeight)
            {
                SetFontWeight(weight, element);
            }
        }

        private static void SetFontSize(double size, object element)
        {
            // The size is converted with PointsToPixels before writing, while SetFontSizeIfChanged
            // compares the unconverted point values.
            oM1j.fM1T.FM1S(element, lLQ0.ELQe.ULf1(321986), global::Utilities.Numerics.NumericExtensions.PointsToPixels(size));
        }

        private static void SetFontSizeIfChanged(double size, double baseSize, object element)
        {
            // Example, base 12 and run 12.000001 differ by 1E-06, which is within tolerance, so
            // the span gets no size.
            if (!global::Utilities.Numerics.NumericExtensions.IsNear(baseSize, size, 1E-05))
            {
                SetFontSize(size, element);
            }
        }

        private static void SetFontStyleIfChanged(AxFontStyle style, AxFontStyle baseStyle, object element)
        {
            if (baseStyle == style)
            {
                return;
            }
            // Writes the value from PlatformEnumExtensions.g1RD only when the two styles differ.
            oM1j.fM1T.eM1l(element, lLQ0.ELQe.ULf1(144062), global::Quaratia.Platform.PlatformEnumExtensions.g1RD(style));
        }

        private static void SetFontStretch(int stretch, object element)
        {
            oM1j.fM1T.eM1l(element, lLQ0.ELQe.ULf1(415036), FontStretch(stretch));
        }

        private static void SetFontStretchIfChanged(int stretch, int baseStretch, object element)
        {
            if (baseStretch != stretch)
            {
                SetFontStretch(stretch, element);
            }
        }

        private static void SetFill(object fill, object element)
        {
            oM1j.fM1T.eM1l(element, lLQ0.ELQe.ULf1(277618), fill);
        }

        private static void SetFillIfChanged(KABK.fABu color, object baseFill, object element)
        {
            // Colors count as equal here exactly when their SAYO strings match the base fill
            // string.
            string fill = color.SAYO();
            if (!((string)baseFill).Equals(fill))
            {
                SetFill(fill, element);
            }
        }

        private static void SetFillOpacity(double opacity, object element)
        {
            oM1j.fM1T.FM1S(element, lLQ0.ELQe.ULf1(415064), opacity);
        }

        private static void SetFillOpacityIfChanged(KABK.fABu color, double baseOpacity, object element)
        {
            // Opacity from DAYo is compared with the base within 1E-05.
            double opacity = color.DAYo();
            if (!global::Utilities.Numerics.NumericExtensions.IsNear(baseOpacity, opacity, 1E-05))
            {
                SetFillOpacity(opacity, element);
            }
        }

        private static void SetTextDecoration(object run, object element)
        {
            // Appends one fixed piece for underline and then one for strikethrough, so a run with
            // both gets both in that order; with neither, a fixed fallback is written so the
            // attribute is always present.
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            if (((S1C1.u1Cy)run).Underline)
            {
                stringBuilder.Append(lLQ0.ELQe.ULf1(326272));
            }
            if (((S1C1.u1Cy)run).Strikethrough)
            {
                stringBuilder.Append(lLQ0.ELQe.ULf1(415092));
            }
            oM1j.fM1T.eM1l(element, lLQ0.ELQe.ULf1(325312), (stringBuilder.Length > 0) ? stringBuilder.ToString() : lLQ0.ELQe.ULf1(277840));
        }

        private static void SetLetterSpacing(double spacing, object element)
        {
            // Spacing is written as given, without the points-to-pixels conversion SetFontSize
            // applies.
            oM1j.fM1T.FM1S(element, lLQ0.ELQe.ULf1(326124), spacing);
        }

        private static void SetLetterSpacingIfChanged(double spacing, double baseSpacing, object element)
        {
            if (!global::Utilities.Numerics.NumericExtensions.IsNear(baseSpacing, spacing, 1E-05))
            {
                SetLetterSpacing(spacing, element);
            }
        }

        /// <summary>
        /// Sorts stretch into three cases, below 5, exactly 5 and above 5; example, 3, 5 and 8 each
        /// give a different fixed string.
        /// </summary>
        private static string FontStretch(int stretch)
        {
            if (stretch < 5)
            {
                return lLQ0.ELQe.ULf1(415120);
            }
            if (stretch <= 5)
            {
                return lLQ0.ELQe.ULf1(291236);
            }
            return lLQ0.ELQe.ULf1(415140);
        }

        private static string BuildFontFamily(object family, object faceName)
        {
            // With no face name the family is returned untouched.
            if (EVXj.StringExtensions.IsNullOrEmpty(faceName))
            {
                return (string)family;
            }
            // Every occurrence of one fixed substring is removed from the family, then the trimmed
            // family, the face name and the original family are joined with two fixed separators,
            // so the untrimmed family always ends the string.
            string trimmedFamily = ((string)family).Replace(lLQ0.ELQe.ULf1(3272), "");
            return trimmedFamily + lLQ0.ELQe.ULf1(18804) + (string)faceName + lLQ0.ELQe.ULf1(12766) + (string)family;
        }

        [DebuggerDisplay("{_RenderString.Text} - {_Width}")]
        public class MeasureKey
        {
            private readonly T1Db.CompositeTextSpan _RenderString;

            private readonly double _Width;

            /// <summary>
            /// Shared by every key; Layout turns it on only around its three cache lookups.
            /// </summary>
            internal static bool AllowWiderMatch;

            /// <summary>
            /// Width from which a stored result may serve wider requests; starts at the 2147483647
            /// sentinel and is set by Layout from GetValidWidth.
            /// </summary>
            private double _SpecialWidth;

            /// <summary>
            /// Passed as the second argument to the span's Equals; Layout always leaves it false.
            /// </summary>
            private readonly bool _StrictMatch;

            private LineHeightOptions _LineHeight;

            internal double SpecialWidth
            {
                private get
                {
                    return _SpecialWidth;
                }
                set
                {
                    _SpecialWidth = value;
                }
            }

            public LineHeightOptions LineHeight
            {
                get
                {
                    return _LineHeight;
                }
                set
                {
                    _LineHeight = value;
                }
            }

            public MeasureKey(T1Db.CompositeTextSpan renderString, double width, LineHeightOptions lineHeight = LineHeightOptions.Default, bool strictMatch = false)
            {
                dLvA.DLvO.MTTr();
                _RenderString = renderString;
                _Width = width;
                LineHeight = lineHeight;
                SpecialWidth = 2147483647.0;
                _StrictMatch = strictMatch;
            }

            /// <summary>
            /// Widths must be equal unless AllowWiderMatch is on, and then other's width must be at
            /// least this key's SpecialWidth; example, SpecialWidth 150 with other width 180
            /// passes, 140 fails, and the sentinel blocks any width below 2147483647. Line height
            /// and the span, compared with _StrictMatch, must also agree.
            /// </summary>
            private bool Matches(TextRendererBase.MeasureKey other)
            {
                if (other == null)
                {
                    return false;
                }
                if (other._Width != _Width)
                {
                    if (!AllowWiderMatch)
                    {
                        return false;
                    }
                    if (other._Width < SpecialWidth)
                    {
                        return false;
                    }
                }
                if (LineHeight != other.LineHeight)
                {
                    return false;
                }
                return other._RenderString.Equals(_RenderString, _StrictMatch);
            }

            public override bool Equals(object obj)
            {
                return Matches(obj as TextRendererBase.MeasureKey);
            }

            /// <summary>
            /// Hashes only the span, leaving out width and line height, so keys that Matches treats
            /// as equal across different widths still share a hash.
            /// </summary>
            public override int GetHashCode()
            {
                return _RenderString.GetHashCode();
            }

            public override string ToString()
            {
                string text = _RenderString.Text;
                string format = lLQ0.ELQe.ULf1(546276);
                string shownText;
                // Empty text shows a fixed placeholder, other text goes through Ellipsize with a
                // limit of 20, and both widths follow in the format.
                if (text == "")
                {
                    shownText = lLQ0.ELQe.ULf1(546312);
                }
                else
                {
                    shownText = EVXj.StringExtensions.Ellipsize(text, 20, false);
                }
                return string.Format(format, shownText, _Width, SpecialWidth);
            }

            /// <summary>
            /// Writes three entries, the span, the requested width and SpecialWidth; line height
            /// and the strict flag are not included.
            /// </summary>
            public jO6I.xO6V Save()
            {
                qOZB.iOZi result = new qOZB.iOZi();
                result.Add(lLQ0.ELQe.ULf1(546350), DAqb.rAqj.UALU(_RenderString, null));
                result.Add(lLQ0.ELQe.ULf1(98704), DAqb.rAqj.kAqi(_Width));
                result.Add(lLQ0.ELQe.ULf1(546378), DAqb.rAqj.kAqi(SpecialWidth));
                return result;
            }
        }

        public class LayoutResult
        {
            /// <summary>
            /// One dictionary instance handed to every result made by FromSize, so adding to the
            /// Fragments of one such result changes all of them.
            /// </summary>
            private static readonly System.Collections.Generic.Dictionary<nIFf.KIFQ, System.Collections.Generic.List<global::Geometry.Rect>> s_emptyFragments;

            private readonly global::Geometry.Size2D _size;

            private readonly System.Collections.Generic.Dictionary<nIFf.KIFQ, System.Collections.Generic.List<global::Geometry.Rect>> _fragments;

            /// <summary>
            /// When true, GetValidWidth always returns the sentinel for this result.
            /// </summary>
            private readonly bool _isTrimmed;

            public LayoutResult(global::Geometry.Size2D size, System.Collections.Generic.Dictionary<nIFf.KIFQ, System.Collections.Generic.List<global::Geometry.Rect>> fragments, bool isTrimmed)
            {
                dLvA.DLvO.MTTr();
                _size = size;
                _fragments = fragments;
                _isTrimmed = isTrimmed;
            }

            /// <summary>
            /// Builds an untrimmed result with the shared empty fragments, so GetValidWidth can
            /// report its width whenever it fits the request.
            /// </summary>
            public static TextRendererBase.LayoutResult FromSize(global::Geometry.Size2D size)
            {
                return new TextRendererBase.LayoutResult(size, s_emptyFragments, false);
            }

            public global::Geometry.Size2D Size
            {
                get
                {
                    return _size;
                }
            }

            public System.Collections.Generic.Dictionary<nIFf.KIFQ, System.Collections.Generic.List<global::Geometry.Rect>> Fragments
            {
                get
                {
                    return _fragments;
                }
            }

            private bool IsTrimmed
            {
                get
                {
                    return _isTrimmed;
                }
            }

            /// <summary>
            /// Returns the 2147483647 sentinel when the result is trimmed, overflowed the requested
            /// width or has fragments, and otherwise its own laid-out width; example, request 200
            /// with an untrimmed, fragment-free size 150 wide returns 150, but request 100 with the
            /// same size returns the sentinel.
            /// </summary>
            public double GetValidWidth(double width)
            {
                if (IsTrimmed)
                {
                    return 2147483647.0;
                }
                if (width < Size.Width)
                {
                    return 2147483647.0;
                }
                if (!eVaz.mVap.IsEmpty(Fragments))
                {
                    return 2147483647.0;
                }
                return Size.Width;
            }

            static LayoutResult()
            {
                dLvA.DLvO.MTTr();
                s_emptyFragments = new System.Collections.Generic.Dictionary<nIFf.KIFQ, System.Collections.Generic.List<global::Geometry.Rect>>();
            }
        }
    }
}
