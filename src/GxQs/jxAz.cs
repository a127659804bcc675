/*
 * Represents a parameter stretch of a curve and uses it to decide which side of the curve a point
 * lies on, to find where two curve stretches cross, and to test or locate the curve near a point.
 * Point queries go through nmUL and amUA. These split a stretch into five child stretches on first
 * use, store scaled squared distances from the query point on those children, and descend only
 * into promising ones. Crossing search in cmUV first handles boxes that are flat or upright, and
 * pairs of straight curves, directly. Otherwise it trims both stretches to each other's widened
 * boxes and hands them to FindCrossing, or to the recursive FindCrossings when both run the same
 * direction. Bounds and ascendingX are filled on the first tmUH call, so ymU9 calls tmUH before it
 * reads ascendingX.
 */
namespace GxQs
{
    using exQj;
    using Gxa9;
    using gxqi;
    using LxAn;
    using oP8;
    using System;
    using System.Collections.Generic;
    using vxqL = global::Geometry.Vector2D;
    using Wgh;
    using Shared.Numerics;

    internal partial class jxAz
    {
        /// <summary>
        /// The curve that every parameter of this stretch refers to; child and clipped stretches
        /// share it.
        /// </summary>
        public readonly xxAf CmYw;
        private Qxqy cachedBounds;
        /// <summary>
        /// Curve points at AmY0 and EmYv; bounds, direction tests and distance work use only these
        /// two points, not the points between them.
        /// </summary>
        internal vxqL NmYh, qmYM;
        /// <summary>
        /// Scaled squared distances from the latest query point to NmYh and qmYM, written by the
        /// parent's UpdateDistances and overwritten by each later query.
        /// </summary>
        internal double pmYy, HmYT;
        internal readonly double AmY0, EmYv;
        /// <summary>
        /// Absolute X and Y extent between the two end points, read by the parent to find its
        /// largest child extent.
        /// </summary>
        private readonly double spanX, spanY;
        /// <summary>
        /// Position among the parent's five children, so nmUL can reach the previous sibling.
        /// </summary>
        int childIndex;
        /// <summary>
        /// True when the start point lies left of the end point; set together with the bounds in
        /// tmUH.
        /// </summary>
        bool ascendingX;
        /// <summary>
        /// The five children, created once by Subdivide and reused by every later query.
        /// </summary>
        jxAz[] children;
        /// <summary>
        /// Largest spanX and spanY among the children, which tell nmUL when subdivision is fine
        /// enough.
        /// </summary>
        double maxSpanX, maxSpanY;

        /// <summary>
        /// The stretch of the curve between parameters start and end; the bounds are left unset
        /// (NaN) until tmUH first asks for them.
        /// </summary>
        internal jxAz(xxAf curve, double start, double end)
        {
            CmYw = curve;
            AmY0 = start;
            EmYv = end;
            NmYh = curve.XCxR(start);
            qmYM = curve.XCxR(end);
            spanX = Math.Abs(qmYM.X - NmYh.X);
            spanY = Math.Abs(qmYM.Y - NmYh.Y);
            cachedBounds = Qxqy.BWy2;
        }

        internal TxaE ymU9(vxqL point)
        {
            var bounds = tmUH();
            var toStart = NmYh - point;
            var toEnd = qmYM - point;
            if (!bounds.Contains(point))
                return new TxaE(toStart, toEnd, true, true);

            var curve = CmYw;
            // Finds the nearest child stretch with unscaled axes and a tolerance of 0.0001; the
            // side test measures from that child's start point.
            var nearest = nmUL(point, 1, 1, 0.0001);
            var tangent = curve.xCxM(AmY0);
            // If the value from xCxM at the stretch start has an X or Y component within 1e-05 of
            // zero, the value from wCx2 replaces it.
            if (NumberExtensions.IsZero(tangent.X, 1e-05) || NumberExtensions.IsZero(tangent.Y, 1e-05))
                tangent = curve.wCx2(AmY0);

            // Precedence makes this tangent ^ (point - nearest.NmYh); the sign of the result picks
            // the side.
            double cross = tangent ^ point - nearest.NmYh;
            var side = cross > 0;
            if (cross == 0)
                side = ascendingX ^ point.Y < nearest.NmYh.Y;

            return new TxaE(toStart, toEnd, false, side);
        }

