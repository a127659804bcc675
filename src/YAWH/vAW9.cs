/*
 * Describes a parameter range of a curve, together with the curve points at its two ends, and uses
 * it for two jobs: finding where two curve ranges cross, and finding which part of a range lies
 * nearest a point. eAWi handles near-flat endpoint boxes directly, and also pairs whose curves
 * both have vAJI set. Otherwise it clips each range to the other's endpoint box and passes the
 * clipped ranges to a CurveIntersector. When both ranges slope the same way, it also searches the
 * remainders left on either side of each crossing. Point queries lazily split a range into five
 * equal child ranges and cache them. They then write scaled squared endpoint distances into those
 * children before comparing them, so the distance fields only mean something right after a
 * parent's query.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace YAWH
{
    /// <summary>
    /// The curve and parameter range never change after construction, but an instance also carries
    /// mutable query state: a cached box, lazily built children, and distance fields that its
    /// parent overwrites.
    /// </summary>
    internal class vAW9
    {
        public readonly CAed.aAet bAWX;
        /// <summary>
        /// Starts as Rect.NaN and is filled by wAWj from the two end points.
        /// </summary>
        private global::Geometry.Rect bounds;
        /// <summary>
        /// Curve points at UAWa and RAWk, evaluated once in the constructor.
        /// </summary>
        internal global::Quaratia.Geometry.Vector2D dAWS, tAWu;
        /// <summary>
        /// Scaled squared distances from the last query point to this range's start and end; they
        /// are written by the parent's UpdateDistances, not by this instance.
        /// </summary>
        internal double JAWK, gAWl;
        internal readonly double UAWa, RAWk;
        /// <summary>
        /// Absolute x and y distances between the end points; the parent uses them to fill
        /// maxPartSpanX and maxPartSpanY.
        /// </summary>
        private readonly double spanX, spanY;
        /// <summary>
        /// Position 0–4 of this range within its parent's parts; wAW0 uses it to reach the
        /// preceding sibling.
        /// </summary>
        private int index;
        /// <summary>
        /// Assigned only when wAWj rebuilds the box; true when the start lies left of the end.
        /// </summary>
        private bool isLeftToRight;
        /// <summary>
        /// Five child ranges, created on first use by Subdivide and then reused.
        /// </summary>
        private vAW9[] parts;
        /// <summary>
        /// Largest spanX and spanY among the children; wAW0 compares the tolerance with these to
        /// decide when to stop descending.
        /// </summary>
        private double maxPartSpanX, maxPartSpanY;

        /// <summary>
        /// Builds an interval from two t coordinates.
        /// </summary>
        internal vAW9(CAed.aAet curve, double start, double end)
        {
            // Callers pass start before end; the spans and IsAscending are both derived from the
            // two evaluated points.
            bAWX = curve; UAWa = start; RAWk = end; dAWS = curve.hFNj(start); tAWu = curve.hFNj(end);
            spanX = Math.Abs(dAWS.X - tAWu.X); spanY = Math.Abs(dAWS.Y - tAWu.Y);
            bounds = global::Geometry.Rect.NaN;
        }

        internal global::Geometry.QuadrantSweep OAWT(global::Quaratia.Geometry.Vector2D point)
        {
            // Calling wAWj first also sets isLeftToRight, which is read below when the cross
            // product is exactly zero.
            global::Geometry.Rect box = wAWj();
            global::Quaratia.Geometry.Vector2D fromStart = dAWS - point, fromEnd = tAWu - point;
            // Outside the endpoint box, the sweep is built from the two end vectors alone, with
            // both flags true.
            if (!box.Contains(point)) return new global::Geometry.QuadrantSweep(fromStart, fromEnd, true, true);
            CAed.aAet curve = bAWX;
            // Unit scaling and a tolerance of 1e-4 pick the child range whose start is nearest the
            // point.
            vAW9 nearest = wAW0(point, 1, 1, 1e-4);
            // The direction is taken at this range's own start UAWa; when either component is
            // within 1e-5 of zero, BFNT at the same parameter is used instead.
            global::Quaratia.Geometry.Vector2D direction = curve.iFNH(UAWa);
            if (global::Utilities.Numerics.NumericExtensions.IsZero(direction.X, 1e-5) || global::Utilities.Numerics.NumericExtensions.IsZero(direction.Y, 1e-5)) direction = curve.BFNT(UAWa);
            // The sign of the cross product between that direction and the vector from the nearest
            // child's start to the point decides the side.
            double cross = direction ^ (point - nearest.dAWS);
            bool side = cross > 0;
            // Exactly on the line, the side falls back to the left-to-right flag XOR whether the
            // point has a smaller Y than the nearest start.
            if (cross == 0) side = isLeftToRight ^ (point.Y < nearest.dAWS.Y);
            return new global::Geometry.QuadrantSweep(fromStart, fromEnd, false, side);
        }

        internal global::Geometry.Rect wAWj()
        {
            // Returns the cache unless PA4f holds for it; the field starts as Rect.NaN, and
            // isLeftToRight is assigned only on this rebuild path.
            if (!bounds.PA4f()) return bounds; bounds = eAZd.PAZt.lAZC(new global::Quaratia.Geometry.Vector2D[] { dAWS, tAWu });
            isLeftToRight = dAWS.X < tAWu.X;
            return bounds;
        }

        private global::Geometry.Rect OffsetBounds(double offset)
        {
            // Built like wAWj but from the points HAef gives at both ends for the offset, and not
            // cached.
            return eAZd.PAZt.lAZC(new global::Quaratia.Geometry.Vector2D[] { bAWX.HAef(UAWa, offset), bAWX.HAef(RAWk, offset) });
        }

        /// <summary>
        /// Finds a paired bounding box intersection or returns an empty collection.
        /// </summary>
        internal static System.Collections.Generic.List<vAW9[]> eAWi(object first, object second, double precision)
        {
            // Both arguments are cast to vAW9, and their endpoint boxes must pass gA5P or no pair
            // is returned.
            global::Geometry.Rect firstBox = ((vAW9)first).wAWj(), secondBox = ((vAW9)second).wAWj();
            if (!firstBox.gA5P(secondBox)) return new System.Collections.Generic.List<vAW9[]>();
            // A width within 1e-5 of zero makes the first range a vertical sliver. The second
            // range is solved at the sliver's x and rejected if the hit lies outside the sliver's
            // y extent; the first range is then solved at the hit's y.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(firstBox.Width, 1e-5))
            {
                double secondT = ParameterAtX(second, firstBox.Left, precision);
                global::Quaratia.Geometry.Vector2D hit = ((vAW9)second).bAWX.hFNj(secondT);
                if (hit.Y > firstBox.Bottom || hit.Y < firstBox.Top) return new System.Collections.Generic.List<vAW9[]>();
                double firstT = ParameterAtY(first, hit.Y, precision);
                System.Collections.Generic.List<vAW9[]> result = new System.Collections.Generic.List<vAW9[]>(); result.Add(PairAt(first, second, precision, firstT, secondT)); return result;
            }
            // For near-zero height the same steps apply with x and y swapped.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(firstBox.Height, 1e-5))
            {
                double secondT = ParameterAtY(second, firstBox.Top, precision);
                global::Quaratia.Geometry.Vector2D hit = ((vAW9)second).bAWX.hFNj(secondT);
                if (hit.X > firstBox.Right || hit.X < firstBox.Left) return new System.Collections.Generic.List<vAW9[]>();
                double firstT = ParameterAtX(first, hit.X, precision);
                System.Collections.Generic.List<vAW9[]> result = new System.Collections.Generic.List<vAW9[]>(); result.Add(PairAt(first, second, precision, firstT, secondT)); return result;
            }
            // The same two tests, now with the second range as the sliver.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(secondBox.Width, 1e-5))
            {
                double firstT = ParameterAtX(first, secondBox.Left, precision);
                global::Quaratia.Geometry.Vector2D hit = ((vAW9)first).bAWX.hFNj(firstT);
                if (hit.Y > secondBox.Bottom || hit.Y < secondBox.Top) return new System.Collections.Generic.List<vAW9[]>();
                double secondT = ParameterAtY(second, hit.Y, precision);
                System.Collections.Generic.List<vAW9[]> result = new System.Collections.Generic.List<vAW9[]>(); result.Add(PairAt(first, second, precision, firstT, secondT)); return result;
            }
            if (global::Utilities.Numerics.NumericExtensions.IsZero(secondBox.Height, 1e-5))
            {
                double firstT = ParameterAtY(first, secondBox.Top, precision);
                global::Quaratia.Geometry.Vector2D hit = ((vAW9)first).bAWX.hFNj(firstT);
                if (hit.X > secondBox.Right || hit.X < secondBox.Left) return new System.Collections.Generic.List<vAW9[]>();
                double secondT = ParameterAtX(second, hit.X, precision);
                System.Collections.Generic.List<vAW9[]> result = new System.Collections.Generic.List<vAW9[]>(); result.Add(PairAt(first, second, precision, firstT, secondT)); return result;
            }
            // When vAJI is set on both curves, the end points are intersected as straight
            // segments, and the first crossing point is mapped back to parameters on each range
            // through its x.
            if (((vAW9)first).bAWX.vAJI && ((vAW9)second).bAWX.vAJI)
            {
                hAJm.XAJd firstLine = new hAJm.XAJd(((vAW9)first).dAWS, ((vAW9)first).tAWu), secondLine = new hAJm.XAJd(((vAW9)second).dAWS, ((vAW9)second).tAWu);
                System.Collections.Generic.List<PathGeometry.Intersections.SegmentIntersection[]> crossings = firstLine.Intersect(secondLine, false, false, false);
                if (eVaz.mVap.yV7Q(crossings))
                {
                    global::Quaratia.Geometry.Vector2D crossing = crossings[0][0].Point; double firstT = ParameterAtX(first, crossing.X, precision), secondT = ParameterAtX(second, crossing.X, precision);
                    System.Collections.Generic.List<vAW9[]> result = new System.Collections.Generic.List<vAW9[]>(); result.Add(PairAt(first, second, precision, firstT, secondT)); return result;
                }
                return new System.Collections.Generic.List<vAW9[]>();
            }
            // Example: a precision of 1e-6 gives a margin of 1e-4, which is added to each box
            // before clipping.
            double margin = precision * 100;
            double firstStart, firstEnd, secondStart, secondEnd;
            // Each range is cut down to the parameters whose x and y fall within the other range's
            // box; if either cut is empty there is nothing to intersect.
            bool firstClipped = ClipToBox(first, secondBox + margin, precision, out firstStart, out firstEnd), secondClipped = ClipToBox(second, firstBox + margin, precision, out secondStart, out secondEnd);
            if (!firstClipped) return new System.Collections.Generic.List<vAW9[]>();
            if (!secondClipped) return new System.Collections.Generic.List<vAW9[]>();
            vAW9 firstPart = new vAW9(((vAW9)first).bAWX, firstStart, firstEnd), secondPart = new vAW9(((vAW9)second).bAWX, secondStart, secondEnd);
            // Ranges that slope in opposite senses get a single solver call; ranges with the same
            // sense go through IntersectAll, which keeps searching the remainders for further
            // crossings.
            if (!firstPart.XAWB(secondPart))
            {
                vAW9[] pair = IntersectCurves(firstPart, secondPart, precision);
                if (!eVaz.mVap.yV7Q(pair)) return new System.Collections.Generic.List<vAW9[]>();
                System.Collections.Generic.List<vAW9[]> result = new System.Collections.Generic.List<vAW9[]>(); result.Add(pair); return result;
            }
            return IntersectAll(firstPart, secondPart, precision);
        }

        internal bool XAWB(vAW9 other)
        {
            // True when both ranges rise together or both fall, judged from their end points only.
            return IsAscending() == other.IsAscending();
        }

        internal bool iAWY(CAed.aAet curve)
        {
            // The same test applied to the curve's SAJr and mAJg points, with mAJg in the role of
            // the start.
            bool ascending = curve.SAJr.X > curve.mAJg.X == curve.SAJr.Y > curve.mAJg.Y;
            return IsAscending() == ascending;
        }

        private bool IsAscending()
        {
            // A coordinate that does not change counts as not rising, so a range from (0,0) to
            // (2,0) gives true == false, which is false.
            return tAWu.X > dAWS.X == tAWu.Y > dAWS.Y;
        }

        private static vAW9[] PairAt(object first, object second, double length, double firstT, double secondT)
        {
            // The crossing is reported as tiny ranges of width length. A parameter within 1e-5 of
            // 1 is moved back so its range ends there instead of starting there; for example, t =
            // 1 with length 1e-6 gives [0.999999, 1].
            if (global::Utilities.Numerics.NumericExtensions.IsOne(firstT, 1e-5)) firstT = firstT - length;
            if (global::Utilities.Numerics.NumericExtensions.IsOne(secondT, 1e-5)) secondT = secondT - length;
            vAW9 firstPart = new vAW9(((vAW9)first).bAWX, firstT, firstT + length);
            vAW9 secondPart = new vAW9(((vAW9)second).bAWX, secondT, secondT + length);
            return new vAW9[] { firstPart, secondPart };
        }

        private static vAW9[] IntersectCurves(object first, object second, double precision)
        {
            global::Geometry.Rect firstBox = ((vAW9)first).wAWj(), secondBox = ((vAW9)second).wAWj();
            // Boxes are checked again because IntersectAll calls this on remainder ranges that
            // were never clipped.
            if (!firstBox.gA5P(secondBox)) return new vAW9[] { };
            global::CurveGeometry.CurveIntersector solver = new global::CurveGeometry.CurveIntersector();
            // The whole curves from FAee are handed to the solver, with the search limited by the
            // two parameter ranges.
            solver.FirstCurve = ((vAW9)first).bAWX.FAee(); solver.SecondCurve = ((vAW9)second).bAWX.FAee();
            solver.FirstRange = new ValueTypes.ValuePair<double, double>(((vAW9)first).UAWa, ((vAW9)first).RAWk); solver.SecondRange = new ValueTypes.ValuePair<double, double>(((vAW9)second).UAWa, ((vAW9)second).RAWk);
            global::Quaratia.Geometry.Vector2D parameters = solver.FindIntersection(precision);
            // FindIntersection gives NaN when the curves do not cross; any other result is a
            // crossing.
            if (!parameters.IsNaN) return PairAt(first, second, precision, parameters.X, parameters.Y);
            return new vAW9[] { };
        }

        private static System.Collections.Generic.List<vAW9[]> IntersectAll(object first, object second, double precision)
        {
            vAW9 firstPart = (vAW9)first, secondPart = (vAW9)second;
            vAW9[] pair = IntersectCurves(firstPart, secondPart, precision);
            if (!eVaz.mVap.yV7Q(pair)) return new System.Collections.Generic.List<vAW9[]>();
            System.Collections.Generic.List<vAW9[]> result = new System.Collections.Generic.List<vAW9[]>(); result.Add(pair);
            vAW9 firstBefore = null, firstAfter = null, secondBefore = null, secondAfter = null;
            // A gap of 0.05 in parameter is left on each side of the found pair so the same
            // crossing is not found again. For a range [0, 1] and a pair [0.4, 0.400001], the
            // remainders are [0, 0.35] and [0.450001, 1].
            double bound = pair[0].UAWa - 0.05;
            if (bound > firstPart.UAWa) firstBefore = new vAW9(firstPart.bAWX, firstPart.UAWa, bound);
            bound = pair[0].RAWk + 0.05;
            if (bound < firstPart.RAWk) firstAfter = new vAW9(firstPart.bAWX, bound, firstPart.RAWk);
            bound = pair[1].UAWa - 0.05;
            if (bound > secondPart.UAWa) secondBefore = new vAW9(secondPart.bAWX, secondPart.UAWa, bound);
            bound = pair[1].RAWk + 0.05;
            if (bound < secondPart.RAWk) secondAfter = new vAW9(secondPart.bAWX, bound, secondPart.RAWk);
            // All four combinations of remainders are searched, so a crossing before the pair on
            // one curve and after it on the other is also found; no remainder is made where 0.05
            // or less is left.
            if (firstBefore != null)
            {
                if (secondBefore != null) result.AddRange(IntersectAll(firstBefore, secondBefore, precision));
                if (secondAfter != null) result.AddRange(IntersectAll(firstBefore, secondAfter, precision));
            }
            if (firstAfter != null)
            {
                if (secondBefore != null) result.AddRange(IntersectAll(firstAfter, secondBefore, precision));
                if (secondAfter != null) result.AddRange(IntersectAll(firstAfter, secondAfter, precision));
            }
            return result;
        }

        private static bool ClipToBox(object source, global::Geometry.Rect box, double precision, out double tStart, out double tEnd)
        {
            // The window defaults are 0 and 1 rather than the range's ends; the range's own limits
            // are applied at the end.
            double lowX = 0, highX = 1, lowY = 0, highY = 1;
            global::Quaratia.Geometry.Vector2D start = ((vAW9)source).dAWS, end = ((vAW9)source).tAWu;
            // Which box edge is crossed first depends on whether x increases from start to end; an
            // end point within 1e-5 of that edge counts as on it, and no solve is made.
            if (start.X < end.X)
            {
                if (start.X < box.Left && !global::Utilities.Numerics.NumericExtensions.IsNear(start.X, box.Left, 1e-5)) lowX = ParameterAtX(source, box.Left, precision);
                if (end.X > box.Right && !global::Utilities.Numerics.NumericExtensions.IsNear(end.X, box.Right, 1e-5)) highX = ParameterAtX(source, box.Right, precision);
            }
            else
            {
                if (start.X > box.Right && !global::Utilities.Numerics.NumericExtensions.IsNear(start.X, box.Right, 1e-5)) lowX = ParameterAtX(source, box.Right, precision);
                if (end.X < box.Left && !global::Utilities.Numerics.NumericExtensions.IsNear(end.X, box.Left, 1e-5)) highX = ParameterAtX(source, box.Left, precision);
            }
            if (start.Y < end.Y)
            {
                if (start.Y < box.Top && !global::Utilities.Numerics.NumericExtensions.IsNear(start.Y, box.Top, 1e-5)) lowY = ParameterAtY(source, box.Top, precision);
                if (end.Y > box.Bottom && !global::Utilities.Numerics.NumericExtensions.IsNear(end.Y, box.Bottom, 1e-5)) highY = ParameterAtY(source, box.Bottom, precision);
            }
            else
            {
                if (start.Y > box.Bottom && !global::Utilities.Numerics.NumericExtensions.IsNear(start.Y, box.Bottom, 1e-5)) lowY = ParameterAtY(source, box.Bottom, precision);
                if (end.Y < box.Top && !global::Utilities.Numerics.NumericExtensions.IsNear(end.Y, box.Top, 1e-5)) highY = ParameterAtY(source, box.Top, precision);
            }
            // The x window and the y window must overlap for any parameter to lie inside the box
            // in both coordinates.
            bool inside = global::Geometry.Rect.RangesIntersect(highX, lowX, highY, lowY);
            if (!inside)
            {
                tStart = double.NaN; tEnd = double.NaN;
                return inside;
            }
            // Example: a range [0.2, 0.8] with x window [0.3, 0.9] and y window [0.1, 0.7] clips
            // to [0.3, 0.7].
            tStart = Math.Max(Math.Max(lowX, lowY), ((vAW9)source).UAWa);
            tEnd = Math.Min(Math.Min(highX, highY), ((vAW9)source).RAWk);
            // A clip that ends before it starts is reported as no overlap, while the out values
            // keep what was computed.
            if (tStart > tEnd) inside = false;
            return inside;
        }

        private static double ParameterAtY(object source, double y, double precision)
        {
            // The search limits passed are this range's UAWa and RAWk.
            return ((vAW9)source).bAWX.qAep(y, precision, ((vAW9)source).UAWa, ((vAW9)source).RAWk);
        }

        private static double ParameterAtX(object source, double x, double precision)
        {
            return ((vAW9)source).bAWX.nAe2(x, precision, ((vAW9)source).UAWa, ((vAW9)source).RAWk);
        }

        private static System.Collections.Generic.IEnumerable<double> LineCrossings(object source, object line, double precision)
        {
            vAW9 interval = (vAW9)source;
            // The solver gets the LineDifference polynomial and this range as its visible range;
            // yVlW runs after the range is set and before the values are read.
            sVle.qVln solver = new sVle.qVln(LineDifference(interval, line), precision);
            solver.SetVisibleRange(interval.UAWa, interval.RAWk); solver.yVlW();
            // The predicate drops values within 1e-5 of either end of the range.
            return eVaz.mVap.CVkx(solver.VisibleValues(), delegate (double x) { return !global::Utilities.Numerics.NumericExtensions.IsNear(x, interval.UAWa, 1e-5) && !global::Utilities.Numerics.NumericExtensions.IsNear(x, interval.RAWk, 1e-5); });
        }

        private static global::Algebra.Polynomial LineDifference(object source, object line)
        {
            iA8Z.nA8X segment = (iA8Z.nA8X)line;
            // Gives the slope and intercept of the line through SAJr and mAJg in y = slope·x +
            // offset form; (0,1) to (2,5) gives slope 2 and offset 1.
            double slope = (segment.mAJg.Y - segment.SAJr.Y) / (segment.mAJg.X - segment.SAJr.X);
            double offset = segment.SAJr.Y - segment.SAJr.X * slope;
            // The result is WA0t − (slope·LA0w + offset).
            return ((vAW9)source).bAWX.WA0t.Minus(((vAW9)source).bAWX.LA0w.Scale(slope).Plus(offset));
        }

        private void Subdivide()
        {
            // Children are built once; later calls reuse them, and only their distance fields
            // change.
            if (parts != null) return;
            parts = new vAW9[5]; maxPartSpanX = 0; maxPartSpanY = 0; double span = RAWk - UAWa, t = UAWa;
            for (int i = 0; i < 5; i++)
            {
                // Each child covers a fifth of the range; for [0, 1] the cuts fall at about 0,
                // 0.2, 0.4, 0.6, 0.8 and 1, each child starting at the same t where the previous
                // one ended.
                double next = t + span / 5;
                parts[i] = new vAW9(bAWX, t, next); parts[i].index = i;
                t = next;
                if (parts[i].spanX > maxPartSpanX) maxPartSpanX = parts[i].spanX;
                if (parts[i].spanY > maxPartSpanY) maxPartSpanY = parts[i].spanY;
            }
        }

        private void UpdateDistances(global::Quaratia.Geometry.Vector2D point, double xMag, double yMag)
        {
            // Because each child starts where the previous child ends, one child's end distance is
            // reused as the next child's start distance, so six distances serve five children.
            double distance = ScaledLengthSquared(parts[0].dAWS - point, xMag, yMag); vAW9[] all = parts;
            for (int i = 0; i < all.Length; i++)
            {
                vAW9 part = all[i]; part.JAWK = distance; global::Quaratia.Geometry.Vector2D toEnd = part.tAWu - point;
                part.gAWl = ScaledLengthSquared(toEnd, xMag, yMag); distance = part.gAWl;
            }
        }

        private double ScaledLengthSquared(global::Quaratia.Geometry.Vector2D vector, double xMag, double yMag)
        {
            // Example: vector (3, 4) with xMag 1 and yMag 2 gives 9 + 64 = 73.
            double x = vector.X * xMag, y = vector.Y * yMag;
            return x * x + y * y;
        }

        internal bool eAWn(global::Quaratia.Geometry.Vector2D point, double xMag, double yMag, double threshold)
        {
            if (parts == null) { Subdivide(); }
            UpdateDistances(point, xMag, yMag);
            // The threshold is squared and multiplied by 4, so a start counts as near when it lies
            // within twice the threshold; a threshold of 0.5 accepts scaled distances below 1.
            double thresholdSquare = threshold * threshold * 4;
            if (eVaz.mVap.AV7e(parts, x => x.JAWK < thresholdSquare)) return true;
            // Otherwise the search continues only into children that Straddles accepts,
            // subdividing them in turn.
            return eVaz.mVap.AV7e(eVaz.mVap.CVkx(parts, x => x.Straddles(point, xMag, yMag)), x => x.eAWn(point, xMag, yMag, threshold));
        }

        private bool Straddles(global::Quaratia.Geometry.Vector2D point, double xMag, double yMag)
        {
            global::Quaratia.Geometry.Vector2D fromStart = dAWS - point, fromEnd = tAWu - point;
            // A negative scaled dot product of the two end vectors means the point sees the ends
            // at an obtuse angle, so it lies inside the circle, in scaled coordinates, whose
            // diameter joins them.
            return fromStart.X * fromEnd.X * xMag * xMag + fromStart.Y * fromEnd.Y * yMag * yMag < 0;
        }

        internal vAW9 wAW0(global::Quaratia.Geometry.Vector2D point, double xMag, double yMag, double tolerance)
        {
            if (parts == null) Subdivide();
            double toleranceSquare = tolerance * tolerance;
            UpdateDistances(point, xMag, yMag);
            // 4e8 is the starting best; if every start distance is at least that, the first child
            // is kept.
            double best = 4e8; vAW9 closest = parts[0];
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].JAWK < best) { closest = parts[i]; best = parts[i].JAWK; }
            }
            global::Quaratia.Geometry.Vector2D extent = new global::Quaratia.Geometry.Vector2D(maxPartSpanX * xMag, maxPartSpanY * yMag);
            // Descent stops once the squared tolerance exceeds the scaled size of the largest
            // child, and the closest child range itself is returned.
            if (toleranceSquare > extent.LengthSquared()) return closest;
            // When the best start is not closer than this range's end (which includes a NaN
            // comparison), the search moves into the last child, which holds that end.
            if (!(closest.JAWK < parts[parts.Length - 1].gAWl)) return parts[parts.Length - 1].wAW0(point, xMag, yMag, tolerance);
            vAW9 inClosest = closest.wAW0(point, xMag, yMag, tolerance);
            if (closest.index == 0) return inClosest;
            // The nearest point may lie just before the closest start, so the preceding child is
            // searched too, and the result with the smaller start distance wins.
            vAW9 inPrevious = parts[closest.index - 1].wAW0(point, xMag, yMag, tolerance);
            return inClosest.JAWK < inPrevious.JAWK ? inClosest : inPrevious;
        }

        internal ValueTypes.ValuePair<double, double> nAWW(global::Quaratia.Geometry.Vector2D a, double b, double c, double d)
        {
            // oAeK receives the four arguments plus this range; the pair holds its out value first
            // and its returned value second.
            double e, f; e = bAWX.oAeK(a, b, c, d, UAWa, RAWk, out f);
            return new ValueTypes.ValuePair<double, double>(f, e);
        }
    }

}
