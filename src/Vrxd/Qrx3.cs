/*
 * Models a circular arc as a center, a radius, start and end points, their angles about the center
 * in [-pi, pi], and a clockwise flag. Positions along the arc run from 0 at the start to 1 at the
 * end. JcOw and AngleToPosition convert between these positions and angles, and most other methods
 * build on them: point lookup, tangents, length, bounds, splitting, offsetting, and intersection
 * with lines and other arcs. The stored angles must match the endpoints and the center.
 * Constructors, UpdateCenter and UcOD keep them in line; the other code assumes they are correct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using BrxG;
using DrxM;
using GrxU;
using irxv;
using lrVk;
using MathUtilities;
using rrKG;
using Trxu;
using static ShapeGeometry.ShapePath;
using vrSc;
using vrx0;

namespace Vrxd
{
    public class Qrx3 : urxJ
    {
        #region 字段

        /// <summary>
        /// 圆弧圆心
        /// </summary>
        public srxh WcOX;

        /// <summary>
        /// 圆弧半径
        /// </summary>
        public double UcOB;

        /// <summary>
        /// 起止点和中心的夹角，[-pi, pi]
        /// </summary>
        public double dcOb, hcON;

        /// <summary>
        /// false逆时针 true顺时针
        /// </summary>
        public bool ycO0;

        internal static Qrx3 Iifx;

        #endregion

        #region 创建

        /// <summary>
        /// Returns the same arc traced the other way. Endpoints and angles are swapped and the
        /// direction flag is inverted, while center, radius and the two copied base values stay the
        /// same.
        /// </summary>
        public override CrxQ VFQb()
        {
            var rres = new Qrx3();
            rres.UcOj = ucO7;
            rres.ucO7 = UcOj;
            rres.TcO2 = TcO2;
            rres.UcOB = UcOB;
            rres.dcOb = hcON;
            rres.hcON = dcOb;
            rres.ycO0 = !ycO0;
            rres.WcOX = WcOX;
            rres.PcOq = PcOq;
            return rres;
        }

        /// <summary>
        /// Used by the copy, offset and split methods, which fill in every field themselves,
        /// including angles that are not recomputed from the points.
        /// </summary>
        private Qrx3()
        {
            FcOg = false;
        }

        public Qrx3(srxh start, srxh end, srxh center, double _radius, bool clockwise)
        {
            FcOg = false;
            ucO7 = start;
            UcOj = end;
            WcOX = center;
            UcOB = _radius;
            ycO0 = clockwise;

            // A radius within 1e-5 of zero has no usable direction from the center, so both angles
            // are set to 0 rather than taken from Atan2 of a near-zero vector.
            if (MathExtensions.IsZero(_radius, 0.00001))
            {
                dcOb = 0;
                hcON = 0;
            }
            else
            {
                dcOb = Math.Atan2(ucO7.Y - WcOX.Y, ucO7.X - WcOX.X);
                hcON = Math.Atan2(UcOj.Y - WcOX.Y, UcOj.X - WcOX.X);
            }
        }

        #endregion

        #region 重写父类

        internal override void eFQs(srxh value)
        {
            UcOj = value;
            UpdateCenter();
            base.eFQs(value);
        }

        /// <summary>
        /// Moving the start point keeps the radius and direction and recomputes the center and
        /// angles from the new chord.
        /// </summary>
        internal override void uFQk(srxh value)
        {
            ucO7 = value;
            UpdateCenter();
            base.eFQs(value);
        }

        /// <summary>
        /// Only points pass through transform; radius and direction are reused as given, and the
        /// constructor derives the new angles from the transformed points.
        /// </summary>
        public override CrxQ iFQi(Func<srxh, srxh> transform)
        {
            var res = new Qrx3(transform(ucO7), transform(UcOj),
                transform(WcOX), UcOB, ycO0);
            res.TcO2 = TcO2;
            return res;
        }

        #endregion

        /// <summary>
        /// 根据起止点坐标和半径重新求圆弧中心点
        /// </summary>
        private void UpdateCenter()
        {
            // The center is rebuilt from the chord, the radius and the direction. With chord (0,0)
            // to (2,0), the code gives dis 4 (treated as the squared chord length). With radius
            // sqrt(2), offwidth is sqrt((2 - 1) / 4) = 0.5, which scales perp away from the
            // midpoint (1,0).
            var chord = UcOj - ucO7;
            var perp = chord.IcjR(ycO0);
            var middle = lrVk.hrVA.HnX9(ucO7, UcOj, 0.5);
            double dis = chord.Vcji();
            // A radius shorter than half the chord makes the square root argument negative, so
            // Math.Sqrt returns NaN and the center becomes NaN.
            double offwidth = Math.Sqrt((UcOB * UcOB - dis / 4) / dis);
            WcOX = new srxh(middle.X - offwidth * perp.X, middle.Y - offwidth * perp.Y);

            // Angles are refreshed after the center moves, so that position and containment tests
            // measure from the new center.
            dcOb = Math.Atan2(ucO7.Y - WcOX.Y, ucO7.X - WcOX.X);
            hcON = Math.Atan2(UcOj.Y - WcOX.Y, UcOj.X - WcOX.X);
        }

        /// <summary>
        /// Builds a concentric arc at the given distance. The endpoints move along their radii and
        /// the angles are kept. When the distance exceeds the radius on the side where the radius
        /// would shrink, the result comes from a straight Trxq between the endpoints instead.
        /// </summary>
        public override urxJ jFWb(double distance, bool reverse)
        {
            if (distance > UcOB && (ycO0 ^ reverse))
            {
                return new Trxq(ucO7, UcOj).jFWb(distance, reverse);
            }
            double offset = distance;
            if (reverse)
            {
                offset = -distance;
            }

            // Each endpoint shifts by its radius vector times offset/radius. For a
            // counterclockwise arc of radius 10 with distance 2, scale is 0.2: the start at (10,0)
            // from the center moves to (12,0), and the new radius is 12.
            var scale = offset / UcOB;
            var startShift = UcOQ(WcOX, ucO7, scale); // 起点投影
            var endShift = UcOQ(WcOX, UcOj, scale); // 终点投影

            var res = new Qrx3()
            {
                FcOg = false,
                WcOX = this.WcOX,
                ycO0 = this.ycO0,
                dcOb = this.dcOb,
                hcON = this.hcON
            };

            if (!ycO0)
            {
                res.ucO7 = this.ucO7 + startShift;
                res.UcOj = this.UcOj + endShift;
                res.UcOB = Math.Abs(this.UcOB + offset);
            }
            else
            {
                res.ucO7 = this.ucO7 - startShift;
                res.UcOj = this.UcOj - endShift;
                res.UcOB = Math.Abs(this.UcOB - offset);
            }
            return res;
        }

        /// <summary>
        /// Returns the vector from p1 to p2 multiplied by scale.
        /// </summary>
        public static srxh UcOQ(srxh p1, srxh p2, double scale)
        {
            return (p2 - p1) * scale;
        }

        #region 路径
        public override Quaratia.Platform.Drawing.PathDataType HFW8()
        {
            return Quaratia.Platform.Drawing.PathDataType.TrueArc;
        }

        #endregion

        #region 计算圆弧点

        /// <summary>
        /// Exact equality with an endpoint short-cuts to 0 or 1. Any other point is placed by its
        /// angle about the center, so points off the circle map by direction alone.
        /// </summary>
        internal override double XFWi(srxh p)
        {
            if (p == ucO7)
            {
                return 0.0;
            }
            if (p == UcOj)
            {
                return 1.0;
            }
            double angle = Math.Atan2(p.Y - WcOX.Y, p.X - WcOX.X);
            return AngleToPosition(angle);
        }

        /// <summary>
        /// Unlike XFWi, this method always goes through the angle and then snaps results within
        /// 1e-5 of 0 or 1 to those exact values.
        /// </summary>
        internal double LcOL(srxh p)
        {
            double angle = Math.Atan2(p.Y - WcOX.Y, p.X - WcOX.X);
            double position = AngleToPosition(angle);
            if (MathExtensions.IsZero(position, 1E-05))
            {
                return 0.0;
            }
            if (MathExtensions.IsOne(position, 1E-05))
            {
                return 1.0;
            }
            return position;
        }

        // 弧线是否跨越 ±pi
        private bool WrapsAround()
        {
            // The arc crosses the ±pi seam when a counterclockwise arc ends at a lower angle than
            // it starts, or a clockwise arc ends at a higher one.
            return (ycO0 ^ (hcON < dcOb));
        }

        /* 圆上点角度映射为弧上位置参数 */
        private double AngleToPosition(double angle)
        {
            // Turns an angle into a position by dividing the angle travelled from the start by the
            // arc's signed span. Example: a counterclockwise arc from 3pi/4 to -3pi/4 wraps. For
            // the angle pi, delta is pi/4 and span is -3pi/4 + 2pi - 3pi/4 = pi/2, giving 0.5.
            if (MathExtensions.IsClose(angle, dcOb, 1E-05))
            {
                return 0.0;
            }
            if (MathExtensions.IsClose(angle, hcON, 1E-05))
            {
                return 1.0;
            }

            double delta, span;
            if (WrapsAround())
            {
                double unwrapped = angle;
                // Angles below both ends lie past the seam, so 2pi is added to put them on the
                // same unwrapped scale as the span.
                if (angle < hcON && angle < dcOb)
                {
                    unwrapped = angle + 6.2831853071795862;
                }
                if (ycO0)
                {
                    double start = dcOb + 6.2831853071795862;
                    delta = unwrapped - start;
                    span = hcON - start;
                }
                else
                {
                    delta = unwrapped - dcOb;
                    span = hcON + 6.2831853071795862 - dcOb;
                }
            }
            else
            {
                delta = angle - dcOb;
                span = hcON - dcOb;
            }

            double position = delta / span;
            // Angles outside the arc give a position outside (0,1). The code then compares it with
            // the position one full turn away and keeps whichever lies nearer its end of the
            // range.
            if (position < 1.0 && position > 0.0)
            {
                return position;
            }

            double shifted = (delta < 0.0 ? delta + 6.2831853071795862 : delta - 6.2831853071795862) / span;
            double below, above;
            if (position < 0.0)
            {
                below = position;
                above = shifted;
            }
            else
            {
                above = position;
                below = shifted;
            }
            // Example: a counterclockwise arc from 0 to pi/2 and the angle -pi/4. The position is
            // -0.5 and the shifted one is 3.5. Since 2.5 is not below 0.5, the method returns
            // -0.5.
            return above - 1.0 < -below ? above : below;
        }

        /// <summary>
        /// 两圆交点, 不相交返回空数组
        /// </summary>
        private static srxh[] CircleIntersections(srxh point1, srxh point2, double r1, double r2,
            out double[] angle1, out double[] angle2)
        {
            // Intersects two full circles, using the law of cosines for the half-angle at point1.
            // Centers (0,0) and (2,0) with both radii 2 give cos = 4/8 = 0.5, a half-angle of
            // pi/3, and points (1, ±1.732). Separated or nested circles return empty arrays.
            srxh diff = point2 - point1;
            double distance = Math.Sqrt(diff.Vcji());
            if (distance > r1 + r2 || distance < Math.Abs(r1 - r2))
            {
                angle1 = new double[0];
                angle2 = new double[0];
                return new srxh[0];
            }
            double halfAngle = Math.Acos((distance * distance + r1 * r1 - r2 * r2) / (2.0 * distance * r1));
            double baseAngle = Math.Atan2(diff.Y, diff.X);

            // Angles are normalized through CcOM so that they match the [-pi, pi) range used by
            // ContainsAngle and AngleToPosition. The first point lies at baseAngle minus
            // halfAngle.
            double firstAngle = CcOM(baseAngle - halfAngle);
            srxh offset = new srxh(Math.Cos(firstAngle) * r1, Math.Sin(firstAngle) * r1);
            srxh first = point1 + offset;
            double firstOtherAngle = Math.Atan2(first.Y - point2.Y, first.X - point2.X);

            // A half-angle within 1e-5 of zero means the circles touch, so a single point is
            // returned.
            if (MathExtensions.IsZero(halfAngle, 0.00001))
            {
                angle1 = new double[] { firstAngle };
                angle2 = new double[] { firstOtherAngle };
                return new srxh[] { first };
            }

            double secondAngle = CcOM(baseAngle + halfAngle);
            offset = new srxh(Math.Cos(secondAngle) * r1, Math.Sin(secondAngle) * r1);
            srxh second = point1 + offset;
            double secondOtherAngle = Math.Atan2(second.Y - point2.Y, second.X - point2.X);

            angle1 = new double[] { firstAngle, secondAngle };
            angle2 = new double[] { firstOtherAngle, secondOtherAngle };
            return new srxh[] { first, second };
        }
        #endregion

        /// <summary>
        /// 圆弧与直线求交
        /// </summary>
        private List<xrx6[]> IntersectLine(Trxq line, bool ignoreBounds)
        {
            List<xrx6[]> res = new List<xrx6[]>();
            // Unless ignoreBounds is set, the method returns no hits when the arc's XFQV box and
            // the line's box fail the bc7g test.
            if (!ignoreBounds)
            {
                if (!XFQV().bc7g(line.XFQV()))
                {
                    return res;
                }
            }

            /* 投影点 */
            var projection = new CrKq(line.ucO7, line.UcOj);
            projection.Point = WcOX;
            double dis = projection.CnZf();/* 投影距离 */
            // dis is the center's distance from the line, as returned by CnZf. Beyond the radius
            // the infinite line misses the circle.
            if (dis > UcOB) // 不相交
            {
                return res;
            }

            srxh direction = line.FcOx();
            var dirLengthSq = direction.Vcji();
            // len scales the line direction so that foot ± offset lands on the circle, at sqrt(r²
            // - dis²) along the line when Vcji is the squared length of direction.
            double len = Math.Sqrt((UcOB * UcOB - dis * dis) / dirLengthSq);
            srxh foot = projection.HnZA();/* 垂足 */
            srxh offset = line.FcOx() * len;
            srxh first = foot + offset;
            srxh fromCenter = first - WcOX;
            double angle = Math.Atan2(fromCenter.Y, fromCenter.X); // 交点角度
            prxs bounds = line.XFQV();

            // Each candidate is kept only if it lies within the line's bounding box and within the
            // arc's angle range, unless ignoreBounds is set.
            if (ignoreBounds || (DrxM.prxs.oc7n(first.X, first.X, bounds.Right, bounds.Left) &&
                DrxM.prxs.oc7n(first.Y, first.Y, bounds.Bottom, bounds.Top) && ContainsAngle(angle)))
            {
                srxh fromStart = first - line.ucO7;
                // linePos is the distance from the line start in units of the direction length. It
                // is negative when the point lies behind the start, judged by the sign of the dot
                // product.
                double linePos = Math.Sqrt(fromStart.Vcji() / dirLengthSq) * Math.Sign(fromStart * line.FcOx());
                res.Add(new xrx6[] {
                    new xrx6(this, AngleToPosition(angle), first),
                    new xrx6(line, linePos, first)
                });
            }

            srxh second = foot - offset;
            fromCenter = second - WcOX;
            angle = Math.Atan2(fromCenter.Y, fromCenter.X);

            if (ignoreBounds || (DrxM.prxs.oc7n(second.X, second.X, bounds.Right, bounds.Left) &&
                DrxM.prxs.oc7n(second.Y, second.Y, bounds.Bottom, bounds.Top) && ContainsAngle(angle)))
            {
                srxh fromStart = second - line.ucO7;
                double linePos = Math.Sqrt(fromStart.Vcji() / dirLengthSq) * Math.Sign(fromStart * line.FcOx());
                res.Add(new xrx6[] {
                    new xrx6(this, AngleToPosition(angle), second),
                    new xrx6(line, linePos, second)
                });
            }
            return res;
        }

        public override List<xrx6[]> MFWZ(urxJ other, bool flag, bool ignoreBounds, bool option = false)
        {
            // Dispatch uses exact runtime types, so subclasses of either type fall through. Any
            // other kind of segment yields null, not an empty list.
            if (other.GetType() == typeof(Qrx3))
            {
                return IntersectArc((Qrx3)other, ignoreBounds);
            }
            else if (other.GetType() == typeof(Trxq))
            {
                return IntersectLine((Trxq)other, ignoreBounds);
            }

            return null;
        }

        /// <summary>
        /// 两个圆弧求交
        /// </summary>
        private List<xrx6[]> IntersectArc(Qrx3 p, bool ignoreBounds)
        {
            List<xrx6[]> res = new List<xrx6[]>();
            // An arc compared with the same instance reports no intersections.
            if (this == p)
            {
                return res;
            }
            if (!ignoreBounds)
            {
                if (!XFQV().bc7g(p.XFQV()))
                {
                    return res;
                }
            }
            double[] angle1;
            double[] angle2;
            srxh[] s = CircleIntersections(WcOX, p.WcOX, UcOB, p.UcOB, out angle1, out angle2);
            // The angle arrays are indexed in step with the points, so angle1[i] and angle2[i]
            // describe s[i] on each circle.
            for (int i = 0; i < s.Length; i++)
            {
                if (ignoreBounds || (this.ContainsAngle(angle1[i]) && p.ContainsAngle(angle2[i])))
                {
                    res.Add(new xrx6[] {
                        new xrx6(this, AngleToPosition(angle1[i]), s[i]),
                        new xrx6(p, p.AngleToPosition(angle2[i]), s[i])
                    });
                }
            }
            return res;
        }

        /* 
         arc相交要考虑边界重合问题
         */
        internal override xrx6[] MFQA(CrxQ obj, double step, ref bool isBorder)
        {
            // Finds where two arcs lie on top of each other. It returns the four bounding
            // positions, this arc's pair first and the other's pair second, or an empty array when
            // the arcs do not overlap.
            List<xrx6[]> hits = new List<xrx6[]>();
            if (obj.HFW8() != Quaratia.Platform.Drawing.PathDataType.TrueArc)
            {
                return new xrx6[0];
            }
            if (!XFQV().bc7g(obj.XFQV()))
            {
                return new xrx6[0];
            }

            Qrx3 p = obj as Qrx3;
            bool startHit = false, endHit = false, otherStartHit = false, otherEndHit = false;

            // This arc's endpoints are tested against p first, with snapping to p's ends. Matches
            // also flag which of p's ends were reached, so those ends are not tested again below.
            xrx6[] hit = /* 起点 */ MatchEndpoint(this, p, step, true, true, ref startHit, ref otherStartHit, ref otherEndHit);
            if (hit != null)
            {
                hits.Add(hit);
            }
            hit = /* 终点 */ MatchEndpoint(this, p, step, false, true, ref endHit, ref otherStartHit, ref otherEndHit);
            if (hit != null)
            {
                hits.Add(hit);
            }
            // With fewer than two hits, p's unflagged endpoints are tested against this arc
            // without snapping. MatchEndpoint still returns this arc's entry first.
            if (hits.Count < 2)
            {
                if (!otherStartHit)
                {
                    hit = MatchEndpoint(p, this, step, true, false, ref otherStartHit, ref startHit, ref endHit);
                    if (hit != null)
                    {
                        hits.Add(hit);
                    }
                }
                if (!otherEndHit)
                {
                    hit = MatchEndpoint(p, this, step, false, false, ref otherEndHit, ref startHit, ref endHit);
                    if (hit != null)
                    {
                        hits.Add(hit);
                    }
                }
            }
            if (CrxQ.jcGV(startHit, endHit, otherStartHit, otherEndHit, hits) < 2)
            {
                return new xrx6[0];
            }
            if (hits.Count < 2)
            {
                return new xrx6[0];
            }

            CrxQ.RcGD(hits, out xrx6 first, out xrx6 second, out xrx6 third, out xrx6 fourth,
                out bool firstFlag, out bool secondFlag);

            // Both arcs are cut at their overlap positions, and the middle pieces are compared. If
            // the other middle crosses either offset of this middle at distance step, the arcs
            // only meet and do not run together.
            IEnumerable<CrxQ> thisParts = this.FcGX(
                new List<srxh> { first.pcOJ, second.pcOJ },
                new List<double> { first.YcOy, second.YcOy }, 0.5);
            IEnumerable<CrxQ> otherParts = obj.FcGX(
                new List<srxh> { third.pcOJ, fourth.pcOJ },
                new List<double> { third.YcOy, fourth.YcOy }, 0.5);
            Qrx3 thisMiddle = thisParts.ElementAt(1) as Qrx3;
            Qrx3 otherMiddle = otherParts.ElementAt(1) as Qrx3;
            urxJ reversedOffset = thisMiddle.jFWb(step, true);
            urxJ normalOffset = thisMiddle.jFWb(step, false);

            if (otherMiddle.MFWZ(reversedOffset, false, false, false).Any())
            {
                return new xrx6[0];
            }
            if (otherMiddle.MFWZ(normalOffset, false, false, false).Any())
            {
                return new xrx6[0];
            }

            // isBorder records whether the two flags from RcGD agree.
            isBorder = firstFlag == secondFlag;
            return new xrx6[] { first, second, third, fourth };
        }

        /// <summary>
        /// 端点落在另一圆弧上时返回位置对, 否则返回null
        /// </summary>
        private static xrx6[] MatchEndpoint(object iRs, object k1,
             double step, bool atStart, bool snapToEnds,
            ref bool hit, ref bool otherStartHit, ref bool otherEndHit)
        {
            srxh s;
            double sPos;
            srxh direction;
            if (atStart)
            {
                s = ((CrxQ)iRs).ucO7;
                sPos = 0;
                direction = ((CrxQ)iRs).WFQ8(0);
            }
            else
            {
                s = ((CrxQ)iRs).UcOj;
                sPos = 1;
                direction = ((CrxQ)iRs).WFQ8(1);
            }

            Qrx3 arc = (Qrx3)k1;
            srxh fromCenter = s - arc.WcOX;
            // The radial test uses VcjF of the vector from the center, compared against the radius
            // with tolerance step.
            if (!(Math.Abs(fromCenter.VcjF() - arc.UcOB) < step))
            {
                return null;
            }

            double k2Pos = ((urxJ)k1).XFWi(s);
            srxh k2Direction = ((CrxQ)k1).WFQ8(k2Pos);
            bool tangent = k2Pos > 0.0 && k2Pos < 1.0 && direction.bcjS(k2Direction, 0.0001);
            bool nearStart = lrVk.hrVA.pnXl(s, ((CrxQ)k1).ucO7, step);
            bool nearEnd = lrVk.hrVA.pnXl(s, ((CrxQ)k1).UcOj, step);
            if (!(tangent || nearStart || nearEnd))
            {
                return null;
            }

            hit = true;
            srxh k2 = ((CrxQ)k1).hFQZ(k2Pos);
            // Without snapping, k1's entry comes first. In MFQA this call has k1 as this arc, so
            // the result still lists this arc before p.
            if (!snapToEnds)
            {
                return new xrx6[] { new xrx6((CrxQ)k1, k2Pos, k2), new xrx6((CrxQ)iRs, sPos, s) };
            }
            // Snapping replaces the computed point with k1's exact endpoint and position. If both
            // ends are within step, the end wins because it is checked last.
            if (nearStart)
            {
                otherStartHit = true;
                k2 = ((CrxQ)k1).ucO7;
                k2Pos = 0;
            }
            if (nearEnd)
            {
                otherEndHit = true;
                k2 = ((CrxQ)k1).UcOj;
                k2Pos = 1;
            }
            return new xrx6[] { new xrx6((CrxQ)iRs, sPos, s), new xrx6((CrxQ)k1, k2Pos, k2) };
        }

        /// <summary>
        /// Builds the outline of a band around the arc at distance plen, using both offsets and
        /// lines that join their matching endpoints. If one side comes back null, the remaining
        /// side is joined to the center instead.
        /// </summary>
        internal override urxJ[] NFW6(double plen)
        {
            var normal = jFWb(plen, false);
            var reversed = jFWb(plen, true);
            if (normal != null)
            {
                if (reversed == null)
                {
                    return new urxJ[] { normal,
                        new Trxq(WcOX, normal.ucO7),
                        new Trxq(WcOX, normal.UcOj)};
                }
                else
                {
                    return new urxJ[] { normal, reversed,
                        new Trxq(reversed.ucO7, normal.ucO7),
                        new Trxq(reversed.UcOj, normal.UcOj)};
                }
            }
            return new urxJ[] { reversed,
                new Trxq(WcOX, reversed.ucO7),
                new Trxq(WcOX, reversed.UcOj)};
        }

        #region 点包含
        /// <summary>
        /// Classifies a point: 0 when it lies on the circle within the arc's range, otherwise -1 or
        /// 1. Inside the circle the sign follows only the direction. Outside, the sign comes from
        /// whether the point faces the arc's midpoint, inverted for clockwise arcs. Note that the
        /// on-circle test compares squared values.
        /// </summary>
        internal int ScOP(srxh p)
        {
            srxh fromCenter = p - WcOX;
            double distSq = fromCenter.Vcji();
            double radiusSq = UcOB * UcOB;
            if (MathExtensions.IsClose(radiusSq, distSq, 1e-05))
            {
                double position = XFWi(p);
                if (position >= 0.0 && position <= 1.0)
                {
                    return 0;
                }
            }
            if (radiusSq > distSq)
            {
                return ycO0 ? -1 : 1;
            }
            srxh middle = hFQZ(0.5) - WcOX;
            return ((middle * fromCenter > 0.0) ^ ycO0) ? -1 : 1;
        }
        #endregion

        #region 求曲线长度
        internal override double Length()
        {
            return this.PcOW() * this.UcOB;
        }
        #endregion

        /// <summary>
        /// Returns the unsigned sweep angle. For a counterclockwise arc from 3pi/4 to -3pi/4, the
        /// end becomes 5pi/4, giving pi/2.
        /// </summary>
        public double PcOW()
        {
            double start = dcOb;
            double end = hcON;
            if (WrapsAround())
            {
                if (start < end)
                {
                    start += 6.2831853071795862;
                }
                else
                {
                    end += 6.2831853071795862;
                }
            }
            return Math.Abs(start - end);
        }

        /// <summary>
        /// Maps a position to an angle by linear interpolation on the unwrapped span. Positions
        /// within 1e-5 of 0 or 1 return the stored angles exactly. On the arc from 3pi/4 to 5pi/4,
        /// the position 0.5 gives pi, which CcOM turns into -pi.
        /// </summary>
        internal double JcOw(double iRb)
        {
            if (MathExtensions.IsZero(iRb, 1E-05))
            {
                return dcOb;
            }
            if (MathExtensions.IsOne(iRb, 1E-05))
            {
                return hcON;
            }
            if (!WrapsAround())
            {
                return CcOM(dcOb + iRb * (hcON - dcOb));
            }
            if (ycO0)
            {
                double start = dcOb + 6.2831853071795862;
                return CcOM(start + iRb * (hcON - start));
            }
            double end = hcON + 6.2831853071795862;
            return CcOM(dcOb + iRb * (end - dcOb));
        }

        /// <summary>
        /// Normalizes to [-pi, pi). For 3pi/2, floor(0.75 + 0.5) = 1 gives -pi/2; pi itself maps to
        /// -pi.
        /// </summary>
        public static double CcOM(double aFR)
        {
            double num = Math.Floor(aFR / 6.2831853071795862 + 0.5);
            return aFR - num * 2.0 * Math.PI;
        }

        /// <summary>
        /// 返回方向
        /// </summary>
        internal override srxh WFQ8(double qw)
        {
            // The tangent is the radius direction turned +90 degrees for counterclockwise travel
            // and -90 degrees for clockwise, and its length is 1.
            double angle = JcOw(qw);
            double offset = ycO0 ? -1.5707963267948966 : 1.5707963267948966;
            return new srxh(Math.Cos(angle + offset), Math.Sin(angle + offset));
        }

        internal override srxh lFQ6(double scale)
        {
            return WFQ8(scale);
        }

        /// <summary>
        /// 是否包含在弧段范围角度内
        /// </summary>
        private bool ContainsAngle(double angpos)
        {
            // Inclusive test with a 1e-5 tolerance at both ends. Angles must be in the same [-pi,
            // pi] frame as the stored ones. When start and end coincide, only an angle near the
            // start counts.
            if (MathExtensions.IsClose(hcON, dcOb, 1E-05))
            {
                return MathExtensions.IsClose(dcOb, angpos, 1E-05);
            }

            if (ycO0)
            {
                bool beforeStart = angpos < dcOb || MathExtensions.IsClose(angpos, dcOb, 1E-05);
                bool afterEnd = angpos > hcON || MathExtensions.IsClose(angpos, hcON, 1E-05);
                // A clockwise arc with end below start is not wrapped and needs both conditions. A
                // wrapped one covers the two outer ranges, so either condition is enough. The
                // counterclockwise case below mirrors this.
                if (hcON < dcOb)
                {
                    return beforeStart && afterEnd;
                }
                return beforeStart || afterEnd;
            }

            bool afterStart = angpos > dcOb || MathExtensions.IsClose(angpos, dcOb, 1E-05);
            bool beforeEnd = angpos < hcON || MathExtensions.IsClose(angpos, hcON, 1E-05);
            if (hcON > dcOb)
            {
                return afterStart && beforeEnd;
            }
            return afterStart || beforeEnd;
        }

        internal override srxh hFQZ(double a)
        {
            double num = JcOw(a);
            return WcOX + new srxh(Math.Cos(num) * UcOB, Math.Sin(num) * UcOB);
        }

        /// <summary>
        /// Builds an FrSL from the vectors running from d3r to each endpoint. A point strictly
        /// inside the circle gets false and the inverted direction flag; any other point gets true
        /// and true.
        /// </summary>
        internal override FrSL MFQ7(srxh d3r)
        {
            srxh fromCenter = d3r - WcOX;
            if (fromCenter.Vcji() < UcOB * UcOB)
            {
                return new FrSL(ucO7 - d3r, UcOj - d3r, false, !ycO0);
            }
            return new FrSL(ucO7 - d3r, UcOj - d3r, true, true);
        }

        /// <summary>
        /// Splits the arc into pieces that do not cross the x or y axis through the center. A
        /// wrapped arc is first cut at angle pi. The half that continues past the seam has its
        /// boundary angle set to -pi, so each half is non-wrapped before the quadrant splits.
        /// </summary>
        public IEnumerable<Qrx3> KcOH()
        {
            if (WrapsAround())
            {
                srxh a = new srxh(WcOX.X - UcOB, WcOX.Y);
                List<Qrx3> b = this.UcOD(a, Math.PI).ToList();
                if (ycO0)
                {
                    b[0].hcON = -Math.PI;
                }
                else
                {
                    b[1].dcOb = -Math.PI;
                }
                List<Qrx3> list = b[0].SplitAtQuadrants().ToList();
                list.AddRange(b[1].SplitAtQuadrants());
                return list;
            }
            return SplitAtQuadrants();
        }

        private IEnumerable<Qrx3> SplitAtQuadrants()
        {
            Qrx3 a = this;
            // Cuts are tried in travel order, ascending for counterclockwise and descending for
            // clockwise. Each cut splits the remaining piece, so the final piece is always the
            // tail and at most four pieces result.
            var order = !ycO0 ? new int[] { -1, 0, 1 } : new int[] { 1, 0, -1 };
            /* 按特定顺序拆分角度 */
            List<Qrx3> res = new List<Qrx3>();
            for (int i = 0; i < 3; ++i)
            {
                double splitAngle = Math.PI * order[i] / 2.0;
                if (a.ContainsAngle(splitAngle))
                {
                    /* 生成分割点坐标 */
                    srxh v = order[i] == -1 ? new srxh(WcOX.X, WcOX.Y - UcOB) : order[i] == 1
                        ? new srxh(WcOX.X, WcOX.Y + UcOB) : new srxh(WcOX.X + UcOB, WcOX.Y);
                    var clist = a.UcOD(v, splitAngle).ToList();
                    a = clist[1]; /* 剩余的圆弧数据 */
                    res.Add(clist[0]); /* 记录分割的圆弧数据 */
                }
            }
            res.Add(a); /* 记录边界的圆弧数据 */
            return res;
        }

        internal IEnumerable<Qrx3> UcOD(srxh splitPoint, double splitAngle = double.NaN)
        {
            // Uses the given angle when supplied, otherwise the angle of the split point about the
            // center. The point is not checked against the arc.
            double num = (!MathExtensions.IsNaN(splitAngle) ? splitAngle : Math.Atan2(splitPoint.Y - WcOX.Y, splitPoint.X - WcOX.X));
            Qrx3 first = new Qrx3
            {
                FcOg = false,
                ucO7 = this.ucO7,
                UcOj = splitPoint,
                WcOX = WcOX,
                UcOB = UcOB,
                ycO0 = ycO0,
                dcOb = this.dcOb,
                hcON = num,
                TcO2 = this.TcO2,
                PcOq = this.PcOq,
                dcOi = this.dcOi,
                acO3 = this.acO3,
                WcOY = this.WcOY
            };
            Qrx3 second = new Qrx3
            {
                FcOg = false,
                ucO7 = splitPoint,
                UcOj = this.UcOj,
                WcOX = WcOX,
                UcOB = UcOB,
                ycO0 = ycO0,
                dcOb = num,
                hcON = this.hcON,
                TcO2 = this.TcO2,
                PcOq = this.PcOq,
                dcOi = this.dcOi,
                acO3 = this.acO3,
                WcOY = this.WcOY
            };
            return new List<Qrx3> { first, second };
        }

        public override PathSegment xFQx()
        {
            // The arc is described by its bounding square (top-left corner at center minus radius,
            // side equal to the diameter), the start angle in degrees, and a sweep that is
            // negative for clockwise arcs.
            double x = WcOX.X - UcOB;
            double y = WcOX.Y - UcOB;
            double width = MathExtensions.ToDegrees(PcOW());
            double diameter = UcOB * 2.0;
            double startAngle = MathExtensions.ToDegrees(dcOb);
            double sweepAngle = ycO0 ? -width : width;
            return new ArcSegment(x, y, diameter, diameter, startAngle, sweepAngle);
        }

        /// <summary>
        /// 角度跨越范围
        /// </summary>
        internal double fcOp()
        {
            // Measures the span in the direction of travel by moving the lower-bound angle down by
            // whole turns. For a clockwise arc from 0 to -pi/2, the result is pi/2, and equal
            // angles give 0.
            double from, to;
            if (ycO0)
            {
                to = dcOb;
                from = hcON;
            }
            else
            {
                to = hcON;
                from = dcOb;
            }

            while (from > to)
            {
                from -= 6.2831853071795862;
            }

            return to - from;
        }

        public override prxs XFQV()
        {
            double iRt, UOt, y2, y1;

            /* 返回缓存矩形 */
            if (!IcOr.Kc7H())
            {
                return IcOr;
            }

            // The box starts from the two endpoints and is widened to the circle's extreme on each
            // axis direction the arc passes. Both pi and -pi are checked because either value can
            // mark the leftmost point.
            global::MathUtilities.MathExtensions.MinMax(ucO7.X, UcOj.X, out iRt, out UOt);
            global::MathUtilities.MathExtensions.MinMax(ucO7.Y, UcOj.Y, out y2, out y1);

            if (ContainsAngle(0.0))
            {
                UOt = UcOB + WcOX.X;
            }
            if (ContainsAngle(Math.PI / 2))
            {
                y1 = UcOB + WcOX.Y;
            }
            if (ContainsAngle(Math.PI) || ContainsAngle(-Math.PI))
            {
                iRt = WcOX.X - UcOB;
            }
            if (ContainsAngle(-Math.PI / 2))
            {
                y2 = WcOX.Y - UcOB;
            }

            IcOr = new prxs(new srxh(iRt, y2), UOt - iRt, y1 - y2); // 求极小矩形
            return IcOr;
        }

        /// <summary>
        /// Builds a full circle from four quarter arcs that join end to start. With clockwise
        /// false, they run from the point at angle -pi/2 through 0, pi/2 and pi back to -pi/2.
        /// </summary>
        public static List<urxJ> bcOv(srxh center, double radius, bool clockwise)
        {
            double poffX = clockwise ? radius : -radius;
            srxh sidePoint = new srxh(center.X + poffX, center.Y);
            srxh oppositePoint = new srxh(center.X - poffX, center.Y);
            srxh topPoint = new srxh(center.X, center.Y - radius);
            srxh bottomPoint = new srxh(center.X, center.Y + radius);
            List<urxJ> arcs = new List<urxJ>();
            arcs.Add(new Qrx3(topPoint, oppositePoint, center, radius, clockwise));
            arcs.Add(new Qrx3(oppositePoint, bottomPoint, center, radius, clockwise));
            arcs.Add(new Qrx3(bottomPoint, sidePoint, center, radius, clockwise));
            arcs.Add(new Qrx3(sidePoint, topPoint, center, radius, clockwise));
            return arcs;
        }

        /// <summary>
        /// GifS reports whether the static Iifx is null, and Oif8 returns that same instance.
        /// </summary>
        internal static bool GifS() => Iifx == null;
        internal static Qrx3 Oif8() => Iifx;
    }
}