        internal Qxqy tmUH()
        {
            // jWyl tests whether the bounds still hold the unset value, so the box and ascendingX
            // are computed once per stretch.
            if (cachedBounds.jWyl())
            {
                ascendingX = NmYh.X < qmYM.X;
                cachedBounds = dxQC.Nm6A(new vxqL[] { NmYh, qmYM });
            }

            return cachedBounds;
        }

        private Qxqy GetOffsetBounds(double offset)
        {
            return dxQC.Nm6A(new vxqL[] { CmYw.FmSL(AmY0, offset), CmYw.FmSL(EmYv, offset) });
        }

        internal static List<jxAz[]> cmUV(object first, object second, double step)
        {
            var _a = first as jxAz;
            var _b = second as jxAz;
            var r1 = _a.tmUH(); var r2 = _b.tmUH();
            // Stretches whose boxes do not meet cannot cross, so an empty list ends the search.
            if (!r1.RWMn(r2)) return new List<jxAz[]>();

            // A width within 1e-5 fixes the crossing X at r1.Left. The second stretch is solved at
            // that X, its point is checked against the first box's Top..Bottom, and the first
            // stretch is then solved at that point's Y.
            if (NumberExtensions.IsZero(r1.Width, 1e-5))
            {
                var r0 = ParameterAtX(second, r1.Left, step);
                var _p = _b.CmYw.XCxR(r0);
                if (_p.Y > r1.Bottom || _p.Y < r1.Top)
                    return new List<jxAz[]>();
                var _r = ParameterAtY(first, _p.Y, step);

                return new List<jxAz[]> { MakePair(first, second, step, _r, r0) };

            }
            else if (NumberExtensions.IsZero(r1.Height, 1e-5))
            {
                var r0 = ParameterAtY(second, r1.Top, step);
                var _p = _b.CmYw.XCxR(r0);
                if (_p.X > r1.Right || _p.X < r1.Left)
                    return new List<jxAz[]>();

                var _r = ParameterAtX(first, _p.X, step);

                return new List<jxAz[]> { MakePair(first, second, step, _r, r0) };
            }
            else if (NumberExtensions.IsZero(r2.Width, 1e-5))
            {
                var r0 = ParameterAtX(first, r2.Left, step);
                var _p = _a.CmYw.XCxR(r0);
                if (_p.Y > r2.Bottom || _p.Y < r2.Top)
                    return new List<jxAz[]>();
                var _r = ParameterAtY(second, _p.Y, step);
                return new List<jxAz[]> { MakePair(first, second, step, r0, _r) };
            }
            else if (NumberExtensions.IsZero(r2.Height, 1e-5))
            {
                var r0 = ParameterAtY(first, r2.Top, step);
                var _p = _a.CmYw.XCxR(r0);
                if (_p.X > r2.Right || _p.X < r2.Left)
                    return new List<jxAz[]>();
                var _r = ParameterAtX(second, _p.X, step);

                return new List<jxAz[]> { MakePair(first, second, step, r0, _r) };
            }
            // When both curves carry kWTn, each stretch is replaced by the line through its end
            // points, and the first hit's X is turned back into a parameter on each curve.
            if (_a.CmYw.kWTn && _b.CmYw.kWTn)
            {
                var _l1 = new NxqP.txql(_a.NmYh, _a.qmYM); var _l2 = new NxqP.txql(_b.NmYh, _b.qmYM);
                var hits = _l1.zChR(_l2, false, false, false);
                if (zgc.PTqx(hits))
                {
                    var r0 = hits[0][0].cW0v;
                    var _r1 = ParameterAtX(first, r0.X, step);
                    var _r2 = ParameterAtX(second, r0.X, step);
                    return new List<jxAz[]> { MakePair(first, second, step, _r1, _r2) };
                }
                else
                    return new List<jxAz[]>();
            }

            // Each box is widened by a hundred steps, and each stretch is trimmed to the other's
            // widened box; failure on either side means no crossing.
            var offset = step * 100;
            var r4 = r1 + offset;
            var r5 = r2 + offset;
            var flag0 = ClipToRect(first, r5, step, out var _p0, out var _p1);
            var flag1 = ClipToRect(second, r4, step, out var _p2, out var _p3);
            if (!flag0) return new List<jxAz[]>();
            if (!flag1) return new List<jxAz[]>();
            var _i = new jxAz(_a.CmYw, _p0, _p1);
            var _j = new jxAz(_b.CmYw, _p2, _p3);
            // Stretches running in opposite directions get a single FindCrossing call;
            // same-direction ones go to FindCrossings, which can return several pairs.
            if (!_i.XmU2(_j))
            {
                var _all = FindCrossing(_i, _j, step);
                if (!zgc.PTqx(_all)) return new List<jxAz[]>();
                return new List<jxAz[]> { _all };
            }
            return FindCrossings(_i, _j, step);
        }

