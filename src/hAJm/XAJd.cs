/*
 * Represents a straight path segment from mAJg to SAJr, where parameter 0 is the start and 1 is
 * the end. It supplies the geometry the path-segment base class asks for: the point and tangent at
 * a parameter, reversal, transformation, offsetting, splitting, bounds and length. The direction
 * (end minus start) is cached in cachedDirection and the bounds in MAJx, and the endpoint setters
 * clear the direction cache. Intersect finds single crossings through the line solver zAJQ, or
 * passes dAJX segments to that type and swaps the result. tFNG finds overlaps of parallel lines by
 * projecting endpoints with ProjectEndpoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using eAZd;
using cAJU = global::PathGeometry.PathSegment;
using iA8Z;
using PathGeometry.Intersections;
using kVK3 = global::Geometry.Matrix;
using oAJZ;
using pA5n = global::Geometry.Rect;
using Utilities.Numerics;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace hAJm
{
    public partial class XAJd : cAJU
    {
        /// <summary>
        /// Lazily computed end minus start. NaN means "not yet computed", so every writer of an
        /// endpoint must reset it to NaN.
        /// </summary>
        private dAPE cachedDirection;

        public XAJd(dAPE start, dAPE end)
        {
            // Starts as NaN so the first call to QAJe computes the direction from the endpoints
            // set below.
            cachedDirection = dAPE.NaN;
            mAJg = start;
            SAJr = end;
            vAJI = true;
        }

        /// <summary>
        /// Returns end minus start, computing it once and reusing it until an endpoint setter
        /// clears the cache.
        /// </summary>
        public dAPE QAJe()
        {
            if (this.cachedDirection.IsNaN)
            {
                this.cachedDirection = this.SAJr - this.mAJg;
            }

            return this.cachedDirection;
        }

        /// <summary>
        /// A line's derivative does not depend on the parameter, so the argument is ignored and the
        /// constant direction is returned.
        /// </summary>
        internal override dAPE iFNH(double a)
        {
            return QAJe();
        }

        internal override dAPE BFNT(double a)
        {
            return iFNH(a);
        }

        /// <summary>
        /// Evaluates start + direction * a one coordinate at a time. For start (1,2), end (5,4) and
        /// a = 0.5, this gives (1 + 4*0.5, 2 + 2*0.5) = (3,3). Values of a outside 0..1 extend past
        /// the endpoints.
        /// </summary>
        internal override dAPE hFNj(double a)
        {
            dAPE direction = QAJe();
            double x = direction.X * a + this.mAJg.X;
            direction = QAJe();
            double y = direction.Y * a + this.mAJg.Y;
            return new dAPE(x, y);
        }

        /// <summary>
        /// Reversed copy: start and end swap, so the parameter t here matches 1 - t on the result.
        /// YAJV and XAJy are carried over.
        /// </summary>
        public override nA8X SFNb()
        {
            return new XAJd(this.SAJr, this.mAJg) { YAJV = this.YAJV, XAJy = this.XAJy };
        }

        /// <summary>
        /// Applies a to each endpoint, which maps the whole line only when a is affine. Only YAJV
        /// is copied to the new segment.
        /// </summary>
        public override nA8X CFNi(Func<dAPE, dAPE> a)
        {
            return new XAJd(a(this.mAJg), a(this.SAJr)) { YAJV = this.YAJV };
        }

        /// <summary>
        /// Shifts both endpoints by the same perpendicular vector of length a. The side is chosen
        /// by b, so the result is parallel to this segment. The returned segment carries none of
        /// YAJV or XAJy.
        /// </summary>
        public override cAJU Offset(double a, bool b)
        {
            dAPE offset = XAJd.xAJh(QAJe(), a, b);
            return new XAJd(this.mAJg + offset, this.SAJr + offset);
        }

        /// <summary>
        /// Scales the perpendicular of a by b / |a|, so its length becomes b when Perpendicular
        /// keeps the length of a. For a zero-length a, b / length is infinite or NaN.
        /// </summary>
        internal static dAPE xAJh(dAPE a, double b, bool c)
        {
            double length = a.Length();
            return a.Perpendicular(c) * (b / length);
        }

        public override PathDataType OFcH()
        {
            return PathDataType.Line;
        }

        /// <summary>
        /// Sets the end point. The direction cache is cleared before the base call so that nothing
        /// reached from there reads the old direction.
        /// </summary>
        internal override void fFNB(dAPE a)
        {
            this.SAJr = a;
            this.cachedDirection = dAPE.NaN;
            base.fFNB(a);
        }

        /// <summary>
        /// Sets the start point and clears the direction cache for the same reason as fFNB.
        /// </summary>
        internal override void PFNY(dAPE a)
        {
            this.mAJg = a;
            this.cachedDirection = dAPE.NaN;
            base.PFNY(a);
        }

        /// <summary>
        /// Finds the parameter of a point assumed to lie on the line, using one coordinate. For
        /// example, start (0,0), end (4,2) and point (2,1) give 2 / 4 = 0.5.
        /// </summary>
        internal override double GetDistance(dAPE a)
        {
            dAPE direction;
            // When the endpoints share X, the X difference would divide by zero, so the Y
            // coordinate is used instead.
            if (!this.mAJg.XEquals(this.SAJr))
            {
                double dx = a.X - this.mAJg.X;
                direction = QAJe();
                return dx / direction.X;
            }

            double dy = a.Y - this.mAJg.Y;
            direction = QAJe();
            return dy / direction.Y;
        }

        /// <summary>
        /// Projects a onto the segment as dot(segment, a - start) / |segment|² and returns the
        /// square root of that fraction. For segment (4,0) and point (1,0), this gives sqrt(4/16) =
        /// 0.5. Points behind the start make the fraction negative, and Math.Sqrt then yields NaN.
        /// </summary>
        internal double sAJo(dAPE a)
        {
            dAPE segment = this.SAJr - this.mAJg;
            dAPE toPoint = a - this.mAJg;
            return Math.Sqrt(segment * toPoint / segment.LengthSquared());
        }

        /// <summary>
        /// Intersects the line a + c*e with the line through b along d. It returns the crossing
        /// point a + c*e, writes e, and writes f as the negated second solved value. When g is
        /// true, the special parallel handling is skipped and the solve always runs.
        /// </summary>
        public static dAPE zAJQ(dAPE a, dAPE b, dAPE c, dAPE d, out double e, out double f, bool g)
        {
            kVK3 matrix = default(kVK3);
            matrix.lVKv(c.X);
            matrix.OVK0(d.X);
            matrix.jVKZ(c.Y);
            matrix.XVKK(d.Y);
            kVK3 inverse = matrix.bVKh();
            bool singular = inverse.JVKE();

            // For parallel or singular directions, it first tests whether b lies within 0.0001 of
            // the stretch from a to a + c. If so, it reports b itself as the meeting point with f
            // = 0.
            if (!g && (singular || c.IsParallel(d, 0.0001)))
            {
                global::Geometry.Lines.Segment line = new global::Geometry.Lines.Segment(a, a + c);
                line.Point = b;
                if (NumericExtensions.IsNear(line.GetDistanceToSegment(), 0d, 0.0001))
                {
                    double parameter;
                    // The parameter of b is measured on whichever axis c actually moves along. A
                    // near-zero c.X would blow up the X ratio, so Y is used instead.
                    if (NumericExtensions.IsZero(c.X, 1e-05))
                    {
                        parameter = (b.Y - a.Y) / c.Y;
                    }
                    else
                    {
                        parameter = (b.X - a.X) / c.X;
                    }

                    e = parameter;
                    f = 0d;
                    return b;
                }

                // Parallel without contact has no crossing, so NaN is written to both parameters
                // and to the point. A near-parallel but invertible pair falls through to the
                // ordinary solve.
                if (singular)
                {
                    e = double.NaN;
                    f = double.NaN;
                    return new dAPE(double.NaN, double.NaN);
                }
            }

            dAPE offset = b - a;
            dAPE parameters = inverse * offset;
            e = parameters.X;
            f = -parameters.Y;
            return a + c * parameters.X;
        }

        /// <summary>
        /// Classifies point a against the infinite line: 0 when within 1e-05 of it, otherwise 1 or
        /// -1 by the sign of the cross value. In C#, ^ binds looser than -, so this computes
        /// direction ^ (a - start).
        /// </summary>
        internal int nAJf(dAPE a)
        {
            int side;
            double cross = QAJe() ^ a - this.mAJg;
            if (NumericExtensions.IsZero(cross, 1e-05))
            {
                side = 0;
            }
            else if (cross > 0d)
            {
                side = 1;
            }
            else
            {
                side = -1;
            }

            return side;
        }

        /// <summary>
        /// Returns pairs of entries whose first element always belongs to this segment. The result
        /// is an empty list when nothing is found, and null for segment types other than lines and
        /// dAJX. When c is true, every range check is skipped, so the crossing of the infinite
        /// lines is reported, NaN parameters included.
        /// </summary>
        public override List<SegmentIntersection[]> Intersect(cAJU a, bool b, bool c, bool d = false)
        {
            var list = new List<SegmentIntersection[]>();
            if (a.OFcH() == PathDataType.Line)
            {
                if (ReferenceEquals(this, a))
                {
                    return list;
                }

                if (!c)
                {
                    // Quick rejection: when both X values of this segment are smaller than both X
                    // values of the other, the spans cannot meet. The next test does the same on
                    // Y.
                    if (this.mAJg.X < a.mAJg.X && this.mAJg.X < a.SAJr.X && this.SAJr.X < a.mAJg.X && this.SAJr.X < a.SAJr.X)
                    {
                        return list;
                    }

                    if (this.mAJg.Y < a.mAJg.Y && this.mAJg.Y < a.SAJr.Y && this.SAJr.Y < a.mAJg.Y && this.SAJr.Y < a.SAJr.Y)
                    {
                        return list;
                    }
                }

                double ownParameter, otherParameter;
                dAPE intersection = zAJQ(this.mAJg, a.mAJg, this.QAJe(), ((XAJd)a).QAJe(), out ownParameter, out otherParameter, d);
                if (!c)
                {
                    // A NaN parameter or a parameter outside 0..1 means the lines cross beyond one
                    // of the segments.
                    if (NumericExtensions.IsNaN(ownParameter) || NumericExtensions.IsNaN(otherParameter) || ownParameter < 0d || ownParameter > 1d || otherParameter < 0d || otherParameter > 1d)
                    {
                        return list;
                    }

                    // This extra span test runs only when the point shares no coordinate with an
                    // endpoint. The expression !(p) ^ (q) is true exactly when both comparisons
                    // agree, that is, when the point's X lies outside the span between the
                    // segment's endpoint Xs.
                    if (!intersection.XEquals(this.mAJg) && !intersection.YEquals(this.mAJg) && !intersection.XEquals(this.SAJr) && !intersection.YEquals(this.SAJr))
                    {
                        if (!(intersection.X < this.mAJg.X) ^ (intersection.X < this.SAJr.X))
                        {
                            return list;
                        }

                        if (!(intersection.Y < this.mAJg.Y) ^ (intersection.Y < this.SAJr.Y))
                        {
                            return list;
                        }
                    }

                    if (!intersection.XEquals(a.mAJg) && !intersection.YEquals(a.mAJg) && !intersection.XEquals(a.SAJr) && !intersection.YEquals(a.SAJr))
                    {
                        if (!(intersection.X < a.mAJg.X) ^ (intersection.X < a.SAJr.X))
                        {
                            return list;
                        }

                        if (!(intersection.Y < a.mAJg.Y) ^ (intersection.Y < a.SAJr.Y))
                        {
                            return list;
                        }
                    }
                }

                list.Add(new[]
                {
                    new SegmentIntersection(this, ownParameter, intersection),
                    new SegmentIntersection(a, otherParameter, intersection)
                });
                return list;
            }

            // Curve-against-line work is delegated to the dAJX type. Its pairs put that curve
            // first, so each pair is swapped to keep this segment first.
            if (a.GetType() == typeof(dAJX))
            {
                if (!c)
                {
                    pA5n bounds = IFNm();
                    if (!bounds.gA5P(a.IFNm()))
                    {
                        return list;
                    }
                }

                List<SegmentIntersection[]> reversed = a.Intersect(this, b, c, false);
                return reversed.Select(pair => new[] { pair[1], pair[0] }).ToList();
            }

            return null;
        }

        /// <summary>
        /// Finds the overlap of two parallel lines within tolerance b and returns four entries
        /// produced by nA8X.WA8K. c is set to whether WA8K's two flags agree. Any non-line
        /// argument, any bounds miss, and any non-parallel pair give an empty array.
        /// </summary>
        internal override SegmentIntersection[] tFNG(nA8X a, double b, ref bool c)
        {
            var hits = new List<SegmentIntersection[]>();
            if (a.OFcH() != PathDataType.Line)
            {
                return new SegmentIntersection[0];
            }

            pA5n bounds = IFNm();
            if (!bounds.gA5P(a.IFNm()))
            {
                return new SegmentIntersection[0];
            }

            XAJd other = (XAJd)a;
            dAPE direction = QAJe();
            if (!direction.IsParallel(other.QAJe(), 0.0001))
            {
                return new SegmentIntersection[0];
            }

            bool startOnOther = false;
            bool endOnOther = false;
            bool otherStartOnThis = false;
            bool otherEndOnThis = false;

            // Each endpoint of this segment is first projected onto the other line. Only when
            // fewer than two of them land on it are the other's endpoints projected back, skipping
            // those already flagged as lying on this segment.
            SegmentIntersection[] hit = ProjectEndpoint(this, other, b, true, true, ref startOnOther, ref otherStartOnThis, ref otherEndOnThis);
            if (hit != null)
            {
                hits.Add(hit);
            }

            hit = ProjectEndpoint(this, other, b, false, true, ref endOnOther, ref otherStartOnThis, ref otherEndOnThis);
            if (hit != null)
            {
                hits.Add(hit);
            }

            if (hits.Count < 2)
            {
                if (!otherStartOnThis)
                {
                    // Passing false for e makes ProjectEndpoint return the target (this segment)
                    // first, so every hit keeps this segment's entry first.
                    hit = ProjectEndpoint(other, this, b, true, false, ref otherStartOnThis, ref startOnOther, ref endOnOther);
                    if (hit != null)
                    {
                        hits.Add(hit);
                    }
                }

                if (!otherEndOnThis)
                {
                    hit = ProjectEndpoint(other, this, b, false, false, ref otherEndOnThis, ref startOnOther, ref endOnOther);
                    if (hit != null)
                    {
                        hits.Add(hit);
                    }
                }
            }

            if (nA8X.rA8u(startOnOther, endOnOther, otherStartOnThis, otherEndOnThis, hits) < 2)
            {
                return new SegmentIntersection[0];
            }

            if (hits.Count < 2)
            {
                return new SegmentIntersection[0];
            }

            nA8X.WA8K(hits, out SegmentIntersection first, out SegmentIntersection second, out SegmentIntersection third, out SegmentIntersection fourth, out bool firstFlag, out bool secondFlag);
            c = firstFlag == secondFlag;
            return new[]
            {
                first, second, third, fourth
            };
        }

        /// <summary>
        /// Projects the start (d true) or end of segment a onto segment b. It returns null when the
        /// distance is not below c, which includes a NaN distance. f is set as soon as the distance
        /// test passes, even if a range check then returns null.
        /// </summary>
        private static SegmentIntersection[] ProjectEndpoint(object a, object b, double c, bool d, bool e, ref bool f, ref bool g, ref bool i)
        {
            nA8X segment = (nA8X)a;
            nA8X target = (nA8X)b;

            dAPE point;
            double ownParameter;
            if (d)
            {
                point = segment.mAJg;
                ownParameter = 0d;
            }
            else
            {
                point = segment.SAJr;
                ownParameter = 1d;
            }

            global::Geometry.Lines.Segment projection = new global::Geometry.Lines.Segment(target.mAJg, target.SAJr);
            projection.Point = point;
            if (!(projection.GetDistanceToSegment() < c))
            {
                return null;
            }

            f = true;
            dAPE projected = projection.GetProjection();
            double targetParameter = ((cAJU)b).GetDistance(projected);

            // With e false, the entries are returned as target then segment, with no range check
            // and no snapping.
            if (!e)
            {
                return new[]
                {
                    new SegmentIntersection(target, targetParameter, projected), new SegmentIntersection(segment, ownParameter, point)
                };
            }

            if (targetParameter < 0d)
            {
                return null;
            }

            if (targetParameter > 1d)
            {
                return null;
            }

            // A parameter within 0.01 of an end, or a point close to that endpoint by PAZt.cAZP,
            // is snapped onto the exact endpoint and flagged through g or i. If both snaps apply,
            // the end snap wins because it runs last.
            if (targetParameter < 0.01 || PAZt.cAZP(point, target.mAJg, c))
            {
                g = true;
                targetParameter = 0d;
                projected = target.mAJg;
            }

            if (targetParameter > 0.99 || PAZt.cAZP(point, target.SAJr, c))
            {
                i = true;
                targetParameter = 1d;
                projected = target.SAJr;
            }

            return new[]
            {
                new SegmentIntersection(segment, ownParameter, point), new SegmentIntersection(target, targetParameter, projected)
            };
        }

        /// <summary>
        /// Builds an outline around the segment: the offset copies at distance a on each side, then
        /// a line joining their ends and a line joining their starts.
        /// </summary>
        internal override cAJU[] Subdivide(double a)
        {
            cAJU left = this.Offset(a, true);
            cAJU right = this.Offset(a, false);
            return new cAJU[]
            {
                left, right, new XAJd(left.SAJr, right.SAJr), new XAJd(left.mAJg, right.mAJg)
            };
        }

        internal override double Length()
        {
            dAPE direction = this.QAJe();
            return direction.Length();
        }

        /// <summary>
        /// Splits at a into start-to-a and a-to-end, each copying the five marker properties.
        /// Nothing checks that a lies on the segment.
        /// </summary>
        internal IEnumerable<cAJU> nAJn(dAPE a)
        {
            return new List<XAJd>()
            {
                new XAJd(this.mAJg, a)
                {
                    YAJV = this.YAJV,
                    XAJy = this.XAJy,
                    SegmentIndex = this.SegmentIndex,
                    Marked = this.Marked,
                    dAJ1 = this.dAJ1
                },
                new XAJd(a, this.SAJr)
                {
                    YAJV = this.YAJV,
                    XAJy = this.XAJy,
                    SegmentIndex = this.SegmentIndex,
                    Marked = this.Marked,
                    dAJ1 = this.dAJ1
                }
            };
        }

        /// <summary>
        /// The sweep is built from both endpoints translated so that a becomes the origin.
        /// </summary>
        internal override global::Geometry.QuadrantSweep RFNw(dAPE a)
        {
            return new global::Geometry.QuadrantSweep(this.mAJg - a, this.SAJr - a, true, true);
        }

        public override AAfl.ShapePath.PathSegment cFNd()
        {
            return new AAfl.ShapePath.LineSegment(this.mAJg, this.SAJr);
        }

        /// <summary>
        /// The bounds are cached in MAJx and rebuilt from the two endpoints only while PA4f()
        /// reports it as unset.
        /// </summary>
        public override pA5n IFNm()
        {
            if (this.MAJx.PA4f())
            {
                dAPE[] points = new dAPE[]
                {
                    this.mAJg, this.SAJr
                };
                this.MAJx = PAZt.lAZC(points);
            }

            return this.MAJx;
        }
    }
}
