/*
 * Traces chains of curve segments through a graph of HAk7 nodes and returns each chain as a list
 * of segments. Outline and dA7m each run two phases. In the first, they repeatedly select nodes
 * with a cached predicate, start at the first one, and ask a chooser (YA7t or mA7o) which way to
 * leave each node; they collect the segment stored for that exit and step on with mA7Y. In the
 * second, they follow higher-side exits from a new selection and keep only walks that come back to
 * their start. nA7Q instead repeats BA7f over successive node selections and joins the results.
 */
using System.Collections.Generic;
using Quaratia.Platform.Drawing;
using iA8Z;
using zAXv;

namespace fAkD
{
    public partial class HAk7
    {
        /// <summary>
        /// With maybeReverse false, the list is returned after UMIg; with it true, HA7H's result is
        /// returned instead.
        /// </summary>
        internal static List<List<T>> Outline<T>(List<HAk7> nodeList, bool maybeReverse) where T : nA8X
        {
            List<List<T>> list = new List<List<T>>();
            // When yV7Q is false for nodeList, nothing is walked and a new, empty list is
            // returned.
            if (!eVaz.mVap.yV7Q<HAk7>(nodeList))
            {
                return list;
            }
            // Set once any step of the current walk leaves through an Adjacent or Outwards side; a
            // first-phase walk is kept only when this is set.
            bool flag = false;
            while (true)
            {
                List<HAk7> nodes = nodeList;
                // The delegate is built on first use and stored in a static field of bra<T>, so
                // each closed type T builds it once and reuses it on every pass.
                LVaf.gVah<HAk7, bool> predicate = bra<T>.nhy;
                if (predicate == null)
                {
                    predicate = new LVaf.gVah<HAk7, bool>(bra<T>.nhx.nia);
                    bra<T>.nhy = predicate;
                }
                // The selection is remade on every pass of the outer loop, so it reflects whatever
                // the previous walk changed through mA7Y.
                List<HAk7> list2 = eVaz.mVap.lVD1<HAk7>(eVaz.mVap.CVkx<HAk7>(nodes, predicate));
                List<T> list3 = new List<T>();
                int num = eVaz.mVap.Count<HAk7>((ICollection<HAk7>)list2);
                if (num > 0)
                {
                    HAk7 node = eVaz.mVap.First<HAk7>((IEnumerable<HAk7>)list2);
                    // The walk starts with no previous curve, which YA7t maps to a Null
                    // preference. At a node whose jADK and PAD2 are both false, the walk still
                    // leaves by Shape1Higher. If PAD2 is true there, the result is Null and the
                    // walk moves to the next selected node.
                    T item = default(T);
                    while (true)
                    {
                        bool flag2;
                        // The out value is ignored here; only the chosen direction drives the
                        // walk.
                        ExitDirection direction = YA7t(node, item, out flag2);
                        // Once set, the flag stays set for the rest of this walk. It is reset only
                        // after a walk is stored.
                        if (!flag && (node.GAD7[direction] == RelativeOrientation.Adjacent || node.GAD7[direction] == RelativeOrientation.Outwards))
                        {
                            flag = true;
                        }
                        // A Null exit ends the walk if segments were already gathered. Otherwise
                        // the start moves to the next selected node.
                        if (direction == ExitDirection.Null)
                        {
                            if (eVaz.mVap.yV7Q<T>(list3))
                            {
                                break;
                            }
                            int num2 = list2.IndexOf(node);
                            // When the node is not in the selection, or is its last entry, there
                            // is no next node to try, so the walk ends empty.
                            if (num2 < 0 || num2 >= num - 1)
                            {
                                break;
                            }
                            node = eVaz.mVap.yVRs<HAk7>(list2, num2 + 1);
                        }
                        else
                        {
                            // The item passed to YA7t on the next step is the curve left by.
                            // Shape1Lower leaves by HAD4 instead of TADP only at a node whose jADK
                            // is false.
                            if (direction == ExitDirection.Shape1Higher || direction == ExitDirection.Shape1Lower)
                            {
                                item = (T)node.TADP;
                                if (direction == ExitDirection.Shape1Lower && !node.jADK)
                                {
                                    item = (T)node.HAD4;
                                }
                            }
                            else
                            {
                                item = (T)node.lAD5;
                            }
                            // An exit may have no segment stored; the step is still taken, but
                            // nothing is added for it.
                            nA8X segment = node.DADC[direction];
                            if (segment != null)
                            {
                                list3.Add((T)segment);
                            }
                            // The true argument is passed on every step of both phases. Later
                            // selections depend on what this call leaves behind.
                            node = node.mA7Y(direction, true);
                        }
                    }
                }
                // The first phase ends when a walk gathers nothing or never crossed an Adjacent or
                // Outwards side. This is its only exit, so each stored walk must change what the
                // predicate selects next.
                if (!(eVaz.mVap.yV7Q<T>(list3) & flag))
                {
                    break;
                }
                list.Add(list3);
                flag = false;
            }
            // The second phase picks up node cycles the chooser-driven walks did not consume,
            // following only Shape1Higher exits.
            while (true)
            {
                List<HAk7> nodes2 = nodeList;
                LVaf.gVah<HAk7, bool> predicate2 = bra<T>.nhz;
                if (predicate2 == null)
                {
                    predicate2 = new LVaf.gVah<HAk7, bool>(bra<T>.nhx.nib);
                    bra<T>.nhz = predicate2;
                }
                List<HAk7> list4 = eVaz.mVap.lVD1<HAk7>(eVaz.mVap.CVkx<HAk7>(nodes2, predicate2));
                List<T> list5 = new List<T>();
                // This phase ends only when the predicate selects no nodes.
                if (!eVaz.mVap.yV7Q<HAk7>(list4))
                {
                    break;
                }
                HAk7 start = eVaz.mVap.First<HAk7>((IEnumerable<HAk7>)list4);
                HAk7 current = start;
                bool result = false;
                // The walk stops early at any node whose Shape1Higher exit is flagged in tADk.
                // Such a walk is dropped as not closed.
                while (!current.tADk[ExitDirection.Shape1Higher])
                {
                    ExitDirection exitDirection = current.tADk[ExitDirection.Shape1Higher] ? ExitDirection.Shape2Higher : ExitDirection.Shape1Higher;
                    nA8X segment2 = current.DADC[exitDirection];
                    if (segment2 != null)
                    {
                        list5.Add((T)segment2);
                        if (!flag && (current.GAD7[exitDirection] == RelativeOrientation.Adjacent || current.GAD7[exitDirection] == RelativeOrientation.Outwards))
                        {
                            flag = true;
                        }
                    }
                    current = current.mA7Y(exitDirection, true);
                    // Reaching the starting node again marks the walk as a closed cycle.
                    if (current == start)
                    {
                        result = true;
                        break;
                    }
                }
                // A walk is kept only if it closed, gathered at least one segment, and crossed an
                // Adjacent or Outwards side. Either way, the flag is cleared for the next pass.
                if ((result && eVaz.mVap.yV7Q<T>(list5)) & flag)
                {
                    list.Add(list5);
                }
                flag = false;
            }
            // Passed by ref, so UMIg may replace the list object as well as change its contents.
            QMVN.oMVg.UMIg<T>(ref list);
            if (!maybeReverse)
            {
                return list;
            }
            return HA7H<T>(list);
        }

