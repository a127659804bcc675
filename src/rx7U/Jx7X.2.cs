/*
 * Takes groups of linked curves, cleans them up, and returns Jx7X nodes whose exits point at the
 * curve pieces lying between consecutive nodes. For each group, curves that have an owner (aWTY)
 * are bridged out of their chain until none are left. Arcs with NaN parameters are then rebuilt as
 * txql pieces. A YxaO.Manifold is built from the cleaned groups, and Hmj9 and
 * CreateHandledSegmentArray fill the result. Partnered (zmzB) and duplicate nodes are trimmed.
 * Each curve is then split at its node offsets through SWT7, and the pieces become Shape1Higher
 * exits, which are copied to partners as Shape2Higher. Finally, nodes without Rmz3 are dropped and
 * exits are rerouted inside connected groups. The lists in a are edited in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;

namespace rx7U
{
    public partial class Jx7X
    {
        /// <summary>
        /// a holds one list per group of linked curves, and each list is changed in place. b scales
        /// the closeness tolerance used by every geometric comparison below. Left as NaN, b leaves
        /// the tolerance at 0.1.
        /// </summary>
        public static List<Jx7X> Wmjf<Tx71>(List<List<Tx71>> a, double b = double.NaN) where Tx71 : lxqe.mxqK
        {
            double closenessThreshold = 0.1;
            if (!global::Shared.Numerics.NumberExtensions.IsNaN(b))
            {
                // For example, b = 2 gives a tolerance of 0.05, so a larger b means a stricter
                // closeness test.
                closenessThreshold /= b;
            }
            var result = new List<Jx7X>();

            foreach (var curves in a)
            {
                // Repeats until no curve in the group has an owner. Each pass of the bridging loop
                // below removes curves from the group, which is what lets this loop end.
                while (true)
                {
                    // Only curves with a non-null aWTY take part, taken in wWTS order.
                    IEnumerable<Tx71> source = Wgh.zgc.bTuF(curves, (Tx71 c) => c.aWTY != null);
                    List<Tx71> ordered = Wgh.zgc.ITqD(Wgh.zgc.XTqv(source, (Tx71 c) => c.wWTS));
                    if (!Wgh.zgc.PTqx(ordered))
                    {
                        break;
                    }
                    var run = new List<Tx71>();
                    var collapsed = new List<Tx71>();
                    lxqe.mxqK lastCurve = null;
                    // owner pins a run to the aWTY of the curve that started it. A run only
                    // continues while each curve is the nWTF of the previous one and has the same
                    // owner.
                    LxAn.xxAf owner = null;
                    foreach (var curve in ordered)
                    {
                        if (!Wgh.zgc.PTqx(run))
                        {
                            lastCurve = curve;
                            owner = curve.aWTY;
                        }
                        else if (lastCurve.nWTF() == curve && curve.aWTY == owner)
                        {
                            // If this curve's VWT5 is not close to run[0].kWTe, the run is
                            // collapsed. run[0] is stretched to this curve's VWT5 and linked to
                            // the curve after it, and the other run members are queued for
                            // removal. The run state is then reset so a new run can start.
                            if (!exQj.dxQC.Im6z(curve.VWT5, run[0].kWTe, closenessThreshold))
                            {
                                ((lxqe.mxqK)run[0]).PCx6(curve.VWT5);
                                ((lxqe.mxqK)run[0]).Link(((lxqe.mxqK)curve).nWTF());
                                collapsed.AddRange(Wgh.zgc.fTqz(run, 1));
                                run = new List<Tx71>();
                                lastCurve = null;
                                continue;
                            }
                            lastCurve = curve;
                            run.Add(curve);
                        }
                        else
                        {
                            // A break in the chain, or a change of owner, discards the current run
                            // without changing any geometry.
                            run = new List<Tx71>();
                            lastCurve = null;
                            owner = null;
                        }
                    }
                    // Collapsed curves are taken out of the pending list only, so the bridging
                    // loop below does not visit them.
                    foreach (var item in collapsed)
                    {
                        ordered.Remove(item);
                    }
                    // Each pending curve is bridged out by joining its previous and next
                    // neighbours. The neighbour that is moved depends on owners.
                    while (Wgh.zgc.PTqx(ordered))
                    {
                        var first = Wgh.zgc.First(ordered);
                        lxqe.mxqK previous = ((lxqe.mxqK)first).LWTd();
                        lxqe.mxqK next = ((lxqe.mxqK)first).nWTF();
                        // If next shares this curve's owner or is itself still pending, next's
                        // start is pulled back to previous.VWT5. Otherwise previous's end is
                        // pushed forward to next.kWTe. A moved neighbour that passes SCxS at the
                        // tolerance is dropped from pending so it is never bridged itself.
                        if (next.aWTY == first.aWTY || Wgh.zgc.zT4Q<lxqe.mxqK>(ordered, next))
                        {
                            next.LCx4(previous.VWT5);
                            if (next.SCxS(closenessThreshold))
                            {
                                ordered.Remove((Tx71)next);
                            }
                        }
                        else
                        {
                            previous.PCx6(next.kWTe);
                            if (previous.SCxS(closenessThreshold))
                            {
                                ordered.Remove((Tx71)previous);
                            }
                        }
                        // The neighbours are linked only after the endpoint has moved, and then
                        // the bridged curve leaves both lists. Removing it from curves is what
                        // eventually empties the owned set.
                        previous.Link(next);
                        ordered.Remove(first);
                        curves.Remove(first);
                    }
                }
                for (int index = 0; index < curves.Count; index++)
                {
                    // An arc whose IW07, nW08 or wW0d is NaN is replaced by a txql between the
                    // arc's kWTe and VWT5. Both neighbours are relinked to the new piece, and the
                    // arc's wWTS is copied so later lookups keyed by wWTS still match.
                    if (curves[index] is Kxq3.kxqV arc && (arc.IW07.IsNaN() || global::Shared.Numerics.NumberExtensions.IsNaN(arc.nW08) || global::Shared.Numerics.NumberExtensions.IsNaN(arc.wW0d)))
                    {
                        curves[index] = (Tx71)(object)new NxqP.txql(arc.kWTe, arc.VWT5);
                        ((lxqe.mxqK)curves[index]).Link(arc.nWTF());
                        arc.LWTd().Link(curves[index]);
                        curves[index].wWTS = arc.wWTS;
                    }
                }
            }
            // Groups emptied by the bridging are discarded. If none remain, the empty result list
            // is returned before any layout is built.
            a.RemoveAll((List<Tx71> curves) => !Wgh.zgc.PTqx(curves));
            if (!Wgh.zgc.PTqx(a))
            {
                return result;
            }
            // simpleStackIntern runs on the layout before Hmj9 fills result.
            // needsCleanIntersection, read below, comes from this layout.
            var layout = new YxaO.Manifold<Tx71>(a, closenessThreshold);
            layout.simpleStackIntern();
            Hmj9(a, result);
            // For each curve id (wWTS), minima and maxima record the widest BW00 span seen over
            // all crossings. Entries 0 and 1 of a crossing give the span for one curve, and
            // entries 2 and 3 give it for the other.
            var minima = new Dictionary<int, double>();
            var maxima = new Dictionary<int, double>();
            foreach (var crossing in layout.needsCleanIntersection)
            {
                int firstId = crossing[0].aW0T.wWTS;
                // Example: two crossings on id 5 with spans 0.2–0.4 and 0.1–0.3 leave minima[5] =
                // 0.1 and maxima[5] = 0.4.
                if (minima.ContainsKey(firstId))
                {
                    if (minima[firstId] > crossing[0].BW00)
                    {
                        minima[firstId] = crossing[0].BW00;
                    }
                    if (maxima[firstId] < crossing[1].BW00)
                    {
                        maxima[firstId] = crossing[1].BW00;
                    }
                }
                else
                {
                    minima[firstId] = crossing[0].BW00;
                    maxima[firstId] = crossing[1].BW00;
                }
                int secondId = crossing[2].aW0T.wWTS;
                if (minima.ContainsKey(secondId))
                {
                    if (minima[secondId] > crossing[2].BW00)
                    {
                        minima[secondId] = crossing[2].BW00;
                    }
                    if (maxima[secondId] < crossing[3].BW00)
                    {
                        maxima[secondId] = crossing[3].BW00;
                    }
                }
                else
                {
                    minima[secondId] = crossing[2].BW00;
                    maxima[secondId] = crossing[3].BW00;
                }
            }
            var created = CreateHandledSegmentArray(closenessThreshold, layout, result);
            result.AddRange(created);
            var byCurve = new Dictionary<lxqe.mxqK, List<Jx7X>>();
            var nodeByCurve = new Dictionary<lxqe.mxqK, Jx7X>();
            // A node with a zmzB partner is removed. If the partner is still present, it loses its
            // pairing state when it has a Umzi, and is removed as well when it does not.
            foreach (var node in Wgh.zgc.ITqD(Wgh.zgc.bTuF(result, (Jx7X n) => n.zmzB != null)))
            {
                result.Remove(node);
                Jx7X partner = node.zmzB;
                if (!result.Contains(partner))
                {
                    continue;
                }
                if (partner.Umzi != null)
                {
                    partner.nmza = null;
                    partner.zmzR = double.NaN;
                    partner.Rmz3 = false;
                    partner.Jmzg = null;
                    partner.Tmzm = false;
                    partner.SmzW = false;
                    partner.zmzB = null;
                }
                else
                {
                    result.Remove(partner);
                }
            }
            foreach (var node in result)
            {
                if (node.Umzi == null)
                {
                    continue;
                }
                // Only one node per Umzi survives. A node with no nmza, or with a smaller
                // nmza.wWTS, replaces the existing one, and the losing node is passed to
                // ClearSegment.
                if (nodeByCurve.ContainsKey(node.Umzi))
                {
                    var existing = nodeByCurve[node.Umzi];
                    if (node.nmza == null || (existing.nmza != null && node.nmza.wWTS < existing.nmza.wWTS))
                    {
                        ClearSegment(existing);
                        nodeByCurve[node.Umzi] = node;
                    }
                    else
                    {
                        ClearSegment(node);
                    }
                }
                else
                {
                    nodeByCurve[node.Umzi] = node;
                }
            }
            // Each curve not yet owned by a node is assigned to a neighbouring node. above is the
            // nwb match with the largest OmzO, and below is the nwd match with the smallest OmzO.
            foreach (var curves in a)
            {
                foreach (var curve in curves)
                {
                    if (nodeByCurve.ContainsKey(curve))
                    {
                        continue;
                    }
                    var match = new Jx7X.bra<Tx71>
                    {
                        curve = curve,
                        nextCurve = curve.nWTF()
                    };
                    var candidatesBefore = Wgh.zgc.bTuF(result, match.nwb);
                    Jx7X above = null;
                    foreach (Jx7X candidate in candidatesBefore)
                    {
                        if (above == null || candidate.OmzO > above.OmzO)
                        {
                            above = candidate;
                        }
                    }
                    var candidatesAfter = Wgh.zgc.bTuF(result, match.nwd);
                    Jx7X below = null;
                    foreach (Jx7X candidate in candidatesAfter)
                    {
                        if (below == null || candidate.OmzO < below.OmzO)
                        {
                            below = candidate;
                        }
                    }
                    // below wins when there is no above, when below is above's zmzB, or when Qmrw
                    // accepts the two offsets from the curve's VWT5. Otherwise above takes the
                    // following curve through ymjX.
                    if (above == null || (below != null && (below == above.zmzB || exQj.dxQC.Qmrw(below.ymzP - match.curve.VWT5, above.ymzP - match.curve.VWT5))))
                    {
                        AssignSegment(below, match.curve);
                        nodeByCurve[curve] = below;
                    }
                    else
                    {
                        above.ymjX(match.nextCurve);
                        nodeByCurve[curve] = above;
                    }
                }
            }
            // byCurve groups the surviving nodes by Fmzx. The lookups below index byCurve directly
            // with every curve in a.
            foreach (var node in result)
            {
                if (byCurve.ContainsKey(node.Fmzx))
                {
                    byCurve[node.Fmzx].Add(node);
                }
                else
                {
                    byCurve.Add(node.Fmzx, new List<Jx7X>
                    {
                        node
                    });
                }
            }
            foreach (var curves in a)
            {
                var chain = new List<Jx7X>();
                foreach (var curve in curves)
                {
                    // Nodes without Tmzk come first, in their existing order. Tmzk nodes follow,
                    // sorted by OmzO.
                    var nodes = Wgh.zgc.ITqD(Wgh.zgc.bTuF(byCurve[curve], (Jx7X n) => !n.Tmzk));
                    nodes.AddRange(Wgh.zgc.XTqv(Wgh.zgc.bTuF(byCurve[curve], (Jx7X n) => n.Tmzk), (Jx7X n) => n.OmzO));
                    var segmentIndex = new int[nodes.Count];
                    var previousOffset = Wgh.zgc.First(nodes, (Jx7X n) => !n.Tmzk).OmzO;
                    int position = 0;
                    int segmentCount = 0;
                    var points = new List<global::Geometry.Vector2D>();
                    var offsets = new List<double>();
                    // Each non-Tmzk node gets a slot. An offset within 1E-05 of the previous
                    // offset gets -1, meaning no segment. Any other offset gets the next segment
                    // number and adds its point and offset as a split. Example: offsets 0, 0.4,
                    // 0.7 give slots -1, 0, 1. The first slot is always -1, because previousOffset
                    // starts at the first node's own offset.
                    foreach (var node in nodes)
                    {
                        if (!node.Tmzk)
                        {
                            double offset = node.OmzO;
                            if (global::Shared.Numerics.NumberExtensions.IsNear(offset, previousOffset, 1E-05))
                            {
                                segmentIndex[position] = -1;
                            }
                            else
                            {
                                segmentIndex[position] = segmentCount;
                                offsets.Add(offset);
                                points.Add(node.ymzP);
                                segmentCount++;
                            }
                            position++;
                            previousOffset = node.OmzO;
                        }
                    }
                    // The trailing slot refers to the segment after the last split, which reaches
                    // the curve's end.
                    segmentIndex[position] = segmentCount;
                    // SWT7 returns the curve's pieces for the collected split points and offsets.
                    // The slot numbers above index into this list.
                    var segments = Wgh.zgc.vTqL(((lxqe.mxqK)curve).SWT7(points, offsets, closenessThreshold));
                    // These defaults make the range test below fail for any midpoint up to 1, so a
                    // curve with no recorded crossing never marks a piece as Parallel.
                    double rangeStart = 1.5;
                    double rangeEnd = -0.5;
                    if (minima.ContainsKey(curve.wWTS))
                    {
                        rangeStart = minima[curve.wWTS];
                        rangeEnd = maxima[curve.wWTS];
                    }
                    foreach (var segment in segments)
                    {
                        segment.sWTU = curve.sWTU;
                    }
                    Jx7X current = null;
                    int slot = -1;
                    // Each node is paired with the node that follows it. The earlier node's
                    // Shape1Higher exit gets the piece between them, or null with Adjacent when
                    // its slot is -1.
                    foreach (var node in nodes)
                    {
                        if (slot == -1)
                        {
                            current = node;
                            slot++;
                            continue;
                        }
                        if (segmentIndex[slot] == -1)
                        {
                            current.imz4[ExitDirection.Shape1Higher] = null;
                            current.ymzu[ExitDirection.Shape1Higher] = RelativeOrientation.Adjacent;
                        }
                        else
                        {
                            // Example: with offsets 0.3 and 0.5 the midpoint is 0.4. This midpoint
                            // lies inside a crossing span of 0.2–0.6, so the piece is Parallel.
                            // Afterwards, AreNodesSideBySide can still override the result to
                            // Adjacent.
                            double midpoint = (current.OmzO + node.OmzO) / 2.0;
                            current.imz4[ExitDirection.Shape1Higher] = segments[segmentIndex[slot]];
                            if (rangeStart < midpoint && rangeEnd > midpoint)
                            {
                                current.ymzu[ExitDirection.Shape1Higher] = RelativeOrientation.Parallel;
                            }
                            if (AreNodesSideBySide(current, node, layout.needsCleanIntersection))
                            {
                                current.ymzu[ExitDirection.Shape1Higher] = RelativeOrientation.Adjacent;
                            }
                        }
                        // The exit target is the next node, or that node's zmzB partner when SmzW
                        // is set.
                        current.qmzq[ExitDirection.Shape1Higher] = (!node.SmzW) ? node : node.zmzB;
                        current.HmzJ[ExitDirection.Shape1Higher] = false;
                        chain.Add(current);
                        current = node;
                        slot++;
                    }
                    // The last node on the curve is paired with the node that owns the curve in
                    // nodeByCurve.
                    var last = nodeByCurve[curve];
                    // If the last split already lies at offset 1 (within 1E-05), no piece remains
                    // after it, so the exit is null and Adjacent.
                    if (Wgh.zgc.PTqx(offsets) && global::Shared.Numerics.NumberExtensions.IsOne(Wgh.zgc.Last(offsets), 1E-05))
                    {
                        current.imz4[ExitDirection.Shape1Higher] = null;
                        current.ymzu[ExitDirection.Shape1Higher] = RelativeOrientation.Adjacent;
                    }
                    else
                    {
                        current.imz4[ExitDirection.Shape1Higher] = segments[segmentIndex[slot]];
                        // The final piece runs from the node's offset to 1. For example, 0.6 gives
                        // a midpoint of 0.8 for the range test.
                        double midpoint = (current.OmzO + 1.0) / 2.0;
                        current.imz4[ExitDirection.Shape1Higher] = segments[segmentIndex[slot]];
                        if (rangeStart < midpoint && rangeEnd > midpoint)
                        {
                            current.ymzu[ExitDirection.Shape1Higher] = RelativeOrientation.Parallel;
                        }
                        if (AreNodesSideBySide(current, last, layout.needsCleanIntersection))
                        {
                            current.ymzu[ExitDirection.Shape1Higher] = RelativeOrientation.Adjacent;
                        }
                    }
                    current.qmzq[ExitDirection.Shape1Higher] = (!last.SmzW) ? last : last.zmzB;
                    current.HmzJ[ExitDirection.Shape1Higher] = false;
                    chain.Add(current);
                }
                // UpdateDirectionRelative receives all nodes of one group in chain order.
                UpdateDirectionRelative(chain, layout);
            }

            // Partners mirror the Shape1Higher exit data onto their own Shape2Higher side. They
            // therefore share the same piece, target and orientation.
            foreach (var node in Wgh.zgc.bTuF(result, (Jx7X n) => n.zmzB != null))
            {
                node.zmzB.imz4[ExitDirection.Shape2Higher] = node.imz4[ExitDirection.Shape1Higher];
                node.zmzB.HmzJ[ExitDirection.Shape2Higher] = false;
                node.zmzB.qmzq[ExitDirection.Shape2Higher] = node.qmzq[ExitDirection.Shape1Higher];
                node.zmzB.ymzu[ExitDirection.Shape2Higher] = node.ymzu[ExitDirection.Shape1Higher];
                node.zmzB.fmzv[ExitDirection.Shape2Higher] = node.fmzv[ExitDirection.Shape1Higher];
                node.zmzB.fmzs[ExitDirection.Shape2Higher] = node.fmzs[ExitDirection.Shape1Higher];
            }
            // Only nodes with Rmz3 set are kept for the rerouting below.
            result.RemoveAll((Jx7X n) => !n.Rmz3);
            var skeletonNextDict = GetNodesNotRelatedToTwo(查找节点是否有关系(result));
            foreach (var component in GroupConnectedNodes(CreateAllRelevantPair(result)))
            {
                var componentFilter = new Jx7X.brb<Tx71>();
                componentFilter.component1 = component;
                var links = Wgh.zgc.ITqD(Wgh.zgc.bTuF(skeletonNextDict, componentFilter.nwe));
                if (!Wgh.zgc.PTqx(links))
                {
                    continue;
                }
                // A group is rerouted only when the total length of its link lists is exactly
                // twice the number of links. For example, three links must hold six nodes in
                // total.
                if (Wgh.zgc.cT4J(links, (KeyValuePair<Jx7X, List<Jx7X>> pair) => pair.Value.Count) != Wgh.zgc.Count(links) * 2)
                {
                    continue;
                }
                // Starts are links whose node sits exactly at offset 0.0, and ends are links whose
                // node sits exactly at offset 1.0.
                var starts = Wgh.zgc.bTuF(links, (KeyValuePair<Jx7X, List<Jx7X>> pair) => pair.Key.OmzO == 0.0);
                var ends = Wgh.zgc.ITqD(Wgh.zgc.bTuF(links, (KeyValuePair<Jx7X, List<Jx7X>> pair) => pair.Key.OmzO == 1.0));
                var target = Wgh.zgc.First(ends);
                foreach (var start in starts)
                {
                    foreach (var node in Wgh.zgc.fTqz(start.Value, 2))
                    {
                        var exitMatch = new Jx7X.brc<Tx71>
                        {
                            node2 = node,
                            link = start
                        };
                        // The exit on the node that nwf matches in mmzI is pointed at the current
                        // end. Once that end has collected two nodes, the next end takes over.
                        var exit = Wgh.zgc.First(mmzI, exitMatch.nwf);
                        node.qmzq[exit] = target.Key;
                        target.Value.Add(node);
                        if (target.Value.Count != 2)
                        {
                            continue;
                        }
                        ends.Remove(target);
                        if (Wgh.zgc.PTqx(ends))
                        {
                            target = Wgh.zgc.First(ends);
                        }
                    }
                }
                // Handled links are removed from skeletonNextDict, so later groups cannot match
                // them again.
                foreach (KeyValuePair<Jx7X, List<Jx7X>> pair in links)
                {
                    skeletonNextDict.Remove(pair.Key);
                }
            }
            return result;
        }
    }
}
