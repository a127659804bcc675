/*
 * Static routines that combine polygon paths built from segments. XADB and AADQ take two single
 * paths and normalise each one through oMVg.UMIg and EMII. They then classify the pair with tADV
 * and return at once when the paths do not cross. Otherwise they build Polygon wrappers and trace
 * the crossing graph with QADY or gADf. QADY walks the HAk7 nodes from hA7K and then hands them to
 * dADE, which relies on the tADk flags the walk left behind. uADh, kADG and EADd apply the same
 * machinery to multi-path lists, YqN3 builders and PathAdjuster input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using iA8Z;
using eVaz;
using cAJU = global::PathGeometry.PathSegment;
using MV8j;
using QMVN;
using UMq8;
using zAia;
using CAed;

namespace fAkD
{
    public partial class HAk7
    {
        /// <summary>
        /// Returns an empty list when tADV reports no relation, and the normalised list of
        /// whichever path tADV reports as the containing case. For any other relation it traces the
        /// crossings through QADY.
        /// </summary>
        private static IEnumerable<List<aAet>> XADB(List<aAet> path, List<aAet> other)
        {
            // Each path is wrapped in its own one-path list because UMIg takes the list by ref and
            // may replace it. The early returns below hand back these normalised lists, not the
            // raw inputs.
            var thisWindingShape = new List<List<aAet>> { path };
            var otherWindingShape = new List<List<aAet>> { other };
            oMVg.UMIg(ref thisWindingShape);
            oMVg.EMII(thisWindingShape);
            oMVg.UMIg(ref otherWindingShape);
            oMVg.EMII(otherWindingShape);

            // The raw intersection pairs are filled here and reused unchanged by the tracing step,
            // so the later Polygon objects must describe the same paths.
            VectorShapeRelation intersects = tADV(path, other, out List<ValueTypes.ValuePair<int, int>> rawIntersections);
            switch (intersects)
            {
                case VectorShapeRelation.None:
                    return new List<List<aAet>>();
                case VectorShapeRelation.ThisIsInside:
                    return thisWindingShape;
                case VectorShapeRelation.ThisIsOutside:
                    return otherWindingShape;
            }

            var shape1InsideOut = new Polygon<aAet>(thisWindingShape, 0.5);
            var shape2InsideOut = new Polygon<aAet>(otherWindingShape, 0.5);
            // QADY is given the paths through mVap.yVDZ but the polygons built from the normalised
            // lists.
            return QADY(mVap.yVDZ(path), mVap.yVDZ(other), shape1InsideOut, shape2InsideOut, rawIntersections);
        }

        /// <summary>
        /// Returns first unchanged when either input is empty. Paths that take part in no crossing
        /// are filtered by containment, crossing paths are traced by gADf, and HA7H runs on the
        /// combined list only when postProcess is true.
        /// </summary>
        internal static List<List<TSegment>> uADh<TSegment>(List<List<TSegment>> first, List<List<TSegment>> second, bool postProcess) where TSegment : nA8X
        {
            if (!first.Any() || !second.Any())
            {
                return first;
            }

            var thisWindingShape = new Polygon<TSegment>(first, 0.5);
            var otherWindingShape = new Polygon<TSegment>(second, 0.5);

            jADe(thisWindingShape, otherWindingShape, out var thisIntersectingPaths, out var otherIntersectingPaths, out List<ValueTypes.ValuePair<int, int>> rawIntersections);

            var thisUntouchedPaths = first.Where(x => !thisIntersectingPaths.Contains(x)).ToList();
            // A non-crossing path from second is kept only if the first shape does not contain it.
            // Untouched paths from first are kept only if the second shape does not contain them.
            List<List<TSegment>> solutions = second.Where(x => !otherIntersectingPaths.Contains(x)).Where(y => !thisWindingShape.Contains(y)).ToList();
            solutions.AddRange(thisUntouchedPaths.Where(x => !otherWindingShape.Contains(x)).ToList());

            // Null, not an empty list, signals that nothing crossed and no untouched path survived
            // the containment filters, so callers must check for null.
            if (thisIntersectingPaths.Count == 0 && otherIntersectingPaths.Count == 0 && !solutions.Any())
            {
                return null;
            }

            var intersectionSolutions = gADf(thisIntersectingPaths, otherIntersectingPaths, thisWindingShape, otherWindingShape, rawIntersections);
            solutions.AddRange(intersectionSolutions);

            if (!postProcess) return solutions;
            return HA7H(solutions);
        }

        /// <summary>
        /// Works from the same tADV classification as XADB but returns different results.
        /// ThisIsInside gives an empty list, ThisIsOutside gives both input paths, and None gives
        /// the normalised first path alone.
        /// </summary>
        private static List<List<aAet>> AADQ(List<aAet> path, List<aAet> other)
        {
            List<List<aAet>> thisWindingShape = new List<List<aAet>> { path };
            List<List<aAet>> otherWindingShape = new List<List<aAet>> { other };
            oMVg.UMIg(ref thisWindingShape);
            oMVg.EMII(thisWindingShape);
            oMVg.UMIg(ref otherWindingShape);
            oMVg.EMII(otherWindingShape);
            
            VectorShapeRelation intersects = tADV(path, other, out List<ValueTypes.ValuePair<int, int>> intersectionData);
            if (intersects == VectorShapeRelation.ThisIsInside)
            {
                return new List<List<aAet>>();
            }
            if (intersects == VectorShapeRelation.ThisIsOutside)
            {
                // These are the original path objects, not the lists normalised by UMIg above.
                return new List<List<aAet>> { path, other };
            }
            if (intersects == VectorShapeRelation.None)
            {
                return thisWindingShape;
            }
            var shape1InsideOut = new Polygon<aAet>(thisWindingShape, 0.5);
            var shape2InsideOut = new Polygon<aAet>(otherWindingShape, 0.5);
            return gADf(thisWindingShape, otherWindingShape, shape1InsideOut, shape2InsideOut, intersectionData);
        }

        /// <summary>
        /// Builds the node graph with hA7K and repeatedly walks it, collecting one closed run of
        /// segments per pass. Nodes the walk does not consume are then passed to dADE.
        /// </summary>
        private static IEnumerable<List<aAet>> QADY(List<List<aAet>> thisPaths, List<List<aAet>> otherPaths, Polygon<aAet> thisShape, Polygon<aAet> otherShape, List<ValueTypes.ValuePair<int, int>> rawIntersections)
        {
            var symmetricalIntersections = hA7K(thisPaths, otherPaths, thisShape, otherShape, rawIntersections);

            var result = new List<List<aAet>>();

            // The outer loop ends only when a pass collects no segments. If no start node is
            // found, intersection stays empty and the loop stops at once.
            while (true)
            {
                bool innerShape = false;
                bool mix = false;
                List<aAet> intersection = new List<aAet>();

                // Start nodes are those with any tADk flag still false. If none remain, the code
                // falls back to nodes whose jADK is set.
                var loopNodes = symmetricalIntersections.Where(x => x.tADk.ContainsValue(false)).ToList();
                if (!loopNodes.Any())
                {
                    loopNodes = symmetricalIntersections.Where(x => x.jADK).ToList();
                }
                int count = loopNodes.Count();
                var outwards = true;
                if (count > 0)
                {
                    var firstNode = loopNodes.First();
                    var node = firstNode;
                    ExitDirection lastDecision = ExitDirection.Null;
                    while (true)
                    {
                        ExitDirection decision = AADt(node, lastDecision, outwards);
                        // Only the first decision accepted by RAk4 fixes innerShape for the whole
                        // run. For example, a first such decision of Shape1Lower marks the run for
                        // reversal.
                        if (!mix && RAk4(decision))
                        {
                            mix = true;
                            innerShape = decision == ExitDirection.Shape1Lower;
                        }
                        // A Null exit ends the run if segments were already collected. Before
                        // that, it moves to the next start node in list order and stops after the
                        // last one.
                        if (decision == ExitDirection.Null)
                        {
                            if (intersection.Any())
                            {
                                break;
                            }
                            int order = loopNodes.IndexOf(node);
                            if (order < 0 || order >= count - 1)
                            {
                                break;
                            }
                            firstNode = loopNodes.ElementAt(order + 1);
                            node = firstNode;
                            continue;
                        }
                        // The outwards flag is only recomputed at Inwards or Outwards exits and
                        // carries over to later nodes unchanged.
                        if (node.GAD7[decision] == RelativeOrientation.Inwards || node.GAD7[decision] == RelativeOrientation.Outwards)
                        {
                            outwards = VADX(node, decision);
                        }
                        // An exit may carry no segment, so the walk can advance without adding
                        // anything to the run.
                        if (node.DADC[decision] != null)
                        {
                            intersection.Add(node.DADC[decision] as aAet);
                        }
                        node = node.mA7Y(decision, false);
                        lastDecision = decision;
                        // A run closes when the walk returns to the node it started from, or to
                        // the node it last restarted from after a Null exit.
                        if (node == firstNode)
                        {
                            break;
                        }
                    }
                }
                if (!intersection.Any())
                {
                    break;
                }
                // When innerShape is set, the collected segments pass through cAJU.ReverseAll before
                // being stored.
                result.Add(innerShape ? cAJU.ReverseAll(intersection) : intersection);
            }
            // Passing false means dADE keeps a loop only when its three parity terms XOR to true.
            dADE(symmetricalIntersections, result, false);
            return result;
        }

        /// <summary>
        /// The builder is cast to YqN3 at each use, so any other type throws InvalidCastException.
        /// nqNG runs before pqNE is read, and the AADQ result is normalised the same way as in XADB
        /// before kADG combines it with the builder's XqNw paths.
        /// </summary>
        private static IEnumerable<YqN3> kAD3(object builder, List<aAet> path)
        {
            ((YqN3)builder).nqNG();
            var originalResult = AADQ(((YqN3)builder).pqNE, path);
            oMVg.UMIg(ref originalResult);
            oMVg.EMII(originalResult);
            return kADG(UADg(originalResult), ((YqN3)builder).XqNw);
        }

        /// <summary>
        /// Returns builders unchanged for an empty path list. Otherwise it first passes the paths
        /// through AADA with each builder's XqNw in turn, so the order of builders can matter.
        /// </summary>
        private static List<YqN3> kADG(List<YqN3> builders, List<List<aAet>> paths)
        {
            if (!paths.Any()) { return builders; }

            foreach (YqN3 x in builders)
            {
                paths = AADA(paths, x.XqNw).ToList();
            }

            var innerFingerprint = UADg(paths);

            var otherBuildersNoEquivalents = builders.Select(x => x.pqNE).ToList();
            var conflictData = innerFingerprint.Select(x => x.pqNE).ToList();
            var aggregatedResult = AADb(otherBuildersNoEquivalents, conflictData);

            // XADB runs once for every pair of builder pqNE path and fingerprint sub-path. Two
            // builders and three sub-paths in total give six calls, and each result is appended
            // after the AADb output.
            foreach (var otherBuilderPath in otherBuildersNoEquivalents)
            {
                foreach (var thisBuilderPath in innerFingerprint.Select(x => x.XqNw))
                {
                    foreach (var thisBuilderSubPath in thisBuilderPath)
                    {
                        var intersectResult = XADB(otherBuilderPath, thisBuilderSubPath);
                        if (intersectResult != null)
                        {
                            aggregatedResult.AddRange(UADg(intersectResult.ToList()));
                        }
                    }
                }
            }

            return aggregatedResult;
        }

        /// <summary>
        /// Collects closed loops from nodes the walk in QADY left unused by following zADD links in
        /// the Shape1Higher direction. It appends the kept loops to result and marks every visited
        /// node as used.
        /// </summary>
        private static void dADE<TSegment>(List<HAk7> nodes, List<List<TSegment>> result, bool invert) where TSegment : nA8X
        {
            List<HAk7> loopList = null;
            while (true)
            {
                // Once a pass records an empty loopList, no candidates are found and the method
                // stops. Without this, a start node that fails the walk condition would be picked
                // again forever, because nothing gets marked.
                var candidates = nodes.Where(x => (loopList == null || loopList.Count > 0) && x.jADK && !x.tADk[ExitDirection.Shape1Higher]).ToList();
                if (!candidates.Any())
                {
                    break;
                }

                HAk7 firstNode = candidates.First();
                bool shape1Even = firstNode.pADS[ExitDirection.Shape1Higher] == 0;
                bool shape2Even = firstNode.pADS[ExitDirection.Shape2Higher] == 0;
                ExitDirection direction = IACN.First(x => firstNode.zADD[x] != null);
                // The loop is kept when the XOR of the two parity tests, aA7d and invert is true.
                // For example, true ^ false ^ true ^ false gives false, so that loop is dropped.
                bool keepLoop = shape1Even ^ shape2Even ^ aA7d(firstNode, direction) ^ invert;

                HAk7 current = firstNode;
                loopList = new List<HAk7>();
                // The walk stops at a node that is already marked or that lacks any IACN link. In
                // that case current is not firstNode and the loop is not kept.
                while (current.jADK && !current.tADk[ExitDirection.Shape1Higher] && !IACN.Any(x => current.zADD[x] == null))
                {
                    loopList.Add(current);
                    current = current.zADD[ExitDirection.Shape1Higher];
                    if (current == firstNode)
                    {
                        break;
                    }
                }

                if (current == firstNode && keepLoop)
                {
                    result.Add(loopList.Select(x => (TSegment)x.DADC[ExitDirection.Shape1Higher]).ToList());
                }

                // Nodes are marked even when their loop was discarded or left open, so later
                // passes pick a different start. The keys are copied with ToList so the dictionary
                // is not enumerated while being written.
                foreach (HAk7 node in loopList)
                {
                    foreach (ExitDirection key in node.tADk.Keys.ToList())
                    {
                        node.tADk[key] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns pointsA unchanged when either input is empty, and null when iADn returns null.
        /// The lines that fail SMVs go through HAD1 and iADn, and mVap.IV74 then combines that
        /// result with the lines from pointsA that pass SMVs.
        /// </summary>
        public static List<List<PathAdjuster>> EADd(List<List<PathAdjuster>> pointsA, List<List<PathAdjuster>> pointsB)
        {
            if (!pointsA.Any() || !pointsB.Any()) return pointsA;

            var aggregated = CADm(oMVg.vMIO(pointsA), out List<List<aAet>> notclosedA);
            CADm(oMVg.vMIO(pointsB), out List<List<aAet>> notclosedB);
            var query = iADn(HAD1(notclosedA).ToList(), HAD1(notclosedB).ToList());
            if (query == null) return null;
            var result = mVap.IV74(query, aggregated).Select(oMVg.UMIq<aAet>).ToList();
            return result;
        }

        /// <summary>
        /// Splits the input by oMVg.SMVs, keeping input order in both lists. Each line goes to
        /// exactly one of the two lists: the returned list when SMVs is true, deficientSegments
        /// otherwise.
        /// </summary>
        private static IEnumerable<List<aAet>> CADm(List<List<aAet>> input, out List<List<aAet>> deficientSegments)
        {
            var result = new List<List<aAet>>();
            deficientSegments = new List<List<aAet>>();
            foreach (List<aAet> line in input)
            {
                if (oMVg.SMVs(line))
                {
                    result.Add(line);
                }
                else
                {
                    deficientSegments.Add(line);
                }
            }
            return result;
        }
    }
}
