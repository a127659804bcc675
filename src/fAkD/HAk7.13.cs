/*
 * Nested helpers of HAk7 that each hold a few captured values and expose small predicates,
 * selectors and factories for queries over HAk7 nodes, intersection arrays, exit directions, zones
 * and path lists. Each method reads its class's fields directly, so the radius, dictionaries,
 * reference node or path-list sets must be assigned before the method runs. The generic brp and
 * brw keep one static instance each, plus static Func slots whose signatures match their instance
 * methods. Most tests compare a candidate with the captured value by reference, by point equality
 * within a tolerance, or by the orientation and decision state stored per exit direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using Rect = global::Geometry.Rect;
using Quaratia.Utils;

namespace fAkD
{
    public partial class HAk7
    {
        private sealed partial class bro<T>
        {
            /// <summary>
            /// True only when entry 0's node1 is the segment at pair1.First in nkd.thisSegmentArray
            /// and entry 2's node1 is the segment at pair1.Second in nkd.otherSegmentArray. x needs
            /// at least three entries, and nkd and pair1 must already be set.
            /// </summary>
            internal bool nke(INode[] x)
            {
                return x[0].node1 == nkd.thisSegmentArray[pair1.First] && x[2].node1 == nkd.otherSegmentArray[pair1.Second];
            }
        }
        [Serializable]
        private sealed class brp<T> where T : IBoundedShape
        {
            /// <summary>
            /// The single shared instance whose methods the static Func fields below can point at.
            /// </summary>
            public static readonly brp<T> nkf = new brp<T>();
            /// <summary>
            /// The delegate slots have no initializer, so each holds null until assigned. nkg and
            /// nkh match nkn and nko, the bool slots match nkp, nkq and nks, and the double slots
            /// match nkr and nkt.
            /// </summary>
            public static Func<INode[], HAk7> nkg;
            public static Func<INode[], HAk7> nkh;
            public static Func<HAk7, bool> nki;
            public static Func<HAk7, bool> nkj;
            public static Func<HAk7, double> nkk;
            public static Func<HAk7, bool> nkl;
            public static Func<HAk7, double> nkm;
            /// <summary>
            /// Builds an outer-border node from an intersection pair. Location and Previous come
            /// from entry 0, and Next comes from entry 1. The lerps are crossed: SegmentLerp takes
            /// entry 1's perc and SegmentLerp2 takes entry 0's. The array needs at least two
            /// entries.
            /// </summary>
            internal HAk7 nkn(INode[] intersection)
            {
                return new HAk7
                {
                    _Location = intersection[0].loc,
                    Previous = intersection[0].node1,
                    Next = intersection[1].node1,
                    SegmentLerp = intersection[1].perc,
                    SegmentLerp2 = intersection[0].perc,
                    outerBorder = true,
                    innerBorder = false,
                    intersection = false
                };
            }
            /// <summary>
            /// The body matches nkn field for field, so both give equal nodes for the same input.
            /// </summary>
            internal HAk7 nko(INode[] intersection)
            {
                return new HAk7
                {
                    _Location = intersection[0].loc,
                    Previous = intersection[0].node1,
                    Next = intersection[1].node1,
                    SegmentLerp = intersection[1].perc,
                    SegmentLerp2 = intersection[0].perc,
                    outerBorder = true,
                    innerBorder = false,
                    intersection = false
                };
            }
            internal bool nkp(HAk7 up)
            {
                return up.outerBorder;
            }
            /// <summary>
            /// True for nodes whose Next is unset. nks is the matching test for Previous.
            /// </summary>
            internal bool nkq(HAk7 node)
            {
                return node.Next == null;
            }
            /// <summary>
            /// Uses the X coordinate of the node's location as a numeric key. nkt returns the same
            /// value.
            /// </summary>
            internal double nkr(HAk7 node)
            {
                return node._Location.X;
            }
            internal bool nks(HAk7 node)
            {
                return node.Previous == null;
            }
            internal double nkt(HAk7 node)
            {
                return node._Location.X;
            }
        }
        private sealed class brq
        {
            /// <summary>
            /// Tolerance passed to PointsEqual by nku through nky, and by brr and brt through their
            /// brq reference.
            /// </summary>
            public double radius;
            /// <summary>
            /// nkw searches only the keys of dict1 and nkz only the keys of dict2. Neither
            /// dictionary's values are read here.
            /// </summary>
            public Dictionary<HAk7, HAk7> dict1;
            public Dictionary<HAk7, HAk7> dict2;
            internal bool nku(HAk7 node)
            {
                // Tests whether the node sits, within radius, on the first point of its Previous
                // segment. Previous must be non-null.
                return PointUtil.PointsEqual(node._Location, node.Previous.firstPoint, radius);
            }
            internal bool nkv(HAk7 node)
            {
                return PointUtil.PointsEqual(node._Location, node.Previous.lastPoint, radius);
            }
            internal bool nkw(HAk7 node)
            {
                // Scans every key of dict1 and matches on reference equality of Previous. Cost
                // grows with the dictionary, and an empty dict1 gives false.
                return dict1.Keys.Any(delegate(HAk7 startNode)
                {
                    return startNode.Previous == node.Previous;
                });
            }
            /// <summary>
            /// The Next-side counterparts of nku and nkv. Next must be non-null.
            /// </summary>
            internal bool nkx(HAk7 node)
            {
                return PointUtil.PointsEqual(node._Location, node.Next.firstPoint, radius);
            }
            internal bool nky(HAk7 node)
            {
                return PointUtil.PointsEqual(node._Location, node.Next.lastPoint, radius);
            }
            internal bool nkz(HAk7 node)
            {
                // Like nkw, but it scans dict2 and compares Next references.
                return dict2.Keys.Any(delegate(HAk7 startNode)
                {
                    return startNode.Next == node.Next;
                });
            }
        }
        private sealed class brr
        {
            public HAk7 endNode;
            public brq nla;
            /// <summary>
            /// Finds a near-duplicate of endNode among start nodes. It requires the same previous
            /// segment and Next, SegmentLerp within 0.1, and locations within nla.radius. For
            /// example, lerps of 0.42 and 0.50 differ by 0.08 and pass, while 0.42 and 0.55 differ
            /// by 0.13 and fail. The final reference check keeps endNode from matching itself.
            /// </summary>
            internal bool nlb(HAk7 startNode)
            {
                return startNode.PreviousSegment == endNode.Previous && startNode.Next == endNode.Next && Math.Abs(startNode.SegmentLerp - endNode.SegmentLerp) < 0.1 && PointUtil.PointsEqual(startNode._Location, endNode._Location, nla.radius) && startNode != endNode;
            }
        }
        private sealed class brs
        {
            public HAk7 node;
            /// <summary>
            /// Single-node form of the test inside nkw: reference equality of Previous.
            /// </summary>
            internal bool nlc(HAk7 startNode)
            {
                return startNode.Previous == node.Previous;
            }
        }
        private sealed class brt
        {
            public HAk7 endNode;
            public brq nld;
            internal bool nle(HAk7 startNode)
            {
                // Mirror of nlb on the next side. It uses NextSegment, matching Previous, and
                // SegmentLerp2 within 0.1, with the same self-exclusion.
                return startNode.NextSegment == endNode.Next && startNode.Previous == endNode.Previous && Math.Abs(startNode.SegmentLerp2 - endNode.SegmentLerp2) < 0.1 && PointUtil.PointsEqual(startNode._Location, endNode._Location, nld.radius) && startNode != endNode;
            }
        }
        private sealed class bru
        {
            public HAk7 node;
            /// <summary>
            /// Single-node form of the test inside nkz: reference equality of Next.
            /// </summary>
            internal bool nlf(HAk7 startNode)
            {
                return startNode.Next == node.Next;
            }
        }
        private sealed class brv
        {
            public HAk7 node1;
            internal bool nlg(Pair<Point, Point> pair)
            {
                // Uses a fixed tolerance of 0.5 rather than a captured radius, and only pair.First
                // is compared.
                return PointUtil.PointsEqual(node1._Location, pair.First, 0.5);
            }
        }
        [Serializable]
        private sealed class brw<T> where T : IBoundedShape
        {
            public static readonly brw<T> nlh = new brw<T>();
            public static Func<T, Rect> nli;
            internal Rect nlj(T x)
            {
                return x.GetBoundingBox();
            }
        }
        private sealed class brx
        {
            public List<List<AxPath>> thisIntersectingPaths;
            public List<List<AxPath>> otherIntersectingPaths;
            public List<List<AxPath>> curveSet2;
            public List<List<AxPath>> curveSet1;
            /// <summary>
            /// List&lt;T&gt; does not override Equals, so Contains matches the exact list object.
            /// nlk and nll keep paths that are not already among the intersecting ones.
            /// </summary>
            internal bool nlk(List<AxPath> path1)
            {
                return thisIntersectingPaths.Contains(path1) == false;
            }
            internal bool nll(List<AxPath> path1)
            {
                return otherIntersectingPaths.Contains(path1) == false;
            }
            internal bool nlm(List<AxPath> path)
            {
                // Keeps paths whose relation to curveSet2 is anything other than ThisIsInside. nln
                // applies the same test against curveSet1.
                return HAk7.isInEitherCurve(path, curveSet2) != VectorShapeRelation.ThisIsInside;
            }
            internal bool nln(List<AxPath> path)
            {
                return HAk7.isInEitherCurve(path, curveSet1) != VectorShapeRelation.ThisIsInside;
            }
        }
        private sealed class bry
        {
            public HAk7 node;
            internal bool nlo(ExitDirection x)
            {
                // Selects directions that point outwards and have no decision yet.
                return node.orientation[x] == RelativeOrientation.Outwards && !node.hasDecision[x];
            }
        }
        private sealed class brz
        {
            public HAk7 node;
            internal bool nlp(ExitDirection x)
            {
                // nlp takes undecided parallel directions and nlq takes outward directions that
                // already have a decision.
                return node.orientation[x] == RelativeOrientation.Parallel && !node.hasDecision[x];
            }
            internal bool nlq(ExitDirection x)
            {
                return node.orientation[x] == RelativeOrientation.Outwards && node.hasDecision[x];
            }
        }
        private sealed class bsa
        {
            public List<YqN3> decompose2Copy;
            public List<YqN3> decompose1Copy;
            internal bool nlr(YqN3 zone1)
            {
                // True only when no zone in decompose2Copy intersects zone1, so an empty list
                // gives true. nls checks against decompose1Copy instead.
                return decompose2Copy.Any(delegate(YqN3 x)
                {
                    return x.vqNt.IntersectsWith2(zone1.vqNt);
                }) == false;
            }
            internal bool nls(YqN3 zone1)
            {
                return decompose1Copy.Any(delegate(YqN3 x)
                {
                    return x.vqNt.IntersectsWith2(zone1.vqNt);
                }) == false;
            }
        }
        private sealed class bsc
        {
            public YqN3 zone1;
            internal bool nlt(YqN3 x)
            {
                // Positive form of the intersection test in nlr and nls, for a single captured
                // zone1.
                return x.vqNt.IntersectsWith2(zone1.vqNt);
            }
        }
        private sealed class bsd
        {
            public YqN3 zone1;
            internal bool nlu(YqN3 x)
            {
                return x.vqNt.IntersectsWith2(zone1.vqNt);
            }
        }
        private sealed class bse
        {
            public ExitDirection taboo;
            public HAk7 node;
            public ExitDirection lastDecision;
            public bool lastOrientation;
            internal bool nlv(ExitDirection x)
            {
                // Excludes the taboo direction and any direction that already has a decision.
                return x != taboo && !node.hasDecision[x];
            }
            internal bool nlw(ExitDirection x)
            {
                return node.orientation[x] == RelativeOrientation.Outwards;
            }
            internal bool nlx(ExitDirection x)
            {
                // Keeps directions whose OrthogonalDirection result differs from that of
                // lastDecision. nly excludes only lastDecision itself.
                return OrthogonalDirection(x) != OrthogonalDirection(lastDecision);
            }
            internal bool nly(ExitDirection x)
            {
                return x != lastDecision;
            }
            internal bool nlz(ExitDirection direction)
            {
                // Keeps directions where GetOrientation for the node equals the boolean
                // lastOrientation.
                return GetOrientation(node, direction) == lastOrientation;
            }
            internal bool nma(ExitDirection x)
            {
                return node.orientation[x] == RelativeOrientation.Parallel;
            }
        }
        private sealed class bsf
        {
            public List<YqN3> decompose2Copy;
            public List<YqN3> decompose1Copy;
            internal bool nmb(YqN3 zone)
            {
                // Same disjointness test as nlr, phrased over zone. An empty decompose2Copy gives
                // true.
                return decompose2Copy.Any(delegate(YqN3 x)
                {
                    return x.vqNt.IntersectsWith2(zone.vqNt);
                }) == false;
            }
            internal bool nmc(YqN3 zone)
            {
                return decompose1Copy.Any(delegate(YqN3 x)
                {
                    return x.vqNt.IntersectsWith2(zone.vqNt);
                }) == false;
            }
        }
        private sealed class bsg
        {
            public YqN3 zone;
            internal bool nme(YqN3 x)
            {
                // Positive intersection test against the captured zone. bsh repeats the same test.
                return x.vqNt.IntersectsWith2(zone.vqNt);
            }
        }
        private sealed class bsh
        {
            public YqN3 zone;
            internal bool nmf(YqN3 x)
            {
                return x.vqNt.IntersectsWith2(zone.vqNt);
            }
        }
        private sealed class bsi
        {
            public List<List<AxPath>> selected;
            internal bool nmg(Pair<List<AxPath>, Rect> pair)
            {
                // Matches pairs whose path list is the very object held in selected. The Rect half
                // of the pair is ignored.
                return selected.Contains(pair.First);
            }
        }
        private sealed class bsj
        {
            public List<List<AxPath>> thisIntersectingPaths;
            public List<List<AxPath>> otherIntersectingPaths;
            public List<List<AxPath>> curveSet2;
            public List<List<AxPath>> curveSet1;
            internal bool nmh(List<AxPath> path)
            {
                return thisIntersectingPaths.Contains(path) == false;
            }
            internal bool nmi(List<AxPath> path)
            {
                return otherIntersectingPaths.Contains(path) == false;
            }
            internal bool nmj(List<AxPath> path)
            {
                // Opposite of brx's inside test: keeps paths that lie ThisIsInside curveSet2. nmk
                // does the same for curveSet1.
                return HAk7.isInEitherCurve(path, curveSet2) == VectorShapeRelation.ThisIsInside;
            }
            internal bool nmk(List<AxPath> path)
            {
                return HAk7.isInEitherCurve(path, curveSet1) == VectorShapeRelation.ThisIsInside;
            }
        }
        private sealed class bsk
        {
            public HAk7 node;
            internal bool nml(ExitDirection x)
            {
                // Inward counterpart of nlo: selects inward directions that have no decision yet.
                return node.orientation[x] == RelativeOrientation.Inwards && !node.hasDecision[x];
            }
        }
        private sealed class bsl
        {
            public HAk7 node;
            internal bool nmm(ExitDirection x)
            {
                // nmm takes undecided parallel directions and nmn takes inward directions that
                // already have a decision.
                return node.orientation[x] == RelativeOrientation.Parallel && !node.hasDecision[x];
            }
            internal bool nmn(ExitDirection x)
            {
                return node.orientation[x] == RelativeOrientation.Inwards && node.hasDecision[x];
            }
        }
    }
}
