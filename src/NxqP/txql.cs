using System;
using System.Collections.Generic;
using System.Linq;
using Bxqr;
using Quaratia.Platform.Drawing;
using vxqL = global::Geometry.Vector2D;

namespace NxqP
{
    /// <summary>
    /// A straight path segment of build C from kWTe to VWT5. Build B's twin is BrxG.Trxq.
    /// </summary>
    public class txql : Oxq5.Axqg
    {
        private vxqL direction;

        /// <summary>
        /// The direction is computed lazily from end minus start and cached; moving either end
        /// resets it so it is recomputed.
        /// </summary>
        public vxqL xW0q()
        {
            if (direction.IsNaN())
            {
                direction = VWT5 - kWTe;
            }
            return direction;
        }

        internal override vxqL xCxM(double t)
        {
            return xW0q();
        }

        internal override vxqL wCx2(double t)
        {
            return xCxM(t);
        }

        internal override vxqL XCxR(double t)
        {
            vxqL d = xW0q();
            return new vxqL(d.X * t + kWTe.X, d.Y * t + kWTe.Y);
        }

        public override lxqe.mxqK SCxP()
        {
            txql reversed = new txql(VWT5, kWTe);
            reversed.wWTS = wWTS;
            reversed.sWTU = sWTU;
            return reversed;
        }

        public txql(vxqL start, vxqL end)
        {
            direction = vxqL.NaN;
            kWTe = start;
            VWT5 = end;
            kWTn = true;
        }

        public override lxqe.mxqK NCxD(Func<vxqL, vxqL> f)
        {
            txql moved = new txql(f(kWTe), f(VWT5));
            moved.wWTS = wWTS;
            return moved;
        }

        /// <summary>
        /// The segment moved sideways by length; isStart picks the side.
        /// </summary>
        public override Oxq5.Axqg xChP(double length, bool isStart)
        {
            vxqL normal = Normal(xW0q(), length, isStart);
            return new txql(kWTe + normal, VWT5 + normal);
        }

        /// <summary>
        /// Scales the perpendicular of l to length dist; neg picks the side, counter-clockwise
        /// (the side an arc's offset with the same flag takes) when true. A zero-length l
        /// divides by zero.
        /// </summary>
        private static vxqL Normal(vxqL l, double dist, bool neg)
        {
            double length = l.Length();
            return l.Perpendicular(neg) * (dist / length);
        }

        public override PathDataType hChM()
        {
            return PathDataType.Line;
        }

        internal override void PCx6(vxqL point)
        {
            VWT5 = point;
            direction = vxqL.NaN;
            base.PCx6(point);
        }

        internal override void LCx4(vxqL point)
        {
            kWTe = point;
            direction = vxqL.NaN;
            base.LCx4(point);
        }

        /// <summary>
        /// Returns the parameter of q along the segment, measuring by Y when the two end points share
        /// X within 1E-05 (a vertical segment), otherwise by X, as build A's GetDistance does.
        /// </summary>
        internal override double KChD(vxqL q)
        {
            if (kWTe.XEquals(VWT5))
            {
                return (q.Y - kWTe.Y) / xW0q().Y;
            }
            return (q.X - kWTe.X) / xW0q().X;
        }

