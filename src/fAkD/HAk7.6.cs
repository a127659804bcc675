/*
 * Turns a set of linked intersection nodes, built from curve paths, into closed curve loops and
 * oriented outlines. BuildCurveLoops walks the node ring once and cuts it into loops at every node
 * flagged jADK. BuildOutlines runs two passes over the nodes from qAk2: the first gives each
 * outgoing direction an orientation and, through LinkReverseEdge, a reversed edge back to the
 * previous node; after the visit flags are cleared, the second walks those edges and collects
 * side-tagged BA0W segments per outline. tADk serves as the shared visit flag, and CA7u picks each
 * next start node. ExtractSegmentsBetween cuts a stretch out of an indexed segment list.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Drawing;
using CAed;
using cAJU = global::PathGeometry.PathSegment;
using iA8Z;
using MV8j;
using nA0X;
using dAPE = global::Quaratia.Geometry.Vector2D;
using zAXv;

namespace fAkD
{
    public partial class HAk7
    {
        /// <summary>
        /// Each returned loop holds the curves between two consecutive jADK nodes, held in bAXX and
        /// EAXZ. The visit flags in tADk are set as directions are used, so the result depends on
        /// their state on entry.
        /// </summary>
        private static List<VAXf> BuildCurveLoops(List<HAk7> nodes)
        {
            List<VAXf> loops = new List<VAXf>();
            HAk7 first = nodes[0];
            HAk7 start = first;
            // Looks for a jADK node along the Shape1Higher chain, stopping once the chain returns
            // to nodes[0], so a ring without such a node ends back at first.
            while (!start.jADK && start.zADD[ExitDirection.Shape1Higher] != first)
                start = start.zADD[ExitDirection.Shape1Higher];
            ExitDirection direction;
            HAk7 node;
            List<cAJU> curves;
            nA8X previousCurve;
            HAk7 loopStart;
            // No jADK node on the ring: the whole Shape1Higher ring becomes one loop that begins
            // and ends at first.
            if (!start.jADK)
            {
                curves = new List<cAJU>();
                curves.Add((cAJU)first.DADC[ExitDirection.Shape1Higher]);
                loopStart = first;
                first.tADk[ExitDirection.Shape1Higher] = true;
                for (node = first.zADD[ExitDirection.Shape1Higher]; node != loopStart; node = node.zADD[ExitDirection.Shape1Higher])
                {
                    curves.Add((cAJU)node.DADC[ExitDirection.Shape1Higher]);
                    node.tADk[ExitDirection.Shape1Higher] = true;
                }
                VAXf loop = new VAXf();
                loop.mAXe = curves;
                loop.IAX0 = false;
                loop.bAXX = loopStart;
                loop.EAXZ = loopStart;
                loops.Add(loop);
                return loops;
            }
            else
            {
                // If the start's Shape1Higher exit is already visited, the walk leaves by
                // Shape2Higher, so a second call from the same start covers the other branch.
                if (!start.tADk[ExitDirection.Shape1Higher])
                {
                    direction = ExitDirection.Shape1Higher;
                }
                else
                {
                    direction = ExitDirection.Shape2Higher;
                }
                node = start.zADD[direction];
                curves = new List<cAJU>();
                curves.Add((cAJU)start.DADC[direction]);
                start.tADk[direction] = true;
                // previousCurve records the curve just left (TADP for Shape1Higher, lAD5
                // otherwise) so the next jADK node can tell which shape the walk arrived on.
                previousCurve = direction == ExitDirection.Shape1Higher ? start.TADP : start.lAD5;
                loopStart = start;
                // The walk ends only on returning to start; the curves gathered since the last
                // jADK node form the final loop.
                while (node != start)
                {
                    // A jADK node closes the current loop at this node and opens a new one
                    // starting here.
                    if (node.jADK)
                    {
                        VAXf loop = new VAXf();
                        loop.mAXe = curves;
                        loop.IAX0 = false;
                        loop.bAXX = loopStart;
                        loop.EAXZ = node;
                        loops.Add(loop);
                        loopStart = node;
                        curves = new List<cAJU>();
                        // An already used Shape1Higher exit forces Shape2Higher; otherwise the
                        // exit follows the shape of the arriving curve.
                        if (node.tADk[ExitDirection.Shape1Higher])
                        {
                            direction = ExitDirection.Shape2Higher;
                        }
                        else
                        {
                            direction = !FollowsFirstShape(node, previousCurve) ? ExitDirection.Shape2Higher : ExitDirection.Shape1Higher;
                        }
                    }
                    else
                    {
                        // Plain nodes have only the Shape1Higher exit.
                        direction = ExitDirection.Shape1Higher;
                    }
                    curves.Add((cAJU)node.DADC[direction]);
                    node.tADk[direction] = true;
                    previousCurve = direction != ExitDirection.Shape1Higher ? node.lAD5 : node.TADP;
                    node = node.zADD[direction];
                }
                VAXf lastLoop = new VAXf();
                lastLoop.mAXe = curves;
                lastLoop.IAX0 = false;
                lastLoop.bAXX = loopStart;
                lastLoop.EAXZ = start;
                loops.Add(lastLoop);
                return loops;
            }
        }

        /// <summary>
        /// Returns true when curve is this node's first-shape curve (HAD4 if PAD2 is set, else
        /// TADP), false when it is the second-shape curve (vAD8 if wADp is set, else lAD5). The
        /// first-shape tests run first, so a curve matching both gives true, and an unmatched curve
        /// also gives true.
        /// </summary>
        private static bool FollowsFirstShape(HAk7 node, nA8X curve)
        {
            if (node.TADP == curve && !node.PAD2)
                return true;
            if (node.HAD4 == curve && node.PAD2)
                return true;
            if (node.lAD5 == curve && !node.wADp)
                return false;
            if (node.vAD8 == curve && node.wADp)
                return false;
            return true;
        }

        /// <summary>
        /// Returns the part of the segment path from lowerPoint on the segment tagged lowerIndex to
        /// upperPoint on the segment tagged upperIndex, trimming the two end segments at those
        /// points and keeping whole segments in between.
        /// </summary>
        internal static List<nA8X> ExtractSegmentsBetween(List<nA8X> segments, int lowerIndex, dAPE lowerPoint, double lowerPosition, int upperIndex, dAPE upperPoint, double upperPosition)
        {
            // Both points on one segment, lower before upper: the segment is split at both points
            // and only the middle piece (index 1 of the three) is returned.
            if (lowerIndex == upperIndex && lowerPosition < upperPosition)
            {
                nA8X segment = eVaz.mVap.First<nA8X>(segments, x => x.YAJV == lowerIndex);
                IEnumerable<nA8X> pieces = segment.RA8R(new List<dAPE>()
                {
                    lowerPoint,
                    upperPoint
                }, null, 0.5);
                return new List<nA8X>()
                {
                    eVaz.mVap.lVD1<nA8X>(pieces)[1]
                };
            }
            // With equal indices but lowerPosition >= upperPosition, the code below runs instead
            // and walks from the lower point through the rest of the list back to the same
            // segment.
            int index = 0;
            bool found = false;
            List<nA8X> result = new List<nA8X>();
            while (!found)
            {
                nA8X current = segments[index];
                if (lowerIndex == current.YAJV)
                {
                    // The part after lowerPoint is kept; when lowerPoint equals SAJr, nothing from
                    // this segment is added.
                    if (lowerPoint != current.SAJr)
                    {
                        cAJU piece = eVaz.mVap.Last<cAJU>(((cAJU)current).SplitAt(lowerPoint));
                        piece.YAJV = lowerIndex;
                        result.Add((nA8X)piece);
                    }
                    found = true;
                }
                // The index is advanced past the lower segment, so the second scan starts at the
                // following segment rather than at the beginning.
                global::Utilities.Numerics.NumericExtensions.IncrementWrap(segments.Count, ref index);
            }
            found = false;
            // Every segment passed before the upper segment is added whole; the upper segment
            // contributes only its part before upperPoint, and nothing when upperPoint equals
            // mAJg.
            while (!found)
            {
                nA8X current = segments[index];
                if (upperIndex == current.YAJV)
                {
                    if (upperPoint != current.mAJg)
                    {
                        cAJU piece = eVaz.mVap.First<cAJU>(((cAJU)current).SplitAt(upperPoint));
                        piece.YAJV = upperIndex;
                        result.Add((nA8X)piece);
                    }
                    found = true;
                }
                else
                    result.Add(current);
                global::Utilities.Numerics.NumericExtensions.IncrementWrap(segments.Count, ref index);
            }
            return result;
        }

        /// <summary>
        /// Returns outlines from the node walk first, then the standalone paths, each as a list of
        /// BA0W segments.
        /// </summary>
        internal static List<List<BA0W>> BuildOutlines(IEnumerable<List<aAet>> paths)
        {
            List<List<aAet>> connectedPaths = new List<List<aAet>>();
            List<List<BA0W>> standalonePaths = new List<List<BA0W>>();
            foreach (List<aAet> path in paths)
            {
                // A path goes straight to the output, with no node building, if any element has
                // xAJY set, or if it has exactly two elements whose ends both have vAJI set.
                if (eVaz.mVap.AV7e<aAet>(path, x => x.xAJY) || path.Count == 2 && eVaz.mVap.First<aAet>(path).vAJI && eVaz.mVap.Last<aAet>(path).vAJI)
                    standalonePaths.Add(eVaz.mVap.lVD1<BA0W>(eVaz.mVap.Select<aAet, BA0W>(path, x => new BA0W(x))));
                else
                    connectedPaths.Add(path);
            }
            if (!eVaz.mVap.yV7Q<List<aAet>>(connectedPaths))
                return standalonePaths;
            // First pass: each outgoing direction walked gets an orientation in JACr and a
            // reversed edge back to the node before it.
            List<HAk7> nodes = qAk2<aAet>(connectedPaths, double.NaN);
            HAk7 startNode = CA7u(nodes);
            while (startNode != null)
            {
                HAk7 node = startNode;
                int previousOrientation = 0;
                aAet previousCurve = null;
                HAk7 previousNode = null;
                ExitDirection previousDirection = ExitDirection.Null;
                // The inner walk runs until it reaches a direction that already has an orientation
                // and is marked visited.
                while (true)
                {
                    ExitDirection direction;
                    // At a jADK node the exit is Shape2Higher once Shape1Higher is used; otherwise
                    // qAk8 or qAkJ on the arriving curve decides, with Shape1Higher as the
                    // default.
                    if (node.jADK)
                    {
                        if (node.tADk[ExitDirection.Shape1Higher])
                            direction = ExitDirection.Shape2Higher;
                        else if (previousCurve == null)
                        {
                            direction = ExitDirection.Shape1Higher;
                        }
                        else
                        {
                            direction = ExitDirection.Shape1Higher;
                            if (node.qAk8(previousCurve))
                                direction = ExitDirection.Shape1Higher;
                            else if (node.qAkJ(previousCurve))
                                direction = ExitDirection.Shape2Higher;
                        }
                    }
                    else
                        direction = ExitDirection.Shape1Higher;
                    int orientation;
                    // Orientation is +1 or -1: +1 if AADu is zero, -1 if pADS is zero, otherwise
                    // -1 when |AADu| >= |pADS|. For example AADu = 3 and pADS = -5 gives +1.
                    if (node.AADu[direction] == 0)
                        orientation = 1;
                    else if (node.pADS[direction] == 0)
                        orientation = -1;
                    else
                        orientation = Math.Abs(node.AADu[direction]) >= Math.Abs(node.pADS[direction]) ? -1 : 1;
                    previousCurve = (aAet)(direction == ExitDirection.Shape1Higher ? node.TADP : node.lAD5);
                    // Before stopping, the edge into this already oriented direction still gets
                    // its reversed link from the previous node.
                    if (node.JACr.ContainsKey(direction) && node.tADk[direction])
                    {
                        if (previousNode != null)
                            LinkReverseEdge(previousDirection, previousNode, node, previousOrientation, direction);
                        break;
                    }
                    // The reversed link uses the previous step's orientation, negated inside
                    // LinkReverseEdge.
                    if (orientation != 0)
                    {
                        node.JACr[direction] = orientation;
                        if (previousNode != null)
                            LinkReverseEdge(previousDirection, previousNode, node, previousOrientation, direction);
                    }
                    previousNode = node;
                    previousDirection = direction;
                    node = node.mA7Y(direction, true);
                    if (orientation == 0)
                        previousNode.tADk[previousDirection] = false;
                    previousOrientation = orientation;
                }
                startNode = CA7u(nodes);
            }
            // Clears the visit flags from the first pass so the second pass starts clean; Shape2
            // flags exist to reset only on jADK nodes.
            foreach (HAk7 node in nodes)
            {
                node.tADk[ExitDirection.Shape1Higher] = false;
                node.tADk[ExitDirection.Shape1Lower] = false;
                if (node.jADK)
                {
                    node.tADk[ExitDirection.Shape2Higher] = false;
                    node.tADk[ExitDirection.Shape2Lower] = false;
                }
            }
            startNode = CA7u(nodes);
            List<List<BA0W>> outlines = new List<List<BA0W>>();
            while (startNode != null)
            {
                HAk7 node = startNode;
                int orientation = 0;
                nA8X previousCurve = null;
                List<ValueTypes.ValuePair<HAk7, BA0W>> segments = new List<ValueTypes.ValuePair<HAk7, BA0W>>();
                // orientation is 0 only before the first step, so the walk cannot stop at
                // startNode before it has moved.
                while (node != startNode || orientation == 0)
                {
                    HAk7 current = node;
                    ExitDirection chosenDirection = ExitDirection.Null;
                    if (orientation == 0)
                    {
                        // The first step uses the first flagged direction whose GAD7 entry has no
                        // curve, and its JACr value sets the side for the whole outline.
                        chosenDirection = eVaz.mVap.First<ExitDirection>(current.tADk.Keys, x => !current.GAD7[x].curve);
                        orientation = current.JACr[chosenDirection];
                    }
                    else
                    {
                        // Later steps choose only among flagged directions whose GAD7 entry has
                        // curve set; with none left, the outline ends where it is.
                        List<ExitDirection> candidates = eVaz.mVap.lVD1<ExitDirection>(eVaz.mVap.CVkx<ExitDirection>(current.tADk.Keys, x => current.GAD7[x].curve));
                        if (candidates.Count == 0)
                            break;
                        if (current.jADK)
                        {
                            if (eVaz.mVap.Count<ExitDirection>(candidates) < 2)
                            {
                                chosenDirection = candidates[0];
                            }
                            else
                            {
                                // At a jADK node with two or more choices, the arriving curve
                                // decides the branch: arriving on TADP (or on HAD4 when PAD2 is
                                // set) takes the first branch.
                                if (current.TADP == previousCurve || hACc.Contains(chosenDirection) && current.PAD2 && current.HAD4 == previousCurve)
                                {
                                    chosenDirection = current.JACr[ExitDirection.Shape1Higher] == current.JACr[ExitDirection.Shape1Lower] ? tA7S(current, orientation) : aA7Z(current, orientation);
                                    // If the direction from tA7S or aA7Z is not among the
                                    // candidates, the first candidate outside hACc is used, if
                                    // there is one.
                                    if (!candidates.Contains(chosenDirection))
                                    {
                                        List<ExitDirection> fallbackDirections = eVaz.mVap.lVD1<ExitDirection>(eVaz.mVap.CVkx<ExitDirection>(candidates, x => !hACc.Contains(x)));
                                        if (eVaz.mVap.yV7Q<ExitDirection>(fallbackDirections))
                                            chosenDirection = eVaz.mVap.First<ExitDirection>(fallbackDirections);
                                    }
                                }
                                else
                                {
                                    // Same as above, with the JACr test on the Shape2 pair
                                    // reversed (inequality picks tA7S), and the fallback taken
                                    // from candidates inside hACc.
                                    chosenDirection = current.JACr[ExitDirection.Shape2Higher] != current.JACr[ExitDirection.Shape2Lower] ? tA7S(current, orientation) : aA7Z(current, orientation);
                                    if (!candidates.Contains(chosenDirection))
                                    {
                                        List<ExitDirection> fallbackDirections = eVaz.mVap.lVD1<ExitDirection>(eVaz.mVap.CVkx<ExitDirection>(candidates, x => hACc.Contains(x)));
                                        if (eVaz.mVap.yV7Q<ExitDirection>(fallbackDirections))
                                            chosenDirection = eVaz.mVap.First<ExitDirection>(fallbackDirections);
                                    }
                                }
                            }
                        }
                        else
                            chosenDirection = eVaz.mVap.Count<ExitDirection>(candidates) >= 2 ? aA7Z(current, orientation) : candidates[0];
                    }
                    // Directions with no stored curve move the walk on but add no segment.
                    if (current.DADC[chosenDirection] != null)
                    {
                        BA0W segment = new BA0W((aAet)current.DADC[chosenDirection]);
                        segment.side = orientation;
                        segments.Add(new ValueTypes.ValuePair<HAk7, BA0W>(current, segment));
                    }
                    // Records the curve the step leaves along: TADP or lAD5 for the Higher exits,
                    // and for the Lower exits HAD4 or vAD8 when PAD2 or wADp is set.
                    switch (chosenDirection)
                    {
                        case ExitDirection.Shape1Higher:
                            previousCurve = current.TADP;
                            break;
                        case ExitDirection.Shape1Lower:
                            previousCurve = !current.PAD2 ? current.TADP : current.HAD4;
                            break;
                        case ExitDirection.Shape2Higher:
                            previousCurve = current.lAD5;
                            break;
                        default:
                            previousCurve = !current.wADp ? current.lAD5 : current.vAD8;
                            break;
                    }
                    // Marks one entry direction on the next node as visited so later choices there
                    // skip it.
                    HAk7 nextNode = current.mA7Y(chosenDirection, true);
                    List<ExitDirection> entryDirections = eVaz.mVap.lVD1<ExitDirection>(eVaz.mVap.CVkx<ExitDirection>(nextNode.tADk.Keys, x => !current.GAD7[x].curve));
                    if (eVaz.mVap.yV7Q<ExitDirection>(entryDirections))
                    {
                        ExitDirection entryDirection = eVaz.mVap.First<ExitDirection>(entryDirections);
                        if (eVaz.mVap.Count<ExitDirection>(entryDirections) > 1)
                        {
                            // With several entry choices, one with no AADu, JACr or pADS entry yet
                            // is preferred; otherwise the first one is used.
                            List<ExitDirection> openDirections = eVaz.mVap.lVD1<ExitDirection>(eVaz.mVap.CVkx<ExitDirection>(entryDirections, x => !nextNode.AADu.ContainsKey(x) && !nextNode.JACr.ContainsKey(x) && !nextNode.pADS.ContainsKey(x)));
                            entryDirection = !eVaz.mVap.yV7Q<ExitDirection>(openDirections) ? eVaz.mVap.First<ExitDirection>(entryDirections) : eVaz.mVap.First<ExitDirection>(openDirections);
                        }
                        nextNode.tADk[entryDirection] = true;
                    }
                    node = nextNode;
                }
                startNode = CA7u(nodes);
                // CA7u is asked for the next start before the segments are grouped by bA7X into
                // outlines; walks that added no segment produce no outline.
                if (eVaz.mVap.yV7Q<ValueTypes.ValuePair<HAk7, BA0W>>(segments))
                    outlines.AddRange(bA7X(segments));
            }
            outlines.AddRange(standalonePaths);
            return outlines;
        }

        /// <summary>
        /// True when exactly one of the two directions is in hACc.
        /// </summary>
        private static bool IsShapeSwitch(ExitDirection first, ExitDirection second) => hACc.Contains(first) ^ hACc.Contains(second);

        /// <summary>
        /// Records on toNode a Lower edge back to fromNode: the direction's orientation is negated,
        /// the curve reversed by SFNb, and the GAD7 entry copied from toDirection.
        /// </summary>
        private static void LinkReverseEdge(ExitDirection fromDirection, HAk7 fromNode, HAk7 toNode, int orientation, ExitDirection toDirection)
        {
            // The curve just traveled is fromNode's Shape1Higher curve (TADP) or its second-shape
            // curve (lAD5).
            nA8X curve = fromDirection == ExitDirection.Shape1Higher ? fromNode.TADP : fromNode.lAD5;
            bool onFirstShape = false;
            bool onSecondShape = false;
            double firstPosition = double.NaN;
            double secondPosition = double.NaN;
            // Finds whether toNode lies on that curve on each shape; the position is 1 at the HAD4
            // or vAD8 end, otherwise PADR or tAD6.
            if (toNode.PAD2 && toNode.HAD4 == curve)
            {
                onFirstShape = true;
                firstPosition = 1d;
            }
            else if (toNode.TADP == curve)
            {
                onFirstShape = true;
                firstPosition = toNode.PADR;
            }
            if (toNode.wADp && toNode.vAD8 == curve)
            {
                onSecondShape = true;
                secondPosition = 1d;
            }
            else if (toNode.lAD5 == curve)
            {
                onSecondShape = true;
                secondPosition = toNode.tAD6;
            }
            ExitDirection direction;
            // If the curve is found on only one shape, that shape's Lower slot is used; if on
            // neither, Shape2Lower.
            if (!(onFirstShape && onSecondShape))
            {
                direction = onFirstShape ? ExitDirection.Shape1Lower : ExitDirection.Shape2Lower;
            }
            else if (toNode.zADD.ContainsKey(ExitDirection.Shape1Lower) && !toNode.zADD.ContainsKey(ExitDirection.Shape2Lower))
            {
                direction = ExitDirection.Shape2Lower;
            }
            else if (!toNode.zADD.ContainsKey(ExitDirection.Shape1Lower) && toNode.zADD.ContainsKey(ExitDirection.Shape2Lower))
            {
                direction = ExitDirection.Shape1Lower;
            }
            else
            {
                // When both Lower slots are filled or both are empty, the nearest position at or
                // after fromPosition wins. For example, fromPosition 0.2 with first 0.5 and second
                // 0.3 gives Shape2Lower.
                double fromPosition = fromDirection == ExitDirection.Shape1Higher ? fromNode.PADR : fromNode.tAD6;
                // A NaN position fails every >= test, so it is never the one chosen here.
                if (firstPosition >= fromPosition && secondPosition >= fromPosition)
                    direction = firstPosition < secondPosition ? ExitDirection.Shape1Lower : ExitDirection.Shape2Lower;
                else
                    direction = firstPosition >= fromPosition ? ExitDirection.Shape1Lower : ExitDirection.Shape2Lower;
            }
            // The reversed edge gets the opposite orientation, so outline sides stay consistent
            // when a curve is walked backward.
            toNode.JACr[direction] = -orientation;
            toNode.zADD[direction] = fromNode;
            nA8X reversedCurve = fromNode.DADC[fromDirection];
            // A missing curve stays null rather than being reversed.
            toNode.DADC[direction] = reversedCurve != null ? reversedCurve.SFNb() : null;
            toNode.GAD7[direction] = toNode.GAD7[toDirection];
        }
    }
}