        /// <summary>
        /// a is the node and b is the curve the walk arrived on, compared by reference. The out
        /// value c is true only for a non-Null exit whose AADu entry is 0.
        /// </summary>
        private static ExitDirection YA7t(object a, object b, out bool c)
        {
            brb state = new brb();
            state.node = (HAk7)a;
            // The preference is Shape2Higher when the previous curve is the node's lAD5, or its
            // vAD8 while wADp is true; otherwise it is Shape1Higher.
            ExitDirection preferred = (b == state.node.lAD5 || (state.node.wADp && b == state.node.vAD8)) ? ExitDirection.Shape2Higher : ExitDirection.Shape1Higher;
            // With no previous curve, the preference is Null whatever the comparisons above gave.
            if (b == null)
            {
                preferred = ExitDirection.Null;
            }
            ExitDirection direction;
            // At a node with jADK false, the only exit tried is Shape1Higher. When PAD2 is true
            // and there was no previous curve, the exit is Null instead. An exit already marked in
            // tADk also gives Null.
            if (!state.node.jADK)
            {
                if (!state.node.PAD2)
                {
                    direction = ExitDirection.Shape1Higher;
                }
                else
                {
                    direction = preferred == ExitDirection.Shape2Higher ? ExitDirection.Shape1Higher : preferred;
                }
                if (state.node.tADk[direction])
                {
                    direction = ExitDirection.Null;
                }
            }
            else if (!state.node.tADk[ExitDirection.Shape1Higher]
                && !state.node.tADk[ExitDirection.Shape2Higher]
                && (state.node.SA7a(RelativeOrientation.Parallel) || state.node.SA7a(RelativeOrientation.Adjacent))
                && (state.node.HA7k(RelativeOrientation.Parallel) || state.node.HA7k(RelativeOrientation.Adjacent)))
            {
                // When neither higher exit is flagged and both SA7a and HA7k accept Parallel or
                // Adjacent, the preferred direction is used unchanged.
                direction = preferred;
            }
            else
            {
                // Otherwise the candidates are the keys of zADD that pass the closure's nic test.
                List<ExitDirection> list = eVaz.mVap.lVD1<ExitDirection>(eVaz.mVap.CVkx<ExitDirection>(state.node.zADD.Keys, new LVaf.gVah<ExitDirection, bool>(state.nic)));
                // A single candidate is taken directly. With several, the nid test narrows them,
                // falling back to the first candidate; with none, the exit is Null.
                if (eVaz.mVap.Count<ExitDirection>((ICollection<ExitDirection>)list) == 1)
                {
                    direction = eVaz.mVap.First<ExitDirection>((IEnumerable<ExitDirection>)list);
                }
                else if (eVaz.mVap.yV7Q<ExitDirection>(list))
                {
                    List<ExitDirection> list2 = eVaz.mVap.lVD1<ExitDirection>(eVaz.mVap.CVkx<ExitDirection>(list, new LVaf.gVah<ExitDirection, bool>(state.nid)));
                    if (eVaz.mVap.yV7Q<ExitDirection>(list2))
                    {
                        direction = eVaz.mVap.First<ExitDirection>((IEnumerable<ExitDirection>)list2);
                    }
                    else
                    {
                        direction = eVaz.mVap.First<ExitDirection>((IEnumerable<ExitDirection>)list);
                    }
                }
                else
                {
                    direction = ExitDirection.Null;
                }
            }
            c = direction != ExitDirection.Null && state.node.AADu[direction] == 0;
            return direction;
        }

