/*
 * Traces output loops through a graph of intersection nodes built from two shapes' segment loops,
 * and also holds the helpers and comparers that this tracing and region splitting use. umzM
 * chooses which loops of each shape meet the other and which segment overlaps lie between them,
 * and Rmzt walks the nodes built from that data. At each node Rmzt asks tmzy for an exit and uses
 * wmzT to track orientation. pmzh splits one set of regions by another through axjS wrappers, and
 * Smz0 runs YmLj both ways over two loop lists. Lambda delegates are created once and cached in
 * static fields shared by every call.
 */
using System.Collections.Generic;
using Quaratia.Platform.Drawing;

namespace rx7U
{
    public partial class Jx7X
    {
        /// <summary>
        /// Builds the nodes, then repeatedly walks from the first node that HasCandidateExit
        /// accepts, collecting the segment stored on each exit taken, until the walk returns to its
        /// start node. Each collected list becomes one output loop, reversed when its first HmjF
        /// exit was Shape1Lower; CmLX then post-processes the nodes and the whole result list.
        /// </summary>
        private static List<List<T>> Rmzt<T>(List<List<T>> firstLoops, List<List<T>> secondLoops, YxaO.Manifold<T> firstShape, YxaO.Manifold<T> secondShape, List<ValueTypes.ValuePair<int, int>> overlaps) where T : lxqe.mxqK
        {
            List<Jx7X> nodes = BuildIntersectionNodes<T>(firstLoops, secondLoops, firstShape, secondShape, overlaps);
            var list = new List<List<T>>();
            // Each pass traces at most one loop, and the outer loop ends only when a pass collects
            // nothing, so termination depends on the nodes yielding fewer start candidates over
            // time.
            while (true)
            {
                // reverse and decided are per loop: only the first exit that satisfies HmjF sets
                // the loop's direction.
                bool reverse = false;
                bool decided = false;
                var loop = new List<T>();
                // The filter delegate is built on first use and stored in a static cache, so later
                // passes and calls reuse the same instance.
                YgM.igb<Jx7X, bool> startFilter = CandidateExitLambda<T>.HasCandidateExitCache;
                if (startFilter == null)
                {
                    startFilter = new YgM.igb<Jx7X, bool>(CandidateExitLambda<T>.Instance.HasCandidateExit);
                    CandidateExitLambda<T>.HasCandidateExitCache = startFilter;
                }
                // Start candidates are filtered again on every pass, so a node accepted earlier
                // can drop out once the walk has used its exits.
                List<Jx7X> starts = Wgh.zgc.ITqD<Jx7X>(Wgh.zgc.bTuF<Jx7X>(nodes, startFilter));
                int count = Wgh.zgc.Count<Jx7X>((ICollection<Jx7X>)starts);
                // Orientation starts true for each loop and is then carried from one node to the
                // next through wmzT.
                bool orientation = true;
                if (count > 0)
                {
                    Jx7X node = Wgh.zgc.First<Jx7X>((IEnumerable<Jx7X>)starts);
                    Jx7X start = node;
                    // Null on the first call tells tmzy there is no incoming direction yet.
                    ExitDirection lastExit = ExitDirection.Null;
                    while (true)
                    {
                        var exitDirection = tmzy(node, lastExit, orientation);
                        if (!decided && HmjF(exitDirection))
                        {
                            decided = true;
                            reverse = (exitDirection == ExitDirection.Shape1Lower);
                        }
                        // When no exit is found, a walk that has already collected segments ends
                        // there; otherwise the walk restarts from the next start candidate. It
                        // gives up when the current node is the last start or is not in starts.
                        if (exitDirection == ExitDirection.Null)
                        {
                            if (Wgh.zgc.PTqx<T>(loop))
                            {
                                break;
                            }
                            int index = starts.IndexOf(node);
                            if (index < 0 || index >= count - 1)
                            {
                                break;
                            }
                            Jx7X next = Wgh.zgc.uT4I<Jx7X>(starts, index + 1);
                            start = next;
                            node = next;
                        }
                        else
                        {
                            // Orientation is recomputed only for an unset or Outwards relation;
                            // for every other relation the previous value carries over.
                            if (node.ymzu[exitDirection] == default(RelativeOrientation) ||
                                node.ymzu[exitDirection] == RelativeOrientation.Outwards)
                            {
                                orientation = wmzT(node, exitDirection);
                            }
                            if (node.imz4[exitDirection] != null)
                            {
                                // An exit segment that is not of type T is added as default(T),
                                // which keeps the loop's positions aligned with the exits taken.
                                loop.Add(node.imz4[exitDirection] is T segment ? segment : default(T));
                            }
                            node = node.HmLM(exitDirection, false);
                            lastExit = exitDirection;
                            // Reaching the node where the walk began by reference closes the loop.
                            if (ReferenceEquals(node, start))
                            {
                                break;
                            }
                        }
                    }
                }
                if (!Wgh.zgc.PTqx<T>(loop))
                {
                    break;
                }
                list.Add(reverse ? Oxq5.Axqg.TWTr<T>(loop) : loop);
            }
            // CmLX runs once, after all passes are done, so it sees every traced loop together.
            CmLX<T>(nodes, list, true);
            return list;
        }

