using System;
using System.Collections.Generic;

namespace mrKl
{
    // Part of a line between two parameter values.

    class LineInterval
    {
        #region Fields
        #region Interesting points
        /// <summary>
        /// The original line
        /// </summary>
        public readonly LrK2.ErKC Line;
        private DrxM.prxs bounds;

        /// <summary>
        /// Start point of the interval.
        /// </summary>
        internal irxv.srxh Start;
        /// <summary>
        /// End point of the interval.
        /// </summary>
        internal irxv.srxh End;
        #endregion // Interesting points

        #region Data
        /// <summary>
        /// Scaled squared distance from the point to the start of the interval.
        /// </summary>
        internal double StartDistance;
        /// <summary>
        /// Scaled squared distance from the point to the end of the interval.
        /// </summary>
        internal double EndDistance;
        /// <summary>
        /// Relative t coefficients where this interval starts and ends on original line
        /// </summary>
        internal readonly double StartT, EndT;
        /// <summary>
        /// Width and Height of the interval
        /// </summary>
        private readonly double width, height;
        #endregion // Searching data

        #region Auxiliary data for faster distance from the point calculation
        private int index;
        private bool increasesInX;
        private LineInterval[] parts;
        private double maxPartWidth;
        private double maxPartHeight;
        #endregion // Aux data
        #endregion // Fields

        internal LineInterval(LrK2.ErKC line, double t1, double t2)
        {
            Line = line;
            Start = line.hFQZ(t1);
            StartT = t1;
            End = line.hFQZ(t2);
            EndT = t2;
            width = Math.Abs(Start.X - End.X);
            height = Math.Abs(Start.Y - End.Y);
            bounds = DrxM.prxs.tc7z;
        }

        /// <summary>
        /// Vectors from the point to both ends of this interval and the side of the interval the point lies on
        /// </summary>
        internal vrSc.FrSL Classify(irxv.srxh point)
        {
            irxv.srxh t = Start - point;
            irxv.srxh n = End - point;
            LrK2.ErKC line = Line;
            DrxM.prxs Rn = GetBounds(); // Bounding box
            if (Rn.Contains(point))
            {
                // Uses unscaled coordinates and a fixed threshold of 0.0001 to pick the nearby
                // part whose start decides the side.
                LineInterval splitInterval = FindClosest(point, 1, 1, 0.0001); // Part of the interval closest to the given point
                irxv.srxh endToProj = line.WFQ8(StartT);
                // When one component of this vector is near zero the alternative vector from the
                // line is used instead.
                if (global::MathUtilities.MathExtensions.IsZero(endToProj.X, 1e-05) || global::MathUtilities.MathExtensions.IsZero(endToProj.Y, 1e-05))
                {
                    endToProj = line.lFQ6(StartT);
                }
                // The sign of this product gives the side of the point relative to the vector at
                // StartT.
                double ax = endToProj ^ (point - splitInterval.Start);
                bool aIsPositive = ax > 0;
                if (ax == 0) // If the point is on the normal
                {
                    // On a tie the side follows from direction in X and whether the point is below
                    // the part start, so the result stays defined.
                    aIsPositive = increasesInX ^ (point.Y < splitInterval.Start.Y);
                }

                return new vrSc.FrSL(t, n, false, aIsPositive);
            }
            // The point is outside the bounding box, so the side is not computed and a fixed flag
            // pair is returned.
            return new vrSc.FrSL(t, n, true, true);
        }

        /// <summary>
        /// Bounding box for the line interval
        /// </summary>
        internal DrxM.prxs GetBounds()
        {
            // Bounds are computed lazily once; increasesInX is set here as well, so Classify
            // depends on GetBounds having run before it.
            if (bounds.Kc7H())
            {
                increasesInX = Start.X < End.X;
                // Create bounding box
                irxv.srxh[] pts = new irxv.srxh[] { Start, End };
                bounds = lrVk.hrVA.dnXe(pts);
            }
            return bounds;
        }