        /// <summary>
        /// Solves p + s*p2 = q + t*q2 for the parameters along each direction; s is returned as it
        /// is and v is the negated second solution component, so v is the parameter along q2. The
        /// returned point is p + p2*s.
        /// </summary>
        private static vxqL Intersect(vxqL p, vxqL q, vxqL p2, vxqL q2, out double s, out double v, bool force)
        {
            global::Geometry.AffineTransform matrix = default(global::Geometry.AffineTransform);
            matrix.SetM11(p2.X);
            matrix.SetM12(q2.X);
            matrix.SetM21(p2.Y);
            matrix.SetM22(q2.Y);
            global::Geometry.AffineTransform inverse = matrix.Invert();
            // Invert gives AffineTransform.Undefined for a singular matrix; the matrix itself is
            // asked as well.
            bool singular = inverse.HasInvalidComponent() || matrix.IsSingular();
            // Near-parallel (singular or parallel within 0.0001) inputs are handled here unless
            // force is set; force goes straight to the inverse even when it is singular.
            if (!force && (singular || p2.IsParallelTo(q2, 0.0001)))
            {
                hxAP.LineSegment distance = new hxAP.LineSegment(p, p + p2);
                distance.Point = q;
                // q lies on the segment from p along p2 (within 0.0001, as the twins measure), so
                // the lines coincide; q is
                // reported as the meeting point with v fixed at 0 and s measured along whichever
                // axis of p2 is not near zero.
                if (global::Shared.Numerics.NumberExtensions.IsNear(distance.DistanceToSegment, 0d, 0.0001))
                {
                    if (global::Shared.Numerics.NumberExtensions.IsZero(p2.X, 1E-05))
                    {
                        s = (q.Y - p.Y) / p2.Y;
                    }
                    else
                    {
                        s = (q.X - p.X) / p2.X;
                    }
                    v = 0d;
                    return q;
                }
                // Parallel but not coincident lines have no meeting point; every output becomes
                // NaN, which callers check for.
                if (singular)
                {
                    s = double.NaN;
                    v = double.NaN;
                    return vxqL.NaN;
                }
            }
            vxqL x = inverse * (q - p);
            s = x.X;
            v = -x.Y;
            return p + p2 * x.X;
        }

        /// <summary>
        /// The sign of the cross product tells which side of the line q lies on; values within
        /// 1E-05 count as on the line and give 0.
        /// </summary>
        internal int BW0B(vxqL q)
        {
            double cross = xW0q() ^ (q - kWTe);
            if (global::Shared.Numerics.NumberExtensions.IsZero(cross, 1E-05))
            {
                return 0;
            }
            return cross > 0d ? 1 : -1;
        }

        /// <summary>X within 1E-05 (build A's XEquals; B's Jcjc in the same place).</summary>
        private static bool SamePoint(vxqL a, vxqL b)
        {
            return a.XEquals(b);
        }

        /// <summary>Y within 1E-05 (build A's YEquals; B's McjE in the same place).</summary>
        private static bool NearlySamePoint(vxqL a, vxqL b)
        {
            return a.YEquals(b);
        }

        public override List<AxqI[]> zChR(Oxq5.Axqg line, bool allowMidPoint, bool unlimited, bool isStraightLine = false)
        {
            List<AxqI[]> list = new List<AxqI[]>();
            if (line.hChM() == PathDataType.Line)
            {
                // A segment does not intersect itself; comparing with itself returns an empty list
                // rather than every point.
                if (this == line)
                {
                    return list;
                }
                if (!unlimited)
                {
                    // Quick rejection: if both end points lie left of (or above) both end points of
                    // the other segment, the ranges cannot overlap.
                    if (kWTe.X < line.kWTe.X && kWTe.X < line.VWT5.X && VWT5.X < line.kWTe.X && VWT5.X < line.VWT5.X)
                    {
                        return list;
                    }
                    if (kWTe.Y < line.kWTe.Y && kWTe.Y < line.VWT5.Y && VWT5.Y < line.kWTe.Y && VWT5.Y < line.VWT5.Y)
                    {
                        return list;
                    }
                }
                vxqL point = Intersect(kWTe, line.kWTe, xW0q(), ((txql)line).xW0q(), out double own, out double other, isStraightLine);
                if (!unlimited)
                {
                    // With limited segments both parameters must fall within 0..1; NaN from the
                    // parallel case is rejected here too.
                    if (double.IsNaN(own) || double.IsNaN(other) || own < 0.0 || own > 1.0 || other < 0.0 || other > 1.0)
                    {
                        return list;
                    }
                    // A meeting point level with an end point in X or in Y (a vertical or
                    // horizontal segment, or a hit at an end) skips the strict range test, which
                    // would otherwise reject it.
                    if (!SamePoint(point, kWTe) && !NearlySamePoint(point, kWTe) && !SamePoint(point, VWT5) && !NearlySamePoint(point, VWT5))
                    {
                        if (!(point.X < kWTe.X) ^ point.X < VWT5.X)
                        {
                            return list;
                        }
                        if (!(point.Y < kWTe.Y) ^ point.Y < VWT5.Y)
                        {
                            return list;
                        }
                    }
                    if (!SamePoint(point, line.kWTe) && !NearlySamePoint(point, line.kWTe) && !SamePoint(point, line.VWT5) && !NearlySamePoint(point, line.VWT5))
                    {
                        if (!(point.X < line.kWTe.X) ^ point.X < line.VWT5.X)
                        {
                            return list;
                        }
                        if (!(point.Y < line.kWTe.Y) ^ point.Y < line.VWT5.Y)
                        {
                            return list;
                        }
                    }
                }
                // Each result pairs this segment's parameter with the other's at the same shared
                // point, in that order.
                list.Add(new AxqI[2]
                {
                    new AxqI(this, own, point),
                    new AxqI(line, other, point)
                });
                return list;
            }
            if (line.GetType() == typeof(Kxq3.kxqV))
            {
                if (!unlimited && !VCxa().RWMn(line.VCxa()))
                {
                    return list;
                }
                // Arc-versus-line intersection is delegated to the arc, and each pair is swapped so
                // this segment comes first again.
                return line.zChR(this, allowMidPoint, unlimited, false).Select(pair => new AxqI[2]
                {
                    pair[1],
                    pair[0]
                }).ToList();
            }
            // Any other shape type returns null rather than an empty list, so callers must check
            // for it.
            return null;
        }

