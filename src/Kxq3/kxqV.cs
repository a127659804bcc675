/*
 * Represents a circular arc segment of a path: it keeps its start and end points (kWTe, VWT5),
 * center IW07, radius sW0o, the Atan2 angles of both endpoints (nW08, wW0d) and a direction flag
 * yW09. A progress value t in [0,1] maps to an angle through jW0G, and AngleToProgress maps back.
 * Point, tangent, length, bounds, splitting, offsetting and intersection all build on that
 * mapping. The two angles must stay consistent with the endpoints and center, so every constructor
 * or endpoint setter either computes them or calls UpdateCenter.
 */
using Quaratia.Platform.Drawing;
using NxqP;
using Oxq5;
using System;
using System.Collections.Generic;
using System.Linq;
using vxqL = global::Geometry.Vector2D;
using gxqi;
using Shared.Numerics;
using lxqe;
using hxAP;
using exQj;
using Bxqr;
using rxAc;
using Gxa9;
using VxDz;

namespace Kxq3 {
    /// <summary>
    /// Arc segment that goes from kWTe to VWT5 around IW07. When yW09 is set, the angle decreases
    /// along the arc; otherwise it increases, as xCxM's tangent shows.
    /// </summary>
    public class kxqV : Axqg {
        /// <summary>
        /// Center of the circle. The radius-only constructor and the endpoint setters derive it
        /// through UpdateCenter.
        /// </summary>
        public vxqL IW07;
        /// <summary>
        /// Radius. The center and both angles are computed from it, and NCxD and BW0C copy it
        /// unchanged.
        /// </summary>
        public double sW0o;
        /// <summary>
        /// Atan2 angle of kWTe about the center, in (-π, π]. It is the angle at progress 0.
        /// </summary>
        public double nW08;
        /// <summary>
        /// Atan2 angle of VWT5 about the center. It is the angle at progress 1.
        /// </summary>
        public double wW0d;
        /// <summary>
        /// Direction flag. When it is set, the angle decreases along the arc and the tangent is the
        /// radial angle minus π/2.
        /// </summary>
        public bool yW09;