        internal bool XmU2(jxAz other)
        {
            return IsRising() == other.IsRising();
        }

        internal bool lmUf(xxAf a)
        {
            var pos = a.VWT5.X > a.kWTe.X == a.VWT5.Y > a.kWTe.Y;
            return IsRising() == pos;
        }

        private bool IsRising()
        {
            // Rising means X and Y both grow or both shrink from start to end; a tie counts as not
            // growing. For example, start (0,0) and end (2,0) give true == false, so false.
            return qmYM.X > NmYh.X == qmYM.Y > NmYh.Y;
        }

        private static jxAz[] MakePair(object a, object b, double c, double d0, double d1)
        {
            // Each result is a stretch of length c starting at the found parameter. A parameter
            // within 1e-05 of one is moved back by c, so 1.0 with c = 0.001 gives 0.999..1.0
            // instead of reaching 1.001.
            if (NumberExtensions.IsOne(d0, 1e-05))
                d0 = d0 - c;
            if (NumberExtensions.IsOne(d1, 1e-05))
                d1 = d1 - c;

            var _i = new jxAz((a as jxAz).CmYw, d0, d0 + c);
            var _j = new jxAz((b as jxAz).CmYw, d1, d1 + c);
            return new jxAz[] { _i, _j };
        }

        private static jxAz[] FindCrossing(object a, object b, double c)
        {
            var _all = (a as jxAz).tmUH();
            if (_all.RWMn((b as jxAz).tmUH()) == false)
            {
                return new jxAz[] { };
            }
            var _trg = new AxAO.hxA0
            {
                DmS2 = (a as jxAz).CmYw.nmnt(),
                gmSf = (b as jxAz).CmYw.nmnt(),
                hmS6 = new ValueTypes.ValuePair<double, double>((a as jxAz).AmY0, (a as jxAz).EmYv),
                FmSr = new ValueTypes.ValuePair<double, double>((b as jxAz).AmY0, (b as jxAz).EmYv)
            };
            // SmS9 works on the two curves from nmnt and both parameter ranges with step c; NaN
            // means no crossing, otherwise X is the parameter on a and Y the one on b.
            var pos = _trg.SmS9(c);
            if (pos.IsNaN())
            {
                return new jxAz[] { };
            }

            return MakePair(a, b, c, pos.X, pos.Y);
        }

