/*
 * Builds a list of Rrb8 nodes for the loops of two shapes, links neighbouring nodes along each
 * curve and tags each link, and also splits node sequences at repeated nodes. hnCK is the entry
 * point. bn00 and xn0C seed the node list from each shape's loops, and InCP is given the curve
 * pairs, the kept overlaps and the nodes, and fills a groups list. Later steps resolve clashing
 * end entries, cut each curve at its nodes, chain the nodes and write an orientation and two
 * indexes per link. The shape1 and shape2 passes mirror each other and write to separate
 * ExitDirection slots of the same nodes, so one link is stored as a node's Higher entry and its
 * successor's Lower entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using arSO;
using Quaratia.Platform.Drawing;
using FHt;
using irxv;
using Kdn;
using QrKw;
using Trxu;
using vrx0;

namespace Trbo
{
    public partial class Rrb8
    {
        /// <summary>
        /// Works as a queue. Each group is scanned for the first qn8d node that appears again later
        /// in the same group. On a match the group is split there and both pieces are queued again;
        /// otherwise the group's Second values go to the result. Example: five pairs with the same
        /// qn8d node at 1 and 3 give pieces [1,2] and [3,4,0], the second wrapping around. Each
        /// piece keeps exactly one of the two occurrences and is shorter than its parent, so the
        /// loop ends.
        /// </summary>
        private static IEnumerable<List<vrKW>> vnCQ(List<ValueTypes.ValuePair<Rrb8, vrKW>> pairs)
        {
            var pending = new List<List<ValueTypes.ValuePair<Rrb8, vrKW>>>();
            pending.Add(pairs);
            var result = new List<List<vrKW>>();
            while (pending.F2en())
            {
                var group = pending.First();
                pending.RemoveAt(0);
                var start = -1;
                var end = -1;
                var count = group.Count;
                for (var i = 0; i < count; i++)
                {
                    var pair = group[i];
                    // Only the first match is used: the inner break stops at the earliest later
                    // occurrence, and the outer break stops at the first i that has one.
                    if (pair.First.qn8d)
                    {
                        for (var k = i + 1; k < count; k++)
                        {
                            pair = group[k];
                            if (pair.First.qn8d)
                            {
                                // pair is reset to group[i] because the inner loop reused the
                                // variable for group[k], and the match tests the two First nodes
                                // with ==.
                                pair = group[i];
                                if (pair.First == group[k].First)
                                {
                                    start = i;
                                    end = k;
                                    break;
                                }
                            }
                        }
                        if (start >= 0)
                        {
                            break;
                        }
                    }
                }
                if (start >= 0)
                {
                    // The range [start, end) keeps the first occurrence. rest starts at the second
                    // occurrence and appends the prefix before start, so cyclic order is
                    // preserved.
                    pending.Add(group.GetRange(start, end - start));
                    var rest = group.GetRange(end, count - end);
                    rest.AddRange(group.GetRange(0, start));
                    pending.Add(rest);
                }
                else
                {
                    // No repeated qn8d node is left, so this group is final.
                    result.Add(group.Select(s => s.Second).c2ed());
                }
            }
            return result;
        }
        /// <summary>
        /// An index equal to the node's Shape1Higher entry in Wn8W selects Shape1Higher, and any
        /// other value gives Shape1Lower. node must be an Rrb8, because the as cast feeds straight
        /// into the indexer.
        /// </summary>
        private static ExitDirection BnCL(object node, int index)
        {
            if (index == (node as Rrb8).Wn8W[ExitDirection.Shape1Higher])
            {
                return ExitDirection.Shape1Higher;
            }
            return ExitDirection.Shape1Lower;
        }
        /// <summary>
        /// Same rule as BnCL, applied to the Shape2 entries.
        /// </summary>
        private static ExitDirection OnCh(object node, int index)
        {
            if (index == (node as Rrb8).Wn8W[ExitDirection.Shape2Higher])
            {
                return ExitDirection.Shape2Higher;
            }
            return ExitDirection.Shape2Lower;
        }

        /// <summary>
        /// Returns the first qn8d node, or null when b2eI rejects the list. The guard keeps First
        /// from throwing when no node matches.
        /// </summary>
        private static Rrb8 QnCo(List<Rrb8> nodes)
        {
            Rrb8 result = null;
            if (nodes.b2eI(s => s.qn8d))
            {
                result = nodes.First(s => s.qn8d);
            }
            return result;
        }

        /// <summary>
        /// Returns an empty list when F2en fails on both loop lists. curvePairs index into the Rc3X
        /// curves of shape1 and shape2. For every link in a run, the method sets Dn8s, Kn84 and
        /// Tn8J on both of its end nodes.
        /// </summary>
        internal static List<Rrb8> hnCK<TCurve>(List<List<TCurve>> shape1Loops, List<List<TCurve>> shape2Loops, KrS5<TCurve> shape1, KrS5<TCurve> shape2, List<ValueTypes.ValuePair<int, int>> curvePairs) where TCurve : CrxQ
        {
            var nodes = new List<Rrb8>();
            if (!shape1Loops.F2en() && !shape2Loops.F2en())
            {
                return nodes;
            }
            bn00(shape1Loops, nodes);
            xn0C(shape2Loops, nodes);
            var overlaps = new List<xrx6[]>();
            foreach (var pair in curvePairs)
            {
                var exact = true;
                // MFQA runs with tolerance 0.1. exact starts true and is passed by reference, so
                // the call may change it.
                var overlap = shape1.Rc3X[pair.First].MFQA(shape2.Rc3X[pair.Second], 0.1d, ref exact);
                // An overlap is kept only if its first element's FcO5 length, times the YcOy span
                // between its first two elements, exceeds shape1.Bc3z. For example, a length of 2
                // and a span of 0.3 give 0.6, which is kept when Bc3z is 0.5.
                if (overlap.F2en() && overlap[0].FcO5.Length() * (overlap[1].YcOy - overlap[0].YcOy) > shape1.Bc3z)
                {
                    overlaps.Add(overlap);
                }
            }
            var groups = new List<List<xrx6[]>>();
            // groups is filled here, and later decides whether the Parallel override applies.
            InCP<TCurve>(curvePairs, shape1.Rc3X, shape2.Rc3X, nodes, overlaps, shape1.Bc3z, groups);
            // Each qn8d node is reduced to one side. A node with Un8h keeps its shape1 fields and
            // drops vn8L, xn8U, Qn8T and bn8o. A node with only bn8o keeps its shape2 fields. A
            // node with neither is removed from nodes. qn8d is cleared in the first two cases.
            foreach (var node in nodes.G2Em(s => s.qn8d).c2ed())
            {
                if (node.Un8h != null)
                {
                    node.vn8L = null;
                    node.xn8U = Double.NaN;
                    node.Qn8T = false;
                    node.bn8o = null;
                    node.qn8d = false;
                }
                else if (node.bn8o != null)
                {
                    node.mn8Q = null;
                    node.Vn8m = Double.NaN;
                    node.zn8f = false;
                    node.Un8h = null;
                    node.qn8d = false;
                }
                else
                {
                    nodes.Remove(node);
                }
            }
            // The Nodes dictionaries group nodes by the curve they lie on (mn8Q or vn8L). The Ends
            // dictionaries map the curve held in Un8h or bn8o to the single node that closes that
            // curve's chain in the linking passes.
            var curve1Nodes = new Dictionary<CrxQ, List<Rrb8>>();
            var curve1Ends = new Dictionary<CrxQ, Rrb8>();
            var curve2Nodes = new Dictionary<CrxQ, List<Rrb8>>();
            var curve2Ends = new Dictionary<CrxQ, Rrb8>();
            foreach (var node in nodes)
            {
                if (node.mn8Q != null)
                {
                    if (curve1Nodes.ContainsKey(node.mn8Q))
                    {
                        curve1Nodes[node.mn8Q].Add(node);
                    }
                    else
                    {
                        curve1Nodes.Add(node.mn8Q, new List<Rrb8> { node });
                    }
                    if (node.Un8h != null)
                    {
                        if (curve1Ends.ContainsKey(node.Un8h))
                        {
                            var existing = curve1Ends[node.Un8h];
                            // When two nodes name the same Un8h, the one with no vn8L or with the
                            // smaller vn8L.TcO2 wins. The loser has zn8f and Un8h cleared, so it
                            // no longer serves as an end.
                            if (node.vn8L == null || node.vn8L.TcO2 < existing.vn8L.TcO2)
                            {
                                existing.zn8f = false;
                                existing.Un8h = null;
                                curve1Ends[node.Un8h] = node;
                            }
                            else
                            {
                                node.zn8f = false;
                                node.Un8h = null;
                            }
                        }
                        else
                        {
                            curve1Ends[node.Un8h] = node;
                        }
                    }

                }
                if (node.vn8L != null)
                {
                    if (curve2Nodes.ContainsKey(node.vn8L))
                    {
                        curve2Nodes[node.vn8L].Add(node);
                    }
                    else
                    {
                        curve2Nodes.Add(node.vn8L, new List<Rrb8> { node });
                    }
                    if (node.bn8o != null)
                    {
                        if (curve2Ends.ContainsKey(node.bn8o))
                        {
                            var existing = curve2Ends[node.bn8o];
                            // Mirror of the shape1 rule, comparing mn8Q.TcO2 and clearing Qn8T and
                            // bn8o on the loser.
                            if (node.mn8Q == null || node.mn8Q.TcO2 < existing.mn8Q.TcO2)
                            {
                                existing.Qn8T = false;
                                existing.bn8o = null;
                                curve2Ends[node.bn8o] = node;
                            }
                            else
                            {
                                node.Qn8T = false;
                                node.bn8o = null;
                            }
                        }
                        else
                        {
                            curve2Ends[node.bn8o] = node;
                        }
                    }
                }
            }
            // Shape1 linking pass. Within each curve, consecutive nodes are joined by BnCM using
            // the matching piece of the cut curve. The last node is joined to the curve's end
            // node, and every link's start node is appended to linked.
            foreach (var loop in shape1Loops)
            {
                var linked = new List<Rrb8>();
                foreach (var curve in loop)
                {
                    // qn8d nodes come first, then the others ordered through u2Et by xn8U. Both
                    // dictionary indexers throw KeyNotFoundException if a loop curve has no entry.
                    var add = curve1Nodes[curve].G2Em(r => r.qn8d).c2ed();
                    add.AddRange(curve1Nodes[curve].G2Em(r => !r.qn8d).u2Et(r => r.xn8U));
                    var comp = add.G2Em(r => !r.qn8d).c2ed();
                    var points = comp.Select(r => r.ln8K).c2ed();
                    var sort = comp.Select(r => r.Vn8m).c2ed();
                    // FcGX cuts the curve at the ln8K points of the non-qn8d nodes, with their
                    // Vn8m values and 0.5 as the other arguments. The pieces are then read by
                    // position.
                    var cut = curve.FcGX(points, sort, 0.5d).T2ep();
                    Rrb8 previous = null;
                    var count = -1;
                    // count trails the link number. With three nodes in add, links 0-1 and 1-2 use
                    // cut[0] and cut[1], and the closing link from node 2 uses cut[2]. So cut must
                    // have as many pieces as add has nodes, and add needs at least one node.
                    foreach (var r in add)
                    {
                        if (count == -1)
                        {
                            previous = r;
                            count++;
                        }
                        else
                        {
                            BnCM(previous, r, cut[count] as TCurve);
                            linked.Add(previous);
                            previous = r;
                            count++;
                        }
                    }
                    var last = curve1Ends[curve];
                    BnCM(previous, last, cut[count] as TCurve);
                    linked.Add(previous);
                }
                // The chain and its nodes still marked zn8f go to enCZ. Each run it yields
                // receives a single orientation and index pair.
                var map = linked.G2Em(r => r.zn8f).c2ed();
                foreach (var run in enCZ(linked, map))
                {
                    var shift = 0.0d;
                    var flag = true;
                    var index1 = 0;
                    var index2 = 0;
                    foreach (var r in run)
                    {
                        // Links for which GnCf(Adjacent) holds are never used as the sample.
                        if (!r.GnCf(RelativeOrientation.Adjacent))
                        {
                            var next = r.cn8x[ExitDirection.Shape1Higher];
                            var curve = r.mn8Q;
                            // A link whose next node lies on another curve runs to parameter 1 of
                            // this curve, so midParam is halfway from Vn8m to 1. Otherwise it is
                            // halfway between the two Vn8m values.
                            var nextParam = next.mn8Q != curve ? 1d : next.Vn8m;
                            var midParam = (r.Vn8m + nextParam) * 0.5d;
                            var point = curve.hFQZ(midParam);
                            var distStart = (point - curve.UcOj).Kcj3();
                            var distEnd = (point - curve.ucO7).Kcj3();
                            // A midpoint more than 1 away from both curve ends, measured with
                            // Kcj3, is taken at once. Otherwise the link whose midpoint is
                            // farthest from its nearer end is kept. shift starts at 0, so the
                            // distance must be positive to count. E.g. nearer-end distances 0.4
                            // then 0.8 keep the second link, and a later link at 2 and 3 ends the
                            // search.
                            if (distStart > 1d && distEnd > 1d)
                            {
                                // flag comes from shape2.kc3H at the middle of the link's Bn89
                                // piece, and sc3w returns the two indexes at midParam on shape1.
                                flag = shape2.kc3H(r.Bn89[ExitDirection.Shape1Higher].hFQZ(0.5d));
                                shape1.sc3w(curve, midParam, out index1, out index2);
                                break;
                            }
                            var distance = Math.Min(distStart, distEnd);
                            if (shift < distance)
                            {
                                flag = shape2.kc3H(r.Bn89[ExitDirection.Shape1Higher].hFQZ(0.5d));
                                shape1.sc3w(curve, midParam, out index1, out index2);
                                shift = distance;
                            }
                        }
                    }
                    // If no link qualifies, the run stays Inwards with both indexes 0.
                    var orientation = flag ? RelativeOrientation.Inwards : RelativeOrientation.Outwards;
                    foreach (var r in run)
                    {
                        // r's Shape1Higher slots and next's Shape1Lower slots get the same
                        // orientation, with index1 and index2 swapped between Kn84 and Tn8J.
                        r.Dn8s[ExitDirection.Shape1Higher] = orientation;
                        r.Kn84[ExitDirection.Shape1Higher] = index2;
                        r.Tn8J[ExitDirection.Shape1Higher] = index1;
                        var next = r.cn8x[ExitDirection.Shape1Higher];
                        next.Dn8s[ExitDirection.Shape1Lower] = orientation;
                        next.Kn84[ExitDirection.Shape1Lower] = index1;
                        next.Tn8J[ExitDirection.Shape1Lower] = index2;
                        var curve = r.mn8Q;
                        var nextParam = next.mn8Q != curve ? 1d : next.Vn8m;
                        var midParam = (r.Vn8m + nextParam) * 0.5d;
                        // When the filtered groups list passes F2en, Parallel replaces the
                        // orientation on both ends of every link in the run; the indexes are left
                        // as written.
                        if (groups.G2Em(h => !h.F2en()).c2ed().F2en())
                        {
                            r.Dn8s[ExitDirection.Shape1Higher] = RelativeOrientation.Parallel;
                            next.Dn8s[ExitDirection.Shape1Lower] = RelativeOrientation.Parallel;
                        }
                    }
                }
            }
            // Shape2 pass, with the same steps using NnCa, vn8L, xn8U, Qn8T, CnCT and the Shape2
            // directions. The test point goes to shape1.kc3H, and the indexes come from
            // shape2.sc3w.
            foreach (var loop in shape2Loops)
            {
                var linked = new List<Rrb8>();
                foreach (var curve in loop)
                {
                    var add = curve2Nodes[curve].G2Em(r => r.qn8d).c2ed();
                    // Here the non-qn8d nodes are ordered by Vn8m, while FcGX receives their xn8U
                    // values, the reverse of the shape1 pass.
                    add.AddRange(curve2Nodes[curve].G2Em(r => !r.qn8d).u2Et(r => r.Vn8m));
                    var comp = add.G2Em(r => !r.qn8d).c2ed();
                    var points = comp.Select(r => r.ln8K).c2ed();
                    var sort = comp.Select(r => r.xn8U).c2ed();
                    var cut = curve.FcGX(points, sort, 0.5d).T2ep();
                    Rrb8 previous = null;
                    var count = -1;
                    foreach (var r in add)
                    {
                        if (count == -1)
                        {
                            previous = r;
                            count++;
                        }
                        else
                        {
                            NnCa(previous, r, cut[count] as TCurve);
                            linked.Add(previous);
                            previous = r;
                            count++;
                        }
                    }
                    var last = curve2Ends[curve];
                    NnCa(previous, last, cut[count] as TCurve);
                    linked.Add(previous);
                }
                var map = linked.G2Em(r => r.Qn8T).c2ed();
                foreach (var run in enCZ(linked, map))
                {
                    var shift = 0.0d;
                    var flag = true;
                    var index1 = 0;
                    var index2 = 0;
                    foreach (var r in run)
                    {
                        if (!r.CnCT(RelativeOrientation.Adjacent))
                        {
                            var next = r.cn8x[ExitDirection.Shape2Higher];
                            var curve = r.vn8L;
                            var nextParam = next.vn8L != r.vn8L ? 1d : next.xn8U;
                            var midParam = (r.xn8U + nextParam) * 0.5d;
                            var point = r.vn8L.hFQZ(midParam);
                            var distStart = (point - curve.UcOj).Kcj3();
                            var distEnd = (point - curve.ucO7).Kcj3();
                            if (distStart > 1d && distEnd > 1d)
                            {
                                flag = shape1.kc3H(r.Bn89[ExitDirection.Shape2Higher].hFQZ(0.5d));
                                shape2.sc3w(curve, midParam, out index1, out index2);
                                break;
                            }
                            var distance = Math.Min(distStart, distEnd);
                            if (shift < distance)
                            {
                                flag = shape1.kc3H(r.Bn89[ExitDirection.Shape2Higher].hFQZ(0.5d));
                                shape2.sc3w(curve, midParam, out index1, out index2);
                                shift = distance;
                            }

                        }
                    }
                    var orientation = flag ? RelativeOrientation.Inwards : RelativeOrientation.Outwards;
                    foreach (var r in run)
                    {
                        // Same two-sided write as in the shape1 pass, with the Shape2 slots.
                        r.Dn8s[ExitDirection.Shape2Higher] = orientation;
                        r.Kn84[ExitDirection.Shape2Higher] = index2;
                        r.Tn8J[ExitDirection.Shape2Higher] = index1;
                        var next = r.cn8x[ExitDirection.Shape2Higher];
                        next.Dn8s[ExitDirection.Shape2Lower] = orientation;
                        next.Kn84[ExitDirection.Shape2Lower] = index1;
                        next.Tn8J[ExitDirection.Shape2Lower] = index2;
                        var nextParam = next.vn8L != r.vn8L ? 1d : next.xn8U;
                        var midParam = (r.xn8U + nextParam) * 0.5d;
                        if (groups.G2Em(h => !h.F2en()).c2ed().F2en())
                        {
                            r.Dn8s[ExitDirection.Shape2Higher] = RelativeOrientation.Parallel;
                            next.Dn8s[ExitDirection.Shape2Lower] = RelativeOrientation.Parallel;
                        }
                    }
                }
            }
            // The list still holds the qn8d nodes that were reduced to one side; only those with
            // neither end were removed.
            return nodes;
        }
    }
}