        /// <summary>
        /// Wraps both inputs as axjS regions. Regions of the first input that
        /// IsMissingFromDecompose2 flags are set aside unchanged. The rest are cut by every flagged
        /// second-input region: kmLr against its pB0h list, and fmLS against each list in its uB0M.
        /// Set-aside and cut pieces are then converted together by XmLF.
        /// </summary>
        private static IEnumerable<List<LxAn.xxAf>> pmzh(List<List<LxAn.xxAf>> first, List<List<LxAn.xxAf>> second)
        {
            var copies = new ZoneComparison();
            var list = BmLC(first);
            var list2 = BmLC(second);
            copies.decompose2Copy = list2;
            // The set-aside list is materialised before removal, so list is not changed while the
            // filter runs over it.
            var list3 = Wgh.zgc.ITqD<axjS>(Wgh.zgc.bTuF<axjS>(list, new YgM.igb<axjS, bool>(copies.IsMissingFromDecompose2)));
            foreach (var item4 in list3)
            {
                list.Remove(item4);
            }
            // This copy is assigned only after the removals, so the second filter checks list2
            // against the reduced first list.
            copies.decompose1Copy = list;
            foreach (var item5 in Wgh.zgc.ITqD<axjS>(Wgh.zgc.bTuF<axjS>(list2, new YgM.igb<axjS, bool>(copies.IsMissingFromDecompose1))))
            {
                list2.Remove(item5);
            }

            // Each region replaces list with the pieces cut from all current pieces, so later
            // regions cut earlier results. An empty list2 leaves list unchanged.
            foreach (var item in list2)
            {
                item.nB0t();
                var list4 = new List<axjS>();
                foreach (var item6 in list)
                {
                    list4.AddRange(kmLr(item6, item.pB0h));
                    foreach (var hole in item.uB0M)
                    {
                        list4.AddRange(fmLS(item6, hole));
                    }
                }

                list = list4;
            }

            list3.AddRange(list);
            return XmLF(list3);
        }