        private static List<jxAz[]> FindCrossings(object a, object b, double c)
        {
            var l1 = a as jxAz; var l2 = b as jxAz;
            var all = FindCrossing(l1, l2, c);
            // After one crossing is found, a 0.05 parameter margin is cut around each found
            // stretch. This leaves up to two pieces per curve, and every pairing of pieces across
            // the curves is searched again.
            if (!zgc.PTqx(all)) return new List<jxAz[]>();
            var l = new List<jxAz[]>() { all };
            jxAz _l1 = null, _r1 = null, _l2 = null, _r2 = null;

            // Example: l1 spans 0..1 and the found stretch is 0.4..0.401, so the pieces are
            // 0..0.35 and 0.451..1; an empty piece stays null.
            var ofl = all[0].AmY0 - 0.05;
            if (ofl > l1.AmY0)
                _l1 = new jxAz(l1.CmYw, l1.AmY0, ofl);
            ofl = all[0].EmYv + 0.05;
            if (ofl < l1.EmYv)
                _r1 = new jxAz(l1.CmYw, ofl, l1.EmYv);

            ofl = all[1].AmY0 - 0.05;
            if (ofl > l2.AmY0)
                _l2 = new jxAz(l2.CmYw, l2.AmY0, ofl);
            ofl = all[1].EmYv + 0.05;
            if (ofl < l2.EmYv)
                _r2 = new jxAz(l2.CmYw, ofl, l2.EmYv);

            if (_l1 != null)
            {
                if (_l2 != null)
                    l.AddRange(FindCrossings(_l1, _l2, c));

                if (_r2 != null)
                    l.AddRange(FindCrossings(_l1, _r2, c));
            }

            if (_r1 != null)
            {
                if (_l2 != null)
                    l.AddRange(FindCrossings(_r1, _l2, c));

                if (_r2 != null)
                    l.AddRange(FindCrossings(_r1, _r2, c));
            }

            return l;
        }

        private static bool ClipToRect(object a, Qxqy rect, double c, out double start, out double end)
        {
            var interval = a as jxAz;
            // Each axis starts at 0 and 1 and is trimmed only where an end point lies outside the
            // rectangle by more than 1e-05. Top is taken as the smaller Y and Bottom as the
            // larger.
            double xStart = 0, xEnd = 1, yStart = 0, yEnd = 1;
            vxqL p0 = interval.NmYh, p1 = interval.qmYM;

            // A left-to-right stretch is cut at Left then Right; a right-to-left one swaps these,
            // and Y is handled the same way.
            if (p0.X < p1.X)
            {
                if (p0.X < rect.Left && !NumberExtensions.IsNear(p0.X, rect.Left, 1e-05))
                    xStart = ParameterAtX(a, rect.Left, c);
                if (p1.X > rect.Right && !NumberExtensions.IsNear(p1.X, rect.Right, 1e-05))
                    xEnd = ParameterAtX(a, rect.Right, c);
            }
            else
            {
                if (p0.X > rect.Right && !NumberExtensions.IsNear(p0.X, rect.Right, 1e-05))
                    xStart = ParameterAtX(a, rect.Right, c);
                if (p1.X < rect.Left && !NumberExtensions.IsNear(p1.X, rect.Left, 1e-05))
                    xEnd = ParameterAtX(a, rect.Left, c);
            }

            if (p0.Y < p1.Y)
            {
                if (p0.Y < rect.Top && !NumberExtensions.IsNear(p0.Y, rect.Top, 1e-05))
                    yStart = ParameterAtY(a, rect.Top, c);
                if (p1.Y > rect.Bottom && !NumberExtensions.IsNear(p1.Y, rect.Bottom, 1e-05))
                    yEnd = ParameterAtY(a, rect.Bottom, c);
            }
            else
            {
                if (p0.Y > rect.Bottom && !NumberExtensions.IsNear(p0.Y, rect.Bottom, 1e-05))
                    yStart = ParameterAtY(a, rect.Bottom, c);
                if (p1.Y < rect.Top && !NumberExtensions.IsNear(p1.Y, rect.Top, 1e-05))
                    yEnd = ParameterAtY(a, rect.Top, c);
            }

            // zWM6 judges from the X and Y parameter ranges whether anything remains; if not, both
            // outputs are NaN.
            var overlaps = Qxqy.zWM6(xEnd, xStart, yEnd, yStart);
            if (!overlaps)
            {
                end = double.NaN;
                start = double.NaN;
                return overlaps;
            }

            // The result combines the later start and the earlier end of the X and Y ranges, kept
            // inside AmY0..EmYv; an inverted range also counts as no overlap.
            start = Math.Max(Math.Max(xStart, yStart), interval.AmY0);
            end = Math.Min(Math.Min(xEnd, yEnd), interval.EmYv);
            if (start > end)
                overlaps = false;

            return overlaps;
        }

