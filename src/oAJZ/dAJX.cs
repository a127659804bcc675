/*
 * Represents a circular arc path segment by its center, radius, start and end angles around that
 * center, and a direction flag. Positions from 0 to 1 map linearly onto the swept angle; TAJP
 * turns a position into an angle and GetPosition turns an angle back into a position, both
 * unwrapping across the ±π seam of Math.Atan2. The other methods build on that mapping to offset,
 * intersect, detect overlap, split, bound, measure and convert the arc. The endpoints, center and
 * angles must stay consistent, which is why every path that moves an endpoint recomputes the
 * center and angles.
 */
namespace oAJZ
{
    using static AAfl.ShapePath;
    using Quaratia.Platform.Drawing;
    using eAZd;
    using cAJU = global::PathGeometry.PathSegment;
    using hAJm;
    using iA8Z;
    using PathGeometry.Intersections;
    using pA5n = global::Geometry.Rect;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Utilities.Numerics;
    using dAPE = global::Quaratia.Geometry.Vector2D;

    public partial class dAJX :
    cAJU
    {
        /// <summary>
        /// Center of the circle the arc lies on.
        /// </summary>
        public dAPE XA2x;
        /// <summary>
        /// Radius, then the start and end angles of the endpoints around the center as given by
        /// Math.Atan2; after a split one of them can be −π.
        /// </summary>
        public double xA2r, eA2g, xA2N;
        /// <summary>
        /// Direction flag: false means the arc runs from the start angle toward increasing angles,
        /// true toward decreasing angles (compare TAJP and iFNH).
        /// </summary>
        public bool fA2c;

        /// <summary>
        /// Builds the same arc traversed the other way: the endpoints and the two angles swap and
        /// the direction flag flips, so it covers the same points. Fields are copied directly, so
        /// no angle is recomputed.
        /// </summary>
        public override nA8X SFNb()
        {
            var t = new dAJX();
            t.SAJr = this.mAJg;
            t.mAJg = this.SAJr;
            t.YAJV = this.YAJV;
            t.xA2r = this.xA2r;
            t.eA2g = this.xA2N;
            t.xA2N = this.eA2g;
            t.fA2c = !this.fA2c;
            t.XA2x = this.XA2x;
            t.XAJy = this.XAJy;

            return t;
        }

        /// <summary>An empty arc for the copies made here, which set every field themselves.</summary>
        private dAJX()
        {
            dLvA.DLvO.MTTr();
        }

        public dAJX(dAPE start, dAPE end, dAPE center, double radius, bool counterClockwise)
        {
            dLvA.DLvO.MTTr();
            vAJI = false;
            mAJg = start;
            SAJr = end;
            XA2x = center;
            xA2r = radius;
            fA2c = counterClockwise;
            // A radius within 1E-05 of zero gives no meaningful Atan2 angles, so both angles are
            // set to 0 instead.
            if (NumericExtensions.IsZero(radius, 1E-05))
            {
                eA2g = (xA2N = 0.0);
                return;
            }
            eA2g = Math.Atan2(mAJg.Y - XA2x.Y, mAJg.X - XA2x.X);
            xA2N = Math.Atan2(SAJr.Y - XA2x.Y, SAJr.X - XA2x.X);
        }

        /// <summary>
        /// The center is not passed here; UpdateCenter derives it from the chord, the radius and
        /// the direction flag, together with both angles.
        /// </summary>
        internal dAJX(dAPE start, dAPE end, double radius, bool counterClockwise)
        {
            dLvA.DLvO.MTTr();
            vAJI = false;
            mAJg = start;
            SAJr = end;
            xA2r = radius;
            fA2c = counterClockwise;
            UpdateCenter();
        }

        /// <summary>
        /// Moves the end point and keeps the radius, so the center and both angles must be rebuilt
        /// to still pass through both endpoints.
        /// </summary>
        internal override void fFNB(dAPE point)
        {
            SAJr = point;
            UpdateCenter();
            base.fFNB(point);
        }

        /// <summary>
        /// Same as fFNB but for the start point.
        /// </summary>
        internal override void PFNY(dAPE point)
        {
            mAJg = point;
            UpdateCenter();
            base.fFNB(point);
        }

        /// <summary>
        /// Maps the start, end and center through func and keeps the radius and direction
        /// unchanged; the public constructor recomputes both angles from the mapped points.
        /// </summary>
        public override nA8X CFNi(Func<dAPE, dAPE> func)
        {
            dAJX dAJX = new dAJX(func(mAJg), func(SAJr), func(XA2x), xA2r, fA2c);
            dAJX.YAJV = YAJV;
            return dAJX;
        }

        /// <summary>
        /// Places the center on the chord's perpendicular, on the side the direction flag picks, so
        /// that both endpoints are a radius away.
        /// </summary>
        private void UpdateCenter()
        {
            dAPE chord = SAJr - mAJg;
            dAPE normal = chord.Perpendicular(fA2c);
            dAPE middle = PAZt.jAS1(mAJg, SAJr, 0.5);
            double lengthSquared = chord.LengthSquared();
            // offset is sqrt(r² − L²/4) / L, where L is the chord length; times a normal as long
            // as the chord, this gives the center's distance from the middle point. Example: chord
            // (0,0)–(2,0) with r = √2 gives offset 0.5. A radius below half the chord makes the
            // root negative and yields NaN.
            double offset = Math.Sqrt((xA2r * xA2r - lengthSquared / 4.0) / lengthSquared);
            XA2x = new dAPE(middle.X - offset * normal.X, middle.Y - offset * normal.Y);
            eA2g = Math.Atan2(mAJg.Y - XA2x.Y, mAJg.X - XA2x.X);
            xA2N = Math.Atan2(SAJr.Y - XA2x.Y, SAJr.X - XA2x.X);
        }

        /// <summary>
        /// Moves each endpoint radially by distance; the side is chosen by reverse and the
        /// direction flag. The center and angles are unchanged, so only the radius grows or
        /// shrinks.
        /// </summary>
        public override cAJU Offset(double distance, bool reverse)
        {
            // When the shift would pull the radius through the center (distance larger than the
            // radius on the shrinking side), a straight segment between the endpoints is offset
            // instead.
            if (distance > xA2r && (fA2c ^ reverse))
            {
                return new XAJd(mAJg, SAJr).Offset(distance, reverse);
            }

            double offset = reverse ? -distance : distance;
            // ratio scales each center-to-endpoint vector. Example: radius 10, distance 2, reverse
            // false, flag false gives ratio 0.2, so each endpoint moves 2 units outward and the
            // new radius is 12.
            double ratio = offset / xA2r;
            dAPE startShift = cAJu(XA2x, mAJg, ratio);
            dAPE endShift = cAJu(XA2x, SAJr, ratio);
            dAJX result = new dAJX();
            result.vAJI = false;
            result.XA2x = XA2x;
            result.fA2c = fA2c;
            result.eA2g = eA2g;
            result.xA2N = xA2N;
            // When the flag is false, a positive offset moves the points away from the center;
            // when it is true, the same offset moves them toward it.
            if (!fA2c)
            {
                result.mAJg = mAJg + startShift;
                result.SAJr = SAJr + endShift;
                // Abs keeps the radius non-negative when distance equals the radius.
                result.xA2r = Math.Abs(xA2r + offset);
            }
            else
            {
                result.mAJg = mAJg - startShift;
                result.SAJr = SAJr - endShift;
                result.xA2r = Math.Abs(xA2r - offset);
            }

            return result;
        }

        /// <summary>
        /// Returns the vector from 'from' to 'to' scaled by factor; Offset uses it as a radial
        /// shift.
        /// </summary>
        public static dAPE cAJu(dAPE from, dAPE to, double factor)
        {
            return (to - from) * factor;
        }

        public override PathDataType OFcH()
        {
            return PathDataType.TrueArc;
        }

        /// <summary>
        /// Returns a 0–1 position along the arc rather than a length. Exact endpoint matches skip
        /// the angle math, so the endpoints map exactly to 0 and 1.
        /// </summary>
        internal override double GetDistance(dAPE point)
        {
            if (point == mAJg)
            {
                return 0.0;
            }

            if (point == SAJr)
            {
                return 1.0;
            }

            double angle = Math.Atan2(point.Y - XA2x.Y, point.X - XA2x.X);
            return GetPosition(angle);
        }

        /// <summary>
        /// Like GetDistance, but values within 1E-05 of 0 or 1 are snapped to exactly 0 or 1.
        /// </summary>
        internal double mAJK(dAPE point)
        {
            // Unlike GetDistance, there is no exact endpoint comparison; the position always comes
            // from the angle.
            double angle = Math.Atan2(point.Y - XA2x.Y, point.X - XA2x.X);
            double position = GetPosition(angle);
            if (NumericExtensions.IsZero(position, 1E-05))
            {
                return 0.0;
            }

            if (NumericExtensions.IsOne(position, 1E-05))
            {
                return 1.0;
            }

            return position;
        }

        /// <summary>
        /// With the flag false, the arc increases in angle and crosses the ±π seam only if end &lt;
        /// start. With the flag true, it decreases and crosses only if end ≥ start, so equal angles
        /// with the flag true count as a full turn.
        /// </summary>
        private bool CrossesSeam()
        {
            return fA2c ^ xA2N < eA2g;
        }

        /// <summary>
        /// Maps an angle to its 0–1 position along the sweep. Angles within 1E-05 of an endpoint
        /// angle snap to 0 or 1, and angles off the arc get a value below 0 or above 1.
        /// </summary>
        private double GetPosition(double angle)
        {
            if (NumericExtensions.IsNear(angle, eA2g, 1E-05))
            {
                return 0.0;
            }

            if (NumericExtensions.IsNear(angle, xA2N, 1E-05))
            {
                return 1.0;
            }

            double offset;
            double sweep;
            if (!CrossesSeam())
            {
                offset = angle - eA2g;
                sweep = xA2N - eA2g;
            }
            else
            {
                // Angles below both endpoint angles lie past the seam, so 2π is added to put them
                // on the same continuous range as the sweep.
                double unwrapped = (angle < xA2N && angle < eA2g) ? angle + Math.PI * 2.0 : angle;
                if (fA2c)
                {
                    // Decreasing and crossing the seam: the start moves up by 2π, so the sweep is
                    // negative. Example: start −170°, end 170° gives start' 190°; angle 180° gives
                    // offset −10 / sweep −20 = 0.5, and −175° unwraps to 185° giving 0.25.
                    double start = eA2g + Math.PI * 2.0;
                    offset = unwrapped - start;
                    sweep = xA2N - start;
                }
                else
                {
                    // Increasing and crossing the seam: the end moves up by 2π. Example: start
                    // 170°, end −170° gives sweep 20°; angle −175° unwraps to 185°, so the
                    // position is 15/20 = 0.75.
                    offset = unwrapped - eA2g;
                    sweep = xA2N + Math.PI * 2.0 - eA2g;
                }
            }

            // Values strictly inside (0, 1) are on the arc and are returned directly.
            double position = offset / sweep;
            if (position < 1.0 && position > 0.0)
            {
                return position;
            }

            // For an angle off the arc, the same direction is also measured one turn the other
            // way, giving one candidate above 1 and one below 0.
            double shifted = (offset < 0.0 ? offset + Math.PI * 2.0 : offset - Math.PI * 2.0) / sweep;
            double above;
            double below;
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

            // Returns whichever candidate lies closer to the 0–1 range. Example: sweep 0 to π/2
            // and angle −π/4 give −0.5 and 3.5; 2.5 is not below 0.5, so −0.5 is returned.
            if (above - 1.0 < -below)
            {
                return above;
            }

            return below;
        }

        /// <summary>
        /// Intersects two full circles and returns zero, one or two points, plus the angle of each
        /// point around each center.
        /// </summary>
        private static dAPE[] IntersectCircles(dAPE center, dAPE otherCenter, double radius, double otherRadius, out double[] angles, out double[] otherAngles)
        {
            dAPE between = otherCenter - center;
            double distance = Math.Sqrt(between.LengthSquared());
            // Circles farther apart than the sum of their radii cannot meet.
            if (distance > radius + otherRadius)
            {
                angles = new double[0];
                otherAngles = new double[0];
                return new dAPE[0];
            }

            // By the law of cosines, spread is the angle at this center between the line to the
            // other center and each intersection point. Example: centers (0,0) and (2,0), both
            // radii 2: cos = 4/8 = 0.5, spread π/3, points (1, ±1.732). If one circle lies inside
            // the other, the Acos argument leaves [−1, 1] and Acos gives NaN.
            double spread = Math.Acos((distance * distance + radius * radius - otherRadius * otherRadius) / (2.0 * distance * radius));
            double direction = Math.Atan2(between.Y, between.X);
            double firstAngle = wAJ5(direction - spread);
            dAPE first = center + new dAPE(Math.Cos(firstAngle) * radius, Math.Sin(firstAngle) * radius);
            double firstOtherAngle = Math.Atan2(first.Y - otherCenter.Y, first.X - otherCenter.X);
            // A spread within 1E-05 of zero means the circles touch, so only one point is
            // reported.
            if (NumericExtensions.IsZero(spread, 1E-05))
            {
                angles = new double[1] { firstAngle };
                otherAngles = new double[1] { firstOtherAngle };
                return new dAPE[1] { first };
            }

            double secondAngle = wAJ5(direction + spread);
            dAPE second = center + new dAPE(Math.Cos(secondAngle) * radius, Math.Sin(secondAngle) * radius);
            double secondOtherAngle = Math.Atan2(second.Y - otherCenter.Y, second.X - otherCenter.X);
            angles = new double[2] { firstAngle, secondAngle };
            otherAngles = new double[2] { firstOtherAngle, secondOtherAngle };
            return new dAPE[2] { first, second };
        }

        /// <summary>
        /// Each hit is a pair of SegmentIntersection entries: the first gives the position on this arc, and the
        /// second gives the position on the line.
        /// </summary>
        private List<SegmentIntersection[]> IntersectLine(XAJd line, bool ignoreBounds)
        {
            List<SegmentIntersection[]> list = new List<SegmentIntersection[]>();
            // The quick bounding-box rejection is skipped when ignoreBounds is set.
            if (!ignoreBounds)
            {
                pA5n bounds = IFNm();
                if (!bounds.gA5P(line.IFNm()))
                {
                    return list;
                }
            }

            global::Geometry.Lines.Segment projection = new global::Geometry.Lines.Segment(line.mAJg, line.SAJr)
            {
                Point = XA2x
            };
            // The center's distance to the infinite line through the segment; if it exceeds the
            // radius, the line misses the circle.
            double distance = projection.GetDistanceToLine();
            if (distance > xA2r)
            {
                return list;
            }

            dAPE direction = line.QAJe();
            double lengthSquared = direction.LengthSquared();
            // The line direction is not unit length, so dividing by its squared length makes
            // offset exactly sqrt(r² − d²) long: half the chord the line cuts from the circle.
            // When the line is tangent, half is 0 and both candidates are the same point.
            double half = Math.Sqrt((xA2r * xA2r - distance * distance) / lengthSquared);
            dAPE foot = projection.GetProjection();
            dAPE offset = line.QAJe() * half;
            dAPE first = foot + offset;
            dAPE firstRadius = first - XA2x;
            double firstAngle = Math.Atan2(firstRadius.Y, firstRadius.X);
            pA5n lineBounds = line.IFNm();
            // With ignoreBounds set, every circle hit is kept. Otherwise a point must fall inside
            // the line's bounding box and inside the arc's angular range.
            if (ignoreBounds || pA5n.RangesIntersect(first.X, first.X, lineBounds.Right, lineBounds.Left) && pA5n.RangesIntersect(first.Y, first.Y, lineBounds.Bottom, lineBounds.Top) && ContainsAngle(firstAngle))
            {
                dAPE along = first - line.mAJg;
                // The line parameter is the distance from the line's start in units of the
                // direction vector, signed negative for points before the start.
                double linePosition = Math.Sqrt(along.LengthSquared() / lengthSquared) * Math.Sign(along * line.QAJe());
                list.Add(new SegmentIntersection[2]
                {
                    new SegmentIntersection((nA8X)this, GetPosition(firstAngle), first),
                    new SegmentIntersection((nA8X)line, linePosition, first)
                });
            }

            dAPE second = foot - offset;
            dAPE secondRadius = second - XA2x;
            double secondAngle = Math.Atan2(secondRadius.Y, secondRadius.X);
            if (ignoreBounds || pA5n.RangesIntersect(second.X, second.X, lineBounds.Right, lineBounds.Left) && pA5n.RangesIntersect(second.Y, second.Y, lineBounds.Bottom, lineBounds.Top) && ContainsAngle(secondAngle))
            {
                dAPE along = second - line.mAJg;
                double linePosition = Math.Sqrt(along.LengthSquared() / lengthSquared) * Math.Sign(along * line.QAJe());
                list.Add(new SegmentIntersection[2]
                {
                    new SegmentIntersection((nA8X)this, GetPosition(secondAngle), second),
                    new SegmentIntersection((nA8X)line, linePosition, second)
                });
            }

            return list;
        }

        /// <summary>
        /// Dispatches on the exact runtime type, so only arcs and straight segments are handled;
        /// any other type returns null, not an empty list. Only ignoreBounds is passed on.
        /// </summary>
        public override List<SegmentIntersection[]> Intersect(cAJU other, bool extendOwn, bool ignoreBounds, bool extendOther = false)
        {
            if (other.GetType() == typeof(dAJX))
            {
                return IntersectArc((dAJX)(object)other, ignoreBounds);
            }

            if (other.GetType() == typeof(XAJd))
            {
                return IntersectLine((XAJd)(object)other, ignoreBounds);
            }

            return null;
        }

        private List<SegmentIntersection[]> IntersectArc(dAJX other, bool ignoreBounds)
        {
            List<SegmentIntersection[]> list = new List<SegmentIntersection[]>();
            // An arc is not intersected with itself.
            if ((object)this == (object)other)
            {
                return list;
            }

            if (!ignoreBounds)
            {
                pA5n bounds = IFNm();
                if (!bounds.gA5P(other.IFNm()))
                {
                    return list;
                }
            }

            dAPE[] points = IntersectCircles(XA2x, other.XA2x, xA2r, other.xA2r, out double[] angles, out double[] otherAngles);
            for (int i = 0; i < points.Length; i++)
            {
                // A circle hit counts only if it lies within both arcs' angle ranges, unless
                // ignoreBounds is set.
                if (ignoreBounds || ContainsAngle(angles[i]) && other.ContainsAngle(otherAngles[i]))
                {
                    list.Add(new SegmentIntersection[2]
                    {
                        new SegmentIntersection((nA8X)this, GetPosition(angles[i]), points[i]),
                        new SegmentIntersection((nA8X)other, other.GetPosition(otherAngles[i]), points[i])
                    });
                }
            }

            return list;
        }

        /// <summary>
        /// Detects when another arc runs along this one within tolerance. The result is four
        /// intersections marking where the shared stretch begins and ends on each arc, and matched
        /// reports whether the two orientations from WA8K agree. Any failed test returns an empty
        /// array.
        /// </summary>
        internal override SegmentIntersection[] tFNG(nA8X other, double tolerance, ref bool matched)
        {
            List<SegmentIntersection[]> hits = new List<SegmentIntersection[]>();
            if (other.OFcH() != PathDataType.TrueArc)
            {
                return new SegmentIntersection[0];
            }

            pA5n bounds = IFNm();
            if (!bounds.gA5P(other.IFNm()))
            {
                return new SegmentIntersection[0];
            }

            dAJX arc = other as dAJX;
            bool startTouches = false;
            bool endTouches = false;
            bool otherStartTouches = false;
            bool otherEndTouches = false;
            // Tests this arc's start and end against the other arc. When an endpoint lands on the
            // other arc's start or end, otherStartTouches or otherEndTouches is set through the
            // last two refs.
            SegmentIntersection[] hit = MatchEndpoint(this, arc, tolerance, true, true, ref startTouches, ref otherStartTouches, ref otherEndTouches);
            if (hit != null)
            {
                hits.Add(hit);
            }

            hit = MatchEndpoint(this, arc, tolerance, false, true, ref endTouches, ref otherStartTouches, ref otherEndTouches);
            if (hit != null)
            {
                hits.Add(hit);
            }

            // The other arc's endpoints are tested against this arc only when fewer than two hits
            // were found, and only if they were not already matched above.
            if (hits.Count < 2)
            {
                if (!otherStartTouches)
                {
                    hit = MatchEndpoint(arc, this, tolerance, true, false, ref otherStartTouches, ref startTouches, ref endTouches);
                    if (hit != null)
                    {
                        hits.Add(hit);
                    }
                }

                if (!otherEndTouches)
                {
                    hit = MatchEndpoint(arc, this, tolerance, false, false, ref otherEndTouches, ref startTouches, ref endTouches);
                    if (hit != null)
                    {
                        hits.Add(hit);
                    }
                }
            }

            // At least two distinct contacts are needed to bound an overlapping stretch.
            if (nA8X.rA8u(startTouches, endTouches, otherStartTouches, otherEndTouches, hits) < 2 || hits.Count < 2)
            {
                return new SegmentIntersection[0];
            }

            nA8X.WA8K(hits, out SegmentIntersection first, out SegmentIntersection second, out SegmentIntersection third, out SegmentIntersection fourth, out bool firstOrientation, out bool secondOrientation);
            List<dAPE> ownPoints = new List<dAPE>
            {
                first.Point,
                second.Point
            };
            List<double> ownPositions = new List<double>
            {
                first.Parameter,
                second.Parameter
            };
            // Both arcs are cut at their two contact positions, and element 1 of each result is
            // taken as the shared middle piece.
            IEnumerable<nA8X> ownParts = RA8R(ownPoints, ownPositions, 0.5);
            List<dAPE> otherPoints = new List<dAPE>
            {
                third.Point,
                fourth.Point
            };
            List<double> otherPositions = new List<double>
            {
                third.Parameter,
                fourth.Parameter
            };
            IEnumerable<nA8X> otherParts = other.RA8R(otherPoints, otherPositions, 0.5);
            dAJX ownMiddle = ownParts.ElementAt(1) as dAJX;
            dAJX otherMiddle = otherParts.ElementAt(1) as dAJX;
            // Two copies of this arc's middle piece, offset by tolerance on each side, form a
            // band. If the other middle piece crosses either edge, it leaves the band and is not
            // treated as overlapping.
            cAJU outer = ownMiddle.Offset(tolerance, true);
            cAJU inner = ownMiddle.Offset(tolerance, false);
            if (otherMiddle.Intersect(outer, false, false, false).Any())
            {
                return new SegmentIntersection[0];
            }

            if (otherMiddle.Intersect(inner, false, false, false).Any())
            {
                return new SegmentIntersection[0];
            }

            matched = firstOrientation == secondOrientation;
            return new SegmentIntersection[4] { first, second, third, fourth };
        }

        /// <summary>
        /// Tests one endpoint of the first curve against the arc. It fires when the point is within
        /// tolerance of the arc's circle and either touches one of the arc's endpoints or meets the
        /// arc's interior with a parallel tangent. Each returned pair lists this arc first in tFNG,
        /// whichever side is tested.
        /// </summary>
        private static SegmentIntersection[] MatchEndpoint(object first, object second, double tolerance, bool atStart, bool firstLeads, ref bool found, ref bool startHit, ref bool endHit)
        {
            nA8X curve = (nA8X)first;
            dAJX arc = (dAJX)second;
            dAPE point;
            double position;
            dAPE tangent;
            if (atStart)
            {
                point = curve.mAJg;
                position = 0.0;
                tangent = curve.iFNH(0.0);
            }
            else
            {
                point = curve.SAJr;
                position = 1.0;
                tangent = curve.iFNH(1.0);
            }

            dAPE fromCenter = point - arc.XA2x;
            // The radial distance test runs first, so points off the circle are rejected before
            // any position or tangent is computed.
            if (!(Math.Abs(fromCenter.Length() - arc.xA2r) < tolerance))
            {
                return null;
            }

            double arcPosition = ((cAJU)arc).GetDistance(point);
            dAPE arcTangent = ((nA8X)arc).iFNH(arcPosition);
            // An interior contact counts only with parallel tangents (tolerance 0.0001), so a
            // curve that merely crosses the arc is not reported.
            bool tangentsMatch = arcPosition > 0.0 && arcPosition < 1.0 && tangent.IsParallel(arcTangent, 0.0001);
            bool onStart = PAZt.cAZP(point, ((nA8X)arc).mAJg, tolerance);
            bool onEnd = PAZt.cAZP(point, ((nA8X)arc).SAJr, tolerance);
            if (!(tangentsMatch | onStart | onEnd))
            {
                return null;
            }

            found = true;
            dAPE arcPoint = ((nA8X)arc).hFNj(arcPosition);
            // When the arc is the first argument, the order of the pair is swapped back and the
            // endpoint flags are left untouched.
            if (!firstLeads)
            {
                return new SegmentIntersection[2]
                {
                    new SegmentIntersection((nA8X)arc, arcPosition, arcPoint),
                    new SegmentIntersection(curve, position, point)
                };
            }

            // An endpoint contact snaps the arc side to the arc's exact endpoint and position 0 or
            // 1, and reports which arc endpoint was hit.
            if (onStart)
            {
                startHit = true;
                arcPoint = ((nA8X)arc).mAJg;
                arcPosition = 0.0;
            }

            if (onEnd)
            {
                endHit = true;
                arcPoint = ((nA8X)arc).SAJr;
                arcPosition = 1.0;
            }

            return new SegmentIntersection[2]
            {
                new SegmentIntersection(curve, position, point),
                new SegmentIntersection((nA8X)arc, arcPosition, arcPoint)
            };
        }

        /// <summary>
        /// Builds the closed outline of a band of width distance on both sides of the arc: the two
        /// offset arcs joined by straight segments at their matching ends.
        /// </summary>
        internal override cAJU[] Subdivide(double distance)
        {
            cAJU outer = Offset(distance, false);
            cAJU inner = Offset(distance, true);
            // If one side has no offset, its edges are drawn from the center instead, giving a
            // wedge.
            if (outer == null)
            {
                return new cAJU[3]
                {
                    inner,
                    new XAJd(XA2x, inner.mAJg),
                    new XAJd(XA2x, inner.SAJr)
                };
            }

            if (inner == null)
            {
                return new cAJU[3]
                {
                    outer,
                    new XAJd(XA2x, outer.mAJg),
                    new XAJd(XA2x, outer.SAJr)
                };
            }

            return new cAJU[4]
            {
                outer,
                inner,
                new XAJd(inner.mAJg, outer.mAJg),
                new XAJd(inner.SAJr, outer.SAJr)
            };
        }

        /// <summary>
        /// Classifies a point against the arc. It returns 0 when the point is on the circle within
        /// 1E-05 in squared distance and at a position from 0 to 1. Otherwise it returns ±1
        /// according to whether the point is inside the circle, with the sign set by the direction
        /// flag.
        /// </summary>
        internal int NAJR(dAPE point)
        {
            dAPE fromCenter = point - XA2x;
            double distanceSquared = fromCenter.LengthSquared();
            double radiusSquared = xA2r * xA2r;
            if (NumericExtensions.IsNear(radiusSquared, distanceSquared, 1E-05))
            {
                double position = GetDistance(point);
                if (position >= 0.0 && position <= 1.0)
                {
                    return 0;
                }
            }

            // The inside test uses the full circle and does not depend on the arc's angle range.
            if (radiusSquared > distanceSquared)
            {
                return fA2c ? -1 : 1;
            }

            // Outside the circle, the side is chosen by the dot product of the point's direction
            // with the direction to the arc's midpoint, with the result flipped by the direction
            // flag.
            dAPE middle = hFNj(0.5) - XA2x;
            if (middle * fromCenter > 0.0 ^ fA2c)
            {
                return -1;
            }

            return 1;
        }

        /// <summary>
        /// Arc length is the swept angle in radians times the radius.
        /// </summary>
        internal override double Length()
        {
            return HAJ6() * xA2r;
        }

        /// <summary>
        /// Returns the absolute swept angle. Across the seam, 2π is added to the smaller angle
        /// first. Example: start 170°, end −170°: the end becomes 190°, giving 20°.
        /// </summary>
        public double HAJ6()
        {
            double start = eA2g;
            double end = xA2N;
            if (CrossesSeam())
            {
                if (start < end)
                {
                    start += Math.PI * 2.0;
                }
                else
                {
                    end += Math.PI * 2.0;
                }
            }

            return Math.Abs(start - end);
        }

        /// <summary>
        /// Converts a 0–1 position to an angle by linear interpolation over the unwrapped sweep,
        /// then wraps the result back with wAJ5. Positions within 1E-05 of 0 or 1 return the stored
        /// endpoint angles exactly.
        /// </summary>
        internal double TAJP(double position)
        {
            if (NumericExtensions.IsZero(position, 1E-05))
            {
                return eA2g;
            }

            if (NumericExtensions.IsOne(position, 1E-05))
            {
                return xA2N;
            }

            if (!CrossesSeam())
            {
                return wAJ5(eA2g + position * (xA2N - eA2g));
            }

            if (!fA2c)
            {
                double end = xA2N + Math.PI * 2.0;
                return wAJ5(eA2g + position * (end - eA2g));
            }

            double start = eA2g + Math.PI * 2.0;
            return wAJ5(start + position * (xA2N - start));
        }

        /// <summary>
        /// Wraps an angle into [−π, π) by removing the nearest whole number of turns. Example: 3π/2
        /// → floor(0.75 + 0.5) = 1 turn → −π/2; π maps to −π.
        /// </summary>
        public static double wAJ5(double angle)
        {
            double turns = Math.Floor(angle / (2.0 * Math.PI) + 0.5);
            return angle - turns * 2.0 * Math.PI;
        }

        /// <summary>
        /// Returns the unit tangent in the direction of travel: the radius direction turned +90°
        /// for increasing arcs and −90° for decreasing ones.
        /// </summary>
        internal override dAPE iFNH(double position)
        {
            double angle = TAJP(position);
            double turn = fA2c ? -(Math.PI / 2.0) : Math.PI / 2.0;
            return new dAPE(Math.Cos(angle + turn), Math.Sin(angle + turn));
        }

        internal override dAPE BFNT(double position)
        {
            return iFNH(position);
        }

        /// <summary>
        /// Tests whether an angle lies within the arc's angular range, with both ends inclusive
        /// within 1E-05. Values are compared directly, so π and −π count as different angles.
        /// </summary>
        private bool ContainsAngle(double angle)
        {
            // Coinciding endpoint angles leave only that single angle inside the range.
            if (NumericExtensions.IsNear(xA2N, eA2g, 1E-05))
            {
                return NumericExtensions.IsNear(eA2g, angle, 1E-05);
            }

            if (!fA2c)
            {
                bool afterStart = angle > eA2g || NumericExtensions.IsNear(angle, eA2g, 1E-05);
                bool beforeEnd = angle < xA2N || NumericExtensions.IsNear(angle, xA2N, 1E-05);
                if (xA2N > eA2g)
                {
                    return afterStart && beforeEnd;
                }

                // When the range wraps past the seam, the angle only needs to be on one side of
                // either endpoint.
                return afterStart || beforeEnd;
            }

            bool beforeStart = angle < eA2g || NumericExtensions.IsNear(angle, eA2g, 1E-05);
            bool afterEnd = angle > xA2N || NumericExtensions.IsNear(angle, xA2N, 1E-05);
            if (xA2N < eA2g)
            {
                return beforeStart && afterEnd;
            }

            return beforeStart || afterEnd;
        }

        /// <summary>
        /// Returns the point on the circle at the angle TAJP gives for this position.
        /// </summary>
        internal override dAPE hFNj(double position)
        {
            double angle = TAJP(position);
            return XA2x + new dAPE(Math.Cos(angle) * xA2r, Math.Sin(angle) * xA2r);
        }

        /// <summary>
        /// Builds the quadrant sweep of the endpoints relative to point; the flags passed depend on
        /// whether point is inside the circle and on the direction flag.
        /// </summary>
        internal override global::Geometry.QuadrantSweep RFNw(dAPE point)
        {
            dAPE fromCenter = point - XA2x;
            if (fromCenter.LengthSquared() < xA2r * xA2r)
            {
                return new global::Geometry.QuadrantSweep(mAJg - point, SAJr - point, false, !fA2c);
            }

            return new global::Geometry.QuadrantSweep(mAJg - point, SAJr - point, true, true);
        }

        /// <summary>
        /// Splits the arc into pieces that never cross the ±π seam and never cross an axis angle.
        /// Seam-crossing arcs are first cut at angle π (the circle's leftmost point), then each
        /// half is split at the axes.
        /// </summary>
        public IEnumerable<dAJX> MAJ8()
        {
            if (CrossesSeam())
            {
                dAPE dAPE = new dAPE(XA2x.X - xA2r, XA2x.Y);
                List<dAJX> list = PAJ2(dAPE, Math.PI).ToList();
                // The split stores π on both halves. The half that lies on the negative side of
                // the seam gets −π instead, so neither half crosses the seam and SplitAtAxes sees
                // an ordinary range.
                if (fA2c)
                {
                    list[0].xA2N = 0.0 - Math.PI;
                }
                else
                {
                    list[1].eA2g = 0.0 - Math.PI;
                }

                List<dAJX> list2 = list[0].SplitAtAxes().ToList();
                list2.AddRange(list[1].SplitAtAxes());
                return list2;
            }

            return SplitAtAxes();
        }

        /// <summary>
        /// Walks the axis angles −π/2, 0, π/2 in travel order, cutting off a piece at each one the
        /// remaining arc contains. This order requires an arc that does not cross the seam.
        /// </summary>
        private IEnumerable<dAJX> SplitAtAxes()
        {
            dAJX remaining = this;
            int[] quarters = ((!fA2c) ? new int[3] { -1, 0, 1 } : new int[3] { 1, 0, -1 });
            List<dAJX> list = new List<dAJX>();
            for (int i = 0; i < 3; i++)
            {
                double angle = Math.PI * (double)quarters[i] / 2.0;
                if (!remaining.ContainsAngle(angle))
                {
                    continue;
                }

                // Quarter −1 is the point at angle −π/2 (y − r), 1 is π/2 (y + r), and 0 is angle
                // 0 (x + r).
                dAPE point = ((quarters[i] != -1) ? ((quarters[i] != 1) ? (new dAPE(XA2x.X + xA2r, XA2x.Y)) : (new dAPE(XA2x.X, XA2x.Y + xA2r))) : (new dAPE(XA2x.X, XA2x.Y - xA2r)));
                List<dAJX> parts = remaining.PAJ2(point, angle).ToList();
                remaining = parts[1];
                list.Add(parts[0]);
            }

            list.Add(remaining);
            return list;
        }

        /// <summary>
        /// Splits at point into two arcs that share the center, radius, direction and copied
        /// properties. The split angle is computed with Atan2 unless one is passed; the point
        /// itself is not checked against the arc.
        /// </summary>
        internal IEnumerable<dAJX> PAJ2(dAPE point, double angle = double.NaN)
        {
            double splitAngle = (!NumericExtensions.IsNaN(angle) ? angle : Math.Atan2(point.Y - XA2x.Y, point.X - XA2x.X));
            dAJX first = new dAJX();
            first.vAJI = false;
            first.mAJg = mAJg;
            first.SAJr = point;
            first.XA2x = XA2x;
            first.xA2r = xA2r;
            first.fA2c = fA2c;
            first.eA2g = eA2g;
            first.xA2N = splitAngle;
            first.YAJV = YAJV;
            first.XAJy = XAJy;
            first.SegmentIndex = SegmentIndex;
            first.Marked = Marked;
            first.dAJ1 = dAJ1;
            dAJX second = new dAJX();
            second.vAJI = false;
            second.mAJg = point;
            second.SAJr = SAJr;
            second.XA2x = XA2x;
            second.xA2r = xA2r;
            second.fA2c = fA2c;
            second.eA2g = splitAngle;
            second.xA2N = xA2N;
            second.YAJV = YAJV;
            second.XAJy = XAJy;
            second.SegmentIndex = SegmentIndex;
            second.Marked = Marked;
            second.dAJ1 = dAJ1;
            return new List<dAJX>
            {
                first,
                second
            };
        }

        /// <summary>
        /// Converts to the platform ArcSegment. Its rectangle is the full circle's bounding square,
        /// its start angle is in degrees, and its sweep is negative when the direction flag is set.
        /// </summary>
        public override PathSegment cFNd()
        {
            double left = XA2x.X - xA2r;
            double top = XA2x.Y - xA2r;
            double sweep = NumericExtensions.ToDegrees(HAJ6());
            double width = xA2r * 2.0;
            double height = xA2r * 2.0;
            double startAngle = NumericExtensions.ToDegrees(eA2g);
            double signedSweep = fA2c ? (0.0 - sweep) : sweep;
            return new ArcSegment(left, top, width, height, startAngle, signedSweep);
        }

        /// <summary>
        /// Returns the swept angle from the lower to the upper bound in travel order, moving the
        /// lower bound down by whole turns until it is not above the upper one. Example: flag
        /// false, start 170°, end −170° gives −170 − (−190) = 20°; equal angles give 0.
        /// </summary>
        internal double EAJp()
        {
            double lower;
            double upper;
            if (fA2c)
            {
                upper = eA2g;
                lower = xA2N;
            }
            else
            {
                upper = xA2N;
                lower = eA2g;
            }

            while (lower > upper)
            {
                lower -= Math.PI * 2.0;
            }

            return upper - lower;
        }

        /// <summary>
        /// Returns the cached bounding box, rebuilt when MAJx.PA4f() is true. The box starts from
        /// the two endpoints and is pushed out to the circle's extreme on each side whose axis
        /// angle the arc contains.
        /// </summary>
        public override pA5n IFNm()
        {
            if (MAJx.PA4f())
            {
                NumericExtensions.Order(mAJg.X, SAJr.X, out double left, out double right);
                NumericExtensions.Order(mAJg.Y, SAJr.Y, out double top, out double bottom);
                if (ContainsAngle(0.0))
                {
                    right = xA2r + XA2x.X;
                }

                if (ContainsAngle(Math.PI / 2.0))
                {
                    bottom = xA2r + XA2x.Y;
                }

                // Both π and −π are tested because ContainsAngle does not treat them as the same
                // angle.
                if (ContainsAngle(Math.PI) || ContainsAngle(0.0 - Math.PI))
                {
                    left = XA2x.X - xA2r;
                }

                if (ContainsAngle(0.0 - Math.PI / 2.0))
                {
                    top = XA2x.Y - xA2r;
                }

                MAJx = new pA5n(new dAPE(left, top), right - left, bottom - top);
            }

            return MAJx;
        }

        /// <summary>
        /// Builds a full circle as four quarter arcs: top → left → bottom → right → top. side swaps
        /// which horizontal point is visited first, so the order follows the requested direction.
        /// Consecutive arcs share endpoints, so the arcs join into a closed loop.
        /// </summary>
        public static List<cAJU> PAJz(dAPE center, double radius, bool counterClockwise)
        {
            double side = (counterClockwise ? radius : (0.0 - radius));
            dAPE top = new dAPE(center.X, center.Y - radius);
            dAPE bottom = new dAPE(center.X, center.Y + radius);
            dAPE right = new dAPE(center.X + side, center.Y);
            dAPE left = new dAPE(center.X - side, center.Y);
            return new List<cAJU>
            {
                new dAJX(top, left, center, radius, counterClockwise),
                new dAJX(left, bottom, center, radius, counterClockwise),
                new dAJX(bottom, right, center, radius, counterClockwise),
                new dAJX(right, top, center, radius, counterClockwise)
            };
        }
    }
}
