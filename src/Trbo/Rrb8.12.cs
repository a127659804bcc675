/*
 * Nested helper types of Rrb8: a debug dump and an ordering comparer for Nrvm, plus small holder
 * classes whose instance methods serve as predicates, keys and selectors for nodes, curves,
 * overlap arrays and node-to-list pairs. Holders with instance fields (brb, brc, brg, brl, brm and
 * others) must have those fields assigned before their methods run, since every method reads them.
 * The generic brf and brk and the plain bro each keep one shared instance made in their static
 * constructor, plus static delegate fields; bro's own methods show these fields being filled on
 * first use and reused after. Most identity tests cast to object so that reference equality is
 * used even if the types overload ==.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quaratia.Platform.Drawing;
using CrxQ = vrx0.CrxQ;

namespace Trbo
{
    public partial class Rrb8
    {
        private partial class Nrvm
        {
            /// <summary>
            /// Writes preface, then each entry of yIOu, a dashed separator, then every curve of
            /// each EIOl loop with an asterisk line closing each loop; Debug.WriteLine calls are
            /// dropped unless DEBUG is defined.
            /// </summary>
            internal void Print(string preface)
            {
                Debug.WriteLine($"{preface}:");
                foreach (var cross in yIOu)
                {
                    Debug.WriteLine($"{cross}");
                }
                Debug.WriteLine($"-------");
                foreach (var loop in EIOl)
                {
                    foreach (var curve in loop)
                    {
                        Debug.WriteLine($"{curve}");
                    }
                    Debug.WriteLine($"*******");
                }
            }

            /// <summary>
            /// Orders Nrvm by yIOR using Tc7I as a strict "comes before" test in both directions;
            /// equal values and values where neither comes before the other both compare as 0.
            /// </summary>
            public class srvd : IComparer<Nrvm>
            {
                public int Compare(Nrvm a, Nrvm b)
                {
                    // Checked first so identical keys return 0 without calling Tc7I.
                    if (a.yIOR == b.yIOR)
                    {
                        return 0;
                    }
                    if (a.yIOR.Tc7I(b.yIOR))
                    {
                        return -1;
                    }
                    if (b.yIOR.Tc7I(a.yIOR))
                    {
                        return 1;
                    }
                    // Neither direction holds, so the pair is treated as tied; a sort using this
                    // comparer may then leave such items in any relative order.
                    return 0;
                }
            }
        }

        /// <summary>
        /// Carries closenessThreshold so that nuj can be used as a one-argument predicate over
        /// curves of type T.
        /// </summary>
        private sealed class brb<T> where T : CrxQ
        {
            public double closenessThreshold;
            /// <summary>
            /// Delegate slot stored with the threshold; nothing in these holders assigns it.
            /// </summary>
            public kHp.VHP<T, bool> nui;

            internal bool nuj(T curve) => curve.kFQR(closenessThreshold);
        }

        /// <summary>
        /// nuk and nul find nodes whose mn8Q is the very instance held in curve or nextCurve; nodes
        /// on an equal but different object do not match.
        /// </summary>
        private sealed class brc<T> where T : CrxQ
        {
            public T curve;
            public CrxQ nextCurve;

            internal bool nuk(Rrb8 node) => (object)node.mn8Q == (object)curve;


            internal bool nul(Rrb8 node) => (object)node.mn8Q == (object)nextCurve;


        }

        /// <summary>
        /// num keeps pairs whose key node is in component1; List.Contains is a linear scan, so each
        /// call costs O(n) in the list length.
        /// </summary>
        private sealed class brd<T> where T : CrxQ
        {
            public System.Collections.Generic.List<Rrb8> component1;

            internal bool num(KeyValuePair<Rrb8, System.Collections.Generic.List<Rrb8>> x) => component1.Contains(x.Key);


        }

        /// <summary>
        /// nun is true for a direction whose cn8x entry on node2 is the same reference as the key
        /// of link, so it can be used to find which exit of node2 leads to that key node.
        /// </summary>
        private sealed class bre<T> where T : CrxQ
        {
            public Rrb8 node2;
            public KeyValuePair<Rrb8, System.Collections.Generic.List<Rrb8>> link;

            internal bool nun(ExitDirection x) => (object)node2.cn8x[x] == (object)link.Key;

        }

        [Serializable]
        private sealed class brf<T> where T : CrxQ
        {
            /// <summary>
            /// Shared instance made once per T by the static constructor; the delegate fields below
            /// are static too, so they are likewise per closed generic type.
            /// </summary>
            public static readonly Rrb8.brf<T> nuo;
            public static kHp.VHP<T, int> nup;
            public static System.Predicate<System.Collections.Generic.List<T>> nuq;
            public static kHp.VHP<Rrb8, bool> nur;
            public static kHp.VHP<Rrb8, bool> nus;
            public static kHp.VHP<Rrb8, bool> nut;
            public static kHp.VHP<Rrb8, double> nuu;
            public static kHp.VHP<Rrb8, bool> nuv;
            public static kHp.VHP<Rrb8, bool> nuw;
            public static System.Predicate<Rrb8> nux;
            public static kHp.VHP<System.Collections.Generic.KeyValuePair<Rrb8, System.Collections.Generic.List<Rrb8>>, int> nuy;
            public static kHp.VHP<System.Collections.Generic.KeyValuePair<Rrb8, System.Collections.Generic.List<Rrb8>>, bool> nuz;
            public static kHp.VHP<System.Collections.Generic.KeyValuePair<Rrb8, System.Collections.Generic.List<Rrb8>>, bool> nva;

            static brf()
            {
                Rrb8.brf<T>.nuo = new Rrb8.brf<T>();
            }

            public brf()
            {
            }

            internal int nvb(T x) => x.TcO2;

            internal bool nvc(System.Collections.Generic.List<T> x) => !FHt.jHD.F2en<T>(x);
            /// <summary>
            /// True only for a qn8d node whose Vn8m lies outside 0..1 by more than 0.00001; for
            /// example, Vn8m -0.00002 returns qn8d, while -0.000005 or 1.000005 returns false
            /// whatever qn8d is.
            /// </summary>
            internal bool nvd(Rrb8 node)
            {
                if (node.Vn8m < -0.00001)
                {
                    return node.qn8d;
                }
                if (node.Vn8m > 1.00001)
                {
                    return node.qn8d;
                }
                return false;
            }
            internal bool nve(Rrb8 x) => x.zn8f;
            internal bool nvf(Rrb8 x) => !x.zn8f;
            internal double nvg(Rrb8 x) => x.Vn8m;
            internal bool nvi(Rrb8 x) => x.zn8f;
            internal bool nvj(Rrb8 up) => up.pn8k;
            internal bool nvk(Rrb8 x) => x.pn8k;
            /// <summary>
            /// nvl gives a pair's list count as a key; nvm keeps counts above 2 and nvn counts
            /// below 2, so a pair with exactly two entries passes neither.
            /// </summary>
            internal int nvl(System.Collections.Generic.KeyValuePair<Rrb8, System.Collections.Generic.List<Rrb8>> x) => x.Value.Count;
            internal bool nvm(System.Collections.Generic.KeyValuePair<Rrb8, System.Collections.Generic.List<Rrb8>> x) => x.Value.Count > 2;
            internal bool nvn(System.Collections.Generic.KeyValuePair<Rrb8, System.Collections.Generic.List<Rrb8>> x) => x.Value.Count < 2;
        }

        #region Predicates

        /// <summary>
        /// Matches overlap triples by the TcO2 of element 0 and element 2 against minCross and
        /// maxCross; element 1 is not checked, and the array must hold at least three entries.
        /// </summary>
        private sealed class brg
        {
            public int minCross;
            public int maxCross;

            internal bool nvo(Trxu.xrx6[] overlap) => (overlap[0].FcO5.TcO2 == minCross &&
                        overlap[2].FcO5.TcO2 == maxCross);

        }

        /// <summary>
        /// nvp and nvq test a list for the first or second node of pair1, using the list's
        /// Equals-based Contains.
        /// </summary>
        private sealed class brh
        {
            public ValueTypes.ValuePair<Rrb8, Rrb8> pair1;

            internal bool nvp(System.Collections.Generic.List<Rrb8> x) => x.Contains(pair1.First);

            internal bool nvq(System.Collections.Generic.List<Rrb8> x) => x.Contains(pair1.Second);

        }

        /// <summary>
        /// Holds segmentArray in its own object so that several brj instances can point at the same
        /// array through nvr.
        /// </summary>
        private sealed class bri<T> where T : CrxQ
        {
            public T[] segmentArray;
        }

        private sealed class brj<T> where T : CrxQ
        {
            public ValueTypes.ValuePair<int, int> pair1;
            public Rrb8.bri<T> nvr;

            /// <summary>
            /// pair1 holds two indexes into nvr.segmentArray; both must be in range and nvr must be
            /// set, and elements 0 and 2 of x must be those exact segment instances.
            /// </summary>
            internal bool nvs(Trxu.xrx6[] x) => (object)x[0].FcO5 == (object)nvr.segmentArray[pair1.First] &&
                    (object)x[2].FcO5 == (object)nvr.segmentArray[pair1.Second];

        }

        [Serializable]
        private sealed class brk<T> where T : CrxQ
        {
            /// <summary>
            /// One shared instance per T, built in the static constructor, with static delegate
            /// slots beside it.
            /// </summary>
            public static readonly Rrb8.brk<T> nvt;
            public static kHp.VHP<Trxu.xrx6[], bool> nvu;
            public static kHp.VHP<Trxu.xrx6[], bool> nvv;
            public static kHp.VHP<Rrb8, double> nvw;

            static brk()
            {
                Rrb8.brk<T>.nvt = new Rrb8.brk<T>();
            }

            public brk()
            {
            }

            /// <summary>
            /// nvx and nvy have the same body, both keeping arrays for which Rrb8.HnCn is false.
            /// </summary>
            internal bool nvx(Trxu.xrx6[] x) => !Rrb8.HnCn(x);

            internal bool nvy(Trxu.xrx6[] x) => !Rrb8.HnCn(x);

            /// <summary>
            /// Key selector that gives the X coordinate of the node's ln8K point.
            /// </summary>
            internal double nvz(Rrb8 node) => node.ln8K.X;
        }

        /// <summary>
        /// nwa keeps nodes on the same mn8Q instance as cross1; nwb also requires zn8f, so its
        /// matches are a subset of nwa's.
        /// </summary>
        private sealed class brl
        {
            public Rrb8 cross1;

            internal bool nwa(Rrb8 x) => (object)x.mn8Q == (object)cross1.mn8Q;

            internal bool nwb(Rrb8 x) => x.zn8f &&
                    (object)x.mn8Q == (object)cross1.mn8Q;

        }

        /// <summary>
        /// Reads cross1 through nwc, so nwc and its cross1 must be assigned before nwd runs.
        /// </summary>
        private sealed class brm
        {
            public CrxQ prevCurve;
            public Rrb8.brl nwc;

            /// <summary>
            /// A node passes when it lies on prevCurve, shares cross1's vn8L instance, and either
            /// IsOne holds for Vn8m with tolerance 0.00001 or ln8K equals the curve's UcOj while
            /// Vn8m exceeds 0.9; for example, Vn8m 0.95 passes only through that second test.
            /// </summary>
            internal bool nwd(Rrb8 x)
            {
                return (object)x.mn8Q == (object)prevCurve &&
                    (global::MathUtilities.MathExtensions.IsOne(x.Vn8m, 0.00001) ||
                            (x.ln8K == x.mn8Q.UcOj && x.Vn8m > 0.9)) &&
                    (object)x.vn8L == (object)nwc.cross1.vn8L;
            }
        }

        private sealed class brn
        {
            public CrxQ nextCurve;

            internal bool nwe(Rrb8 x) => (object)x.mn8Q == (object)nextCurve;
        }

        [Serializable]
        private sealed partial class bro
        {
            /// <summary>
            /// Shared instance whose methods back the static delegate fields; nxy, nyb, nyi and nyp
            /// fill those fields on first call and reuse them afterwards.
            /// </summary>
            public static readonly Rrb8.bro nwf;
            public static kHp.VHP<Rrb8, Rrb8> nwg;
            public static kHp.VHP<System.Collections.Generic.List<LrK2.ErKC>, System.Collections.Generic.List<prKE.frKT>> nwh;
            public static kHp.VHP<LrK2.ErKC, bool> nwj;
            public static kHp.VHP<Rrb8, bool> nwk;
            public static kHp.VHP<Rrb8, bool> nwm;
            public static kHp.VHP<LrK2.ErKC, bool> nwn;
            public static kHp.VHP<LrK2.ErKC, QrKw.vrKW> nwo;
            public static kHp.VHP<ValueTypes.ValuePair<Rrb8, QrKw.vrKW>, QrKw.vrKW> nwp;
            public static kHp.VHP<bool, bool> nwq;
            public static kHp.VHP<Rrb8, bool> nwr;
            public static kHp.VHP<bool, bool> nws;
            public static kHp.VHP<Rrb8, bool> nwt;
            public static kHp.VHP<Rrb8, bool> nwu;
            public static kHp.VHP<Rrb8, bool> nwv;
            public static kHp.VHP<Rrb8, bool> nww;
            public static kHp.VHP<LrK2.ErKC, int> nwx;
            public static kHp.VHP<LrK2.ErKC, int> nwy;
            public static kHp.VHP<QrKw.vrKW, LrK2.ErKC> nwz;
            public static kHp.VHP<System.Collections.Generic.List<QrKw.vrKW>, System.Collections.Generic.List<LrK2.ErKC>> nxa;
            public static kHp.VHP<Rrb8, bool> nxb;
            public static kHp.VHP<Rrb8, bool> nxd;
            public static kHp.VHP<Rrb8.Nrvm, bool> nxe;
            public static kHp.VHP<bool, bool> nxg;
            public static kHp.VHP<bool, bool> nxh;
            public static kHp.VHP<LrK2.ErKC, LrK2.ErKC> nxi;
            public static kHp.VHP<System.Collections.Generic.List<LrK2.ErKC>, System.Collections.Generic.List<LrK2.ErKC>> nxj;
            public static kHp.VHP<System.Collections.Generic.List<LrK2.ErKC>, bool> nxk;
            public static kHp.VHP<Rrb8, bool> nxl;
            public static kHp.VHP<Rrb8, bool> nxm;
            public static kHp.VHP<Rrb8.Nrvm, System.Collections.Generic.List<LrK2.ErKC>> nxn;
            public static kHp.VHP<Rrb8.Nrvm, System.Collections.Generic.List<LrK2.ErKC>> nxo;

            static bro()
            {
                Rrb8.bro.nwf = new Rrb8.bro();
            }

            public bro()
            {
            }

            internal Rrb8 nxq(Rrb8 x) => x.Ln8A;

            internal System.Collections.Generic.List<prKE.frKT> nxr(System.Collections.Generic.List<LrK2.ErKC> x) => FHt.jHD.c2ed<prKE.frKT>(drnJ.trno.xceG<LrK2.ErKC>(x));
            internal bool nxs(LrK2.ErKC curve) => !curve.KnDi;

            /// <summary>
            /// nxt and nxu have the same body: true when Pn86 maps at least one key to false.
            /// </summary>
            internal bool nxt(Rrb8 node) => node.Pn86.ContainsValue(false);

            internal bool nxu(Rrb8 node) => node.Pn86.ContainsValue(false);
            internal bool nxv(LrK2.ErKC x) => !x.KnDi;

            /// <summary>
            /// Wraps x in a new vrKW with gnDZ reset to 0, so each call yields a fresh object.
            /// </summary>
            internal QrKw.vrKW nxw(LrK2.ErKC x) => new QrKw.vrKW(x) 
            { 
                gnDZ = 0 
            };
            internal QrKw.vrKW nxx(ValueTypes.ValuePair<Rrb8, QrKw.vrKW> pair) => pair.Second;

            /// <summary>
            /// Passes Pn86's values and a negating delegate to b2eI; the ?? assignment builds that
            /// delegate once and reuses it, and nyb does the same with nws and nyc.
            /// </summary>
            internal bool nxy(Rrb8 x) => FHt.jHD.b2eI<bool>(x.Pn86.Values, nwq ?? (nwq = new kHp.VHP<bool, bool>(Rrb8.bro.nwf.nya)));

            internal bool nya(bool y) => !y;

            internal bool nyb(Rrb8 x) => FHt.jHD.b2eI<bool>(x.Pn86.Values, nws ?? (nws = new kHp.VHP<bool, bool>(Rrb8.bro.nwf.nyc)));

            internal bool nyc(bool y) => !y;
            internal bool nyd(Rrb8 node) => node.qn8d;

            internal bool nye(Rrb8 x) => x.qn8d;

            internal bool nyf(Rrb8 node) => node.qn8d;

            internal int nyg(LrK2.ErKC x) => x.TcO2;
            internal int nyh(LrK2.ErKC x) => x.TcO2;
            /// <summary>
            /// Maps each vrKW of a loop through nyj to its LrK2.ErKC form and passes the result to
            /// c2ed.
            /// </summary>
            internal System.Collections.Generic.List<LrK2.ErKC> nyi(System.Collections.Generic.List<QrKw.vrKW> loop) => FHt.jHD.c2ed<LrK2.ErKC>(FHt.jHD.Select<QrKw.vrKW, LrK2.ErKC>(loop, nwz ?? (nwz = new kHp.VHP<QrKw.vrKW, LrK2.ErKC>(Rrb8.bro.nwf.nyj))));
            internal LrK2.ErKC nyj(QrKw.vrKW curve) => curve;
            /// <summary>
            /// A new bsr is made per call to carry node into odh, which b2eI then receives with
            /// Rrb8.mn8M; b2eI is reached only for qn8d nodes, since &amp;&amp; short-circuits.
            /// </summary>
            internal bool nyk(Rrb8 node)
            {
                var closure = new Rrb8.bsr();
                closure.node = node;
                return closure.node.qn8d &&
                    FHt.jHD.b2eI<ExitDirection>(Rrb8.mn8M, new kHp.VHP<ExitDirection, bool>(closure.odh));
            }
            /// <summary>
            /// Like nyk but with two closures over the same node: b2eI must hold for odi over mn8M
            /// and fail for odj, again only for qn8d nodes.
            /// </summary>
            internal bool nyl(Rrb8 node)
            {
                var closure = new Rrb8.bss();
                closure.node = node;
                return closure.node.qn8d &&
                    FHt.jHD.b2eI<ExitDirection>(Rrb8.mn8M, new kHp.VHP<ExitDirection, bool>(closure.odi)) &&
                    !FHt.jHD.b2eI<ExitDirection>(Rrb8.mn8M, new kHp.VHP<ExitDirection, bool>(closure.odj));
            }
            internal bool nym(Rrb8.Nrvm x)
            {
                return x != null;
            }


            /// <summary>
            /// nyn returns its flag and nyo its negation, so each can serve as a bool-to-bool
            /// delegate.
            /// </summary>
            internal bool nyn(bool flag) => flag;


            internal bool nyo(bool x) => !x;
            /// <summary>
            /// Passes each curve of the loop through the cached nxi delegate, built from nwf on
            /// first use, and hands the mapped sequence to c2ed.
            /// </summary>
            internal System.Collections.Generic.List<LrK2.ErKC> nyp(System.Collections.Generic.List<LrK2.ErKC> loop) => FHt.jHD.c2ed<LrK2.ErKC>(FHt.jHD.Select<LrK2.ErKC, LrK2.ErKC>(loop, nxi ?? (nxi = new kHp.VHP<LrK2.ErKC, LrK2.ErKC>(Rrb8.bro.nwf.nyq))));
        }
        #endregion // Predicates
    }
}