        /// <summary>
        /// Bounding box of the points taken at both ends of the interval with the given value
        /// </summary>
        private DrxM.prxs GetShiftedBounds(double t)
        {
            irxv.srxh[] pts = new irxv.srxh[] { Line.RnVu(StartT, t), Line.RnVu(EndT, t) };
            return lrVk.hrVA.dnXe(pts);
        }

        /// <summary>
        /// Finds pairs of short intervals around the intersection points of the two intervals.
        /// </summary>
        /// <param name="a">Interval 1, with bounding box A</param>
        /// <param name="b">Interval 2, with bounding box B</param>
        internal static List<LineInterval[]> Intersect(object a, object b, double precision)
        {
            DrxM.prxs A = (a as LineInterval).GetBounds(); // Line bounding box
            DrxM.prxs B = (b as LineInterval).GetBounds(); // Interval bounding box
            if (!A.bc7g(B))// Box intersection
            {
                return new List<LineInterval[]>();
            }

            // Line intersections check.
            if (global::MathUtilities.MathExtensions.IsZero(A.Width, 1e-05))
            {
                // Find the intersection point with the vertical line A
                double t1 = ParameterAtX(b, A.Left, precision);
                irxv.srxh q = (b as LineInterval).Line.hFQZ(t1); // Intersection point
                // The crossing must fall within A's vertical extent, otherwise there is no
                // intersection.
                if (q.Y > A.Bottom || q.Y < A.Top) // If the interseciton point lies above or under the interval
                {
                    return new List<LineInterval[]>();
                }

                // Else there is a single intersection.
                double t2 = ParameterAtY(a, q.Y, precision);
                List<LineInterval[]> intersectionOfNonVertical = new List<LineInterval[]>();
                intersectionOfNonVertical.Add(MakePair(a, b, precision, t2, t1));
                return intersectionOfNonVertical;
            }
            else if (global::MathUtilities.MathExtensions.IsZero(A.Height, 1e-05))
            {
                // Find the intersection point with the horizontal line A
                double t2 = ParameterAtY(b, A.Top, precision);
                irxv.srxh q = (b as LineInterval).Line.hFQZ(t2); // Intersection point
                if (q.X > A.Right || q.X < A.Left) // If the interseciton point lies above or under the interval
                {
                    return new List<LineInterval[]>();
                }

                // Else there is a single intersection.
                double t1 = ParameterAtX(a, q.X, precision);
                List<LineInterval[]> intersectionOfNonHorizontal = new List<LineInterval[]>();
                intersectionOfNonHorizontal.Add(MakePair(a, b, precision, t1, t2));
                return intersectionOfNonHorizontal;
            }

            // The same for the interval B
            if (global::MathUtilities.MathExtensions.IsZero(B.Width, 1e-05))
            {
                // Find the intersection point with the vertical interval B
                double t2 = ParameterAtX(a, B.Left, precision);
                irxv.srxh q = (a as LineInterval).Line.hFQZ(t2); // Intersection point
                if (q.Y > B.Bottom || q.Y < B.Top)
                {
                    return new List<LineInterval[]>();
                }

                // Else there is a single intersection.
                double t1 = ParameterAtY(b, q.Y, precision);
                List<LineInterval[]> intersectionOfNonVertical = new List<LineInterval[]>();
                // Here t2 belongs to a and t1 to b, so the argument order matches MakePair's (a,
                // b) order.
                intersectionOfNonVertical.Add(MakePair(a, b, precision, t2, t1));
                return intersectionOfNonVertical;
            }
            else if (global::MathUtilities.MathExtensions.IsZero(B.Height, 1e-05))
            {
                // Find the intersection point with the horizontal B
                double t1 = ParameterAtY(a, B.Top, precision);
                irxv.srxh q = (a as LineInterval).Line.hFQZ(t1); // Intersection point
                if (q.X > B.Right || q.X < B.Left) // If the interseciton point lies above or under the interval
                {
                    return new List<LineInterval[]>();
                }

                // Else there is a single intersection.
                double t2 = ParameterAtX(b, q.X, precision);
                List<LineInterval[]> intersectionOfNonHorizontal = new List<LineInterval[]>();
                intersectionOfNonHorizontal.Add(MakePair(a, b, precision, t1, t2));
                return intersectionOfNonHorizontal;
            }

            // Both lines are rectilinear
            if ((a as LineInterval).Line.FcOg && (b as LineInterval).Line.FcOg)
            {
                BrxG.Trxq l1 = new BrxG.Trxq((a as LineInterval).Start, (a as LineInterval).End);
                BrxG.Trxq l2 = new BrxG.Trxq((b as LineInterval).Start, (b as LineInterval).End);
                List<Trxu.xrx6[]> inter = l1.MFWZ(l2, false, false, false);
                if (FHt.jHD.F2en<Trxu.xrx6[]>(inter))
                {
                    irxv.srxh pt = inter[0][0].pcOJ;
                    double t1 = ParameterAtX(a, pt.X, precision);
                    double t2 = ParameterAtX(b, pt.X, precision);
                    List<LineInterval[]> intersectionOfRectilinear = new List<LineInterval[]>();
                    intersectionOfRectilinear.Add(MakePair(a, b, precision, t1, t2));
                    return intersectionOfRectilinear;
                }
                return new List<LineInterval[]>();
            }

            // Increase edges slightly
            double expand = precision * 100;

            // Find starting points
            double t1start, t2start;
            var r1found = ClipToBox(a, B + expand, precision, out t1start, out t2start); // Find starting parameters of the a line interval. It must intersect the B box
            double t1startB, t2startB;
            var r1foundB = ClipToBox(b, A + expand, precision, out t1startB, out t2startB); // Find starting parameters of the B line interval. It must intersect the A box

            // Both clips run before either result is checked.
            if (!r1found)
            {
                return new List<LineInterval[]>();
            }
            if (!r1foundB)
            {
                return new List<LineInterval[]>();
            }

            LineInterval intervalA = new LineInterval((a as LineInterval).Line, t1start, t2start);
            LineInterval intervalB = new LineInterval((b as LineInterval).Line, t1startB, t2startB);

            // Find intersection
            if (!intervalA.HasSameOrientation(intervalB))
            {
                LineInterval[] ff = FindIntersection(intervalA, intervalB, precision);
                if (FHt.jHD.F2en<LineInterval>(ff))
                {
                    List<LineInterval[]> lls = new List<LineInterval[]>();
                    lls.Add(ff);
                    return lls;
                }
                return new List<LineInterval[]>();
            }

            return FindIntersections(intervalA, intervalB, precision);
        }

