/*
 * Computes where the displaced copies of neighbouring offset curves meet, and prepares blocks of
 * items by filtering, numbering and linking them. zWqd walks the curves' base nodes in a
 * descending cycle and eWq9 walks their margin nodes in an ascending cycle. Both hand each
 * accepted neighbouring pair to jWq8. jWq8 writes a junction into the owner's startOffsets or
 * endOffsets, or trims both runs at a real crossing through vWqo and PWq7. fWqH and OWqF filter
 * and number blocks, BWqV and PWq2 link each block into a ring, and SWqf runs that pipeline on
 * converted input.
 */
using System;
using System.Collections.Generic;
using Bxqr;
using CxA6;
using exQj;
using LxAn;
using lxqe;
using NxqP;
using Oxq5;
using Txq7;
using vxqL = global::Geometry.Vector2D;
using Wgh;
using XxAm;

namespace qxug
{
    public partial class jxuU
    {
        /// <summary>
        /// Works out where the offset copies of two joined segment runs should meet at their shared
        /// junction. previous and next must both be non-empty, because Last() and First() are taken
        /// unchecked. forward picks which end of lastOwner is joined: the startOffsets slot when forward,
        /// the endOffsets slot otherwise.
        /// </summary>
        private static void jWq8(List<OffsetSegment> previous, List<OffsetSegment> next, int displacementIndex, bool forward)
        {
            OffsetSegment last = zgc.Last(previous);
            OffsetSegment first = zgc.First(next);
            Axqg lastPath = last.Offsets[displacementIndex];
            Axqg firstPath = first.Offsets[displacementIndex];
            // The overlap pass further down runs only when neither junction node has a displaced
            // point at this index yet.
            bool bothUnset = last.Points[displacementIndex].IsNaN() && first.Points[displacementIndex].IsNaN();
            OffsetCurve lastOwner = (OffsetCurve)lastPath.aWTY;
            OffsetCurve firstOwner = (OffsetCurve)firstPath.aWTY;
            bool adjustJoin, checkOverlap;
            vxqL anchor;
            // The two directions read opposite flags: forward takes isTruncated and isVisited from
            // lastOwner, backward takes isVisited and isTruncated from firstOwner. anchor is the
            // kWTe point of whichever owner is inspected.
            if (forward == true)
            {
                adjustJoin = lastOwner.isTruncated;
                checkOverlap = lastOwner.isVisited;
                anchor = lastOwner.kWTe;
            }
            else
            {
                adjustJoin = firstOwner.isVisited;
                checkOverlap = firstOwner.isTruncated;
                anchor = firstOwner.kWTe;
            }
            // spacing is the displacement distance of next's first node. It sets the offset width,
            // the clamp radius and both proximity limits used below.
            double spacing = zgc.First(next).Distances[displacementIndex];
            if (adjustJoin)
            {
                if (forward == true)
                {
                    // When the curve reached through lastOwner.LWTd() is not firstOwner,
                    // firstOwner is replaced by it, so the join is computed against that curve.
                    if (lastOwner.LWTd() != firstOwner)
                    {
                        firstOwner = lastOwner.LWTd() as OffsetCurve;
                    }
                }
                else
                {
                    // Backward, lastOwner is replaced by firstOwner.nWTF() when lastOwner.nWTF()
                    // differs from firstOwner.
                    if (lastOwner.nWTF() != firstOwner)
                    {
                        lastOwner = firstOwner.nWTF() as OffsetCurve;
                    }

                }
                OffsetSegment outerLast;
                // Backward reads margin nodes and forward reads base nodes. This matches eWq9 and
                // zWqd, which gather margin and base nodes respectively.
                if (forward == false)
                {
                    outerLast = zgc.Last(lastOwner.marginNodes);
                }
                else
                {
                    outerLast = zgc.Last(lastOwner.baseNodes);
                }

                Axqg outerStart = outerLast.RawOffsets[displacementIndex];
                OffsetSegment outerFirst;
                if (forward == false)
                {
                    outerFirst = zgc.First(firstOwner.marginNodes);
                }
                else
                {
                    outerFirst = zgc.First(firstOwner.baseNodes);
                }
                Axqg outerEnd = outerFirst.RawOffsets[displacementIndex];
                // Null raw offsets fall back to the displaced paths already in hand, so zChR
                // always receives two paths.
                if (outerStart == null)
                {
                    outerStart = lastPath;
                }
                if (outerEnd == null)
                {
                    outerEnd = firstPath;
                }
                List<AxqI[]> crossings = outerStart.zChR(outerEnd, false, true, false);
                List<AxqI[]> validCrossings = crossings.bTuF(candidate => candidate != null).ITqD();
                AxqI[] crossing;
                // Exactly one non-null crossing is used as is, and two are reduced to one by gW0M.
                // Zero, or more than two, leave crossing null, which selects the offset-range
                // fallback.
                if (validCrossings.Count == 1)
                {
                    crossing = validCrossings[0];
                }
                else if (validCrossings.Count == 2)
                {
                    crossing = AxqI.gW0M(validCrossings);
                }
                else
                {
                    crossing = null;
                }
                if (crossing != null)
                {
                    // This write goes to the owner of lastPath, which is the owner before any
                    // reassignment above.
                    if (forward)
                    {
                        ((OffsetCurve)lastPath.aWTY).startOffsets[displacementIndex] = crossing[0].cW0v;
                    }
                    else
                    {
                        ((OffsetCurve)lastPath.aWTY).endOffsets[displacementIndex] = crossing[0].cW0v;
                    }
                }
                else
                {
                    // reversed chooses the side xChP offsets to. For side 1 it is false going
                    // forward and true going backward, and the reverse holds for any other side.
                    bool reversed = (lastOwner.side == 1 ^ forward);
                    Axqg lastOffset;
                    if (forward == false)
                    {
                        // Backward offsets the end range of lastOwner and the start range of
                        // firstOwner, while forward uses the opposite ends. Both are offset by
                        // spacing.
                        lastOffset = lastOwner.GetEndRange().xChP(spacing, reversed);
                    }
                    else
                    {
                        lastOffset = lastOwner.GetStartRange().xChP(spacing, reversed);
                    }
                    Axqg firstOffset;
                    if (forward == false)
                    {
                        firstOffset = firstOwner.GetStartRange().xChP(spacing, reversed);
                    }
                    else
                    {
                        firstOffset = firstOwner.GetEndRange().xChP(spacing, reversed);
                    }

                    // vxqL.NaN acts as the "unset" junction, and vWMO() reports it as unset. If
                    // no offset crossing is found, the code falls back to firstPath.kWTe further
                    // down.
                    List<AxqI[]> offsetCrossings = lastOffset.zChR(firstOffset, false, true, false);
                    vxqL junction = vxqL.NaN;
                    if (zgc.PTqx(offsetCrossings))
                    {
                        junction = offsetCrossings[0][0].cW0v;
                        //additional check to fix other edge cases
                        if (junction.IsNaN() == false)
                        {
                            // The junction is held within 16 × spacing of anchor. For example,
                            // with spacing 0.5 and a junction 20 away, ratio = 8 / 20 = 0.4, so
                            // the point moves to 8 from anchor along the same direction. A
                            // junction closer than 8 keeps its place.
                            vxqL delta = junction - anchor;
                            double length = delta.Length();
                            double ratio = 16 * spacing / length;
                            if (ratio < 1)
                            {
                                junction = anchor + delta * ratio;
                            }
                        }
                    }

                    // A NaN junction, from no crossing or a NaN crossing, falls back to the start
                    // point of firstPath.
                    if (junction.IsNaN() == false)
                    {
                        if (forward)
                        {
                            lastOwner.startOffsets[displacementIndex] = junction;
                        }
                        else
                        {
                            lastOwner.endOffsets[displacementIndex] = junction;
                        }
                    }
                    else
                    {
                        if (forward)
                        {
                            ((OffsetCurve)lastPath.aWTY).startOffsets[displacementIndex] = firstPath.kWTe;
                        }
                        else
                        {
                            ((OffsetCurve)lastPath.aWTY).endOffsets[displacementIndex] = firstPath.kWTe;
                        }
                    }
                }
            }
            // Both end nodes still lack a point here, so the runs are joined either by trimming
            // them at a crossing that iWqD accepts or by setting the owner's junction directly.
            if (checkOverlap && bothUnset)
            {
                vxqL originalJunction = forward ? lastOwner.kWTe : firstOwner.kWTe;
                txql startSegment, endSegment;
                int whichOneIsNearStart;
                if (forward)
                {
                    startSegment = lastOwner.GetStartRange();
                    endSegment = firstOwner.GetEndRange();
                    whichOneIsNearStart = 0;
                }
                else
                {
                    startSegment = lastOwner.GetEndRange();
                    endSegment = firstOwner.GetStartRange();
                    whichOneIsNearStart = 1;
                }
                List<vxqL> nearPoints = new List<vxqL>();
                // limit is (2 × spacing)², for example 1.0 when spacing is 0.5. It is compared
                // with the distance that Qmnv reports.
                double limit = 4 * spacing * spacing;
                if (forward)
                {
                    double distance;
                    // Each owner's far endpoint is measured against the other owner. An endpoint
                    // within the limit joins the list of near points that iWqD consults.
                    lastOwner.Qmnv(firstOwner.kWTe, 1, 1, out distance);
                    if (distance < limit) nearPoints.Add(firstOwner.kWTe);
                    firstOwner.Qmnv(lastOwner.VWT5, 1, 1, out distance);
                    if (distance < limit) nearPoints.Add(lastOwner.VWT5);
                }
                else
                {
                    double distance;
                    firstOwner.Qmnv(lastOwner.kWTe, 1, 1, out distance);
                    if (distance < limit) nearPoints.Add(lastOwner.kWTe);
                    lastOwner.Qmnv(firstOwner.VWT5, 1, 1, out distance);
                    if (distance < limit) nearPoints.Add(firstOwner.VWT5);
                }

                List<AxqI[]> overlaps = lastOwner.Dmng(firstOwner, false);
                vxqL startDirection = startSegment.VWT5 - startSegment.kWTe;
                vxqL endDirection = endSegment.VWT5 - endSegment.kWTe;
                double dot = startDirection * endDirection;
                // cosSquared is the squared cosine of the angle between the two end segments. Its
                // square root is therefore |cos|, whatever the sign of dot.
                double cosSquared = (dot * dot) / (startDirection.LengthSquared() * endDirection.LengthSquared());
                // The radius grows as the segments approach parallel. At 90° the threshold is
                // spacing² / 2, at 60° it is spacing², and for parallel segments the denominator
                // is zero.
                double distanceThreshold2 = (spacing * spacing) / (2 - 2 * Math.Sqrt(cosSquared));
                // whichOneIsNearStart picks entry 0 of each overlap pair forward and entry 1
                // backward. Only overlaps within the threshold of originalJunction are kept.
                nearPoints.AddRange(zgc.Select(overlaps, pair => pair[whichOneIsNearStart].cW0v).bTuF(near => (near - originalJunction).LengthSquared() < distanceThreshold2));
                // The crossing search runs only when next's first path does not already start
                // where previous's last path ends.
                if (first.Offsets[displacementIndex].kWTe != last.Offsets[displacementIndex].VWT5)
                {
                    OffsetSegment matchedNext = null;
                    OffsetSegment matchedPrevious = null;
                    bool found = false;
                    AxqI[] match = null;
                    // next is read from its front and previous from its back, so the pairs tried
                    // first are the two nodes at the junction.
                    foreach (OffsetSegment candidate in next)
                    {
                        for (int index = previous.Count - 1; index >= 0; --index)
                        {
                            List<AxqI[]> hits = previous[index].GetIntersections(candidate, displacementIndex);
                            if (zgc.PTqx(hits))
                            {
                                match = AxqI.gW0M(hits);
                                // iWqD judges the crossing against originalJunction and the near
                                // points. On rejection, the search moves on to further pairs.
                                if (iWqD(originalJunction, match[0].cW0v, nearPoints))
                                {
                                    matchedNext = candidate;
                                    matchedPrevious = previous[index];
                                    found = true;
                                    break;
                                }
                            }
                        }
                        // The inner break leaves only the previous loop, so the found flag is
                        // needed to stop the outer loop.
                        if (found)
                        {
                            break;
                        }
                    }
                    if (found)
                    {
                        // A crossing between real displaced nodes trims both runs at that point,
                        // and this method then returns without touching startOffsets or endOffsets.
                        vWqo(previous, displacementIndex, matchedPrevious, match[0].cW0v, (Axqg)match[0].aW0T);
                        PWq7(next, displacementIndex, matchedNext, match[1].cW0v, (Axqg)match[1].aW0T);
                        return;
                    }
                    // Forward only: each run is trimmed where the chain of curves between the two
                    // owners crosses it.
                    if (forward)
                    {
                        vxqL endJunction = firstPath.kWTe;
                        // branches gathers base nodes from lastOwner and every curve reached
                        // through LWTd() up to, but not including, firstOwner.
                        List<OffsetSegment> branches = lastOwner.baseNodes.ITqD();
                        OffsetCurve owner = (OffsetCurve)lastOwner.LWTd();
                        while (owner != firstOwner)
                        {
                            branches.AddRange(owner.baseNodes.ITqD());
                            owner = owner.LWTd() as OffsetCurve;
                        }
                        Axqg path = null;
                        vxqL point = vxqL.NaN;
                        // next is scanned from its back, and the first node hit by a branch is
                        // taken. Its Joins path takes priority over the Offsets path.
                        for (int index = next.Count - 1; index >= 0; --index)
                        {
                            OffsetSegment displaced = next[index];
                            if (displaced.Offsets[displacementIndex] != null)
                            {
                                // When a node has a Joins path, that path is tried first. The hit
                                // set is computed the same way for both paths.
                                if (displaced.Joins[displacementIndex] != null)
                                {
                                    List<List<AxqI[]>> hits = zgc.Select(branches, branch => branch.GetIntersections(displaced, displacementIndex))
                                        .bTuF(hit => hit != null && zgc.PTqx(hit.bTuF(entry => entry != null && entry.Length > 0))).ITqD();
                                    if (zgc.PTqx(hits))
                                    {
                                        double fraction = hits.tT4x(hit => hit[0][0].BW00);
                                        // The fraction is nudged 0.01 further along and capped at
                                        // 1. For example, 0.42 becomes 0.43 and 0.995 becomes 1.
                                        fraction = Math.Min(1, fraction + 0.01);
                                        path = displaced.Joins[displacementIndex];
                                        point = path.XCxR(fraction);
                                        matchedNext = displaced;
                                        break;
                                    }
                                }
                                List<List<AxqI[]>> crossingHits = zgc.Select(branches, branch => branch.GetIntersections(displaced, displacementIndex))
                                    .bTuF(hit => hit != null && zgc.PTqx(hit.bTuF(entry => entry != null && entry.Length > 0))).ITqD();
                                if (zgc.PTqx(crossingHits))
                                {
                                    double fraction = crossingHits.tT4x(hit => hit[0][0].BW00);
                                    fraction = Math.Min(1, fraction + 0.01);
                                    path = displaced.Offsets[displacementIndex];
                                    point = path.XCxR(fraction);
                                    matchedNext = displaced;
                                    break;
                                }
                            }
                        }
                        // next is trimmed, and endJunction is moved, only when iWqD accepts the
                        // point. Otherwise endJunction stays at firstPath's start.
                        if (path != null)
                        {
                            if (iWqD(originalJunction, point, nearPoints))
                            {
                                PWq7(next, displacementIndex, matchedNext, point, path);
                                endJunction = point;
                            }
                        }

                        // The mirror walk gathers base nodes from firstOwner and every curve
                        // reached through nWTF() up to, but not including, lastOwner.
                        branches = firstOwner.baseNodes.ITqD();
                        owner = (OffsetCurve)firstOwner.nWTF();
                        while (owner != lastOwner)
                        {
                            branches.AddRange(owner.baseNodes.ITqD());
                            owner = owner.nWTF() as OffsetCurve;
                        }
                        path = null;
                        point = vxqL.NaN;
                        foreach (OffsetSegment displaced in previous)
                        {
                            if (displaced.Offsets[displacementIndex] != null)
                            {
                                List<List<AxqI[]>> hits = zgc.Select(branches, branch => branch.GetIntersections(displaced, displacementIndex))
                                    .bTuF(hit => hit != null && zgc.PTqx(hit.bTuF(entry => entry != null && entry.Length > 0))).ITqD();
                                if (zgc.PTqx(hits))
                                {
                                    double fraction = hits.iT43(hit => hit[0][0].BW00);
                                    // The fraction is nudged 0.01 back and floored at 0. For
                                    // example, 0.42 becomes 0.41 and 0.005 becomes 0.
                                    fraction = Math.Max(0, fraction - 0.01);
                                    path = displaced.Offsets[displacementIndex];
                                    point = path.XCxR(fraction);
                                    matchedPrevious = displaced;
                                    break;
                                }
                                else if (displaced.Joins[displacementIndex] != null)
                                {
                                    hits = zgc.Select(branches, branch => branch.GetIntersections(displaced, displacementIndex))
                                        .bTuF(hit => hit != null && zgc.PTqx(hit.bTuF(entry => entry != null && entry.Length > 0))).ITqD();
                                    if (zgc.PTqx(hits))
                                    {
                                        double fraction = hits.iT43(hit => hit[0][0].BW00);
                                        fraction = Math.Max(0, fraction - 0.01);
                                        // Even in this branch the point is taken on the Offsets
                                        // path, not on the Joins path.
                                        path = displaced.Offsets[displacementIndex];
                                        point = path.XCxR(fraction);
                                        matchedPrevious = displaced;
                                        break;

                                    }
                                }
                            }
                        }
                        if (path != null)
                        {
                            if (iWqD(originalJunction, point, nearPoints))
                            {
                                vWqo(previous, displacementIndex, matchedPrevious, point, path);
                            }
                        }
                        // Forward writes endJunction whether or not either run was trimmed.
                        lastOwner.startOffsets[displacementIndex] = endJunction;
                    }
                    else
                    {
                        lastOwner.endOffsets[displacementIndex] = firstPath.kWTe;
                    }
                }
            }
        }

