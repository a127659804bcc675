using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;
using ObjectPersistanceContext = Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Utils;
using AdaptiveView = global::Jm8.Pma;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// A vector object.
    /// </summary>
    public partial class VectorShape : TextRectObject
    {
        static VectorShape()
        {
            f1x1 = new Pair<PathPoint, int>(PathPoint.None, -1);
            X1xH = new SizeD(10d, 10d);
            m1xT = new SizeD(15d, 15d);
        }

        /// <summary>
        /// Maps a unit-space point into the padded range of the inner rect. Each axis runs from
        /// start to 1 + end. For example, with start.X = 0.1, end.X = -0.1 and point.X = 0.5, x =
        /// 0.1 + 0.8 * 0.5 = 0.5.
        /// </summary>
        private VectorPoint ToPaddedPoint(VectorPoint point, RotatedRect outer, RotatedRect inner)
        {
            RotatedBox.GetOffsets(outer, inner, out VectorPoint start, out VectorPoint end);
            double x = Interpolate(point.X, start.X, 1d + end.X);
            double y = Interpolate(point.Y, start.Y, 1d + end.Y);
            return new VectorPoint(x, y);
        }

        /// <summary>
        /// Linear interpolation: t = 0 gives from, t = 1 gives to, and t outside [0, 1]
        /// extrapolates.
        /// </summary>
        private double Interpolate(double t, double from, double to)
        {
            return from + (to - from) * t;
        }

        /// <summary>
        /// Rebuilds the shape as unrotated vector curves and then reapplies each adaptive view's
        /// size, padding and stroke. The text offsets and the per-view rects are captured before
        /// anything is changed, so they refer to the original geometry.
        /// </summary>
        internal void UpdateAllAdaptive()
        {
            RotatedRect sizingRect = SizingRect;
            double rotateBy = -sizingRect.Rotation;
            Dictionary<AdaptiveView, RotatedRect> rectMap = new Dictionary<AdaptiveView, RotatedRect>();
            Dictionary<AdaptiveView, TextOffset> offsetMap = new Dictionary<AdaptiveView, TextOffset>();
            AxisRect textRect = GetTextRect();
            AxisRect bounds = sizingRect.Bounds();
            // The text offsets are taken against the old bounds. The second per-view pass uses
            // them to rebuild the padding in each view's own rect.
            RotatedBox.GetOffsets(bounds.ToRect(), textRect, out VectorPoint topLeftText, out VectorPoint bottomRightText);
            // The first pass only records each view's rect and text offset. The second pass reads
            // them back through rectMap and offsetMap.
            AdjustSizingRectAdaptive(view => RecordAdaptiveRect(view, rectMap, offsetMap));
            // A non-vector shape must become a vector before its curves can be scaled and
            // normalized.
            if (!ShapeExtensions.IsVector(Shape))
            {
                UpdateVectorShape(Platform.Shape.Vector, GetVectorCurves(0d));
            }
            RotatedRect rect = sizingRect;
            if (CurrentAdaptiveView != null && rectMap.ContainsKey(CurrentAdaptiveView))
            {
                rect = rectMap[CurrentAdaptiveView];
            }
            List<List<PathPoint>> curves = GetScaledCurves(rect).ToList();
            // Rotates by the negated rotation, so the curves are normalized in unrotated space.
            RotateBy(rotateBy);
            AxisRect newTextRect = NormalizeCurves(curves, true, out List<List<PathPoint>> normalizedCurves);
            // Auto-fit is turned off so that setting the curves and the text corners does not
            // resize the object behind these explicit values.
            AutoFitHeight = false;
            AutoFitWidth = false;
            SetVectorCurves(normalizedCurves);
            RotatedBox.GetOffsets(sizingRect.Bounds(), newTextRect, out VectorPoint topLeft, out VectorPoint bottomRight);
            SetTextCorners(topLeft, bottomRight);
            Transform2D unitToRect = SizingRect.UnitToRect();
            // Maps the new sizing rect back onto the original one. It is applied after the
            // per-view pass and the text refresh.
            Transform2D transform = unitToRect.Inverse() * sizingRect.UnitToRect();
            AdjustSizingRectAdaptive(view => UpdateVectorShapeWithStrokerizedPathData(view, rectMap, offsetMap, rotateBy, topLeftText, bottomRightText));
            RefreshText(true);
            ApplyTransform(transform);
            if (CurrentAdaptiveView != null)
            {
                Update(UpdateRequest.Normal(CurrentAdaptiveView, false, false, false, true));
            }
            RefreshImage(true);
        }

        /// <summary>
        /// Requires view to have an entry in newSizeMap. When either text offset is non-empty,
        /// offsetMap also needs an entry, otherwise the dictionary throws.
        /// </summary>
        private void UpdateVectorShapeWithStrokerizedPathData(AdaptiveView view, Dictionary<AdaptiveView, RotatedRect> newSizeMap, Dictionary<AdaptiveView, TextOffset> offsetMap, double rotateBy, VectorPoint topLeftText, VectorPoint bottomRightText)
        {
            StyleOverride style = AdaptiveStyle(view);
            RotatedRect imageRect = this.SizingRect;
            RotatedRect targetRect = newSizeMap[view];
            Transform2D newRectToUnit = imageRect.UnitToRect().Inverse();
            Transform2D transform = newRectToUnit * targetRect.UnitToRect();
            // Padding is recomputed only when text offsets exist. Otherwise the style keeps its
            // current padding.
            if (topLeftText != VectorPoint.Empty || bottomRightText != VectorPoint.Empty)
            {
                RotatedBox margin = new RotatedBox(targetRect.BoundsBetween(topLeftText, bottomRightText) - offsetMap[view], targetRect.Rotation);
                List<VectorPoint> extractedPoints = new VectorPoint[] { margin.TopLeft(), margin.TopRight(), margin.BottomRight(), margin.BottomLeft() }
                    .Select(point => newRectToUnit.Transform(point))
                    .ToList();
                // Padding is the margin's distance from the unit edges, scaled by the image size
                // and clamped at zero. For example, a min X of 0.1 at width 200 gives PaddingLeft
                // = 20.
                style.PaddingLeft = Math.Max(0d, extractedPoints.Min(point => point.X) * imageRect.Width);
                style.PaddingRight = Math.Max(0d, (1d - extractedPoints.Max(point => point.X)) * imageRect.Width);
                style.PaddingTop = Math.Max(0d, extractedPoints.Min(point => point.Y) * imageRect.Height);
                style.PaddingBottom = Math.Max(0d, (1d - extractedPoints.Max(point => point.Y)) * imageRect.Height);
            }
            this.SetImageStrokerized(style, transform, rotateBy);
        }

        /// <summary>
        /// Each view is made current and updated before act runs, so act sees that view's geometry.
        /// Afterwards the default view is updated and the current view is cleared.
        /// </summary>
        private void AdjustSizingRectAdaptive(Action<AdaptiveView> act)
        {
            foreach (AdaptiveView view in AdaptiveViews.Of(this))
            {
                SetCurrentAdaptiveView(view);
                Update(UpdateRequest.Normal(CurrentAdaptiveView, false, false, false, true));
                act(view);
            }
            Update(UpdateRequest.Normal(AdaptiveViews.Default, false, false, false, true));
            SetCurrentAdaptiveView(null);
        }

        /// <summary>
        /// Each item type is tested separately, not with else-if, so an item matching several types
        /// runs every matching branch in order.
        /// </summary>
        public void SetVectorProperty(ImportedItem item)
        {
            ImportedPath path = item as ImportedPath;
            if (path != null)
            {
                SetVectorData(path.Curves, false);
            }

            ImportedShape importedShape = item as ImportedShape;
            if (importedShape != null)
            {
                if (importedShape.Frame.IsSimple)
                {
                    this.Shape = GetOssShape(importedShape);
                    RotatedRect frame = importedShape.Frame.Rect;
                    AxisRect bounds = frame.Bounds();
                    // Stroke alignment widens the bounds. Center adds half the expansion and
                    // Outwards adds all of it; for example, an expansion of 4 adds 2 or 4. Any
                    // other alignment keeps the frame bounds.
                    if (importedShape.StrokeAlignment == StrokeAlignment.Center)
                    {
                        bounds = frame.Bounds() + importedShape.StrokeExpansion * 0.5;
                    }
                    else if (importedShape.StrokeAlignment == StrokeAlignment.Outwards)
                    {
                        bounds = frame.Bounds() + importedShape.StrokeExpansion;
                    }
                    SetBounds(bounds, false);
                    SetRotation(frame.Rotation, frame.Rotation);
                    ImportedRoundedRect roundedRect = importedShape as ImportedRoundedRect;
                    double cornerRadius;
                    if (roundedRect != null)
                    {
                        // The radius is scaled by the ratio of the frame size to the original size
                        // on each axis.
                        cornerRadius = roundedRect.GetCornerRadius(frame.Width / importedShape.OriginalSize.Width, frame.Height / importedShape.OriginalSize.Height);
                    }
                    else
                    {
                        cornerRadius = 0d;
                    }
                    this.CornerRadius = cornerRadius;
                }
                else
                {
                    // A non-simple frame becomes a single vector curve.
                    SetVectorData(new List<List<PathPoint>> { importedShape.GetPoints(true).ToList() }, false);
                }
            }

            ImportedText text = item as ImportedText;
            if (text != null)
            {
                this.Shape = Platform.Shape.Rectangle;
                VectorPoint start = text.Frame.Start();
                // The frame's start-to-end vector gives both the text scale (its length) and the
                // direction (unitScale).
                VectorPoint scale = text.Frame.End() - start;
                double magnification = scale.Length();
                VectorPoint unitScale = scale / magnification;
                // Requires at least one line. The First() call further down also needs the first
                // line to yield at least one run.
                List<TextRun> firstLineRuns = text.Lines[0].GetRuns(magnification).ToList();
                // SetText turns auto-fit on, so the Rect read below reflects the size fitted to
                // the first line.
                SetText(firstLineRuns);
                if (!MathUtil.IsUndefined(text.LineSpacing))
                {
                    EditableStyle().LineSpacing = MathUtil.ToLineSpacing(text.LineSpacing);
                }
                AxisRect textRect = Rect;
                List<TextRun> runs = text.Lines.SelectMany(textLine => textLine.GetRuns(magnification)).ToList();
                // The full text replaces the first-line text, with one paragraph per
                // newline-terminated run.
                this.AttributedString = new NaturalStringFormatSerializable(SplitIntoParagraphs(runs));
                textRect.Width = Width;
                RotatedBox textBox = new RotatedBox(textRect.ToRect(), unitScale.X, unitScale.Y);
                VectorPoint across = textBox.TopRight() - textBox.TopLeft();
                VectorPoint down = textBox.BottomLeft() - textBox.TopLeft();
                VectorPoint offset = VectorPoint.Empty;
                // Centres the first line's font size vertically within the box height. For
                // example, a size of 12 in a height of 40 moves 0.5 * (1 - 0.3) = 0.35 of the box
                // height down from start.
                VectorPoint anchor = start + down * (0.5 * (1d - firstLineRuns.First().Size / textRect.Height));
                // For an alignment other than these three, the offset stays empty.
                switch (text.Alignment)
                {
                    case AxStringAlignment.Near:
                        offset = anchor - across * (PaddingLeft / textRect.Width) - textBox.BottomLeft();
                        break;
                    case AxStringAlignment.Center:
                        offset = anchor - textBox.Center();
                        break;
                    case AxStringAlignment.Far:
                        offset = anchor + across * (PaddingRight / textRect.Width) - textBox.BottomRight();
                        break;
                }
                RotatedRect placedRect = textBox.ToRotatedRect(offset);
                if (!MathUtil.IsUndefined(text.LineSpacing))
                {
                    EditableStyle().LineSpacing = MathUtil.ToLineSpacing(text.LineSpacing);
                }
                EditableStyle().HorizontalAlignment = text.Alignment;
                MoveTo(placedRect.Location, false, true);
                SetRotation(placedRect.Rotation, placedRect.Rotation);
            }

            ImportedLine line = item as ImportedLine;
            if (line != null)
            {
                line.GetEndPoints(out VectorPoint lineStart, out VectorPoint lineEnd);
                RotatedBox lineBox;
                // The line counts as vertical when its end X values lie within 1 unit of each
                // other.
                if (MathUtil.AreClose(lineStart.X, lineEnd.X, 1d))
                {
                    this.Shape = Platform.Shape.VerticalLine;
                    AxisRect lineBounds = BoundsHelper.FromPoints(new VectorPoint[] { lineStart, lineEnd });
                    lineBox = new RotatedBox(lineBounds.ToRect(false), 0d);
                }
                else
                {
                    this.Shape = Platform.Shape.HorizontalLine;
                    lineBox = RotatedBox.FromLine(lineStart, lineEnd, 0d, 1, 0d, 0d, false);
                }
                SetBounds(lineBox.Bounds(), false);
                SetRotation(lineBox.Rotation, lineBox.Rotation);
            }
        }

        /// <summary>
        /// A run containing a newline closes the current paragraph and is included in it. Trailing
        /// runs form a last paragraph. Empty input yields no paragraphs.
        /// </summary>
        private IEnumerable<ParagraphData> SplitIntoParagraphs(List<TextRun> runs)
        {
            List<TextRun> currentRuns = new List<TextRun>();
            List<ParagraphData> paragraphs = new List<ParagraphData>();
            foreach (TextRun run in runs)
            {
                currentRuns.Add(run);
                if (run.Text.Contains('\n'))
                {
                    paragraphs.Add(new ParagraphData(currentRuns, (ColourBase)null));
                    currentRuns = new List<TextRun>();
                }
            }
            if (currentRuns.Any())
            {
                paragraphs.Add(new ParagraphData(currentRuns, (ColourBase)null));
            }
            return paragraphs;
        }

        public void SetText(IEnumerable<TextRun> runs)
        {
            // Auto-fit is turned on so the object sizes itself to the new text.
            AutoFitWidth = true;
            AutoFitHeight = true;
            AttributedString = new NaturalStringFormatSerializable(new List<ParagraphData> { new ParagraphData(runs, (ColourBase)null) });
        }

        /// <summary>
        /// Shapes that are neither a rounded rect nor an ellipse fall back to Vector.
        /// </summary>
        private static Platform.Shape GetOssShape(object shape)
        {
            if (shape is ImportedRoundedRect)
            {
                return Platform.Shape.Rectangle;
            }
            if (shape is ImportedEllipse)
            {
                return Platform.Shape.Ellipse;
            }
            return Platform.Shape.Vector;
        }

        private void UpdateNearestPointCurve()
        {
            List<List<PathPoint>> curves = GetVectorCurves(0d);
            RotatedRect rect = SizingRect;
            foreach (string pathData in curves.Select(curve => GetPathData(curve, rect)))
            {
            }
        }

        private static string GetPathData(List<PathPoint> curve, object rect)
        {
            IEnumerable<PathSegment> segments = CurveInterpolator.GetInterpolatedList(TransformCurve(curve, rect).ToList(), true);
            return ImportedPath.BuildPathData(segments.Select(ToCurvePoint).ToList());
        }

        /// <summary>
        /// With toLine set, the width comes from the style, so style must be a StrokeStyle or the
        /// cast throws. Otherwise a width within 1e-5 of zero becomes 100.
        /// </summary>
        private static double ResolveBorderWidth(double width, object style, bool toLine)
        {
            if (toLine)
            {
                return ((StrokeStyle)style).BorderWidth;
            }
            if (MathUtil.AreClose(width, 0d, 1e-05))
            {
                return 100d;
            }
            return width;
        }

        private bool IsStyleState(ObjectPersistanceContext.IxStyleState state)
        {
            return MatchesStyleState(state, null);
        }
    }
}