        /// <summary>
        /// Determines whether this line interval has the same orientation as the passed line interval.
        /// </summary>
        internal bool HasSameOrientation(LineInterval l2)
        {
            return IsAscending() == l2.IsAscending();
        }

        /// <summary>
        /// Determines whether the given line has the same orientation as this interval.
        /// </summary>
        internal bool HasSameOrientation(LrK2.ErKC l2)
        {
            bool tn = (l2.UcOj.X > l2.ucO7.X) == (l2.UcOj.Y > l2.ucO7.Y);
            return (IsAscending() == tn);
        }

        /// <summary>
        /// Determine whether this vector's tangent vector is in quadrants 1 and 3.
        /// </summary>
        private bool IsAscending()
        {
            return (End.X > Start.X) == (End.Y > Start.Y);
        }

        /// <summary>
        /// Builds short intervals of the given length on both lines at the given parameters.
        /// </summary>
        private static LineInterval[] MakePair(object a, object b, double precision, double start1, double start2)
        {
            // A start at 1 is moved back by precision so the short piece stays within the
            // parameter range [0, 1].
            if (global::MathUtilities.MathExtensions.IsOne(start1, 1e-05))
            {
                start1 -= precision;
            }
            LineInterval before = new LineInterval((a as LineInterval).Line, start1, start1 + precision);

            // Do the same for the secondary element
            if (global::MathUtilities.MathExtensions.IsOne(start2, 1e-05))
            {
                start2 -= precision;
            }
            LineInterval after = new LineInterval((b as LineInterval).Line, start2, start2 + precision);

            return new LineInterval[] { before, after };
        }

