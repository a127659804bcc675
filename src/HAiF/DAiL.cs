/*
 * Builds arrowhead outlines for each ArrowStyle, computes per-style distances that size them,
 * builds margin rectangles around one or two points, and finds a point and direction at a given
 * distance along a run of path segments. PAiB is the entry point for shapes. It takes a
 * perpendicular of the direction vector and either builds the outline inline or calls a Create
 * helper; hollow styles then append a smaller inner outline through an AddInner helper. Open
 * styles made of curves go through KAiv, which closes the curves and passes them through the
 * QMVN.oMVg routines. The instance field RAiZ is the only shared state, and every instance shape
 * and size calculation scales with it. SAi0 and EAiX walk segment lists from the front or the
 * back, and CAin and vAiW wrap SAi0 for nA0X.BA0W inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HAiF
{
    public class DAiL
    {
        /// <summary>
        /// Margin for a line of the given width: a fixed pad plus the width, or a multiple of the
        /// width once that is larger. With inner set it is max(15 + w, 2.5w), so the multiple takes
        /// over above width 10 (width 4 gives 19, width 20 gives 50). Otherwise it is max(8 + w,
        /// 1.5w), which switches above width 16 (width 4 gives 12, width 20 gives 30).
        /// </summary>
        public static double AAis(double lineWidth, bool inner)
        {
            if (inner)
            {
                return System.Math.Max(15.0 + lineWidth, 2.5 * lineWidth);
            }

            return System.Math.Max(8.0 + lineWidth, 1.5 * lineWidth);
        }

        /// <summary>
        /// Starts from a zero-size rect at point, applies the + operator with the AAis margin for
        /// the same width and inner flag, and passes the result through WA5K(false).
        /// </summary>
        public static global::Geometry.Rect eAi9(global::Quaratia.Geometry.Vector2D point, double lineWidth, bool inner)
        {
            return (new global::Geometry.Rect(point, global::Geometry.Size2D.Zero) + AAis(lineWidth, inner)).WA5K(false);
        }

        /// <summary>
        /// Size scale read by every instance method. Shapes and the iAij extents grow with it,
        /// while the inner outlines of HollowTriangle, HollowDiamond, HollowSquare and HollowCircle
        /// are dropped once it passes their limits of about 3.64, 4.5, 4 and 5. CrossBar and
        /// SlantedBar also test it with IsEven, and KAiv passes it to iMVh and WMVd.
        /// </summary>
        public double RAiZ;
        public LinkStyles.ArrowPair rAiS;

        /// <summary>
        /// readonly fixes only the list reference; its contents can still change.
        /// </summary>
        public readonly System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> CAiu =
            new System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>>();

        public Quaratia.Platform.BoxModel LAiK;

        /// <summary>
        /// Builds an FA45.EA4P around the points, with the AAis margin on every side. Only one or
        /// two points are handled; an empty list or three or more points returns null.
        /// </summary>
        protected static FA45.EA4P UAiH(System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D> points, bool inner, double lineWidth)
        {
            double margin = AAis(lineWidth, inner);
            int count = points.Count;
            if (count == 1)
            {
                // only one point
                global::Quaratia.Geometry.Vector2D point = points[0];
                // The single point's coordinates are floored before the margin is subtracted.
                // Example: point (10.7, 4.2), lineWidth 2, inner false, margin 10 gives left 0,
                // top -6, a 20 by 20 rect, and 0.0 as the second argument.
                double left = System.Math.Floor(point.X) - margin;
                point = points[0];

                return new FA45.EA4P(new global::Geometry.Rect(left, System.Math.Floor(point.Y) - margin, margin * 2, margin * 2), 0.0);
            }

            if (count == 2)
            {
                // two points
                global::Quaratia.Geometry.Vector2D delta = points[1] - points[0];
                // The rect width uses ManhattanLength (the sum of the absolute components), not
                // the straight-line length. The rect is laid out horizontally around the midpoint,
                // and dx and dy are passed alongside it. Example: points (0,0) and (30,40) with
                // margin 10 give delta (30,40), length 70 and center (15,20). That produces a rect
                // at (-30, 10) sized 90 by 20, with 30 and 40 as the extra arguments.
                double length = delta.ManhattanLength();
                global::Quaratia.Geometry.Vector2D center = (points[1] + points[0]) * 0.5;
                double size = margin * 2;
                return new FA45.EA4P(new global::Geometry.Rect(center.X - length / 2 - margin, center.Y - margin, length + size, size),
                    delta.X, delta.Y);
            }

            return null;
        }

        /// <summary>
        /// Per-style distance derived from d. Styles not listed give 0. Large triangles ignore d and
        /// always give 6.
        /// </summary>
        protected static double nAiT(Quaratia.Platform.ArrowStyle myArrowType_0, double d)
        {
            switch (myArrowType_0)
            {
                case Quaratia.Platform.ArrowStyle.ReverseCrow:
                case Quaratia.Platform.ArrowStyle.SkinnyTriangle:
                case Quaratia.Platform.ArrowStyle.HalfReverseCrow:
                case Quaratia.Platform.ArrowStyle.CurvedReverseCrow:
                case Quaratia.Platform.ArrowStyle.Crow:
                    return d;
                case Quaratia.Platform.ArrowStyle.FilledTriangle:
                case Quaratia.Platform.ArrowStyle.HollowTriangle:
                    // Example: d 2 gives 2 + 3 = 5; d 4 gives 8.
                    return 2.0 + 1.5 * d;
                case Quaratia.Platform.ArrowStyle.LargeHollowTriangle:
                case Quaratia.Platform.ArrowStyle.LargeFilledTriangle:
                    return 6.0;
                case Quaratia.Platform.ArrowStyle.LargeHollowDiamond:
                case Quaratia.Platform.ArrowStyle.LargeFilledDiamond:
                    // Example: d 5 gives 2.
                    return d * 0.4;
                default:
                    return 0.0;
            }
        }

        /// <summary>
        /// Per-style extent scaled by line width, rounded up to a whole unit. For RAiZ 2,
        /// LargeHollowDiamond gives 16 + 9.2 = 25.2, which becomes 26. Styles not listed give 0.
        /// </summary>
        protected double iAij(Quaratia.Platform.ArrowStyle arrowStyle)
        {
            double num;
            switch (arrowStyle)
            {
                case Quaratia.Platform.ArrowStyle.ReverseCrow:
                case Quaratia.Platform.ArrowStyle.SkinnyTriangle:
                case Quaratia.Platform.ArrowStyle.DoubleReverseCrow:
                    // With RAiZ 3 this gives 2.1, which the ceiling at the end turns into 3.
                    num = this.RAiZ * 0.7;
                    break;
                case Quaratia.Platform.ArrowStyle.FilledTriangle:
                case Quaratia.Platform.ArrowStyle.HollowTriangle:
                case Quaratia.Platform.ArrowStyle.HollowCircle:
                case Quaratia.Platform.ArrowStyle.HollowSquare:
                    num = this.RAiZ + 4.0;
                    break;
                case Quaratia.Platform.ArrowStyle.Diamond:
                case Quaratia.Platform.ArrowStyle.DoubleFilledTriangle:
                case Quaratia.Platform.ArrowStyle.FilledCircle:
                case Quaratia.Platform.ArrowStyle.FilledSquare:
                    num = this.RAiZ;
                    break;
                case Quaratia.Platform.ArrowStyle.HalfReverseCrow:
                    num = this.RAiZ * 0.3;
                    break;
                case Quaratia.Platform.ArrowStyle.DoubleHollowTriangle:
                    num = 10.0 + this.RAiZ;
                    break;
                case Quaratia.Platform.ArrowStyle.HollowDiamond:
                    num = this.RAiZ + 5.0;
                    break;
                case Quaratia.Platform.ArrowStyle.CrowHollowCircle:
                case Quaratia.Platform.ArrowStyle.CrossBarHollowCircle:
                    // RAiZ 2 gives 13.6, returned as 14.
                    num = 1.8 * this.RAiZ + 10;
                    break;
                case Quaratia.Platform.ArrowStyle.LargeHollowTriangle:
                case Quaratia.Platform.ArrowStyle.LargeFilledTriangle:
                case Quaratia.Platform.ArrowStyle.LargeFilledDiamond:
                    num = 9.0 + this.RAiZ * 1.5;
                    break;
                case Quaratia.Platform.ArrowStyle.LargeHollowDiamond:
                    num = 16.0 + this.RAiZ * 4.6;
                    break;
                default:
                    num = 0.0;
                    break;
            }

            // This is a ceiling, not rounding: 4.1 becomes 5. Whole values, such as RAiZ + 4 for a
            // whole RAiZ, pass through unchanged.
            return System.Math.Ceiling(num);
        }

        /// <summary>
        /// Second per-style distance from d. Styles not listed give 0. For d 3, TBar
        /// gives floor(4 * 0.5) = 2.
        /// </summary>
        protected static double vAib(Quaratia.Platform.ArrowStyle myArrowType_0, double d)
        {
            switch (myArrowType_0)
            {
                case Quaratia.Platform.ArrowStyle.Diamond:
                case Quaratia.Platform.ArrowStyle.HollowDiamond:
                    return d * 0.8;
                case Quaratia.Platform.ArrowStyle.CrossBar:
                case Quaratia.Platform.ArrowStyle.DoubleCrossBar:
                case Quaratia.Platform.ArrowStyle.SlantedBar:
                case Quaratia.Platform.ArrowStyle.CrossBarHollowCircle:
                    return d + 5.0;
                case Quaratia.Platform.ArrowStyle.TBar:
                case Quaratia.Platform.ArrowStyle.TBarReverseCrow:
                    return System.Math.Floor((d + 1.0) * 0.5);
                case Quaratia.Platform.ArrowStyle.FilledCircle:
                case Quaratia.Platform.ArrowStyle.HollowCircle:
                    // d 3 gives 4 here; the square case below gives 3.5.
                    return d * 0.5 + 2.5;
                case Quaratia.Platform.ArrowStyle.FilledSquare:
                case Quaratia.Platform.ArrowStyle.HollowSquare:
                    return d * 0.5 + 2.0;
                case Quaratia.Platform.ArrowStyle.LargeHollowDiamond:
                case Quaratia.Platform.ArrowStyle.LargeFilledDiamond:
                    // d 2 gives 13.2. This is the same 8 + 2.6 times scale offset that
                    // CreateDiamond uses along the axis, with d in place of RAiZ.
                    return 8.0 + d * 2.6;
                default:
                    return 0.0;
            }
        }

        /// <summary>
        /// Third per-style distance from d, covering the doubled and combined styles; any style not
        /// listed gives 0. Example for d 2: DoubleReverseCrow gives 6.4, the double triangles 7,
        /// DoubleCrossBar 14, and the two circle combinations 10.6.
        /// </summary>
        protected static double SAii(Quaratia.Platform.ArrowStyle myArrowType_0, double d)
        {
            switch (myArrowType_0)
            {
                case Quaratia.Platform.ArrowStyle.DoubleReverseCrow:
                    return 5.0 + 0.7 * d;
                case Quaratia.Platform.ArrowStyle.DoubleFilledTriangle:
                case Quaratia.Platform.ArrowStyle.DoubleHollowTriangle:
                    return 3.0 + 2.0 * d;
                case Quaratia.Platform.ArrowStyle.DoubleCrossBar:
                    return 10.0 + d * 2.0;
                case Quaratia.Platform.ArrowStyle.CrowHollowCircle:
                case Quaratia.Platform.ArrowStyle.CrossBarHollowCircle:
                    return 7.0 + d * 1.8;
                case Quaratia.Platform.ArrowStyle.CrowCrossBar:
                    return d + 5.0;
                case Quaratia.Platform.ArrowStyle.TBarReverseCrow:
                    return d;
                default:
                    return 0.0;
            }
        }

        /// <summary>
        /// Returns the outlines for one arrow style at the end point vTo, with vFrom as the axis
        /// direction. Points behind the end are vTo - vFrom * k and points ahead are vTo + vFrom *
        /// k, so the offsets equal the written constants only when vFrom is a unit vector.
        /// Hand-built outlines are closed loops whose last segment ends where the first began.
        /// Hollow styles return the outer loop first and may append an inner one. None, and every
        /// style without a case here (TBar, TBarReverseCrow, the Double styles and the combined
        /// styles), gives an empty list.
        /// </summary>
        protected System.Collections.Generic.IEnumerable<System.Collections.Generic.List<global::PathGeometry.PathSegment>> PAiB(
            global::Quaratia.Geometry.Vector2D vFrom, global::Quaratia.Geometry.Vector2D vTo, Quaratia.Platform.ArrowStyle arrowStyle)
        {
            // vVertex is the perpendicular of the axis. Every width offset below is taken along
            // it, with + and - giving the two sides.
            global::Quaratia.Geometry.Vector2D vVertex = vFrom.Perpendicular(true);
            switch (arrowStyle)
            {
                case Quaratia.Platform.ArrowStyle.None:
                    return new List<List<global::PathGeometry.PathSegment>>();
                case Quaratia.Platform.ArrowStyle.ReverseCrow:
                {
                    // ReverseCrow: both arm ends sit 5 + 0.7·RAiZ behind the end and 5 to either
                    // side, and the vertex mp is 0.7·RAiZ behind. For RAiZ 2 the arms run from 1.4
                    // back to 6.4 back. The two curves go to KAiv rather than being closed here.
                    global::Quaratia.Geometry.Vector2D lp = vTo - vFrom * (5.0 + 0.7 * this.RAiZ) - vVertex * 5.0;
                    global::Quaratia.Geometry.Vector2D rp = vTo - vFrom * (5.0 + 0.7 * this.RAiZ) + vVertex * 5.0;
                    global::Quaratia.Geometry.Vector2D mp = vFrom * this.RAiZ * -0.7 + vTo;
                    List<CAed.aAet> curves = new List<CAed.aAet>();
                    curves.Add(new CAed.aAet(lp, mp, -1));
                    curves.Add(new CAed.aAet(mp, rp, -1));

                    return new List<List<global::PathGeometry.PathSegment>> {KAiv(curves)};
                }
                case Quaratia.Platform.ArrowStyle.FilledTriangle:
                    return CreateSolidArrow(vTo, vFrom, vVertex);
                case Quaratia.Platform.ArrowStyle.SkinnyTriangle:
                {
                    // SkinnyTriangle is a four-sided dart. Its back corners lie 4 + 2.7·RAiZ
                    // behind the end and 4 + 2·RAiZ to each side. A notch at 3 + 1.4·RAiZ on the
                    // axis, between the corners and the tip, indents the back edge. RAiZ 2:
                    // corners 9.4 back and 8 across, notch 5.8 back.
                    global::Quaratia.Geometry.Vector2D basePoint = vTo - vFrom * (4.0 + this.RAiZ * 2.7);
                    global::Quaratia.Geometry.Vector2D side = vVertex * (4.0 + this.RAiZ * 2.0);
                    global::Quaratia.Geometry.Vector2D left = basePoint + side;
                    global::Quaratia.Geometry.Vector2D right = basePoint - side;
                    global::Quaratia.Geometry.Vector2D notch = vTo - vFrom * (3.0 + this.RAiZ * 1.4);
                    List<global::PathGeometry.PathSegment> segments = new List<global::PathGeometry.PathSegment>();
                    segments.Add(new hAJm.XAJd(left, vTo));
                    segments.Add(new hAJm.XAJd(vTo, right));
                    segments.Add(new hAJm.XAJd(right, notch));
                    segments.Add(new hAJm.XAJd(notch, left));

                    return new List<List<global::PathGeometry.PathSegment>> {segments};
                }
                case Quaratia.Platform.ArrowStyle.Diamond:
                    return CreateKite(vTo, vFrom, vVertex);
                case Quaratia.Platform.ArrowStyle.CrossBar:
                {
                    // CrossBar is a rectangle across the line. The floor of RAiZ/2 behind and the
                    // floor of -RAiZ/2 (zero or negative, so at or ahead of the end) give its two
                    // long edges. RAiZ 2 spans 1 behind to 1 ahead, and RAiZ 3 spans 1 behind to 2
                    // ahead. Its half-length across the line is 5 when RAiZ is even and 5.5
                    // otherwise.
                    global::Quaratia.Geometry.Vector2D back = vTo - vFrom * System.Math.Floor(this.RAiZ * 0.5);
                    global::Quaratia.Geometry.Vector2D front = vTo - vFrom * System.Math.Floor(-this.RAiZ * 0.5);
                    global::Quaratia.Geometry.Vector2D side = global::Utilities.Numerics.NumericExtensions.IsEven(this.RAiZ) ? vVertex * 5.0 : vVertex * 5.5;
                    global::Quaratia.Geometry.Vector2D p1 = back - side;
                    global::Quaratia.Geometry.Vector2D p2 = back + side;
                    global::Quaratia.Geometry.Vector2D p3 = front + side;
                    global::Quaratia.Geometry.Vector2D p4 = front - side;
                    List<global::PathGeometry.PathSegment> segments = new List<global::PathGeometry.PathSegment>();
                    segments.Add(new hAJm.XAJd(p1, p2));
                    segments.Add(new hAJm.XAJd(p2, p3));
                    segments.Add(new hAJm.XAJd(p3, p4));
                    segments.Add(new hAJm.XAJd(p4, p1));

                    return new List<List<global::PathGeometry.PathSegment>> {segments};
                }
                case Quaratia.Platform.ArrowStyle.HalfReverseCrow:
                {
                    // HalfReverseCrow is a single curve passed through KAiv. It runs from a point
                    // near the end, offset 0.15·RAiZ to the + side, to the far corner 5 + 0.7·RAiZ
                    // behind on the - side.
                    global::Quaratia.Geometry.Vector2D start = vTo - vFrom * (0.35 * this.RAiZ) + vVertex * (0.15 * this.RAiZ);
                    global::Quaratia.Geometry.Vector2D end = vTo - vFrom * (5.0 + 0.7 * this.RAiZ) - vVertex * 5.0;
                    List<CAed.aAet> curves = new List<CAed.aAet>();
                    curves.Add(new CAed.aAet(start, end, -1));
                    List<global::PathGeometry.PathSegment> outline = this.KAiv(curves);
                    // This relies on KAiv returning at least four segments for a single curve;
                    // otherwise the list indexer throws. Segment 3 is split at tip, which lies
                    // RAiZ/2 to the + side of the end point. The replacement runs from its mAJg to
                    // tip, and a new piece from tip to its SAJr is appended at the end of the
                    // list.
                    global::PathGeometry.PathSegment segment = outline[3];
                    global::Quaratia.Geometry.Vector2D tip = vTo + vVertex * (this.RAiZ * 0.5);
                    outline[3] = new hAJm.XAJd(segment.mAJg, tip);
                    outline.Add(new hAJm.XAJd(tip, segment.SAJr));

                    return new List<List<global::PathGeometry.PathSegment>> {outline};
                }
                case Quaratia.Platform.ArrowStyle.CurvedReverseCrow:
                {
                    // CurvedReverseCrow uses the same three points as ReverseCrow. Each arm is
                    // built with the four-point aAet constructor, using dp (3 units further behind
                    // than mp on the axis) and NaN in the remaining slot. The first arm has NaN in
                    // the second slot and the second arm has it in the third.
                    global::Quaratia.Geometry.Vector2D lp = vTo - vFrom * (5.0 + 0.7 * this.RAiZ) - vVertex * 5.0;
                    global::Quaratia.Geometry.Vector2D rp = vTo - vFrom * (5.0 + 0.7 * this.RAiZ) + vVertex * 5.0;
                    global::Quaratia.Geometry.Vector2D mp = vFrom * (this.RAiZ * -0.7) + vTo;
                    global::Quaratia.Geometry.Vector2D dp = vTo - vFrom * (this.RAiZ * 0.7 + 3.0);
                    List<CAed.aAet> curves = new List<CAed.aAet>();
                    curves.Add(new CAed.aAet(lp, global::Quaratia.Geometry.Vector2D.NaN, dp, mp, -1));
                    curves.Add(new CAed.aAet(mp, dp, global::Quaratia.Geometry.Vector2D.NaN, rp, -1));

                    return new List<List<global::PathGeometry.PathSegment>> {KAiv(curves)};
                }
                case Quaratia.Platform.ArrowStyle.Crow:
                {
                    // Crow: the arms start 5 to either side of a point 0.3·RAiZ behind the end and
                    // meet 5 further behind, so the V opens toward the end point. RAiZ 2 puts the
                    // side points 0.6 back and the meeting point 5.6 back.
                    global::Quaratia.Geometry.Vector2D center = vTo - vFrom * this.RAiZ * 0.3;
                    global::Quaratia.Geometry.Vector2D left = center - vVertex * 5.0;
                    global::Quaratia.Geometry.Vector2D right = center + vVertex * 5.0;
                    global::Quaratia.Geometry.Vector2D tip = center - vFrom * 5.0;
                    List<CAed.aAet> curves = new List<CAed.aAet>();
                    curves.Add(new CAed.aAet(left, tip, -1));
                    curves.Add(new CAed.aAet(tip, right, -1));

                    return new List<List<global::PathGeometry.PathSegment>> {KAiv(curves)};
                }
                case Quaratia.Platform.ArrowStyle.HollowTriangle:
                {
                    // HollowTriangle: the outer triangle from CreateSolidArrow, plus an inner one
                    // only while 1.1·RAiZ < 4.
                    List<List<global::PathGeometry.PathSegment>> paths = CreateSolidArrow(vTo, vFrom, vVertex);
                    AddInnerArrow(vTo, vFrom, vVertex, paths);

                    return paths;
                }
                case Quaratia.Platform.ArrowStyle.SlantedBar:
                {
                    // SlantedBar is a parallelogram. On the + side its edge runs from 5 - 0.7·RAiZ
                    // to 5 + 0.7·RAiZ ahead of the end; on the - side the matching edge covers the
                    // same span behind, so the bar crosses the line at a slant. RAiZ 2: the + edge
                    // runs 3.6 to 6.4 ahead and the - edge 3.6 to 6.4 behind, with ends 5 across
                    // (5.5 for odd RAiZ).
                    global::Quaratia.Geometry.Vector2D p1 = vTo - vFrom * (-5.0 + this.RAiZ * 0.7);
                    global::Quaratia.Geometry.Vector2D p2 = vTo + vFrom * (5.0 + this.RAiZ * 0.7);
                    global::Quaratia.Geometry.Vector2D p3 = vTo - vFrom * (5.0 + this.RAiZ * 0.7);
                    global::Quaratia.Geometry.Vector2D p4 = vTo - vFrom * (5.0 - this.RAiZ * 0.7);
                    global::Quaratia.Geometry.Vector2D side = global::Utilities.Numerics.NumericExtensions.IsEven(this.RAiZ) ? vVertex * 5.0 : vVertex * 5.5;
                    global::Quaratia.Geometry.Vector2D a1 = p1 + side;
                    global::Quaratia.Geometry.Vector2D a2 = p2 + side;
                    global::Quaratia.Geometry.Vector2D a3 = p4 - side;
                    global::Quaratia.Geometry.Vector2D a4 = p3 - side;
                    List<global::PathGeometry.PathSegment> segments = new List<global::PathGeometry.PathSegment>();
                    segments.Add(new hAJm.XAJd(a1, a2));
                    segments.Add(new hAJm.XAJd(a2, a3));
                    segments.Add(new hAJm.XAJd(a3, a4));
                    segments.Add(new hAJm.XAJd(a4, a1));

                    return new List<List<global::PathGeometry.PathSegment>> {segments};
                }
                case Quaratia.Platform.ArrowStyle.HollowDiamond:
                {
                    // HollowDiamond: the CreateKite outline, plus an inner kite only while RAiZ <
                    // 4.5.
                    List<List<global::PathGeometry.PathSegment>> paths = CreateKite(vTo, vFrom, vVertex);
                    AddInnerKite(vTo, vFrom, vVertex, paths);

                    return paths;
                }
                case Quaratia.Platform.ArrowStyle.FilledCircle:
                    return CreateCircle(vTo);
                case Quaratia.Platform.ArrowStyle.HollowCircle:
                {
                    // HollowCircle gets its inner circle only while the radius 2.5 - RAiZ/2 stays
                    // above 0.0001.
                    List<List<global::PathGeometry.PathSegment>> paths = CreateCircle(vTo);
                    AddInnerCircle(vTo, paths);

                    return paths;
                }
                case Quaratia.Platform.ArrowStyle.FilledSquare:
                    return CreateSquare(vTo, vFrom, vVertex);
                case Quaratia.Platform.ArrowStyle.HollowSquare:
                {
                    // HollowSquare gets its inner square only while RAiZ is below about 4.
                    List<List<global::PathGeometry.PathSegment>> paths = CreateSquare(vTo, vFrom, vVertex);
                    AddInnerSquare(vTo, vFrom, vVertex, paths);

                    return paths;
                }
                case Quaratia.Platform.ArrowStyle.LargeHollowTriangle:
                {
                    // LargeHollowTriangle always gets its inner triangle, unlike HollowTriangle.
                    List<List<global::PathGeometry.PathSegment>> paths = CreateTriangle(vTo, vFrom, vVertex);
                    AddInnerTriangle(vTo, vFrom, vVertex, paths);

                    return paths;
                }
                case Quaratia.Platform.ArrowStyle.LargeFilledTriangle:
                    return CreateTriangle(vTo, vFrom, vVertex);
                case Quaratia.Platform.ArrowStyle.LargeHollowDiamond:
                {
                    // LargeHollowDiamond always gets its inner diamond.
                    List<List<global::PathGeometry.PathSegment>> paths = CreateDiamond(vTo, vFrom, vVertex);
                    AddInnerDiamond(vTo, vFrom, vVertex, paths);

                    return paths;
                }
                case Quaratia.Platform.ArrowStyle.LargeFilledDiamond:
                    return CreateDiamond(vTo, vFrom, vVertex);
            }

            return new List<List<global::PathGeometry.PathSegment>>();
        }

        /// <summary>
        /// Appends a diamond centred on the end point. It is inset from CreateDiamond's by 1.5·RAiZ
        /// along the axis and 1.3·RAiZ across, and its corners are visited in the opposite turning
        /// order. RAiZ 2: half-length 10.2 and half-width 6.9, against the outer 13.2 and 9.5.
        /// There is no size guard, so it is added for every RAiZ.
        /// </summary>
        private void AddInnerDiamond(global::Quaratia.Geometry.Vector2D endPoint, global::Quaratia.Geometry.Vector2D direction, global::Quaratia.Geometry.Vector2D normal,
            List<List<global::PathGeometry.PathSegment>> paths)
        {
            global::Quaratia.Geometry.Vector2D offset = direction * (8.0 + this.RAiZ * 1.1);
            global::Quaratia.Geometry.Vector2D front = endPoint + offset;
            global::Quaratia.Geometry.Vector2D back = endPoint - offset;
            global::Quaratia.Geometry.Vector2D side = normal * (5.5 + this.RAiZ * 0.7);
            global::Quaratia.Geometry.Vector2D right = endPoint - side;
            global::Quaratia.Geometry.Vector2D left = endPoint + side;
            List<global::PathGeometry.PathSegment> segments = new List<global::PathGeometry.PathSegment>();
            segments.Add(new hAJm.XAJd(right, front));
            segments.Add(new hAJm.XAJd(front, left));
            segments.Add(new hAJm.XAJd(left, back));
            segments.Add(new hAJm.XAJd(back, right));
            paths.Add(segments);
        }

        /// <summary>
        /// This diamond is centred on the end point rather than ending at it. Front and back lie 8
        /// + 2.6·RAiZ ahead and behind, and the side corners 5.5 + 2·RAiZ across, visited left,
        /// front, right, back.
        /// </summary>
        private List<List<global::PathGeometry.PathSegment>> CreateDiamond(global::Quaratia.Geometry.Vector2D endPoint, global::Quaratia.Geometry.Vector2D direction, global::Quaratia.Geometry.Vector2D normal)
        {
            global::Quaratia.Geometry.Vector2D offset = direction * (8.0 + this.RAiZ * 2.6);
            global::Quaratia.Geometry.Vector2D front = endPoint + offset;
            global::Quaratia.Geometry.Vector2D back = endPoint - offset;
            global::Quaratia.Geometry.Vector2D side = normal * (5.5 + this.RAiZ * 2.0);
            global::Quaratia.Geometry.Vector2D left = endPoint + side;
            global::Quaratia.Geometry.Vector2D right = endPoint - side;
            List<global::PathGeometry.PathSegment> segments = new List<global::PathGeometry.PathSegment>();
            segments.Add(new hAJm.XAJd(left, front));
            segments.Add(new hAJm.XAJd(front, right));
            segments.Add(new hAJm.XAJd(right, back));
            segments.Add(new hAJm.XAJd(back, left));

            var paths = new List<List<global::PathGeometry.PathSegment>>();
            paths.Add(segments);

            return paths;
        }

        /// <summary>
        /// Appends a smaller triangle inside CreateTriangle's. Its tip is 0.5 + 1.3·RAiZ behind the
        /// end, its base 8 + ceil(1.6·RAiZ) behind, and its half-width 5.5 + 0.2·RAiZ. Corners are
        /// visited in the reverse of the outer order. RAiZ 2: tip 3.1 back, base 12 back,
        /// half-width 5.9, against the outer base 14 back and half-width 9.5.
        /// </summary>
        private void AddInnerTriangle(global::Quaratia.Geometry.Vector2D endPoint, global::Quaratia.Geometry.Vector2D direction, global::Quaratia.Geometry.Vector2D normal,
            List<List<global::PathGeometry.PathSegment>> paths)
        {
            global::Quaratia.Geometry.Vector2D tip = endPoint - direction * (0.5 + this.RAiZ * 1.3);
            global::Quaratia.Geometry.Vector2D basePoint = endPoint - direction * (8.0 + System.Math.Ceiling(this.RAiZ * 1.6));
            global::Quaratia.Geometry.Vector2D side = normal * (5.5 + this.RAiZ * 0.2);
            global::Quaratia.Geometry.Vector2D left = basePoint + side;
            global::Quaratia.Geometry.Vector2D right = basePoint - side;
            List<global::PathGeometry.PathSegment> segments = new List<global::PathGeometry.PathSegment>();
            segments.Add(new hAJm.XAJd(left, right));
            segments.Add(new hAJm.XAJd(right, tip));
            segments.Add(new hAJm.XAJd(tip, left));

            paths.Add(segments);
        }

        /// <summary>
        /// Triangle with its tip on the end point and its base 8 + ceil(2.6·RAiZ) behind. The
        /// ceiling keeps the base distance whole; for example, RAiZ 1.5 gives 8 + 4 = 12.
        /// </summary>
        private List<List<global::PathGeometry.PathSegment>> CreateTriangle(global::Quaratia.Geometry.Vector2D endPoint, global::Quaratia.Geometry.Vector2D direction, global::Quaratia.Geometry.Vector2D normal)
        {
            global::Quaratia.Geometry.Vector2D basePoint = endPoint - direction * (8.0 + System.Math.Ceiling(this.RAiZ * 2.6));
            global::Quaratia.Geometry.Vector2D side = normal * (5.5 + this.RAiZ * 2.0);
            global::Quaratia.Geometry.Vector2D left = basePoint + side;
            global::Quaratia.Geometry.Vector2D right = basePoint - side;
            var segments = new List<global::PathGeometry.PathSegment>();
            segments.Add(new hAJm.XAJd(left, endPoint));
            segments.Add(new hAJm.XAJd(endPoint, right));
            segments.Add(new hAJm.XAJd(right, left));
            var paths = new List<List<global::PathGeometry.PathSegment>>();
            paths.Add(segments);

            return paths;
        }

        /// <summary>
        /// Appends an inner kite only for RAiZ below 4.5. Its half-width 3 - 0.7·RAiZ shrinks as
        /// RAiZ grows, while the outer's 3 + 0.7·RAiZ grows. Its tip sits 0.6·RAiZ behind the end,
        /// where the outer tip is 0.8·RAiZ ahead, and its corners run in reverse order. RAiZ 1: tip
        /// 0.6 back, half-width 2.3, back corner 5.5 back, against the outer 0.8 ahead, 3.7 and
        /// 6.9.
        /// </summary>
        private void AddInnerKite(global::Quaratia.Geometry.Vector2D endPoint, global::Quaratia.Geometry.Vector2D direction, global::Quaratia.Geometry.Vector2D normal,
            List<List<global::PathGeometry.PathSegment>> paths)
        {
            if (this.RAiZ < 4.5)
            {
                global::Quaratia.Geometry.Vector2D tip = endPoint + direction * (this.RAiZ * -0.6);
                global::Quaratia.Geometry.Vector2D wingBase = endPoint - direction * (3.0 + 0.1 * this.RAiZ);
                global::Quaratia.Geometry.Vector2D side = normal * (3.0 - this.RAiZ * 0.7);
                global::Quaratia.Geometry.Vector2D right = wingBase - side;
                global::Quaratia.Geometry.Vector2D left = wingBase + side;
                global::Quaratia.Geometry.Vector2D back = endPoint - direction * (6.0 - this.RAiZ * 0.5);
                List<global::PathGeometry.PathSegment> segments = new List<global::PathGeometry.PathSegment>();
                segments.Add(new hAJm.XAJd(right, tip));
                segments.Add(new hAJm.XAJd(tip, left));
                segments.Add(new hAJm.XAJd(left, back));
                segments.Add(new hAJm.XAJd(back, right));

                paths.Add(segments);
            }
        }

        /// <summary>
        /// The kite has its tip 0.8·RAiZ ahead of the end point. It is widest at the wing base, 3 +
        /// 0.1·RAiZ behind, and its back corner is 6 + 0.9·RAiZ behind, so most of the shape trails
        /// behind the end point.
        /// </summary>
        private List<List<global::PathGeometry.PathSegment>> CreateKite(global::Quaratia.Geometry.Vector2D endPoint, global::Quaratia.Geometry.Vector2D direction, global::Quaratia.Geometry.Vector2D normal)
        {
            global::Quaratia.Geometry.Vector2D tip = direction * this.RAiZ * 0.8 + endPoint;
            global::Quaratia.Geometry.Vector2D wingBase = endPoint - direction * (3.0 + 0.1 * this.RAiZ);
            global::Quaratia.Geometry.Vector2D side = normal * (3.0 + this.RAiZ * 0.7);
            global::Quaratia.Geometry.Vector2D left = wingBase + side;
            global::Quaratia.Geometry.Vector2D right = wingBase - side;
            global::Quaratia.Geometry.Vector2D back = endPoint - direction * (this.RAiZ * 0.9 + 6.0);
            var segments = new List<global::PathGeometry.PathSegment>();
            segments.Add(new hAJm.XAJd(left, tip));
            segments.Add(new hAJm.XAJd(tip, right));
            segments.Add(new hAJm.XAJd(right, back));
            segments.Add(new hAJm.XAJd(back, left));
            var paths = new List<List<global::PathGeometry.PathSegment>>();
            paths.Add(segments);

            return paths;
        }

        /// <summary>
        /// Appends the inner triangle for HollowTriangle only while 1.1·RAiZ &lt; 4 (RAiZ below
        /// about 3.64); past that, the half-width 5 - 1.1·RAiZ would be 1 or less. RAiZ 1: tip 1.5
        /// back, base 5 back, half-width 3.9, against the outer base 6 back and half-width 6.3.
        /// Corners are visited in reverse order.
        /// </summary>
        private void AddInnerArrow(global::Quaratia.Geometry.Vector2D endPoint, global::Quaratia.Geometry.Vector2D direction, global::Quaratia.Geometry.Vector2D normal,
            List<List<global::PathGeometry.PathSegment>> paths)
        {
            if (this.RAiZ * 1.1 < 4.0)
            {
                global::Quaratia.Geometry.Vector2D tip = endPoint - direction * this.RAiZ * 1.5;
                global::Quaratia.Geometry.Vector2D basePoint = endPoint - direction * (4.0 + System.Math.Ceiling(this.RAiZ * 0.5));
                global::Quaratia.Geometry.Vector2D side = normal * (5.0 - this.RAiZ * 1.1);
                global::Quaratia.Geometry.Vector2D left = basePoint + side;
                global::Quaratia.Geometry.Vector2D right = basePoint - side;
                var segments = new List<global::PathGeometry.PathSegment>();
                segments.Add(new hAJm.XAJd(left, right));
                segments.Add(new hAJm.XAJd(right, tip));
                segments.Add(new hAJm.XAJd(tip, left));

                paths.Add(segments);
            }
        }

        /// <summary>
        /// The tip sits on the end point, the base 4 + ceil(1.5·RAiZ) behind, and the half-width is
        /// 5 + 1.3·RAiZ. FilledTriangle and HollowTriangle both use this outline.
        /// </summary>
        private List<List<global::PathGeometry.PathSegment>> CreateSolidArrow(global::Quaratia.Geometry.Vector2D endPoint, global::Quaratia.Geometry.Vector2D direction, global::Quaratia.Geometry.Vector2D normal)
        {
            global::Quaratia.Geometry.Vector2D basePoint = endPoint - direction * (4.0 + System.Math.Ceiling(this.RAiZ * 1.5));
            global::Quaratia.Geometry.Vector2D side = normal * (5.0 + this.RAiZ * 1.3);
            global::Quaratia.Geometry.Vector2D left = basePoint + side;
            global::Quaratia.Geometry.Vector2D right = basePoint - side;
            var segments = new List<global::PathGeometry.PathSegment>();
            segments.Add(new hAJm.XAJd(left, endPoint));
            segments.Add(new hAJm.XAJd(endPoint, right));
            segments.Add(new hAJm.XAJd(right, left));
            var paths = new List<List<global::PathGeometry.PathSegment>>();
            paths.Add(segments);

            return paths;
        }

        /// <summary>
        /// Inner square with half-size 2 - RAiZ/2, added only when that exceeds 0.0001, so RAiZ
        /// must be below 3.9998. RAiZ 1 gives half-size 1.5 inside the outer 2.5. Corners are
        /// visited in the opposite order to CreateSquare.
        /// </summary>
        private void AddInnerSquare(global::Quaratia.Geometry.Vector2D endPoint, global::Quaratia.Geometry.Vector2D direction, global::Quaratia.Geometry.Vector2D normal,
            List<List<global::PathGeometry.PathSegment>> paths)
        {
            double half = 2.0 - this.RAiZ / 2.0;
            if (half > 0.0001)
            {
                global::Quaratia.Geometry.Vector2D along = direction * half;
                global::Quaratia.Geometry.Vector2D across = normal * half;
                var segments = new List<global::PathGeometry.PathSegment>();
                segments.Add(new hAJm.XAJd(endPoint - along - across, endPoint + along - across));
                segments.Add(new hAJm.XAJd(endPoint + along - across, endPoint + along + across));
                segments.Add(new hAJm.XAJd(endPoint + along + across, endPoint - along + across));
                segments.Add(new hAJm.XAJd(endPoint - along + across, endPoint - along - across));
                paths.Add(segments);
            }
        }

        /// <summary>
        /// Square centred on the end point with half-size 2 + RAiZ/2 along the axis and across it;
        /// RAiZ 2 gives a 6 by 6 square.
        /// </summary>
        private List<List<global::PathGeometry.PathSegment>> CreateSquare(global::Quaratia.Geometry.Vector2D endPoint, global::Quaratia.Geometry.Vector2D direction, global::Quaratia.Geometry.Vector2D normal)
        {
            double half = 2.0 + this.RAiZ / 2.0;
            global::Quaratia.Geometry.Vector2D along = direction * half;
            global::Quaratia.Geometry.Vector2D across = normal * half;
            var segments = new List<global::PathGeometry.PathSegment>();
            segments.Add(new hAJm.XAJd(endPoint - along - across, endPoint - along + across));
            segments.Add(new hAJm.XAJd(endPoint - along + across, endPoint + along + across));
            segments.Add(new hAJm.XAJd(endPoint + along + across, endPoint + along - across));
            segments.Add(new hAJm.XAJd(endPoint + along - across, endPoint - along - across));
            var paths = new List<List<global::PathGeometry.PathSegment>>();
            paths.Add(segments);

            return paths;
        }

        /// <summary>
        /// Inner circle of radius 2.5 - RAiZ/2, skipped once that is 0.0001 or less (RAiZ of 4.9998
        /// or more). It passes false to oAJZ.dAJX.PAJz where the outer circle passes true. RAiZ 1
        /// gives radius 2 inside the outer 3.
        /// </summary>
        private void AddInnerCircle(global::Quaratia.Geometry.Vector2D point, List<List<global::PathGeometry.PathSegment>> paths)
        {
            double radius = 2.5 - this.RAiZ / 2.0;
            if (radius > 0.0001)
            {
                paths.Add(oAJZ.dAJX.PAJz(point, radius, false));
            }
        }

        /// <summary>
        /// Outer circle centred on the end point with radius 2.5 + RAiZ/2; unlike the other shapes
        /// it does not use the direction vector.
        /// </summary>
        private List<List<global::PathGeometry.PathSegment>> CreateCircle(global::Quaratia.Geometry.Vector2D point)
        {
            double radius = 2.5 + this.RAiZ / 2.0;
            List<global::PathGeometry.PathSegment> circle = oAJZ.dAJX.PAJz(point, radius, true);
            List<List<global::PathGeometry.PathSegment>> paths = new List<List<global::PathGeometry.PathSegment>>();
            paths.Add(circle);

            return paths;
        }

        /// <summary>
        /// Turns a chain of aAet curves into the returned segment list. Each curve is wrapped in an
        /// nA0X.BA0W. One more BA0W runs from the last curve's SAJr back to the first curve's mAJg
        /// with UA0e set to false, so the group passed on is closed. The path needs at least one
        /// curve, because Last and First throw on an empty sequence.
        /// </summary>
        protected System.Collections.Generic.List<global::PathGeometry.PathSegment> KAiv(System.Collections.Generic.List<CAed.aAet> path)
        {
            List<nA0X.BA0W> strokeSegments = path.Select(x => new nA0X.BA0W(x)).ToList();
            global::Quaratia.Geometry.Vector2D lastPoint = path.Last().SAJr;
            global::Quaratia.Geometry.Vector2D firstPoint = path.First().mAJg;
            nA0X.BA0W closing = new nA0X.BA0W(new CAed.aAet(lastPoint, firstPoint, 0));
            closing.UA0e = false;
            List<nA0X.BA0W> closedSegments = new List<nA0X.BA0W>(strokeSegments);
            closedSegments.Add(closing);
            List<List<nA0X.BA0W>> groups = new List<List<nA0X.BA0W>>();
            groups.Add(closedSegments);

            // iMVh receives the single group by reference along with RAiZ. The array below is
            // copied only after it runs, and its last index is then passed with zeros to YMIx and
            // fMIr.
            QMVN.oMVg.iMVh(ref groups, true, this.RAiZ, 0.0);
            nA0X.BA0W[] array = closedSegments.ToArray();
            QMVN.oMVg.EMII<nA0X.BA0W>(groups);
            int lastIndex = array.Length - 1;
            QMVN.oMVg.YMIx(array, lastIndex, 0, 0);
            QMVN.oMVg.fMIr(array, lastIndex, 0, 0);
            // UMI1 and WMVd take strokeSegments, which holds the wrapped curves without the
            // closing BA0W. WMVd builds the result with a miter join and RAiZ.
            QMVN.oMVg.UMI1<nA0X.BA0W>(strokeSegments);

            return QMVN.oMVg.WMVd(strokeSegments, 0, Quaratia.Platform.Drawing.LineJoin.Miter, this.RAiZ);
        }

        /// <summary>
        /// Point at lengthW along the segments from SegmentRowsAt(0), with vec scaled to unit length.
        /// </summary>
        protected static global::Quaratia.Geometry.Vector2D CAin(
            object arrow, double lengthW, out global::Quaratia.Geometry.Vector2D vec)
        {
            // The cast throws if arrow is not an nA0X.BA0W. The segment found by SAi0 is
            // discarded; only the point and its direction are kept.
            global::Quaratia.Geometry.Vector2D point = SAi0(
                ((nA0X.BA0W)arrow).SegmentRowsAt(0).Select<CARt.FARw, global::PathGeometry.PathSegment>(x => x.jA6x),
                lengthW, out vec, out global::PathGeometry.PathSegment segment);

            // vec is divided by its own length. When SAi0 found no point, vec is already NaN at
            // this step.
            double len = vec.Length();
            vec = vec / len;

            return point;
        }

        /// <summary>
        /// Maps a distance d along one piece of path to a position on it. Bezier pieces are handed
        /// to CAed.aAet.mA0s, so such an object must also be a CAed.aAet. For other pieces, while d
        /// is short of the end, the result is the fraction d / Length and length is NaN. Once d
        /// reaches or passes the end, the result is NaN and length holds the full length. For
        /// length 20: d 5 gives 0.25 and NaN; d 20 or 25 gives NaN and 20.
        /// </summary>
        protected static double LAie(object outerPath, double d, out double length)
        {
            if (((iA8Z.nA8X)outerPath).OFcH() == Quaratia.Platform.Drawing.PathDataType.Bezier)
            {
                return ((CAed.aAet)outerPath).mA0s(d, out length);
            }

            double shapeLen = ((iA8Z.nA8X)outerPath).Length();
            length = double.NaN;
            if (d < shapeLen)
            {
                return d / shapeLen;
            }

            length = shapeLen;
            return double.NaN;
        }

        /// <summary>
        /// Walks the segments in order, subtracting each length from lengthW until one is at least
        /// as long as what remains. It then returns hFNj at the remaining fraction of that segment,
        /// sets vec from iFNH at the same fraction, and sets lastPath_ to the segment. Lengths 10
        /// and 20 with lengthW 25: the first leaves 15, and the second is hit at fraction 0.75. An
        /// empty list or a lengthW beyond the total gives NaN point and vec, with lastPath_ null.
        /// </summary>
        protected static global::Quaratia.Geometry.Vector2D SAi0(System.Collections.Generic.IEnumerable<global::PathGeometry.PathSegment> list,
            double lengthW,
            out global::Quaratia.Geometry.Vector2D vec,
            out global::PathGeometry.PathSegment lastPath_)
        {
            lastPath_ = null;
            foreach (var segment in list)
            {
                double length = segment.Length();
                if (length < lengthW)
                {
                    lengthW -= length;
                }
                else
                {
                    double val = lengthW / length;
                    vec = segment.iFNH(val);
                    lastPath_ = segment;
                    return segment.hFNj(val);
                }

                if (lengthW <= 0.0)
                {
                    break;
                }
            }

            vec = global::Quaratia.Geometry.Vector2D.NaN;
            return global::Quaratia.Geometry.Vector2D.NaN;
        }

        /// <summary>
        /// Like CAin but over MarginRowsAt(0). The direction is negated as well as normalised.
        /// </summary>
        protected static global::Quaratia.Geometry.Vector2D vAiW(object pnt_, double val_, out global::Quaratia.Geometry.Vector2D pnt2_)
        {
            // The cast throws if pnt_ is not an nA0X.BA0W; the segment SAi0 reports is discarded.
            global::Quaratia.Geometry.Vector2D point = SAi0(
                ((nA0X.BA0W)pnt_).MarginRowsAt(0).Select<CARt.FARw, global::PathGeometry.PathSegment>(x => x.jA6x),
                val_, out pnt2_, out global::PathGeometry.PathSegment segment);

            pnt2_ = -pnt2_ / pnt2_.Length();

            return point;
        }

        /// <summary>
        /// Mirror of SAi0 that measures d_ back from the end of list_. Segments are taken last to
        /// first, the fraction is 1 - d_/length from each segment's start, and the direction from
        /// iFNH is negated but not scaled to unit length. Lengths 10 then 20 with d_ 5 give
        /// fraction 0.75 on the second segment. With d_ 25 the second is used up and the first is
        /// hit at fraction 0.5. Running past the whole list returns NaN point and direction, with
        /// path_ null.
        /// </summary>
        protected static global::Quaratia.Geometry.Vector2D EAiX(List<global::PathGeometry.PathSegment> list_, double d_, out global::Quaratia.Geometry.Vector2D pnt3_, out global::PathGeometry.PathSegment path_)
        {
            path_ = null;

            for (int i = list_.Count - 1; i >= 0; i--)
            {
                var path2 = list_[i];
                double length = path2.Length();

                if (length < d_)
                {
                    d_ -= length;
                }
                else
                {
                    double val = 1.0 - d_ / length;
                    pnt3_ = -path2.iFNH(val);
                    path_ = path2;
                    return path2.hFNj(val);
                }
                if (d_ <= 0.0)
                {
                    break;
                }
            }
            pnt3_ = global::Quaratia.Geometry.Vector2D.NaN;
            return global::Quaratia.Geometry.Vector2D.NaN;
        }
    }
}
