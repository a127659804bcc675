/*
 * Models a straight segment from start point ucO7 to end point UcOj, with parameter 0 at the start
 * and 1 at the end. The end-minus-start vector is cached in direction, cleared whenever an
 * endpoint changes, and reused for evaluation, tangents, offsets, length and parameter lookup.
 * Crossing with another segment is solved by VcOk on the two parametric lines, then MFWZ filters
 * the result to both segments' ranges. MFQA instead finds overlaps of near-parallel segments by
 * measuring each endpoint's distance to the other segment through TouchAtEndpoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;

namespace BrxG
{
    public class Trxq : GrxU.urxJ
    {
        /// <summary>
        /// Cached end minus start; holds TcjZ after construction or an endpoint change, so FcOx
        /// recomputes it on next use.
        /// </summary>
        private irxv.srxh direction;

        /// <summary>
        /// Returns the cached vector, rebuilding it as UcOj - ucO7 when Kcjm() reports the stored
        /// value as unset.
        /// </summary>
        public irxv.srxh FcOx()
        {
            if (direction.Kcjm())
            {
                direction = UcOj - ucO7;
            }

            return direction;
        }

        /// <summary>
        /// The tangent of a straight segment is the same at every parameter, so the argument is
        /// ignored.
        /// </summary>
        internal override irxv.srxh WFQ8(double a)
        {
            return FcOx();
        }

        internal override irxv.srxh lFQ6(double a)
        {
            return WFQ8(a);
        }

        /// <summary>
        /// Evaluates start + direction * a; for start (1,2) and end (5,4) the direction is (4,2),
        /// so a = 0.5 gives (3,3).
        /// </summary>
        internal override irxv.srxh hFQZ(double a)
        {
            irxv.srxh x = FcOx();
            double x2 = x.X * a + ucO7.X;
            double y = x.Y * a + ucO7.Y;
            return new irxv.srxh(x2, y);
        }

        /// <summary>
        /// The copy keeps both endpoints plus TcO2 and PcOq; iFQi below carries over only TcO2.
        /// </summary>
        public override vrx0.CrxQ VFQb()
        {
            Trxq x = new Trxq(UcOj, ucO7);
            x.TcO2 = TcO2;
            x.PcOq = PcOq;
            return x;
        }

        public Trxq(irxv.srxh p, irxv.srxh q)
        {
            direction = irxv.srxh.TcjZ;
            ucO7 = p;
            UcOj = q;
            FcOg = true;
        }

        /// <summary>
        /// Maps each endpoint through the given function; a straight segment stays straight under
        /// the affine maps this supports.
        /// </summary>
        public override vrx0.CrxQ iFQi(Func<irxv.srxh, irxv.srxh> a)
        {
            Trxq x = new Trxq(a(ucO7), a(UcOj));
            x.TcO2 = TcO2;
            return x;
        }

        /// <summary>
        /// Shifts both endpoints by the same vector from DcO4, so the result is parallel to this
        /// segment at the requested distance; isStart picks the side.
        /// </summary>
        public override GrxU.urxJ jFWb(double length, bool isStart)
        {
            irxv.srxh normal = DcO4(FcOx(), length, isStart);
            return new Trxq(ucO7 + normal, UcOj + normal);
        }

        /// <summary>
        /// Scales the vector from IcjR by dist over VcjF(), the same measure Length() uses, so the
        /// returned vector's size follows dist.
        /// </summary>
        internal static irxv.srxh DcO4(irxv.srxh l, double dist, bool neg)
        {
            double num = l.VcjF();
            return l.IcjR(neg) * (dist / num);
        }

        public override PathDataType HFW8()
        {
            return PathDataType.Line;
        }

        /// <summary>
        /// Setting an endpoint must clear the cached direction, or FcOx would keep returning the
        /// old vector.
        /// </summary>
        internal override void eFQs(irxv.srxh l)
        {
            UcOj = l;
            direction = irxv.srxh.TcjZ;
            base.eFQs(l);
        }

        internal override void uFQk(irxv.srxh l)
        {
            ucO7 = l;
            direction = irxv.srxh.TcjZ;
            base.uFQk(l);
        }

        /// <summary>
        /// Inverts hFQZ on one coordinate: Y when ucO7.Jcjc(UcOj) holds, otherwise X. For start
        /// (1,2), end (5,4) and q (3,3), (3 - 1) / 4 = 0.5.
        /// </summary>
        internal override double XFWi(irxv.srxh q)
        {
            if (ucO7.Jcjc(UcOj))
            {
                return (q.Y - ucO7.Y) / FcOx().Y;
            }

            return (q.X - ucO7.X) / FcOx().X;
        }

        /// <summary>
        /// Square root of the dot product of the segment vector with p's offset from the start,
        /// divided by Vcji() of the segment vector; a point behind the start makes the dot product
        /// negative and the result NaN.
        /// </summary>
        internal double GcOd(irxv.srxh p)
        {
            irxv.srxh v = UcOj - ucO7;
            irxv.srxh v2 = p - ucO7;
            return Math.Sqrt(v * v2 / v.Vcji());
        }

        /// <summary>
        /// Solves p + p2*s = q + q2*v with a 2x2 system built from the two direction vectors. For p
        /// (0,0), p2 (2,0), q (1,-1), q2 (0,2), the lines meet at (1,0) with s 0.5 and v 0.5. The
        /// sign flip on v follows from the second unknown solving for -v. force skips the singular
        /// and parallel handling.
        /// </summary>
        public static irxv.srxh VcOk(irxv.srxh p, irxv.srxh q, irxv.srxh p2, irxv.srxh q2, out double s, out double v, bool force)
        {
            NU7.LU5 matrix = default(NU7.LU5);
            matrix.L2Ij(p2.X);
            matrix.U2IO(q2.X);
            matrix.e2Iq(p2.Y);
            matrix.W2Ic(q2.Y);
            NU7.LU5 inverse = matrix.D2c8();
            bool singular = inverse.W2cB();

            // Singular or near-equal directions: if q lies on the first line, the lines are
            // collinear and q itself is returned, with s measured on whichever of X or Y is
            // non-zero in p2.
            if (!force && (singular || p2.bcjS(q2, 0.0001)))
            {
                rrKG.CrKq distance = new rrKG.CrKq(p, p + p2);
                distance.Point = q;
                if (global::MathUtilities.MathExtensions.IsClose(distance.BnZo(), 0d, 0.0001))
                {
                    if (global::MathUtilities.MathExtensions.IsZero(p2.X, 1E-05))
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

                // Parallel and not collinear lines have no meeting point, so every output is NaN;
                // a non-singular but nearly parallel pair falls through to the general solve.
                if (singular)
                {
                    s = double.NaN;
                    v = double.NaN;
                    return new irxv.srxh(double.NaN, double.NaN);
                }
            }

            irxv.srxh x = inverse * (q - p);
            s = x.X;
            v = -x.Y;
            return p + p2 * x.X;
        }

        /// <summary>
        /// Sign of FcOx() ^ (q - start): 1 or -1 for the two sides of the line, 0 when the value is
        /// within 1e-5 of zero.
        /// </summary>
        internal int wcOA(irxv.srxh q)
        {
            double num = FcOx() ^ (q - ucO7);
            if (global::MathUtilities.MathExtensions.IsZero(num, 1E-05))
            {
                return 0;
            }

            return num > 0d ? 1 : -1;
        }

        /// <summary>
        /// Returns pairs of crossing records, this segment's first; for a line, at most one pair.
        /// unlimited treats both segments as infinite lines, and isStraightLine is passed to VcOk
        /// as force. Types other than lines and Vrxd.Qrx3 give null rather than an empty list.
        /// </summary>
        public override List<Trxu.xrx6[]> MFWZ(GrxU.urxJ line, bool allowMidPnt, bool unlimited, bool isStraightLine = false)
        {
            List<Trxu.xrx6[]> lst = new List<Trxu.xrx6[]>();
            if (line.HFW8() == PathDataType.Line)
            {
                if (this == line)
                {
                    return lst;
                }

                // Cheap rejection: only when both of this segment's X values lie below both of the
                // other's, or likewise for Y.
                if (!unlimited)
                {
                    if (ucO7.X < line.ucO7.X && ucO7.X < line.UcOj.X && UcOj.X < line.ucO7.X && UcOj.X < line.UcOj.X)
                    {
                        return lst;
                    }

                    if (ucO7.Y < line.ucO7.Y && ucO7.Y < line.UcOj.Y && UcOj.Y < line.ucO7.Y && UcOj.Y < line.UcOj.Y)
                    {
                        return lst;
                    }
                }

                irxv.srxh pnt = VcOk(ucO7, line.ucO7, FcOx(), ((Trxq)line).FcOx(), out double v2, out double v3, isStraightLine);

                if (!unlimited)
                {
                    if (global::MathUtilities.MathExtensions.IsNaN(v2) || global::MathUtilities.MathExtensions.IsNaN(v3) || v2 < 0.0 || v2 > 1.0 || v3 < 0.0 || v3 > 1.0)
                    {
                        return lst;
                    }

                    // Points matching an endpoint skip this span test. The XOR rejects a point
                    // outside the X span: start X 0, end X 4 and point X 5 give true ^ false, so
                    // the list stays empty.
                    if (!pnt.Jcjc(ucO7) && !pnt.McjE(ucO7) && !pnt.Jcjc(UcOj) && !pnt.McjE(UcOj))
                    {
                        if (!(pnt.X < ucO7.X) ^ pnt.X < UcOj.X)
                        {
                            return lst;
                        }

                        if (!(pnt.Y < ucO7.Y) ^ pnt.Y < UcOj.Y)
                        {
                            return lst;
                        }
                    }

                    if (!pnt.Jcjc(line.ucO7) && !pnt.McjE(line.ucO7) && !pnt.Jcjc(line.UcOj) && !pnt.McjE(line.UcOj))
                    {
                        if (!(pnt.X < line.ucO7.X) ^ pnt.X < line.UcOj.X)
                        {
                            return lst;
                        }

                        if (!(pnt.Y < line.ucO7.Y) ^ pnt.Y < line.UcOj.Y)
                        {
                            return lst;
                        }
                    }
                }

                Trxu.xrx6[] r = new Trxu.xrx6[2]
                {
                    new Trxu.xrx6(this, v2, pnt),
                    new Trxu.xrx6(line, v3, pnt)
                };

                lst.Add(r);
                return lst;
            }

            if (line.GetType() == typeof(Vrxd.Qrx3))
            {
                if (!unlimited)
                {
                    DrxM.prxs j = XFQV();
                    if (!j.bc7g(line.XFQV()))
                    {
                        return lst;
                    }
                }

                // The curve type computes the crossing itself; swapping each pair puts this
                // segment's record first, as for lines.
                List<Trxu.xrx6[]> list = line.MFWZ(this, allowMidPnt, unlimited, false);

                Func<Trxu.xrx6[], Trxu.xrx6[]> selector = x => new Trxu.xrx6[2]
                {
                    x[1],
                    x[0]
                };

                return list.Select(selector).ToList();
            }

            return null;
        }

        /// <summary>
        /// Detects overlap of two near-parallel segments within tolerance r. On success it returns
        /// four records from RcGD, and aligned is set when RcGD's two flags agree. Any other
        /// outcome returns an empty array.
        /// </summary>
        internal override Trxu.xrx6[] MFQA(vrx0.CrxQ l, double r, ref bool aligned)
        {
            List<Trxu.xrx6[]> lst = new List<Trxu.xrx6[]>();
            if (l.HFW8() != PathDataType.Line)
            {
                return new Trxu.xrx6[0];
            }

            DrxM.prxs bounds = XFQV();
            if (!bounds.bc7g(l.XFQV()))
            {
                return new Trxu.xrx6[0];
            }

            Trxq line = (Trxq)l;
            irxv.srxh q = FcOx();
            if (!q.bcjS(line.FcOx(), 0.0001))
            {
                return new Trxu.xrx6[0];
            }

            bool startTouches = false;
            bool endTouches = false;
            bool otherStartTouches = false;
            bool otherEndTouches = false;

            // First this segment's endpoints are tested against the other, with range checks and
            // snapping to the other's endpoints.
            Trxu.xrx6[] crx = TouchAtEndpoint(this, line, r, true, true, ref startTouches, ref otherStartTouches, ref otherEndTouches);
            if (crx != null)
            {
                lst.Add(crx);
            }

            crx = TouchAtEndpoint(this, line, r, false, true, ref endTouches, ref otherStartTouches, ref otherEndTouches);
            if (crx != null)
            {
                lst.Add(crx);
            }

            // When fewer than two contacts were found, the other's endpoints are tested against
            // this segment, skipping any already marked as touched by a snap. Swapping the
            // argument order keeps this segment first in each pair.
            if (lst.Count < 2)
            {
                if (!otherStartTouches)
                {
                    crx = TouchAtEndpoint(line, this, r, true, false, ref otherStartTouches, ref startTouches, ref endTouches);
                    if (crx != null)
                    {
                        lst.Add(crx);
                    }
                }

                if (!otherEndTouches)
                {
                    crx = TouchAtEndpoint(line, this, r, false, false, ref otherEndTouches, ref startTouches, ref endTouches);
                    if (crx != null)
                    {
                        lst.Add(crx);
                    }
                }
            }

            if (vrx0.CrxQ.jcGV(startTouches, endTouches, otherStartTouches, otherEndTouches, lst) < 2)
            {
                return new Trxu.xrx6[0];
            }

            if (lst.Count < 2)
            {
                return new Trxu.xrx6[0];
            }

            vrx0.CrxQ.RcGD(lst, out Trxu.xrx6 crx1, out Trxu.xrx6 crx2, out Trxu.xrx6 crx3, out Trxu.xrx6 crx4, out bool flag, out bool flag2);
            aligned = flag == flag2;
            return new Trxu.xrx6[] { crx1, crx2, crx3, crx4 };
        }

        /// <summary>
        /// Tests one endpoint of source against target and returns null unless its distance is
        /// below r; a NaN distance also fails. It marks touches and reports the point found by HnZA
        /// with its target parameter from XFWi.
        /// </summary>
        private static Trxu.xrx6[] TouchAtEndpoint(GrxU.urxJ source, GrxU.urxJ target, double r, bool fromStart, bool checkRange, ref bool touches, ref bool targetStartTouches, ref bool targetEndTouches)
        {
            irxv.srxh pnt;
            double param;
            if (fromStart)
            {
                pnt = source.ucO7;
                param = 0d;
            }
            else
            {
                pnt = source.UcOj;
                param = 1d;
            }

            rrKG.CrKq distance = new rrKG.CrKq(target.ucO7, target.UcOj);
            distance.Point = pnt;
            if (!(distance.BnZo() < r))
            {
                return null;
            }

            touches = true;
            irxv.srxh targetPnt = distance.HnZA();
            double targetParam = target.XFWi(targetPnt);

            // Without range checks the pair is returned target first, which the caller relies on
            // when the roles are swapped.
            if (!checkRange)
            {
                return new Trxu.xrx6[]
                {
                    new Trxu.xrx6(target, targetParam, targetPnt),
                    new Trxu.xrx6(source, param, pnt)
                };
            }

            if (targetParam < 0d || targetParam > 1d)
            {
                return null;
            }

            // Parameters within 0.01 of an end, or points near a target endpoint by pnXl, snap to
            // that endpoint and flag it. For example, 0.995 becomes 1 at UcOj. When both tests
            // pass, the end snap runs last and wins.
            if (targetParam < 0.01 || lrVk.hrVA.pnXl(pnt, target.ucO7, r))
            {
                targetStartTouches = true;
                targetParam = 0d;
                targetPnt = target.ucO7;
            }

            if (targetParam > 0.99 || lrVk.hrVA.pnXl(pnt, target.UcOj, r))
            {
                targetEndTouches = true;
                targetParam = 1d;
                targetPnt = target.UcOj;
            }

            return new Trxu.xrx6[]
            {
                new Trxu.xrx6(source, param, pnt),
                new Trxu.xrx6(target, targetParam, targetPnt)
            };
        }

        /// <summary>
        /// Returns the two offset copies at distance a, then a segment joining their ends and one
        /// joining their starts.
        /// </summary>
        internal override GrxU.urxJ[] NFW6(double a)
        {
            GrxU.urxJ left = jFWb(a, true);
            GrxU.urxJ right = jFWb(a, false);
            return new GrxU.urxJ[]
            {
                left,
                right,
                new Trxq(left.UcOj, right.UcOj),
                new Trxq(left.ucO7, right.ucO7)
            };
        }

        internal override double Length()
        {
            return FcOx().VcjF();
        }

        /// <summary>
        /// Splits at p into start–p and p–end, copying five properties onto each part; p is not
        /// checked to lie on the segment.
        /// </summary>
        internal IEnumerable<GrxU.urxJ> TcOs(irxv.srxh p)
        {
            Trxq first = new Trxq(ucO7, p);
            first.TcO2 = TcO2;
            first.PcOq = PcOq;
            first.dcOi = dcOi;
            first.acO3 = acO3;
            first.WcOY = WcOY;

            Trxq second = new Trxq(p, UcOj);
            second.TcO2 = TcO2;
            second.PcOq = PcOq;
            second.dcOi = dcOi;
            second.acO3 = acO3;
            second.WcOY = WcOY;

            List<Trxq> lst = new List<Trxq>();
            lst.Add(first);
            lst.Add(second);
            return lst;
        }

        internal override vrSc.FrSL MFQ7(irxv.srxh stroke)
        {
            return new vrSc.FrSL(ucO7 - stroke, UcOj - stroke, true, true);
        }

        public override ShapeGeometry.ShapePath.PathSegment xFQx()
        {
            return new ShapeGeometry.ShapePath.LineSegment(ucO7, UcOj);
        }

        /// <summary>
        /// Bounds are computed once from both endpoints into IcOr while Kc7H() reports it unset,
        /// then reused.
        /// </summary>
        public override DrxM.prxs XFQV()
        {
            if (IcOr.Kc7H())
            {
                irxv.srxh[] array = new irxv.srxh[2]
                {
                    ucO7,
                    UcOj
                };

                IcOr = lrVk.hrVA.dnXe(array);
            }

            return IcOr;
        }
    }
}