        /// <summary>
        /// Try to find the points inside the common bounding box for this line intervals.
        /// The intersection may have zero result
        /// </summary>
        private static LineInterval[] FindIntersection(object a, object b, double presision)
        {
            DrxM.prxs union = (a as LineInterval).GetBounds();
            if (!union.bc7g((b as LineInterval).GetBounds()))
            {
                return new LineInterval[0];
            }

            // Intersection of lines
            irxv.srxh sse = new LrKO.YrK7()
            {
                JnHz = (a as LineInterval).Line.znVi(),
                inVr = (b as LineInterval).Line.znVi(),
                snVn = new ValueTypes.ValuePair<double, double>((a as LineInterval).StartT, (a as LineInterval).EndT),
                RnVc = new ValueTypes.ValuePair<double, double>((b as LineInterval).StartT, (b as LineInterval).EndT)
            }.hnH0(presision);
            if (sse.Kcjm()) // No such point
            {
                return new LineInterval[] { };
            }

            return MakePair(a, b, presision, sse.X, sse.Y);
        }

        private static List<LineInterval[]> FindIntersections(object a, object b, double precision)
        {
            LineInterval i1 = a as LineInterval;
            LineInterval i2 = b as LineInterval;
            LineInterval[] some = FindIntersection(i1, i2, precision);
            if (!FHt.jHD.F2en<LineInterval>(some))
            {
                return new List<LineInterval[]>();
            }

            List<LineInterval[]> final = new List<LineInterval[]>();
            final.Add(some); // Unary
                             // Split 4 intervals
            LineInterval i1Br = null, i1Bro = null,
                i2Br = null, i2Bro = null;
            // A gap of 0.05 in parameter around the found crossing is skipped on each side so the
            // same crossing is not found again; the four remaining pieces are paired and searched
            // recursively.
            double test = some[0].StartT - 0.05;
            if (test > i1.StartT)
            {
                i1Br = new LineInterval(i1.Line, i1.StartT, test);
            }
            test = some[0].EndT + 0.05;
            if (test < i1.EndT)
            {
                i1Bro = new LineInterval(i1.Line, test, i1.EndT);
            }

            test = some[1].StartT - 0.05;
            if (test > i2.StartT)
            {
                i2Br = new LineInterval(i2.Line, i2.StartT, test);
            }
            test = some[1].EndT + 0.05;
            if (test < i2.EndT)
            {
                i2Bro = new LineInterval(i2.Line, test, i2.EndT);
            }

            if (i1Br != null)
            {
                if (i2Br != null)
                {
                    final.AddRange(FindIntersections(i1Br, i2Br, precision));
                }
                if (i2Bro != null)
                {
                    final.AddRange(FindIntersections(i1Br, i2Bro, precision));
                }
            }

            if (i1Bro != null)
            {
                if (i2Br != null)
                {
                    final.AddRange(FindIntersections(i1Bro, i2Br, precision));
                }
                if (i2Bro != null)
                {
                    final.AddRange(FindIntersections(i1Bro, i2Bro, precision));
                }
            }

            return final;
        }

