/*
 * Converts the Axvg graphics model into platform drawing types: resizing constraints become
 * positions, and rects, path segments, shadows, gradients, colors, attributed text, line endings,
 * alignments and pattern repeat modes are each converted to their platform form. Many methods take
 * object and cast it to the expected model type, so an argument of the wrong type fails with an
 * InvalidCastException at that cast. Text converts top-down: ToPlatformString maps paragraphs to
 * inlines, runs and nested spans, and scales lengths by dpi through ToPlatformValue. Letter casing
 * is shared between ToPlatformString and ToPlatformCasing under one rule. When every run has the
 * same TextTransform, ToPlatformCasing reports that casing for the whole string and the run text
 * is left alone. When the transforms differ, ToPlatformString rewrites each run's text and
 * ToPlatformCasing reports Normal.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.Axvg.Graphics;
using Platform = Quaratia.Platform;
using Position = Quaratia.Platform.Position;
using ArrowStyle = Quaratia.Platform.ArrowStyle;
using ImageRepeat = Quaratia.Platform.ImageRepeat;
using LayoutAlignment = Quaratia.Platform.LayoutAlignment;

namespace Quaratia.Axvg
{
    public static class IntermediateFormatExtensions
    {
        #region Geometry

        /// <summary>
        /// Picks a horizontal anchor from which edges and sizes the constraints pin. Cases are
        /// tested in order: both sides, then left, then right, then width. Fixed left and right
        /// give FillHorizontal even when width is also fixed, width alone gives CenterHorizontal,
        /// and nothing pinned leaves None.
        /// </summary>
        public static Position ToHorizontalPosition(this object availability)
        {
            var position = Position.None;

            // A null constraints object returns None before the cast below is reached.
            if (availability == null) { return position; }
            var constraints = (ResizingConstraints)availability;
            if (constraints.HasFixedLeft && constraints.HasFixedRight)
            {
                position = Position.FillHorizontal;
            }
            else if (constraints.HasFixedLeft)
            {
                position = Position.Left;
            }
            else if (constraints.HasFixedRight)
            {
                position = Position.Right;
            }
            else if (constraints.HasFixedWidth)
            {
                position = Position.CenterHorizontal;
            }

            return position;
        }

        /// <summary>
        /// Mirrors ToHorizontalPosition on the vertical axis: top and bottom together give
        /// FillVertical, height alone gives CenterVertical, and nothing pinned leaves None.
        /// </summary>
        public static Position ToVerticalPosition(this object availability)
        {
            var position = Position.None;

            if (availability == null) { return position; }
            var constraints = (ResizingConstraints)availability;
            if (constraints.HasFixedTop && constraints.HasFixedBottom)
            {
                position = Position.FillVertical;
            }
            else if (constraints.HasFixedTop)
            {
                position = Position.Top;
            }
            else if (constraints.HasFixedBottom)
            {
                position = Position.Bottom;
            }
            else if (constraints.HasFixedHeight)
            {
                position = Position.CenterVertical;
            }

            return position;
        }

        public static global::gxqi.Qxqy ToPlatformRect(this object rect)
        {
            // Location and size are converted separately through ToPlatformPoint and
            // ToPlatformSize, then paired without any unit scaling.
            return new global::gxqi.Qxqy(((Rect)rect).Location.ToPlatformPoint(), ((Rect)rect).Size.ToPlatformSize());
        }

        #endregion

        #region Paths

        public static global::CxA6.lxAZ ToPlatformBezierData(this object segment, bool canMergeAdventageously)
        {
            var data = (BezierData)segment;
            // A missing handle falls back to the end point. For example, with only LowerHandle
            // set, the higher handle is placed exactly at To.
            var lowerHandle = data.LowerHandle ?? data.To;
            var higherHandle = data.HigherHandle ?? data.To;

            // With neither handle set, the segment goes through the point-only constructor that
            // ToPlatformLineData also uses, so a curve without handles is emitted like a line to
            // To.
            if (data.LowerHandle == null && data.HigherHandle == null)
            {
                return new global::CxA6.lxAZ(
                    data.To.ToPlatformPoint(),
                    canMergeAdventageously);
            }

            return new global::CxA6.lxAZ(
                data.To.ToPlatformPoint(),
                lowerHandle.ToPlatformPoint(), 
                higherHandle.ToPlatformPoint(), 
                canMergeAdventageously);
        }

        public static global::CxA6.lxAZ ToPlatformLineData(this object segment, bool canMergeAdventageously)
        {
            // Only the end point and the merge flag are passed on.
            return new global::CxA6.lxAZ(((LineData)segment).To.ToPlatformPoint(), canMergeAdventageously);
        }

        #endregion

        #region Effects

        public static global::Uxqk.uxqN ToPlatformShadow(this object effects)
        {
            var shadows = (IEnumerable<Shadow>)effects;
            // A null or empty list gives null, and so does a list with no enabled shadow.
            // Otherwise only the first enabled shadow in list order is converted, and any later
            // shadows are dropped.
            if (CollectionUtil.IsNullOrEmpty(shadows)) { return null; }
            var shadow = shadows.FirstOrDefault(s => s.Enabled);
            if (shadow == null) { return null; }
            return shadow.ToPlatformEffect();
        }

        public static global::Uxqk.uxqN ToPlatformEffect(this object effect)
        {
            var shadow = (Shadow)effect;
            // Offset is split into its X and Y parts. Enabled is passed through as well, although
            // ToPlatformShadow only sends enabled shadows here.
            return new global::Uxqk.uxqN(shadow.Enabled, shadow.Offset.X, shadow.Offset.Y, shadow.Blur, shadow.Spread, shadow.Color.ToPlatformColor());
        }

        #endregion

        #region Strings

        public static Platform.AxStringAlignment ToPlatformAlignment(this VerticalAlignment a)
        {
            // Values not matched by a case fall back to Near, as in every alignment switch in this
            // class.
            switch (a)
            {
                case VerticalAlignment.Top:
                    return Platform.AxStringAlignment.Near;
                case VerticalAlignment.Center:
                    return Platform.AxStringAlignment.Center;
                case VerticalAlignment.Bottom:
                    return Platform.AxStringAlignment.Far;
            }

            return Platform.AxStringAlignment.Near;
        }

        public static Platform.AxStringAlignment ToPlatformAlignment(this StringHorizontalAlignment a)
        {
            // Justified is the only value that maps to Justify; anything unmatched gets Near.
            switch (a)
            {
                case StringHorizontalAlignment.Left:
                    return Platform.AxStringAlignment.Near;
                case StringHorizontalAlignment.Center:
                    return Platform.AxStringAlignment.Center;
                case StringHorizontalAlignment.Right:
                    return Platform.AxStringAlignment.Far;
                case StringHorizontalAlignment.Justified:
                    return Platform.AxStringAlignment.Justify;
            }

            return Platform.AxStringAlignment.Near;
        }

        #endregion

        #region Fills & Strokes

        public static global::QxQ9.WxQE ToPlatformStop(this object stop)
        {
            // The offset passes through unchanged; only the color is converted.
            return new global::QxQ9.WxQE(((GradientStop)stop).Offset, ((GradientStop)stop).Color.ToPlatformColor());
        }

        public static global::GxQJ.NxQk ToPlatformFill(this object fill)
        {
            // Only the solid color is read from the fill.
            return new global::hxuX.Dxup(((SolidFill)fill).Color.ToPlatformColor());
        }

        public static global::GxQJ.NxQk ToPlatformFill(this object fill, object attributes)
        {
            // Dispatches on the runtime gradient type. A fill that matches no case, null included,
            // gives null.
            switch (fill)
            {
                case LinearGradientFill linear:
                    return ToPlatformLinearFill(linear, attributes);
                case RadialGradientFill radial:
                    return ToPlatformRadialFill(radial, attributes);
                case AngularGradientFill angular:
                    return ToPlatformLinearFill(angular, attributes);
                default:
                    return null;
            }
        }

        public static global::Gx7D.LinearGradient ToPlatformLinearFill(this object gradient, object attributes)
        {
            var fill = (GradientFill)gradient;
            // Stops are sorted by Offset before conversion. OrderBy is stable, so stops that share
            // an offset keep their input order. The attributes argument is not read in this
            // method.
            var stops = fill.Stops.OrderBy(s => s.Offset).Select(s => s.ToPlatformStop()).ToArray();
            var from = fill.From.ToPlatformPoint();
            var to = fill.To.ToPlatformPoint();
            // From goes into Center and To goes through GmAg, both as given, with no scaling by
            // size.
            var linear = new global::Gx7D.LinearGradient(stops) { Center = from };
            linear.GmAg(to);
            return linear;
        }

        public static global::Jx7p.ThreePointGradient ToPlatformRadialFill(this object gradient, object attributes)
        {
            var fill = (RadialGradientFill)gradient;
            var stops = fill.Stops.OrderBy(s => s.Offset).Select(s => s.ToPlatformStop()).ToArray();

            // attributes must be an SxqS.SxqM, because the From and To points are multiplied by
            // its Width and Height to get absolute coordinates.
            var size = (global::SxqS.SxqM)attributes;
            // Example: size 200x100 and From (0.5, 0.5) give a center of (100, 50). To (1, 0.5)
            // then gives a distance of (100, 0), which an EllipseLength of 0.5 shortens to (50,
            // 0).
            var center = new global::Geometry.Vector2D(fill.From.X * size.Width, fill.From.Y * size.Height);
            var distanceX = fill.To.X * size.Width - center.X;
            var distanceY = fill.To.Y * size.Height - center.Y;
            var distance = new global::Geometry.Vector2D(distanceX, distanceY) * fill.EllipseLength;
            // The perpendicular of the scaled distance, added to the center, gives the end point.
            // Dividing by the size returns it to the same relative space as From and To, for use
            // as ThirdPoint.
            var end = distance.Perpendicular(true) + center;
            var focus = new global::Geometry.Vector2D(end.X / size.Width, end.Y / size.Height);

            var from = fill.From.ToPlatformPoint();
            var to = fill.To.ToPlatformPoint();

            // Starts from DefaultPoints, then replaces the stops, Center, the GmAg point and
            // ThirdPoint with this fill's values.
            var radial = new global::Jx7p.ThreePointGradient(global::Jx7p.ThreePointGradient.DefaultPoints);
            radial.cmAO(stops);
            radial.Center = from;
            radial.GmAg(to);
            radial.ThirdPoint = focus;
            return radial;
        }

        public static global::nxAg.NxAU ToPlatformColor(this Color a)
        {
            // The channels are passed in A, R, G, B order.
            return global::nxAg.NxAU.Am7d(a.A, a.R, a.G, a.B);
        }

        public static global::Geometry.Vector2D ToPlatformPoint(this Point a)
        {
            return new global::Geometry.Vector2D(a.X, a.Y);
        }

        public static Point Center(this object rect)
        {
            // Example: a rect at (10, 20) with size 100x40 has its center at (60, 40).
            return new Point(
                ((Rect)rect).Location.X + 0.5 * ((Rect)rect).Size.Width,
                ((Rect)rect).Location.Y + 0.5 * ((Rect)rect).Size.Height);
        }

        public static global::Quaratia.SizeD ToPlatformSize(this Size a)
        {
            return new global::Quaratia.SizeD(a.Width, a.Height);
        }

        #endregion

        #region Text

        /// <summary>
        /// A null string or null paragraph list yields null rather than an empty string.
        /// </summary>
        /// <summary>
        /// A text length (size, line or character spacing) given at the dpi resolution, in the
        /// model's 72-per-inch units. At 72, the resolution every caller passes, it is unchanged.
        /// </summary>
        public static double ToPlatformValue(this double value, double dpi)
        {
            // Example: a size of 12 given at 96 dpi becomes 12 * 72 / 96 = 9. Under double
            // arithmetic, a dpi of 0 yields infinity, or NaN for a zero value.
            return value * 72d / dpi;
        }

        /// <summary>
        /// True when every item equals the first one; an empty sequence counts as all the same.
        /// </summary>
        private static bool AllTheSame<T>(this IEnumerable<T> items)
        {
            // The sequence is enumerated twice, once by FirstOrDefault and once by All, so a lazy
            // source such as TransformCasings is walked again. For example, Uppercase, Uppercase
            // gives true, while Uppercase, None gives false.
            var first = items.FirstOrDefault();
            return items.All(item => EqualityComparer<T>.Default.Equals(item, first));
        }

        public static global::Y2a.I2u ToPlatformString(this object a, double dpi)
        {
            if (a == null || ((AttributedString)a).Paragraphs == null) { return null; }

            // The casing decision is made once over the runs of all paragraphs and then applied to
            // every run. A single run with a different transform therefore causes every run's text
            // to be rewritten.
            var shouldTransformStringsInPlace = DetermineIfShouldTransformStrings(a);

            return new (((AttributedString)a).Paragraphs.Select(paragraph => paragraph.ToPlatformParagraph(dpi, shouldTransformStringsInPlace)));
        }

        public static global::T2Q.M2A ToPlatformParagraph(this object a, double dpi, bool shouldTransformText)
        {
            // Line spacing is scaled by dpi in the same way as run sizes. A null TextListInfo
            // becomes Unindented through ToPlatformListInfo.
            return new global::T2Q.M2A(((Quaratia.Axvg.Graphics.Paragraph)a).Inlines.Select(inline => inline.ToPlatformInline(dpi, shouldTransformText)))
            {
                LineSpacing = ((Quaratia.Axvg.Graphics.Paragraph)a).LineSpacing.ToPlatformValue(dpi),
                HorizontalAlignment = ((Quaratia.Axvg.Graphics.Paragraph)a).HorizontalAlignment.ToPlatformAlignment(),
                ListInfo = ((Quaratia.Axvg.Graphics.Paragraph)a).TextListInfo.ToPlatformListInfo(),
            };
        }

        public static global::C9f.z9O ToPlatformInline(this object a, double dpi, bool shouldTransformText)
        {
            if (a is Run run)
            {
                return ToPlatformRun(run, dpi, shouldTransformText);
            }

            if (a is Span span)
            {
                return ToPlatformSpan(span, dpi, shouldTransformText);
            }

            // An inline that is neither a Run nor a Span becomes an empty-text run, so it still
            // occupies a place in the sequence but contributes no text.
            return new global::x2q.j27("");
        }

        public static global::n9w.N9n ToPlatformSpan(this object a, double dpi, bool shouldTransformText)
        {
            // Builds the same platform type as ToPlatformParagraph but sets no paragraph
            // properties. Nested spans recurse through ToPlatformInline, and dpi and the transform
            // flag pass down unchanged.
            return new global::T2Q.M2A(((Span)a).Inlines.Select(inline => inline.ToPlatformInline(dpi, shouldTransformText)));
        }

        public static global::x2q.j27 ToPlatformRun(this object a, double dpi, bool shouldTransformText)
        {
            var text = ((Run)a).Text;
            // When the string has mixed casings, the casing is written into the text here; for
            // example, Uppercase turns "Sale" into "SALE". Otherwise the text stays as typed, and
            // the casing is carried by ToPlatformCasing.
            if (shouldTransformText)
            {
                text = text.TransformText(((Run)a).Transform);
            }

            var run = new global::x2q.j27(text)
            {
                // Size and CharacterSpacing are scaled by dpi. Superscript is an int whose sign
                // selects the baseline.
                Typeface = a.ToPlatformTypeface(),
                Size = ((Quaratia.Axvg.Graphics.Run)a).Size.ToPlatformValue(dpi),
                Underline = ((Quaratia.Axvg.Graphics.Run)a).Underline,
                Color = ((Quaratia.Axvg.Graphics.Run)a).TextColor.ToPlatformColor(),
                Strikethrough = ((Quaratia.Axvg.Graphics.Run)a).Strikethrough,
                TextBaseline = ToPlatformBaseline(((Quaratia.Axvg.Graphics.Run)a).Superscript),
                CharacterSpacing = ((Quaratia.Axvg.Graphics.Run)a).CharacterSpacing.ToPlatformValue(dpi),
            };

            return run;
        }

        public static string TransformText(this object a, TextTransform b)
        {
            switch (b)
            {
                // ToUpper and ToLower without arguments use the current culture. None, and any
                // value not matched by a case, return the text unchanged.
                case TextTransform.None:
                    return (string)a;
                case TextTransform.Uppercase:
                    return ((string)a).ToUpper();
                case TextTransform.Lowercase:
                    return ((string)a).ToLower();
            }

            return (string)a;
        }

        private static Platform.Baseline ToPlatformBaseline(int a)
        {
            // Only the sign matters: -1 gives Subscript, 2 gives Superscript and 0 gives Normal.
            if (a < 0) { return Quaratia.Platform.Baseline.Subscript; }
            if (a > 0) { return Quaratia.Platform.Baseline.Superscript; }
            return Quaratia.Platform.Baseline.Normal;
        }

        private static bool DetermineIfShouldTransformStrings(object a)
        {
            // Flattens every run, including runs nested in spans, into its TextTransform.
            var casings = ((AttributedString)a).Paragraphs.SelectMany(paragraph => paragraph.Inlines).TransformCasings();

            // A string with no runs has no text to rewrite.
            if (!casings.Any())
            {
                return false;
            }

            // Mixed casings return true. Uniform casings, including all None, return false and are
            // left for ToPlatformCasing to report.
            return !casings.AllTheSame();
        }

        public static Platform.LetterCasing ToPlatformCasing(this object a)
        {
            // Null input or a null paragraph list gives Normal, matching the cases where
            // ToPlatformString returns null.
            if (a == null) { return Platform.LetterCasing.Normal; }
            if (((AttributedString)a).Paragraphs == null) { return Platform.LetterCasing.Normal; }

            var casings = ((AttributedString)a).Paragraphs.SelectMany(paragraph => paragraph.Inlines).TransformCasings();

            if (casings.Any())
            {
                // The casings are materialized once, so AllTheSame and the index below do not
                // repeat the lazy flattening.
                var ourCasing = casings.ToList();

                if (ourCasing.AllTheSame())
                {
                    // For example, if every run is Lowercase the result is Lowercase. Mixed
                    // casings fall through to Normal, because ToPlatformString has already written
                    // them into the text.
                    return ourCasing[0].ToPlatformCasing();
                }
            }

            return Platform.LetterCasing.Normal;
        }

        public static IEnumerable<TextTransform> TransformCasings(this IEnumerable<Inline> a)
        {
            // Walks the inlines depth-first in document order and yields lazily; inlines other
            // than Run and Span yield nothing. For example, an Uppercase run followed by a span
            // holding a run with None yields Uppercase, then None.
            foreach(var inline in a)
            {
                if (inline is Run run)
                {
                    yield return run.Transform;
                }
                else if (inline is Span span)
                {
                    foreach (var transform in span.Inlines.TransformCasings())
                    {
                        yield return transform;
                    }
                }
            }
        }

        public static Platform.LetterCasing ToPlatformCasing(this TextTransform a)
        {
            // Each transform maps to the casing of the same meaning; an unmatched value gives
            // Normal.
            switch (a)
            {
                case TextTransform.None:
                    return Platform.LetterCasing.Normal;
                case TextTransform.Uppercase:
                    return Platform.LetterCasing.Uppercase;
                case TextTransform.Lowercase:
                    return Platform.LetterCasing.Lowercase;
            }

            return Platform.LetterCasing.Normal;
        }

        public static global::xxAk.dxAN ToPlatformTypeface(this object a)
        {
            // The typeface is built from the run's family, weight, style and stretch. Weight and
            // stretch are passed as raw enum numbers, and only the style is mapped case by case.
            return new (((Run)a).Family, ((Run)a).Weight.ToPlatformWeight(), ((Run)a).Style.ToPlatformStyle(), ((Run)a).Stretch.ToPlatformStretch());
        }

        public static int ToPlatformStretch(this FontStretch a)
        {
            // The enum's numeric value is passed through as is, with no remapping.
            return (int)a;
        }

        public static Platform.AxFontStyle ToPlatformStyle(this FontStyle a)
        {
            // Each style maps by name; an unmatched value gives Normal.
            switch (a)
            {
                case FontStyle.Normal:
                    return Platform.AxFontStyle.Normal;
                case FontStyle.Oblique:
                    return Platform.AxFontStyle.Oblique;
                case FontStyle.Italic:
                    return Platform.AxFontStyle.Italic;
            }

            return Platform.AxFontStyle.Normal;
        }

        public static int ToPlatformWeight(this FontWeight a)
        {
            // The enum's numeric value is passed through as is, with no remapping.
            return (int)a;
        }

        #endregion

        #region Stroke

        public static ArrowStyle ToPlatformLineEnding(this LineEnding a)
        {
            // Each LineEnding maps to the ArrowStyle of the same name. A value that is not listed
            // falls back to None.
            switch (a)
            {
                case LineEnding.ReverseCrow:
                    return ArrowStyle.ReverseCrow;
                case LineEnding.FilledTriangle:
                    return ArrowStyle.FilledTriangle;
                case LineEnding.SkinnyTriangle:
                    return ArrowStyle.SkinnyTriangle;
                case LineEnding.Diamond:
                    return ArrowStyle.Diamond;
                case LineEnding.CrossBar:
                    return ArrowStyle.CrossBar;
                case LineEnding.HalfReverseCrow:
                    return ArrowStyle.HalfReverseCrow;
                case LineEnding.CurvedReverseCrow:
                    return ArrowStyle.CurvedReverseCrow;
                case LineEnding.DoubleReverseCrow:
                    return ArrowStyle.DoubleReverseCrow;
                case LineEnding.Crow:
                    return ArrowStyle.Crow;
                case LineEnding.DoubleFilledTriangle:
                    return ArrowStyle.DoubleFilledTriangle;
                case LineEnding.HollowTriangle:
                    return ArrowStyle.HollowTriangle;
                case LineEnding.DoubleHollowTriangle:
                    return ArrowStyle.DoubleHollowTriangle;
                case LineEnding.DoubleCrossBar:
                    return ArrowStyle.DoubleCrossBar;
                case LineEnding.SlantedBar:
                    return ArrowStyle.SlantedBar;
                case LineEnding.TBar:
                    return ArrowStyle.TBar;
                case LineEnding.HollowDiamond:
                    return ArrowStyle.HollowDiamond;
                case LineEnding.FilledCircle:
                    return ArrowStyle.FilledCircle;
                case LineEnding.HollowCircle:
                    return ArrowStyle.HollowCircle;
                case LineEnding.FilledSquare:
                    return ArrowStyle.FilledSquare;
                case LineEnding.HollowSquare:
                    return ArrowStyle.HollowSquare;
                case LineEnding.CrowHollowCircle:
                    return ArrowStyle.CrowHollowCircle;
                case LineEnding.CrossBarHollowCircle:
                    return ArrowStyle.CrossBarHollowCircle;
                case LineEnding.CrowCrossBar:
                    return ArrowStyle.CrowCrossBar;
                case LineEnding.TBarReverseCrow:
                    return ArrowStyle.TBarReverseCrow;
                case LineEnding.LargeHollowTriangle:
                    return ArrowStyle.LargeHollowTriangle;
                case LineEnding.LargeFilledTriangle:
                    return ArrowStyle.LargeFilledTriangle;
                case LineEnding.LargeHollowDiamond:
                    return ArrowStyle.LargeHollowDiamond;
                case LineEnding.LargeFilledDiamond:
                    return ArrowStyle.LargeFilledDiamond;
                case LineEnding.None:
                    return ArrowStyle.None;
            }

            return ArrowStyle.None;
        }

        #endregion

        #region Text Properties

        public static global::TextLists.TextListStyle ToPlatformListInfo(this object a)
        {
            // Missing list info gives an unindented paragraph. Otherwise IndentLevel is copied and
            // the list type goes through ToPlatformListType.
            if (a == null) { return global::TextLists.TextListStyle.Unindented; }
            return new global::TextLists.TextListStyle { IndentLevel = ((Quaratia.Axvg.Graphics.TextListInfo)a).IndentLevel, ListType = ((Quaratia.Axvg.Graphics.TextListInfo)a).ListType.ToPlatformListType() };
        }

        public static Platform.ObjectPersistanceContext.TextListType ToPlatformListType(this Quaratia.Axvg.Graphics.TextListType a)
        {
            return Platform.ObjectPersistanceContext.TextListType.Bullet;
        }

        #endregion

        #region Symbol Instances

        public static global::kxTj.XxTC ToPlatformAlignment(this Quaratia.Axvg.Graphics.Alignment a)
        {
            // Each axis is converted separately through the matching ToPlatformLayoutAlignment
            // overload.
            var horizontal = a.Horizontal.ToPlatformLayoutAlignment();
            var vertical = a.Vertical.ToPlatformLayoutAlignment();
            return new global::kxTj.XxTC(horizontal, vertical);
        }

        public static Quaratia.Platform.LayoutAlignment ToPlatformLayoutAlignment(this HorizontalAlignment a)
        {
            // Left, Center and Right map to Near, Center and Far; an unmatched value gives Near.
            switch (a)
            {
                case HorizontalAlignment.Left:
                    return Quaratia.Platform.LayoutAlignment.Near;
                case HorizontalAlignment.Center:
                    return Quaratia.Platform.LayoutAlignment.Center;
                case HorizontalAlignment.Right:
                    return Quaratia.Platform.LayoutAlignment.Far;
            }

            return Quaratia.Platform.LayoutAlignment.Near;
        }

        public static Quaratia.Platform.LayoutAlignment ToPlatformLayoutAlignment(this VerticalAlignment a)
        {
            switch (a)
            {
                case VerticalAlignment.Top:
                    return LayoutAlignment.Near;
                case VerticalAlignment.Center:
                    return LayoutAlignment.Center;
                case VerticalAlignment.Bottom:
                    return LayoutAlignment.Far;
            }

            return LayoutAlignment.Near;
        }

        public static Quaratia.Platform.ImageRepeat ToPlatformRepetitionFromPatternFillType(this PatternFillType a)
        {
            // Each PatternFillType maps to the ImageRepeat of the same name; an unmatched value
            // gives None.
            switch (a)
            {
                case PatternFillType.None:
                    return ImageRepeat.None;
                case PatternFillType.Repeat:
                    return ImageRepeat.Repeat;
                case PatternFillType.RepeatX:
                    return ImageRepeat.RepeatX;
                case PatternFillType.RepeatY:
                    return ImageRepeat.RepeatY;
                case PatternFillType.StretchCover:
                    return ImageRepeat.StretchCover;
                case PatternFillType.StretchContain:
                    return ImageRepeat.StretchContain;
                case PatternFillType.Stretch:
                    return ImageRepeat.Stretch;
            }

            return ImageRepeat.None;
        }

        #endregion
    }
}