        /// <summary>
        /// Returns the reversed arc: the endpoints and the two angles swap, and the direction flag
        /// flips, so the same circle is traced backwards. The center, radius, wWTS and sWTU are
        /// copied.
        /// </summary>
        public override mxqK SCxP() {
            var arc = new kxqV();
            arc.kWTe = VWT5;
            arc.VWT5 = kWTe;
            arc.wWTS = wWTS;
            arc.sW0o = sW0o;
            arc.nW08 = wW0d;
            arc.wW0d = nW08;
            arc.yW09 = !yW09;
            arc.IW07 = IW07;
            arc.sWTU = sWTU;
            return arc;
        }
        private kxqV() {
            kWTn = false;
        }
        /// <summary>
        /// When the radius is near zero both endpoints sit at the center, so Atan2 gives no useful
        /// angle and both angles are set to 0.
        /// </summary>
        public kxqV(vxqL p1, vxqL p2, vxqL center, double radius, bool cw) {
            kWTn = false;
            kWTe = p1;
            VWT5 = p2;
            IW07 = center;
            sW0o = radius;
            yW09 = cw;
            if (NumberExtensions.IsZero(radius, 1e-05)) {
                nW08 = 0d;
                wW0d = 0d;
            } else {
                nW08 = Math.Atan2(kWTe.Y - IW07.Y, kWTe.X - IW07.X);
                wW0d = Math.Atan2(VWT5.Y - IW07.Y, VWT5.X - IW07.X);
            }
        }
        /// <summary>
        /// Keeps the given radius and direction and has UpdateCenter find the center and angles
        /// from the chord.
        /// </summary>
        internal kxqV(vxqL p1, vxqL p2, double radius, bool cw) {
            kWTn = false;
            kWTe = p1;
            VWT5 = p2;
            sW0o = radius;
            yW09 = cw;
            UpdateCenter();
        }
        /// <summary>
        /// Moves the end point, then recomputes the center and angles from the kept radius and
        /// direction.
        /// </summary>
        internal override void PCx6(vxqL p) {
            VWT5 = p;
            UpdateCenter();
            base.PCx6(p);
        }
        /// <summary>
        /// Moves the start point, then rebuilds the center and angles the same way.
        /// </summary>
        internal override void LCx4(vxqL p) {
            kWTe = p;
            UpdateCenter();
            base.PCx6(p);
        }
        /// <summary>
        /// Maps the endpoints and center through f, and the public constructor recomputes the
        /// angles. The radius is copied rather than recomputed, so the result matches f's image
        /// only when f preserves distances.
        /// </summary>
        public override mxqK NCxD(Func<vxqL, vxqL> f) {
            var newArc = new kxqV(f(kWTe), f(VWT5), f(IW07), sW0o, yW09);
            newArc.wWTS = wWTS;
            return newArc;
        }
        /// <summary>
        /// The center lies on the chord's perpendicular bisector. Which side it falls on is chosen
        /// through the direction flag passed to Perpendicular.
        /// </summary>
        private void UpdateCenter() {
            // startVec is the chord, and chordLength holds its squared length. For example, the
            // chord (2,0) gives 4.
            var startVec = (VWT5 - kWTe);
            var chordLength = startVec.LengthSquared();

            var perp = startVec.Perpendicular(yW09);

            var halfWay = dxQC.hmr4(kWTe, VWT5, 0.5);

            // H is the midpoint-to-center distance divided by the chord length, so scaling a
            // perpendicular of the chord's length by H reaches the center. For example, the chord
            // (0,0)-(2,0) with radius √2 gives H = sqrt((2 - 1) / 4) = 0.5, and 0.5 × |(0,±2)| =
            // 1. If the radius is under half the chord, the square root gives NaN.
            var H = Math.Sqrt((sW0o * sW0o - chordLength / 4) / chordLength);

            IW07 = new vxqL(halfWay.X - H * perp.X, halfWay.Y - H * perp.Y);
            nW08 = Math.Atan2(kWTe.Y - IW07.Y, kWTe.X - IW07.X);
            wW0d = Math.Atan2(VWT5.Y - IW07.Y, VWT5.X - IW07.X);
        }
        /// <summary>
        /// Offsets the arc by distance r, with o choosing the side. When the offset would pass
        /// beyond the center (r &gt; radius on the side that shrinks), the chord is offset as a
        /// straight segment instead.
        /// </summary>
        public override Axqg xChP(double r, bool o) {
            if (r > sW0o && (yW09 ^ o)) {
                return new txql(kWTe, VWT5).xChP(r, o);
            }
            double newR;
            if (o) {
                newR = -r;
            } else {
                newR = r;
            }

            // theta is a scale factor, not an angle: the center-to-endpoint vector times newR /
            // radius has length |newR|. So each endpoint moves radially and the endpoint angles
            // stay valid.
            var theta = newR / sW0o;
            var p1 = AW0x(IW07, kWTe, theta);
            var p2 = AW0x(IW07, VWT5, theta);
            var s = new kxqV() {
                kWTn = false,
                IW07 = IW07,
                yW09 = yW09,
                nW08 = nW08,
                wW0d = wW0d,
            };
            // The sign depends on the flag so that the same o moves to the same side for both
            // directions. For example, with radius 5, r = 1, o false and flag clear, newR = 1, the
            // endpoints move 1 outward, and the new radius is 6.
            if (!yW09) {
                s.kWTe = kWTe + p1;
                s.VWT5 = VWT5 + p2;
                s.sW0o = Math.Abs(sW0o + newR);
            } else {
                s.kWTe = kWTe - p1;
                s.VWT5 = VWT5 - p2;
                s.sW0o = Math.Abs(sW0o - newR);
            }

            return s;
        }
        public static vxqL AW0x(vxqL center, vxqL p, double theta) {
            var vec = p - center;
            return vec * theta;
        }
        public override PathDataType hChM() {
            return PathDataType.TrueArc;
        }
        /// <summary>
        /// Exact endpoint matches return 0 or 1 directly. Other points are converted by their angle
        /// and are not clamped, so points off the arc can give values outside [0,1].
        /// </summary>
        internal override double KChD(vxqL p) {
            if (p == kWTe) {
                return 0;
            } else if (p == VWT5) {
                return 1;
            }

            var theta = Math.Atan2(p.Y - IW07.Y, p.X - IW07.X);
            return AngleToProgress(theta);
        }
        /// <summary>
        /// Same angle-to-progress mapping, but results within 1e-5 of 0 or 1 snap to those values.
        /// </summary>
        internal double EW0a(vxqL p) {
            var theta = Math.Atan2(p.Y - IW07.Y, p.X - IW07.X);

            var ratio = AngleToProgress(theta);
            if (NumberExtensions.IsZero(ratio, 1e-05)) {
                return 0;
            }
            if (NumberExtensions.IsOne(ratio, 1e-05)) {
                return 1;
            }
            return ratio;
        }
        /// <summary>
        /// True when going from the start angle to the end angle in the arc's direction crosses the
        /// ±π cut of Atan2. Without the flag, that happens when the end angle is below the start
        /// angle. With the flag, it happens when the end angle is not below the start angle.
        /// </summary>
        private bool WrapsAround() {
            return yW09 ^ (wW0d < nW08);
        }
        /// <summary>
        /// Converts an Atan2 angle to progress. A wrapping arc is first unwrapped by adding 2π to
        /// one bound, and to theta when it lies below both.
        /// </summary>
        private double AngleToProgress(double theta) {
            if (NumberExtensions.IsNear(theta, nW08, 1e-05)) {
                return 0;
            }
            if (NumberExtensions.IsNear(theta, wW0d, 1e-05)) {
                return 1;
            }
            double sweep, sTotal;
            if (WrapsAround()) {
                var angle = (theta < wW0d && theta < nW08) ? theta + 2 * Math.PI : theta;
                if (yW09) {
                    var sStart = nW08 + 2 * Math.PI;
                    sweep = angle - sStart;
                    sTotal = wW0d - sStart;
                } else {
                    var sEnd = wW0d + 2 * Math.PI;
                    sweep = angle - nW08;
                    sTotal = sEnd - nW08;
                }
            } else {
                sweep = theta - nW08;
                sTotal = wW0d - nW08;
            }
            // Inside (0,1) the ratio is returned as is. Otherwise the alternative 2π away is
            // computed and the value nearer the range wins. For example, start 0, end π/2, no flag
            // and theta -0.1 give ratio -0.064 and alternative 3.94, and -0.064 is returned.
            var ratio = sweep / sTotal;
            if (ratio > 0 && ratio < 1) {
                return ratio;
            }
            var wrapped = (sweep < 0 ? sweep + 2 * Math.PI : sweep - 2 * Math.PI) / sTotal;
            double below, above;
            if (ratio < 0) {
                below = ratio;
                above = wrapped;
            } else {
                above = ratio;
                below = wrapped;
            }
            if (above - 1 < -below) {
                return above;
            }
            return below;
        }
        /// <summary>
        /// Intersects two full circles and returns the points with their angles seen from center1
        /// (a1) and center2 (a2), as parallel arrays. The law of cosines gives theta, the angle at
        /// center1 between the center line and each intersection. Circles farther apart than r1 +
        /// r2 give empty arrays.
        /// </summary>
        private static vxqL[] CircleIntersections(vxqL center1, vxqL center2, double r1, double r2, out double[] a1, out double[] a2) {
            var shift = center2 - center1;
            var d = Math.Sqrt(shift.LengthSquared());
            if (d > r1 + r2) {
                a1 = new double[] { };
                a2 = new double[] { };
                return new vxqL[] { };
            }
            var theta = Math.Acos(((d * d) + (r1 * r1) - (r2 * r2)) / (2 * d * r1));
            var dTh = Math.Atan2(shift.Y, shift.X);

            var tan1 = eW0E(dTh + theta);
            var p1 = new vxqL(Math.Cos(tan1) * r1, Math.Sin(tan1) * r1);
            var p1_2 = center1 + p1;
            var th1 = Math.Atan2(p1_2.Y - center1.Y, p1_2.X - center1.X);
            // A zero theta means the circles touch, so a single point is returned instead of two
            // equal ones.
            if (global::Shared.Numerics.NumberExtensions.IsZero(theta, 1e-05)) {
                a1 = new double[] { th1 };
                a2 = new double[] { Math.Atan2(p1_2.Y - center2.Y, p1_2.X - center2.X) };
                return new vxqL[] { p1_2 };
            }
            var tan1_2 = eW0E(dTh - theta);
            var p2 = new vxqL(Math.Cos(tan1_2) * r1, Math.Sin(tan1_2) * r1);
            var p2_2 = center1 + p2;

            var th2 = Math.Atan2(p2_2.Y - center1.Y, p2_2.X - center1.X);
            a1 = new double[] { th1, th2 };

            var th1_2 = Math.Atan2(p1_2.Y - center2.Y, p1_2.X - center2.X);

            var th2_2 = Math.Atan2(p2_2.Y - center2.Y, p2_2.X - center2.X);
            a2 = new double[] { th1_2, th2_2 };

            return new vxqL[] { p1_2, p2_2 };
        }
        /// <summary>
        /// Intersects this arc with segment l. Each entry pairs this arc's progress with the
        /// position along l, as a multiple of l.xW0q() measured from l.kWTe. Unless unbounded is
        /// set, the bounding boxes must overlap first.
        /// </summary>
        private List<AxqI[]> IntersectLine(txql l, bool unbounded) {
            var interPoints = new List<AxqI[]>();
            if (!unbounded) {
                var bounds = VCxa();
                if (!bounds.RWMn(l.VCxa())) {
                    return interPoints;
                }
            }

            var lineToCenter = new hxAP.LineSegment(l.kWTe, l.VWT5) {
                Point = IW07
            };
            var distToCenter = lineToCenter.DistanceToLine;
            if (distToCenter > sW0o) {
                return interPoints;
            }
            var lineVec = l.xW0q();
            var lenSqr2 = lineVec.LengthSquared();

            // Dividing by the squared length of l.xW0q() turns the half-chord length sqrt(r² - d²)
            // into a multiple of that vector. Adding and subtracting it from the projected center
            // then gives the two crossings.
            var distToIntersection = Math.Sqrt((sW0o * sW0o - distToCenter * distToCenter) / lenSqr2);
            var distToIntersection2 = lineToCenter.GetProjectedPoint();
            var offset = l.xW0q() * distToIntersection;
            var intersect1 = distToIntersection2 + offset;
            var centerToIntersect1 = intersect1 - IW07;
            var angle1 = Math.Atan2(centerToIntersect1.Y, centerToIntersect1.X);
            var box = l.VCxa();
            // A candidate is kept when unbounded is set, or when it passes the box checks against
            // l's bounds and its angle lies within the arc. When the line is tangent, offset is
            // zero and both candidates can add the same point.
            if (unbounded || gxqi.Qxqy.zWM6(intersect1.X, intersect1.X, box.Right, box.Left) &&
                gxqi.Qxqy.zWM6(intersect1.Y, intersect1.Y, box.Bottom, box.Top) &&
                ContainsAngle(angle1)) {
                var intersectToP1 = intersect1 - l.kWTe;
                // The position along l is signed by the dot product with l.xW0q(), so crossings
                // before l.kWTe come out negative.
                var intersectDist = Math.Sqrt(intersectToP1.LengthSquared() / lenSqr2) * Math.Sign(intersectToP1 * l.xW0q());
                interPoints.Add(new AxqI[] { new AxqI(this, AngleToProgress(angle1), intersect1), new AxqI(l, intersectDist, intersect1) });
            }

            var intersect2 = distToIntersection2 - offset;
            var centerToIntersect2 = intersect2 - IW07;
            var angle2 = Math.Atan2(centerToIntersect2.Y, centerToIntersect2.X);
            if (unbounded || gxqi.Qxqy.zWM6(intersect2.X, intersect2.X, box.Right, box.Left) &&
                gxqi.Qxqy.zWM6(intersect2.Y, intersect2.Y, box.Bottom, box.Top) &&
                ContainsAngle(angle2)) {
                var intersectToP1 = intersect2 - l.kWTe;
                var intersectDist = Math.Sqrt(intersectToP1.LengthSquared() / lenSqr2) * Math.Sign(intersectToP1 * l.xW0q());
                interPoints.Add(new AxqI[] { new AxqI(this, AngleToProgress(angle2), intersect2), new AxqI(l, intersectDist, intersect2) });
            }
            return interPoints;
        }
        /// <summary>
        /// Dispatches on the exact runtime type of g, so subclasses of kxqV or txql are not
        /// matched. Any other type returns null rather than an empty list.
        /// </summary>
        public override List<AxqI[]> zChR(Axqg g, bool unbounded, bool count, bool splitIntersect = false) {
            if (g.GetType() == typeof(kxqV)) {
                return IntersectArc((kxqV)g, count);
            } else if (g.GetType() == typeof(txql)) {
                return IntersectLine((txql)g, count);
            }
            return null;
        }
        /// <summary>
        /// Reference equality with itself returns no intersections. Otherwise the circle
        /// intersections are kept when unbounded is set or when both arcs contain the point's
        /// angle.
        /// </summary>
        private List<AxqI[]> IntersectArc(kxqV a, bool unbounded) {
            var interPoints = new List<AxqI[]>();
            if ((object)this == a) {
                return interPoints;
            }
            if (!unbounded) {
                var box = VCxa();
                if (!box.RWMn(a.VCxa())) {
                    return interPoints;
                }
            }

            var inters = CircleIntersections(IW07, a.IW07, sW0o, a.sW0o, out var outAngle1, out var outAngle2);
            for (int i = 0; i < inters.Length; i++) {
                if (unbounded || (ContainsAngle(outAngle1[i]) && a.ContainsAngle(outAngle2[i]))) {
                    interPoints.Add(new AxqI[] { new AxqI(this, AngleToProgress(outAngle1[i]), inters[i]), new AxqI(a, a.AngleToProgress(outAngle2[i]), inters[i]) });
                }
            }
            return interPoints;
        }

