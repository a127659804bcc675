/*
 * Combines two sets of curve paths and classifies how one set lies relative to another. vmLD pairs
 * curves by their wWTS index, checks crossings and overlaps, then samples the midpoint of each
 * unmatched curve against the other set. amLd keeps the non-intersecting paths that vmLD does not
 * place inside the other set, and adds outlines traced through crossing nodes by zmL9. VmLH merges
 * groups (an outer path plus its inner paths and a Qxqy bound) until no pair passes both the RWMn
 * bound test and the xmLf merge. emLo and VmL7 are the public entry points; they convert lxAZ
 * lists to xxAf curves and back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using Bxqr;
using exQj;
using Gxa9;
using gxqi;
using LxAn;
using oP8;
using Oxq5;
using qxug;
using Wgh;
using XxAm;
using YxaO;

namespace rx7U
{
    public partial class Jx7X
    {
        private static Quaratia.Platform.Drawing.VectorShapeRelation vmLD(List<xxAf> curves1, List<xxAf> curves2,
            out List<ValueTypes.ValuePair<int, int>> pairs)
        {
            // Each curve goes into the slot given by its wWTS, so the array is one longer than the
            // largest index. Indices that no curve uses stay null, and the loops below skip those
            // slots.
            var array = new xxAf[curves1.iT43(curve => curve.wWTS) + 1];
            foreach (var curve in curves1)
            {
                array[curve.wWTS] = curve;
            }

            var array2 = new xxAf[curves2.iT43(curve => curve.wWTS) + 1];
            foreach (var otherCurve in curves2)
            {
                array2[otherCurve.wWTS] = otherCurve;
            }

            // omjj yields pairs of indices into the two arrays, so item.First indexes array and
            // item.Second indexes array2.
            pairs = omjj<xxAf>(array, array2).ITqD();
            var flag = false;
            var list = new List<Tuple<int, int, AxqI[]>>();
            var flag2 = false;
            foreach (var item in pairs)
            {
                var first = array[item.First];
                var second = array2[item.Second];
                // FCxU looks for crossings with a tolerance of 0.001. flag is passed by ref and is
                // shared by every call in this loop.
                var crossings = first.FCxU(second, 0.001, ref flag);
                if (zgc.PTqx(crossings))
                {
                    list.Add(new Tuple<int, int, AxqI[]>(item.First, item.Second, crossings));
                    // The pair loop stops at the first pair that crosses. As a result, list holds
                    // at most one tuple, and no pair after it is checked for overlaps.
                    break;
                }

                var list2 = first.Dmng(second, false);
                var flag3 = false;
                foreach (var overlap in list2)
                {
                    // An overlap is ignored if its first entry's cW0v lies within 0.1 of either
                    // end (kWTe or VWT5) of either curve. Overlaps that only touch at curve ends
                    // do not count as intersecting.
                    if (dxQC.Im6z(first.kWTe, overlap[0].cW0v, 0.1) || dxQC.Im6z(first.VWT5, overlap[0].cW0v, 0.1) ||
                        dxQC.Im6z(second.kWTe, overlap[0].cW0v, 0.1) || dxQC.Im6z(second.VWT5, overlap[0].cW0v, 0.1))
                    {
                        flag3 = true;
                        break;
                    }
                }

                // Only overlaps that touch no end set flag2, which makes the method return
                // Intersects without any inside/outside sampling.
                if (!flag3 && zgc.PTqx(list2))
                {
                    flag2 = true;
                }
            }

            if (!flag2)
            {
                // Index slots marked true here belong to the crossing pair in list. Those curves
                // are left out of the midpoint tests below.
                var array3 = new bool[array.Length];
                var array4 = new bool[array2.Length];
                foreach (var tuple in list)
                {
                    array3[tuple.Item1] = true;
                    array4[tuple.Item2] = true;
                }

                var flag4 = false;
                var flag5 = false;
                for (var j = 0; j < array3.Length; j++)
                {
                    var unmatched = array[j];
                    if (!array3[j] && unmatched != null)
                    {
                        // The midpoint (parameter 0.5) of each unmatched curve is tested with
                        // TxaE.XWgv against the other set. flag4 records a hit and flag5 records a
                        // miss; once both have been seen, the result is Intersects.
                        if (TxaE.XWgv<xxAf>(unmatched.XCxR(0.5), zgc.WTqS(curves2)))
                        {
                            flag4 = true;
                        }
                        else
                        {
                            flag5 = true;
                        }

                        if (flag4 & flag5)
                        {
                            return Quaratia.Platform.Drawing.VectorShapeRelation.Intersects;
                        }
                    }
                }

                // Every sampled curve of the first set hit the second set, so the first set is
                // reported as ThisIsInside.
                if (flag4 && !flag5)
                {
                    return Quaratia.Platform.Drawing.VectorShapeRelation.ThisIsInside;
                }

                // Only flag5 is reset. Reaching this line means flag4 is already false, because
                // the true/true and true/false cases both returned above.
                flag5 = false;
                for (var k = 0; k < array4.Length; k++)
                {
                    var unmatched2 = array2[k];
                    if (!array4[k] && unmatched2 != null)
                    {
                        if (TxaE.XWgv<xxAf>(unmatched2.XCxR(0.5), zgc.WTqS(curves1)))
                        {
                            flag4 = true;
                        }
                        else
                        {
                            flag5 = true;
                        }

                        if (flag4 & flag5)
                        {
                            return Quaratia.Platform.Drawing.VectorShapeRelation.Intersects;
                        }
                    }
                }

                // Every sampled curve of the second set hit the first set, so the result is
                // ThisIsOutside. If curves1 was sampled at all, flag4 is still false.
                if (flag4 && !flag5)
                {
                    return Quaratia.Platform.Drawing.VectorShapeRelation.ThisIsOutside;
                }

                // No sample settled the question, but a crossing pair was found, so the method
                // returns ThisIsInside. With no crossing pair it falls through to None.
                if (zgc.PTqx(list))
                {
                    return Quaratia.Platform.Drawing.VectorShapeRelation.ThisIsInside;
                }
            }
            else
            {
                return Quaratia.Platform.Drawing.VectorShapeRelation.Intersects;
            }

            return Quaratia.Platform.Drawing.VectorShapeRelation.None;
        }

        public static List<List<CxA6.lxAZ>> VmL7(IEnumerable<List<CxA6.lxAZ>> paths1, IEnumerable<List<CxA6.lxAZ>> paths2)
        {
            // Both path sets are converted to xxAf curves and joined in one list. fWqH (which may
            // replace the list through ref) and BWqV run on that list before UmLy does, and each
            // result is converted back to lxAZ.
            var list = jxuU.SWqf(paths1);
            list.AddRange(jxuU.SWqf(paths2));
            jxuU.fWqH(ref list);
            jxuU.BWqV(list);
            return UmLy(list, false).Select(jxuU.SWqc<xxAf>).ITqD();
        }

        public static List<List<CxA6.lxAZ>> emLo(List<List<CxA6.lxAZ>> paths1, List<List<CxA6.lxAZ>> paths2)
        {
            // If either side is empty, the other argument is returned as the same list object, not
            // a converted copy.
            if (!zgc.PTqx(paths1))
            {
                return paths2;
            }

            if (!zgc.PTqx(paths2))
            {
                return paths1;
            }

            var list = jxuU.SWqf(paths1);
            var source = jxuU.SWqf(paths2);
            // xmLL splits each converted set. Its returned parts go straight to the result through
            // vTqG, and only the out values go through hmL8 and VmLH.
            var list2 = xmLL(list, out var item).ITqD();
            list2.AddRange(xmLL(source, out var item2));
            return zgc.vTqG(VmLH(hmL8(item).ITqD(), hmL8(item2).ITqD()), list2)
                .Select(jxuU.SWqc<xxAf>).ITqD();
        }

        private static IEnumerable<List<xxAf>> hmL8(IEnumerable<List<xxAf>> paths)
        {
            // Each entry produced by wmL4 is cast to xxAf. A cast that fails at runtime throws
            // InvalidCastException.
            return wmL4(paths).Select(entries => entries.Select(entry => (xxAf)entry).ITqD()).ITqD();
        }

        private static IEnumerable<List<xxAf>> amLd(List<List<xxAf>> curveSet1, List<List<xxAf>> curveSet2)
        {
            var shape1 = new Manifold<xxAf>(curveSet1, 0.5);
            var shape2 = new Manifold<xxAf>(curveSet2, 0.5);
            // umzM reports which paths of each shape take part in a crossing and which index pairs
            // cross. Everything else is handled without tracing.
            umzM(shape1, shape2, out var thisIntersectingPaths, out var otherIntersectingPaths, out var intersections);
            var list = curveSet1.bTuF(path => !thisIntersectingPaths.Contains(path)).ITqD();
            var collection = curveSet2.bTuF(path => !otherIntersectingPaths.Contains(path)).ITqD();
            // A non-crossing path of the first set is kept only if vmLD places it inside no path
            // of the second set. A path nested in the other shape is dropped. The second set is
            // filtered the same way below.
            var list2 = list.bTuF(path => !zgc.PTqx(curveSet2
                    .bTuF(other => vmLD(path, other, out _) == Quaratia.Platform.Drawing.VectorShapeRelation.ThisIsInside)))
                .ITqD();
            var collection2 = collection.bTuF(path => !zgc.PTqx(curveSet1
                    .bTuF(other => vmLD(path, other, out _) == Quaratia.Platform.Drawing.VectorShapeRelation.ThisIsInside)))
                .ITqD();
            list2.AddRange(collection2);
            // The outlines traced through crossing nodes are appended after the kept paths, and
            // bmLw then processes the combined list.
            var collection3 = zmL9(thisIntersectingPaths, otherIntersectingPaths, shape1, shape2, intersections);
            list2.AddRange(collection3);
            return bmLw(list2);
        }

        /// <summary>
        /// True once every exit of the node has been taken (HmzJ, which HmLM sets as the walk
        /// leaves a node, holds no false). Build A's twin of zmL9 (HAk7.QADY) prefers nodes whose
        /// exit map still holds a false.
        /// </summary>
        private bool CmLN
        {
            get { return !HmzJ.ContainsValue(false); }
        }

        /// <summary>
        /// True for a node that is not a crossing (Tmzm unset). Build A's twin of zmL9 falls back
        /// to the crossing nodes (HAk7.jADK) when no node has an exit left.
        /// </summary>
        private bool AmLg
        {
            get { return !Tmzm; }
        }

        private static IEnumerable<List<xxAf>> zmL9(List<List<xxAf>> thisIntersectingPaths,
            List<List<xxAf>> otherIntersectingPaths, Manifold<xxAf> shape1, Manifold<xxAf> shape2,
            List<ValueTypes.ValuePair<int, int>> intersections)
        {
            var list = BuildIntersectionNodes(thisIntersectingPaths, otherIntersectingPaths, shape1, shape2, intersections);
            var list2 = new List<List<xxAf>>();
            while (true)
            {
                var flag = false;
                var flag2 = false;
                var list3 = new List<xxAf>();
                // Crossing nodes that still have an untaken exit come first. If there are none,
                // the walk starts from any crossing node.
                var list4 = list.bTuF(j => !j.CmLN && !j.AmLg).ITqD();
                if (!zgc.PTqx(list4))
                {
                    list4 = list.bTuF(j => !j.AmLg).ITqD();
                }

                var count = zgc.Count(list4);
                // flag3 is restarted as true for each traced outline. Once the walk begins, wmzT
                // updates it, and emLe reads it to choose the next exit.
                var flag3 = true;
                if (count > 0)
                {
                    var current = zgc.First(list4);
                    var start = current;
                    var exitDirection = ExitDirection.Null;
                    while (true)
                    {
                        var exitDirection2 = emLe(current, exitDirection, flag3);
                        // The first exit for which HmjF holds fixes the outline's direction. If
                        // that exit is Shape1Lower, the collected curves are reversed through
                        // Axqg.TWTr before storing.
                        if (!flag2 && HmjF(exitDirection2))
                        {
                            flag2 = true;
                            flag = exitDirection2 == ExitDirection.Shape1Lower;
                        }

                        if (exitDirection2 == ExitDirection.Null)
                        {
                            // A Null exit after curves have been collected ends the outline. If
                            // nothing has been collected yet, the walk restarts at the next
                            // candidate in list4, until the last candidate has been tried.
                            if (zgc.PTqx(list3))
                            {
                                break;
                            }

                            var num = list4.IndexOf(current);
                            if (num < 0 || num >= count - 1)
                            {
                                break;
                            }

                            var next = zgc.uT4I(list4, num + 1);
                            start = next;
                            current = next;
                        }
                        else
                        {
                            // wmzT is consulted only on exits oriented Default or Outwards. For
                            // other orientations, flag3 keeps its previous value.
                            if (current.ymzu[exitDirection2] == RelativeOrientation.Default ||
                                current.ymzu[exitDirection2] == RelativeOrientation.Outwards)
                            {
                                flag3 = wmzT(current, exitDirection2);
                            }

                            if (current.imz4[exitDirection2] != null)
                            {
                                list3.Add(current.imz4[exitDirection2] as xxAf);
                            }

                            // HmLM also marks the exit as taken, which is how repeated passes run
                            // out of exits. The walk closes when it returns to its start node.
                            current = current.HmLM(exitDirection2, false);
                            exitDirection = exitDirection2;
                            if (current == start)
                            {
                                break;
                            }
                        }
                    }
                }

                // A pass that collects no curves ends the outer loop. Every non-empty pass adds
                // one outline to the result.
                if (!zgc.PTqx(list3))
                {
                    break;
                }

                list2.Add(!flag ? list3 : Axqg.TWTr(list3));
            }

            return list2;
        }

        private static IEnumerable<List<xxAf>> VmLH(List<List<xxAf>> paths1, List<List<xxAf>> paths2)
        {
            if (!zgc.PTqx(paths1))
            {
                return paths2;
            }

            if (!zgc.PTqx(paths2))
            {
                return paths1;
            }

            var list = BmLC(paths1);
            var list2 = BmLC(paths2);
            var decompose2Copy = list2;
            // Groups of the first set whose bound passes RWMn against no group of the second set
            // go straight into list3. The second set is then filtered against what remains of the
            // first.
            var list3 = list.bTuF(m => !zgc.PTqx(decompose2Copy.bTuF(other => m.zB0y.RWMn(other.zB0y)))).ITqD();
            foreach (var item in list3)
            {
                list.Remove(item);
            }

            var list4 = list;
            var decompose1Copy = list4;
            foreach (var item2 in list2.bTuF(m => !zgc.PTqx(decompose1Copy.bTuF(other => m.zB0y.RWMn(other.zB0y))))
                         .ITqD())
            {
                list2.Remove(item2);
                list3.Add(item2);
            }

            var array = gmLV(list4, list2, out var merged);
            var list5 = new List<axjS>
            {
                merged
            };
            if (zgc.PTqx(array))
            {
                list4.RemoveAt(array[0]);
                list2.RemoveAt(array[1]);
            }
            else
            {
                list3.AddRange(list4);
                list3.AddRange(list2);
                list4 = new List<axjS>();
                list2 = new List<axjS>();
            }

            while (zgc.PTqx(list4) || zgc.PTqx(list2))
            {
                var flag = true;
                // Groups from both lists are folded into the single group in list5 until a full
                // pass merges nothing. Each index returned by gmLV refers to its first argument.
                while (flag)
                {
                    flag = false;
                    var array2 = gmLV(list4, list5, out merged);
                    if (zgc.PTqx(array2))
                    {
                        list4.RemoveAt(array2[0]);
                        list5 = new List<axjS>
                        {
                            merged
                        };
                        flag = true;
                    }

                    array2 = gmLV(list2, list5, out merged);
                    if (zgc.PTqx(array2))
                    {
                        list2.RemoveAt(array2[0]);
                        list5 = new List<axjS>
                        {
                            merged
                        };
                        flag = true;
                    }
                }

                list3.AddRange(list5);
                if (zgc.PTqx(list2))
                {
                    list5 = new List<axjS>
                    {
                        zgc.First(list2)
                    };
                    list2.RemoveAt(0);
                }
                else if (zgc.PTqx(list4))
                {
                    list5 = new List<axjS>
                    {
                        zgc.First(list4)
                    };
                    list4.RemoveAt(0);
                }
                else
                {
                    list5 = new List<axjS>();
                }
            }

            list3.AddRange(list5.bTuF(remaining => remaining != null));
            return XmLF(list3).ITqD();
        }

        private static IEnumerable<List<xxAf>> XmLF(List<axjS> groups)
        {
            var list = new List<List<xxAf>>();
            foreach (var item in groups)
            {
                // A group is flattened as its pB0h path followed by its uB0M paths, in group
                // order.
                list.Add(item.pB0h);
                list.AddRange(item.uB0M);
            }

            return bmLw(list);
        }

        private static int[] gmLV(List<axjS> groups1, List<axjS> groups2, out axjS merged)
        {
            var list = new List<ValueTypes.ValuePair<int, int>>();
            for (var i = 0; i < groups1.Count; i++)
            {
                for (var j = 0; j < groups2.Count; j++)
                {
                    // Every pair whose bounds pass RWMn is recorded in row-major order. The first
                    // recorded pair that xmLf turns into exactly one group wins, and later pairs
                    // are not tried.
                    if (groups1[i].zB0y.RWMn(groups2[j].zB0y))
                    {
                        list.Add(new ValueTypes.ValuePair<int, int>(i, j));
                    }
                }
            }

            foreach (var item in list)
            {
                var list2 = xmLf(groups1[item.First], groups2[item.Second]);
                if (list2.Count == 1)
                {
                    merged = list2[0];
                    return new[]
                    {
                        item.First,
                        item.Second
                    };
                }
            }

            merged = null;
            // If nothing merges, the method returns an empty array and a null group. Callers test
            // the array before using merged.
            return new int[0];
        }

        private static List<axjS> mmL2(List<List<xxAf>> paths, int[] parents, List<Qxqy> bounds)
        {
            var array = new bool[parents.Length];
            var flag = false;
            var list = new List<axjS>();
            while (!flag)
            {
                // num, counted over the taken flags through gT4h, chooses the next path to act as
                // a group's outer path.
                var num = array.gT4h(x => x).Count();
                var list2 = new List<List<xxAf>>();
                array[num] = true;
                // Only paths after num whose parent entry equals num become its inner paths, so a
                // child must come after its parent. Each claimed path is marked taken so it never
                // opens a group of its own.
                for (var i = num + 1; i < parents.Length; i++)
                {
                    if (parents[i] == num)
                    {
                        list2.Add(paths[i]);
                        array[i] = true;
                    }
                }

                list.Add(new axjS
                {
                    pB0h = paths[num],
                    uB0M = list2,
                    zB0y = bounds[num]
                });
                // The loop ends once WTqi finds no untaken flag. bounds[num] becomes the group's
                // zB0y, the bound that VmLH and gmLV test with RWMn.
                flag = !zgc.WTqi(array, x => !x);
            }

            return list;
        }
    }
}