        /// <summary>
        /// Finds the overlap of two collinear segments within tolerance. Both must be lines with
        /// overlapping bounds and parallel within 0.0001; otherwise an empty array is returned. On
        /// success returns four entries and sets aligned from the directions of the overlap.
        /// </summary>
        internal override AxqI[] FCxU(lxqe.mxqK segment, double tolerance, ref bool aligned)
        {
            List<AxqI[]> list = new List<AxqI[]>();
            if (segment.hChM() != PathDataType.Line)
            {
                return new AxqI[0];
            }
            if (!VCxa().RWMn(segment.VCxa()))
            {
                return new AxqI[0];
            }
            txql line = (txql)segment;
            if (!xW0q().IsParallelTo(line.xW0q(), 0.0001))
            {
                return new AxqI[0];
            }
            bool startTouches = false;
            bool endTouches = false;
            bool otherStartTouches = false;
            bool otherEndTouches = false;
            AxqI[] pair = TouchAtEndpoint(this, line, tolerance, true, true, ref startTouches, ref otherStartTouches, ref otherEndTouches);
            if (pair != null)
            {
                list.Add(pair);
            }
            pair = TouchAtEndpoint(this, line, tolerance, false, true, ref endTouches, ref otherStartTouches, ref otherEndTouches);
            if (pair != null)
            {
                list.Add(pair);
            }
            // Fewer than two hits from this segment's ends means the overlap is bounded by the
            // other segment's ends, so those are tested as well, skipping any end already known to
            // touch.
            if (list.Count < 2)
            {
                if (!otherStartTouches)
                {
                    pair = TouchAtEndpoint(line, this, tolerance, true, false, ref otherStartTouches, ref startTouches, ref endTouches);
                    if (pair != null)
                    {
                        list.Add(pair);
                    }
                }
                if (!otherEndTouches)
                {
                    pair = TouchAtEndpoint(line, this, tolerance, false, false, ref otherEndTouches, ref startTouches, ref endTouches);
                    if (pair != null)
                    {
                        list.Add(pair);
                    }
                }
            }
            if (VWTZ(startTouches, endTouches, otherStartTouches, otherEndTouches, list) < 2)
            {
                return new AxqI[0];
            }
            if (list.Count < 2)
            {
                return new AxqI[0];
            }
            LWTC(list, out AxqI first, out AxqI second, out AxqI third, out AxqI fourth, out bool firstAscending, out bool secondAscending);
            aligned = firstAscending == secondAscending;
            return new AxqI[] { first, second, third, fourth };
        }