        /// <summary>
        /// Looks for two arcs lying along each other within tolerance count. Ends of each arc that
        /// touch the other are collected, the stretch between two chosen points is cut from both
        /// arcs, and the result is rejected if the other middle piece crosses either offset of this
        /// middle piece. On success it returns four points, this arc's two then the other's two.
        /// </summary>
        internal override AxqI[] FCxU(mxqK g, double count, ref bool connectTouch) {
            var pairs = new List<AxqI[]>();
            if (g.hChM() != PathDataType.TrueArc) {
                return new AxqI[0];
            }
            var box = VCxa();
            if (!box.RWMn(g.VCxa())) {
                return new AxqI[0];
            }
            var other = g as kxqV;
            bool thisStartTouch = false, thisEndTouch = false, otherStartTouch = false, otherEndTouch = false;

            // This arc's ends are tested against the other arc first. The other arc's ends are
            // tested only when fewer than two touches were found, and only for ends not already
            // matched.
            var touch = TouchAtEnd(this, other, count, true, true, ref thisStartTouch, ref otherStartTouch, ref otherEndTouch);
            if (touch != null) {
                pairs.Add(touch);
            }
            touch = TouchAtEnd(this, other, count, false, true, ref thisEndTouch, ref otherStartTouch, ref otherEndTouch);
            if (touch != null) {
                pairs.Add(touch);
            }
            if (pairs.Count < 2) {
                if (!otherStartTouch) {
                    touch = TouchAtEnd(other, this, count, true, false, ref otherStartTouch, ref thisStartTouch, ref thisEndTouch);
                    if (touch != null) {
                        pairs.Add(touch);
                    }
                }
                if (!otherEndTouch) {
                    touch = TouchAtEnd(other, this, count, false, false, ref otherEndTouch, ref thisStartTouch, ref thisEndTouch);
                    if (touch != null) {
                        pairs.Add(touch);
                    }
                }
            }
            if (mxqK.VWTZ(thisStartTouch, thisEndTouch, otherStartTouch, otherEndTouch, pairs) < 2) {
                return new AxqI[0];
            }
            if (pairs.Count < 2) {
                return new AxqI[0];
            }

            mxqK.LWTC(pairs, out var p1, out var p2, out var t1, out var t2, out var p1innerTouch, out var p2innerTouch);
            var thisParts = SWT7(new List<vxqL> { p1.cW0v, p2.cW0v }, new List<double> { p1.BW00, p2.BW00 }, 0.5);
            var otherParts = g.SWT7(new List<vxqL> { t1.cW0v, t2.cW0v }, new List<double> { t1.BW00, t2.BW00 }, 0.5);
            var middle = thisParts.ElementAt(1) as kxqV;
            var otherMiddle = otherParts.ElementAt(1) as kxqV;
            // Offsets at ±count around the middle piece form a band. The other middle piece must
            // stay inside it, without crossing either side, to count as overlapping.
            var outerArc = middle.xChP(count, true);
            var innerArc = middle.xChP(count, false);
            if (otherMiddle.zChR(outerArc, false, false, false).Any()) {
                return new AxqI[0];
            }
            if (otherMiddle.zChR(innerArc, false, false, false).Any()) {
                return new AxqI[0];
            }
            connectTouch = p1innerTouch == p2innerTouch;
            return new AxqI[] { p1, p2, t1, t2 };
        }