        /// <summary>
        /// Joins base-node runs of neighbouring owners in a descending cycle. For startIndex 0 and
        /// endIndex 3, with all owners non-empty, the pairs visited are (0, 3), (3, 2), (2, 1) and
        /// (1, 0). Each pair is listed as previous, then next.
        /// </summary>
        internal static void zWqd(object owners, int endIndex, int startIndex, int displacementIndex)
        {
            int current = startIndex;
            List<OffsetSegment> currentNodes = ((OffsetCurve)((object[])owners)[current]).GetBaseNodesWithMargin(displacementIndex).ITqD();
            for (int other = endIndex; other >= startIndex; --other)
            {
                List<OffsetSegment> otherNodes = ((OffsetCurve)((object[])owners)[other]).GetBaseNodesWithMargin(displacementIndex).ITqD();
                // xWqb and jWq8 run only for pairs that yWqC accepts. xWqb runs first, and only in
                // this forward pass.
                if (yWqC(currentNodes, otherNodes, displacementIndex))
                {
                    xWqb(((object[])owners)[current], ((object[])owners)[other]);
                    jWq8(currentNodes, otherNodes, displacementIndex, true);
                }
                // Owners without nodes are skipped, so the next pair joins the last non-empty run
                // to the next non-empty one.
                if (zgc.PTqx(otherNodes))
                {
                    current = other;
                }
                else if (zgc.PTqx(currentNodes) == false)
                {
                    // When both runs are empty, current steps up by one, wrapping from endIndex
                    // back to startIndex.
                    current = current == endIndex ? startIndex : current + 1;
                }
                currentNodes = ((OffsetCurve)((object[])owners)[current]).GetBaseNodesWithMargin(displacementIndex).ITqD();
            }
        }