        private static double ParameterAtY(object a, double b, double c)
        {
            return (a as jxAz).CmYw.Lmnk(b, c, (a as jxAz).AmY0, (a as jxAz).EmYv);
        }

        private static double ParameterAtX(object a, double b, double c)
        {
            return (a as jxAz).CmYw.VmnP(b, c, (a as jxAz).AmY0, (a as jxAz).EmYv);
        }

        private static IEnumerable<double> FindLineParameters(object a, object b, double c)
        {
            var inv = a as jxAz;
            // The solver gets the polynomial from LineEquation with tolerance c and this stretch's
            // range.
            var solver = new cUz.mUm(LineEquation(inv, b), c);
            solver.PTJn(inv.AmY0, inv.EmYv);
            solver.jTus();
            // The predicate given to zgc.bTuF is false for roots within 1e-05 of either end
            // parameter.
            return zgc.bTuF<double>(solver.pTJp(), x => { return !(NumberExtensions.IsNear(x, inv.AmY0, 1e-05) || NumberExtensions.IsNear(x, inv.EmYv, 1e-05)); });
        }

        private static Numerics.Polynomial LineEquation(object a, object b)
        {
            // The line through VWT5 and kWTe is taken as y = w·x + h; for (0,1) and (2,5), w = 2
            // and h = 1. The polynomial returned is emn6 minus (w·ymnY + h).
            double _w = (b as lxqe.mxqK).kWTe.Y - (b as lxqe.mxqK).VWT5.Y;
            _w /= (b as lxqe.mxqK).kWTe.X - (b as lxqe.mxqK).VWT5.X;
            double _h = (b as lxqe.mxqK).VWT5.Y - (b as lxqe.mxqK).VWT5.X * _w;
            var line = (a as jxAz).CmYw.ymnY.Scale(_w).Plus(_h);
            return (a as jxAz).CmYw.emn6.Minus(line);
        }

        void Subdivide()
        {
            if (children != null)
            {
                return;
            }

            children = new jxAz[5];
            maxSpanX = 0;
            maxSpanY = 0;
            double length = EmYv - AmY0, start = AmY0;
            for (int i = 0; i < 5; i++)
            {
                // Each child covers a fifth of the range, e.g. 0..1 gives 0..0.2, 0.2..0.4 and so
                // on, and each end is the next child's start.
                var end = start + length / 5;
                children[i] = new jxAz(CmYw, start, end) { childIndex = i };
                start = end;
                if (children[i].spanX > maxSpanX)
                    maxSpanX = children[i].spanX;
                if (children[i].spanY > maxSpanY)
                    maxSpanY = children[i].spanY;
            }
        }

        void UpdateDistances(vxqL point, double xMag, double yMag)
        {
            // Neighbouring children share an end point, so each end distance is reused as the next
            // start distance, and six distances serve five children.
            double distance = ScaledLengthSquared(children[0].NmYh - point, xMag, yMag);
            var segments = children;
            for (int i = 0; i < segments.Length; i++)
            {
                var segment = segments[i];
                segment.pmYy = distance;
                var offset = segment.qmYM - point;
                segment.HmYT = ScaledLengthSquared(offset, xMag, yMag);
                distance = segment.HmYT;
            }
        }

        double ScaledLengthSquared(vxqL point, double xMag, double yMag)
        {
            // Each axis is scaled before squaring: (3, 4) with xMag 1 and yMag 2 gives 9 + 64 =
            // 73.
            double _p0 = point.X * xMag, _p1 = point.Y * yMag;
            return _p0 * _p0 + _p1 * _p1;
        }

