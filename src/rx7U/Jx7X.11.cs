/*
 * Boolean operations on segment paths, in two styles. JmLY and Bmzw share one front end: each
 * input path is wrapped in a one-path list, run through jxuU.fWqH and BWqV, and classified by
 * vmLD. Containment cases return early; otherwise the code builds YxaO.Manifold winding shapes and
 * hands off to amL6 or Rmzt. amL6 walks the intersection nodes, choosing each exit with YmLA and
 * collecting segments into loops, then lets CmLX add the closed loops it finds among the nodes.
 * YmLj and xmLL split paths into backbone and holes, zmLz sorts whole paths by intersection and
 * containment, and kmLr and gmLp apply these steps to axjS shapes and their holes.
 */
using System.Collections.Generic;
using Quaratia.Platform.Drawing;
using CxA6;
using LxAn;
using lxqe;
using oP8;
using Oxq5;
using qxug;
using Wgh;
using YgM;

namespace rx7U
{
    public partial class Jx7X
    {
        // Weiler-Atherton polygon difference and union algorithm
        private static IEnumerable<List<xxAf>> JmLY(List<xxAf> shape, List<xxAf> other)
        {
            // Each path is wrapped in a list because the jxuU helpers work on path lists, and fWqH
            // takes the list by ref, so it may replace it. The processed lists are what the
            // containment cases return and what the winding shapes are built from.
            var list = new List<List<xxAf>> { shape };
            var list2 = new List<List<xxAf>> { other };

            jxuU.fWqH(ref list);
            jxuU.BWqV(list);
            jxuU.fWqH(ref list2);
            jxuU.BWqV(list2);

            List<ValueTypes.ValuePair<int, int>> slices;
            // The slices reported by vmLD are only used in the Intersects case, where they go on
            // to amL6. None yields an empty result, and a relation with no case here falls through
            // to the intersecting path.
            var shapeRelation = vmLD(shape, other, out slices);
            switch (shapeRelation)
            {
                case VectorShapeRelation.None: return new List<List<xxAf>>();
                case VectorShapeRelation.Intersects: break;
                case VectorShapeRelation.ThisIsInside: return list;
                case VectorShapeRelation.ThisIsOutside: return list2; // result is b
            }

            // Both winding shapes are built from the processed lists with the same 0.5 argument,
            // while amL6 receives zgc.WTqS of the unprocessed shape and other.
            var jointureList = new YxaO.Manifold<xxAf>(list, 0.5);
            var intersectList = new YxaO.Manifold<xxAf>(list2, 0.5);

            return amL6(zgc.WTqS(shape), zgc.WTqS(other), jointureList, intersectList, slices);
        }