        /// <summary>
        /// Mirror of zWqd over margin nodes, walking upwards with jWq8 run backward and no xWqb
        /// call. For indexes 0 to 3 the pairs visited are (3, 0), (0, 1), (1, 2) and (2, 3).
        /// </summary>
        internal static void eWq9(object owners, int endIndex, int startIndex, int displacementIndex)
        {
            int current = endIndex;
            List<OffsetSegment> currentNodes = ((OffsetCurve)((object[])owners)[current]).GetMarginNodesWithMargin(displacementIndex).ITqD();
            for (int other = startIndex; other <= endIndex; ++other)
            {
                List<OffsetSegment> otherNodes = ((OffsetCurve)((object[])owners)[other]).GetMarginNodesWithMargin(displacementIndex).ITqD();
                if (yWqC(currentNodes, otherNodes, displacementIndex))
                {
                    jWq8(currentNodes, otherNodes, displacementIndex, false);
                }
                if (zgc.PTqx(otherNodes))
                {
                    current = other;
                }
                else if (zgc.PTqx(currentNodes) == false)
                {
                    // When both runs are empty, current steps down by one, wrapping from
                    // startIndex back to endIndex.
                    current = current == startIndex ? endIndex : current - 1;
                }
                currentNodes = ((OffsetCurve)((object[])owners)[current]).GetMarginNodesWithMargin(displacementIndex).ITqD();
            }
        }


