/*
 * Builds a convex polygon from a set of points by gift wrapping. NaN points and duplicates are
 * dropped, and with more than three points the hull is traced by repeatedly stepping to the next
 * point in DirectionAngle order. The vertices are then joined into a closed ring of LineSegment
 * edges. IsNearEdge and Contains reuse those edges by setting each edge's Point and reading its
 * cached distance or side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VxDz;
using vxqL = global::Geometry.Vector2D;
using hxAP;
using bxAr;
namespace AxA1 {
    public class ConvexPolygon {

        /// <summary>
        /// Hull vertices in the order the walk visits them. With three or fewer distinct points
        /// they are kept in input order and no hull pass runs.
        /// </summary>
        public readonly vxqL[] Vertices;
        
        /// <summary>
        /// One edge per consecutive vertex pair plus a closing edge from the last vertex back to
        /// the first. For two or more vertices Edges.Count therefore equals Vertices.Length, which
        /// Contains relies on.
        /// </summary>
        public readonly List<LineSegment> Edges;
        
        public ConvexPolygon(IEnumerable<vxqL> points) {
            txDm.oWct5B();
            // Equal vectors are merged by grouping on the vector itself, and each group keeps the
            // position of its first occurrence.
            vxqL[] distinctPoints = points.Where(x => !x.IsNaN()).GroupBy(z => z).Select(y => y.Key).ToArray();
            if (distinctPoints.Length <= 3) {
                this.Vertices = distinctPoints;
            }
            else {
                // The walk starts from the first point, which need not lie on the hull and is
                // never added to hull itself. The initial direction (0,1) is only the angle the
                // first search sweeps from.
                vxqL reference = distinctPoints[0];
                vxqL nextPoint = default(vxqL);
                vxqL direction = new vxqL(0, 1);
                List<vxqL> hull = new List<vxqL>();
                for (; ; ) {
                    var angles = distinctPoints.Select(t => new DirectionAngle(t - reference)).ToArray();
                    DirectionAngle currentAngle = new DirectionAngle(direction);
                    DirectionAngle bestAhead = null, bestOverall = null;
                    int bestAheadIndex = -1;
                    int bestOverallIndex = -1;
                    for (int index = 0; index < angles.Length; index++) {
                        if (distinctPoints[index] == reference) {
                            continue;
                        }
                        int comparison = angles[index].CompareTo(currentAngle);
                        // Points at or past the current direction's angle are candidates, and the
                        // smallest such angle is the next turn. If there are none, bestOverall,
                        // the smallest angle of all, wraps the sweep round.
                        if (comparison == 1 || comparison == 0) {
                            if (bestAhead == null) {
                                bestAhead = angles[index];
                                bestAheadIndex = index;
                            }
                            else {
                                int aheadComparison = angles[index].CompareTo(bestAhead);
                                // Equal angles mean the points are collinear from the reference,
                                // so the larger |X|+|Y| wins. For example (1,1) and (2,2) give
                                // sums 2 and 4, so (2,2) is taken and the middle point is skipped.
                                if (aheadComparison == -1 || (aheadComparison == 0 && (Math.Abs(angles[index].X) + Math.Abs(angles[index].Y)) > (Math.Abs(bestAhead.X) + Math.Abs(bestAhead.Y)))) {
                                    bestAhead = angles[index];
                                    bestAheadIndex = index;
                                }
                            }
                        }
                        if (bestOverall == null) {
                            bestOverall = angles[index];
                            bestOverallIndex = index;
                        }
                        else {
                            int overallComparison = angles[index].CompareTo(bestOverall);
                            if (overallComparison == -1 || (overallComparison == 0 && (Math.Abs(angles[index].X) + Math.Abs(angles[index].Y)) > (Math.Abs(bestOverall.X) + Math.Abs(bestOverall.Y)))) {
                                bestOverall = angles[index];
                                bestOverallIndex = index;
                            }
                        }
                    }
                    
                    nextPoint = bestAhead == null ? distinctPoints[bestOverallIndex] : distinctPoints[bestAheadIndex];
                    // The walk ends once it reaches a point it has already recorded, meaning it
                    // has closed a loop.
                    if (hull.Contains(nextPoint)) {
                        break;
                    }
                    else {
                        hull.Add(nextPoint);

                        direction = nextPoint - reference;
                        reference = nextPoint;
                    }
                }

                // Points visited before the loop began, reached from a start that is not on the
                // hull, are dropped by skipping up to the first occurrence of the repeated point.
                int skipped = hull.TakeWhile(point => point != nextPoint).Count();
                this.Vertices = hull.Skip(skipped).ToArray();
            }
            this.Edges = new List<LineSegment>();
            for (int t = 0; t < this.Vertices.Length - 1; ++t) {
                this.Edges.Add(new LineSegment(this.Vertices[t], this.Vertices[t + 1]));
            }
            this.Edges.Add(new LineSegment(this.Vertices[this.Vertices.Length - 1], this.Vertices[0]));
        }
        
        public bool IsNearEdge(vxqL point, double maxDistance) {
            bool isNear = false;
            // Every edge gets the new Point even after a match is found. The test is strict, so a
            // distance equal to maxDistance does not count as near.
            foreach (LineSegment edge in this.Edges) {
                edge.Point = point;
                if (!isNear) {
                    isNear = edge.DistanceToSegment < maxDistance;
                }
            }
            return isNear;
        }
        
        public bool Contains(vxqL point) {
            // Fewer than three vertices enclose no area.
            if (this.Vertices.Length <= 2) {
                return false;
            }
            // A point is inside when no two edges place it on opposite sides. A side of 0 is
            // ignored, so points on the boundary count as inside, and either winding order works.
            bool hasNegativeSide = false;
            bool hasPositiveSide = false;
            for (int index = 0; index < this.Vertices.Length; ++index) {
                this.Edges[index].Point = point;
                int side = this.Edges[index].Side;
                if (side == 1) {
                    if (hasNegativeSide) {
                        return false;
                    }
                    hasPositiveSide = true;
                }
                if (side == -1) {
                    if (hasPositiveSide) {
                        return false;
                    }
                    hasNegativeSide = true;
                }
            }
            return true;
        }
    }
}
