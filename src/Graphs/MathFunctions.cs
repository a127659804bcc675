/*
 * Builds a closed polygon from 2D points by walking from point to point in angular order, then
 * tests whether a probe point lies near any edge or on one side of all edges. MathGraph drops
 * points for which Kcjm() holds and drops duplicates. For more than three points, each step picks
 * the next point whose offset sorts at or after the current direction under SquaredComparer, which
 * orders vectors by quadrant and then by Y/X. The repeated cycle of that walk becomes Points, and
 * Vectors holds a Segment for each consecutive pair plus a closing one. Segment caches per-probe
 * results in NaN-marked fields, so both tests assign Point before reading them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Graphs;
using Graphs.Comparison;
using irxv;
using Graphs.Segments;

namespace Graphs
{
	public class MathGraph
    {
        public readonly srxh[] Points;
        public readonly List<Segment> Vectors;

        public MathGraph(IEnumerable<srxh> input)
        {
            // GroupBy on the value itself keeps one instance of each distinct point, in first-seen
            // order.
            var ipts = input.Where(x => !x.Kcjm()).GroupBy(y => y).Select(x => x.Key).ToArray();


            if (ipts.Length <= 3)
            {
                Points = ipts;
            }
            else
            {
                var reference = ipts[0];
                var direction = new srxh(0, 1);
                srxh nextPoint;

                var traversal = new List<srxh>();

                // The walk stops only when a chosen point was chosen before; the start point is
                // never added, so it is in the result only if the walk returns to it.
                while (true)
                {
                    var distances_squared = ipts.Select(t => new SquaredComparer(t - reference)).ToArray();

                    // Offsets comparing at or after the current direction count as ahead, and the
                    // smallest of them is the least turn. backwards keeps the smallest offset
                    // overall and is used when nothing is ahead, so the sweep wraps from quadrant
                    // code 3 back to code 0.
                    var a = new SquaredComparer(direction);

                    SquaredComparer ahead = null;
                    SquaredComparer backwards = null;

                    int azh = -1, bzh = -1;

                    for (int i = 0; i < distances_squared.Length; i++)
                    {
                        // Skipping the reference avoids comparing a zero offset.
                        if (ipts[i] == reference)
                            continue;

                        var aVsI = distances_squared[i].CompareTo(a);

                        if (aVsI == 1 || aVsI == 0)
                        {
                            if (ahead == null)
                            {
                                ahead = distances_squared[i];
                                azh = i;
                            } else
                            {
                                int bVsI = distances_squared[i].CompareTo(ahead);

                                // On an equal angle the point with the larger |X|+|Y| offset wins,
                                // so the farther point on the same ray is taken.
                                if (bVsI == -1 || (bVsI == 0 && Math.Abs(distances_squared[i].X) + Math.Abs(distances_squared[i].Y) > (Math.Abs(ahead.X) + Math.Abs(ahead.Y))))
                                {    
                                    ahead = distances_squared[i];
                                    azh = i;
                                }
                            }
                        }

                        if (backwards == null)
                        {
                            backwards = distances_squared[i];
                            bzh = i;
                        } else
                        {
                            int bVsI = distances_squared[i].CompareTo(backwards);
                            
                            if (bVsI == -1 || (bVsI == 0 && Math.Abs(distances_squared[i].X) + Math.Abs(distances_squared[i].Y) > (Math.Abs(backwards.X) + Math.Abs(backwards.Y))))
                            {
                                backwards = distances_squared[i];
                                bzh = i;
                            }
                        }
                    }

                    nextPoint = (ahead != null) ? ipts[azh] : ipts[bzh];

                    if (traversal.Contains(nextPoint))
                        break;

                    traversal.Add(nextPoint);

                    direction = nextPoint - reference;
                    reference = nextPoint;
                }

                // For traversal [p,q,r,s] with nextPoint q, ptsHead is 1 and Points becomes
                // [q,r,s], the cycle without its lead-in.
                var ptsHead = traversal.TakeWhile(point => point != nextPoint).Count();
                Points = traversal.Skip(ptsHead).ToArray();
            }



            Vectors = new List<Segment>();

            for (int i = 0; i < Points.Length - 1; i++)
            {
                Vectors.Add(new Segment(Points[i], Points[i + 1]));
            }

            // The closing segment joins the last point back to the first; with a single point it
            // runs from that point to itself.
            Vectors.Add(new Segment(Points[Points.Length - 1], Points[0]));
        }

        public bool DistanceTest(srxh point, double distance)
        {
            var result = false;

            foreach (var segment in Vectors)
            {
                // Point is set on every segment even after a hit, so each segment's caches then
                // refer to this probe.
                segment.Point = point;

                if (!result)
                    result = segment.Distance < distance;
            }

            return result;
        }

        public bool WindmillTest(srxh point)
        {
            if (Points.Length <= 2)
                return false;

			var isClockwise = false;
            var isCounterClockwise = false;
            
            for (int i = 0; i < Points.Length; i++)
            {
                Vectors[i].Point = point;

                var vh = Vectors[i].Orientation;
                
                // An orientation of 0 sets neither flag, so a point on an edge's line does not
                // fail the test; only seeing both -1 and 1 returns false.
                if (vh == -1)
                {
                    if (isClockwise)
                        return false;
                    else
                    	isCounterClockwise = true;
                } else if (vh == 1)
                {
                    if (isCounterClockwise)
                        return false;
                    else
                        isClockwise = true;
                }
            }

            return true;
        }
    }

}

namespace Graphs.Comparison
{

	/// <summary>
	/// Orders vectors by quadrant code, then by slope within a quadrant: (1,1) has code 0 and
	/// (-1,1) has code 1, so the first compares as -1; (1,2) against (2,1) gives slopes 2 and 0.5,
	/// so it compares as 1.
	/// </summary>
	public class SquaredComparer : IComparable
    {
        internal readonly double X;
        internal readonly double Y;

        public SquaredComparer(srxh v)
        {
            X = v.X;
            Y = v.Y;
        }

        public int CompareTo(object obj)
        {
            // Any other type compares as equal.
            if (!(obj is SquaredComparer))
                return 0;

            var b = (SquaredComparer) obj;
            var a = compareComponents(this);
            var c = compareComponents(b);

            if (a > c)
                return 1;

            if (a == c)
            {
                double d, e;
                
                d = Y / X;
                e = b.Y / b.X;

                if (global::MathUtilities.MathExtensions.IsClose(d, e, 0.00001))
                    return 0;

                // When both X values are near zero, the vectors are treated as equal.
                if (global::MathUtilities.MathExtensions.IsZero(X, 0.00001) && global::MathUtilities.MathExtensions.IsZero(b.X, 0.00001))
                    return 0;

                return (d > e) ? 1 : -1;
            }

            return -1;
        }

        /// <summary>
        /// Codes run 0 for X&gt;0,Y&gt;0; 1 for X&lt;=0,Y&gt;0; 2 for X&lt;=0,Y&lt;=0; 3 for
        /// X&gt;0,Y&lt;=0. Axis points fall into the code whose strict test they fail.
        /// </summary>
        int compareComponents(SquaredComparer a)
        {
            if (a.X > 0)
            {
                if (a.Y > 0)
                    return 0;
                else
                    return 3;
            } else
            {
                if (a.Y > 0)
                    return 1;
                else
                    return 2;
            }
        }
    }

}

namespace Graphs.Segments
{
	public class Segment
	{
        private srxh point;

        public srxh Point
        {
            get
            {
                return point;
            }

            set
            {
            	// When value.ycjY(point) holds, the caches stay as they are.
            	if (value.ycjY(point))
                    return;

                point = value;

                // Resetting the fields to NaN makes Orientation and Compute recompute on next
                // read; axis_D is not reset, but its readers check distance, which is.
                reference = Point - Start;

                T = double.NaN;
                distance = double.NaN;
                D = double.NaN;
                det = double.NaN;
            }
        }

        public srxh Start { get; }
        public srxh End { get; }

        private srxh heading;
        private double T = double.NaN;
        private double distance = double.NaN;
        private double axis_D = double.NaN;
        private double D = double.NaN;
        private srxh reference;
        private srxh tHeading;
        private double det = double.NaN;


		public int Orientation
		{
			get
			{
				// n holds the sign from the last computation and stays valid while det is not NaN.
				if (!double.IsNaN(det))
					return n;

				det = tHeading ^ reference;

				if (global::MathUtilities.MathExtensions.IsZero(det, 0.00001))
					return (n = 0);

				return (n = (det > 0) ? 1 : -1);
			}
		}

        void Compute()
        {
            if (!double.IsNaN(T))
                return;

            D = tHeading * reference;

            srxh clamped;

            // For a degenerate edge T stays NaN and both projection and clamp take srxh.BcjK.
            if (global::MathUtilities.MathExtensions.IsZero(tHeading.Kcj3(), 0.00001))
            {
                clamped = srxh.BcjK;
                heading = clamped;
            }
            else
            {
                T = D / tHeading.Vcji();
                heading = tHeading * T;

                // Because tHeading is End - Start, T = 1.5 clamps to End and T = -0.5 clamps to
                // srxh.BcjK, so distance is measured to the segment while axis_D uses the
                // unclamped projection.
                if (T > 1)
                    clamped = tHeading;
                else if (T < 0)
                    clamped = srxh.BcjK;
                else
                    clamped = heading;
            }

            axis_D = (reference - heading).VcjF();
            distance = (reference - clamped).VcjF();
        }

        public double Distance
        {
            get
            {
				if (double.IsNaN(distance))
					Compute();

                return distance;
            }
        }

		public double LineDistance
		{
			get 
			{
				if (double.IsNaN(distance))
					Compute();

				return axis_D;
			}
		}

		public srxh ProjectedPoint()
		{
			if (double.IsNaN(distance))
				Compute();

			return Start + heading;
		}

        public double Parameter()
        {
			if (double.IsNaN(distance))
				Compute();

			return T;
        }
        
        int n = 0;

        public Segment(srxh a, srxh b)
        {
            // Caches start as NaN, so the first read of Distance or Orientation computes against
            // srxh.TcjZ until Point is set.
            point = srxh.TcjZ;

            T = double.NaN;
            distance = double.NaN;
            axis_D = double.NaN;
            D = double.NaN;

            Start = a;
            End = b;
            tHeading = End - Start;
        }
	}
}
