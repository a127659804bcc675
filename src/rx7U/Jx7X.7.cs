/*
 * Builds a graph of nodes where two shapes' boundary loops meet, then labels each stretch of
 * boundary between neighbouring nodes. BuildIntersectionNodes collects nodes for both loop sets
 * into one list and keeps the segment-pair overlaps longer than shape1.Accuracy. It leaves each
 * Tmzm node tied to a single shape, indexes nodes per segment and keeps one end node per segment.
 * Each segment is then split at its interior nodes, and neighbours are linked through WmLE or
 * kmLI. SplitAtBreaks cuts each loop's chain into runs, one sample per run picks Protrude or
 * Intrude, and stretches inside an overlap range become Parallel.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Drawing;


namespace rx7U
{
    public partial class Jx7X
    {
        /// <summary>
        /// Returns an empty list when neither loop list passes PTqx. Every segment in every loop
        /// needs at least one node keyed to it (Fmzx for shape1, nmza for shape2) and an end node
        /// keyed to it; otherwise the dictionary lookups below throw KeyNotFoundException. Each
        /// pair's First indexes shape1.Segments and Second indexes shape2.Segments.
        /// </summary>
        internal static List<Jx7X> BuildIntersectionNodes<TSegment>(List<List<TSegment>> shape1Loops, List<List<TSegment>> shape2Loops, YxaO.Manifold<TSegment> shape1, YxaO.Manifold<TSegment> shape2, List<ValueTypes.ValuePair<int, int>> segmentPairs)
         where TSegment : lxqe.mxqK
        {
            var nodes = new List<Jx7X>();
            if (!Wgh.zgc.PTqx(shape1Loops) && !Wgh.zgc.PTqx(shape2Loops))
            {
                return nodes;
            }
            // Both helpers fill the same nodes list, so nodes from both shapes are handled
            // together from here on.
            Hmj9<TSegment>(shape1Loops, nodes);
            imjH<TSegment>(shape2Loops, nodes);
            List<Bxqr.AxqI[]> overlaps = new List<Bxqr.AxqI[]>();
            foreach (ValueTypes.ValuePair<int, int> pair in segmentPairs)
            {
                // flag is passed to FCxU by ref, but its value afterwards is not read here.
                bool flag = true;
                Bxqr.AxqI[] overlap = ((lxqe.mxqK)shape1.Segments[pair.First]).FCxU((lxqe.mxqK)shape2.Segments[pair.Second], 0.1, ref flag);
                // The overlap is kept only if aW0T's length times its BW00 span beats
                // shape1.Accuracy. For example, length 10 with BW00 going from 0.20 to 0.25 gives
                // 0.5, which is kept when Accuracy is below 0.5.
                if (Wgh.zgc.PTqx(overlap) && overlap[0].aW0T.Length() * (overlap[1].BW00 - overlap[0].BW00) > shape1.Accuracy)
                {
                    overlaps.Add(overlap);
                }
            }
            List<List<Bxqr.AxqI[]>> overlapRuns = new List<List<Bxqr.AxqI[]>>();
            // overlapRuns starts empty and goes to imLK along with the filtered overlaps; the
            // Parallel checks further down read it only after this call.
            imLK<TSegment>(segmentPairs, shape1.Segments, shape2.Segments, nodes, overlaps, shape1.Accuracy, overlapRuns);
            // The loop runs over a separately built list of Tmzm nodes, so nodes.Remove below does
            // not change the collection being enumerated.
            foreach (var node in Wgh.zgc.ITqD(Wgh.zgc.bTuF(nodes, candidate => candidate.Tmzm)))
            {
                // A Tmzm node that has Umzi keeps only its shape1 role. Its shape2 segment, end
                // key and break flag are cleared, and its shape2 parameter is set to NaN.
                if (node.Umzi != null)
                {
                    node.nmza = null;
                    node.zmzR = Double.NaN;
                    node.Rmz3 = false;
                    node.Jmzg = null;
                    node.Tmzm = false;
                }
                else if (node.Jmzg != null)
                {
                    // Otherwise, a node that has Jmzg keeps only its shape2 role, and the matching
                    // shape1 fields are cleared.
                    node.Fmzx = null;
                    node.OmzO = Double.NaN;
                    node.Tmzk = false;
                    node.Umzi = null;
                    node.Tmzm = false;
                }
                else
                {
                    // A Tmzm node with neither end key belongs to no loop and is dropped.
                    nodes.Remove(node);
                }
            }
            // These four maps index nodes by the segment they lie on, per shape. They also map
            // each segment to the single node that ends it, keyed by Umzi for shape1 and Jmzg for
            // shape2.
            Dictionary<lxqe.mxqK, List<Jx7X>> nodesBySegment1 = new Dictionary<lxqe.mxqK, List<Jx7X>>();
            Dictionary<lxqe.mxqK, Jx7X> endNodeBySegment1 = new Dictionary<lxqe.mxqK, Jx7X>();
            Dictionary<lxqe.mxqK, List<Jx7X>> nodesBySegment2 = new Dictionary<lxqe.mxqK, List<Jx7X>>();
            Dictionary<lxqe.mxqK, Jx7X> endNodeBySegment2 = new Dictionary<lxqe.mxqK, Jx7X>();
            foreach (var node in nodes)
            {
                if (node.Fmzx != null)
                {
                    if (nodesBySegment1.ContainsKey(node.Fmzx)) {
                        nodesBySegment1[node.Fmzx].Add(node);
                    } else
                    {
                        nodesBySegment1.Add(node.Fmzx, new List<Jx7X> {node});
                    }
                    if (node.Umzi != null)
                    {
                        if (endNodeBySegment1.ContainsKey(node.Umzi))
                        {
                            Jx7X existing = endNodeBySegment1[node.Umzi];
                            // The newcomer wins if its nmza is null or has a smaller wWTS; on
                            // equal wWTS the node registered first stays. The loser loses Umzi and
                            // Tmzk, so the grouping below treats it as an interior cut point on
                            // its Fmzx segment.
                            if (node.nmza == null || node.nmza.wWTS < existing.nmza.wWTS)
                            {
                                existing.Tmzk = false;
                                existing.Umzi = null;
                                endNodeBySegment1[node.Umzi] = node;
                            }
                            else
                            {
                                node.Tmzk = false;
                                node.Umzi = null;
                            }
                        }
                        else
                        {
                            endNodeBySegment1[node.Umzi] = node;
                        }
                    }
                }
                if (node.nmza != null)
                {
                    if (nodesBySegment2.ContainsKey(node.nmza))
                    {
                        nodesBySegment2[node.nmza].Add(node);
                    }
                    else
                    {
                        nodesBySegment2.Add(node.nmza, new List<Jx7X> { node });
                    }
                    if (node.Jmzg != null)
                    {
                        if (endNodeBySegment2.ContainsKey(node.Jmzg))
                        {
                            var existing = endNodeBySegment2[node.Jmzg];
                            // This mirrors the shape1 rule with the roles swapped. The node whose
                            // Fmzx is null or has the smaller wWTS becomes the end node, and the
                            // loser loses Jmzg and Rmz3.
                            if (node.Fmzx == null || node.Fmzx.wWTS < existing.Fmzx.wWTS)
                            {
                                existing.Rmz3 = false;
                                existing.Jmzg = null;
                                endNodeBySegment2[node.Jmzg] = node;
                            }
                            else
                            {
                                node.Rmz3 = false;
                                node.Jmzg = null;
                            }
                        }
                        else
                        {
                            endNodeBySegment2[node.Jmzg] = node;
                        }
                    }
                }
            }
            // Shape1 pass: each loop's segments are split at their nodes, linked into a closed
            // chain, and then classified run by run.
            foreach (List<TSegment> loop in shape1Loops)
            {
                List<Jx7X> chain = new List<Jx7X>();
                foreach (var segment in loop)
                {
                    // Nodes still carrying Umzi, which end another segment, lead the list. The
                    // rest follow, keyed by their OmzO parameter on this segment.
                    List<Jx7X> ordered = Wgh.zgc.ITqD(Wgh.zgc.bTuF(nodesBySegment1[segment], node => node.Umzi != null));
                    ordered.AddRange(Wgh.zgc.XTqv(Wgh.zgc.bTuF(nodesBySegment1[segment], node => node.Umzi == null), node => node.OmzO));
                    // Only nodes without Umzi are cut points. Their positions and OmzO values go
                    // to SWT7, so pieces[k] runs from ordered[k] to the next node.
                    List<Jx7X> splitNodes = Wgh.zgc.ITqD(Wgh.zgc.bTuF(ordered, node => node.Umzi == null));
                    List<global::Geometry.Vector2D> splitPoints = Wgh.zgc.ITqD(Wgh.zgc.Select(splitNodes, node => node.ymzP));
                    List<double> splitParams = Wgh.zgc.ITqD(Wgh.zgc.Select(splitNodes, node => node.OmzO));
                    lxqe.mxqK[] pieces = Wgh.zgc.vTqL(segment.SWT7(splitPoints, splitParams, 0.5));
                    Jx7X previous = null;
                    // index counts pieces already used. With ordered A, B, C, the links are A–B on
                    // pieces[0] and B–C on pieces[1], and after the loop C links to the end node
                    // on pieces[2].
                    int index = -1;
                    foreach (var node in ordered)
                    {
                        if (index == -1)
                        {
                            previous = node;
                            index += 1;
                            continue;
                        }
                        WmLE<TSegment>(previous, node, (TSegment)pieces[index]);
                        chain.Add(previous);
                        previous = node;
                        index += 1;
                    }
                    // The last piece joins the final ordered node to the node registered as this
                    // segment's end.
                    Jx7X last = endNodeBySegment1[segment];
                    WmLE<TSegment>(previous, last, (TSegment)pieces[index]);
                    chain.Add(previous);
                }
                // Nodes whose Tmzk survived the end-node selection above mark where the chain is
                // cut into runs.
                var breaks = Wgh.zgc.ITqD(Wgh.zgc.bTuF(chain, node => node.Tmzk));
                foreach (var run in SplitAtBreaks(chain, breaks))
                {
                    // If no node in the run yields a usable sample, the run keeps these defaults:
                    // inside stays true (giving Intrude), and first and second stay 0.
                    double bestDistance = 0;
                    bool inside = true;
                    int first = 0;
                    int second = 0;
                    foreach (var node in run)
                    {
                        // Nodes already marked Adjacent are not sampled, but the labelling loop
                        // below still overwrites them.
                        if (node.HasShape1Orientation(Quaratia.Platform.Drawing.RelativeOrientation.Adjacent))
                        {
                            continue;
                        }
                        Jx7X next = node.qmzq[Quaratia.Platform.Drawing.ExitDirection.Shape1Higher];
                        lxqe.mxqK curve = node.Fmzx;
                        // When the neighbour lies on the next segment, the stretch runs to this
                        // curve's end, parameter 1. A node at 0.25 and a next node at 1 give
                        // midParam 0.625.
                        double nextParam = (next.Fmzx != curve) ? 1 : next.OmzO;
                        double midParam = (node.OmzO + nextParam) / 2;
                        global::Geometry.Vector2D midPoint = node.Fmzx.XCxR(midParam);
                        var startDistance = ((global::Geometry.Vector2D)(midPoint - curve.VWT5)).ManhattanLength();
                        var endDistance = ((global::Geometry.Vector2D)(midPoint - curve.kWTe)).ManhattanLength();
                        // A midpoint more than 1 (Manhattan) from both ends of the curve is
                        // accepted at once, and sampling stops.
                        if (startDistance > 1 && endDistance > 1)
                        {
                            inside = shape2.isInside(node.imz4[Quaratia.Platform.Drawing.ExitDirection.Shape1Higher].XCxR(0.5));
                            shape1.sideCoverage(curve, midParam, out first, out second);
                            break;
                        }
                        // Otherwise the sample farthest from its nearer curve end is kept as a
                        // fallback. A sample with distance 0 never replaces the defaults.
                        double distance = Math.Min(startDistance, endDistance);
                        if (bestDistance < distance)
                        {
                            inside = shape2.isInside(node.imz4[Quaratia.Platform.Drawing.ExitDirection.Shape1Higher].XCxR(0.5));
                            shape1.sideCoverage(curve, midParam, out first, out second);
                            bestDistance = distance;
                        }
                    }
                    // One sample decides the orientation for the whole run.
                    RelativeOrientation orientation = (!inside) ? RelativeOrientation.Protrude : RelativeOrientation.Intrude;
                    foreach (var node in run)
                    {
                        // The node's Shape1Higher side and the neighbour's Shape1Lower side
                        // describe the same stretch. That is why first and second are stored
                        // swapped between them.
                        node.ymzu[Quaratia.Platform.Drawing.ExitDirection.Shape1Higher] = orientation;
                        node.fmzs[Quaratia.Platform.Drawing.ExitDirection.Shape1Higher] = second;
                        node.fmzv[Quaratia.Platform.Drawing.ExitDirection.Shape1Higher] = first;
                        Jx7X next = node.qmzq[Quaratia.Platform.Drawing.ExitDirection.Shape1Higher];
                        next.ymzu[Quaratia.Platform.Drawing.ExitDirection.Shape1Lower] = orientation;
                        next.fmzs[Quaratia.Platform.Drawing.ExitDirection.Shape1Lower] = first;
                        next.fmzv[Quaratia.Platform.Drawing.ExitDirection.Shape1Lower] = second;
                        var nextParam = ((node.Fmzx != next.Fmzx) ? 1 : next.OmzO);
                        double midParam = (node.OmzO + nextParam) * 0.5;
                        // If midParam falls inside any BW00 range of any overlap run, the stretch
                        // is relabelled Parallel on both sides, overriding Protrude or Intrude.
                        if (Wgh.zgc.PTqx(Wgh.zgc.ITqD(Wgh.zgc.bTuF(overlapRuns, overlapRun => Wgh.zgc.WTqi(overlapRun, range => Math.Min(range[0].BW00, range[1].BW00) <= midParam && midParam <= Math.Max(range[0].BW00, range[1].BW00))))))
                        {
                            node.ymzu[Quaratia.Platform.Drawing.ExitDirection.Shape1Higher] = Quaratia.Platform.Drawing.RelativeOrientation.Parallel;
                            next.ymzu[Quaratia.Platform.Drawing.ExitDirection.Shape1Lower] = Quaratia.Platform.Drawing.RelativeOrientation.Parallel;
                        } 
                    }
                }
            }

            // Shape2 pass: the same steps as shape1, using nmza, zmzR, Jmzg, Rmz3 and kmLI. Here
            // sampling tests against shape1 and takes side coverage from shape2.
            foreach (var loop in shape2Loops)
            {
                List<Jx7X> chain = new List<Jx7X>();
                foreach (var segment in loop)
                {
                    List<Jx7X> ordered = Wgh.zgc.ITqD(Wgh.zgc.bTuF(nodesBySegment2[segment], node => node.Jmzg != null));
                    // Nodes carrying Jmzg lead, and the rest follow keyed by zmzR. Only the
                    // Jmzg-free nodes are passed to SWT7 as cut points.
                    ordered.AddRange(Wgh.zgc.XTqv(Wgh.zgc.bTuF(nodesBySegment2[segment], node => node.Jmzg == null), node => node.zmzR));
                    var splitNodes = Wgh.zgc.ITqD(Wgh.zgc.bTuF(ordered, node => node.Jmzg == null));
                    List<global::Geometry.Vector2D> splitPoints = Wgh.zgc.ITqD(Wgh.zgc.Select(splitNodes, node => node.ymzP));
                    List<double> splitParams = Wgh.zgc.ITqD(Wgh.zgc.Select(splitNodes, node => node.zmzR));
                    lxqe.mxqK[] pieces = Wgh.zgc.vTqL(segment.SWT7(splitPoints, splitParams, 0.5));
                    Jx7X previous = null;
                    int index = -1;
                    foreach (var node in ordered)
                    {
                        if (index == -1)
                        {
                            previous = node;
                            index += 1;
                            continue;
                        }
                        kmLI<TSegment>(previous, node, (TSegment)pieces[index]);
                        chain.Add(previous);
                        previous = node;
                        index += 1;
                    }
                    // The final piece links to the node that endNodeBySegment2 registers for this
                    // segment.
                    Jx7X last = endNodeBySegment2[segment];
                    kmLI<TSegment>(previous, last, (TSegment)pieces[index]);
                    chain.Add(previous);
                }
                // Rmz3 plays here the role that Tmzk plays for shape1.
                var breaks = Wgh.zgc.ITqD(Wgh.zgc.bTuF(chain, node => node.Rmz3));
                foreach (var run in SplitAtBreaks(chain, breaks))
                {
                    double bestDistance = 0;
                    bool inside = true;
                    int first = 0;
                    int second = 0;
                    foreach (var node in run)
                    {
                        if (node.HasShape2Orientation(Quaratia.Platform.Drawing.RelativeOrientation.Adjacent))
                        {
                            continue;
                        }
                        Jx7X next = node.qmzq[Quaratia.Platform.Drawing.ExitDirection.Shape2Higher];
                        lxqe.mxqK curve = node.nmza;
                        double nextParam = (next.nmza != node.nmza) ? 1 : next.zmzR;
                        double midParam = (node.zmzR + nextParam) / 2;
                        global::Geometry.Vector2D midPoint = node.nmza.XCxR(midParam);
                        var startDistance = ((global::Geometry.Vector2D)(midPoint - curve.VWT5)).ManhattanLength();
                        var endDistance = ((global::Geometry.Vector2D)(midPoint - curve.kWTe)).ManhattanLength();
                        // The same acceptance rule as shape1: both ends must be more than 1 away,
                        // otherwise the sample farthest from its nearer end is kept.
                        if (startDistance > 1 && endDistance > 1)
                        {
                            inside = shape1.isInside(node.imz4[Quaratia.Platform.Drawing.ExitDirection.Shape2Higher].XCxR(0.5));
                            shape2.sideCoverage(curve, midParam, out first, out second);
                            break;
                        }
                        double distance = Math.Min(startDistance, endDistance);
                        if (bestDistance < distance)
                        {
                            inside = shape1.isInside(node.imz4[Quaratia.Platform.Drawing.ExitDirection.Shape2Higher].XCxR(0.5));
                            shape2.sideCoverage(curve, midParam, out first, out second);
                            bestDistance = distance;
                        }
                    }
                    // If none of the run's samples counts, inside keeps its starting value and the
                    // run is labelled Intrude.
                    RelativeOrientation orientation = (!inside) ? RelativeOrientation.Protrude : RelativeOrientation.Intrude;
                    foreach (var node in run)
                    {
                        node.ymzu[Quaratia.Platform.Drawing.ExitDirection.Shape2Higher] = orientation;
                        node.fmzs[Quaratia.Platform.Drawing.ExitDirection.Shape2Higher] = second;
                        node.fmzv[Quaratia.Platform.Drawing.ExitDirection.Shape2Higher] = first;
                        Jx7X next = node.qmzq[Quaratia.Platform.Drawing.ExitDirection.Shape2Higher];
                        next.ymzu[Quaratia.Platform.Drawing.ExitDirection.Shape2Lower] = orientation;
                        next.fmzs[Quaratia.Platform.Drawing.ExitDirection.Shape2Lower] = first;
                        next.fmzv[Quaratia.Platform.Drawing.ExitDirection.Shape2Lower] = second;
                        var nextParam = ((node.nmza != next.nmza) ? 1 : next.zmzR);
                        double midParam = (node.zmzR + nextParam) * 0.5;
                        // Shape2 reads the BW00 ends of the same overlap ranges, as shape 1 does above.
                        if (Wgh.zgc.PTqx(Wgh.zgc.ITqD(Wgh.zgc.bTuF(overlapRuns, overlapRun => Wgh.zgc.WTqi(overlapRun, range => Math.Min(range[0].BW00, range[1].BW00) <= midParam && midParam <= Math.Max(range[0].BW00, range[1].BW00))))))
                        {
                            node.ymzu[Quaratia.Platform.Drawing.ExitDirection.Shape2Higher] = Quaratia.Platform.Drawing.RelativeOrientation.Parallel;
                            next.ymzu[Quaratia.Platform.Drawing.ExitDirection.Shape2Lower] = Quaratia.Platform.Drawing.RelativeOrientation.Parallel;
                        }
                    }
                }
            }
            return nodes;
        }
        /// <summary>
        /// Checks for the Shape1Higher entry before reading it. A node with no label yet returns
        /// false instead of throwing.
        /// </summary>
        private bool HasShape1Orientation(Quaratia.Platform.Drawing.RelativeOrientation orientation)
        {
            return (this.ymzu.ContainsKey(Quaratia.Platform.Drawing.ExitDirection.Shape1Higher)) && (this.ymzu[(Quaratia.Platform.Drawing.ExitDirection.Shape1Higher)] == orientation);
        }
        /// <summary>
        /// This is the shape2 counterpart and reads the Shape2Higher entry.
        /// </summary>
        private bool HasShape2Orientation(Quaratia.Platform.Drawing.RelativeOrientation orientation)
        {
            return (this.ymzu.ContainsKey(Quaratia.Platform.Drawing.ExitDirection.Shape2Higher)) && (this.ymzu[(Quaratia.Platform.Drawing.ExitDirection.Shape2Higher)] == orientation);
        }
        /// <summary>
        /// Cuts a closed chain into runs, each starting at a break node. Nodes before the first
        /// break wrap around to the end of the last run. For example, a, b, X, c, Y, d with breaks
        /// X and Y gives [X, c] and [Y, d, a, b].
        /// </summary>
        private static IEnumerable<List<Jx7X>> SplitAtBreaks(List<Jx7X> nodes, List<Jx7X> breaks)
        {
            var runs = new List<List<Jx7X>>();
            // If no node in the list has Umzi set, the whole list is returned as one run, whatever
            // breaks holds.
            if (!Wgh.zgc.WTqi(nodes, node => node.Umzi != null))
            {
                runs.Add(nodes);
            }
            else
            {
                List<Jx7X> leading = new List<Jx7X>();
                List<Jx7X> current = null;
                bool beforeFirstBreak = true;
                foreach(var node in nodes)
                {
                    if (breaks.Contains(node))
                    {
                        current = new List<Jx7X> { node };
                        runs.Add(current);
                        beforeFirstBreak = false;
                        continue;
                    }
                    if (beforeFirstBreak)
                    {
                        leading.Add(node);
                        continue;
                    }
                    current.Add(node);
                }
                // Because the chain is a loop, the nodes before the first break belong after the
                // last break.
                current.AddRange(leading);
            }
            return runs;
        }
    }
}