        /// <summary>
        /// Returns true only when the given side is Parallel on the node and at least one entry of
        /// IACN passes the closure's nie test.
        /// </summary>
        private static bool aA7d(object a, ExitDirection b)
        {
            brc state = new brc();
            state.direction = b;
            state.node = (HAk7)a;
            if (state.node.GAD7[state.direction] != RelativeOrientation.Parallel)
            {
                return false;
            }
            return eVaz.mVap.yV7Q<ExitDirection>(eVaz.mVap.CVkx<ExitDirection>(IACN, new LVaf.gVah<ExitDirection, bool>(state.nie)));
        }

        /// <summary>
        /// Works like Outline's two phases but without the Adjacent/Outwards requirement, without
        /// UMIg and without reversal. Here a first-phase walk also stops when it returns to its
        /// start node.
        /// </summary>
        internal static List<List<T>> dA7m<T>(List<HAk7> nodeList) where T : nA8X
        {
            List<List<T>> list = new List<List<T>>();
            while (true)
            {
                List<HAk7> nodes = nodeList;
                LVaf.gVah<HAk7, bool> predicate = bre<T>.nih;
                if (predicate == null)
                {
                    predicate = new LVaf.gVah<HAk7, bool>(bre<T>.nig.nij);
                    bre<T>.nih = predicate;
                }
                List<HAk7> list2 = eVaz.mVap.lVD1<HAk7>(eVaz.mVap.CVkx<HAk7>(nodes, predicate));
                List<T> list3 = new List<T>();
                int num = eVaz.mVap.Count<HAk7>((ICollection<HAk7>)list2);
                if (num > 0)
                {
                    HAk7 node = eVaz.mVap.First<HAk7>((IEnumerable<HAk7>)list2);
                    HAk7 start = node;
                    T item = default(T);
                    // The side flag starts true. On each step mA7o returns it updated through its
                    // out parameter, so the value carries along the walk.
                    bool flag = true;
                    while (true)
                    {
                        ExitDirection exitDirection = mA7o(node, item, flag, out flag);
                        if (exitDirection == ExitDirection.Null)
                        {
                            if (eVaz.mVap.yV7Q<T>(list3))
                            {
                                break;
                            }
                            int num2 = list2.IndexOf(node);
                            if (num2 < 0 || num2 >= num - 1)
                            {
                                break;
                            }
                            HAk7 next = eVaz.mVap.yVRs<HAk7>(list2, num2 + 1);
                            // Moving to the next selected node also moves the start, so the
                            // closure test at the next step compares against the node the walk
                            // really began from.
                            start = next;
                            node = next;
                        }
                        else
                        {
                            if (exitDirection == ExitDirection.Shape1Higher || exitDirection == ExitDirection.Shape1Lower)
                            {
                                item = (T)node.TADP;
                                if (exitDirection == ExitDirection.Shape1Lower && !node.jADK)
                                {
                                    item = (T)node.HAD4;
                                }
                            }
                            else
                            {
                                item = (T)node.lAD5;
                            }
                            nA8X segment = node.DADC[exitDirection];
                            if (segment != null)
                            {
                                list3.Add((T)segment);
                            }
                            node = node.mA7Y(exitDirection, true);
                            // Returning to the start ends the walk as a closed loop, even if no
                            // Null exit was met.
                            if (node == start)
                            {
                                break;
                            }
                        }
                    }
                }
                // Any non-empty walk is stored. The first phase ends at the first empty one, so
                // each stored walk must change the next selection.
                if (!eVaz.mVap.yV7Q<T>(list3))
                {
                    break;
                }
                list.Add(list3);
            }
            while (true)
            {
                List<HAk7> nodes2 = nodeList;
                LVaf.gVah<HAk7, bool> predicate2 = bre<T>.nii;
                if (predicate2 == null)
                {
                    predicate2 = new LVaf.gVah<HAk7, bool>(bre<T>.nig.nik);
                    bre<T>.nii = predicate2;
                }
                List<HAk7> list4 = eVaz.mVap.lVD1<HAk7>(eVaz.mVap.CVkx<HAk7>(nodes2, predicate2));
                List<T> list5 = new List<T>();
                if (!eVaz.mVap.yV7Q<HAk7>(list4))
                {
                    break;
                }
                HAk7 first = eVaz.mVap.First<HAk7>((IEnumerable<HAk7>)list4);
                HAk7 current = first;
                bool flag2 = false;
                // Walking goes on while Shape1Higher is free. At a jADK node it also goes on while
                // Shape2Higher is free, and that exit is used once Shape1Higher is flagged.
                while (!current.tADk[ExitDirection.Shape1Higher] || current.jADK && !current.tADk[ExitDirection.Shape2Higher])
                {
                    ExitDirection exitDirection2 = current.tADk[ExitDirection.Shape1Higher] ? ExitDirection.Shape2Higher : ExitDirection.Shape1Higher;
                    nA8X segment2 = current.DADC[exitDirection2];
                    if (segment2 != null)
                    {
                        list5.Add((T)segment2);
                    }
                    current = current.mA7Y(exitDirection2, true);
                    if (current == first)
                    {
                        flag2 = true;
                        break;
                    }
                }
                // Only walks that return to their first node are kept. Unlike Outline, such a walk
                // is stored even if it gathered no segment.
                if (flag2)
                {
                    list.Add(list5);
                }
            }
            return list;
        }

