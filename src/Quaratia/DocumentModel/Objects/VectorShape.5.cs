/*
 * Answers shape-kind questions and builds outline geometry for a VectorShape. The predicates
 * decide whether the shape counts as open or line-like from its Shape value and, for custom vector
 * shapes, from the point paths returned by MultipleControlPoints(0). Two internal methods rewrite
 * the ROTATION value of each item yielded by RFO.SF0.J0xZ. WorldBezierCurves turns the paths into
 * cyclically linked edge loops in absolute coordinates, or into a two-edge line when the shape is
 * thinner than its stroke. While it runs, it keeps its working rectangle in
 * _CachedInternalSizingRect and sets that field back to null before each of its three returns.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace Quaratia.DocumentModel.Objects
{
    public partial class VectorShape : TextRectObject
    {
        public bool DypJ()
        {
            // A rectangle qualifies only when its border is not drawn on every side, a custom
            // vector shape defers to its paths, and any other kind qualifies only as a horizontal
            // or vertical line.
            var sg = Shape;
            if (sg == Shape.Rectangle)
                return BorderVisibility != Position.All;
            if (sg == Shape.Vector)
                return CustomHasOpenCurves();
            // Of the open shapes only the two lines are values of this Shape enum (Line, Arrow, Arc,
            // Brace, the connector, polyline, curve and sketch shapes are not).
            return sg is Shape.HorizontalLine or Shape.VerticalLine;
        }

        public bool CustomHasOpenCurves()
        {
            var paths = MultipleControlPoints(0);
            // A shape with no path list reports false instead of failing.
            if (paths == null)
                return false;
            // Each path is tested with iypM, so one open path is enough to make the result true.
            return eVaz.mVap.AV7e(paths, iypM);
        }

        /// <summary>The number of curves (point loops) the shape is drawn from.</summary>
        public int OuterCurveCount()
        {
            // There is no null guard here, unlike CustomHasOpenCurves, so callers need
            // MultipleControlPoints(0) to return a list.
            return MultipleControlPoints(0).Count;
        }

        /// <summary>A path is open when one of its points has no segment after it.</summary>
        private static bool iypM(List<CxA6.lxAZ> path)
        {
            return eVaz.mVap.AV7e(path, point => !point.HigherSegmentExists);
        }

        /// <summary>
        /// True when every path is one straight segment (lxAZ.MmDr): such a shape can turn into a
        /// line and takes no part in boolean operations.
        /// </summary>
        public bool AllAreSingleFlat()
        {
            return eVaz.mVap.All(MultipleControlPoints(0), path => CxA6.lxAZ.MmDr(path));
        }

        public bool bypp()
        {
            // Like DypJ, except that a rectangle never qualifies here and Actor does.
            var sg = Shape;
            if (sg == Shape.Vector)
                return CustomHasOpenCurves();
            return sg is Shape.HorizontalLine or Shape.VerticalLine or Shape.Actor;
        }

        /// <summary>
        /// The plain text shape (the label kind sits on Paragraph in this tree's Shape enum).
        /// </summary>
        public bool IsLabel()
        {
            return Shape == Shape.Paragraph;
        }

        public SxqS.SxqM LineRectangle()
        {
            // Uses only the first two points of the first path, so at least one path with two or
            // more points is required; both points are mapped from SizingRect-relative values to
            // absolute ones.
            var path  = eVaz.mVap.First(MultipleControlPoints(0));
            var start = ToAbsolute(path[0].Mm7B, SizingRect);
            var end   = ToAbsolute(path[1].Mm7B, SizingRect);
            return LineRectangle(start, end);
        }

        public SxqS.SxqM LineRectangle(global::Geometry.Vector2D start, global::Geometry.Vector2D end)
        {
            // Half the border width, but never below 1: BorderWidth 6 gives 3, while BorderWidth 1
            // gives 0.5 and is raised to 1.
            double radius = Math.Max(1.0, BorderWidth * 0.5);
            return SxqS.SxqM.wWyY((start + end) * 0.5, start, radius);
        }

        internal void Uyzg()
        {
            foreach (Jm8.Pma item in RFO.SF0.J0xZ(this))
            {
                // Mirrors the angle of overridden items only: 30 becomes 330, and 0 becomes 360,
                // which PositiveModulo wraps back to 0.
                if (AdaptiveStyle(item)[Quaratia.Constants.PName.ROTATION]?.EffectiveOverride == true)
                    N0Mu(Quaratia.Constants.PName.ROTATION, global::Utilities.Numerics.NumericExtensions.PositiveModulo(360.0 - ((yxda.Cxdq<double>)q0Ma(item)[Quaratia.Constants.PName.ROTATION]).Value, 360), item);
            }
        }

        internal void xyzN(double angle)
        {
            foreach (Jm8.Pma item in RFO.SF0.J0xZ(this))
            {
                // Unlike Uyzg, the default item is also rotated even without an override; angle 90
                // on 300 gives 390, wrapped to 30.
                if (AdaptiveStyle(item)[Quaratia.Constants.PName.ROTATION]?.EffectiveOverride == true || item.Default)
                    N0Mu(Quaratia.Constants.PName.ROTATION, global::Utilities.Numerics.NumericExtensions.PositiveModulo(angle + ((yxda.Cxdq<double>)q0Ma(item)[Quaratia.Constants.PName.ROTATION]).Value, 360), item);
            }
        }

        public List<List<LxAn.xxAf>> WorldBezierCurves(double borderWidth, bool normalized = false, bool keepRotation = false)
        {
            var polyLines = new List<List<LxAn.xxAf>>();

            // The caller's extra width and the shape's own width add up, and an odd total such as
            // 1 + 2 = 3 gives a 0.5 offset, while 2 + 2 = 4 gives none; the offset is applied only
            // when snapping open paths.
            double totalWidth  = borderWidth + BorderWidth;
            double pixelOffset = global::Utilities.Numerics.NumericExtensions.IsOdd(totalWidth) ? 0.5 : 0.0;
            // The bounds stay NaN unless M0TD() returns a value; they are read only where contain
            // is true.
            bool contain = M0TD() != null;
            double leftest  = double.NaN,
                   rightest = double.NaN,
                   upest    = double.NaN,
                   downest  = double.NaN;

            if (contain)
            {
                _CachedInternalSizingRect = Hypm(borderWidth);
                if (normalized)
                    _CachedInternalSizingRect = _CachedInternalSizingRect.RCh7().eChA();
                if (keepRotation)
                    _CachedInternalSizingRect = _CachedInternalSizingRect.RCh7();

                var corners = new List<global::Geometry.Vector2D>();

                corners.Add(_CachedInternalSizingRect.wChI());
                corners.Add(_CachedInternalSizingRect.LChf());
                corners.Add(_CachedInternalSizingRect.dCh9());
                corners.Add(_CachedInternalSizingRect.QChL());

                // Minimum and maximum over the four corners give the axis-aligned extent of a
                // possibly rotated rectangle.
                leftest  = eVaz.mVap.NVCk(corners, n => n.X);
                rightest = eVaz.mVap.IVC2(corners, n => n.X);
                upest    = eVaz.mVap.NVCk(corners, n => n.Y);
                downest  = eVaz.mVap.IVC2(corners, n => n.Y);

                if (_CachedInternalSizingRect.UCh0())
                {
                    // When UCh0 holds, each bound moves inward by the full stroke width, which
                    // narrows the band where edges may snap.
                    leftest += totalWidth;
                    rightest -= totalWidth;
                    upest += totalWidth;
                    downest -= totalWidth;
                }
            }
            else
            {
                _CachedInternalSizingRect = normalized ? SizingRect.RCh7().eChA() : SizingRect;
            }

            var halfBorder = 0.0;
            // An open path lowers the collapse threshold by half the stroke: with totalWidth 4, a
            // closed shape collapses at height 4 or less, but an open one only at 2 or less.
            if (vectorPoints != null && eVaz.mVap.AV7e(vectorPoints, iypM))
            {
                halfBorder = totalWidth * 0.5;
            }

            // Once the height fits inside the stroke, the outline degenerates to a back-and-forth
            // line pair; the second edge has LmUt cleared so it is not treated as a real side.
            if (IsHorizontalLine || _CachedInternalSizingRect.Height <= totalWidth - halfBorder)
            {
                // The line runs across the middle of the rectangle, from its left edge to its
                // right edge, and the second edge retraces it backwards.
                var ends = eVaz.mVap.lVD1(eVaz.mVap.Select(new[] { new global::Geometry.Vector2D(0.0, 0.5), new global::Geometry.Vector2D(1.0, 0.5) }, MapPointToCachedSizingRect));
                var lineEdges = new List<LxAn.xxAf>
                {
                    new LxAn.xxAf(ends[0], ends[1], 0),
                    new LxAn.xxAf(ends[1], ends[0], 1) { LmUt = false }
                };
                _CachedInternalSizingRect = null;
                return eVaz.mVap.yVDZ(lineEdges);
            }

            if (IsVerticalLine || _CachedInternalSizingRect.Width <= totalWidth - halfBorder)
            {
                // The same collapse for narrow shapes, running from top to bottom through the
                // horizontal middle.
                var ends = eVaz.mVap.lVD1(eVaz.mVap.Select(new[] { new global::Geometry.Vector2D(0.5, 0.0), new global::Geometry.Vector2D(0.5, 1.0) }, MapPointToCachedSizingRectAlternate));
                var lineEdges = new List<LxAn.xxAf>
                {
                    new LxAn.xxAf(ends[0], ends[1], 0),
                    new LxAn.xxAf(ends[1], ends[0], 1) { LmUt = false }
                };
                _CachedInternalSizingRect = null;
                return eVaz.mVap.yVDZ(lineEdges);
            }

            // Snapping is done only when the rectangle sits at 0, 90, 180 or 270 degrees.
            var flipH = global::Utilities.Numerics.NumericExtensions.Is0Degrees(_CachedInternalSizingRect.Rotation) ||
                        global::Utilities.Numerics.NumericExtensions.Is180Degrees(_CachedInternalSizingRect.Rotation);
            var flipV = global::Utilities.Numerics.NumericExtensions.Is90Degrees(_CachedInternalSizingRect.Rotation) ||
                        global::Utilities.Numerics.NumericExtensions.Is270Degrees(_CachedInternalSizingRect.Rotation);

            double tol,
                   tol2;
            // Tolerances are a fiftieth of the rectangle's sides, swapped at 90 or 270 degrees; a
            // width of 200 at 0 degrees lets x snap within 4.
            if (flipV)
            {
                tol = _CachedInternalSizingRect.Height / 50;
                tol2 = _CachedInternalSizingRect.Width / 50;
            }
            else
            {
                tol2 = _CachedInternalSizingRect.Height / 50;
                tol = _CachedInternalSizingRect.Width / 50;
            }

            foreach (var path in MultipleControlPoints(0))
            {
                var edges = new List<LxAn.xxAf>();
                // Points with no location (NaN) are left out of the outline.
                var segments = eVaz.mVap.lVD1(eVaz.mVap.CVkx(path, segment => !segment.vm7v()));
                // Snapping edits only the absolute copy in scaled, while segments keeps the
                // original flags that are checked below.
                CxA6.lxAZ[] scaled = eVaz.mVap.eVCO(TransformSegmentsToSizing(segments, _CachedInternalSizingRect));
                double centerX = _CachedInternalSizingRect.Center.X, centerY = _CachedInternalSizingRect.Center.Y;
                // Starting at the last index makes the first pair the closing edge from the last
                // point to the first.
                int previous = segments.Count - 1;
                if (flipH || flipV)
                {
                    bool isOpen = G2e.a2K.wvRH(BoxModel) || iypM(path);
                    // The offset goes only to open outlines, which are open by BoxModel or by a
                    // point with no following segment.
                    double offset = isOpen ? pixelOffset : 0.0;
                    for (int index = 0; index < segments.Count; index = index + 1)
                    {
                        var segment = segments[previous];
                        if (segment.HigherSegmentExists && scaled[previous].Gm7u.IsNaN() && scaled[index].ym7J.IsNaN())
                        {
                            double x1 = scaled[index].Mm7B.X, x0 = scaled[previous].Mm7B.X;
                            double y1 = scaled[index].Mm7B.Y, y0 = scaled[previous].Mm7B.Y;
                            bool changed = false;
                            // A near-vertical edge, with x within 0.1 and y apart by more than 10,
                            // gets a common x; on a contained shape it must lie strictly inside
                            // the horizontal bounds unless the path is open.
                            if (global::Utilities.Numerics.NumericExtensions.IsNear(x0, x1, 0.1) && !global::Utilities.Numerics.NumericExtensions.IsNear(y0, y1, 10.0))
                                if (!contain || isOpen || (x0 > leftest && x0 < rightest))
                                {
                                    var snappedX = rxAc.PathData.SnapRadius(x1, centerX, 0.0, G2e.a2K.TvRF(BoxModel)) + offset;
                                    // The snapped value is used only if it lies within tol of the
                                    // current x, so distant edges keep their place.
                                    if (global::Utilities.Numerics.NumericExtensions.IsNear(x1, snappedX, tol))
                                    {
                                        double value = snappedX;
                                        x0 = value;
                                        x1 = value;
                                        changed = true;
                                    }
                                }

                            // The same rule for a near-horizontal edge, using the vertical bounds
                            // and tol2.
                            if (global::Utilities.Numerics.NumericExtensions.IsNear(y0, y1, 0.1) && !global::Utilities.Numerics.NumericExtensions.IsNear(x0, x1, 10.0))
                                if (!contain || isOpen || (y0 > upest && y0 < downest))
                                {
                                    var snappedY = rxAc.PathData.SnapRadius(y1, centerY, 0.0, G2e.a2K.TvRF(BoxModel)) + offset;
                                    if (global::Utilities.Numerics.NumericExtensions.IsNear(y1, snappedY, tol2))
                                    {
                                        double value = snappedY;
                                        y0 = value;
                                        y1 = value;
                                        changed = true;
                                    }
                                }

                            // Both ends of the edge are written back together, so they stay on the
                            // same snapped line.
                            if (changed)
                            {
                                var updated = scaled[index];
                                updated.Mm7B = new global::Geometry.Vector2D(x1, y1);
                                scaled[index] = updated;

                                updated = scaled[previous];
                                updated.Mm7B = new global::Geometry.Vector2D(x0, y0);
                                scaled[previous] = updated;
                            }
                        }

                        previous = index;
                    }
                }

                previous = segments.Count - 1;
                // Emits one edge per point, from the previous point to the current one, so n
                // points give n edges that close the loop.
                for (int index = 0; index < segments.Count; index = index + 1)
                {
                    var edge = new LxAn.xxAf(scaled[previous], scaled[index], -1);
                    var segment = segments[previous];
                    // Edges without a following higher segment are kept for linking but marked
                    // with LmUt cleared.
                    if (!segment.HigherSegmentExists)
                        edge.LmUt = false;

                    edges.Add(edge);
                    previous = index;
                }

                if (eVaz.mVap.yV7Q(edges))
                {
                    var last = eVaz.mVap.Last(edges);
                    // Linking starts from the last edge, so with e0, e1 and e2 the calls are e2 to
                    // e0, e0 to e1 and e1 to e2, which forms a cycle.
                    foreach (LxAn.xxAf edge in edges)
                    {
                        last.Link(edge);
                        last = edge;
                    }

                    polyLines.Add(edges);
                }
            }

            _CachedInternalSizingRect = null;
            qxug.jxuU.OWqF(polyLines);
            return polyLines;
        }

        private CxA6.lxAZ TransformSegment(CxA6.lxAZ segment)
        {
            // Maps every point of the segment against the shape's own SizingRect.
            return segment.PmDp(p => ToAbsolute(p, SizingRect));
        }

        private static CxA6.lxAZ TransformSegmentToSizing(CxA6.lxAZ segment, object sizing)
        {
            // The sizing argument must be an nxqb.IPointQuad, or the cast throws
            // InvalidCastException; WorldBezierCurves passes _CachedInternalSizingRect here.
            var sizingToUse = (nxqb.IPointQuad)sizing;
            return segment.PmDp(pt => ToAbsolute(pt, sizingToUse));
        }

        private static IEnumerable<CxA6.lxAZ> TransformSegmentsToSizing(IEnumerable<CxA6.lxAZ> segments, object sizing)
        {
            var sizingToUse = (nxqb.IPointQuad)sizing;
            return eVaz.mVap.Select(segments, segment => TransformSegmentToSizing(segment, sizingToUse));
        }
    }
}