        /// <summary>
        /// Finds the parameter range of the interval that lies inside the box.
        /// </summary>
        private static bool ClipToBox(object o, DrxM.prxs box, double precision, out double smallT, out double greaterT)
        {
            // Defaults 0 and 1 mean no clipping on that axis; each bound is replaced only when an
            // end lies clearly outside the box.
            double LB = 0, RB = 1, TB = 0, BB = 1;

            // Interval end points
            irxv.srxh prj = (o as LineInterval).Start;
            irxv.srxh first = (o as LineInterval).End;

            // Which box edge yields the lower parameter depends on the direction of the piece in
            // X.
            if (prj.X < first.X)
            {
                if (prj.X < box.Left && !global::MathUtilities.MathExtensions.IsClose(prj.X, box.Left, 1e-05))
                {
                    LB = ParameterAtX(o, box.Left, precision);
                }
                if (first.X > box.Right && !global::MathUtilities.MathExtensions.IsClose(first.X, box.Right, 1e-05))
                {
                    RB = ParameterAtX(o, box.Right, precision);
                }
            }
            else
            {
                if (prj.X > box.Right && !global::MathUtilities.MathExtensions.IsClose(prj.X, box.Right, 1e-05))
                {
                    LB = ParameterAtX(o, box.Right, precision);
                }
                if (first.X < box.Left && !global::MathUtilities.MathExtensions.IsClose(first.X, box.Left, 1e-05))
                {
                    RB = ParameterAtX(o, box.Left, precision);
                }
            }

            if (prj.Y < first.Y)
            {
                if (prj.Y < box.Top && !global::MathUtilities.MathExtensions.IsClose(prj.Y, box.Top, 1e-05))
                {
                    TB = ParameterAtY(o, box.Top, precision);
                }
                if (first.Y > box.Bottom && !global::MathUtilities.MathExtensions.IsClose(first.Y, box.Bottom, 1e-05))
                {
                    BB = ParameterAtY(o, box.Bottom, precision);
                }
            }
            else
            {
                if (prj.Y > box.Bottom && !global::MathUtilities.MathExtensions.IsClose(prj.Y, box.Bottom, 1e-05))
                {
                    TB = ParameterAtY(o, box.Bottom, precision);
                }
                if (first.Y < box.Top && !global::MathUtilities.MathExtensions.IsClose(first.Y, box.Top, 1e-05))
                {
                    BB = ParameterAtY(o, box.Top, precision);
                }
            }

            // The box test checks that the X and Y parameter ranges overlap before they are
            // combined.
            bool result = DrxM.prxs.oc7n(RB, LB, BB, TB);
            if (result)
            {
                // The clipped range is also bounded by the piece's own range; an empty result
                // after that means no overlap.
                smallT = Math.Max(Math.Max(LB, TB), (o as LineInterval).StartT);
                greaterT = Math.Min(Math.Min(RB, BB), (o as LineInterval).EndT);
                if (smallT > greaterT)
                {
                    result = false;
                }
                return result;
            }
            else
            {
                // NaN outputs mark failure; callers must check the returned flag before using
                // them.
                smallT = Double.NaN;
                greaterT = Double.NaN;
                return false;
            }
        }

        private static double ParameterAtY(object o, double y, double precision) { return (o as LineInterval).Line.vnVf(y, precision, (o as LineInterval).StartT, (o as LineInterval).EndT); }
        private static double ParameterAtX(object o, double x, double precision) { return (o as LineInterval).Line.YnVK(x, precision, (o as LineInterval).StartT, (o as LineInterval).EndT); }
        private static IEnumerable<double> FindCrossings(object o, object p, double presision)
        {
            LineInterval sih = o as LineInterval;
            nUj.BUw bZe = new nUj.BUw(GetCrossingFunction(sih, p), presision);
            bZe.SetBounds(sih.StartT, sih.EndT);
            bZe.t2Iz();
            // Roots at either end of the piece are dropped so a crossing shared with a
            // neighbouring piece is not counted twice.
            return FHt.jHD.G2Em<double>(bZe.GetRoots(), x => !global::MathUtilities.MathExtensions.IsClose(x, sih.EndT, 1e-05) && !global::MathUtilities.MathExtensions.IsClose(x, sih.StartT, 1e-05));
        }

