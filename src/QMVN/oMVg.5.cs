/*
 * Joins the per-index curves of consecutive rows (FARw) where they meet at a junction (BA0W), and
 * turns the result into bounded pieces. QMV8 sets a junction's isHandled and isExcluded flags.
 * oMVz reads those flags to choose between placing a corner point in headVectors or tailVectors
 * and trimming the two row lists at a crossing. Trimming goes through OMVp on the rows before the
 * join and OMV2 on the rows after it; both rewrite the tEVLAREL, dAR5 and gAR4 slots of the given
 * index, and dMVJ rejects cut points that hit recorded obstacles. oMV5 later reads those slots and
 * the headVectors to emit filler triangles and row curves, each paired with its bounding
 * rectangle.
 */
namespace QMVN;

using System;
using System.Collections.Generic;
using System.Linq;
using eAZd;
using cAJU = global::PathGeometry.PathSegment;
using hAJm;
using iA8Z;
using PathGeometry.Intersections;
using MV8j;
using nA0X;
using dAPE = global::Quaratia.Geometry.Vector2D;
using pA5n = global::Geometry.Rect;
using CARt;

public partial class oMVg
{
    /// <summary>
    /// Reports whether the points lie within tolerance of a line. That holds when the bounding box
    /// is thinner than tolerance in either direction, or when the spread of the points' start
    /// points across the box's diagonal or its anti-diagonal stays below tolerance.
    /// </summary>
    private static bool xMVP(List<nA8X> points, double tolerance)
    {
        global::Geometry.Rect bounds = cMV6(points);
        global::Geometry.Size2D size = bounds.Size;
        if (size.Width < tolerance || size.Height < tolerance)
        {
            return true;
        }
        // The cross product with the diagonal, divided by the diagonal's length, is the signed
        // distance from the line through the box corner along the diagonal. For a 3 by 4 box the
        // length is 5, and a point offset (3, 0) from the corner gives (3·4 − 0·3) / 5 = 2.4.
        double diagonalLength = Math.Sqrt(size.Width * size.Width + size.Height * size.Height);
        dAPE diagonal = new(size.Width, size.Height);
        // Both limits start at 0, so the corner itself counts as one sample, and a single point
        // off the line already makes a spread.
        double minOffset = 0;
        double maxOffset = 0;
        foreach (nA8X point in points)
        {
            double offset = ((point.mAJg - bounds.rFN8()) ^ diagonal) / diagonalLength;
            minOffset = Math.Min(minOffset, offset);
            maxOffset = Math.Max(maxOffset, offset);
            // Stop once the spread exceeds tolerance; the test below then fails and the
            // anti-diagonal is tried.
            if (maxOffset - minOffset > tolerance)
            {
                break;
            }
        }
        if (maxOffset - minOffset < tolerance)
        {
            return true;
        }
        // Reset and repeat against the other diagonal, measured from the corner returned by lFNJ.
        // The same length is reused because both diagonals are equally long.
        minOffset = 0;
        maxOffset = 0;
        dAPE antiDiagonal = new(-size.Width, size.Height);
        foreach (nA8X point in points)
        {
            double offset = ((point.mAJg - bounds.lFNJ()) ^ antiDiagonal) / diagonalLength;
            minOffset = Math.Min(minOffset, offset);
            maxOffset = Math.Max(maxOffset, offset);
            if (maxOffset - minOffset > tolerance)
            {
                break;
            }
        }
        return maxOffset - minOffset < tolerance;
    }