        /// <summary>
        /// Tests whether one end of source lies within tolerance of the segment target. The
        /// touches flag is set on any hit; when checkRange is set, parameters within 0.01 of an end,
        /// or points within tolerance of it, snap to exactly 0 or 1 and set the matching target
        /// flag.
        /// </summary>
        private static AxqI[] TouchAtEndpoint(txql source, txql target, double tolerance, bool fromStart, bool checkRange, ref bool touches, ref bool targetStartTouches, ref bool targetEndTouches)
        {
            vxqL point;
            double parameter;
            if (fromStart)
            {
                point = source.kWTe;
                parameter = 0d;
            }
            else
            {
                point = source.VWT5;
                parameter = 1d;
            }
            hxAP.LineSegment distance = new hxAP.LineSegment(target.kWTe, target.VWT5);
            distance.Point = point;
            if (!(distance.DistanceToSegment < tolerance))
            {
                return null;
            }
            touches = true;
            vxqL targetPoint = distance.GetProjectedPoint();
            double targetParameter = target.KChD(targetPoint);
            // Without range checking the pair is returned target first, with no snapping.
            if (!checkRange)
            {
                return new AxqI[]
                {
                    new AxqI(target, targetParameter, targetPoint),
                    new AxqI(source, parameter, point)
                };
            }
            if (targetParameter < 0d || targetParameter > 1d)
            {
                return null;
            }
            if (targetParameter < 0.01 || exQj.dxQC.Im6z(point, target.kWTe, tolerance))
            {
                targetStartTouches = true;
                targetParameter = 0d;
                targetPoint = target.kWTe;
            }
            if (targetParameter > 0.99 || exQj.dxQC.Im6z(point, target.VWT5, tolerance))
            {
                targetEndTouches = true;
                targetParameter = 1d;
                targetPoint = target.VWT5;
            }
            return new AxqI[]
            {
                new AxqI(source, parameter, point),
                new AxqI(target, targetParameter, targetPoint)
            };
        }

        /// <summary>
        /// The outline is the two offset copies plus two caps joining their ends, giving a closed
        /// band of half-width a around the segment.
        /// </summary>
        internal override Oxq5.Axqg[] CCh2(double a)
        {
            Oxq5.Axqg left = xChP(a, true);
            Oxq5.Axqg right = xChP(a, false);
            return new Oxq5.Axqg[]
            {
                left,
                right,
                new txql(left.VWT5, right.VWT5),
                new txql(left.kWTe, right.kWTe)
            };
        }

        internal override double Length()
        {
            return xW0q().Length();
        }

        /// <summary>
        /// Splits at p into two segments that copy the shared properties, so styling carries over
        /// to both halves.
        /// </summary>
        internal IEnumerable<Oxq5.Axqg> jW0u(vxqL p)
        {
            txql first = new txql(kWTe, p);
            first.wWTS = wWTS;
            first.sWTU = sWTU;
            first.mW0t = mW0t;
            first.DW0h = DW0h;
            first.aWTY = aWTY;
            txql second = new txql(p, VWT5);
            second.wWTS = wWTS;
            second.sWTU = sWTU;
            second.mW0t = mW0t;
            second.DW0h = DW0h;
            second.aWTY = aWTY;
            return new List<Oxq5.Axqg> { first, second };
        }

        internal override Gxa9.TxaE SCx5(vxqL point)
        {
            return new Gxa9.TxaE(kWTe - point, VWT5 - point, true, true);
        }

        public override rxAc.PathData.PathDataItem HCxc()
        {
            return new rxAc.PathData.LineData(kWTe, VWT5);
        }

        /// <summary>
        /// Bounds are computed once from the two end points and cached.
        /// </summary>
        public override gxqi.Qxqy VCxa()
        {
            if (uWTf.jWyl())
            {
                uWTf = exQj.dxQC.Nm6A(new vxqL[] { kWTe, VWT5 });
            }
            return uWTf;
        }
    }
}