        /// <summary>
        /// Tests whether the start or end of a lies on b's circle within count. It is accepted if
        /// the tangents are parallel at an interior point of b, or if the end passes the dxQC.Im6z
        /// test against b's start or end. A match sets touched and returns the pair with a first
        /// when aFirst is set.
        /// </summary>
        private static AxqI[] TouchAtEnd(object a, object b, double count, bool atStart, bool aFirst, ref bool touched, ref bool touchesStart, ref bool touchesEnd) {
            vxqL end;
            double endProgress;
            vxqL tangent;
            if (atStart) {
                end = ((mxqK)a).kWTe;
                endProgress = 0;
                tangent = ((mxqK)a).xCxM(0);
            } else {
                end = ((mxqK)a).VWT5;
                endProgress = 1;
                tangent = ((mxqK)a).xCxM(1);
            }

            var fromCenter = end - ((kxqV)b).IW07;
            if (!(Math.Abs(fromCenter.Length() - ((kxqV)b).sW0o) < count)) {
                return null;
            }
            var progress = ((Axqg)b).KChD(end);
            var otherTangent = ((mxqK)b).xCxM(progress);
            bool sameDirection;
            if (progress > 0 && progress < 1) {
                sameDirection = tangent.IsParallelTo(otherTangent, 0.0001);
            } else {
                sameDirection = false;
            }
            var onStart = dxQC.Im6z(end, ((mxqK)b).kWTe, count);
            var onEnd = dxQC.Im6z(end, ((mxqK)b).VWT5, count);
            if (!(sameDirection | onStart | onEnd)) {
                return null;
            }

            touched = true;
            var hit = ((mxqK)b).XCxR(progress);
            // When a is not listed first, the pair is returned without snapping to b's endpoints
            // and without setting touchesStart or touchesEnd.
            if (!aFirst) {
                return new AxqI[] { new AxqI((mxqK)b, progress, hit), new AxqI((mxqK)a, endProgress, end) };
            }
            if (onStart) {
                touchesStart = true;
                hit = ((mxqK)b).kWTe;
                progress = 0;
            }
            // If both endpoint tests pass, the end point wins because it is applied last.
            if (onEnd) {
                touchesEnd = true;
                hit = ((mxqK)b).VWT5;
                progress = 1;
            }
            return new AxqI[] { new AxqI((mxqK)a, endProgress, end), new AxqI((mxqK)b, progress, hit) };
        }