        /// <summary>
        /// Combines the interval's coordinate functions with the straight line through the given segment
        /// </summary>
        private static pUC.Polynomial GetCrossingFunction(object o, object p)
        {
            // Slope of the segment; a vertical segment divides by zero and gives infinity.
            double tg = ((((vrx0.CrxQ)p).ucO7.Y - ((vrx0.CrxQ)p).UcOj.Y) / (((vrx0.CrxQ)p).ucO7.X - ((vrx0.CrxQ)p).UcOj.X));
            double b = ((vrx0.CrxQ)p).UcOj.Y - ((vrx0.CrxQ)p).UcOj.X * tg;
            // Builds y(t) - (tg * x(t) + b), whose roots are the parameters where the piece
            // crosses the line.
            pUC.Polynomial shifted = (o as LineInterval).Line.fnDY.Scale(tg).Plus(b);
            return (o as LineInterval).Line.FnDn.Minus(shifted);
        }

        /// <summary>
        /// Splits the interval into 5 equal parts and records their largest width and height.
        /// </summary>
        private void EnsureParts()
        {
            if (parts == null)
            {
                parts = new LineInterval[5];
                maxPartWidth = 0;
                maxPartHeight = 0;
                // Parts are equal in parameter, not in length; their widths and heights may
                // differ, so the largest ones bound the size of every part.
                double length = EndT - StartT;
                double start = StartT;
                for (int i = 0; i < 5; ++i)
                {
                    double end = start + length / 5.0;
                    // The index lets FindClosest step back to the neighbouring part.
                    parts[i] = new LineInterval(Line, start, end) { index = i };
                    start = end;
                    if (parts[i].width > maxPartWidth)
                    {
                        maxPartWidth = parts[i].width;
                    }
                    if (parts[i].height > maxPartHeight)
                    {
                        maxPartHeight = parts[i].height;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the scaled squared distances from the point to the start and end of each part.
        /// </summary>
        /// <param name="point">Point to find the distance to</param>
        /// <param name="xMag">The maximal euclidean horizontal distance while moving in parameter</param>
        private void UpdateDistances(irxv.srxh point, double xMag, double yMag)
        {
            // Each part's start equals the previous part's end, so every distance is computed once
            // and passed along.
            double t = ScaledSquare(parts[0].Start - point, xMag, yMag);
            for (int i = 0; i < parts.Length; ++i)
            {
                LineInterval cur = parts[i];
                cur.StartDistance = t;
                irxv.srxh p = cur.End - point;
                cur.EndDistance = ScaledSquare(p, xMag, yMag);
                t = cur.EndDistance;
            }
        }

        /// <summary>
        /// Squared length of the vector with its coordinates scaled by the given factors.
        /// </summary>
        private double ScaledSquare(irxv.srxh a, double xMag, double yMag) { 
            double x = a.X * xMag;
            double y = a.Y * yMag;
            return x * x + y * y;
        }

        /// <summary>
        /// Checks whether the interval comes closer to the point than the given threshold.
        /// </summary>
        /// <param name="threshold">Maximal allowed threshold</param>
        /// <param name="point">Point to find the distance to</param>
        /// <param name="xMag">The maximal euclidean horizontal distance while moving in parameter</param>
        internal bool IsWithin(irxv.srxh point, double xMag, double yMag, double threshold)
        {
            // Four times the threshold squared is the square of twice the threshold, so a part
            // counts as close when its start lies within 2 * threshold.
            double thresholdSquare = threshold * threshold * 4;
            double xm = xMag, ym = yMag;
            double th = threshold;
            kHp.VHP<LineInterval, bool> boundCondition = x => x.StartDistance < thresholdSquare;
            kHp.VHP<LineInterval, bool> doesIntersect = x => x.EnclosesPoint(point, xm, ym);
            kHp.VHP<LineInterval, bool> isCorrectDistanceSquare = x => x.IsWithin(point, xm, ym, th);

            if (parts == null)
            {
                EnsureParts();
            }
            UpdateDistances(point, xMag, yMag);

            if (FHt.jHD.b2eI<LineInterval>(parts, boundCondition))
            {
                return true;
            }

            // Parts that do not enclose the point in their diameter circle are skipped; only the
            // remaining ones are searched recursively.
            return FHt.jHD.b2eI<LineInterval>(FHt.jHD.G2Em<LineInterval>(parts, doesIntersect), isCorrectDistanceSquare);
        }

        /// <summary>
        /// Determines whether the point lies inside the circle that has the interval's end points as diameter, in scaled coordinates
        /// </summary>
        /// <param name="point">Point to check</param>
        private bool EnclosesPoint(irxv.srxh point, double xMag, double yMag)
        {
            irxv.srxh t = End - point;
            irxv.srxh n = Start - point;
            // This is the dot product of the two vectors to the ends in scaled coordinates; it is
            // negative exactly when the angle at the point is obtuse, i.e. the point lies inside
            // the circle on that diameter.
            return (n.X * t.X * xMag * xMag + n.Y * t.Y * yMag * yMag < 0);
        }

        /// <summary>
        /// Finds the part of the interval closest to the point, refining until the parts are smaller than the threshold.
        /// </summary>
        /// <param name="point">Point to find the closest distance from</param>
        /// <param name="threshold">Maximal allowed distance</param>
        internal LineInterval FindClosest(irxv.srxh point, double xMag, double yMag, double threshold)
        {
            // Compared against squared sizes, so the threshold is squared once here.
            double targetD = threshold * threshold;
            // Aux data for accelerated calculations
            if (parts == null)
            {
                EnsureParts();
            }

            UpdateDistances(point, xMag, yMag);

            LineInterval rzlt = parts[0];
            // Start value larger than any expected scaled squared distance, so the first part
            // always replaces it unless a distance is NaN.
            double minD = 400000000;
            LineInterval[] vz = parts;
            for (int i = 0; i < vz.Length; ++i)
            {
                LineInterval tryMe = vz[i];
                if (tryMe.StartDistance < minD)
                {
                    rzlt = tryMe;
                    minD = rzlt.StartDistance;
                }
            }

            irxv.srxh partSize = new irxv.srxh(maxPartWidth * xMag, maxPartHeight * yMag);
            // Refinement stops once a part's scaled diagonal squared falls below the threshold
            // squared, e.g. threshold 0.01 gives target 0.0001.
            if (targetD > partSize.Vcji())
            {
                return rzlt;
            }

            // When the first part's start is not strictly nearer than the last part's end, the
            // minimum lies in the last part, so only that part is refined.
            if (!(rzlt.StartDistance < parts[parts.Length - 1].EndDistance))
            {
                return parts[parts.Length - 1].FindClosest(point, xMag, yMag, threshold);
            }

            // Recursion ends once the sub-parts are smaller than the threshold; each level divides
            // the parameter length by 5, so the depth grows with the logarithm of size over
            // threshold.
            LineInterval inner = rzlt.FindClosest(point, xMag, yMag, threshold);
            if (rzlt.index == 0)
            {
                return inner;
            }

            // The minimum found at a part's start may lie just before that start, so the previous
            // part is refined too and the nearer of the two results wins.
            LineInterval cross = parts[rzlt.index - 1].FindClosest(point, xMag, yMag, threshold);
            if (inner.StartDistance < cross.StartDistance)
            {
                return inner;
            }
            return cross;
        }

        /// <summary>
        /// Calculates the closest point of the interval to the given point.
        /// </summary>
        internal ValueTypes.ValuePair<double, double> FindClosestParameter(irxv.srxh point, double xMag, double yMag, double precision)
        {
            double x, t;
            // Returns the distance in x and writes the parameter to t; the pair is built as
            // (parameter, distance).
            x = Line.GnV4(point, xMag, yMag, precision, StartT, EndT, out t);

            return new ValueTypes.ValuePair<double, double>(t, x);
        }
    }
}