        /// <summary>
        /// Maps every segment to its loop number, and takes the index pairs of candidate segment
        /// overlaps from omjj. A loop pair is recorded once either intersection test (dWTl, or FCxU
        /// with tolerance 0.001) passes for any of its segment pairs. overlaps keeps only segment
        /// pairs whose loops were recorded. thisLoops and otherLoops are built from the recorded
        /// pairs' first and second loop numbers, after KTqA, through GetThisLoop and GetOtherLoop.
        /// </summary>
        private static void umzM<T>(YxaO.Manifold<T> thisShape, YxaO.Manifold<T> otherShape, out List<List<T>> thisLoops, out List<List<T>> otherLoops, out List<ValueTypes.ValuePair<int, int>> overlaps) where T : lxqe.mxqK
        {
            var shapes = new LoopLookup<T>();
            shapes.thisWindingShape = thisShape;
            shapes.otherWindingShape = otherShape;
            // Every segment index maps to the number of the loop (SubnetsWithGaps entry) that holds it. A
            // value of -1 means the segment belongs to no loop.
            shapes.thisIndex = new int[shapes.thisWindingShape.Segments.Length];
            shapes.otherIndex = new int[shapes.otherWindingShape.Segments.Length];
            for (int i = 0; i < shapes.thisIndex.Length; i++)
            {
                // Filling with -1 is needed because segments listed in no SubnetsWithGaps entry
                // keep that value after the numbering loop.
                shapes.thisIndex[i] = -1;
            }
            for (int j = 0; j < shapes.otherIndex.Length; j++)
            {
                shapes.otherIndex[j] = -1;
            }
            int num = 0;
            foreach (var item in shapes.thisWindingShape.SubnetsWithGaps)
            {
                foreach (var item2 in item)
                {
                    // wWTS is used as the segment's index in Segments, so it must lie inside that
                    // array's bounds.
                    shapes.thisIndex[item2.wWTS] = num;
                }

                num++;
            }
            num = 0;
            foreach (var item3 in shapes.otherWindingShape.SubnetsWithGaps)
            {
                foreach (var item4 in item3)
                {
                    shapes.otherIndex[item4.wWTS] = num;
                }

                num++;
            }
            List<ValueTypes.ValuePair<int, int>> list = Wgh.zgc.ITqD<ValueTypes.ValuePair<int, int>>(omjj<T>(shapes.thisWindingShape.Segments, shapes.otherWindingShape.Segments));
            List<ValueTypes.ValuePair<int, int>> list2 = new List<ValueTypes.ValuePair<int, int>>();
            // The same flag is passed by reference to every FCxU call, so a value set by one pair
            // is seen by the next.
            bool flag = false;
            foreach (var item5 in list)
            {
                var loops = new LoopPairMatch<T>();
                loops.thisLoop = shapes.thisIndex[item5.First];
                loops.otherLoop = shapes.otherIndex[item5.Second];
                // Segment pairs whose loop pair is already recorded skip the geometric tests.
                if (!Wgh.zgc.WTqi<ValueTypes.ValuePair<int, int>>(list2, new YgM.igb<ValueTypes.ValuePair<int, int>, bool>(loops.Matches)))
                {
                    lxqe.mxqK thisSegment = shapes.thisWindingShape.Segments[item5.First];
                    lxqe.mxqK otherSegment = shapes.otherWindingShape.Segments[item5.Second];
                    if (Wgh.zgc.PTqx<Bxqr.AxqI[]>(thisSegment.dWTl(otherSegment, false, false, false)) ||
                        Wgh.zgc.PTqx<Bxqr.AxqI>(thisSegment.FCxU(otherSegment, 0.001, ref flag)))
                    {
                        list2.Add(new ValueTypes.ValuePair<int, int>(loops.thisLoop, loops.otherLoop));
                    }
                }
            }
            overlaps = new List<ValueTypes.ValuePair<int, int>>();
            // A second pass is needed because the full set of recorded loop pairs is known only
            // after the first loop ends.
            foreach (var item6 in list)
            {
                var match = new OverlapMatch<T>();
                match.lookup = shapes;
                match.overlap1 = item6;
                if (Wgh.zgc.WTqi<ValueTypes.ValuePair<int, int>>(list2, new YgM.igb<ValueTypes.ValuePair<int, int>, bool>(match.Matches)))
                {
                    overlaps.Add(item6);
                }
            }
            YgM.igb<ValueTypes.ValuePair<int, int>, int> thisSelector = LoopPairLambdas<T>.FirstSelector;
            if (thisSelector == null)
            {
                thisSelector = new YgM.igb<ValueTypes.ValuePair<int, int>, int>(LoopPairLambdas<T>.Instance.GetFirst);
                LoopPairLambdas<T>.FirstSelector = thisSelector;
            }
            thisLoops = Wgh.zgc.ITqD<List<T>>(Wgh.zgc.Select<int, List<T>>(Wgh.zgc.KTqA<int>(Wgh.zgc.Select<ValueTypes.ValuePair<int, int>, int>(list2, thisSelector)), new YgM.igb<int, List<T>>(shapes.GetThisLoop)));
            YgM.igb<ValueTypes.ValuePair<int, int>, int> otherSelector = LoopPairLambdas<T>.SecondSelector;
            if (otherSelector == null)
            {
                otherSelector = new YgM.igb<ValueTypes.ValuePair<int, int>, int>(LoopPairLambdas<T>.Instance.GetSecond);
                LoopPairLambdas<T>.SecondSelector = otherSelector;
            }
            otherLoops = Wgh.zgc.ITqD<List<T>>(Wgh.zgc.Select<int, List<T>>(Wgh.zgc.KTqA<int>(Wgh.zgc.Select<ValueTypes.ValuePair<int, int>, int>(list2, otherSelector)), new YgM.igb<int, List<T>>(shapes.GetOtherLoop)));
        }

