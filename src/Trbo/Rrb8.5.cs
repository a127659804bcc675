/*
 * Traces point outlines through a graph of Rrb8 nodes that reach one another by ExitDirection,
 * collecting the CrxQ point stored on each followed link. Outline and tnCd each run two phases.
 * The first walks from nodes whose bn8o is null and picks every step with a direction helper. The
 * second walks from nodes whose bn8o is set along Shape1Higher/Shape2Higher links and keeps a walk
 * only if it comes back to its start node. Each pass filters nodeList on bn8o again, so later
 * passes see new start nodes only if bn8o changes between them; enCA gathers connectors from CnC6
 * in the same pass-by-pass way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using vrx0;
using lrVK;
using FHt;
using drnJ;

namespace Trbo
{
    public partial class Rrb8
    {
        #region Path following

        /// <summary>
        /// Builds a list of point lists; each list is one walk over the nodes. A list is kept only
        /// if some step along it met a Null or Outwards orientation in Dn8s. The result goes
        /// through trno.wcEC and, when maybeReverse is true, through XnCR.
        /// </summary>
        internal static List<List<T>> Outline<T>(List<Rrb8> nodeList, bool maybeReverse) where T : CrxQ
        {
            var outlines = new List<List<T>>();
            // Empty input returns at once, so neither trno.wcEC nor XnCR runs.
            if (!nodeList.Any()) return outlines;

            // Set once any step's Dn8s entry is Null or Outwards; a walk without such a step is
            // not added as an outline.
            bool hasOutwardOrientation = false;

            while (true)
            {
                // Re-filtered on every pass, so the start node is always the first node that still
                // has no bn8o at that moment.
                List<Rrb8> curves = nodeList.Where(x => x.bn8o == null).ToList();
                List<T> points = new List<T>();
                int curvesCount = curves.Count();
                if (curvesCount > 0)
                {
                    var curveIter = curves.First();
                    // Holds the point used as the wire for the next direction lookup; it is null
                    // on the first step, which the helper treats as having no incoming wire.
                    T curPointer = null; //wire pointer
                    while (true)
                    {
                        bool nextCanReverse;
                        ExitDirection direction = GetNextCurveExitDirection(curveIter, curPointer, out nextCanReverse);
                        // The orientation test runs before the Null check below, so Dn8s is also
                        // read for ExitDirection.Null.
                        if (!hasOutwardOrientation)
                        {
                            if (curveIter.Dn8s[direction] == RelativeOrientation.Null || curveIter.Dn8s[direction] == RelativeOrientation.Outwards)
                            {
                                hasOutwardOrientation = true;
                            }
                        }
                        // A Null direction ends the walk once points exist; before that it tries
                        // the next start candidate, stopping at the last one (with 3 candidates,
                        // pos 2 breaks).
                        if (direction == ExitDirection.Null)
                        {
                            if (points.Any()) break;
                            int pos = curves.IndexOf(curveIter);
                            if (pos < 0 || pos >= curvesCount - 1) break;
                            curveIter = jHD.S21S(curves, pos + 1);
                            continue;
                        }
                        if (direction == ExitDirection.Shape1Higher || direction == ExitDirection.Null)
                            //right
                        {
                            // Leaving by Shape1Higher makes mn8Q the next wire, any other
                            // direction makes vn8L the wire.
                            curPointer = (T)(object)curveIter.mn8Q;
                            if (direction == ExitDirection.Null && !curveIter.qn8d)
                            {
                                curPointer = (T)(object)curveIter.Un8h; //move backwards
                            }
                        }
                        else
                            curPointer = (T)(object)curveIter.vn8L;
                        // Links with no stored point are still followed, but they add nothing to
                        // the list.
                        CrxQ newPoint = curveIter.Bn89[direction];
                        if (newPoint != null)
                            points.Add((T)(object)newPoint);

                        var curveIter2 = curveIter;
                        // XnCF gives the node reached through the chosen direction, and the walk
                        // continues from there.
                        curveIter = curveIter2.XnCF(direction, true); //move to the next curve
                    }
                }
                // The first phase ends on the first pass that yields no points or never met an
                // outward orientation; a kept pass resets the flag for the next one.
                if (!(points.Any() && hasOutwardOrientation)) break;
                outlines.Add(points);
                hasOutwardOrientation = false;
            }

            //outline all unfollowed curves
            while (true)
            {
                // When the first phase stops at its break the flag is not reset, so a true value
                // from its last pass carries into the first pass here.
                List<Rrb8> curves = nodeList.Where(x => x.bn8o != null).ToList();
                List<T> points = new List<T>();

                if (!curves.Any()) break;

                var curveIter = curves.First();
                var startCurve = curveIter;
                bool wireConnected = false;
                // Inside this loop Pn86[Shape1Higher] is always false, so the ternary below always
                // picks Shape1Higher; the walk ends at the first node that allows Shape1Higher or
                // on its return to startCurve.
                while (!curveIter.Pn86[ExitDirection.Shape1Higher])
                {
                    //wires must always end at outer segments
                    ExitDirection direction = curveIter.Pn86[ExitDirection.Shape1Higher] ? ExitDirection.Shape2Higher : ExitDirection.Shape1Higher;
                    CrxQ newPoint = curveIter.Bn89[direction];
                    if (newPoint != null)
                    {
                        points.Add((T)(object)newPoint);
                        if (!hasOutwardOrientation)
                        {
                            if (curveIter.Dn8s[direction] == RelativeOrientation.Null || curveIter.Dn8s[direction] == RelativeOrientation.Outwards)
                            {
                                hasOutwardOrientation = true;
                            }
                        }
                    }
                    curveIter = curveIter.XnCF(direction, true);
                    // Only a walk that reaches startCurve again counts as connected; a walk that
                    // stops on the loop condition is dropped.
                    if (curveIter == startCurve)
                    {
                        wireConnected = true;
                        break;
                    }
                }

                // A closed walk is kept only if it gathered points and met a Null or Outwards
                // orientation; the flag is cleared either way before the next pass.
                if (wireConnected && points.Any() && hasOutwardOrientation)
                {
                    outlines.Add(points);
                }
                hasOutwardOrientation = false;
            }

            // trno.wcEC takes the list by reference and may replace it before it is returned.
            trno.wcEC(ref outlines);

            if (!maybeReverse) return outlines;

            // Only reached when maybeReverse is true; the caller gets what XnCR returns in place
            // of the list.
            return XnCR(outlines);
        }

        //get the next segment's direction in a curve outline. nextCantReverse is true only if the curve in a current outline does not turn around 180 degree(which means the next segment doesn't occur twice).
        private static ExitDirection GetNextCurveExitDirection(Rrb8 curveIt, object wire, out bool nextCanReverse)
        {
            // Direction stays Null unless a rule below picks one. A Null result tells Outline to
            // end or restart the walk.
            ExitDirection direction = ExitDirection.Null;
            // Links whose stored point is the incoming wire object, compared by reference; with a
            // null wire this is the same set as unfollowedLinks.
            List<ExitDirection> rightUnattachedLinks =
                curveIt.cn8x.Keys.Where(x => curveIt.Bn89[x] == wire)
                    .ToList(); //the link is always connected with a segment in fact. we only ignore some the link if it's connected to the wire time to improve efficiency;
            List<ExitDirection> unfollowedLinks;
            if (wire != null)
            {
                //wire != null
                if (curveIt.GnCf(RelativeOrientation.Adjacent))
                    //stop at a point outlined.(curve, wire and the next curve are all Adjacent)
                {
                    nextCanReverse = false;
                    return ExitDirection.Null;
                }
                // Picks Shape2Higher if that link carries the wire, else Shape1Higher, and keeps
                // it only if Pn86 allows it; the Parallel check right after can overwrite this
                // result.
                if (curveIt.CnCT(RelativeOrientation.Adjacent)) //outline the other down wire and stop at a point outlined.
                {
                    if (rightUnattachedLinks.Contains(ExitDirection.Shape2Higher))
                    {
                        direction = ExitDirection.Shape2Higher;
                    }
                    else
                    {
                        direction = ExitDirection.Shape1Higher;
                    }
                    direction = curveIt.Pn86[direction] ? direction : ExitDirection.Null;
                }
                // If Shape1Higher does not carry the wire, this gives Null even when the Adjacent
                // block picked a direction.
                if (curveIt.CnCT(RelativeOrientation.Parallel)) //outline the up wire and stop at a point outlined.
                {
                    if (rightUnattachedLinks.Contains(ExitDirection.Shape1Higher))
                    {
                        direction = ExitDirection.Shape1Higher;
                    }
                    else
                    {
                        direction = ExitDirection.Null;
                    }
                    direction = curveIt.Pn86[direction] ? direction : ExitDirection.Null;
                }
                else if (curveIt.GnCf(RelativeOrientation.Parallel)) //stop at a point outlined.
                {
                    nextCanReverse = true;
                    direction = curveIt.Pn86[ExitDirection.Shape1Higher] ? ExitDirection.Shape1Higher : ExitDirection.Null;
                }
            }//wire != null
            // Links with no point yet. linkingToShapeOut prefers the first one that
            // IsParallelAdjacentLink accepts; failing that, it uses the link only when exactly one
            // is unfollowed.
            unfollowedLinks = curveIt.cn8x.Keys.Where(x => curveIt.Bn89[x] == null).ToList();
            ExitDirection linkingToShapeOut = ExitDirection.Null;
            if (unfollowedLinks.Any())
            {
                List<ExitDirection> unfollowedOutLinks = unfollowedLinks.Where(x => IsParallelAdjacentLink(curveIt, x)).ToList();
                if (unfollowedOutLinks.Any())
                {
                    linkingToShapeOut = unfollowedOutLinks.First();
                }
                else if (unfollowedLinks.Count() == 1)
                {
                    linkingToShapeOut = unfollowedLinks.First();
                }
            }
            // Any direction that Pn86 does not allow is dropped here, whatever rule chose it.
            if (direction != ExitDirection.Null && !curveIt.Pn86[direction])
            {
                direction = ExitDirection.Null;
            }
            if (direction == ExitDirection.Null)
            {
                // Fallback: among wire links with a positive Kn84, the first is used, but
                // linkingToShapeOut wins when at most one qualifies (with two qualifying links the
                // first of them stays).
                rightUnattachedLinks = rightUnattachedLinks.Where(x => curveIt.Kn84[x] > 0).ToList();
                if (rightUnattachedLinks.Any())
                {
                    direction = rightUnattachedLinks.First();
                }
                if (rightUnattachedLinks.Count <= 1 && linkingToShapeOut != ExitDirection.Null)
                {
                    direction = linkingToShapeOut;
                }
            }
            // On a Qn8T node a chosen direction becomes Null if Shape1Higher is allowed, otherwise
            // Shape1Higher when Shape2Higher is allowed, otherwise Null.
            if (direction != ExitDirection.Null && curveIt.Qn8T)
            {
                if (curveIt.Pn86[ExitDirection.Shape1Higher])
                {
                    nextCanReverse = true;
                    return ExitDirection.Null;
                }
                else
                {
                    if (curveIt.Pn86[ExitDirection.Shape2Higher])
                        direction = ExitDirection.Shape1Higher;
                    else
                        direction = ExitDirection.Null;
                }
            }
            // nextCanReverse is true only when a direction was chosen and its Kn84 count is
            // exactly 1.
            nextCanReverse = direction != ExitDirection.Null && curveIt.Kn84[direction] == 1;
            return direction;
        }
        /// <summary>
        /// True only when the node's orientation for this direction is Parallel and the static mn8M
        /// collection contains the direction.
        /// </summary>
        private static bool IsParallelAdjacentLink(object node, ExitDirection direction)
        {
            // The cast throws InvalidCastException if the node is not an Rrb8.
            Rrb8 curve = (Rrb8)node;
            if (curve.Dn8s[direction] == RelativeOrientation.Parallel)
                return mn8M.Where(x => x == direction).Any();
            return false;
        }

        #endregion

        #region Path map boolean

        /// <summary>
        /// Same two-phase walk as Outline, but with no orientation filter, no wcEC or reverse step,
        /// and a first-phase walk that also stops once it returns to its start node.
        /// </summary>
        internal static List<List<T>> tnCd<T>(List<Rrb8> nodeList) where T : CrxQ
        {
            var outlines = new List<List<T>>();
            while (true)
            {
                List<Rrb8> curves = nodeList.Where(x => x.bn8o == null).ToList();
                List<T> points = new List<T>();
                int curvesCount = curves.Count();
                if (curvesCount > 0)
                {
                    var curveIter = curves.First();
                    var startCurve = curveIter;
                    T curPointer = null; //wire pointer
                    // Side flag passed into each GetlNextCurveExitDirection call and replaced by
                    // the flag it reports back.
                    bool cIsRight = true;
                    while (true)
                    {
                        ExitDirection direction = GetlNextCurveExitDirection(curveIter, curPointer, cIsRight,
                            out cIsRight);

                        if (direction == ExitDirection.Null)
                        {
                            if (points.Any()) break;
                            int pos = curves.IndexOf(curveIter);
                            if (pos < 0 || pos >= curvesCount - 1) break;
                            curveIter = jHD.S21S(curves, pos + 1);
                            // startCurve follows the new start candidate so the closure test below
                            // compares against the node this walk really began from.
                            startCurve = curveIter;
                            continue;
                        }
                        if (direction == ExitDirection.Shape1Higher || direction == ExitDirection.Null)
                            //right
                        {
                            curPointer = (T)(object)curveIter.mn8Q;
                            if (direction == ExitDirection.Null && !curveIter.qn8d)
                            {
                                curPointer = (T)(object)curveIter.Un8h; //move backwards
                            }
                        }
                        else
                            curPointer = (T)(object)curveIter.vn8L;
                        CrxQ newPoint = curveIter.Bn89[direction];
                        if (newPoint != null)
                            points.Add((T)(object)newPoint);
                        curveIter = curveIter.XnCF(direction, true);
                        // Returning to the start ends the walk as a closed outline.
                        if (curveIter == startCurve) break;
                    }
                }

                // Any pass with no points ends the first phase.
                if (!points.Any()) break;
                outlines.Add(points);
            }

            //process the ignored outlining
            while (true)
            {
                List<Rrb8> curves = nodeList.Where(x => x.bn8o != null).ToList();
                List<T> points = new List<T>();

                if (!curves.Any()) break;

                var curveIter = curves.First();
                var startCurve = curveIter;
                bool wireConnected = false;
                // The walk goes on while Shape1Higher is not allowed, or on a qn8d node while
                // Shape2Higher is not allowed. In that second case Shape1Higher is allowed, so the
                // ternary takes Shape2Higher.
                while (!curveIter.Pn86[ExitDirection.Shape1Higher] ||
                       (curveIter.qn8d && !curveIter.Pn86[ExitDirection.Shape2Higher]))
                {
                    //wires always end at outer segments, also if there are two connectors, then it's always the upper side curve
                    ExitDirection direction = curveIter.Pn86[ExitDirection.Shape1Higher]
                        ? ExitDirection.Shape2Higher
                        : ExitDirection.Shape1Higher;
                    CrxQ newPoint = curveIter.Bn89[direction];
                    if (newPoint != null)
                    {
                        points.Add((T)(object)newPoint);
                    }
                    curveIter = curveIter.XnCF(direction, true);
                    if (curveIter == startCurve)
                    {
                        wireConnected = true;
                        break;
                    }
                }

                if (wireConnected)
                {
                    // Every closed walk is added, even one that gathered no points.
                    outlines.Add(points);
                }
            }
            return outlines;
        }

        /// <summary>
        /// Chooses the next direction and reports the side flag for the following step, starting
        /// from the caller's pCIsRight.
        /// </summary>
        private static ExitDirection GetlNextCurveExitDirection(Rrb8 curveIt, object wire, bool pCIsRight,out bool cIsRight)
        {
            ExitDirection direction = ExitDirection.Null;
            bool outsideIsRight = pCIsRight;
            List<ExitDirection> rightUnattachedLinks =
                curveIt.cn8x.Keys.Where(x => curveIt.Bn89[x] == wire)
                    .ToList(); //the link is always connected with a segment in fact. we only ignore some the link if it's connected to the wire time to improve efficiency;
            List<ExitDirection> unfollowedLinks;
            unfollowedLinks = curveIt.cn8x.Keys.Where(x => curveIt.Bn89[x] == null).ToList();
            if (wire != null)
            {
                // With a wire, a lone unfollowed link is taken. Otherwise the first Rn8a direction
                // that has a point is used, and First throws if there is none.
                if (unfollowedLinks.Count == 1)
                {
                    direction = unfollowedLinks.First();
                }
                else
                {
                    List<ExitDirection> inlinks = Rn8a.Where(x => curveIt.Bn89[x] != null).ToList();
                    direction = inlinks.First();
                }
            }
            List<ExitDirection> unfollowedOutLinks = unfollowedLinks.Where(x => IsParallelAdjacentLink(curveIt, x)).ToList();
            ExitDirection linkingToShapeOut = ExitDirection.Null;
            if (unfollowedOutLinks.Any())
            {
                linkingToShapeOut = unfollowedOutLinks.First();
            }
            else
            {
                if (unfollowedLinks.Count() == 1)
                {
                    linkingToShapeOut = unfollowedLinks.First();
                }
            }
            // Shape2Higher on a qn8d node becomes Null.
            if (direction == ExitDirection.Shape2Higher && curveIt.qn8d)
            {
                direction = ExitDirection.Null;
            }
            // A Null result reports qn8d as the side flag. With a null wire the direction is still
            // Null here, so such a call always returns at this point.
            if (direction == ExitDirection.Null)
            {
                outsideIsRight = curveIt.qn8d;
                cIsRight = outsideIsRight;
                return ExitDirection.Null;
            }
            if (direction != ExitDirection.Null)
            {
                // XOR of "linkingToShapeOut is Shape2Higher" with the side flag. For example, a
                // side flag of true with linkingToShapeOut Shape2Higher gives false, and then only
                // a Shape2Higher direction becomes Shape1Higher; any other becomes Null.
                if (wire != null && (linkingToShapeOut == ExitDirection.Shape2Higher ^ outsideIsRight))
                    direction = ExitDirection.Shape1Higher;
                else if (direction == ExitDirection.Shape2Higher)
                    direction = ExitDirection.Shape1Higher;
                else direction = ExitDirection.Null;
            }

            if (direction != ExitDirection.Null)
            {
                // For a surviving direction the side flag is recomputed: on qn8d nodes it is the
                // opposite of GnCf(Parallel), otherwise it is CnCT(Parallel).
                if (curveIt.qn8d)
                {
                    bool parallel = curveIt.GnCf(RelativeOrientation.Parallel);
                    outsideIsRight = !parallel;
                }
                else
                {
                    outsideIsRight = curveIt.CnCT(RelativeOrientation.Parallel);
                }
            }
            // On non-Qn8T nodes, or when the wire is this node's vn8L, the side flag is flipped.
            // On a node that is not qn8d, a chosen direction is also swapped for
            // linkingToShapeOut.
            if (!curveIt.Qn8T || wire == curveIt.vn8L)
            {
                outsideIsRight = !outsideIsRight;
                if (direction != ExitDirection.Null && !curveIt.qn8d)
                {
                    direction = linkingToShapeOut;
                }
            }
            if (!curveIt.Qn8T && (wire == null || curveIt.Dn8s[direction] != RelativeOrientation.Outwards))
            {
                if (rightUnattachedLinks.Count == 2 && curveIt.Dn8s[direction] == RelativeOrientation.Outwards)
                {
                    direction = linkingToShapeOut;
                }
            }
            cIsRight = outsideIsRight;
            return direction;
        }

        #endregion

        #region Refine connectors

        /// <summary>
        /// Gathers connectors by repeated CnC6 calls and stops when a call returns none or no
        /// candidate nodes remain.
        /// </summary>
        internal static List<prVN> enCA(List<Rrb8> nodeList)
        {
            var connectors = new List<prVN>();

            if (!nodeList.Any()) return connectors;

            List<Rrb8> curves = nodeList.Where(x => x.bn8o == null).ToList();
            while (curves.Any())
            {
                // The first call works on nodes whose bn8o is null.
                List<prVN> lines = CnC6(curves);
                if (!lines.Any()) break;

                connectors.AddRange(lines);
                // Every later call works on nodes whose bn8o is set, filtered fresh from nodeList
                // before each call.
                curves = nodeList.Where(x => x.bn8o != null).ToList();
            }
            return connectors;
        }

        #endregion
    }
}
