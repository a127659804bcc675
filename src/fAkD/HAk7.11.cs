/*
 * Traces closed result loops through a graph of intersection nodes built from two polygons'
 * segments, and clips one set of decomposed shapes against another. FindOverlappingLoops picks the
 * loops of each polygon that really intersect and the segment pairs between them. TraceLoops walks
 * the node graph built from those results, and ChooseExit decides at each node which of four exit
 * directions to follow. The static tables set here give ChooseExit the opposite of each direction
 * and the order in which directions are tried. xADZ and ClipDecomposedShapes split, match and
 * recombine loop lists around helper clipping routines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using TAmw;
using JAMF;
using HAMJ;
using HALw;
using MV8j;
using QMVN;
using UMq8;
using PathGeometry.Intersections;
using eVaz;
using CAed;
using bAed;
using dAed;
using sAed;
using ME6r;
using ME6C;
using PC7i;
using QC7r;
using QC7O;
using KC7X;
using KC7p;
using cAJU = global::PathGeometry.PathSegment;
using vAJE;
using vAJp;
using AAi2;
using AADt;
using iA8Z;
using oA88;
using NA89;
using SA8E;
using IA8D;
using mA8z;
using LA8p;
using QA5A;
using pA5n = global::Geometry.Rect;
using QA5p;
using rA5m;
using WA5E;
using rAmw;
using aAmn;
using fAmb;
using AKqe;
using NKqV;
using cKqK;
using gKqx;
using gKq0;
using pKqw;
using dAPE = global::Quaratia.Geometry.Vector2D;
using CAPY;
using OADM;
using PADP;
using cADk;
using gADf;
using VA6v;
using UA6U;
using MA6b;
using rAMG;
using eADV;
using dAM1;
using VA69;
using JA6Y;
using qALb;
using bAor;
using rAo7;
using zA7a;
using dVpA;
using JVpQ;
using tVpV;
using BVpb;
using hVpx;
using XVAJ;
using FV8V;
using nLwJ;
using OLwL;
using yLw8;
using DLws;
using GLwF;
using xLwc;
using XA7o;
using BA7n;
using ZA7c;
using bA7z;
using bLwE;
using mAJA;
using QAJC;
using VACe;
using HADm;
using JAMm;
using LALO;
using wAoR;
using IAoc;
using SAoy;
using YAoV;
using tAJ4;
using GALI;
using MAL8;
using sALp;
using vVae;
using xVah;
using WVbR;
using cVPJ;
using fVPj;
using eVkn;
using hVkO;
using gVkU;
using SVkJ;
using WVk8;
using IBWA;
using LBWQ;
using KBWA;
using PBWj;
using kBWW;
using ABWP;
using QBWv;
using pBWH;
using YBWN;
using dBWh;
using AB77;
using fB7Y;
using oB73;
using vB7T;
using zB7g;
using BB7Q;
using MNvO;
using lNvY;
using tNvF;
using GNv7;
using INvm;
using TNvx;
using BNii;
using ONih;
using WNip;
using FNiv;
using CNrB;
using JNrK;
using JNrO;
using LNre;
using PNrj;
using FNrJ;
using MDsn;
using XDsM;
using VDs3;
using jDsT;
using FDsS;
using YDsb;
using giXR;
using IiXf;
using FiXc;
using LiXG;
using ViXx;
using XiC8;
using WiCk;
using KiKf;
using FiCk;
using XiCx;
using bqac;
using iqlw;
using RqlJ;
using WqlF;
using XqlQ;
using ZqlV;
using dqar;
using cqa1;
using jqaU;
using fAPe;
using sAlb;
using uAlE;
using pAla;
using yAlV;
using wAlL;
using BAlc;
using YVpA;
using gVpE;
using gVpk;
using RVpA;
using QVpO;
using cVpj;
using FVpe;
using tVpk;
using dVpb;
using WVpN;
using eVpn;
using eVpe;
using bVpg;
using PVpH;
using KVpS;
using JBFJ;
using VBFQ;
using MBF7;
using QBFX;
using RBFm;
using WBFR;
using dBFc;
using jBFv;
using KBFm;
using UA6j;
using YA6x;
using qA6m;
using cA6v;
using ZqlO;
using fqm8;
using bqmk;
using CA7c;
using cA7B;
using CVvf;
using aVv0;
using QVvd;
using fVv4;
using WqN3;
using tqbl;
using fqb6;
using RqbO;
using qqbz;
using vqic;
using bqij;
using XqiW;
using CqiD;
using GqiB;
using IwmM;
using RwDJ;
using llcC;
using fqcb;
using iqcE;
using LqcN;
using PqIc;
using PqIM;
using QqIJ;
using APVk;
using APsa;
using eqS0;
using sqS4;
using eqS3;
using xqSc;
using RqSS;
using XqSF;
using WqSL;
using dBKG;
using aqc2;
using QBbQ;
using qBbM;
using GqqA;
using cqqH;
using pqqV;
using vqqc;
using OBxJ;
using qMyF;
using yMCG;
using OMDh;
using xMCC;
using oix2;
using aiEJ;
using oiE1;
using Wyyw;
using HizV;
using MiO1;
using WiOe;
using FiO4;
using GiOk;
using WiOR;
using fiOk;
using qiqv;
using vixD;
using vi2J;
using wix7;
using CiyC;
using pyyH;
using OyyW;
using lyym;
using MAi8;
using TAiP;
using LAiG;
using hyCV;
using nyCZ;
using szCH;
using nyCW;
using kyCT;
using h4c8;
using H4cA;
using s4kd;
using t4k7;
using g4Kt;
using p4KG;
using S4K7;
using z4Kv;
using g4KC;
using UhCN;
using BhCa;
using HhCx;
using YEuS;
using dhCW;
using Mg6y;
using uhSI;
using DhSZ;
using YhSW;
using AgCl;
using agC5;
using bFwb;
using rFwq;
using FFwY;
using zAia;

namespace fAkD
{
    public partial class HAk7
    {
        /// <summary>
        /// Builds the direction tables once per type; ChooseExit reads CACg and IACN on every call.
        /// </summary>
        static HAk7()
        {
            // Maps each direction to the other direction on the same shape, Lower to Higher and
            // back; Null maps to itself so a lookup with no previous decision still succeeds.
            CACg = new Dictionary<ExitDirection, ExitDirection>
            {
                { ExitDirection.Shape1Lower, ExitDirection.Shape1Higher },
                { ExitDirection.Shape1Higher, ExitDirection.Shape1Lower },
                { ExitDirection.Shape2Lower, ExitDirection.Shape2Higher },
                { ExitDirection.Shape2Higher, ExitDirection.Shape2Lower },
                { ExitDirection.Null, ExitDirection.Null }
            };
            // The order of this list is the order in which candidates are tried, so when several
            // exits qualify, the earliest here wins: Shape1Lower, then Shape2Lower, Shape1Higher,
            // Shape2Higher.
            IACN = new List<ExitDirection>
            {
                ExitDirection.Shape1Lower,
                ExitDirection.Shape2Lower,
                ExitDirection.Shape1Higher,
                ExitDirection.Shape2Higher
            };
            hACc = new List<ExitDirection>
            {
                ExitDirection.Shape1Higher,
                ExitDirection.Shape2Higher
            };
        }

        /// <summary>
        /// Each outer pass starts from the first node whose _Curve1 is not a master curve, follows
        /// ChooseExit from node to node, and collects the segment stored for each chosen direction
        /// until it returns to the start node or runs out of exits. The outer loop stops on the
        /// first pass that collects no segment.
        /// </summary>
        private static List<List<TSegment>> TraceLoops<TSegment>(List<List<TSegment>> a, List<List<TSegment>> b, Polygon<TSegment> c, Polygon<TSegment> d, List<ValueTypes.ValuePair<int, int>> e)
            where TSegment : nA8X
        {
            var list = hA7K(a, b, c, d, e);
            var list2 = new List<List<TSegment>>();
            while (true)
            {
                // flag records whether the first direction accepted by RAk4 on this pass was
                // Shape1Lower, and flag2 ensures only that first one counts; flag later decides
                // whether the loop is reversed.
                var flag = false;
                var flag2 = false;
                var list3 = new List<TSegment>();
                var list4 = list.Where(node => node._Curve1.IsMasterCurve == false).ToList<HAk7>();
                var num = list4.Count<HAk7>();
                // flag3 is the orientation passed into ChooseExit; it starts true and is replaced
                // only when a chosen exit's GAD7 entry is 0 or Outwards.
                var flag3 = true;
                if (num > 0)
                {
                    var item = list4.First<HAk7>();
                    var item2 = item;
                    var lastDecision = ExitDirection.Null;
                    while (true)
                    {
                        var num2 = ChooseExit(item, lastDecision, flag3);
                        if (!flag2 && RAk4(num2))
                        {
                            flag2 = true;
                            flag = (num2 == ExitDirection.Shape1Lower);
                        }
                        // A dead end with segments already collected ends the walk; with none
                        // collected, the walk retries from the next start candidate in list4, and
                        // gives up once the last one has been tried.
                        if (num2 == ExitDirection.Null)
                        {
                            if (list3.Any<TSegment>())
                            {
                                break;
                            }
                            var num3 = list4.IndexOf(item);
                            if (num3 < 0 || num3 >= num - 1)
                            {
                                break;
                            }
                            var item3 = list4.ElementAt(num3 + 1);
                            item2 = item3;
                            item = item3;
                        }
                        else
                        {
                            if (item.GAD7[num2] == 0 || item.GAD7[num2] == RelativeOrientation.Outwards)
                            {
                                flag3 = GetOrientation(item, num2);
                            }
                            if (item.DADC[num2] != null)
                            {
                                // Only directions with a stored segment add to the loop; a null
                                // entry still moves to the next node.
                                list3.Add(item.DADC[num2] as TSegment);
                            }
                            item = item.mA7Y(num2, false);
                            lastDecision = num2;
                            // Reaching the node the walk started from closes the loop.
                            if (item == item2)
                            {
                                break;
                            }
                        }
                    }
                }
                if (!list3.Any<TSegment>())
                {
                    break;
                }
                // For example, if the first RAk4 direction taken was Shape1Lower, cAJU.ReverseAll
                // flips the collected loop before it is stored; otherwise it is kept in walk
                // order.
                list2.Add(flag ? cAJU.ReverseAll(list3) : list3);
            }
            // Called once after all passes, with every node and every traced loop.
            dADE(list, list2, true);
            return list2;
        }
        /// <summary>
        /// Shapes equal under eqNK in both inputs are set aside unclipped; every remaining shape of
        /// the first input is then cut against each remaining shape of the second, one after
        /// another.
        /// </summary>
        private static IEnumerable<List<aAet>> ClipDecomposedShapes(List<List<aAet>> a, List<List<aAet>> b)
        {
            var list = UADg(a);
            var list2 = UADg(b);
            var decompose2Copy = list2;
            // ToList runs the filter at once, so the matches are fixed before list is changed
            // below.
            var list3 = list.Where(shape => decompose2Copy.Any(other => other.eqNK(shape))).ToList<HAk7.DecomposedShape>();
            foreach (var item in list3)
            {
                list.Remove(item);
            }
            var decompose1Copy = list;
            // This second filter compares the second input's shapes with the first input's shapes
            // left after the matches were removed, not with the full first list.
            foreach (var item2 in list2.Where(shape => decompose1Copy.Any(other => other.eqNK(shape))).ToList<HAk7.DecomposedShape>())
            {
                list2.Remove(item2);
            }
            // Each pass replaces list with the pieces cut from it, so the next shape of the second
            // input clips those pieces rather than the original shapes; if no shapes remain here,
            // list is left unchanged.
            foreach (var item3 in list2)
            {
                item3.Normalize();
                var list4 = new List<HAk7.DecomposedShape>();
                foreach (var item4 in list)
                {
                    // Each shape contributes the pieces from kAD3 against the outline plus the
                    // pieces from RADj against every hole.
                    list4.AddRange(kAD3(item4, item3.Outline));
                    foreach (var list5 in item3.Holes)
                    {
                        list4.AddRange(RADj(item4, list5));
                    }
                }
                list = list4;
            }
            // The matched shapes come first in the output, followed by the clipped pieces.
            list3.AddRange(list);
            return vMITEVEX(list3);
        }
        /// <summary>
        /// Finds which loops of a and b intersect and returns those loops as c and d, together with
        /// every overlapping segment-index pair e that lies between two such loops.
        /// </summary>
        private static void FindOverlappingLoops<TSegment>(Polygon<TSegment> a, Polygon<TSegment> b, out List<List<TSegment>> c, out List<List<TSegment>> d, out List<ValueTypes.ValuePair<int, int>> e) where TSegment : nA8X
        {
            // Entries map an index into original to the index of the inputSegments loop holding
            // that segment; -1 stays for any segment not in a loop.
            var array = new int[a.original.Length];
            var array2 = new int[b.original.Length];
            for (var i = 0; i < array.Length; i++)
            {
                array[i] = -1;
            }
            for (var j = 0; j < array2.Length; j++)
            {
                array2[j] = -1;
            }
            var num3 = 0;
            foreach (var list in a.inputSegments)
            {
                foreach (var segment in list)
                {
                    array[segment.YAJV] = num3;
                }
                num3++;
            }
            num3 = 0;
            foreach (var list2 in b.inputSegments)
            {
                foreach (var segment2 in list2)
                {
                    array2[segment2.YAJV] = num3;
                }
                num3++;
            }
            // TA7L yields candidate pairs of indices into a.original and b.original; each is
            // confirmed below with a geometric test.
            var overlaps = TA7L(a.original, b.original).ToList<ValueTypes.ValuePair<int, int>>();
            var list3 = new List<ValueTypes.ValuePair<int, int>>();
            var flag = false;
            foreach (var overlap in overlaps)
            {
                var thisLoop = array[overlap.First];
                var otherLoop = array2[overlap.Second];
                // The predicate matches a pair in list3 for the same two loops; when mVap.AV7e
                // reports a match, the intersection test is skipped, so a loop pair is tested only
                // until it is confirmed once.
                if (!mVap.AV7e(list3, pair => pair.First == thisLoop && pair.Second == otherLoop))
                {
                    // A pair counts if bA8S finds any intersection or tFNG finds one within 0.001;
                    // flag is shared by reference across all these calls.
                    if (((nA8X)a.original[overlap.First]).bA8S(b.original[overlap.Second], false, false, false).Any<SegmentIntersection[]>()
                        || ((nA8X)a.original[overlap.First]).tFNG(b.original[overlap.Second], 0.001, ref flag).Any<SegmentIntersection>())
                    {
                        list3.Add(new ValueTypes.ValuePair<int, int>(thisLoop, otherLoop));
                    }
                }
            }
            // Keeps every candidate segment pair whose two loops were confirmed, including pairs
            // that did not themselves pass the intersection test.
            e = new List<ValueTypes.ValuePair<int, int>>();
            foreach (var overlap2 in overlaps)
            {
                if (mVap.AV7e(list3, pair => pair.First == array[overlap2.First] && pair.Second == array2[overlap2.Second]))
                {
                    e.Add(overlap2);
                }
            }
            // The loop indices of confirmed pairs go through mVap.VVCV and are then mapped back to
            // the input loops.
            c = mVap.VVCV(list3.Select(pair => pair.First)).Select(loopIndex => a.inputSegments[loopIndex]).ToList<List<TSegment>>();
            d = mVap.VVCV(list3.Select(pair => pair.Second)).Select(loopIndex => b.inputSegments[loopIndex]).ToList<List<TSegment>>();
        }
        /// <summary>
        /// Returns the next exit from a node given the previous exit, or Null when the walk cannot
        /// go on. The candidate filters noa to nog live on the btb context, which carries the node,
        /// the previous exit, the taboo direction and the orientation.
        /// </summary>
        private static ExitDirection ChooseExit(object a, ExitDirection b, bool c)
        {
            var context = new btb();
            context.node = (HAk7)a;
            context.lastDecision = b;
            context.lastOrientation = c;
            // A node without jADK offers no choice: the walk keeps its previous direction unless
            // tADk marks that direction, in which case it stops with Null.
            if (!context.node.jADK)
            {
                if (context.node.tADk[context.lastDecision])
                {
                    context.lastDecision = ExitDirection.Null;
                }
                return context.lastDecision;
            }
            // taboo is the opposite of the previous direction on the same shape, looked up in
            // CACg.
            context.taboo = HAk7.CACg[context.lastDecision];
            List<ExitDirection> candidates = null;
            var allowed = HAk7.IACN.Where(context.nnz);
            // After Null or an RAk4 direction, candidates come from noa, falling back to nob when
            // wADp is set and noa gives none; a single candidate is returned at once.
            if (context.lastDecision == ExitDirection.Null || RAk4(context.lastDecision))
            {
                candidates = allowed.Where(context.noa).ToList<ExitDirection>();
                if (context.node.wADp && !candidates.Any<ExitDirection>())
                {
                    candidates = allowed.Where(context.nob).ToList<ExitDirection>();
                }
                if (candidates.Count<ExitDirection>() == 1)
                {
                    return candidates.First<ExitDirection>();
                }
            }
            // For other previous directions, or when the first step left no usable candidates as
            // judged by mVap.jV7v, candidates come from noc, with nod as fallback when PAD2 is
            // set.
            if (!RAk4(context.lastDecision) && !mVap.jV7v(candidates))
            {
                candidates = allowed.Where(context.noc).ToList<ExitDirection>();
                if (context.node.PAD2 && !candidates.Any<ExitDirection>())
                {
                    candidates = allowed.Where(context.nod).ToList<ExitDirection>();
                }
                if (candidates.Count<ExitDirection>() == 1)
                {
                    return candidates.First<ExitDirection>();
                }
            }
            if (candidates.Any<ExitDirection>())
            {
                var preferred = candidates.Where(context.noe).ToList<ExitDirection>();
                // With no previous decision the first noe match is returned even if several exist.
                if (preferred.Count == 1 || context.lastDecision == ExitDirection.Null)
                {
                    return preferred[0];
                }
                // noe matches are preferred; nof then narrows the pool, and if it does not leave
                // exactly one, the first of the pool in IACN order is taken.
                var pool = preferred.Any<ExitDirection>() ? preferred : candidates;
                var filtered = pool.Where(context.nof).ToList<ExitDirection>();
                if (filtered.Count<ExitDirection>() != 1)
                {
                    return pool.First<ExitDirection>();
                }
                return filtered[0];
            }
            // With no candidate at all, a Parallel previous direction that tADk does not mark is
            // simply continued.
            if (context.lastDecision != ExitDirection.Null
                && !context.node.tADk[context.lastDecision]
                && context.node.GAD7[context.lastDecision] == RelativeOrientation.Parallel)
            {
                return context.lastDecision;
            }
            // Last resort is the first allowed direction passing nog; if none does, Null ends the
            // walk.
            var fallback = allowed.Where(context.nog).ToList<ExitDirection>();
            if (fallback.Any<ExitDirection>())
            {
                return fallback.First<ExitDirection>();
            }
            return ExitDirection.Null;
        }
        /// <summary>
        /// XOR of two tests, for example AADu nonzero with RAk4 true gives true ^ false = true, and
        /// AADu zero with RAk4 false gives false ^ true = true; the result is false only when
        /// exactly one of the two tests is true.
        /// </summary>
        private static bool GetOrientation(object a, ExitDirection b)
        {
            return ((HAk7)a).AADu[b] != 0 ^ !RAk4(b);
        }
        /// <summary>
        /// Loops of either input for which OnlyTwoPartsWithHigherExist holds bypass EADd and go
        /// straight to the output; the others are combined in both directions.
        /// </summary>
        public static List<List<PathAdjuster>> xADZ(List<List<PathAdjuster>> a, List<List<PathAdjuster>> b)
        {
            var list = new List<List<PathAdjuster>>();
            var list2 = new List<List<PathAdjuster>>();
            var list3 = new List<List<PathAdjuster>>();
            foreach (var list4 in a)
            {
                if (PathAdjuster.OnlyTwoPartsWithHigherExist(list4))
                {
                    list3.Add(list4);
                }
                else
                {
                    list.Add(list4);
                }
            }
            foreach (var list5 in b)
            {
                if (PathAdjuster.OnlyTwoPartsWithHigherExist(list5))
                {
                    list3.Add(list5);
                }
                else
                {
                    list2.Add(list5);
                }
            }
            // EADd runs with each input as first argument in turn, and a null result counts as
            // empty.
            var result = EADd(list, list2) ?? new List<List<PathAdjuster>>();
            var result2 = EADd(list2, list) ?? new List<List<PathAdjuster>>();
            result.AddRange(result2);
            // Output order: first-against-second results, second-against-first results, then the
            // bypassed loops, those from a before those from b.
            result.AddRange(list3);
            return result;
        }
        /// <summary>
        /// Orders intersections first by WAmj built from iFNH at the intersection parameter, and
        /// uses BFNT at that parameter to settle ties or zero values.
        /// </summary>
        private class IntersectionComparer : IComparer<SegmentIntersection>
        {
            public int Compare(SegmentIntersection a, SegmentIntersection b)
            {
                var first = a.Segment.iFNH(a.Parameter);
                var second = b.Segment.iFNH(b.Parameter);
                if (!first.IsZero && !second.IsZero)
                {
                    var num = new WAmj(first).CompareTo(new WAmj(second));
                    if (num != 0)
                    {
                        return num;
                    }
                    // Equal iFNH values on two segments that both have vAJI count as equal,
                    // without the BFNT check.
                    if (a.Segment.vAJI && b.Segment.vAJI)
                    {
                        return num;
                    }
                }
                // Reached when either iFNH value is zero, or when they tie and the vAJI test does
                // not apply; for example, a nonzero first value against a zero second value is
                // settled here.
                return new WAmj(a.Segment.BFNT(a.Parameter)).CompareTo(new WAmj(b.Segment.BFNT(b.Parameter)));
            }
        }
        private partial class DecomposedShape
        {
            /// <summary>
            /// Outline is the outer boundary; Holes holds one list per hole; Bounds is a pA5n.
            /// </summary>
            internal List<aAet> Outline;
            internal List<List<aAet>> Holes;
            internal pA5n Bounds;
            /// <summary>
            /// Runs oMVg.UMIg and then oMVg.EMII on the outline and, separately, on the holes.
            /// </summary>
            internal void Normalize()
            {
                var list = new List<List<aAet>>();
                // The outline is wrapped in a local list so it can go through routines that take a
                // list of loops. A list that UMIg assigns through ref replaces only this wrapper,
                // so only changes made within the Outline list itself reach the field.
                list.Add(this.Outline);
                oMVg.UMIg(ref list);
                oMVg.EMII(list);
                // Holes is passed by ref directly, so a list that UMIg assigns replaces the field
                // itself.
                oMVg.UMIg(ref this.Holes);
                oMVg.EMII(this.Holes);
            }
        }
    }
}
