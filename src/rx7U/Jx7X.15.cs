using System;
using System.Collections.Generic;
using Quaratia.Platform.Drawing;
using CxA6;
using LxAn;
using Wgh;
using YgM;

namespace rx7U
{
    public partial class Jx7X
    {
        static Jx7X()
        {
            // Maps each exit to the opposite direction on the same shape, so a walk does not turn
            // straight back. Null maps to itself for the start node.
            BmzG = new Dictionary<ExitDirection, ExitDirection>
            {
                { ExitDirection.Shape1Lower, ExitDirection.Shape1Higher },
                { ExitDirection.Shape1Higher, ExitDirection.Shape1Lower },
                { ExitDirection.Shape2Lower, ExitDirection.Shape2Higher },
                { ExitDirection.Shape2Higher, ExitDirection.Shape2Lower },
                { ExitDirection.Null, ExitDirection.Null }
            };
            // The order here is the order in which candidates are tried: lower before higher,
            // shape 1 before shape 2.
            xmzE = new List<ExitDirection>
            {
                ExitDirection.Shape1Lower,
                ExitDirection.Shape2Lower,
                ExitDirection.Shape1Higher,
                ExitDirection.Shape2Higher
            };
            mmzI = new List<ExitDirection>
            {
                ExitDirection.Shape1Higher,
                ExitDirection.Shape2Higher
            };
        }

        /// <summary>
        /// A crossing node from an intersection pair: entry 0 gives the point and the first
        /// shape's segment and parameter, entry 1 the second shape's.
        /// </summary>
        private Jx7X(Bxqr.AxqI[] pair)
            : this()
        {
            ymzP = pair[0].cW0v;
            Fmzx = pair[0].aW0T;
            nmza = pair[1].aW0T;
            OmzO = pair[0].BW00;
            zmzR = pair[1].BW00;
            Tmzm = true;
        }

        /// <summary>
        /// A missing key yields false instead of throwing.
        /// </summary>
        private bool GmLk(RelativeOrientation orientation)
        {
            return ymzu.ContainsKey(ExitDirection.Shape1Higher) && ymzu[ExitDirection.Shape1Higher] == orientation;
        }

        private bool jmL3(RelativeOrientation orientation)
        {
            return ymzu.ContainsKey(ExitDirection.Shape2Higher) && ymzu[ExitDirection.Shape2Higher] == orientation;
        }

        /// <summary>
        /// Splits nodes into runs that each begin with one of splitNodes; the nodes before the
        /// first split node are appended to the last run.
        /// </summary>
        private static IEnumerable<List<Jx7X>> FmL1(List<Jx7X> nodes, List<Jx7X> splitNodes)
        {
            var groups = new List<List<Jx7X>>();
            // With no crossing node (Tmzm), the whole input list is returned as the only group, as
            // the same list instance rather than a copy.
            if (!zgc.WTqi(nodes, new igb<Jx7X, bool>(node => node.Tmzm)))
            {
                groups.Add(nodes);
                return groups;
            }
            var leading = new List<Jx7X>();
            List<Jx7X> current = null;
            var beforeFirstSplit = true;
            foreach (var node in nodes)
            {
                if (splitNodes.Contains(node))
                {
                    current = new List<Jx7X> { node };
                    groups.Add(current);
                    beforeFirstSplit = false;
                }
                else if (beforeFirstSplit)
                    leading.Add(node);
                else
                    current.Add(node);
            }
            current.AddRange(leading);
            return groups;
        }

        private sealed class bra<T> where T : lxqe.mxqK
        {
            public T curve;
            public lxqe.mxqK nextCurve;

            /// <summary>
            /// Matching is by reference identity, so an equal but distinct curve does not match.
            /// </summary>
            internal bool nwb(Jx7X node)
            {
                return (object)node.Fmzx == (object)curve;
            }

            internal bool nwd(Jx7X node)
            {
                return (object)node.Fmzx == (object)nextCurve;
            }
        }

        private sealed class brb<T> where T : lxqe.mxqK
        {
            public List<Jx7X> component1;

            internal bool nwe(KeyValuePair<Jx7X, List<Jx7X>> x)
            {
                return component1.Contains(x.Key);
            }
        }

        private sealed class brc<T> where T : lxqe.mxqK
        {
            public Jx7X node2;
            public KeyValuePair<Jx7X, List<Jx7X>> link;

            /// <summary>
            /// Indexing qmzq with a direction the node does not hold throws.
            /// </summary>
            internal bool nwf(ExitDirection x)
            {
                return (object)node2.qmzq[x] == (object)link.Key;
            }
        }

        private sealed class bre
        {
            public int minCross;
            public int maxCross;

            /// <summary>
            /// Assumes each overlap array has at least three entries and compares only the first
            /// and third.
            /// </summary>
            internal bool nxf(Bxqr.AxqI[] overlap)
            {
                return overlap[0].aW0T.wWTS == minCross && overlap[2].aW0T.wWTS == maxCross;
            }
        }

        private sealed class brg<T> where T : lxqe.mxqK
        {
            public T[] segmentArray;
        }

        private sealed class bri<T> where T : lxqe.mxqK
        {
            public ValueTypes.ValuePair<int, int> pair1;
            public brg<T> nxj;

            /// <summary>
            /// pair1's indexes must be valid for segmentArray. Segments are compared by reference.
            /// </summary>
            internal bool nxk(Bxqr.AxqI[] x)
            {
                return (object)x[0].aW0T == (object)nxj.segmentArray[pair1.First] && (object)x[2].aW0T == (object)nxj.segmentArray[pair1.Second];
            }
        }