        private static IEnumerable<List<xxAf>> amL6(List<List<xxAf>> pathsA, List<List<xxAf>> pathsB, YxaO.Manifold<xxAf> windingShapeA, YxaO.Manifold<xxAf> windingShapeB, List<ValueTypes.ValuePair<int, int>> slices)
        {
            // Each pass of the outer loop traces at most one path into temporal. Roots come from
            // the brn.nxy.oak predicate, cached in brn.nzb on first use; if no node matches, the
            // oal predicate is tried instead.
            var allNodes = BuildIntersectionNodes<xxAf>(pathsA, pathsB, windingShapeA, windingShapeB, slices);
            var resultingPaths = new List<List<xxAf>>();

            // The loop ends on the first pass that collects no segment, so every pass that does
            // collect something adds exactly one path to resultingPaths.
            var keepGoing = true;
            while (keepGoing)
            {
                var leavingIntersection = false;
                var startedLeaving = false;
                var temporal = new List<xxAf>();
                var rootNodes = zgc.ITqD(zgc.bTuF(allNodes, brn.nzb ?? (brn.nzb = brn.nxy.oak)));

                if (!zgc.PTqx(rootNodes))
                {
                    rootNodes = zgc.ITqD(zgc.bTuF(allNodes, brn.nzc ?? (brn.nzc = brn.nxy.oal)));
                }

                var numRoots = zgc.Count(rootNodes);

                // normalDirection is reset on each pass, but within a pass it carries over when
                // the walk jumps to another root, and it is fed to YmLA as the last orientation.
                var normalDirection = true;
                if (numRoots > 0)
                {
                    var current = zgc.First(rootNodes);
                    var origin = current;
                    var previous = ExitDirection.Null;
                    while (true)
                    {
                        var nextDecision = YmLA(current, previous, normalDirection);

                        // also keeps track of whether it initially went in the positive or negative direction
                        if (!startedLeaving && HmjF(nextDecision))
                        {
                            // leavingIntersection is fixed by the first decision that HmjF accepts
                            // and is never changed later in the pass. It is true only for
                            // Shape1Lower, and in that case the finished path is passed through
                            // Axqg.TWTr before being stored.
                            startedLeaving = true;
                            leavingIntersection = nextDecision == ExitDirection.Shape1Lower;
                        }

                        // A Null decision means the node offers no exit. If segments were already
                        // collected, the walk stops and keeps them; otherwise it restarts from the
                        // next root in rootNodes order.
                        if (nextDecision == ExitDirection.Null)
                        {
                            if (zgc.PTqx(temporal))
                            {
                                break;
                            }

                            // For example, with three roots and current at index 1, root 2 becomes
                            // both origin and current. At index 2, or when current is not a root
                            // (index -1), the pass ends.
                            var index = rootNodes.IndexOf(current);
                            if (index >= 0 && index < (numRoots - 1))
                            {
                                var nextRoot = zgc.uT4I(rootNodes, index + 1);
                                origin = nextRoot;
                                current = nextRoot;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            // The orientation passed to YmLA is recomputed by wmzT only when the
                            // chosen exit is marked Outwards or has the default orientation value.
                            if (current.ymzu[nextDecision] == default(RelativeOrientation) || current.ymzu[nextDecision] == RelativeOrientation.Outwards)
                            {
                                normalDirection = wmzT(current, nextDecision);
                            }

                            // Exits whose imz4 entry is null are still followed, but they add no
                            // segment to the path.
                            if (current.imz4[nextDecision] != null)
                            {
                                temporal.Add(current.imz4[nextDecision] as xxAf);
                            }

                            current = current.HmLM(nextDecision, false);
                            previous = nextDecision;

                            // Reaching origin again closes the loop. After a root switch, origin
                            // is the new root, not the first one.
                            if (current == origin)
                            {
                                break;
                            }
                        }
                    }
                }

                if (!zgc.PTqx(temporal))
                {
                    keepGoing = false;
                }
                else
                {
                    resultingPaths.Add(leavingIntersection ? Axqg.TWTr(temporal) : temporal);
                }
            }

            // After the traced loops are stored, CmLX appends any closed loops it finds among the
            // same nodes, walking them with reversed set to false.
            CmLX(allNodes, resultingPaths, false);

            return resultingPaths;
        }

        private static IEnumerable<axjS> kmLr(object state, List<xxAf> path)
        {
            // nB0t is called on the shape before its pB0h path is read. That path is then combined
            // with path by Bmzw, processed like the other inputs, and turned into shapes by BmLC
            // before the shape's uB0M holes are applied by gmLp.
            var isA = (axjS)state;
            isA.nB0t();
            var indexedUnified = Bmzw(isA.pB0h, path);
            jxuU.fWqH(ref indexedUnified);
            jxuU.BWqV(indexedUnified);

            return gmLp(BmLC(indexedUnified), isA.uB0M);
        }

        private static List<axjS> gmLp(List<axjS> shapes, List<List<xxAf>> holes)
        {
            // With no holes, the shapes list is returned as it is.
            if (!zgc.PTqx(holes))
            {
                return shapes;
            }

            // The hole list is replaced after each shape, so every shape's uB0M sees the holes
            // already processed against the shapes before it.
            foreach (var pointSegmentsElement in shapes)
            {
                holes = zgc.ITqD(VmLH(holes, pointSegmentsElement.uB0M));
            }

            var resultElementsA = BmLC(holes);
            // The result starts from WmLn over the shapes projected with oam and the hole shapes
            // projected with oan. The pairwise JmLY results are appended after that.
            var orderedListA = zgc.ITqD(zgc.Select(shapes, brn.nzd ?? (brn.nzd = brn.nxy.oam)));
            var anonymousArray = WmLn(orderedListA, zgc.ITqD(zgc.Select(resultElementsA, brn.nze ?? (brn.nze = brn.nxy.oan))));
            foreach (var sectionA in orderedListA)
            {
                foreach (var resultElement in resultElementsA)
                {
                    foreach (var pathBResult in resultElement.uB0M)
                    {
                        // Every projected shape is combined with every uB0M path of every hole
                        // shape. Non-null results are turned into shapes by BmLC and appended.
                        var subPathResult = JmLY(sectionA, pathBResult);
                        if (subPathResult == null)
                        {
                            continue;
                        }

                        anonymousArray.AddRange(BmLC(zgc.ITqD(subPathResult)));
                    }
                }
            }

            return anonymousArray;
        }

        private static void CmLX<TSegment>(List<Jx7X> nodes, List<List<TSegment>> loops, bool reversed) where TSegment : mxqK
        {
            var currentIterStatus = new btc<TSegment>();
            currentIterStatus.loopList = null;
            while (true)
            {
                var temporalLoopStatus = new btd<TSegment>();
                // Each round takes the first node that passes the ofx predicate, cached in ofw.
                // The loop only ends when no node passes it.
                var rootList = zgc.ITqD(zgc.bTuF(nodes, currentIterStatus.ofw ?? (currentIterStatus.ofw = currentIterStatus.ofx)));

                if (!zgc.PTqx(rootList))
                {
                    break;
                }

                temporalLoopStatus.firstNode = zgc.First(rootList);
                // isReversed is the XOR of four flags, so the loop is kept only when an odd number
                // of them is true. For example, horizUp true, vertiUp false, bmLs false and
                // reversed false give true.
                var horizUp = temporalLoopStatus.firstNode.fmzv[ExitDirection.Shape1Higher] == 0;
                var vertiUp = temporalLoopStatus.firstNode.fmzv[ExitDirection.Shape2Higher] == 0;
                var exitDir = zgc.First(xmzE, temporalLoopStatus.ofy);
                var isReversed = horizUp ^ vertiUp ^ bmLs(temporalLoopStatus.firstNode, exitDir) ^ reversed;
                temporalLoopStatus.current = temporalLoopStatus.firstNode;
                currentIterStatus.loopList = new List<Jx7X>();
                // The walk follows qmzq[Shape1Higher] links while the node has Tmzm set, has not
                // yet marked Shape1Higher in HmzJ, and fails the WTqi check on xmzE with ofz.
                while (temporalLoopStatus.current.Tmzm
                       && !temporalLoopStatus.current.HmzJ[ExitDirection.Shape1Higher]
                       && !zgc.WTqi(xmzE, temporalLoopStatus.ofz))
                {
                    currentIterStatus.loopList.Add(temporalLoopStatus.current);
                    temporalLoopStatus.current = temporalLoopStatus.current.qmzq[ExitDirection.Shape1Higher];
                    if (temporalLoopStatus.current == temporalLoopStatus.firstNode)
                    {
                        break;
                    }
                }

                // A walk that stopped before returning to firstNode adds nothing to loops, but its
                // nodes are still marked below.
                if ((temporalLoopStatus.current == temporalLoopStatus.firstNode) && isReversed)
                {
                    loops.Add(zgc.ITqD(zgc.Select(currentIterStatus.loopList, Shape1HigherLambda<TSegment>.Selector ?? (Shape1HigherLambda<TSegment>.Selector = Shape1HigherLambda<TSegment>.Instance.SelectShape1Higher))));
                }

                // Every direction of every visited node is set to true in HmzJ, and the walk
                // condition above checks that flag for Shape1Higher.
                foreach (var node in currentIterStatus.loopList)
                {
                    foreach (var direction in zgc.ITqD(node.HmzJ.Keys))
                    {
                        node.HmzJ[direction] = true;
                    }
                }
            }
        }

        private static ExitDirection YmLA(object node, ExitDirection lastDecision, bool lastOrientation)
        {
            // The context holds the node, the previous decision, the previous orientation and,
            // later, the taboo value. Its predicate methods are the filters applied below.
            var status = new ExitChoiceContext();

            status.node = (Jx7X)node;
            status.lastDecision = lastDecision;
            status.lastOrientation = lastOrientation;

            // A node without Tmzm only lets the walk go straight on: it repeats the last decision
            // while that exit is not yet marked in HmzJ, and returns Null otherwise.
            if (!status.node.Tmzm)
            {
                if (!status.node.HmzJ[status.lastDecision])
                {
                    return status.lastDecision;
                }

                status.lastDecision = ExitDirection.Null;
                return status.lastDecision;
            }

            status.taboo = BmzG[status.lastDecision];
            // The candidates narrow in stages. First come the xmzE directions passing IsAvailable,
            // then those also passing IsInwards; a single inward direction is returned at once.
            var holeDirections = zgc.ITqD(zgc.bTuF(xmzE, status.IsAvailable));

            var availableDirections = zgc.ITqD(zgc.bTuF(holeDirections, status.IsInwards));
            if (zgc.Count(availableDirections) == 1)
            {
                return zgc.First(availableDirections);
            }

            if (zgc.PTqx(availableDirections))
            {
                // When several inward directions exist, the ones passing SwitchesAxis are
                // preferred if any exist. The set is then narrowed by DiffersFromLastDecision, and
                // when there is no previous decision the first remaining entry is taken.
                var preferredDirections = zgc.ITqD(zgc.bTuF(availableDirections, status.SwitchesAxis));
                if (zgc.Count(preferredDirections) == 1)
                {
                    return zgc.First(preferredDirections);
                }

                if (zgc.PTqx(preferredDirections))
                {
                    availableDirections = preferredDirections;
                }

                var remainingDirections = zgc.ITqD(zgc.bTuF(availableDirections, status.DiffersFromLastDecision));
                if (remainingDirections.Count == 1 || status.lastDecision == ExitDirection.Null)
                {
                    return remainingDirections[0];
                }

                var bestChoices = zgc.PTqx(remainingDirections)
                    ? remainingDirections
                    : availableDirections;

                // If exactly one candidate passes MatchesLastOrientation, it is returned as the
                // tie-break; otherwise the first of bestChoices is.
                var perpendicularDirections = zgc.ITqD(zgc.bTuF(bestChoices, status.MatchesLastOrientation));
                if (zgc.Count(perpendicularDirections) == 1)
                {
                    return perpendicularDirections[0];
                }

                return zgc.First(bestChoices);
            }

            // With no inward exit, the walk keeps its previous direction if that exit is unmarked
            // and its orientation is Parallel or Adjacent.
            if (status.lastDecision != ExitDirection.Null && !status.node.HmzJ[status.lastDecision])
            {
                if (status.node.ymzu[status.lastDecision] == RelativeOrientation.Parallel)
                {
                    return status.lastDecision;
                }

                if (status.node.ymzu[status.lastDecision] == RelativeOrientation.Adjacent)
                {
                    return status.lastDecision;
                }
            }

            // Otherwise the first available direction passing IsParallel is returned. Null,
            // returned when there is none, makes amL6 stop or move to another root.
            var outwardDirections = zgc.ITqD(zgc.bTuF(holeDirections, status.IsParallel));
            if (!zgc.PTqx(outwardDirections))
            {
                return ExitDirection.Null;
            }

            return zgc.First(outwardDirections);
        }

        public static List<List<lxAZ>> YmLj(List<List<lxAZ>> shapesA, List<List<lxAZ>> shapesB)
        {
            // If either input is empty, shapesA itself is returned, not a copy.
            if (!zgc.PTqx(shapesA) || !zgc.PTqx(shapesB))
            {
                return shapesA;
            }

            // seperate inner and outer
            List<List<xxAf>> holesOfA;
            // Only A's backbone paths reach the result. For B, only the holes are used and its
            // backbone is dropped.
            var backboneA = xmLL(jxuU.SWqf(shapesA), out holesOfA);

            List<List<xxAf>> holesOfB;
            xmLL(jxuU.SWqf(shapesB), out holesOfB);

            // A null from pmzh makes the whole call return null rather than an empty list.
            var mergedHoles = pmzh(zgc.ITqD(hmL8(holesOfA)), zgc.ITqD(hmL8(holesOfB)));
            if (mergedHoles == null)
            {
                return null;
            }

            // The merged holes and A's backbone are combined by zgc.vTqG and converted back to
            // lxAZ paths with jxuU.SWqc.
            return zgc.ITqD(zgc.Select<List<xxAf>, List<lxAZ>>(zgc.vTqG(mergedHoles, backboneA), jxuU.SWqc<xxAf>));
        }

        private static IEnumerable<List<xxAf>> xmLL(List<List<xxAf>> paths, out List<List<xxAf>> holes)
        {
            var backboneA = new List<List<xxAf>>();
            holes = new List<List<xxAf>>();
            // Paths for which jxuU.hWuj is true go to the returned backbone list and all others go
            // to holes, each keeping the input order.
            foreach (var points in paths)
            {
                if (jxuU.hWuj(points))
                {
                    backboneA.Add(points);
                }
                else
                {
                    holes.Add(points);
                }
            }

            return backboneA;
        }

        internal static List<List<TSegment>> zmLz<TSegment>(List<List<TSegment>> shapes, List<List<TSegment>> otherShapes, bool postProcess) where TSegment : mxqK
        {
            // The filter object carries both winding shapes and the intersecting-path lists filled
            // by umzM, and its predicate methods read them.
            var status = new IntersectionFilter<TSegment>();

            // If either side is empty, shapes is returned unchanged.
            if (!zgc.PTqx(shapes) || !zgc.PTqx(otherShapes))
            {
                return shapes;
            }

            status.thisWindingShape = new YxaO.Manifold<TSegment>(shapes, 0.5);
            status.otherWindingShape = new YxaO.Manifold<TSegment>(otherShapes, 0.5);

            List<ValueTypes.ValuePair<int, int>> betweenIndices;
            umzM<TSegment>(status.thisWindingShape, status.otherWindingShape, out status.thisIntersectingPaths, out status.otherIntersectingPaths, out betweenIndices);
            var shapeA = zgc.ITqD(zgc.bTuF(shapes, status.IsNotThisIntersecting));
            // Whole paths that cross nothing are decided by containment. Paths of otherShapes are
            // kept when they start inside this shape and come first; paths of shapes are kept when
            // they start outside the other shape and follow them.
            var finalResult = zgc.ITqD(zgc.bTuF(zgc.ITqD(zgc.bTuF(otherShapes, status.IsNotOtherIntersecting)), status.StartsInsideThisShape));
            var shapeSection = zgc.ITqD(zgc.bTuF(shapeA, status.StartsOutsideOtherShape));

            finalResult.AddRange(shapeSection);
            // Null is returned, as distinct from an empty list, only when neither side has
            // intersecting paths and no whole path survived the filters.
            if (status.thisIntersectingPaths.Count == 0 && status.otherIntersectingPaths.Count == 0 && !zgc.PTqx(finalResult))
            {
                // not intersecting
                return null;
            }

            var intersectingResult = Rmzt<TSegment>(
                status.thisIntersectingPaths,
                status.otherIntersectingPaths,
                status.thisWindingShape,
                status.otherWindingShape,
                betweenIndices);

            finalResult.AddRange(intersectingResult);
            // Without postProcess the combined list is returned as built; with it, the list goes
            // through bmLw.
            if (!postProcess)
            {
                return finalResult;
            }

            return bmLw<TSegment>(finalResult);
        }

        private static List<List<xxAf>> Bmzw(List<xxAf> shape, List<xxAf> other)
        {
            var list = new List<List<xxAf>> { shape };
            var list2 = new List<List<xxAf>> { other };

            jxuU.fWqH(ref list);
            jxuU.BWqV(list);
            jxuU.fWqH(ref list2);
            jxuU.BWqV(list2);

            List<ValueTypes.ValuePair<int, int>> slices;
            // The setup matches JmLY, but the outcomes differ: ThisIsInside gives an empty list,
            // and ThisIsOutside returns the original shape and other objects rather than the
            // processed lists.
            var relation = vmLD(shape, other, out slices);
            if (relation == VectorShapeRelation.ThisIsInside)
            {
                return new List<List<xxAf>>();
            }

            if (relation == VectorShapeRelation.ThisIsOutside)
            {
                return new List<List<xxAf>> { shape, other };
            }

            // The enum's default value returns the processed shape list, and every other relation
            // goes on to Rmzt.
            if (relation == default(VectorShapeRelation))
            {
                return list;
            }

            var jointureList = new YxaO.Manifold<xxAf>(list, 0.5);
            var intersectList = new YxaO.Manifold<xxAf>(list2, 0.5);

            return Rmzt<xxAf>(list, list2, jointureList, intersectList, slices);
        }
    }
}