        /// <summary>
        /// Builds the outline of a band of width 2·count around the arc: the two offset arcs plus
        /// the segments joining their ends. If one offset is null, the remaining arc is joined to
        /// the center instead, giving a pie shape.
        /// </summary>
        internal override Axqg[] CCh2(double count) {
            Axqg outerArc;
            Axqg innerArc;

            outerArc = xChP(count, true);
            innerArc = xChP(count, false);
            if (innerArc == null) {
                return new Axqg[] { outerArc, new txql(IW07, outerArc.kWTe), new txql(IW07, outerArc.VWT5) };
            } else if (outerArc == null) {
                return new Axqg[] { innerArc, new txql(IW07, innerArc.kWTe), new txql(IW07, innerArc.VWT5) };
            }
            return new Axqg[] { innerArc, outerArc, new txql(outerArc.kWTe, innerArc.kWTe), new txql(outerArc.VWT5, innerArc.VWT5) };
        }
        /// <summary>
        /// Classifies p relative to the arc. It returns 0 when p is on the circle (squared
        /// distances within 1e-5) and its progress is in [0,1]. Inside the circle it returns -1
        /// with the flag and 1 without. Outside, the result follows the sign of p's dot product
        /// with the midpoint direction, flipped by the flag.
        /// </summary>
        internal int hW0K(vxqL p) {
            var op = p - IW07;
            var l = op.LengthSquared();
            var r = sW0o * sW0o;
            if (NumberExtensions.IsNear(r, l, 1e-05)) {
                var value = KChD(p);
                if (value >= 0 && value <= 1) {
                    return 0;
                }
            }
            if (r > l) {
                if (yW09) {
                    return -1;
                } else {
                    return 1;
                }
            }
            var midPt = XCxR(0.5) - IW07;
            if (midPt * op > 0 ^ yW09) {
                return -1;
            }
            return 1;
        }
        internal override double Length() {
            return LW0Q() * sW0o;
        }
        /// <summary>
        /// Angular span in radians. For a wrapping arc, the lower angle is raised by 2π first. For
        /// example, start 3 and end -3 without the flag wrap, giving |3 - (-3 + 2π)| ≈ 0.283.
        /// </summary>
        public double LW0Q() {
            double sStart = wW0d;
            double sEnd = nW08;
            if (WrapsAround()) {
                if (sEnd < sStart) {
                    sEnd += 2 * Math.PI;
                } else {
                    sStart += 2 * Math.PI;
                }
            }
            return Math.Abs(sEnd - sStart);
        }
        /// <summary>
        /// Maps progress t to an angle by linear interpolation over the unwrapped interval, then
        /// normalizes with eW0E. For example, start 3, end -3, no flag and t = 0.5 give 3 + 0.5 ×
        /// 0.283 ≈ π, which normalizes to about -π.
        /// </summary>
        internal double jW0G(double t) {
            if (NumberExtensions.IsZero(t, 1e-05)) {
                return nW08;
            }
            if (NumberExtensions.IsOne(t, 1e-05)) {
                return wW0d;
            }
            if (WrapsAround()) {
                if (yW09) {
                    var lStart = nW08 + 2 * Math.PI;
                    return eW0E(lStart + t * (wW0d - lStart));
                }
                var lEnd = wW0d + 2 * Math.PI;
                return eW0E(nW08 + t * (lEnd - nW08));
            }
            return eW0E(nW08 + t * (wW0d - nW08));
        }
        /// <summary>
        /// Shifts c by whole turns into [-π, π). For example, 3π/2 becomes -π/2, and π itself
        /// becomes -π. This is why bounds checks test both π and -π.
        /// </summary>
        public static double eW0E(double c) {
            double theta = c - Math.Floor(c / (2 * Math.PI) + 0.5) * 2 * Math.PI;
            return theta;
        }
        /// <summary>
        /// Unit tangent: the radial direction at t turned by -π/2 with the flag and by +π/2 without
        /// it.
        /// </summary>
        internal override vxqL xCxM(double t) {
            var th = jW0G(t);
            if (yW09) {
                var tan = -Math.PI / 2;
                return new vxqL(Math.Cos(th + tan), Math.Sin(th + tan));
            }
            var tan2 = Math.PI / 2;
            return new vxqL(Math.Cos(th + tan2), Math.Sin(th + tan2));

        }
        internal override vxqL wCx2(double t) {
            return xCxM(t);
        }
        /// <summary>
        /// Tests whether an Atan2-range angle lies within the arc, with a 1e-5 tolerance at both
        /// ends. A non-wrapping interval uses "and", and a wrapping one uses "or" across the cut.
        /// For example, start 3 and end -3 without the flag contain π, since it is past 3. A
        /// degenerate arc whose angles coincide contains only that angle.
        /// </summary>
        private bool ContainsAngle(double a) {
            if (NumberExtensions.IsNear(wW0d, nW08, 1e-05)) {
                return NumberExtensions.IsNear(nW08, a, 1e-05);
            }
            if (yW09) {
                var pastStart = a < nW08 || NumberExtensions.IsNear(a, nW08, 1e-05);
                var beforeEnd = a > wW0d || NumberExtensions.IsNear(a, wW0d, 1e-05);
                if (wW0d < nW08) {
                    return pastStart && beforeEnd;
                }
                return pastStart || beforeEnd;
            } else {
                var pastStart = a > nW08 || NumberExtensions.IsNear(a, nW08, 1e-05);
                var beforeEnd = a < wW0d || NumberExtensions.IsNear(a, wW0d, 1e-05);
                if (wW0d > nW08) {
                    return pastStart && beforeEnd;
                }
                return pastStart || beforeEnd;
            }
        }
        /// <summary>
        /// Point at progress a on the circle: the center plus the radius along jW0G(a).
        /// </summary>
        internal override vxqL XCxR(double a) {
            var th = jW0G(a);
            return IW07 + new vxqL(Math.Cos(th) * sW0o, Math.Sin(th) * sW0o);
        }
        /// <summary>
        /// The flags given to TxaE depend on whether l lies strictly inside the circle. Only the
        /// inside case uses the direction flag.
        /// </summary>
        internal override TxaE SCx5(vxqL l) {
            var vec = l - IW07;
            if (this.sW0o * this.sW0o > vec.LengthSquared()) {
                return new TxaE(kWTe - l, VWT5 - l, false, !yW09);
            }
            return new TxaE(kWTe - l, VWT5 - l, true, true);
        }
        /// <summary>
        /// Splits the arc into pieces that each stay within one quadrant. A wrapping arc is first
        /// cut at angle π, the circle's leftmost point. The piece on the -π side gets -π as its
        /// angle so that SplitAtQuadrants sees non-wrapping intervals.
        /// </summary>
        public IEnumerable<kxqV> OW0l() {
            if (WrapsAround()) {
                var center = new vxqL(IW07.X - sW0o, IW07.Y);
                var arcs = BW0C(center, Math.PI).ToList();
                if (yW09) {
                    arcs[0].wW0d = -Math.PI;
                } else {
                    arcs[1].nW08 = -Math.PI;
                }
                var arcs1 = arcs[0].SplitAtQuadrants().ToList();
                arcs1.AddRange(arcs[1].SplitAtQuadrants());
                return arcs1;
            }
            return SplitAtQuadrants();
        }
        /// <summary>
        /// Cuts at -π/2, 0 and π/2, in the order the arc reaches them. Each cut's second half
        /// becomes the arc that later cuts split. An axis angle within 1e-5 of an endpoint still
        /// cuts and leaves a zero-length piece.
        /// </summary>
        private IEnumerable<kxqV> SplitAtQuadrants() {
            var start = this;
            int[] a;
            if (!yW09) {
                a = new int[] { -1, 0, 1 };
            } else {
                a = new int[] { 1, 0, -1 };
            }
            var l = new List<kxqV>();
            for (int i = 0; i < 3; i++) {
                double t2 = Math.PI * a[i] / 2;
                if (start.ContainsAngle(t2)) {

                    vxqL p;
                    if (a[i] == -1) {
                        p = new vxqL(IW07.X, IW07.Y - sW0o);
                    } else if (a[i] == 1) {
                        p = new vxqL(IW07.X, IW07.Y + sW0o);
                    } else {
                        p = new vxqL(IW07.X + sW0o, IW07.Y);
                    }

                    var q = start.BW0C(p, t2).ToList();
                    start = q[1];
                    l.Add(q[0]);
                }
            }
            l.Add(start);
            return l;
        }
        /// <summary>
        /// Splits the arc at point b into two arcs that share the center, radius, direction and the
        /// copied base fields. b's angle comes from Atan2 unless a is given, which lets callers
        /// pass an exact angle such as ±π/2. b is not checked to lie on the arc.
        /// </summary>
        internal IEnumerable<kxqV> BW0C(vxqL b, double a = double.NaN) {
            var theta1 = NumberExtensions.IsNaN(a) ? Math.Atan2(b.Y - IW07.Y, b.X - IW07.X) : a;
            var A = new kxqV() {
                kWTn = false,
                kWTe = kWTe,
                VWT5 = b,
                IW07 = IW07,
                sW0o = sW0o,
                yW09 = yW09,
                nW08 = nW08,
                wW0d = theta1,
                wWTS = wWTS,
                sWTU = sWTU,
                mW0t = mW0t,
                DW0h = DW0h,
                aWTY = aWTY
            };
            var B = new kxqV() {
                kWTn = false,
                kWTe = b,
                VWT5 = VWT5,
                IW07 = IW07,
                sW0o = sW0o,
                yW09 = yW09,
                nW08 = theta1,
                wW0d = wW0d,
                wWTS = wWTS,
                sWTU = sWTU,
                mW0t = mW0t,
                DW0h = DW0h,
                aWTY = aWTY
            };
            return new List<kxqV> { A, B };
        }
        /// <summary>
        /// Drawing data is given as the bounding square of the full circle plus the start angle and
        /// the signed sweep, using NumberExtensions.ToDegrees on both values. The sweep is negative for clockwise
        /// arcs.
        /// </summary>
        public override rxAc.PathData.PathDataItem HCxc() {
            // The corner is the center minus the radius on both axes, and the width and height are
            // both the diameter.
            var x = IW07.X - sW0o;
            var y = IW07.Y - sW0o;
            var w = sW0o * 2;
            var h = sW0o * 2;
            var theta = NumberExtensions.ToDegrees(nW08);
            var theta2 = NumberExtensions.ToDegrees(LW0Q());
            double endRad;
            if (yW09) {
                endRad = -theta2;
            } else {
                endRad = theta2;
            }

            return new rxAc.PathData.ArcData(x, y, w, h, theta, endRad);
        }
        /// <summary>
        /// Returns the non-negative sweep in radians. One angle is lowered by whole turns until it
        /// is not above the other, and then the difference is taken. For example, start 3 and end
        /// -3 without the flag give -3 - (3 - 2π) ≈ 0.283. Equal angles give 0.
        /// </summary>
        internal double kW0b() {
            double sEnd;
            if (yW09) {
                var sStart = wW0d;
                while (sStart > nW08) {
                    sStart = sStart - 2 * Math.PI;
                }
                sEnd = nW08;
                return (sEnd - sStart);
            }

            var sStart1 = nW08;
            while (sStart1 > wW0d) {
                sStart1 = sStart1 - 2 * Math.PI;
            }
            sEnd = wW0d;
            return (sEnd - sStart1);
        }
        /// <summary>
        /// The box is cached in uWTf and returned as is unless uWTf.jWyl() is true. It starts from
        /// the endpoint extents and grows to the circle's extreme on each axis whose angle the arc
        /// contains.
        /// </summary>
        public override Qxqy VCxa() {
            if (!uWTf.jWyl()) {
                return uWTf;
            }
            double x1, x2, y1, y2;
            NumberExtensions.Order(kWTe.X, VWT5.X, out x1, out x2);
            NumberExtensions.Order(kWTe.Y, VWT5.Y, out y1, out y2);
            if (ContainsAngle(-Math.PI / 2)) {
                y1 = IW07.Y - sW0o;
            }

            if (ContainsAngle(Math.PI / 2)) {
                y2 = sW0o + IW07.Y;
            }

            if (ContainsAngle(Math.PI) || ContainsAngle(-Math.PI)) {
                x1 = IW07.X - sW0o;
            }

            if (ContainsAngle(0)) {
                x2 = sW0o + IW07.X;
            }

            uWTf = new Qxqy(new vxqL(x1, y1), x2 - x1, y2 - y1);
            return uWTf;
        }
        /// <summary>
        /// Builds a full circle of radius x around p as four quarter arcs joined at the points
        /// above, below, left and right of p. inner sets each arc's direction flag and swaps p3 and
        /// p4 so the traversal order reverses to match.
        /// </summary>
        public static List<Axqg> uW0D(vxqL p, double x, bool inner) {
            double lX;
            if (!inner) {
                lX = -x;
            } else {
                lX = x;
            }

            var p1 = new vxqL(p.X, p.Y - x);
            var p2 = new vxqL(p.X, p.Y + x);
            var p3 = new vxqL(p.X + lX, p.Y);
            var p4 = new vxqL(p.X - lX, p.Y);
            return new List<Axqg> {
                new kxqV(p1, p4, p, x, inner),
                new kxqV(p4, p2, p, x, inner),
                new kxqV(p2, p3, p, x, inner),
                new kxqV(p3, p1, p, x, inner),
            };
        }

    }
}