    /// <summary>
    /// Builds, for one side index, the list of drawable pieces around a chain of junctions, each
    /// paired with its bounds. For each junction these are an optional triangle from the junction
    /// start to the carried corner and the headVectors entry, an optional triangle closing onto the
    /// end of the junction's last margin row, and then the curves of each margin row from GARf.
    /// </summary>
    internal static List<ValueTypes.ValuePair<global::Geometry.Rect, List<cAJU>>> oMV5(
        List<nA0X.BA0W> junctions,
        int index
    )
    {
        List<ValueTypes.ValuePair<global::Geometry.Rect, List<cAJU>>> result = new();
        CARt.FARw segment = junctions.Last().marginRows.Last();
        // The corner carried into the first junction comes from the last junction's last margin
        // row, so a closed chain wraps around. A row without a curve in this slot falls back to
        // its gAR4 point; otherwise the curve's start mAJg is used.
        dAPE corner = segment.tEVLAREL[index] == null ? segment.gAR4[index] : segment.tEVLAREL[index].mAJg;
        dAPE previousEnd = junctions.Last().SAJr;
        foreach (nA0X.BA0W junction in junctions)
        {
            // A gap between the previous junction's end and this junction's start voids the
            // corner, so no triangle bridges unconnected junctions. On the first pass this
            // compares the last junction's end with the first junction's start.
            if (previousEnd != junction.mAJg)
            {
                corner = dAPE.NaN;
            }
            previousEnd = junction.SAJr;
            // The first triangle is made only when the corner and the headVectors entry are both
            // set and differ; after it, the headVectors entry becomes the corner for the closing
            // triangle.
            if (!corner.IsNaN && !junction.headVectors[index].IsNaN && corner != junction.headVectors[index])
            {
                List<dAPE> points = new() {
                    junction.mAJg,
                    corner,
                    junction.headVectors[index]
                };
                ValueTypes.ValuePair<global::Geometry.Rect, List<cAJU>> arc = new()
                {
                    First = PAZt.lAZC(points)
                };
                arc.Second = cAJU.CreatePolygon(points);
                result.Add(arc);
                corner = junction.headVectors[index];
            }
            CARt.FARw lastSegment = junction.marginRows.Last();
            // End of the last margin row, found the same way as the corner: gAR4 when the slot has
            // no curve, otherwise the curve's end SAJr.
            dAPE end = lastSegment.tEVLAREL[index] == null ? lastSegment.gAR4[index] : lastSegment.tEVLAREL[index].SAJr;
            if (end != corner && !junction.headVectors[index].IsNaN)
            {
                List<dAPE> points = new() {
                    junction.mAJg,
                    corner,
                    end
                };
                ValueTypes.ValuePair<global::Geometry.Rect, List<cAJU>> arc = new()
                {
                    First = PAZt.lAZC(points)
                };
                arc.Second = cAJU.CreatePolygon(points);
                result.Add(arc);
            }
            foreach (CARt.FARw part in junction.marginRows)
            {
                // GARf returns the row's curves for this index and reports their bounds through
                // partBounds.
                List<cAJU> curves = part.GARf(out global::Geometry.Rect partBounds, index);
                ValueTypes.ValuePair<global::Geometry.Rect, List<cAJU>> piece = new()
                {
                    First = partBounds
                };
                piece.Second = curves;
                result.Add(piece);
            }
            // The next junction's corner is the start of this junction's first margin row.
            segment = junction.marginRows.First();
            corner = segment.tEVLAREL[index] == null ? segment.gAR4[index] : segment.tEVLAREL[index].mAJg;
        }
        return result;
    }

    /// <summary>
    /// True only when both sequences are non-empty and the junctions that own the first curve of
    /// each, at this index, both have UA0e set. The first row of each sequence must hold a curve in
    /// tEVLAREL at the index, because that curve is dereferenced without a check.
    /// </summary>
    internal static bool nMV4(
      IEnumerable<CARt.FARw> previous,
      IEnumerable<CARt.FARw> next,
      int index
    )
    {
        if (!next.Any())
        {
            return false;
        }
        if (!previous.Any())
        {
            return false;
        }
        nA0X.BA0W nextJunction = next.First().tEVLAREL[index].dAJ1;
        nA0X.BA0W previousJunction = previous.First().tEVLAREL[index].dAJ1;
        return nextJunction.UA0e && previousJunction.UA0e;
    }