        /// <summary>
        /// 测试一个点是否在缓冲区内
        /// </summary>
        /// <param name="point"></param>
        /// <param name="xMag"></param>
        /// <param name="yMag"></param>
        /// <param name="threshold"></param>
        /// <returns></returns>
        internal bool amUA(vxqL point, double xMag, double yMag, double threshold)
        {
            if (children == null)
            {
                Subdivide();
            }

            UpdateDistances(point, xMag, yMag);
            // Multiplying the squared threshold by four compares against twice the threshold, so a
            // child start that near is an immediate hit.
            double thresholdSquare = threshold * threshold * 4;
            if (zgc.WTqi(children, x => x.pmYy < thresholdSquare)) return true;

            // Otherwise only children that straddle the point are tested, each subdividing further
            // on demand.
            return zgc.WTqi(zgc.bTuF(children, x => x.Straddles(point, xMag, yMag)), x => x.amUA(point, xMag, yMag, threshold));
        }

        private bool Straddles(vxqL pos, double xMag, double yMag)
        {
            var v0 = qmYM - pos;
            var v1 = NmYh - pos;
            // The scaled dot product of the vectors from pos to the two end points is negative
            // exactly when pos lies strictly inside the circle whose diameter joins those end
            // points, in scaled space.
            return (v1.X * v0.X * xMag * xMag + v1.Y * v0.Y * yMag * yMag < 0);
        }

        /// <summary>
        /// 获取距离指定测试点最近的缓存区曲线段
        /// </summary>
        /// <param name="point"></param>
        /// <param name="xMag"></param>
        /// <param name="yMag"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        internal jxAz nmUL(vxqL point, double xMag, double yMag, double tolerance)
        {
            if (children == null)
            {
                Subdivide();
            }

            double toleranceSquare = tolerance * tolerance;
            UpdateDistances(point, xMag, yMag);

            // 4e8 is the starting best distance, so a child start that far or farther is never
            // picked and children[0] stays the default.
            double nearestDistance = 4e8;
            var nearest = children[0];
            var segments = children;
            for (int i = 0; i < segments.Length; i++)
            {
                var segment = segments[i];
                if (segment.pmYy < nearestDistance)
                {
                    nearest = segment;
                    nearestDistance = segment.pmYy;
                }
            }

            var span = new vxqL(maxSpanX * xMag, maxSpanY * yMag);
            // Once the largest child extent is below the tolerance, the nearest child is returned
            // without going deeper.
            if (toleranceSquare > span.LengthSquared())
            {
                return nearest;
            }

            var last = children[children.Length - 1];
            // When this stretch's end point is at least as close as every child start, the search
            // continues in the last child.
            if (!(nearest.pmYy < last.HmYT))
            {
                return last.nmUL(point, xMag, yMag, tolerance);
            }

            var candidate = nearest.nmUL(point, xMag, yMag, tolerance);
            // The closest point may lie just before the chosen start, inside the previous child.
            // Both are searched and the smaller start distance wins; the first child has no
            // previous sibling.
            if (nearest.childIndex == 0)
            {
                return candidate;
            }

            var previous = children[nearest.childIndex - 1].nmUL(point, xMag, yMag, tolerance);
            return candidate.pmYy < previous.pmYy ? candidate : previous;
        }

        /// <summary>
        /// 将点(x,y)投影到曲线上，求出投影点位置及其单位长
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <param name="d"></param>
        /// <returns></returns>
        internal ValueTypes.ValuePair<double, double> AmUz(vxqL a, double b, double c, double d)
        {
            double _x, _y;
            // Xmns returns one value and gives the other through _y, and the pair puts _y first.
            _x = CmYw.Xmns(a, b, c, d, AmY0, EmYv, out _y);
            return new ValueTypes.ValuePair<double, double>(_y, _x);
        }
    }
}