        [Serializable]
        private sealed class brj<T> where T : lxqe.mxqK
        {
            public static readonly brj<T> nxl = new brj<T>();

            /// <summary>
            /// nxp and nxq are the same negation of IsEndPointPair.
            /// </summary>
            internal bool nxp(Bxqr.AxqI[] x)
            {
                return !IsEndPointPair(x);
            }

            internal bool nxq(Bxqr.AxqI[] x)
            {
                return !IsEndPointPair(x);
            }

            internal double nxr(Jx7X node)
            {
                return node.ymzP.X;
            }
        }

        private sealed class brk
        {
            public Jx7X cross1;

            internal bool nxs(Jx7X x)
            {
                return (object)x.Fmzx == (object)cross1.Fmzx;
            }

            /// <summary>
            /// Same curve test as nxs, further limited to nodes with Tmzk set.
            /// </summary>
            internal bool nxt(Jx7X x)
            {
                return x.Tmzk && (object)x.Fmzx == (object)cross1.Fmzx;
            }
        }

        private sealed class brl
        {
            public lxqe.mxqK prevCurve;
            public brk nxu;

            internal bool nxv(Jx7X x)
            {
                // Matches a node on prevCurve that sits at the curve end, with OmzO within 0.00001
                // of 1, or at the end point VWT5 with OmzO above 0.9, and that shares nmza with
                // cross1.
                return (object)x.Fmzx == (object)prevCurve &&
                    (global::Shared.Numerics.NumberExtensions.IsOne(x.OmzO, 0.00001) || (x.ymzP == x.Fmzx.VWT5 && x.OmzO > 0.9)) &&
                    (object)x.nmza == (object)nxu.cross1.nmza;
            }
        }

        private sealed class brm
        {
            public lxqe.mxqK nextCurve;

            internal bool nxx(Jx7X x)
            {
                return (object)x.Fmzx == (object)nextCurve;
            }
        }

        private sealed class bro<T> where T : lxqe.mxqK
        {
            public ValueTypes.ValuePair<double, int> vertical3;
            public ValueTypes.ValuePair<double, int> vertical4;

            /// <summary>
            /// True for the pair of the two verticals' indexes, so it is not added twice.
            /// </summary>
            internal bool oao(ValueTypes.ValuePair<int, int> pair)
            {
                return pair.First == vertical3.Second && pair.Second == vertical4.Second;
            }
        }

        [Serializable]
        private sealed class brp<T> where T : lxqe.mxqK
        {
            public static readonly brp<T> oap = new brp<T>();

            public static igb<Tuple<List<T>, gxqi.Qxqy, int>, int> oaq;

            public static igb<Tuple<List<T>, gxqi.Qxqy, int>, gxqi.Qxqy> oar;

            public static igb<Tuple<List<T>, gxqi.Qxqy, int>, List<T>> oas;

            public static igb<T, bool> oat;

            internal int oau(Tuple<List<T>, gxqi.Qxqy, int> entry)
            {
                return entry.Item3;
            }

            internal gxqi.Qxqy oav(Tuple<List<T>, gxqi.Qxqy, int> entry)
            {
                return entry.Item2;
            }

            internal List<T> oaw(Tuple<List<T>, gxqi.Qxqy, int> entry)
            {
                return entry.Item1;
            }

            internal bool oax(T segment)
            {
                // The winding probe prefers a segment that sideCoverage need not step around.
                return !YxaO.Manifold<T>.isDegenerate(segment);
            }
        }

        [Serializable]
        private sealed class brn
        {
            public static readonly brn nxy = new brn();

            public static igb<Jx7X, Jx7X> nxz;

            public static igb<List<xxAf>, List<lxAZ>> nya;

            public static igb<xxAf, bool> nyb;

            public static igb<xxAf, xxAf> nza;

            public static igb<Jx7X, bool> nzb;

            public static igb<Jx7X, bool> nzc;

            public static igb<axjS, List<xxAf>> nzd;

            public static igb<axjS, List<xxAf>> nze;

            internal Jx7X nzf(Jx7X x)
            {
                return x.zmzB;
            }

            internal List<lxAZ> nzg(List<xxAf> x)
            {
                return zgc.ITqD(qxug.jxuU.SWqc(x));
            }

            internal bool nzh(xxAf curve)
            {
                return !curve.LmUt;
            }

            internal List<xxAf> oah(List<xxAf> loop)
            {
                // A new list of copies of the segments, in the same order.
                return zgc.ITqD(zgc.Select(loop, nza ?? (nza = nxy.oai)));
            }

            internal xxAf oai(xxAf curve)
            {
                return curve.nmnt();
            }

            internal bool oaj(List<xxAf> x)
            {
                return x != null;
            }

            internal bool oak(Jx7X node)
            {
                bta closure = new bta();
                closure.node = node;
                if (!closure.node.Tmzm)
                {
                    return false;
                }
                return zgc.WTqi(xmzE, new igb<ExitDirection, bool>(closure.oft));
            }

            internal bool oal(Jx7X node)
            {
                btb closure = new btb();
                closure.node = node;
                if (!closure.node.Tmzm)
                {
                    return false;
                }
                if (!zgc.WTqi(xmzE, new igb<ExitDirection, bool>(closure.ofu)))
                {
                    return false;
                }
                // Requires some direction to pass ofu and no direction to pass ofv.
                return !zgc.WTqi(xmzE, new igb<ExitDirection, bool>(closure.ofv));
            }

            internal List<xxAf> oam(axjS shape)
            {
                return shape.pB0h;
            }

            internal List<xxAf> oan(axjS shape)
            {
                return shape.pB0h;
            }
        }
    }
}