    /// <summary>
    /// Sets the two flags that oMVz reads. Forward, isExcluded selects its corner-placement branch
    /// and isHandled its crossing-trim branch; the roles swap when oMVz reads the end junction.
    /// </summary>
    private static void QMV8(object junction, object neighbour)
    {
        // side of -1 marks the opposite orientation. The sign of the cross product of the two
        // directions gives the turn side, and the two flags always come out as opposites of each
        // other.
        bool facesEnd = ((nA0X.BA0W)neighbour).side != -1;
        // The junction direction runs from its start to the end of its StartClearance, and the
        // neighbour direction from the start of its EndClearance to the neighbour's end. With
        // facesEnd and turnsLeft both true, isHandled becomes true and isExcluded false.
        dAPE junctionDirection = ((nA0X.BA0W)junction).StartClearance.SAJr - ((iA8Z.nA8X)junction).mAJg;
        dAPE neighbourDirection = ((iA8Z.nA8X)neighbour).SAJr - ((nA0X.BA0W)neighbour).EndClearance.mAJg;
        bool turnsLeft = (junctionDirection ^ neighbourDirection) > 0;
        ((nA0X.BA0W)junction).isHandled = !facesEnd ^ turnsLeft;
        ((nA0X.BA0W)junction).isExcluded = facesEnd ^ turnsLeft;
    }

