/*
 * Counts how many times paths wind around a point by tracking signed quarter turns between
 * quadrants. Each piece keeps its start and end quadrant and a net step count. Add chains pieces
 * and inserts a one-quadrant bridge when neighbours do not meet. The summed steps divided by four
 * give whole turns, which yWgs folds per path and XWgv totals.
 */
using System;
using System.Collections.Generic;
using lxqe;
using vxqL = global::Geometry.Vector2D;
using Shared.Numerics;
using System.Linq;

namespace Gxa9
{
    class TxaE
    {
        internal int tWgm; // Winding Contribution
        private int startQuadrant;
        private int endQuadrant;
        private bool isPositive;
        /// <summary>
        /// Signed count of quadrant boundaries crossed, counterclockwise positive, so a full turn
        /// adds up to 4 or -4.
        /// </summary>
        internal int KWgu;
        private vxqL startPoint;
        private vxqL endPoint;

        internal TxaE(vxqL start, vxqL end, bool useCrossProduct, bool positive = true)
        {
            tWgm = 0;
            startQuadrant = IWgy(start);
            endQuadrant = IWgy(end);
            startPoint = start;
            endPoint = end;
            if (useCrossProduct)
            {
                // Since - binds tighter than ^, this evaluates start ^ (end - start), and its sign
                // picks the direction.
                isPositive = (start ^ end-start) >= 0;
            }
            else
            {
                isPositive = positive;
            }
            int first = startQuadrant;
            int last = endQuadrant;
            // Wrapping across the 3/0 boundary: start 3, end 0, positive gives last 4 and KWgu 1,
            // while start 0, end 3, negative gives last -1 and KWgu -1.
            if (endQuadrant < startQuadrant)
            {
                if (isPositive)
                {
                    last += 4;
                }
            }
            if (endQuadrant > startQuadrant)
            {
                if (!isPositive)
                {
                    last -= 4;
                }
            }
            KWgu = last - first;
        }

        private TxaE()
        {
        }

        /// <summary>
        /// Quadrants run 0 to 3 counterclockwise, and axis points fall to the side that is not
        /// positive: positive X axis gives 3, positive Y axis 1, origin 2.
        /// </summary>
        internal static int IWgy(vxqL point)
        {
            if (point.X > 0)
            {
                if (point.Y > 0)
                {
                    return 0;
                }

                return 3;
            }

            if (point.Y > 0)
            {
                return 1;
            }

            return 2;
        }

        /// <summary>
        /// True for a whole number of turns, including zero, and otherwise only when the quadrants
        /// match.
        /// </summary>
        internal bool gWgT()
        {
            if (KWgu % 4 != 0)
            {
                return startQuadrant == endQuadrant;
            }

            return true;
        }

        /// <summary>
        /// Bridges this end quadrant to other's start quadrant: end 3 to start 0 gives turn 1 and a
        /// +1 step, end 0 to start 3 gives 7 mod 4 = 3 and a -1 step, and a turn of 0 or 2 gives
        /// null.
        /// </summary>
        internal TxaE qWg0(TxaE other)
        {
            int turn = global::Shared.Numerics.NumberExtensions.Mod(other.startQuadrant + 4 - endQuadrant, 4);
            if (turn == 1)
            {
                TxaE forward = new TxaE();
                forward.startQuadrant = endQuadrant;
                forward.endQuadrant = other.startQuadrant;
                forward.KWgu = 1;
                forward.tWgm = 0;
                forward.isPositive = true;
                forward.endPoint = other.startPoint;
                forward.startPoint = this.endPoint;
                return forward;
            }
            if (turn != 3)
            {
                return null;
            }
            TxaE backward = new TxaE();
            backward.startQuadrant = this.endQuadrant;
            backward.endQuadrant = other.startQuadrant;
            backward.KWgu = -1;
            backward.tWgm = 0;
            backward.isPositive = false;
            backward.endPoint = other.startPoint;
            backward.startPoint = this.endPoint;
            return backward;
        }

        internal TxaE Add(TxaE other)
        {
            int sum = 0;
            int winding;
            if (this.endPoint == other.startPoint)
            {
                sum = this.KWgu + other.KWgu;
                // Truncation goes toward zero, so sum 3 gives 0, 4 gives 1 and -5 gives -1, and
                // the inputs' own tWgm values are ignored.
                winding = (int)System.Math.Truncate(sum / 4d);
            }
            else
            {
                if (other.startQuadrant == this.endQuadrant)
                {
                    sum = this.KWgu + other.KWgu;
                    winding = (int)System.Math.Truncate(sum / 4d);
                }
                else
                {
                    // After the bridge, both joins have matching quadrants, so the nested Add
                    // calls do not recurse again.
                    return this.Add(qWg0(other)).Add(other);
                }
            }

            TxaE result = new TxaE();
            result.startQuadrant = this.startQuadrant;
            result.endQuadrant = other.endQuadrant;
            result.KWgu = sum;
            result.tWgm = winding;
            result.isPositive = sum >= 0;
            result.startPoint = this.startPoint;
            result.endPoint = other.endPoint;
            return result;
        }

        /// <summary>
        /// Opposite windings from different paths can cancel before the nonzero test.
        /// </summary>
        internal static bool XWgv<T>(vxqL point, IEnumerable<List<T>> paths) where T : mxqK
        {
            return paths.Sum((List<T> path) => yWgs(point, path)) != 0;
        }

        /// <summary>
        /// An empty path gives 0.
        /// </summary>
        internal static int yWgs<T>(vxqL point, List<T> path) where T : mxqK
        {
            TxaE total = null;
            foreach (T segment in path)
            {
                TxaE part = segment.SCx5(point);

                if (total != null)
                {
                    total = total.Add(part);
                }
                else
                {
                    total = part;
                }
            }

            if (total == null)
            {
                return 0;
            }

            return total.tWgm;
        }
    }
}