        /// <summary>
        /// Removes unusable blocks and numbers the remaining ones in order.
        /// </summary>
        /// <returns>Number of blocks that were numbered.</returns>
        public static int fWqH<T>(ref List<List<T>> blocks) where T : mxqK
        {
            List<List<T>> kept = new List<List<T>>();
            foreach (var block in blocks)
            {
                // The filtered items are materialised with ITqD before Remove, so removing from
                // block does not disturb the loop.
                foreach (T item in block.bTuF(candidate => candidate.KWS8() == 3).ITqD())
                {
                    block.Remove(item);
                }
                // A block left with a single item is emptied when dxQC.Im6z with tolerance 1
                // returns false for that item's VWT5 and kWTe points.
                if (block.Count == 1)
                {
                    if (dxQC.Im6z(block[0].VWT5, block[0].kWTe, 1) == false)
                    {
                        block.Remove(block[0]);
                    }
                }
                if (zgc.PTqx(block))
                {
                    kept.Add(block);
                }
            }
            // The kept inner lists are the same list objects, with their removals already applied
            // in place.
            blocks = kept;

            return OWqF(blocks);
        }
        public static int OWqF<T>(List<List<T>> blocks) where T : mxqK
        {
            // Numbering runs continuously across blocks starting at 0. For block sizes 2, 0 and 3,
            // the items get 0 and 1, then 2, 3 and 4, and the method returns 5.
            int number = 0;
            foreach (List<T> block in blocks.bTuF(candidate => candidate.Count > 0))
            {
                foreach (T item in block)
                {
                    item.wWTS = number;
                    ++number;
                }
            }
            return number;
        }

        public static void BWqV<T>(IEnumerable<List<T>> blocks) where T : mxqK
        {
            // Single-item blocks are skipped, since PWq2 would link such an item to itself.
            foreach (var chain in blocks.bTuF(candidate => candidate.Count > 1))
            {
                PWq2(chain);
            }
        }
        public static void PWq2<T>(IEnumerable<T> items) where T : mxqK
        {
            // The links close into a ring. For items A, B and C the calls are C.Link(A), A.Link(B)
            // and B.Link(C). items is enumerated twice, once by Last and once by the loop.
            T c = zgc.Last(items);
            foreach (T d in items)
            {
                c.Link(d);
                c = d;
            }
        }

        public static List<List<xxAf>> SWqf(IEnumerable<List<lxAZ>> a)
        {
            // Each input list is converted with IWq5, then filtered and numbered by fWqH, which
            // replaces b with the kept blocks. BWqV then links those blocks into rings.
            List<List<xxAf>> b = zgc.Select(a, IWq5).ITqD();
            fWqH(ref b);
            BWqV(b);
            return b;
        }
    }
}