    /// <summary>
    /// Accepts a candidate point unless cAZP reports a hit for some obstacle, given the Manhattan
    /// distance from start to the point. An empty obstacle list accepts every point.
    /// </summary>
    private static bool dMVJ(dAPE start, dAPE point, List<dAPE> obstacles)
    {
        if (!obstacles.Any())
        {
            return true;
        }
        double distance = (start - point).ManhattanLength();
        foreach (dAPE obstacle in obstacles)
        {
            if (PAZt.cAZP(obstacle, point, distance))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Trims the rows after a join at point. Rows enumerated before splitSegment lose their curves
    /// and gAR4 point for this index, splitSegment itself is kept, and if splitSegment never
    /// appears every row is cleared. A NaN point leaves everything untouched.
    /// </summary>
    internal static void OMV2(
        IEnumerable<CARt.FARw> segments,
        int index,
        object splitSegment,
        dAPE point,
        object curve
    )
    {
        if (point.IsNaN)
        {
            return;
        }
        bool clearing = true;
        foreach (CARt.FARw segment in segments)
        {
            if (splitSegment == segment)
            {
                clearing = false;
            }
            if (!clearing)
            {
                continue;
            }
            segment.dAR5[index] = null;
            segment.tEVLAREL[index] = null;
            segment.gAR4[index] = global::Quaratia.Geometry.Vector2D.NaN;
        }
        // SplitAt splits the curve at the point. The piece keeps the junction reference of the
        // original curve.
        global::PathGeometry.PathSegment piece = ((global::PathGeometry.PathSegment)curve).SplitAt(point).Last();
        piece.dAJ1 = ((iA8Z.nA8X)curve).dAJ1;
        // When the cut lies on the dAR5 curve, the piece replaces it and the tEVLAREL slot is
        // emptied; otherwise the piece replaces tEVLAREL and dAR5 is left as it was.
        if (curve == ((CARt.FARw)splitSegment).dAR5[index])
        {
            ((CARt.FARw)splitSegment).dAR5[index] = piece;
            ((CARt.FARw)splitSegment).tEVLAREL[index] = null;
        }
        else
        {
            ((CARt.FARw)splitSegment).tEVLAREL[index] = piece;
        }
    }

    /// <summary>
    /// Counterpart of OMV2 for the rows before a join. Rows after splitSegment are cleared, none if
    /// splitSegment is absent, and the first piece from SplitAt is kept instead of the last.
    /// </summary>
    internal static void OMVp(
        IEnumerable<CARt.FARw> segments,
        int index,
        object splitSegment,
        dAPE point,
        object curve
    )
    {
        if (point.IsNaN)
        {
            return;
        }
        bool clearing = false;
        foreach (CARt.FARw segment in segments)
        {
            if (clearing)
            {
                segment.dAR5[index] = null;
                segment.tEVLAREL[index] = null;
                segment.gAR4[index] = global::Quaratia.Geometry.Vector2D.NaN;
            }
            if (splitSegment == segment)
            {
                clearing = true;
            }
        }
        global::PathGeometry.PathSegment piece = ((global::PathGeometry.PathSegment)curve).SplitAt(point).First();
        piece.dAJ1 = ((iA8Z.nA8X)curve).dAJ1;
        // Cutting dAR5 keeps tEVLAREL, while cutting tEVLAREL drops dAR5, which reverses the slot
        // handling in OMV2.
        if (curve == ((CARt.FARw)splitSegment).dAR5[index])
        {
            ((CARt.FARw)splitSegment).dAR5[index] = piece;
        }
        else
        {
            ((CARt.FARw)splitSegment).tEVLAREL[index] = piece;
            ((CARt.FARw)splitSegment).dAR5[index] = null;
        }
    }

    /// <summary>
    /// Resolves the join between the last row of previous and the first row of next at this index.
    /// Depending on the flags of the start junction (forward) or the end junction (backward), it
    /// places a corner point or trims both row lists at a crossing. Both boundary rows must hold a
    /// tEVLAREL curve, because their dAJ1 junctions are read unchecked.
    /// </summary>
    private static void oMVz(
        List<CARt.FARw> previous,
        List<CARt.FARw> next,
        int index,
        bool forward
    )
    {
        CARt.FARw lastPrevious = previous.Last();
        CARt.FARw firstNext = next.First();
        global::PathGeometry.PathSegment lastCurve = lastPrevious.tEVLAREL[index];
        global::PathGeometry.PathSegment firstCurve = firstNext.tEVLAREL[index];
        // A gAR4 point on either boundary row disables the crossing-trim branch below.
        bool hasFallback = !lastPrevious.gAR4[index].IsNaN || !firstNext.gAR4[index].IsNaN;
        nA0X.BA0W startJunction = lastCurve.dAJ1;
        nA0X.BA0W endJunction = firstCurve.dAJ1;
        dAPE origin;
        bool adjustCorner,
            adjustCrossing;
        // Forward reads isExcluded for the corner branch and isHandled for trimming; backward
        // reads them the other way round. When QMV8 set the flags, they are opposites, so only one
        // of the two branches runs.
        if (forward)
        {
            adjustCorner = startJunction.isExcluded;
            adjustCrossing = startJunction.isHandled;
            origin = startJunction.mAJg;
        }
        else
        {
            adjustCorner = endJunction.isHandled;
            adjustCrossing = endJunction.isExcluded;
            origin = endJunction.mAJg;
        }
        // The spacing of the first next row at this index scales the offsets, distance limits and
        // clamp below.
        double spacing = next.First().uAR8[index];
        if (adjustCorner)
        {
            // The far junction is replaced by the neighbour reached through lA84 (forward) or tA82
            // (backward) when it differs from that neighbour.
            if (forward)
            {
                if (startJunction.lA84() != endJunction)
                {
                    endJunction = startJunction.lA84() as nA0X.BA0W;
                }
            }
            else if (startJunction.tA82() != endJunction)
            {
                startJunction = endJunction.tA82() as nA0X.BA0W;
            }
            // Forward uses margin rows of both junctions, backward uses segmentRows: the last row
            // of the start junction and the first row of the end junction.
            CARt.FARw fromSegment = forward ? startJunction.marginRows.Last() : startJunction.segmentRows.Last();
            global::PathGeometry.PathSegment fromCurve = fromSegment.BAR6[index];
            CARt.FARw toSegment = forward ? endJunction.marginRows.First() : endJunction.segmentRows.First();
            global::PathGeometry.PathSegment toCurve = toSegment.BAR6[index];
            // Rows without a BAR6 curve fall back to the boundary curves themselves.
            fromCurve ??= lastCurve;
            toCurve ??= firstCurve;
            List<SegmentIntersection[]> crossings = fromCurve.Intersect(toCurve, false, true, false);
            // Null or empty intersection arrays are dropped before counting.
            List<SegmentIntersection[]> validCrossings = crossings.Where(x => x != null && x.Length > 0).ToList();
            SegmentIntersection[] crossing;
            int count = validCrossings.Count;
            // One crossing is used as it is. Two crossings are reduced by SegmentIntersection.SelectBest. Any other
            // count leaves no crossing, and the offset-edge fallback is used.
            if (count != 1)
            {
                if (count != 2)
                {
                    crossing = null;
                }
                else
                {
                    crossing = SegmentIntersection.SelectBest(validCrossings);
                }
            }
            else
            {
                crossing = validCrossings[0];
            }
            if (crossing != null)
            {
                if (forward)
                {
                    lastCurve.dAJ1.headVectors[index] = crossing[0].Point;
                }
                else
                {
                    lastCurve.dAJ1.tailVectors[index] = crossing[0].Point;
                }
            }
            else
            {
                // With no usable crossing, both clearance edges are offset by spacing on the side
                // chosen from the start junction's side and the direction. The first intersection
                // of the two offsets becomes the corner.
                bool clockwise = (startJunction.side == 1) ^ forward;
                XAJd fromEdge = forward ? startJunction.StartClearance : startJunction.EndClearance;
                global::PathGeometry.PathSegment fromOffset = fromEdge.Offset(spacing, clockwise);
                XAJd toEdge = forward ? endJunction.EndClearance : endJunction.StartClearance;
                global::PathGeometry.PathSegment toOffset = toEdge.Offset(spacing, clockwise);
                List<SegmentIntersection[]> offsetCrossings = fromOffset.Intersect(toOffset, false, true, false);
                dAPE corner = dAPE.NaN;
                if (offsetCrossings.Any())
                {
                    corner = offsetCrossings[0][0].Point;
                    if (!corner.IsNaN)
                    {
                        dAPE delta = corner - origin;
                        double length = delta.Length();
                        // The corner is pulled back to at most 16·spacing from origin. With
                        // spacing 0.5 and a corner 20 away, the ratio 8/20 = 0.4 moves it to 8
                        // units along the same direction. A corner at origin gives an infinite or
                        // NaN ratio, which fails the test, so the corner is kept.
                        double ratio = 16 * spacing / length;
                        if (ratio < 1)
                        {
                            corner = origin + delta * ratio;
                        }
                    }
                }
                if (!corner.IsNaN)
                {
                    if (forward)
                    {
                        startJunction.headVectors[index] = corner;
                    }
                    else
                    {
                        startJunction.tailVectors[index] = corner;
                    }
                }
                else if (forward)
                {
                    // With no corner at all, the start of the first next curve is used.
                    lastCurve.dAJ1.headVectors[index] = firstCurve.mAJg;
                }
                else
                {
                    lastCurve.dAJ1.tailVectors[index] = firstCurve.mAJg;
                }
            }
        }
        // Trimming branch: collects obstacle points that a cut must avoid, then looks for a
        // crossing between the two row lists.
        if (adjustCrossing && !hasFallback)
        {
            dAPE originalJunction = forward ? startJunction.mAJg : endJunction.mAJg;
            XAJd startEdge;
            XAJd endEdge;
            int nearStartIndex;
            if (forward)
            {
                startEdge = startJunction.StartClearance;
                endEdge = endJunction.EndClearance;
                nearStartIndex = 0;
            }
            else
            {
                startEdge = startJunction.EndClearance;
                endEdge = endJunction.StartClearance;
                nearStartIndex = 1;
            }
            List<dAPE> obstacles = new();
            // Junction endpoints count as obstacles when the distance2 value from IAeu is below
            // 4·spacing², the square of twice the spacing; with spacing 0.5 that limit is 1.
            double nearDistance2 = 4 * spacing * spacing;
            if (forward)
            {
                startJunction.IAeu(endJunction.mAJg, 1, 1, out double distance2, 1e-5, 0, 1);
                if (distance2 < nearDistance2)
                {
                    obstacles.Add(endJunction.mAJg);
                }
                endJunction.IAeu(startJunction.SAJr, 1, 1, out distance2, 1e-5, 0, 1);
                if (distance2 < nearDistance2)
                {
                    obstacles.Add(startJunction.SAJr);
                }
            }
            else
            {
                endJunction.IAeu(startJunction.mAJg, 1, 1, out double distance2, 1e-5, 0, 1);
                if (distance2 < nearDistance2)
                {
                    obstacles.Add(startJunction.mAJg);
                }
                startJunction.IAeu(endJunction.SAJr, 1, 1, out distance2, 1e-5, 0, 1);
                if (distance2 < nearDistance2)
                {
                    obstacles.Add(endJunction.SAJr);
                }
            }
            List<SegmentIntersection[]> junctionCrossings = startJunction.qAeJ(endJunction, false);
            dAPE startDirection = startEdge.SAJr - startEdge.mAJg;
            dAPE endDirection = endEdge.SAJr - endEdge.mAJg;
            double dot = startDirection * endDirection;
            double cos2 = dot * dot / (startDirection.LengthSquared() * endDirection.LengthSquared());
            // The limit for junction crossings is spacing² / (2 − 2|cos θ|) for the angle θ
            // between the edges. Perpendicular edges give spacing²/2 and edges 60° apart give
            // spacing². Parallel edges divide a nonzero spacing² by zero, giving infinity, so
            // every crossing counts.
            double distanceThreshold2 = spacing * spacing / (2 - 2 * Math.Sqrt(cos2));
            // nearStartIndex selects which entry of each crossing pair is measured: 0 forward and
            // 1 backward.
            obstacles.AddRange(junctionCrossings.Select(element => element[nearStartIndex].Point).Where(element => (element - originalJunction).LengthSquared() < distanceThreshold2));
            // Rows that already meet end to start need no trimming.
            if (next.First().tEVLAREL[index].mAJg != previous.Last().tEVLAREL[index].SAJr)
            {
                CARt.FARw nextMatch = null;
                CARt.FARw previousMatch = null;
                bool found = false;
                SegmentIntersection[] match = null;
                // Searches next rows in order against previous rows from the last one backwards,
                // taking the first SelectBest crossing that dMVJ accepts.
                foreach (CARt.FARw nextSegment in next)
                {
                    for (int previousIndex = previous.Count - 1; previousIndex >= 0; previousIndex--)
                    {
                        List<SegmentIntersection[]> segmentCrossings = previous[previousIndex].SAR7(nextSegment, index);
                        if (segmentCrossings.Any())
                        {
                            match = SegmentIntersection.SelectBest(segmentCrossings);
                            if (dMVJ(originalJunction, match[0].Point, obstacles))
                            {
                                nextMatch = nextSegment;
                                previousMatch = previous[previousIndex];
                                found = true;
                                break;
                            }
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
                // previous is trimmed by OMVp at match[0] and next by OMV2 at match[1], each on
                // its own segment of the crossing.
                if (found)
                {
                    OMVp(
                        previous,
                        index,
                        previousMatch,
                        match[0].Point,
                        match[0].Segment
                    );
                    OMV2(
                        next,
                        index,
                        nextMatch,
                        match[1].Point,
                        match[1].Segment
                    );
                    return;
                }
                // Forward fallback when no crossing is accepted: next and previous are trimmed
                // separately against the margin rows between the two junctions, then the corner is
                // stored in the start junction's headVectors.
                if (forward)
                {
                    dAPE newCorner = firstCurve.mAJg;
                    // Chain of margin rows from startJunction up to, but excluding, endJunction,
                    // built via lA84. The walk needs lA84 to reach endJunction.
                    List<CARt.FARw> chain = startJunction.marginRows.ToList();
                    nA0X.BA0W current = (nA0X.BA0W)startJunction.lA84();
                    for (; current != endJunction; current = current.lA84() as nA0X.BA0W)
                    {
                        chain.AddRange(current.marginRows.ToList());
                    }
                    global::PathGeometry.PathSegment cutCurve = null;
                    dAPE cutPoint = dAPE.NaN;
                    // Next rows are scanned from the last one back, checking the dAR5 curve before
                    // tEVLAREL; the first hit stops the scan.
                    for (int nextIndex = next.Count - 1; nextIndex >= 0; nextIndex--)
                    {
                        CARt.FARw displaced = next[nextIndex];
                        if (displaced.tEVLAREL[index] != null)
                        {
                            if (displaced.dAR5[index] != null)
                            {
                                IEnumerable<List<SegmentIntersection[]>> tailCandidates = chain.Select(element => element.tEVLAREL[index] == null ? null : displaced.dAR5[index].Intersect(element.tEVLAREL[index], false, true, false));
                                List<List<SegmentIntersection[]>> tailHits = tailCandidates.Where(element => element != null && element.Count != 0).ToList();
                                if (tailHits.Any())
                                {
                                    double furthest = tailHits.Max(element => ((global::PathGeometry.PathSegment)element[0][0].Segment).hFNI(element[0][0].Point));
                                    // The largest hFNI value among the hits is raised by 1e-2 and
                                    // capped at 1 before hFNj turns it into a cut point; for
                                    // example 0.995 becomes 1.
                                    furthest = Math.Min(1, furthest + 1e-2);
                                    cutCurve = displaced.dAR5[index];
                                    cutPoint = cutCurve.hFNj(furthest);
                                    nextMatch = displaced;
                                    break;
                                }
                            }
                            IEnumerable<List<SegmentIntersection[]>> headCandidates = chain.Select(element => element.tEVLAREL[index] == null ? null : displaced.tEVLAREL[index].Intersect(element.tEVLAREL[index], false, true, false));
                            List<List<SegmentIntersection[]>> headHits = headCandidates.Where(element => element != null && element.Count != 0).ToList();
                            if (headHits.Any())
                            {
                                double furthest = headHits.Max(element => ((global::PathGeometry.PathSegment)element[0][0].Segment).hFNI(element[0][0].Point));
                                furthest = Math.Min(1, furthest + 1e-2);
                                cutCurve = displaced.tEVLAREL[index];
                                cutPoint = cutCurve.hFNj(furthest);
                                nextMatch = displaced;
                                break;
                            }
                        }
                    }
                    if (cutCurve != null && dMVJ(originalJunction, cutPoint, obstacles))
                    {
                        // An accepted cut also becomes the new corner; otherwise the start of the
                        // first next curve stays as the corner.
                        OMV2(next, index, nextMatch, cutPoint, cutCurve);
                        newCorner = cutPoint;
                    }
                    // Reverse chain from endJunction back towards startJunction via tA82,
                    // excluding startJunction.
                    chain = endJunction.marginRows.ToList();
                    current = (nA0X.BA0W)endJunction.tA82();
                    for (; current != startJunction; current = current.tA82() as nA0X.BA0W)
                    {
                        chain.AddRange(current.marginRows.ToList());
                    }
                    cutCurve = null;
                    cutPoint = dAPE.NaN;
                    // Previous rows are scanned in order, tEVLAREL before dAR5, using the smallest
                    // hFNI value minus 1e-2, floored at 0.
                    foreach (CARt.FARw displacedPrevious in previous)
                    {
                        if (displacedPrevious.tEVLAREL[index] != null)
                        {
                            IEnumerable<List<SegmentIntersection[]>> headCandidates = chain.Select(element => element.tEVLAREL[index] == null ? null : displacedPrevious.tEVLAREL[index].Intersect(element.tEVLAREL[index], false, true, false));
                            List<List<SegmentIntersection[]>> headHits = headCandidates.Where(element => element != null && element.Count != 0).ToList();
                            if (headHits.Any())
                            {
                                double nearest = headHits.Min(element => ((global::PathGeometry.PathSegment)element[0][0].Segment).hFNI(element[0][0].Point));
                                nearest = Math.Max(0, nearest - 1e-2);
                                cutCurve = displacedPrevious.tEVLAREL[index];
                                cutPoint = cutCurve.hFNj(nearest);
                                previousMatch = displacedPrevious;
                                break;
                            }
                            if (displacedPrevious.dAR5[index] != null)
                            {
                                IEnumerable<List<SegmentIntersection[]>> tailCandidates = chain.Select(element => element.tEVLAREL[index] == null ? null : displacedPrevious.dAR5[index].Intersect(element.tEVLAREL[index], false, true, false));
                                List<List<SegmentIntersection[]>> tailHits = tailCandidates.Where(element => element != null && element.Count != 0).ToList();
                                if (tailHits.Any())
                                {
                                    double nearest = tailHits.Min(element => ((global::PathGeometry.PathSegment)element[0][0].Segment).hFNI(element[0][0].Point));
                                    nearest = Math.Max(0, nearest - 1e-2);
                                    cutCurve = displacedPrevious.tEVLAREL[index];
                                    cutPoint = cutCurve.hFNj(nearest);
                                    previousMatch = displacedPrevious;
                                    break;
                                }
                            }
                        }
                    }
                    if (cutCurve != null && dMVJ(originalJunction, cutPoint, obstacles))
                    {
                        OMVp(previous, index, previousMatch, cutPoint, cutCurve);
                    }
                    startJunction.headVectors[index] = newCorner;
                    return;
                }
                // Backward with no crossing: the first next curve's start becomes the start
                // junction's tail vector.
                startJunction.tailVectors[index] = firstCurve.mAJg;
            }
        }
    }
}
