/*
 * Turns dWTl results on path segments into linked Jx7X nodes, prunes them, and fills the
 * Shape1Higher orientation entries of node groups. CreateHandledSegmentArray collects nodes from
 * Bezier segments and from the shape's needsCleanEndpoints pairs. It then drops nodes that fail
 * the end-line side tests and near-duplicates, and merges nodes sharing a point into new paired
 * nodes. Each node is handled together with its zmzB partner: removals take both, and ClearSegment
 * and AssignSegment write mirrored fields on the two. The remaining static helpers pick, pair,
 * group or invert the node relations held in qmzq and ymzu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using lxqe;

namespace rx7U
{
    public partial class Jx7X
    {
        /// <summary>
        /// FmL1 forms groups from the picked nodes. For each group this chooses one pair of exit
        /// values through sideCoverage and writes them, plus Opposite or Adjacent, into the
        /// Shape1Higher slots of every node in the group, skipped nodes included.
        /// </summary>
        static void UpdateDirectionRelative<TSegment>(List<Jx7X> nodes, YxaO.Manifold<TSegment> segmentArray)
		where TSegment : lxqe.mxqK
		{
            {
                // pickArray runs parallel to nodes by index. A node is picked when it is Tmzm and
                // not Adjacent, or when it is Parallel.
                var pickArray = new bool[nodes.Count];

                for (var i = 0; i < nodes.Count; i++)
                {
                    var node = nodes[i];
                    pickArray[i] |= node.Tmzm && !node.GmLk(RelativeOrientation.Adjacent);

                    if (node.GmLk(RelativeOrientation.Parallel))
                    {

                        pickArray[i] = true;

                        // A Parallel node also picks its Shape1Higher neighbour. If that neighbour
                        // is not in nodes, its zmzB partner is tried instead, and if neither is
                        // present nothing more is marked.
                        var pickNode = node.qmzq[ExitDirection.Shape1Higher];
                        var pickNode_Index = nodes.IndexOf(pickNode);

                        if (pickNode_Index >= 0)
                        {
                            pickArray[pickNode_Index] = true;
                        }
                        else
                        {
                            pickNode_Index = nodes.IndexOf(pickNode.zmzB);
                            if (pickNode_Index >= 0)
                                pickArray[pickNode_Index] = true;
                        }
                    }
                }

                // pickNodes keeps the order of nodes, so FmL1 receives the picks in their original
                // sequence.
                var pickNodes = new List<Jx7X>();
                for (var i = 0; i < pickArray.Length; i++)
                    if (pickArray[i]) pickNodes.Add(nodes[i]);

                foreach (var list in FmL1(nodes, pickNodes))
                {
                    // Because minDistance starts at 0, a candidate replaces the current choice
                    // only when its nearer-end distance is strictly positive. If no node
                    // qualifies, both exit values stay 0 and the group gets Opposite.
                    var minDistance = 0.0;
                    var selectExitDirection = 0;
                    var adjacentExitDirection = 0;
                    foreach (var node1 in list)
                    {
                        // Adjacent and Parallel nodes do not take part in the choice, but they
                        // still receive the group's result in the write loop below.
                        if (node1.GmLk(RelativeOrientation.Adjacent) || node1.GmLk(RelativeOrientation.Parallel))
                            continue;

                        var node2 = node1.qmzq[ExitDirection.Shape1Higher];
                        var seg2 = node1.Fmzx;
                        // When the neighbour lies on another segment, its zmzB partner is used if
                        // it has one, which can bring the lookup back onto node1's segment.
                        if (node2.Fmzx != seg2)
                        {
                            Jx7X remnants = node2.zmzB;
                            node2 = remnants ?? node2;
                        }

                        // If node2 is still on a different segment, the span runs to the segment
                        // end at 1. Example: node1.OmzO 0.2 and end 1 give middle 0.6; with
                        // node2.OmzO 0.4 on the same segment, middle is 0.3.
                        var end = node2.Fmzx != seg2 ? 1 : node2.OmzO;
                        var middle = (node1.OmzO + end) / 2;
                        var point = node1.Fmzx.XCxR(middle);


                        // Manhattan distances from the midpoint to seg2's kWTe and VWT5 points.
                        var dis1 = (point - seg2.kWTe).ManhattanLength();
                        var dis2 = (point - seg2.VWT5).ManhattanLength();
                        // A midpoint more than 1 unit from both points decides the group at once
                        // and stops the scan. Otherwise the candidate whose nearer point is
                        // farthest away wins. Example: nearer distances of 0.4 and then 0.8 leave
                        // the second node's sideCoverage result.
                        if (dis1 > 1 && dis2 > 1)
                        {
                            segmentArray.sideCoverage(seg2, middle, out selectExitDirection, out adjacentExitDirection);
                            break;
                        }

                        var min = Math.Min(dis1, dis2);
                        if (minDistance < min)
                        {
                            segmentArray.sideCoverage(seg2, middle, out selectExitDirection, out adjacentExitDirection);
                            minDistance = min;
                        }
                    }

                    // Either exit value being 0 yields Opposite; only two non-zero values yield
                    // Adjacent.
                    var ro = selectExitDirection == 0 || adjacentExitDirection == 0
                        ? RelativeOrientation.Opposite
                        :  RelativeOrientation.Adjacent ;

                    foreach (var node in list)
                    {
                        node.ymzu[ExitDirection.Shape1Higher] = ro;
                        node.fmzs[ExitDirection.Shape1Higher] = adjacentExitDirection;
                        node.fmzv[ExitDirection.Shape1Higher] = selectExitDirection;
                    }
                }
            }
        }

        /// <summary>
        /// Undoes AssignSegment: resets Tmzk and Umzi on the node, and Rmz3 and Jmzg on its zmzB
        /// partner. The cast and the partner access throw if a is not a Jx7X or its zmzB is null.
        /// </summary>
        static void ClearSegment(object a)
        {
            var node = (Jx7X)a;
            node.Tmzk = false;
            node.Umzi = null;
            node.zmzB.Rmz3 = false;
            node.zmzB.Jmzg = null;
        }

        /// <summary>
        /// Stores the segment on both sides of the pair, as Umzi on the node and as Jmzg on its
        /// zmzB partner, and raises the matching flags.
        /// </summary>
        static void AssignSegment(object a, object segment)
        {
            var node = (Jx7X)a;
            node.Umzi = (lxqe.mxqK)segment;
            node.Tmzk = true;
            node.zmzB.Jmzg = (lxqe.mxqK)segment;
            node.zmzB.Rmz3 = true;
        }

        /// <summary>
        /// Returns false unless both nodes are Tmzm. Otherwise it orders their segment ids into box
        /// and returns what Wgh.zgc.WTqi gives for c1C with box.nxf.
        /// </summary>
        static bool AreNodesSideBySide(object node1A, object node1B, List<Bxqr.AxqI[]> c1C)
        {

            var node1 = (Jx7X)node1A;
            var node2 = (Jx7X)node1B;

            if (node1.Tmzm && node2.Tmzm)
            {
                var box = new Jx7X.bre();

                var seg1SegmentID = node1.nmza.wWTS;
                var seg2SegmentID = node2.nmza.wWTS;

                // If both nmza ids match but the Fmzx ids differ, the second node's Fmzx id is
                // used instead.
                if (seg1SegmentID == seg2SegmentID && node2.Fmzx.wWTS != node1.Fmzx.wWTS)
                    seg2SegmentID = node2.Fmzx.wWTS;


                // Order writes the smaller id to minCross and the larger to maxCross, whichever
                // node supplied which id.
                global::Shared.Numerics.NumberExtensions.Order(seg1SegmentID, seg2SegmentID, out box.minCross, out box.maxCross);
                return Wgh.zgc.WTqi<Bxqr.AxqI[]>(c1C, new YgM.igb<Bxqr.AxqI[], bool>(box.nxf));
            }

            return false;
        }



        /// <summary>
        /// Merges pairs into connected groups: each pair joins an existing group holding either
        /// member, bridges two groups, or starts a new one. Example: (A,B) and (C,D) give [A,B] and
        /// [C,D]; then (B,C) merges them into [A,B,C,D], which moves to the end of result.
        /// </summary>
        static IEnumerable<List<Jx7X>> GroupConnectedNodes(IEnumerable<ValueTypes.ValuePair<Jx7X, Jx7X>> a)
        {
            var result = new List<List<Jx7X>>();
            foreach (var pair1 in a)
            {
                // Only the first matching list on each side is used.
                var listA = Wgh.zgc.ITqD<List<Jx7X>>(result.Where(list => list.Contains(pair1.First)));
                var listB = Wgh.zgc.ITqD<List<Jx7X>>(result.Where(list => list.Contains(pair1.Second)));
				List<Jx7X> listAA = null;
				List<Jx7X> listBB = null;
				var contains = listA.Any();
                var has = listB.Any();
                if (contains)
                    listAA = listA.First();
                if (has)
                    listBB = listB.First();

                // The merged list is re-added after both removals. When both members are already
                // in the same list, nothing changes.
                if (contains && has && listAA != listBB)
                {
                    result.Remove(listAA);
                    result.Remove(listBB);
                    listAA.AddRange(listBB);
                    result.Add(listAA);
                }

                if (!contains && has)
                    listBB.Add(pair1.First);

                if (contains && !has)
                    listAA.Add(pair1.Second);

                if (!contains && !has)
                    result.Add(new List<Jx7X>() { pair1.First, pair1.Second });
            }
            return result;
        }


        // 记录具有“相邻”关系的 List<Jx7X> 对。
        static IEnumerable<ValueTypes.ValuePair<Jx7X, Jx7X>> CreateAllRelevantPair(IEnumerable<Jx7X> nodes)
        {
            // Each node's ymzu entries marked Adjacent are matched by key to the neighbour in
            // qmzq. Two nodes that mark each other appear twice, once in each order.
            var list = new List<ValueTypes.ValuePair<Jx7X, Jx7X>>();

            foreach (var node in nodes)
                foreach (var kv1 in node.ymzu)
                    if (kv1.Value == RelativeOrientation.Adjacent)
                        list.Add(new ValueTypes.ValuePair<Jx7X, Jx7X>(node, node.qmzq[kv1.Key]));

            return list;
        }

        /// <summary>
        /// Keeps entries whose key is Tmzm and whose list count is anything but 2, empty lists
        /// included.
        /// </summary>
        static Dictionary<Jx7X, List<Jx7X>> GetNodesNotRelatedToTwo(Dictionary<Jx7X, List<Jx7X>> dictionary)
        {
            var dic = new Dictionary<Jx7X, List<Jx7X>>();

            foreach (var kv1 in dictionary)
                if (kv1.Key.Tmzm && kv1.Value.Count != 2)
                    dic.Add(kv1.Key, kv1.Value);

            return dic;
        }

        /// <summary>
        /// Inverts the qmzq links so that each neighbour maps to the nodes pointing to it. A node
        /// pointing to the same neighbour under several keys is listed once per key.
        /// </summary>
        static Dictionary<Jx7X, List<Jx7X>> 查找节点是否有关系( IEnumerable<Jx7X> set)
        {
            var dic = new Dictionary<Jx7X, List<Jx7X>>();
            foreach (var node in set)
            {
                foreach (var kv1 in node.qmzq)
                {
                    List<Jx7X> list;
                    if (dic.TryGetValue(kv1.Value, out list))
                        list.Add(node);
                    else
                        dic[kv1.Value] = new List<Jx7X>() {node};
                }
            }

            return dic;
        }

        /// <summary>
        /// a must be an object array whose first two items are Bxqr.AxqI. Returns true when one
        /// BW00 is within 1e-5 of 0 and the other within 1e-5 of 1, in either order. Example:
        /// 0.000003 and 0.999998 give true; 0 and 0 give false.
        /// </summary>
        static bool IsEndPointPair(object a)
        {
            var box = (object[])a;
            if (global::Shared.Numerics.NumberExtensions.IsZero(((Bxqr.AxqI)box[0]).BW00, 1e-5) && global::Shared.Numerics.NumberExtensions.IsOne(((Bxqr.AxqI)box[1]).BW00, 1e-5))
                return true;
            if (global::Shared.Numerics.NumberExtensions.IsZero(((Bxqr.AxqI)box[1]).BW00, 1e-5))
                return global::Shared.Numerics.NumberExtensions.IsOne(((Bxqr.AxqI)box[0]).BW00, 1e-5);
            return false;
        }

		/// <summary>
		/// Steps run in order: collect, side-filter, drop nodes matched by listN, drop exact
		/// duplicates, then merge nodes that share a point. The vmjp calls receive nodes, and the
		/// merge step removes the source nodes from nodes, so the caller's list is modified too.
		/// </summary>
		static IEnumerable<Jx7X> CreateHandledSegmentArray<TSegment>(double lineWidth, YxaO.Manifold<TSegment> shape, List<Jx7X> nodes) where TSegment : lxqe.mxqK
        {
            var collection = new Jx7X.brg<TSegment>();
            var shapeNodeList = new List<Jx7X>();
            var listN = new List<Jx7X>();
            // The segment array is kept on collection so the collection1.nxk predicate below can
            // reach it.
            collection.segmentArray = shape.Segments;
            foreach (var segment in collection.segmentArray)
            {
                if (segment == null)
                    continue;

                // Only Bezier segments are passed to dWTl with themselves here; other segments
                // produce nodes only through needsCleanEndpoints.
                if (segment.hChM() != PathDataType.Bezier)
                    continue;

                var result = segment.dWTl(segment, true, false, false);
                if (result.Any())
                    AmjA(result, shapeNodeList);
            }

            foreach (var pair1 in shape.needsCleanEndpoints)
            {
                var collection1 = new Jx7X.bri<TSegment>();
                collection1.nxj = collection;
                collection1.pair1 = pair1;
                // Entries of needsCleanIntersection that match this endpoint pair take priority
                // over a fresh dWTl call. Only the first match is used, and its four items are
                // split into two two-item arrays.
                var list1 = shape.needsCleanIntersection.Where(collection1.nxk);
                if (list1.Any())
                {
                    var first1 = list1.First();
                    // flag1 chooses the pairing: items 0 with 2 and 1 with 3, or 0 with 3 and 1
                    // with 2. Each list is filtered by its own predicate before AmjA adds the
                    // nodes to listN.
                    var flag1 = exQj.dxQC.Qmrw(first1[0].cW0v - first1[2].cW0v, first1[0].cW0v - first1[3].cW0v);
                    List<Bxqr.AxqI[]> outArr = flag1 ? new List<Bxqr.AxqI[]>() {
                        new Bxqr.AxqI[2]{first1[0], first1[2]},
                        new Bxqr.AxqI[2]{first1[1], first1[3]},
                    }.Where(Jx7X.brj<TSegment>.nxl.nxp).ToList() : new List<Bxqr.AxqI[]>() {
                        new Bxqr.AxqI[2]{first1[0], first1[3]},
                        new Bxqr.AxqI[2]{first1[1], first1[2]},
                     }.Where(Jx7X.brj<TSegment>.nxl.nxq).ToList();
                    AmjA(outArr, listN);
                }
                else
                {
                    // Without a stored match, dWTl is called on the two segments directly. PmjL
                    // with lineWidth runs only when results exist and nWTo holds for the pair; the
                    // results go to shapeNodeList either way.
                    var result = collection1.nxj.segmentArray[pair1.First].dWTl(collection1.nxj.segmentArray[pair1.Second], true, false, false);
                    if (result.Any() && collection1.nxj.segmentArray[pair1.First].nWTo(collection1.nxj.segmentArray[pair1.Second]))
                        PmjL(result, lineWidth);
                    AmjA(result, shapeNodeList);
                }
            }
            var collection2 = new List<Jx7X>();
            foreach(var node in shapeNodeList)
            {
                // A parameter counts as the start when it is within 1e-5 of 0, or when the node's
                // point equals the segment's kWTe and the parameter is below 0.1. The end uses 1,
                // VWT5 and above 0.9 in the same way.
                var round1 = global::Shared.Numerics.NumberExtensions.IsZero(node.OmzO, 1e-5) || (node.ymzP == node.Fmzx.kWTe && node.OmzO < 0.1);
                var round2 = global::Shared.Numerics.NumberExtensions.IsOne(node.OmzO, 1e-5) || (node.ymzP == node.Fmzx.VWT5 && node.OmzO > 0.9);
                var flag3 = round1 || round2;

                // NaN lines mark a side that is not at an end; they are used only in branches
                // where that side's flag is set.
                var line1 = global::Geometry.Vector2D.NaN;
                var line2 = global::Geometry.Vector2D.NaN;

                // At the start, line1 is this segment's xCxM at 0 and line2 is the negated xCxM at
                // 1 of the LWTd segment. At the end, line2 is the negated xCxM at 1 of this
                // segment and line1 is the xCxM at 0 of the nWTF segment.
                if (round1)
                {
                    line1 = node.Fmzx.xCxM(0) ;
                    line2 = -node.Fmzx.LWTd().xCxM(1);
                }
                else if (round2)
                {
                    line2 = -node.Fmzx.xCxM(1);
                    line1 = node.Fmzx.nWTF().xCxM(0);
                }

                var round3 = global::Shared.Numerics.NumberExtensions.IsZero(node.zmzR, 1e-5) || (node.ymzP == node.nmza.kWTe && node.zmzR < 0.1);
                var round4 = global::Shared.Numerics.NumberExtensions.IsOne(node.zmzR, 1e-5) || (node.ymzP == node.nmza.VWT5 && node.zmzR > 0.9);
                var flag4 = round3 || round4;

                var line3 = global::Geometry.Vector2D.NaN;
                var line4 = global::Geometry.Vector2D.NaN;

                if (round3)
                {
                    line3 = node.nmza.xCxM(0);
                    line4 = -node.nmza.LWTd().xCxM(1);
                }
                else if (round4)
                {
                    line4 = -node.nmza.xCxM(1);
                    line3 = node.nmza.nWTF().xCxM(0);
                }

                // When only one segment is at an end, the other segment's xCxM at its parameter is
                // crossed with both end lines using ^. If both products share sign and near-zero
                // status, the node and its partner are queued for removal. Example: 0.3 and 0.7
                // queue the node; 0.3 and -0.2 keep it.
                if (flag3 && !flag4)
                {
                    var t = node.nmza.xCxM(node.zmzR);
                    var product1 = t ^ line1;
                    var product2 = t ^ line2;
                    if ((product1 > 0.0 == product2 > 0.0)
                        && ((global::Shared.Numerics.NumberExtensions.IsZero(product1, 1e-5) == global::Shared.Numerics.NumberExtensions.IsZero(product2, 1e-5))))
                    {
                        collection2.Add(node);
                        collection2.Add(node.zmzB);
                    }
                }

                if (!flag3 && flag4)
                {
                    var t = node.Fmzx.xCxM(node.OmzO);
                    var product1 = t ^ line3;
                    var product2 = t ^ line4;
                    if ((product1 > 0.0 == product2 > 0.0)
                        && ((global::Shared.Numerics.NumberExtensions.IsZero(product1, 1e-5) == global::Shared.Numerics.NumberExtensions.IsZero(product2, 1e-5))))
                    {
                        collection2.Add(node);
                        collection2.Add(node.zmzB);
                    }
                }

                // When both segments are at ends, the four line directions are sorted as
                // DirectionAngle keys. If the first two, or the second and third, map to
                // directions with the same HmjF value, the node and its partner are queued for
                // removal.
                if (flag3 && flag4)
                {
                    var dic = new Dictionary<bxAr.DirectionAngle, ExitDirection>();
                    dic[new bxAr.DirectionAngle(line2)] = ExitDirection.Shape1Lower;
                    dic[new bxAr.DirectionAngle(line1)] = ExitDirection.Shape1Higher;
                    dic[new bxAr.DirectionAngle(line4)] = ExitDirection.Shape2Lower;
                    dic[new bxAr.DirectionAngle(line3)] = ExitDirection.Shape2Higher;
                    var distance = dic.Keys.ToList();
                    distance.Sort();

                    if (HmjF(dic[distance[0]]) == HmjF(dic[distance[1]])
                        || HmjF(dic[distance[1]]) == HmjF(dic[distance[2]]))
                    {
                        collection2.Add(node);
                        collection2.Add(node.zmzB);
                    }
                }
            }

            // Where runs lazily and rechecks Contains each time, so a node queued twice is removed
            // only once.
            foreach(var node in collection2.Where(shapeNodeList.Contains))
                shapeNodeList.Remove(node);

            // shapeNodeList goes to vmjp before listN, and the second call receives the list left
            // by the first.
            vmjp(nodes, shapeNodeList, new List<Jx7X>());
            vmjp(nodes, listN, shapeNodeList);
            
            var list3 = new List<Jx7X>();
            // listN takes precedence: a shapeNodeList node on the same two segments with both
            // parameters within 0.1 of a listN node is removed with its partner. Example: OmzO
            // 0.50 against 0.58 matches; 0.50 against 0.62 does not.
            foreach(var node1 in listN)
                foreach(var node2 in shapeNodeList)
                    if (node1.Fmzx == node2.Fmzx
                        && node1.nmza == node2.nmza
                        && Math.Abs(node1.OmzO - node2.OmzO) < 0.1
                        && Math.Abs(node1.zmzR - node2.zmzR) < 0.1
                        )
                    {
                        list3.Add(node2);
                        list3.Add(node2.zmzB);
                    }

            foreach(var node in list3.Where(shapeNodeList.Contains))
                shapeNodeList.Remove(node);

            shapeNodeList.AddRange(listN);

            var list4 = new List<Jx7X>();
            // For duplicates within 1e-5 that share a point, the later index j and its partner are
            // dropped and the earlier node is kept. Nodes marked SmzW are exempt.
            for (var i = 0; i < shapeNodeList.Count; i++)
            {
                for (var j = i + 1; j < shapeNodeList.Count; j++)
                {
                    if (shapeNodeList[i].Fmzx == shapeNodeList[j].Fmzx
                        && global::Shared.Numerics.NumberExtensions.IsNear(shapeNodeList[i].OmzO, shapeNodeList[j].OmzO, 1e-5)
                        && shapeNodeList[i].nmza == shapeNodeList[j].nmza
                        && global::Shared.Numerics.NumberExtensions.IsNear(shapeNodeList[i].zmzR, shapeNodeList[j].zmzR, 1e-5)
                        && shapeNodeList[i].ymzP == shapeNodeList[j].ymzP
                        && !shapeNodeList[i].SmzW
                        && !shapeNodeList[j].SmzW)
                    {
                        list4.Add(shapeNodeList[j]);
                        list4.Add(shapeNodeList[j].zmzB);
                    }
                }
            }
            foreach(var node in list4.Where(shapeNodeList.Contains))
                shapeNodeList.Remove(node);

            // Sorting by nxr places the nodes compared with XEquals next to each other.
            var sortedNodeList = nodes.OrderBy<Jx7X, double>(Jx7X.brj<TSegment>.nxl.nxr).ToList();
            var nodeGroup = new List<List<Jx7X>>();


            Jx7X backupNode1 = null;
            Jx7X backupNode2 = null;
            List<Jx7X> list6 = null;
            foreach (var node in sortedNodeList)
            {
                // A run starts when a node XEquals the previous node's point. Later nodes join
                // while they XEquals backupNode2, the run's second member, and the first node that
                // does not pushes the run into nodeGroup.
                if (backupNode2 != null && backupNode2.ymzP.XEquals(node.ymzP))
                {
                    list6.Add(node);
                }
                else if (backupNode1 != null && backupNode1.ymzP.XEquals(node.ymzP))
                {
                    var list = new List<Jx7X>();
                    list.Add(backupNode1);
                    list.Add(node);
                    list6 = list;
                    backupNode2 = node;
                }
                else if (backupNode2 != null)
                {
                    nodeGroup.Add(list6);
                    list6 = null;
                    backupNode2 = null;
                }
                backupNode1 = node;
            }
            var list7 = new List<ValueTypes.ValuePair<Jx7X, Jx7X>>();
            foreach (var list in nodeGroup)
            {
                // Repeatedly moves the first i<j pair with YEquals points out of the group into
                // list7. PTqx on the shrunken list decides whether another pass runs.
                var flag = true;
                while (flag)
                {
                    flag = false;
                    var index1 = -1;
                    var index2 = -1;
                    for (var i = 0; i < list.Count; i++)
                    {
                        for (var j = i + 1; j < list.Count; j++)
                        {
                            if (list[i].ymzP.YEquals(list[j].ymzP))
                            {
                                index1 = i;
                                index2 = j;
                                flag = true;
                                break;
                            }
                            if (flag)
                                break;
                        }
                    }
                    if (flag)
                    {
                        list7.Add(new ValueTypes.ValuePair<Jx7X, Jx7X>(list[index1], list[index2]));
                        // index2 is removed first because it is the larger index, so index1 still
                        // points at the same element. Example: [a,b,c] with the pair (0,2) becomes
                        // [a,b] and then [b].
                        list.RemoveAt(index2);
                        list.RemoveAt(index1);
                        flag = Wgh.zgc.PTqx<Jx7X>(list);
                    }
                }
            }

            foreach (var pair2 in list7)
            {

                // The new node sits at the pair's shared point, with First's Fmzx as Fmzx and
                // Second's Fmzx as nmza, both parameters 0 and all three flags set, before rmjd
                // runs.
                var node = new Jx7X();
                node.ymzP = pair2.First.ymzP;
                node.Fmzx = pair2.First.Fmzx;
                node.nmza = pair2.Second.Fmzx;
                node.OmzO = 0.0;
                node.zmzR = 0.0;
                node.Tmzm = true;
                node.Tmzk = true;
                node.Rmz3 = true;
                node.Umzi = pair2.First.Umzi;
                node.Jmzg = pair2.Second.Umzi;
                node.rmjd();

                // Follows ymz1 from Shape1Higher until the chain returns there. flag1 turns false
                // if two consecutive directions in the chain share an HmjF value; at the first
                // step, the Null start is compared against Shape1Higher.
                var direction1 = ExitDirection.Null;
                var direction2 = ExitDirection.Null;
                var flag1 = true;
                while (direction2 != ExitDirection.Shape1Higher)
                {
                    if (direction2 == ExitDirection.Null)
                        direction2 = ExitDirection.Shape1Higher;

                    if (HmjF(direction1) == HmjF(direction2))
                    {
                        flag1 = false;
                        break;
                    }

                    direction1 = direction2;
                    direction2 = node.ymz1[direction2];
                }
                // Only a chain without such a repeat produces a merged pair. node1 mirrors node
                // with the segments and Umzi values swapped and is marked SmzW. Both are linked
                // through zmzB and added to the result, and the two source nodes are removed from
                // nodes.
                if (flag1)
                {
                    var node1 = new Jx7X();
                    node1.ymzP = pair2.First.ymzP;
                    node1.Fmzx = pair2.Second.Fmzx;
                    node1.nmza = pair2.First.Fmzx;
                    node1.OmzO = 0.0;
                    node1.zmzR = 0.0;
                    node1.Tmzm = true;
                    node1.Tmzk = true;
                    node1.Rmz3 = true;
                    node1.Umzi = pair2.Second.Umzi;
                    node1.Jmzg = pair2.First.Umzi;
                    node1.zmzB = node;
                    node1.SmzW = true;
                    node1.rmjd();
                    node.zmzB = node1;
                    shapeNodeList.Add(node);
                    shapeNodeList.Add(node1);
                    nodes.Remove(pair2.First);
                    nodes.Remove(pair2.Second);
                }
            }
            return shapeNodeList;
        }
    }
}
