/*
 * Turns pairs of segments from two shapes into Jx7X nodes, cleans them up, and walks the nodes
 * into lists of segments. imLK builds nodes for each index pair, either from stored four-point
 * intersections or from dWTl. It runs kmLG to absorb short segments, drops near-duplicates, fuses
 * coincident non-crossing nodes from the two sides, and appends the survivors to the shared node
 * list. RmLl builds two Manifolds and gets the nodes from umzM and BuildIntersectionNodes. It
 * blocks some exits using the caller's directions, then repeatedly walks from crossing nodes
 * through imLZ and HmLM. The HmzJ exit flags, cleared by WmLE and kmLI and set in RmLl, decide
 * where imLZ stops a walk.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Drawing;
using Bxqr;
using gxqi;
using LxAn;
using lxqe;
using oP8;
using Oxq5;
using vxqL = global::Geometry.Vector2D;
using Shared.Numerics;
using YxaO;

namespace rx7U
{
    public partial class Jx7X
    {
        /// <summary>
        /// Changes nodes in place: kmLG may remove entries, fused pairs are removed, and the
        /// surviving new nodes are appended at the end. Each pair's First indexes thisSegments and
        /// Second indexes otherSegments. Both objects must be IList&lt;TSegment&gt;, or the casts
        /// throw InvalidCastException.
        /// </summary>
        private static void imLK<TSegment>(IEnumerable<ValueTypes.ValuePair<int, int>> segmentPairs, object thisSegments, object otherSegments, List<Jx7X> nodes, List<AxqI[]> knownIntersections, double tolerance, List<List<AxqI[]>> usedIntersections) where TSegment : mxqK
        {
            IList<TSegment> thisSegmentArray = (IList<TSegment>)thisSegments;
            IList<TSegment> otherSegmentArray = (IList<TSegment>)otherSegments;
            List<Jx7X> knownNodes = new List<Jx7X>();
            List<Jx7X> foundNodes = new List<Jx7X>();
            List<Jx7X> duplicates;
            foreach (ValueTypes.ValuePair<int, int> pair in segmentPairs)
            {
                TSegment thisSegment = thisSegmentArray[pair.First];
                TSegment otherSegment = otherSegmentArray[pair.Second];
                // A stored entry is a four-element array whose elements 0 and 2 carry the two
                // segments in aW0T; only the first match is used.
                IEnumerable<AxqI[]> matches = Wgh.zgc.bTuF(knownIntersections, x => x[0].aW0T == thisSegment && x[2].aW0T == otherSegment);
                if (Wgh.zgc.PTqx(matches))
                {
                    AxqI[] match = Wgh.zgc.First(matches);
                    List<AxqI[]> pointPairs;
                    List<AxqI[]> halves;
                    // The Qmrw test on the two difference vectors decides how the four points are
                    // paired: 0 with 2 and 1 with 3, or else 0 with 3 and 1 with 2. Each pair
                    // becomes one node.
                    if (exQj.dxQC.Qmrw(match[0].cW0v - match[2].cW0v, match[0].cW0v - match[3].cW0v))
                    {
                        pointPairs = new List<AxqI[]>
                        {
                            new AxqI[] { match[0], match[2] },
                            new AxqI[] { match[1], match[3] }
                        };
                        halves = Wgh.zgc.ITqD(pointPairs);
                    }
                    else
                    {
                        pointPairs = new List<AxqI[]>
                        {
                            new AxqI[] { match[0], match[3] },
                            new AxqI[] { match[1], match[2] }
                        };
                        halves = Wgh.zgc.ITqD(pointPairs);
                    }
                    knownNodes.AddRange(Wgh.zgc.Select(halves, x => new Jx7X(x)));
                    // The pairing is also recorded in usedIntersections, one list per matched
                    // segment pair, so the caller sees which stored entries were consumed.
                    usedIntersections.Add(halves);
                }
                else
                {
                    // Without a stored entry the intersection is computed directly; each returned
                    // array becomes a found node, and an empty result adds nothing.
                    List<AxqI[]> found = thisSegment.dWTl(otherSegment, false, false, false);
                    if (Wgh.zgc.PTqx(found))
                        foundNodes.AddRange(Wgh.zgc.Select(found, x => new Jx7X(x)));
                }
            }
            // Only the stored-entry nodes with Tmzm set get rmjd here; found nodes do not.
            foreach (Jx7X node in Wgh.zgc.bTuF(knownNodes, x => x.Tmzm))
                node.rmjd();
            // kmLG runs on each list separately before the overlap checks, so a node it rewrites
            // (offset reset, segment reversed) is compared in its rewritten form; it may also drop
            // entries from nodes.
            kmLG(nodes, knownNodes, tolerance);
            kmLG(nodes, foundNodes, tolerance);
            duplicates = new List<Jx7X>();
            foreach (Jx7X known in knownNodes)
            {
                foreach (Jx7X found in foundNodes)
                {
                    // A found node is a copy of a stored-entry node when both refer to the same
                    // two segment objects and both offsets differ by less than 0.1. For example,
                    // OmzO 0.40 vs 0.47 matches, but 0.40 vs 0.52 does not. The stored-entry node
                    // is the one kept.
                    if (object.ReferenceEquals(known.Fmzx, found.Fmzx) && object.ReferenceEquals(known.nmza, found.nmza) && Math.Abs(known.OmzO - found.OmzO) < 0.1 && Math.Abs(known.zmzR - found.zmzR) < 0.1)
                        duplicates.Add(found);
                }
            }
            foreach (Jx7X duplicate in Wgh.zgc.bTuF(duplicates, foundNodes.Contains))
                foundNodes.Remove(duplicate);
            knownNodes.AddRange(foundNodes);
            duplicates = new List<Jx7X>();
            for (int first = 0; first < knownNodes.Count; first++)
            {
                for (int second = first + 1; second < knownNodes.Count; second++)
                {
                    // Across the combined list, a later node with the same segment references and
                    // an equal ymzP is dropped and the earlier one stays.
                    if (object.ReferenceEquals(knownNodes[first].Fmzx, knownNodes[second].Fmzx) && object.ReferenceEquals(knownNodes[first].nmza, knownNodes[second].nmza) && knownNodes[first].ymzP == knownNodes[second].ymzP)
                        duplicates.Add(knownNodes[second]);
                }
            }
            for (int first = 0; first < knownNodes.Count; first++)
            {
                for (int second = first + 1; second < knownNodes.Count; second++)
                {
                    // Two nodes on the same Fmzx at the same OmzO (within 0.00001), both with Tmzk
                    // set: the one lacking Rmz3 is dropped, testing the first before the second.
                    // If both have Rmz3, neither is dropped. The else branch applies the mirrored
                    // rule using nmza, zmzR and Tmzk.
                    if (object.ReferenceEquals(knownNodes[first].Fmzx, knownNodes[second].Fmzx) && NumberExtensions.IsNear(knownNodes[first].OmzO, knownNodes[second].OmzO, 0.00001) && knownNodes[first].Tmzk && knownNodes[second].Tmzk)
                    {
                        if (knownNodes[first].Rmz3 == false)
                            duplicates.Add(knownNodes[first]);
                        else if (knownNodes[second].Rmz3 == false)
                            duplicates.Add(knownNodes[second]);
                    }
                    else if (object.ReferenceEquals(knownNodes[first].nmza, knownNodes[second].nmza) && NumberExtensions.IsNear(knownNodes[first].zmzR, knownNodes[second].zmzR, 0.00001) && knownNodes[first].Rmz3 && knownNodes[second].Rmz3)
                    {
                        if (knownNodes[first].Tmzk == false)
                            duplicates.Add(knownNodes[first]);
                        else if (knownNodes[second].Tmzk == false)
                            duplicates.Add(knownNodes[second]);
                    }
                }
            }
            foreach (Jx7X duplicate in Wgh.zgc.bTuF(duplicates, knownNodes.Contains))
                knownNodes.Remove(duplicate);
            // The fusing candidates come from the shared nodes, not the new ones: those lacking
            // Tmzm on one side and those lacking Tmzk on the other, each sorted by X.
            List<Jx7X> leftNodes = Wgh.zgc.ITqD(Wgh.zgc.XTqv(Wgh.zgc.bTuF(nodes, x => x.Tmzm == false), x => x.ymzP.X));
            List<Jx7X> rightNodes = Wgh.zgc.ITqD(Wgh.zgc.XTqv(Wgh.zgc.bTuF(nodes, x => x.Tmzk == false), x => x.ymzP.X));
            if (Wgh.zgc.PTqx(leftNodes) && Wgh.zgc.PTqx(rightNodes))
            {
                int leftIndex = 0;
                int rightIndex = 0;
                List<ValueTypes.ValuePair<Jx7X, Jx7X>> candidates = new List<ValueTypes.ValuePair<Jx7X, Jx7X>>();
                // Two-pointer sweep over both X-sorted lists; smLQ records a pair only when X and
                // Y both match. Trace: left X [1,3] and right X [1,2,5] compare (1,1), (1,2),
                // (3,2) and (3,5), then left runs out. Each node is compared only with the current
                // element of the other list.
                while (leftIndex < leftNodes.Count && rightIndex < rightNodes.Count)
                {
                    while (rightIndex < rightNodes.Count && rightNodes[rightIndex].ymzP.X <= leftNodes[leftIndex].ymzP.X)
                    {
                        smLQ(candidates, leftNodes[leftIndex], rightNodes[rightIndex]);
                        rightIndex++;
                    }
                    // Once the right list is used up the sweep ends; otherwise rightIndex now
                    // points at the first right node beyond the current left X.
                    if (rightIndex >= rightNodes.Count)
                        break;
                    while (leftIndex < leftNodes.Count && leftNodes[leftIndex].ymzP.X <= rightNodes[rightIndex].ymzP.X)
                    {
                        smLQ(candidates, leftNodes[leftIndex], rightNodes[rightIndex]);
                        leftIndex++;
                    }
                }
                foreach (ValueTypes.ValuePair<Jx7X, Jx7X> candidate in candidates)
                {
                    // A node fused by an earlier candidate has already left nodes, so this check
                    // keeps any node from being fused twice.
                    if (nodes.Contains(candidate.First) && nodes.Contains(candidate.Second))
                    {
                        // The fused node takes the first node's position, Fmzx and Umzi and the
                        // second node's nmza and Jmzg. Both offsets are zero and all three flags
                        // are set.
                        Jx7X merged = new Jx7X
                        {
                            ymzP = candidate.First.ymzP,
                            Fmzx = candidate.First.Fmzx,
                            nmza = candidate.Second.nmza,
                            OmzO = 0d,
                            zmzR = 0d,
                            Tmzm = true,
                            Tmzk = true,
                            Rmz3 = true,
                            Umzi = candidate.First.Umzi,
                            Jmzg = candidate.Second.Jmzg
                        };
                        merged.rmjd();
                        ExitDirection previous = ExitDirection.Null;
                        ExitDirection current = ExitDirection.Null;
                        bool isValid = true;
                        // Follows the ymz1 map from Shape1Higher until it comes back to
                        // Shape1Higher. The fusion is rejected as soon as two consecutive
                        // directions give the same HmjF value. A Null entry restarts the walk at
                        // Shape1Higher.
                        while (current != ExitDirection.Shape1Higher)
                        {
                            if (current == ExitDirection.Null)
                                current = ExitDirection.Shape1Higher;
                            if (HmjF(previous) == HmjF(current))
                            {
                                isValid = false;
                                break;
                            }
                            previous = current;
                            current = merged.ymz1[current];
                        }
                        if (isValid)
                        {
                            // Only a valid fusion replaces its two source nodes; a rejected one
                            // leaves both in nodes.
                            knownNodes.Add(merged);
                            nodes.Remove(candidate.First);
                            nodes.Remove(candidate.Second);
                        }
                    }
                }
            }
            nodes.AddRange(knownNodes);
        }

        /// <summary>
        /// The return value reports only the X match, even when the Y test fails and no pair is
        /// added; imLK ignores it.
        /// </summary>
        private static bool smLQ(List<ValueTypes.ValuePair<Jx7X, Jx7X>> pairs, object first, object second)
        {
            bool isNear = ((Jx7X)first).ymzP.XEquals(((Jx7X)second).ymzP);
            if (isNear)
            {
                if (((Jx7X)first).ymzP.YEquals(((Jx7X)second).ymzP))
                    pairs.Add(new ValueTypes.ValuePair<Jx7X, Jx7X>((Jx7X)first, (Jx7X)second));
            }
            return isNear;
        }

        private static void kmLG(ICollection<Jx7X> nodes, List<Jx7X> candidates, double tolerance)
        {
            // For example, a tolerance of 0.5 gives a radius of 0.1. Segments that mmVN accepts at
            // this radius are rewritten here instead of being kept as ordinary nodes.
            double radius = tolerance / 5d;
            List<Jx7X> shortStarts = Wgh.zgc.ITqD(Wgh.zgc.bTuF(candidates, x => QmVJ.mmVN(x.Fmzx, radius)));
            List<Jx7X> shortEnds = Wgh.zgc.ITqD(Wgh.zgc.bTuF(candidates, x => QmVJ.mmVN(x.nmza, radius)));
            // Short-start and short-end nodes leave candidates; only the dictionary keys collected
            // below are added back.
            foreach (Jx7X node in Wgh.zgc.bTuF(shortStarts, candidates.Contains))
                candidates.Remove(node);
            foreach (Jx7X node in Wgh.zgc.bTuF(shortEnds, candidates.Contains))
                candidates.Remove(node);
            Dictionary<Jx7X, Jx7X> firstMerges = new Dictionary<Jx7X, Jx7X>();
            // Every short-start node is marked Tmzk, gets LWTd of its segment as Umzi, and becomes
            // a key.
            foreach (Jx7X node in shortStarts)
            {
                mxqK segment = node.Fmzx;
                node.Tmzk = true;
                node.Umzi = segment.LWTd();
                firstMerges[node] = null;
            }
            foreach (Jx7X endNode in shortEnds)
            {
                // An end node pairs with the first short-start node whose Shape1Higher segment
                // gives an equal xCxM(0) value. It is stored only as a dictionary value, so unless
                // it is also a key it does not return to candidates.
                List<Jx7X> partners = Wgh.zgc.ITqD(Wgh.zgc.bTuF(shortStarts, x => firstMerges.ContainsKey(x) && x.imz4[ExitDirection.Shape1Higher].xCxM(0d) == endNode.imz4[ExitDirection.Shape1Higher].xCxM(0d)));
                if (Wgh.zgc.PTqx(partners))
                    firstMerges[Wgh.zgc.First(partners)] = endNode;
                else
                {
                    // Without a partner, the end node keeps its old segment in Umzi, takes nWTF of
                    // it with OmzO zero, and stays as a key.
                    endNode.Umzi = endNode.Fmzx;
                    endNode.Fmzx = endNode.Fmzx.nWTF();
                    endNode.OmzO = 0d;
                    endNode.Tmzk = true;
                    firstMerges[endNode] = null;
                }
            }
            // Shared nodes whose Fmzx is short are removed from nodes rather than rewritten.
            List<Jx7X> replacedStarts = Wgh.zgc.ITqD(Wgh.zgc.bTuF(nodes, x => QmVJ.mmVN(x.Fmzx, radius)));
            candidates.AddRange(firstMerges.Keys);
            foreach (Jx7X node in Wgh.zgc.bTuF(replacedStarts, nodes.Contains))
                nodes.Remove(node);
            // The second pass mirrors the first using nmza, Shape2Higher, Rmz3 and Jmzg. It
            // retests candidates after the first pass's rewrites, and tests ends before starts.
            List<Jx7X> shortSecondEnds = Wgh.zgc.ITqD(Wgh.zgc.bTuF(candidates, x => QmVJ.mmVN(x.nmza, radius)));
            List<Jx7X> shortSecondStarts = Wgh.zgc.ITqD(Wgh.zgc.bTuF(candidates, x => QmVJ.mmVN(x.Fmzx, radius)));
            foreach (Jx7X node in Wgh.zgc.bTuF(shortSecondEnds, candidates.Contains))
                candidates.Remove(node);
            foreach (Jx7X node in Wgh.zgc.bTuF(shortSecondStarts, candidates.Contains))
                candidates.Remove(node);
            Dictionary<Jx7X, Jx7X> secondMerges = new Dictionary<Jx7X, Jx7X>();
            foreach (Jx7X node in shortSecondEnds)
            {
                mxqK segment = node.nmza;
                node.Rmz3 = true;
                node.Jmzg = segment.LWTd();
                secondMerges[node] = null;
            }
            foreach (Jx7X endNode in shortSecondStarts)
            {
                List<Jx7X> partners = Wgh.zgc.ITqD(Wgh.zgc.bTuF(shortSecondEnds, x => secondMerges.ContainsKey(x) && x.imz4[ExitDirection.Shape2Higher].xCxM(0d) == endNode.imz4[ExitDirection.Shape2Higher].xCxM(0d)));
                if (Wgh.zgc.PTqx(partners))
                    secondMerges[Wgh.zgc.First(partners)] = endNode;
                else
                {
                    // An unmatched node keeps its old nmza in Jmzg and takes nWTF of it with zmzR
                    // zero.
                    mxqK reversed = endNode.nmza.nWTF();
                    endNode.Jmzg = endNode.nmza;
                    endNode.nmza = reversed;
                    endNode.zmzR = 0d;
                    endNode.Rmz3 = true;
                    secondMerges[endNode] = null;
                }
            }
            // Shared nodes whose nmza is short are removed, mirroring the Fmzx removal above.
            List<Jx7X> replacedEnds = Wgh.zgc.ITqD(Wgh.zgc.bTuF(nodes, x => QmVJ.mmVN(x.nmza, radius)));
            candidates.AddRange(secondMerges.Keys);
            foreach (Jx7X node in Wgh.zgc.bTuF(replacedEnds, nodes.Contains))
                nodes.Remove(node);
        }

        /// <summary>
        /// Links from to to along shape 1. From's higher exit points to to, and to's lower exit
        /// points back to from. Both exits are unblocked in HmzJ, and to's lower segment is SCxP of
        /// the given one.
        /// </summary>
        private static void WmLE<TSegment>(object from, object to, TSegment segment) where TSegment : mxqK
        {
            ((Jx7X)from).qmzq[ExitDirection.Shape1Higher] = (Jx7X)to;
            ((Jx7X)to).qmzq[ExitDirection.Shape1Lower] = (Jx7X)from;
            ((Jx7X)from).HmzJ[ExitDirection.Shape1Higher] = false;
            ((Jx7X)to).HmzJ[ExitDirection.Shape1Lower] = false;
            ((Jx7X)from).imz4[ExitDirection.Shape1Higher] = segment;
            ((Jx7X)to).imz4[ExitDirection.Shape1Lower] = segment.SCxP();
        }

        /// <summary>
        /// Shape 2 counterpart of WmLE; it writes the same four kinds of fields on the Shape2
        /// exits.
        /// </summary>
        private static void kmLI<TSegment>(object from, object to, TSegment segment) where TSegment : mxqK
        {
            ((Jx7X)from).qmzq[ExitDirection.Shape2Higher] = (Jx7X)to;
            ((Jx7X)to).qmzq[ExitDirection.Shape2Lower] = (Jx7X)from;
            ((Jx7X)from).HmzJ[ExitDirection.Shape2Higher] = false;
            ((Jx7X)to).HmzJ[ExitDirection.Shape2Lower] = false;
            ((Jx7X)from).imz4[ExitDirection.Shape2Higher] = segment;
            ((Jx7X)to).imz4[ExitDirection.Shape2Lower] = segment.SCxP();
        }

        internal static List<List<Axqg>> RmLl(List<List<Axqg>> firstOutlines, List<List<Axqg>> secondOutlines, List<ValueTypes.ValuePair<vxqL, vxqL>> directions)
        {
            // Writes into the caller's list. It needs at least two outlines, with a non-empty
            // second one, or the indexer throws ArgumentOutOfRangeException.
            secondOutlines[1][0].wWTS = 1;
            Manifold<Axqg> firstShape = new Manifold<Axqg>(firstOutlines, 0.5d);
            Manifold<Axqg> secondShape = new Manifold<Axqg>(secondOutlines, 0.5d);
            List<ValueTypes.ValuePair<int, int>> segmentPairs;
            List<List<Axqg>> firstParts;
            List<List<Axqg>> secondParts;
            // umzM yields the parts and index pairs that BuildIntersectionNodes turns into the
            // node list walked below.
            umzM<Axqg>(firstShape, secondShape, out firstParts, out secondParts, out segmentPairs);
            List<Jx7X> nodes = BuildIntersectionNodes<Axqg>(firstParts, secondParts, firstShape, secondShape, segmentPairs);
            List<List<Axqg>> result = new List<List<Axqg>>();
            // Only non-crossing nodes are considered. A matched direction sets HmzJ on one exit,
            // so imLZ returns Null there and a walk ends at that node.
            foreach (Jx7X node in Wgh.zgc.bTuF(nodes, jx => jx.Tmzm == false))
            {
                // Takes the first remaining direction whose Second has the same sign as this node's
                // Shape1Higher value at 0. Removing it means each direction marks at most one
                // node. The caller's list shrinks.
                List<ValueTypes.ValuePair<vxqL, vxqL>> matching = Wgh.zgc.ITqD(Wgh.zgc.bTuF(directions, pair => node.imz4[ExitDirection.Shape1Higher].xCxM(0d) * pair.Second > 0d));
                if (Wgh.zgc.PTqx(matching))
                {
                    ValueTypes.ValuePair<vxqL, vxqL> direction = Wgh.zgc.First(matching);
                    directions.Remove(direction);
                    ExitDirection exit = (node.imz4[ExitDirection.Shape1Higher].xCxM(0d) * direction.Second > 0d ? ExitDirection.Shape1Higher : ExitDirection.Shape1Lower);
                    node.HmzJ[exit] = true;
                }
            }
            // Each pass traces one list of segments starting from the crossing nodes; the loop
            // ends at the first pass that collects none.
            while (true)
            {
                List<Axqg> outline = new List<Axqg>();
                List<Jx7X> crossings = Wgh.zgc.ITqD(Wgh.zgc.bTuF(nodes, jx => jx.Tmzm));
                int count = crossings.Count;
                if (count > 0)
                {
                    Jx7X current = Wgh.zgc.First(crossings);
                    Jx7X start = current;
                    ExitDirection previousExit = ExitDirection.Null;
                    while (true)
                    {
                        // imLZ picks the exit and returns Null when that exit is blocked.
                        ExitDirection exit = Jx7X.imLZ(current, previousExit);
                        if (exit == ExitDirection.Null)
                        {
                            // A blocked exit ends the trace once something was collected. With
                            // nothing collected, the trace restarts at the next crossing. It stops
                            // when the current node is the last crossing or is not a crossing at
                            // all (IndexOf gives -1).
                            if (Wgh.zgc.PTqx(outline))
                                break;
                            int index = crossings.IndexOf(current);
                            if (index < 0 || index >= count - 1)
                                break;
                            Jx7X next = Wgh.zgc.uT4I(crossings, index + 1);
                            start = next;
                            current = next;
                        }
                        else
                        {
                            // A null segment on the exit still moves the walk along but adds
                            // nothing.
                            if (current.imz4[exit] != null)
                                outline.Add((Axqg)current.imz4[exit]);
                            current = current.HmLM(exit, false);
                            previousExit = exit;
                            // Reaching the start node closes the list; start moves whenever the
                            // trace restarts.
                            if (object.ReferenceEquals(current, start))
                                break;
                        }
                    }
                }
                if (!Wgh.zgc.PTqx(outline))
                    break;
                result.Add(outline);
            }
            return result;
        }

        /// <summary>
        /// At a crossing the walk alternates: arriving via Shape1Higher leaves via Shape2Higher,
        /// and any other arrival leaves via Shape1Higher. Elsewhere, a node without Fmzx uses
        /// Shape2Higher and the rest use Shape1Higher. A set HmzJ flag on the chosen exit yields
        /// Null.
        /// </summary>
        private static ExitDirection imLZ(object a, ExitDirection previousExit)
        {
            Jx7X node = (Jx7X)a;
            ExitDirection exit;
            if (node.Tmzm)
            {
                if (previousExit == ExitDirection.Shape1Higher)
                    exit = ExitDirection.Shape2Higher;
                else
                    exit = ExitDirection.Shape1Higher;
            }
            else if (node.Fmzx == null)
                exit = ExitDirection.Shape2Higher;
            else
                exit = ExitDirection.Shape1Higher;
            if (node.HmzJ[exit])
                return ExitDirection.Null;
            return exit;
        }

        /// <summary>
        /// Empty input returns an empty list without calling xmLt. Otherwise xmLt may replace
        /// outlines through ref and supplies the order and bounds that mmL2 consumes.
        /// </summary>
        private static List<axjS> BmLC(List<List<xxAf>> outlines)
        {
            if (!Wgh.zgc.PTqx(outlines))
                return new List<axjS>();
            List<Qxqy> bounds;
            int[] order = xmLt(ref outlines, out bounds);
            return mmL2(outlines, order, bounds);
        }

        /// <summary>
        /// Maps each segment through VCxa and hands the results to sm6X with false.
        /// </summary>
        private static Qxqy KmLb<TSegment>(IEnumerable<TSegment> segments) where TSegment : mxqK
        {
            return exQj.dxQC.sm6X(Wgh.zgc.Select(segments, x => x.VCxa()), false);
        }
    }
}
