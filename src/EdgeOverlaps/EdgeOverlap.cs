/*
 * Models a point where two curves meet, storing its parameter and direction on each curve, and
 * pairs each node with a twin that sees the same point from the other curve. TraceLoops groups
 * nodes by Curve and sorts each group by Parameter from high to low. It then walks from a node to
 * a neighbour on the same curve and crosses to that neighbour's twin on the other curve, until it
 * reaches the start node again. A first walk builds CurveInterval chains. After Visited is
 * cleared, a second walk gathers points and closes them into segment loops added to loops.
 */
using System.Collections.Generic;
using System.Linq;

namespace EdgeOverlaps {
    internal class EdgeOverlap {
        internal CAed.aAet Curve;
        internal CAed.aAet OtherCurve;
        internal global::Quaratia.Geometry.Vector2D Point;

        internal double Parameter;
        internal double OtherParameter;
        internal bool IsForward;
        internal bool OtherIsForward;

        internal EdgeOverlap Twin;
        internal bool Visited;

        internal Quaratia.Platform.Drawing.OffsetNodeType NodeType;

        /// <summary>
        /// Swaps each curve, parameter and direction pair, copies Point, Visited and NodeType, and
        /// links both nodes through Twin. Calling it twice points Twin at the newer copy, while the
        /// older copy still points back here.
        /// </summary>
        internal EdgeOverlap CreateTwin() {
            var nanobEdgeOverlap = new EdgeOverlap();

            nanobEdgeOverlap.Curve = OtherCurve;
            nanobEdgeOverlap.OtherCurve = Curve;
            nanobEdgeOverlap.Point = Point;

            nanobEdgeOverlap.Parameter = OtherParameter;
            nanobEdgeOverlap.OtherParameter = Parameter;
            nanobEdgeOverlap.IsForward = OtherIsForward;
            nanobEdgeOverlap.OtherIsForward = IsForward;

            nanobEdgeOverlap.Visited = Visited;
            nanobEdgeOverlap.NodeType = NodeType;

            nanobEdgeOverlap.Twin = this;
            Twin = nanobEdgeOverlap;

            return nanobEdgeOverlap;
        }

        private static void MarkIfContained(object edge, double start, object overlap, double end) {
            if (((nA0X.BA0W)edge).IsNearNeighbourPart(start, end)) {
                ((EdgeOverlap)overlap).Visited = true;
            }
        }

        internal static void ScanNodes<TNode>(List<TNode> nodes) where TNode : iA8Z.nA8X {
            foreach (var elem in nodes) {
                for (var step = 0.0; step <= 1.0; step += 0.1) {
                    
                }
            }
        }

        internal static void TraceLoops(
            List<nA0X.BA0W> edges,
            List<EdgeOverlap> overlaps,
            List<List<global::PathGeometry.PathSegment>> loops,
            List<CurveIntervals.CurveInterval> intervals
        ) {
            // With no overlaps, loops is left unchanged.
            if (!overlaps.Any()) {
                return;
            }

            var dictionary = new Dictionary<CAed.aAet, List<EdgeOverlap>>();
            foreach (var nanobEdgeOverlap in overlaps) {
                if (dictionary.ContainsKey(nanobEdgeOverlap.Curve)) {
                    (dictionary[nanobEdgeOverlap.Curve]).Add(nanobEdgeOverlap);
                } else {
                    dictionary[nanobEdgeOverlap.Curve] = new List<EdgeOverlap> {
                        nanobEdgeOverlap
                    };
                }
            }

            // Descending order means index + 1 moves to a lower Parameter: for 0.9, 0.5 and 0.1,
            // the node after 0.9 is 0.5.
            foreach (var key in dictionary.Keys.ToList()) {
                dictionary[key] = (from x in dictionary[key]
                                   orderby x.Parameter descending
                                   select x).ToList();
            }

            // Each pass starts at the first unvisited node and ends when a hop lands back on it.
            // dictionary[curve] throws KeyNotFoundException if next.OtherCurve has no nodes of its
            // own.
            while (overlaps.Any((EdgeOverlap x) => !x.Visited)) {
                var chain = new List<CurveIntervals.CurveInterval>();
                var first = overlaps.First((EdgeOverlap x) => !x.Visited);
                var curve = first.Curve;
                var current = first;
                do {
                    var nodes = dictionary[curve];
                    var index = nodes.IndexOf(current);
                    var nextIndex = index + 1;
                    if (nextIndex < 0 || nextIndex >= nodes.Count) {
                        foreach (var overlap in overlaps) {
                            _ = overlap;
                        }

                        foreach (var edge in edges) {
                            _ = edge;
                        }

                        CurveIntervals.CurveInterval.CheckContinuity(intervals);
                    }

                    // nodes[nextIndex] is read after the range check, so current must not be the
                    // lowest-Parameter node on its curve. The CurveInterval constructor then makes
                    // next.Parameter the Start.
                    var next = nodes[nextIndex];
                    var interval = new CurveIntervals.CurveInterval(current, next);
                    chain.Add(interval);
                    current.Visited = true;
                    next.Visited = true;
                    curve = next.OtherCurve;
                    current = next.Twin;
                    if (chain.Count > 50) {
                        foreach (var edge in edges) {
                            _ = edge;
                        }

                        foreach (var startNode in from obj in chain
                                                  select obj.StartNode) {
                            _ = startNode;
                        }

                        foreach (var chained in chain) {
                            _ = chained;
                        }

                        CurveIntervals.CurveInterval.CheckContinuity(intervals);
                    }
                } while (current != first);
            }

            // Clearing Visited lets the point walk visit every node again.
            foreach (var item in overlaps) {
                item.Visited = false;
            }

            // Each hop adds current.Point, hFNj at current.Parameter and hFNj at the neighbour's
            // Parameter, so a hop contributes at least three points.
            while (overlaps.Any((EdgeOverlap x) => !x.Visited)) {
                var points = new List<global::Quaratia.Geometry.Vector2D>();
                var first = overlaps.First((EdgeOverlap x) => !x.Visited);
                var curve = first.Curve;
                var current = first;
                do {
                    var nodes = dictionary[curve];
                    var index = nodes.IndexOf(current);
                    points.Add(current.Point);
                    points.Add(current.Curve.hFNj(current.Parameter));
                    EdgeOverlap next;
                    // Forward nodes step to the lower Parameter, and backward nodes step to the
                    // higher one. At index 0 no higher node exists on this curve, so lA84 is
                    // followed from curve to curve, adding each SAJr, until a curve with nodes is
                    // found. That curve's lowest-Parameter node is then taken.
                    if (current.IsForward) {
                        next = nodes[index + 1];
                    } else if (index == 0) {
                        var previousCurve = (CAed.aAet)curve.lA84();
                        points.Add(previousCurve.SAJr);
                        while (!dictionary.ContainsKey(previousCurve)) {
                            previousCurve = (CAed.aAet)previousCurve.lA84();
                            points.Add(previousCurve.SAJr);
                        }

                        next = dictionary[previousCurve].Last();
                    } else {
                        next = nodes[index - 1];
                    }

                    current.Visited = true;
                    points.Add(next.Curve.hFNj(next.Parameter));
                    next.Visited = true;
                    curve = next.OtherCurve;
                    current = next.Twin;
                } while (current != first);

                // The first segment runs from the final point to the first one, so n points give n
                // segments and the loop closes.
                var loop = new List<global::PathGeometry.PathSegment>();
                var last = points.Last();
                foreach (var point in points) {
                    loop.Add(new hAJm.XAJd(last, point));
                    last = point;
                }

                loops.Add(loop);
            }
        }
    }
}