        /// <summary>
        /// Chooses the exit from a node in stages. A node that fails Tmzm keeps the incoming
        /// direction unless HmzJ marks it. Otherwise the available exits not blocked by the BmzG
        /// entry are narrowed stage by stage, and a stage that leaves exactly one exit returns it.
        /// The last fallbacks are continuing straight on a Parallel direction and then the first
        /// Parallel exit; when nothing remains the result is Null.
        /// </summary>
        private static ExitDirection tmzy(object current, ExitDirection lastDecision, bool lastOrientation)
        {
            var state = new ExitRoutingContext();
            state.node = (Jx7X)current;
            state.lastDecision = lastDecision;
            state.lastOrientation = lastOrientation;
            if (!state.node.Tmzm)
            {
                if (state.node.HmzJ[state.lastDecision])
                {
                    state.lastDecision = ExitDirection.Null;
                }
                return state.lastDecision;
            }
            state.taboo = BmzG[state.lastDecision];
            List<ExitDirection> candidates = null;
            // exits is a lazy filter over xmzE, so each later stage filters it again with the same
            // state.
            IEnumerable<ExitDirection> exits = Wgh.zgc.bTuF<ExitDirection>(xmzE, new YgM.igb<ExitDirection, bool>(state.IsAvailable));
            // After an HmjF direction or at the start, inward off-axis exits are preferred; a node
            // with Rmz3 falls back to outward on-axis exits.
            if (HmjF(state.lastDecision) || state.lastDecision == ExitDirection.Null)
            {
                candidates = Wgh.zgc.ITqD<ExitDirection>(Wgh.zgc.bTuF<ExitDirection>(exits, new YgM.igb<ExitDirection, bool>(state.IsInwardsOffAxis)));
                if (state.node.Rmz3 && !Wgh.zgc.PTqx<ExitDirection>(candidates))
                {
                    candidates = Wgh.zgc.ITqD<ExitDirection>(Wgh.zgc.bTuF<ExitDirection>(exits, new YgM.igb<ExitDirection, bool>(state.IsOutwardsOnAxis)));
                }
                if (Wgh.zgc.Count<ExitDirection>((ICollection<ExitDirection>)candidates) == 1)
                {
                    return Wgh.zgc.First<ExitDirection>((IEnumerable<ExitDirection>)candidates);
                }
            }
            // The retry filters are tried in the opposite order, outward on-axis first, with a
            // node that has Tmzk falling back to inward off-axis.
            if (!HmjF(state.lastDecision) && !Wgh.zgc.tTqa<ExitDirection>(candidates))
            {
                candidates = Wgh.zgc.ITqD<ExitDirection>(Wgh.zgc.bTuF<ExitDirection>(exits, new YgM.igb<ExitDirection, bool>(state.IsOutwardsOnAxisRetry)));
                if (state.node.Tmzk && !Wgh.zgc.PTqx<ExitDirection>(candidates))
                {
                    candidates = Wgh.zgc.ITqD<ExitDirection>(Wgh.zgc.bTuF<ExitDirection>(exits, new YgM.igb<ExitDirection, bool>(state.IsInwardsOffAxisRetry)));
                }
                if (Wgh.zgc.Count<ExitDirection>((ICollection<ExitDirection>)candidates) == 1)
                {
                    return Wgh.zgc.First<ExitDirection>((IEnumerable<ExitDirection>)candidates);
                }
            }
            if (Wgh.zgc.PTqx<ExitDirection>(candidates))
            {
                List<ExitDirection> preferred = Wgh.zgc.ITqD<ExitDirection>(Wgh.zgc.bTuF<ExitDirection>(candidates, new YgM.igb<ExitDirection, bool>(state.DiffersFromLastDecision)));
                // With a Null incoming direction every candidate differs from it, so preferred
                // equals candidates and its first entry is returned.
                if (preferred.Count == 1 || state.lastDecision == ExitDirection.Null)
                {
                    return preferred[0];
                }
                // When more than one exit differs from the last decision, the exit whose
                // orientation matches lastOrientation wins if it is the only match; otherwise the
                // first choice is used.
                List<ExitDirection> choices = Wgh.zgc.PTqx<ExitDirection>(preferred) ? preferred : candidates;
                List<ExitDirection> matching = Wgh.zgc.ITqD<ExitDirection>(Wgh.zgc.bTuF<ExitDirection>(choices, new YgM.igb<ExitDirection, bool>(state.MatchesLastOrientation)));
                if (Wgh.zgc.Count<ExitDirection>((ICollection<ExitDirection>)matching) == 1)
                {
                    return matching[0];
                }
                return Wgh.zgc.First<ExitDirection>((IEnumerable<ExitDirection>)choices);
            }
            // Keeps going in the same direction when that direction is Parallel here and HmzJ does
            // not mark it.
            if (state.lastDecision != ExitDirection.Null &&
                !state.node.HmzJ[state.lastDecision] &&
                state.node.ymzu[state.lastDecision] == RelativeOrientation.Parallel)
            {
                return state.lastDecision;
            }
            List<ExitDirection> fallback = Wgh.zgc.ITqD<ExitDirection>(Wgh.zgc.bTuF<ExitDirection>(exits, new YgM.igb<ExitDirection, bool>(state.IsParallel)));
            if (Wgh.zgc.PTqx<ExitDirection>(fallback))
            {
                return Wgh.zgc.First<ExitDirection>((IEnumerable<ExitDirection>)fallback);
            }
            return ExitDirection.Null;
        }