        /// <summary>
        /// Differs from YA7t at a jADK-false node with no previous curve: the result there is Null,
        /// with no PAD2 case.
        /// </summary>
        private static ExitDirection mA7o(object a, object b, bool c, out bool d)
        {
            brf state = new brf();
            state.node = (HAk7)a;
            // Stored on the closure object, so the nil and nim tests can read the side flag passed
            // in.
            state.outsideIsRight = c;
            ExitDirection preferred = (b == state.node.lAD5 || (state.node.wADp && b == state.node.vAD8)) ? ExitDirection.Shape2Higher : ExitDirection.Shape1Higher;
            if (b == null)
            {
                preferred = ExitDirection.Null;
            }
            ExitDirection exitDirection;
            if (!state.node.jADK)
            {
                // Maps a Shape2Higher preference to Shape1Higher. A Null preference stays Null,
                // and an exit flagged in tADk becomes Null.
                exitDirection = preferred == ExitDirection.Shape2Higher ? ExitDirection.Shape1Higher : preferred;
                if (state.node.tADk[exitDirection])
                {
                    exitDirection = ExitDirection.Null;
                }
            }
            else
            {
                // Candidates are the entries of hACc that pass nil; the branch below depends on
                // whether two, one or none remain.
                List<ExitDirection> list = eVaz.mVap.lVD1<ExitDirection>(eVaz.mVap.CVkx<ExitDirection>(hACc, new LVaf.gVah<ExitDirection, bool>(state.nil)));
                // True only when both SA7a and HA7k accept Parallel; Adjacent alone does not count
                // here.
                bool parallel = state.node.SA7a(RelativeOrientation.Parallel) && state.node.HA7k(RelativeOrientation.Parallel);
                if (list.Count == 2)
                {
                    bool found = false;
                    exitDirection = ExitDirection.Null;
                    if (b != null)
                    {
                        List<ExitDirection> list2 = eVaz.mVap.lVD1<ExitDirection>(eVaz.mVap.CVkx<ExitDirection>(list, new LVaf.gVah<ExitDirection, bool>(state.nim)));
                        found = eVaz.mVap.yV7Q<ExitDirection>(list2);
                        if (found)
                        {
                            exitDirection = eVaz.mVap.First<ExitDirection>((IEnumerable<ExitDirection>)list2);
                        }
                    }
                    if (!found)
                    {
                        // With two candidates and no nim match, the exit is Shape1Higher in two
                        // cases: preference Shape2Higher and not parallel, or preference
                        // Shape1Higher or Null and parallel. Every other case gives Shape2Higher,
                        // so a parallel node keeps the preferred side and a non-parallel one
                        // switches it.
                        exitDirection = ((preferred == ExitDirection.Shape2Higher) ^ parallel) ? ExitDirection.Shape1Higher : ExitDirection.Shape2Higher;
                    }
                }
                else if (list.Count == 1)
                {
                    exitDirection = eVaz.mVap.First<ExitDirection>((IEnumerable<ExitDirection>)list);
                }
                else
                {
                    exitDirection = ExitDirection.Null;
                }
            }
            // Only an exit through an Adjacent or Outwards side resets the flag, to whether that
            // exit's AADu entry is 0. Otherwise the incoming value is passed through.
            if (exitDirection != ExitDirection.Null
                && (state.node.GAD7[exitDirection] == RelativeOrientation.Adjacent || state.node.GAD7[exitDirection] == RelativeOrientation.Outwards))
            {
                d = state.node.AADu[exitDirection] == 0;
            }
            else
            {
                d = state.outsideIsRight;
            }
            return exitDirection;
        }

