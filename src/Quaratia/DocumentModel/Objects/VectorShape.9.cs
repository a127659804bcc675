/*
 * Rebuilds a vector object's curves, text corners and per-view images after its adaptive views
 * change size. UpdateAllAdaptive first walks every adaptive view through AdjustSizingRectAdaptive
 * and passes the two maps to RecordAdaptiveRect for each one. It then converts the shape to a
 * vector if needed, rescales and normalizes its curves for the chosen rectangle, and stores new
 * text corners. A second walk over the views sets each view's padding from the original text
 * margins and redraws its stroked image. Smaller helpers interpolate points inside padded boxes,
 * build path data for a curve and pick a border width.
 */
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
        /// <summary>
        /// Sets the shared static values once for the type: f1x1 pairs PathPoint.None with -1, and
        /// X1xH and m1xT hold 10-by-10 and 15-by-15 sizes.
        /// </summary>
        static VectorShape()
        {
            f1x1 = new Pair<PathPoint, int>(PathPoint.None, -1);
            X1xH = new SizeD(10d, 10d);
            m1xT = new SizeD(15d, 15d);
        }

        /// <summary>
        /// Places a unit-space point inside the inner box, measured against the outer one. For
        /// example, with a start X offset of 0.1 and an end X offset of -0.1, X = 0 maps to 0.1 and
        /// X = 1 maps to 0.9.
        /// </summary>
        private VectorPoint ToPaddedPoint(VectorPoint point, RotatedRect outer, RotatedRect inner)
        {
            RotatedBox.GetOffsets(outer, inner, out VectorPoint start, out VectorPoint end);
            double x = Interpolate(point.X, start.X, 1d + end.X);
            double y = Interpolate(point.Y, start.Y, 1d + end.Y);
            return new VectorPoint(x, y);
        }

        /// <summary>
        /// Plain linear interpolation with no clamping, so a t outside 0..1 lands beyond from or
        /// to.
        /// </summary>
        private double Interpolate(double t, double from, double to)
        {
            return from + (to - from) * t;
        }

        internal void UpdateAllAdaptive()
        {
            // Keeps the rectangle from before the update, because SizingRect is read again later
            // to build the transform.
            RotatedRect sizingRect = SizingRect;
            // Negated so the curves are turned back to axis-aligned space before they are
            // normalized.
            double rotateBy = -sizingRect.Rotation;
            Dictionary<AdaptiveView, RotatedRect> rectMap = new Dictionary<AdaptiveView, RotatedRect>();
            Dictionary<AdaptiveView, TextOffset> offsetMap = new Dictionary<AdaptiveView, TextOffset>();
            AxisRect textRect = GetTextRect();
            AxisRect bounds = sizingRect.Bounds();
            // Captures the original text margins before anything changes, because the second pass
            // reuses them for each view's padding.
            RotatedBox.GetOffsets(bounds.ToRect(), textRect, out VectorPoint topLeftText, out VectorPoint bottomRightText);
            // First pass, which fills rectMap and offsetMap. It must run before the curves are
            // rebuilt, since the current view's entry chooses the scaling rectangle.
            AdjustSizingRectAdaptive(view => RecordAdaptiveRect(view, rectMap, offsetMap));
            if (!ShapeExtensions.IsVector(Shape))
            {
                UpdateVectorShape(Platform.Shape.Vector, GetVectorCurves(0d));
            }
            RotatedRect rect = sizingRect;
            // Falls back to the original sizing rectangle when there is no current view or that
            // view recorded no rectangle.
            if (CurrentAdaptiveView != null && rectMap.ContainsKey(CurrentAdaptiveView))
            {
                rect = rectMap[CurrentAdaptiveView];
            }
            List<List<PathPoint>> curves = GetScaledCurves(rect).ToList();
            RotateBy(rotateBy);
            AxisRect newTextRect = NormalizeCurves(curves, true, out List<List<PathPoint>> normalizedCurves);
            AutoFitHeight = false;
            AutoFitWidth = false;
            SetVectorCurves(normalizedCurves);
            RotatedBox.GetOffsets(sizingRect.Bounds(), newTextRect, out VectorPoint topLeft, out VectorPoint bottomRight);
            SetTextCorners(topLeft, bottomRight);
            Transform2D unitToRect = SizingRect.UnitToRect();
            // Combines the inverse of the refreshed rectangle's unit map with the original
            // rectangle's unit map.
            Transform2D transform = unitToRect.Inverse() * sizingRect.UnitToRect();
            // Second pass, which needs the maps filled by the first pass; a view missing from
            // either map makes the dictionary lookup throw.
            AdjustSizingRectAdaptive(view => UpdateVectorShapeWithStrokerizedPathData(view, rectMap, offsetMap, rotateBy, topLeftText, bottomRightText));
            RefreshText(true);
            ApplyTransform(transform);
            if (CurrentAdaptiveView != null)
            {
                Update(UpdateRequest.Normal(CurrentAdaptiveView, false, false, false, true));
            }
            RefreshImage(true);
        }

        private void UpdateVectorShapeWithStrokerizedPathData(AdaptiveView view, Dictionary<AdaptiveView, RotatedRect> newSizeMap, Dictionary<AdaptiveView, TextOffset> offsetMap, double rotateBy, VectorPoint topLeftText, VectorPoint bottomRightText)
        {
            StyleOverride style = AdaptiveStyle(view);
            RotatedRect imageRect = this.SizingRect;
            RotatedRect targetRect = newSizeMap[view];
            Transform2D newRectToUnit = imageRect.UnitToRect().Inverse();
            Transform2D transform = newRectToUnit * targetRect.UnitToRect();
            // Padding is recomputed only when the original text had a margin on some side;
            // otherwise the style keeps its padding.
            if (topLeftText != VectorPoint.Empty || bottomRightText != VectorPoint.Empty)
            {
                RotatedBox margin = new RotatedBox(targetRect.BoundsBetween(topLeftText, bottomRightText) - offsetMap[view], targetRect.Rotation);
                List<VectorPoint> extractedPoints = new VectorPoint[] { margin.TopLeft(), margin.TopRight(), margin.BottomRight(), margin.BottomLeft() }
                    .Select(point => newRectToUnit.Transform(point))
                    .ToList();
                // The corners are in the current rectangle's unit space, so the smallest X times
                // the width gives the left padding. For example, a minimum X of 0.05 on a 200-wide
                // rectangle gives 10, and negative results are clamped to 0.
                style.PaddingLeft = Math.Max(0d, extractedPoints.Min(point => point.X) * imageRect.Width);
                style.PaddingRight = Math.Max(0d, (1d - extractedPoints.Max(point => point.X)) * imageRect.Width);
                style.PaddingTop = Math.Max(0d, extractedPoints.Min(point => point.Y) * imageRect.Height);
                style.PaddingBottom = Math.Max(0d, (1d - extractedPoints.Max(point => point.Y)) * imageRect.Height);
            }
            this.SetImageStrokerized(style, transform, rotateBy);
        }

        /// <summary>
        /// Makes each adaptive view current in turn, updates it and runs act on it. It then updates
        /// the default view and clears the current view.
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

        private void UpdateNearestPointCurve()
        {
            List<List<PathPoint>> curves = GetVectorCurves(0d);
            RotatedRect rect = SizingRect;
            foreach (string pathData in curves.Select(curve => GetPathData(curve, rect)))
            {
            }
        }

        /// <summary>
        /// Transforms the curve, interpolates it into segments and turns them into a path data
        /// string.
        /// </summary>
        private static string GetPathData(List<PathPoint> curve, object rect)
        {
            IEnumerable<PathSegment> segments = CurveInterpolator.GetInterpolatedList(TransformCurve(curve, rect).ToList(), true);
            return ImportedPath.BuildPathData(segments.Select(ToCurvePoint).ToList());
        }

        /// <summary>
        /// When toLine is true, the style's border width is used, and the style must be a
        /// StrokeStyle or the cast throws. Otherwise a width within 1e-05 of zero becomes 100, and
        /// any other width is kept.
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

        /// <summary>
        /// Checks the state through MatchesStyleState with null as the second argument.
        /// </summary>
        private bool IsStyleState(ObjectPersistanceContext.IxStyleState state)
        {
            return MatchesStyleState(state, null);
        }
    }
}