        /// <summary>
        /// The XOR flips the fmzs test for directions that fail HmjF. For example, a nonzero fmzs
        /// entry gives true for an HmjF direction and false for any other direction.
        /// </summary>
        private static bool wmzT(object node, ExitDirection direction)
        {
            return ((Jx7X)node).fmzs[direction] != 0 ^ !HmjF(direction);
        }

        /// <summary>
        /// Loops accepted by MmDr bypass YmLj and are appended unchanged at the end. The rest are
        /// combined by YmLj in both orders, with a null result treated as empty, so the output
        /// holds YmLj(a part, b part), then YmLj(b part, a part), then the bypassed loops.
        /// </summary>
        public static List<List<CxA6.lxAZ>> Smz0(List<List<CxA6.lxAZ>> a, List<List<CxA6.lxAZ>> b)
        {
            List<List<CxA6.lxAZ>> list = new List<List<CxA6.lxAZ>>();
            List<List<CxA6.lxAZ>> list2 = new List<List<CxA6.lxAZ>>();
            List<List<CxA6.lxAZ>> list3 = new List<List<CxA6.lxAZ>>();
            foreach (List<CxA6.lxAZ> item in a)
            {
                if (CxA6.lxAZ.MmDr(item))
                {
                    list3.Add(item);
                    continue;
                }

                list.Add(item);
            }

            foreach (List<CxA6.lxAZ> item2 in b)
            {
                if (CxA6.lxAZ.MmDr(item2))
                {
                    list3.Add(item2);
                }
                else
                {
                    list2.Add(item2);
                }
            }

            List<List<CxA6.lxAZ>> list4 = YmLj(list, list2) ?? new List<List<CxA6.lxAZ>>();
            List<List<CxA6.lxAZ>> collection = YmLj(list2, list) ?? new List<List<CxA6.lxAZ>>();
            list4.AddRange(collection);
            list4.AddRange(list3);
            return list4;
        }

        internal static bool udJR()
        {
            return RdJA == null;
        }

