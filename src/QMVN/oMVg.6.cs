/*
 * Walks ranges of BA0W items, pairing each item's row lists with those of a moving anchor item;
 * builds closed rings of aAet connectors from PathAdjuster lists; passes near-equal segment starts
 * through RoundToPixel; and maps connectors back to PathAdjuster entries. The connector path runs
 * through vMIO: LMIA turns each PathAdjuster list into a ring of connectors, UMIg drops entries
 * and renumbers the survivors through VMIc, then EMII relinks each surviving list into a ring with
 * UMI1. UMIq goes the other way, and qMIM edits such PathAdjuster lists in place. VqNm is a value
 * key with tolerant equality, and dqNZ holds lists of path segments and connectors behind paired
 * get and set methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QMVN
{
    public partial class oMVg
    {
        /// <summary>
        /// Walks items from endIndex down to startIndex, comparing each item's MarginRowsAt(id)
        /// list with that of an anchor item that starts at startIndex. items must hold an object[]
        /// whose entries in the range are BA0W, or the casts throw.
        /// </summary>
        internal static void YMIx(object items, int endIndex, int startIndex, int id)
        {
            int anchor = startIndex;
            List<CARt.FARw> anchorNodes = eVaz.mVap.lVD1<CARt.FARw>(((nA0X.BA0W)((object[])items)[anchor]).MarginRowsAt(id));

            for (int index = endIndex; index >= startIndex; index--)
            {
                List<CARt.FARw> nodes = eVaz.mVap.lVD1<CARt.FARw>(((nA0X.BA0W)((object[])items)[index]).MarginRowsAt(id));

                // When nMV4 accepts the pair, QMV8 is applied to the anchor and current items
                // before oMVz is called with true. The first pass pairs items[startIndex] as
                // anchor with items[endIndex].
                if (nMV4(anchorNodes, nodes, id))
                {
                    QMV8(((object[])items)[anchor], ((object[])items)[index]);
                    oMVz(anchorNodes, nodes, id, true);
                }

                // The anchor moves to the current index whenever yV7Q holds for its rows. If it
                // holds for neither list, the anchor steps forward instead.
                if (eVaz.mVap.yV7Q<CARt.FARw>(nodes))
                {
                    anchor = index;
                }
                else if (!eVaz.mVap.yV7Q<CARt.FARw>(anchorNodes))
                {
                    // Steps forward with wrap-around: with startIndex 2 and endIndex 5, an anchor
                    // at 3 goes to 4, while one at 5 goes back to 2.
                    anchor = anchor == endIndex ? startIndex : anchor + 1;
                }

                // Rows are re-read on every pass because the anchor may have moved above.
                anchorNodes = eVaz.mVap.lVD1<CARt.FARw>(((nA0X.BA0W)((object[])items)[anchor]).MarginRowsAt(id));
            }
        }

        /// <summary>
        /// Mirror of YMIx: a forward walk over SegmentRowsAt lists, with the anchor starting at endIndex and
        /// stepping backward when empty.
        /// </summary>
        internal static void fMIr(object items, int endIndex, int startIndex, int id)
        {
            int anchor = endIndex;
            List<CARt.FARw> anchorNodes = eVaz.mVap.lVD1<CARt.FARw>(((nA0X.BA0W)((object[])items)[anchor]).SegmentRowsAt(id));

            for (int index = startIndex; index <= endIndex; index++)
            {
                List<CARt.FARw> nodes = eVaz.mVap.lVD1<CARt.FARw>(((nA0X.BA0W)((object[])items)[index]).SegmentRowsAt(id));

                if (nMV4(anchorNodes, nodes, id))
                {
                    // Unlike YMIx, no QMV8 call precedes this, and oMVz gets false.
                    oMVz(anchorNodes, nodes, id, false);
                }

                if (eVaz.mVap.yV7Q<CARt.FARw>(nodes))
                {
                    anchor = index;
                }
                else if (!eVaz.mVap.yV7Q<CARt.FARw>(anchorNodes))
                {
                    // Steps backward with wrap-around: with startIndex 2 and endIndex 5, an anchor
                    // at 4 goes to 3, while one at 2 jumps to 5.
                    anchor = anchor == startIndex ? endIndex : anchor - 1;
                }

                anchorNodes = eVaz.mVap.lVD1<CARt.FARw>(((nA0X.BA0W)((object[])items)[anchor]).SegmentRowsAt(id));
            }
        }

        /// <summary>
        /// Prunes each inner list in place, keeps only the lists for which yV7Q still holds,
        /// replaces the caller's reference with those survivors and returns the count of ids VMIc
        /// assigned. The inner list objects are shared with the input, so their removals are also
        /// visible through the old outer list.
        /// </summary>
        public static int UMIg<T>(ref List<List<T>> components) where T : iA8Z.nA8X
        {
            List<List<T>> _components = new List<List<T>>();

            foreach (var rect in components)
            {
                // A node is marked when some other node in the same list satisfies miI2, applied
                // to the tJBo difference divided by 105 and then by 310, with the pJBf difference
                // as argument. For a tJBo difference of 32550 the scaled value is 1.0. The marked
                // list is built before the removal loop runs.
                List<T> removeItems = eVaz.mVap.lVD1<T>(eVaz.mVap.CVkx<T>(rect, node => rect.Any(other => other != node && ((other.tJBo - node.tJBo)/105.0/310).miI2(other.pJBf - node.pJBf))));
                foreach (var item in removeItems)
                {
                    rect.Remove(item);
                }

                // A list left with a single entry is dropped unless cAZP accepts that entry's SAJr
                // and mAJg with 1.0 as the third argument.
                if (rect.Count == 1 && !eAZd.PAZt.cAZP(rect[0].SAJr, rect[0].mAJg, 1.0))
                {
                    rect.Remove(rect[0]);
                }

                if (eVaz.mVap.yV7Q<T>(rect))
                {
                    _components.Add(rect);
                }
            }

            // Assigning through ref replaces the caller's outer list, and the lists skipped above
            // are not in it.
            components = _components;

            return VMIc<T>(components);
        }

        /// <summary>
        /// Gives every node in the non-empty lists a sequential YAJV id starting at 0, in list
        /// order and then node order, and returns the next unused id. For lists of sizes 3, 0 and 2
        /// the ids are 0 to 4 and the result is 5.
        /// </summary>
        public static int VMIc<T>(List<List<T>> components) where T : iA8Z.nA8X
        {
            int node_id = 0;

            foreach (var component in eVaz.mVap.CVkx<List<T>>(components, list => list.Count > 0))
            {
                foreach (var node in component)
                {
                    node.YAJV = node_id;
                    node_id++;
                }
            }
            return node_id;
        }

        /// <summary>
        /// Closes each non-empty list into a ring. Empty lists are skipped, so UMI1 never receives
        /// one from here.
        /// </summary>
        public static void EMII<T>(IEnumerable<List<T>> components) where T : iA8Z.nA8X
        {
            foreach (var component in eVaz.mVap.CVkx<List<T>>(components, list => list.Count > 0))
            {
                UMI1(component);
            }
        }

        /// <summary>
        /// Links each node to the next, starting from the last node, so the chain closes. For a, b,
        /// c the calls are c.Link(a), a.Link(b), b.Link(c), and a single node is linked to itself.
        /// nodes is enumerated twice, once for Last and once in the loop.
        /// </summary>
        public static void UMI1<T>(IEnumerable<T> nodes) where T : iA8Z.nA8X
        {
            T prev_node = eVaz.mVap.Last(nodes);

            foreach (var node in nodes)
            {
                prev_node.Link(node);
                prev_node = node;
            }
        }

        /// <summary>
        /// The order matters: UMIg can remove connectors that LMIA already linked, so EMII runs
        /// afterwards to relink the survivors of each list into a ring.
        /// </summary>
        public static List<List<CAed.aAet>> vMIO(IEnumerable<List<zAia.PathAdjuster>> segmentLists)
        {
            List<List<CAed.aAet>> _components = eVaz.mVap.lVD1(eVaz.mVap.Select<List<zAia.PathAdjuster>, List<CAed.aAet>>(segmentLists, LMIA));

            // _components is replaced here by the filtered list.
            UMIg(ref _components);
            EMII(_components);
            return _components;
        }

        /// <summary>
        /// Creates one connector per segment, running from its predecessor to it with -1 as the
        /// third argument, and treats the list as closed. For s0, s1, s2 the connectors are
        /// (s2,s0), (s0,s1) and (s1,s2). It then links them into a ring in the same way as UMI1.
        /// </summary>
        public static List<CAed.aAet> LMIA(List<zAia.PathAdjuster> segments)
        {
            zAia.PathAdjuster prev_node = eVaz.mVap.Last(segments);

            List<CAed.aAet> _component = new List<CAed.aAet>();

            var enumerator = segments.GetEnumerator();

            CAed.aAet lyte;
            while (enumerator.MoveNext())
            {
                var colorItem = enumerator.Current;

                lyte = new CAed.aAet(prev_node, colorItem, -1);
                _component.Add(lyte);
                prev_node = colorItem;
            }

            // Starting from the last connector makes the first Link call join the end of the ring
            // to its start.
            lyte = eVaz.mVap.Last(_component);

            var enumerator2 = _component.GetEnumerator();

            while (enumerator2.MoveNext())
            {
                var colorItem = enumerator2.Current;

                lyte.Link(colorItem);
                lyte = colorItem;
            }

            return _component;
        }

        /// <summary>
        /// Treats segments as a closed loop and visits each adjacent pair (segIndex, i), starting
        /// with (last, 0). Where two starts are within 0.1 on an axis, both coordinates on that
        /// axis are replaced with the RoundToPixel value of segments[i]. Empty input does nothing.
        /// </summary>
        public static void qMIM(List<zAia.PathAdjuster> segments, Quaratia.Platform.BoxModel boxModel, global::Quaratia.Geometry.Vector2D origin, double lineWidth)
        {
            bool stroke = boxModel == Quaratia.Platform.BoxModel.BorderBox;
            double edgeOffset = global::Utilities.Numerics.NumericExtensions.IsOdd(lineWidth) ? 0.5 : 0.0;

            int segIndex = segments.Count - 1;

            bool applyOffset;

            // The offset chosen for odd line widths applies to a BorderBox only when AV7e holds
            // for HigherSegmentExists. Otherwise it is 0.
            applyOffset = !stroke || eVaz.mVap.AV7e<zAia.PathAdjuster>(segments, segment => segment.HigherSegmentExists);

            double offset = applyOffset ? edgeOffset : 0.0;

            for (int i = 0; i < segments.Count; i++)
            {
                zAia.PathAdjuster prev_seg;

                prev_seg = segments[segIndex];

                // A pair is considered only when the earlier segment has HigherSegmentExists and a
                // NaN ConnectorStart, and the later one has a NaN End. Lists built by UMIq get
                // these NaN values where a connector's vAJI is set.
                if (prev_seg.HigherSegmentExists)
                {
                    prev_seg = segments[segIndex];

                    if (prev_seg.ConnectorStart.IsNaN)
                    {
                        prev_seg = segments[i];

                        if (prev_seg.End.IsNaN)
                        {
                            prev_seg = segments[i];
                            double prevX = prev_seg.Start.X;
                            prev_seg = segments[segIndex];
                            double thisX = prev_seg.Start.X;

                            prev_seg = segments[i];
                            double prevY = prev_seg.Start.Y;
                            prev_seg = segments[segIndex];
                            double thisY = prev_seg.Start.Y;

                            bool posChanged = false;

                            // Example: with segments[i] at x 10.02 and the earlier segment at
                            // 10.07, the gap is 0.05, so both take the RoundToPixel value for
                            // 10.02. Y values of 5 and 8 are left alone.
                            if (global::Utilities.Numerics.NumericExtensions.IsNear(thisX, prevX, 0.1))
                            {
                                double v = AAfl.ShapePath.RoundToPixel(prevX, origin.X, offset, stroke);
                                prevX = thisX = v;
                                posChanged = true;
                            }

                            if (global::Utilities.Numerics.NumericExtensions.IsNear(thisY, prevY, 0.1))
                            {
                                double v = AAfl.ShapePath.RoundToPixel(prevY, origin.Y, offset, stroke);
                                prevY = thisY = v;
                                posChanged = true;
                            }

                            if (posChanged)
                            {
                                // Both entries are rebuilt rather than edited. Since segments[i]
                                // becomes the earlier segment of the next pair, a run of aligned
                                // starts snaps in sequence, and the last entry may be rewritten
                                // again in the final pass after being changed in the first.
                                segments[i] = new zAia.PathAdjuster(new global::Quaratia.Geometry.Vector2D(prevX, prevY), segments[i].End, segments[i].ConnectorStart, segments[i].HigherSegmentExists);
                                segments[segIndex] = new zAia.PathAdjuster(new global::Quaratia.Geometry.Vector2D(thisX, thisY), segments[segIndex].End, segments[segIndex].ConnectorStart, true);
                            }
                        }
                    }
                }

                segIndex = i;
            }
        }

        /// <summary>
        /// Maps each connector to a PathAdjuster built from its mAJg, the previous connector's
        /// yA0G, its own WA0E and its UA0e, in that order. The previous connector of the first one
        /// is the last one, and a position is replaced by NaN when its connector has vAJI set.
        /// </summary>
        public static List<zAia.PathAdjuster> UMIq<T>(List<T> connectors) where T : CAed.aAet
        {
            T prev_node = eVaz.mVap.Last(connectors);

            List<zAia.PathAdjuster> _components = connectors.Select(conn =>
            {
                var leftPosition = !prev_node.vAJI ? prev_node.yA0G : global::Quaratia.Geometry.Vector2D.NaN;

                var rightPosition = !conn.vAJI ? conn.WA0E : global::Quaratia.Geometry.Vector2D.NaN;

                var entry = new zAia.PathAdjuster(conn.mAJg, leftPosition, rightPosition, conn.UA0e);

                // The lambda updates the captured prev_node, so it relies on ToList running the
                // Select once and in order.
                prev_node = conn;
                return entry;
            }).ToList();

            return _components;
        }

        /// <summary>
        /// Concatenates the segmentRows of items startIndex to endIndex inclusive, each cast to
        /// PathSegment. A startIndex above endIndex yields an empty list.
        /// </summary>
        internal static List<global::PathGeometry.PathSegment> iMIF(object items, int startIndex, int endIndex)
        {
            var components = new List<global::PathGeometry.PathSegment>();
            for (int i = startIndex; i <= endIndex; i++)
            {
                components.AddRange(eVaz.mVap.Select<CARt.FARw, global::PathGeometry.PathSegment>(((nA0X.BA0W)((object[])items)[i]).segmentRows, node => (global::PathGeometry.PathSegment)node));
            }
            return components;
        }

        public oMVg()
        {
            // MTTr is called before anything else. AMIW then gets a kVS9, with true as its flag,
            // wrapping a QAge of two zO8b entries: one made with a null GOad and false, and UOzq.
            dLvA.DLvO.MTTr();
            AMIW = new SVST.kVS9<gAg0.QAge>(new gAg0.QAge(new UO8i.zO8b[] { new UO8i.zO8b((cOam.GOad)null!, lLQ0.ELQe.ULf1(514638), false), UO8i.zO8b.UOzq }), true);
        }

        /// <summary>
        /// The eight wrappers here all forward to iMVK with true as the third argument. pMIs, zMIT
        /// and hMIi pass false as the second and the rest pass true, while aMIH and lMIb take
        /// connector lists instead of segments.
        /// </summary>
        private AAfl.ShapePath pMIs(List<global::PathGeometry.PathSegment> nodes)
        {
            return iMVK(nodes, false, true);
        }

        private AAfl.ShapePath oMI9(List<global::PathGeometry.PathSegment> nodes)
        {
            return iMVK(nodes, true, true);
        }

        private AAfl.ShapePath aMIH(List<CAed.aAet> connectors)
        {
            return iMVK(connectors, true, true);
        }

        private AAfl.ShapePath zMIT(List<global::PathGeometry.PathSegment> nodes)
        {
            return iMVK(nodes, false, true);
        }

        private AAfl.ShapePath GMIj(List<global::PathGeometry.PathSegment> nodes)
        {
            return iMVK(nodes, true, true);
        }

        private AAfl.ShapePath lMIb(List<CAed.aAet> connectors)
        {
            return iMVK(connectors, true, true);
        }

        private AAfl.ShapePath hMIi(List<global::PathGeometry.PathSegment> nodes)
        {
            return iMVK(nodes, false, true);
        }

        private AAfl.ShapePath WMIB(List<global::PathGeometry.PathSegment> nodes)
        {
            return iMVK(nodes, true, true);
        }

        /// <summary>
        /// Reports whether the static cHc5 is unset. UHc8 returns it as is, possibly null.
        /// </summary>
        internal static bool YHc4()
        {
            return cHc5 == null;
        }

        internal static oMVg UHc8()
        {
            return cHc5;
        }

        /// <summary>
        /// Holds eight settings and a list of connector lists as a value key. Equality compares the
        /// three doubles within 1e-05, the other settings exactly, and the connectors pairwise with
        /// TA0H.
        /// </summary>
        private class VqNm
        {
            private readonly double bqNo;
            private readonly bool zqNQ;
            private readonly List<List<CAed.aAet>> nqNf;
            private readonly double JqNv;
            private readonly double hqNn;
            private readonly LinkStyles.ArrowPair pqNe;
            private readonly Quaratia.Platform.LineStyle VqN0;
            private readonly bool gqNW;
            private readonly bool dqNX;

            internal static oMVg.VqNm QHvp;

            public VqNm(double first, bool flag, List<List<CAed.aAet>> connectors, double second, double third, LinkStyles.ArrowPair kind, Quaratia.Platform.LineStyle lineStyle, bool option1, bool option2)
            {
                dLvA.DLvO.MTTr();
                bqNo = first;
                zqNQ = flag;
                nqNf = connectors;
                JqNv = second;
                hqNn = third;
                pqNe = kind;
                VqN0 = lineStyle;
                gqNW = option1;
                dqNX = option2;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public static bool op_Equality(object left, object right)
            {
                // With object operands, left == null compares references here, so it cannot
                // recurse. A non-VqNm left argument makes the cast throw, and a null right one
                // yields false through pqNh.
                if (left == null) return right == null;
                return ((VqNm)left).pqNh((VqNm)right);
            }

            [System.Runtime.CompilerServices.SpecialName]
            public static bool op_Inequality(object left, object right)
            {
                return !op_Equality(left, right);
            }

            public override bool Equals(object obj)
            {
                return pqNh(obj as VqNm);
            }

            /// <summary>
            /// Checks the scalar fields before the nested connector lists and returns false at the
            /// first difference. List order matters, so the same connectors in another order are
            /// unequal.
            /// </summary>
            private bool pqNh(VqNm other)
            {
                if (other == null)
                {
                    return false;
                }
                if (!global::Utilities.Numerics.NumericExtensions.IsNear(bqNo, other.bqNo, 1e-05))
                {
                    return false;
                }
                if (zqNQ != other.zqNQ)
                {
                    return false;
                }
                if (!global::Utilities.Numerics.NumericExtensions.IsNear(JqNv, other.JqNv, 1e-05))
                {
                    return false;
                }
                if (!global::Utilities.Numerics.NumericExtensions.IsNear(hqNn, other.hqNn, 1e-05))
                {
                    return false;
                }
                if (pqNe != other.pqNe)
                {
                    return false;
                }
                if (VqN0 != other.VqN0)
                {
                    return false;
                }
                if (gqNW != other.gqNW)
                {
                    return false;
                }
                if (dqNX != other.dqNX)
                {
                    return false;
                }

                List<List<CAed.aAet>> otherConnectors = other.nqNf;

                if (nqNf.Count != otherConnectors.Count)
                {
                    return false;
                }

                for (int i = 0; i < nqNf.Count; i++)
                {
                    List<CAed.aAet> left = nqNf[i];
                    List<CAed.aAet> right = otherConnectors[i];
                    if (left.Count != right.Count)
                    {
                        return false;
                    }

                    for (int j = 0; j < left.Count; j++)
                    {
                        if (!left[j].TA0H(right[j]))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }

            public override int GetHashCode()
            {
                // Combines each setting by multiplying the running value by 397 and XOR-ing in the
                // next hash. The connectors are only sampled: the list count, the first list's
                // count and, when that list has at least two entries, four positions of its second
                // connector.
                int hash = 0;
                hash = (hash * 397) ^ bqNo.GetHashCode();
                hash = (hash * 397) ^ zqNQ.GetHashCode();
                hash = (hash * 397) ^ JqNv.GetHashCode();
                hash = (hash * 397) ^ hqNn.GetHashCode();
                hash = (hash * 397) ^ pqNe.GetHashCode();
                hash = (hash * 397) ^ VqN0.GetHashCode();
                hash = (hash * 397) ^ gqNW.GetHashCode();
                hash = (hash * 397) ^ dqNX.GetHashCode();

                int count = nqNf.Count;
                hash = (hash * 397) ^ count.GetHashCode();
                if (count > 0)
                {
                    List<CAed.aAet> firstList = nqNf[0];
                    int firstCount = firstList.Count;
                    hash = (hash * 397) ^ firstCount.GetHashCode();
                    if (firstCount > 1)
                    {
                        CAed.aAet connector = firstList[1];
                        hash = (hash * 397) ^ connector.WA0E.GetHashCode();
                        hash = (hash * 397) ^ connector.mAJg.GetHashCode();
                        hash = (hash * 397) ^ connector.yA0G.GetHashCode();
                        hash = (hash * 397) ^ connector.SAJr.GetHashCode();
                    }
                }

                return hash;
            }

            /// <summary>
            /// Reports whether the static QHvp is unset. MHnx returns it.
            /// </summary>
            internal static bool eHvz()
            {
                return QHvp == null;
            }

            internal static oMVg.VqNm MHnx()
            {
                return QHvp;
            }
        }

        private partial class dqNZ
        {
            /// <summary>
            /// Four lists of segment lists, three lists of connector lists and a Rect. The methods
            /// below expose them as get and set pairs.
            /// </summary>
            private List<List<global::PathGeometry.PathSegment>> yqcV;
            private List<List<global::PathGeometry.PathSegment>> WqcI;
            private List<List<global::PathGeometry.PathSegment>> zqcy;
            private List<List<global::PathGeometry.PathSegment>> tqc1;
            private List<List<CAed.aAet>> MqcU;
            private List<List<CAed.aAet>> WqcO;
            private List<List<CAed.aAet>> GqcA;
            private global::Geometry.Rect PqcM;

            internal static oMVg.dqNZ rHnr;

            [System.Runtime.CompilerServices.SpecialName]
            public List<List<global::PathGeometry.PathSegment>> MqNS()
            {
                return yqcV;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public void UqNu(List<List<global::PathGeometry.PathSegment>> value)
            {
                yqcV = value;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public List<List<global::PathGeometry.PathSegment>> mqNl()
            {
                return WqcI;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public void YqNa(List<List<global::PathGeometry.PathSegment>> value)
            {
                WqcI = value;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public List<List<global::PathGeometry.PathSegment>> CqN7()
            {
                return zqcy;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public void iqND(List<List<global::PathGeometry.PathSegment>> value)
            {
                zqcy = value;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public List<List<global::PathGeometry.PathSegment>> rqNR()
            {
                return tqc1;
            }
        }
    }
}