        /// <summary>
        /// Returns an empty list when yV7Q is false for nodeList.
        /// </summary>
        internal static List<VAXf> nA7Q(List<HAk7> nodeList)
        {
            List<VAXf> list = new List<VAXf>();
            if (!eVaz.mVap.yV7Q<HAk7>(nodeList))
            {
                return list;
            }
            List<HAk7> nodes = nodeList;
            // Cached like the other predicates; the first selection uses ngk and every later one
            // uses ngl.
            LVaf.gVah<HAk7, bool> predicate = bqw.nff;
            if (predicate == null)
            {
                predicate = new LVaf.gVah<HAk7, bool>(bqw.nfb.ngk);
                bqw.nff = predicate;
            }
            List<HAk7> list2 = eVaz.mVap.lVD1<HAk7>(eVaz.mVap.CVkx<HAk7>(nodes, predicate));
            while (eVaz.mVap.yV7Q<HAk7>(list2))
            {
                List<VAXf> list3 = BA7f(list2);
                // The loop ends when BA7f returns nothing, even if nodes remain selected, or when
                // the new selection is empty.
                if (!eVaz.mVap.yV7Q<VAXf>(list3))
                {
                    break;
                }
                list.AddRange(list3);
                List<HAk7> nodes2 = nodeList;
                LVaf.gVah<HAk7, bool> predicate2 = bqw.nfg;
                if (predicate2 == null)
                {
                    predicate2 = new LVaf.gVah<HAk7, bool>(bqw.nfb.ngl);
                    bqw.nfg = predicate2;
                }
                // The selection is redone over the full nodeList after each BA7f call, so the loop
                // ends only if these calls change what ngl accepts.
                list2 = eVaz.mVap.lVD1<HAk7>(eVaz.mVap.CVkx<HAk7>(nodes2, predicate2));
            }
            return list;
        }
    }
}