        internal static Jx7X OdJ7()
        {
            return RdJA;
        }

        /// <summary>
        /// Orders intersections by the direction angle of xCxM applied to BW00. A tie, or a zero
        /// vector on either side, falls back to the angle of wCx2 applied to BW00, unless both aW0T
        /// have kWTn set, in which case the tie stands.
        /// </summary>
        private class WxjM : IComparer<Bxqr.AxqI>
        {
            internal static WxjM uIgn;

            public WxjM()
            {
                VxDz.txDm.oWct5B();
            }

            public int Compare(Bxqr.AxqI a, Bxqr.AxqI b)
            {
                global::Geometry.Vector2D first = a.aW0T.xCxM(a.BW00);
                global::Geometry.Vector2D second = b.aW0T.xCxM(b.BW00);
                if (!first.IsZero() && !second.IsZero())
                {
                    int result = new bxAr.DirectionAngle(first).CompareTo(new bxAr.DirectionAngle(second));
                    if (result != 0 || (a.aW0T.kWTn && b.aW0T.kWTn))
                    {
                        return result;
                    }
                }
                bxAr.DirectionAngle left = new bxAr.DirectionAngle(a.aW0T.wCx2(a.BW00));
                bxAr.DirectionAngle right = new bxAr.DirectionAngle(b.aW0T.wCx2(b.BW00));
                return left.CompareTo(right);
            }

            internal static bool CIgb()
            {
                return uIgn == null;
            }

            internal static WxjM lIgm()
            {
                return uIgn;
            }
        }

        /// <summary>
        /// Region wrapper for pmzh: pB0h is the list handed to kmLr, uB0M holds the lists handed to
        /// fmLS one at a time, and zB0y is the key Pxj3 sorts by.
        /// </summary>
        private class axjS
        {
            internal List<LxAn.xxAf> pB0h;
            internal List<List<LxAn.xxAf>> uB0M;
            internal gxqi.Qxqy zB0y;
            private static axjS aIg4;

            public axjS()
            {
                VxDz.txDm.oWct5B();
            }

            /// <summary>
            /// pB0h is wrapped in a one-element list because fWqH and BWqV take a list of lists,
            /// the same form uB0M already has.
            /// </summary>
            internal void nB0t()
            {
                List<List<LxAn.xxAf>> list = new List<List<LxAn.xxAf>>();
                list.Add(pB0h);
                List<List<LxAn.xxAf>> outer = list;
                qxug.jxuU.fWqH<LxAn.xxAf>(ref outer);
                qxug.jxuU.BWqV<LxAn.xxAf>(outer);
                qxug.jxuU.fWqH<LxAn.xxAf>(ref uB0M);
                qxug.jxuU.BWqV<LxAn.xxAf>(uB0M);
            }

            internal void Print(string preface)
            {
                foreach (LxAn.xxAf item in pB0h)
                {
                    _ = item;
                }
                foreach (List<LxAn.xxAf> item2 in uB0M)
                {
                    foreach (LxAn.xxAf item3 in item2)
                    {
                        _ = item3;
                    }
                }
            }

            internal static bool pIgq()
            {
                return aIg4 == null;
            }

            internal static axjS WIgv()
            {
                return aIg4;
            }

            public class Pxj3 : IComparer<axjS>
            {
                private static Pxj3 CIp0;

                public Pxj3()
                {
                    VxDz.txDm.oWct5B();
                }

                /// <summary>
                /// Regions whose zB0y values are equal, or where neither qWMp relation holds,
                /// compare as 0. This is not a total order, so sort results among such regions
                /// depend on input order.
                /// </summary>
                public int Compare(axjS a, axjS b)
                {
                    if (a.zB0y == b.zB0y)
                    {
                        return 0;
                    }
                    if (a.zB0y.qWMp(b.zB0y))
                    {
                        return -1;
                    }
                    if (b.zB0y.qWMp(a.zB0y))
                    {
                        return 1;
                    }
                    return 0;
                }

                internal static bool dIpE()
                {
                    return CIp0 == null;
                }

                internal static Pxj3 wIp6()
                {
                    return CIp0;
                }
            }
        }
    }
}
