/*
 * Finds where the segments of two shapes meet, turns those meeting points into Rrb8 nodes, and
 * walks the linked nodes into output paths. knCH drives the process: it builds a KrS5 for each
 * input path set, gets segment lists and index pairs from en8F and nodes from hnCK, flags node
 * exits named by markers, then repeatedly follows exits from a node that still has a Null
 * orientation until the walk returns to its start. InCP turns one list of segment index pairs into
 * nodes: two per overlapping pair and one per crossing. It cleans short and duplicate nodes
 * through hnCw and pairwise scans, merges matching start and end nodes, and appends the survivors
 * to the shared nodes list in place. BnCM and NnCa write the two-way links between a start and an
 * end node along shape 1 and shape 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using arSO;
using Quaratia.Platform.Drawing;
using GrxU;
using irxv;
using Kdn;
using lrVk;
using MathUtilities;
using Trxu;
using vrx0;
using ExitDirection=Quaratia.Platform.Drawing.ExitDirection;

namespace Trbo
{
    public partial class Rrb8
    {
        /// <summary>
        /// True only when Dn8s holds a Shape1Higher entry equal to orientation; a missing key gives
        /// false rather than a lookup exception.
        /// </summary>
        private bool GnCf(RelativeOrientation orientation)
        {
            return this.Dn8s.ContainsKey(ExitDirection.Shape1Higher) && this.Dn8s[ExitDirection.Shape1Higher] == orientation;
        }

        /// <summary>
        /// Same test as GnCf, but on the Shape2Higher entry.
        /// </summary>
        private bool CnCT(RelativeOrientation orientation)
        {
            return this.Dn8s.ContainsKey(ExitDirection.Shape2Higher) && this.Dn8s[ExitDirection.Shape2Higher] == orientation;
        }

        /// <summary>
        /// Cuts a node sequence into groups, each of which begins at a split node.
        /// </summary>
        private static IEnumerable<List<Rrb8>> enCZ(List<Rrb8> nodes, List<Rrb8> splitNodes)
        {
            var groups = new List<List<Rrb8>>();
            // With no split node present, the input list itself is returned as the only group, not
            // a copy.
            if (nodes.Where(node => splitNodes.Contains(node)).Count() <= 0)
            {
                groups.Add(nodes);
                return groups;
            }
            var leading = new List<Rrb8>();
            List<Rrb8> current = null;
            var beforeFirstSplit = true;
            foreach (var node in nodes)
            {
                if (splitNodes.Contains(node))
                {
                    current = new List<Rrb8> { node };
                    groups.Add(current);
                    beforeFirstSplit = false;
                }
                else if (beforeFirstSplit)
                    leading.Add(node);
                else
                    current.Add(node);
            }
            // Nodes seen before the first split are appended to the last group, so the sequence is
            // treated as a cycle: [a, b, S1, c, S2, d] with splits S1 and S2 gives [S1, c] and
            // [S2, d, a, b]. current cannot be null here because the early return ensures at least
            // one split exists.
            current.AddRange(leading);
            return groups;
        }

        /// <summary>
        /// Builds nodes for each index pair, where First indexes thisSegments and Second indexes
        /// otherSegments. It runs short-segment cleanup and removes duplicates, then merges
        /// start/end node pairs, and finally appends the results to nodes in place.
        /// </summary>
        private static void InCP<TSegment>(IEnumerable<ValueTypes.ValuePair<int, int>> segmentPairs, object thisSegments, object otherSegments, List<Rrb8> nodes, List<Trxu.xrx6[]> overlaps, double tolerance, List<List<Trxu.xrx6[]>> overlapGroups) where TSegment : CrxQ
        {
            // Both segment objects must implement IList<TSegment>, or these casts throw.
            var thisSegmentArray = (IList<TSegment>) thisSegments;
            var otherSegmentArray = (IList<TSegment>) otherSegments;
            var newNodes = new List<Rrb8>();
            var crossingNodes = new List<Rrb8>();
            foreach (var pair in segmentPairs)
            {
                // An overlap entry matches a pair when four of its distinct values are found among
                // the two segments and their IV0H results.
                var matches = overlaps.Where(p => p.Intersect(new[]
                {
                    otherSegmentArray[pair.Second],
                    thisSegmentArray[pair.First],
                    ((CrxQ) otherSegmentArray[pair.Second]).IV0H(),
                    ((CrxQ) thisSegmentArray[pair.First]).IV0H()
                }).Count() == 4);
                if (matches.Any())
                {
                    var overlap = matches.First();
                    List<Trxu.xrx6[]> segments;
                    // hrVA.qnXR compares the pcOJ offsets from point 0 to points 2 and 3; its
                    // answer decides whether point 0 pairs with 2 and 1 with 3, or 0 with 3 and 1
                    // with 2, giving two halves.
                    if (hrVA.qnXR(overlap[0].pcOJ - overlap[2].pcOJ, overlap[0].pcOJ - overlap[3].pcOJ))
                    {
                        var halves = new List<Trxu.xrx6[]>();
                        halves.Add(new[] { overlap[0], overlap[2] });
                        halves.Add(new[] { overlap[1], overlap[3] });
                        segments = halves.ToList();
                    }
                    else
                    {
                        var halves = new List<Trxu.xrx6[]>();
                        halves.Add(new[] { overlap[0], overlap[3] });
                        halves.Add(new[] { overlap[1], overlap[2] });
                        segments = halves.ToList();
                    }
                    // One node per half, so each matched overlap yields two nodes, both with Qn8T
                    // set; the halves are also added to overlapGroups for the caller.
                    newNodes.AddRange(segments.Select(points => new Rrb8
                    {
                        Un8h = thisSegmentArray[pair.First],
                        bn8o = otherSegmentArray[pair.Second],
                        Qn8T = true
                    }));
                    overlapGroups.Add(segments);
                }
                else
                {
                    // Pairs with no matching overlap fall back to PcGH, adding one node per
                    // crossing it reports.
                    var crossings = ((CrxQ) thisSegmentArray[pair.First]).PcGH((CrxQ) otherSegmentArray[pair.Second], false, false, false);
                    if (crossings.Any())
                        crossingNodes.AddRange(crossings.Select(crossing => new Rrb8
                        {
                            Un8h = thisSegmentArray[pair.First],
                            bn8o = otherSegmentArray[pair.Second]
                        }));
                }
            }
            // New overlap nodes that still carry a Null orientation are recomputed with En0N when
            // VcGh between their two segments is at most 0.1.
            newNodes.Where(node => node.Dn8s.Values.Any(orientation => orientation == RelativeOrientation.Null)).Where(node => node.Un8h.VcGh(node.bn8o) <= 0.1).ToList().ForEach(node => node.En0N());
            // Short-segment cleanup runs on each candidate list against the shared nodes list
            // before the lists are compared with each other.
            hnCw(nodes, newNodes, tolerance);
            hnCw(nodes, crossingNodes, tolerance);
            var duplicates = new List<Rrb8>();
            // A crossing node is dropped when an overlap node has the same mn8Q and vn8L, with
            // Vn8m and xn8U each within 0.1 of its own, so the overlap version is kept.
            foreach (var node in from newNode in newNodes from crossingNode in crossingNodes where newNode.mn8Q == crossingNode.mn8Q && newNode.vn8L == crossingNode.vn8L && Math.Abs(newNode.Vn8m - crossingNode.Vn8m) < 0.1 && Math.Abs(newNode.xn8U - crossingNode.xn8U) < 0.1 select crossingNode)
                duplicates.Add(node);
            foreach (var node in duplicates.Where(crossingNodes.Contains).ToList())
                crossingNodes.Remove(node);
            newNodes.AddRange(crossingNodes);
            duplicates = new List<Rrb8>();
            // Exact repeats: for any two nodes with equal mn8Q, vn8L and ln8K, the later one is
            // marked.
            for (var index1 = 0; index1 < newNodes.Count; ++index1)
            {
                for (var index2 = index1 + 1; index2 < newNodes.Count; ++index2)
                {
                    if (newNodes[index1].mn8Q == newNodes[index2].mn8Q && newNodes[index1].vn8L == newNodes[index2].vn8L && newNodes[index1].ln8K == newNodes[index2].ln8K)
                        duplicates.Add(newNodes[index2]);
                }
            }
            for (var index1 = 0; index1 < newNodes.Count; ++index1)
            {
                for (var index2 = index1 + 1; index2 < newNodes.Count; ++index2)
                {
                    // Near repeats on the first side: two nodes sharing mn8Q with Vn8m within
                    // 1E-05, both with zn8f, lose the one lacking Qn8T, checking the earlier index
                    // first; if both have Qn8T, neither is marked.
                    if (newNodes[index1].mn8Q == newNodes[index2].mn8Q && MathExtensions.IsClose(newNodes[index1].Vn8m, newNodes[index2].Vn8m, 1E-05) && newNodes[index1].zn8f && newNodes[index2].zn8f)
                    {
                        if (!newNodes[index1].Qn8T)
                            duplicates.Add(newNodes[index1]);
                        else if (!newNodes[index2].Qn8T)
                            duplicates.Add(newNodes[index2]);
                    }
                    else if (newNodes[index1].vn8L == newNodes[index2].vn8L && MathExtensions.IsClose(newNodes[index1].xn8U, newNodes[index2].xn8U, 1E-05) && newNodes[index1].Qn8T && newNodes[index2].Qn8T)
                    {
                        // Mirror case on the second side: shared vn8L, xn8U within 1E-05 and both
                        // Qn8T, with zn8f deciding which node goes.
                        if (!newNodes[index1].zn8f)
                            duplicates.Add(newNodes[index1]);
                        else if (!newNodes[index2].zn8f)
                            duplicates.Add(newNodes[index2]);
                    }
                }
            }
            // A node marked twice appears twice in this snapshot; the second Remove finds nothing
            // and returns false.
            foreach (var node in duplicates.Where(newNodes.Contains).ToList())
                newNodes.Remove(node);
            // Only existing nodes with both mn8Q and vn8L set take part in joining; starts are
            // ordered by Vn8m and ends by xn8U.
            var starts = nodes.Where(node => node.mn8Q != null && node.vn8L != null).OrderBy(node => node.Vn8m).ToList();
            var ends = nodes.Where(node => node.mn8Q != null && node.vn8L != null).OrderBy(node => node.xn8U).ToList();
            if (starts.Any() && ends.Any())
            {
                var startIndex = 0;
                var endIndex = 0;
                var joins = new List<ValueTypes.ValuePair<Rrb8, Rrb8>>();
                // Sweep on ln8K.X: every end at or left of the current start is offered to lnCW
                // with that start. After that, every start at or left of the current end is
                // offered with that end, and the two steps alternate until one list runs out.
                while (startIndex < starts.Count && endIndex < ends.Count)
                {
                    while (endIndex < ends.Count && ends[endIndex].ln8K.X <= starts[startIndex].ln8K.X)
                    {
                        lnCW(joins, starts[startIndex], ends[endIndex]);
                        ++endIndex;
                    }
                    if (endIndex >= ends.Count)
                        break;
                    while (startIndex < starts.Count && starts[startIndex].ln8K.X <= ends[endIndex].ln8K.X)
                    {
                        lnCW(joins, starts[startIndex], ends[endIndex]);
                        ++startIndex;
                    }
                }
                foreach (var join in joins)
                {
                    // A node already consumed by an earlier join is gone from nodes, so later
                    // joins that use it are skipped.
                    if (nodes.Contains(join.First) && nodes.Contains(join.Second))
                    {
                        // The merged node takes its position and first segment from the start node
                        // and its second segment from the end node, with both parameters reset to
                        // 0.
                        var merged = new Rrb8
                        {
                            ln8K = join.First.ln8K,
                            mn8Q = join.First.mn8Q,
                            vn8L = join.Second.vn8L,
                            Vn8m = 0.0,
                            xn8U = 0.0,
                            qn8d = true,
                            zn8f = true,
                            Qn8T = true,
                            Un8h = join.First.Un8h,
                            bn8o = join.Second.bn8o
                        };
                        merged.En0N();
                        var previous = ExitDirection.Null;
                        var direction = ExitDirection.Null;
                        var isValid = true;
                        // Follows nn8Z from Shape1Higher until it maps back to Shape1Higher. The
                        // merge is rejected if two successive directions share an sn08 value,
                        // including the first check of Null against Shape1Higher.
                        while (direction != ExitDirection.Shape1Higher)
                        {
                            if (direction == ExitDirection.Null)
                                direction = ExitDirection.Shape1Higher;
                            if (sn08(previous) == sn08(direction))
                            {
                                isValid = false;
                                break;
                            }
                            previous = direction;
                            direction = merged.nn8Z[direction];
                        }
                        if (isValid)
                        {
                            // On acceptance the merged node replaces both of its source nodes.
                            newNodes.Add(merged);
                            nodes.Remove(join.First);
                            nodes.Remove(join.Second);
                        }
                    }
                }
            }
            // All surviving new nodes are appended to the caller's list.
            nodes.AddRange(newNodes);
        }

        /// <summary>
        /// Records the start/end pair only when Jcjc and McjE both hold for their ln8K positions;
        /// the return value reports the Jcjc result alone.
        /// </summary>
        private static bool lnCW(List<ValueTypes.ValuePair<Rrb8, Rrb8>> pairs, object start, object end)
        {
            var isNear = ((Rrb8) start).ln8K.Jcjc(((Rrb8) end).ln8K);
            if (isNear && ((Rrb8) start).ln8K.McjE(((Rrb8) end).ln8K))
                pairs.Add(new ValueTypes.ValuePair<Rrb8, Rrb8>((Rrb8) start, (Rrb8) end));
            return isNear;
        }

        /// <summary>
        /// Removes nodes whose segment is shorter than tolerance / 5 from candidates, adjusts them,
        /// and re-adds them. Nodes from the shared list that an adjusted node stands in for are
        /// removed.
        /// </summary>
        private static void hnCw(ICollection<Rrb8> nodes, List<Rrb8> candidates, double tolerance)
        {
            // With tolerance 0.5 the cut-off is 0.1, and SHD7 must be strictly below it.
            double radius = tolerance / 5.0;
            // Only nodes with a Null orientation qualify; a node can land in both lists when both
            // segments are short.
            List<Rrb8> shortStarts = candidates.Where(node => node.Dn8s.Values.Any(orientation => orientation == RelativeOrientation.Null) && node.Un8h != null && node.Un8h.SHD7 < radius).ToList();
            List<Rrb8> shortEnds = candidates.Where(node => node.Dn8s.Values.Any(orientation => orientation == RelativeOrientation.Null) && node.bn8o != null && node.bn8o.SHD7 < radius).ToList();
            foreach (var node in shortStarts.Where(candidates.Contains).ToList())
                candidates.Remove(node);
            foreach (var node in shortEnds.Where(candidates.Contains).ToList())
                candidates.Remove(node);
            // Keys are adjusted nodes to re-add; a non-null value is a short-end node absorbed by
            // its key and later removed from nodes.
            var startReplacements = new Dictionary<Rrb8, Rrb8>();
            foreach (var node in shortStarts)
            {
                var segment = node.mn8Q;
                // A short start node takes mn8Q.wcGN() as its Un8h and sets zn8f.
                node.zn8f = true;
                node.Un8h = segment.wcGN();
                startReplacements[node] = null;
            }

            foreach (var endNode in shortEnds)
            {
                // A short end whose Un8h is the mn8Q of some short start is absorbed by the first
                // such start.
                var matches = shortStarts.Where(startNode => endNode.Un8h == startNode.mn8Q).ToList();
                if (matches.Any())
                {
                    startReplacements[matches.First()] = endNode;
                }
                else
                {
                    // Otherwise the end node shifts back one segment: its old mn8Q becomes Un8h,
                    // UcG8() of it becomes mn8Q, and Vn8m resets to 0.
                    endNode.Un8h = endNode.mn8Q;
                    endNode.mn8Q = endNode.mn8Q.UcG8();
                    endNode.Vn8m = 0.0;
                    endNode.zn8f = true;
                    startReplacements[endNode] = null;
                }
            }

            // Unmatched entries hold null values, so only absorbed nodes present in the shared
            // list are removed.
            var replacedStarts = nodes.Where(node => startReplacements.Values.Contains(node)).ToList();
            candidates.AddRange(startReplacements.Keys);
            foreach (var node in replacedStarts.Where(nodes.Contains).ToList())
                nodes.Remove(node);
            // The same filters run again on the updated candidates, and this round adjusts the
            // second side: vn8L, bn8o, xn8U and Qn8T in place of mn8Q, Un8h, Vn8m and zn8f.
            var shortOtherStarts = candidates.Where(node => node.Dn8s.Values.Any(orientation => orientation == RelativeOrientation.Null) && node.Un8h != null && node.Un8h.SHD7 < radius).ToList();
            var shortOtherEnds = candidates.Where(node => node.Dn8s.Values.Any(orientation => orientation == RelativeOrientation.Null) && node.bn8o != null && node.bn8o.SHD7 < radius).ToList();
            foreach (var node in shortOtherStarts.Where(candidates.Contains).ToList())
                candidates.Remove(node);
            foreach (var node in shortOtherEnds.Where(candidates.Contains).ToList())
                candidates.Remove(node);
            var endReplacements = new Dictionary<Rrb8, Rrb8>();
            foreach (var node in shortOtherStarts)
            {
                var segment = node.vn8L;
                node.Qn8T = true;
                node.bn8o = segment.wcGN();
                endReplacements[node] = null;
            }

            foreach (var endNode in shortOtherEnds)
            {
                List<Rrb8> matches = shortOtherStarts.Where(startNode => endNode.bn8o == startNode.vn8L).ToList();
                if (matches.Any())
                {
                    endReplacements[matches.First()] = endNode;
                }
                else
                {
                    // UcG8 is read before vn8L is overwritten, so the node moves back by exactly
                    // one segment.
                    var previousSegment = endNode.vn8L.UcG8();
                    endNode.bn8o = endNode.vn8L;
                    endNode.vn8L = previousSegment;
                    endNode.xn8U = 0.0;
                    endNode.Qn8T = true;
                    endReplacements[endNode] = null;
                }
            }

            var replacedEnds = nodes.Where(node => endReplacements.Values.Contains(node)).ToList();
            candidates.AddRange(endReplacements.Keys);
            foreach (var node in replacedEnds.Where(nodes.Contains).ToList())
                nodes.Remove(node);
        }

        /// <summary>
        /// Links start to end along shape 1: forward link, exit segment and cleared flag on the
        /// start's Shape1Higher side, with the back link and VFQb() of the segment on the end's
        /// Shape1Lower side.
        /// </summary>
        private static void BnCM<TSegment>(object start, object end, TSegment segment) where TSegment : CrxQ
        {
            ((Rrb8) start).cn8x[ExitDirection.Shape1Higher] = (Rrb8) end;
            ((Rrb8) end).cn8x[ExitDirection.Shape1Lower] = (Rrb8) start;
            ((Rrb8) start).Pn86[ExitDirection.Shape1Higher] = false;
            ((Rrb8) end).Pn86[ExitDirection.Shape1Lower] = false;
            ((Rrb8) start).Bn89[ExitDirection.Shape1Higher] = segment;
            ((Rrb8) end).Bn89[ExitDirection.Shape1Lower] = segment.VFQb();
        }

        /// <summary>
        /// Same linking as BnCM, on the Shape2Higher and Shape2Lower sides.
        /// </summary>
        private static void NnCa<TSegment>(object start, object end, TSegment segment) where TSegment : CrxQ
        {
            ((Rrb8) start).cn8x[ExitDirection.Shape2Higher] = (Rrb8) end;
            ((Rrb8) end).cn8x[ExitDirection.Shape2Lower] = (Rrb8) start;
            ((Rrb8) start).Pn86[ExitDirection.Shape2Higher] = false;
            ((Rrb8) end).Pn86[ExitDirection.Shape2Lower] = false;
            ((Rrb8) start).Bn89[ExitDirection.Shape2Higher] = segment;
            ((Rrb8) end).Bn89[ExitDirection.Shape2Lower] = segment.VFQb();
        }

        /// <summary>
        /// Returns closed or open chains of segments traced through the nodes built from the two
        /// path sets; markers is consumed, losing each marker it matches.
        /// </summary>
        internal static List<List<urxJ>> knCH(List<List<urxJ>> paths, List<List<urxJ>> otherPaths, List<ValueTypes.ValuePair<srxh, srxh>> markers)
        {
            // otherPaths must hold at least two paths with a non-empty second one, or this
            // indexing throws.
            otherPaths[1][0].TcO2 = 1;
            var shape = new KrS5<urxJ>(paths, 0.5);
            var otherShape = new KrS5<urxJ>(otherPaths, 0.5);
            List<List<urxJ>> segments;
            List<List<urxJ>> otherSegments;
            List<ValueTypes.ValuePair<int, int>> segmentPairs;
            en8F<urxJ>(shape, otherShape, out segments, out otherSegments, out segmentPairs);
            var nodes = hnCK<urxJ>(segments, otherSegments, shape, otherShape, segmentPairs);
            var result = new List<List<urxJ>>();
            foreach (var node in nodes.Where(candidate => candidate.Bn89.Values.Any(segment => segment != null)))
            {
                // A marker matches when three of its distinct values appear among these five
                // values taken from the node.
                var matches = markers.Where(marker => marker.Intersect(new[]
                {
                    ((CrxQ) node.Bn89[ExitDirection.Shape1Higher]).So52V(),
                    ((CrxQ) node.Bn89[ExitDirection.Shape1Higher]).IV0H(),
                    node.Un8h,
                    node.bn8o,
                    node.Bn89[ExitDirection.Shape1Higher].T8TB()
                }).Count() == 3).ToList();
                if (matches.Any())
                {
                    var marker = matches.First();
                    markers.Remove(marker);
                    // A positive product of WFQ8(0.0) on the Shape1Higher segment and
                    // marker.Second flags Shape2Higher; zero or negative flags Shape1Higher.
                    var direction = !(node.Bn89[ExitDirection.Shape1Higher].WFQ8(0.0) * marker.Second > 0.0) ? ExitDirection.Shape1Higher : ExitDirection.Shape2Higher;
                    node.Pn86[direction] = true;
                }
            }
            while (true)
            {
                var path = new List<urxJ>();
                // Open nodes are recomputed on each pass of the outer loop.
                var openNodes = nodes.Where(candidate => candidate.Bn89.Values.Any(segment => segment != null) && candidate.Dn8s.Any(entry => entry.Value == RelativeOrientation.Null)).ToList();
                var count = openNodes.Count();
                if (count > 0)
                {
                    var current = openNodes.First();
                    var start = current;
                    var lastDirection = ExitDirection.Null;
                    while (true)
                    {
                        // WnCV picks the exit from the current node given the direction it arrived
                        // by; Null means no exit.
                        var direction = WnCV(current, lastDirection);
                        if (direction == ExitDirection.Null)
                        {
                            if (!path.Any())
                            {
                                // When the first node tried has no exit, the walk restarts at the
                                // next open node; once a segment has been collected, a dead end
                                // ends the path.
                                var index = openNodes.IndexOf(current);
                                if (index >= 0 && index < count - 1)
                                {
                                    var next = openNodes.ElementAt(index + 1);
                                    start = next;
                                    current = next;
                                }
                                else
                                    break;
                            }
                            else
                                break;
                        }
                        else
                        {
                            if (current.Bn89[direction] != null)
                                path.Add((urxJ) (object) current.Bn89[direction]);
                            current = current.XnCF(direction, false);
                            lastDirection = direction;
                            // The path closes when the walk returns to the node it began from.
                            if (current == start)
                                break;
                        }
                    }
                }
                // The outer loop ends on the first pass that collects no segment.
                if (path.Any())
                    result.Add(path);
                else
                    break;
            }
            return result;
        }
    }
}
