using System;
using System.Collections.Generic;
using System.Linq;
using cAJU = global::PathGeometry.PathSegment;
using dAPE = global::Quaratia.Geometry.Vector2D;
using pA5n = global::Geometry.Rect;
using PathDataType = Quaratia.Platform.Drawing.PathDataType;

namespace CARt
{
    /// <summary>
    /// One segment of a curve (jA6x) with, for each margin index, its offset curve (tEVLAREL), the
    /// join line that bridges to the next offset (dAR5), the raw offset before trimming (BAR6), the
    /// point that stands in when there is no offset (gAR4) and the offset distance (uAR8). Build C
    /// holds the same class as Txq7.OffsetSegment.
    /// </summary>
    public class FARw
    {
        internal FARw(cAJU reference, int numberOfMargins)
        {
            HARz = numberOfMargins;
            jA6x = reference;
            BAR6 = new cAJU[numberOfMargins];
            tEVLAREL = new cAJU[numberOfMargins];
            dAR5 = new cAJU[numberOfMargins];
            gAR4 = new dAPE[numberOfMargins];
            for (int i = 0; i < numberOfMargins; i++)
            {
                // NaN marks a point as not set; FillMissingPoints fills these for segments that
                // lose their offset.
                gAR4[i] = dAPE.NaN;
            }
            uAR8 = new double[numberOfMargins];
        }

        internal FARw(cAJU reference, int numberOfMargins, dAPE nullLocation) : this(reference, numberOfMargins)
        {
            NullLocation = nullLocation;
        }

        private static FARw[] ReverseSegments(FARw[] source)
        {
            int count = source.Length;
            FARw[] result = new FARw[count];
            // All segments share one margin count, so it is read from the first one. This requires
            // at least one segment.
            int pointCount = source[0].HARz;
            for (int i = 0; i < count; i++)
            {
                FARw original = source[count - i - 1];
                result[i] = original.CloneReversed();
                for (int j = 0; j < pointCount; j++)
                {
                    if (original.dAR5[j] != null)
                    {
                        // A join belongs to the end of its segment. After reversal it has to go on
                        // the segment that now comes before, skipping back over segments with no
                        // offset at this index.
                        int target = i - 1;
                        while (result[target].tEVLAREL[j] == null)
                        {
                            target--;
                        }
                        result[target].dAR5[j] = (cAJU)original.dAR5[j].SFNb();
                        result[target].dAR5[j].dAJ1 = original.dAR5[j].dAJ1;
                    }
                }
            }
            return result;
        }

        private FARw CloneReversed()
        {
            FARw copy = new FARw((cAJU)jA6x.SFNb(), tEVLAREL.Length);
            copy.jA6x.dAJ1 = jA6x.dAJ1;
            copy.IsReversed = !IsReversed;
            for (int i = 0; i < HARz; i++)
            {
                if (tEVLAREL[i] == null)
                {
                    copy.gAR4[i] = gAR4[i];
                }
                else
                {
                    copy.tEVLAREL[i] = (cAJU)tEVLAREL[i].SFNb();
                    copy.BAR6[i] = (cAJU)BAR6[i].SFNb();
                    copy.tEVLAREL[i].dAJ1 = tEVLAREL[i].dAJ1;
                }
                copy.uAR8[i] = uAR8[i];
            }
            return copy;
        }

        private static bool IsValidIntersection(PathGeometry.Intersections.SegmentIntersection[] pair)
        {
            bool firstAhead = pair[0].Parameter >= 0.0;
            bool secondAhead = pair[1].Parameter >= -0.1;
            bool firstBeyond = pair[0].Parameter > 1.0;
            bool secondBeyond = pair[1].Parameter > 1.0;
            // A hit is accepted when the first parameter lies in [0, 1] and the second in [-0.1,
            // 1]; the extra 0.1 lets the next offset start slightly before its own start. It is
            // also accepted when the first lies past its end while the second does not.
            if (firstAhead && !firstBeyond && secondAhead && !secondBeyond)
            {
                return true;
            }
            return firstBeyond && !secondBeyond;
        }

        private static bool Intersects(IEnumerable<cAJU> segments01, List<cAJU> segments02)
        {
            foreach (cAJU first in segments01)
            {
                foreach (cAJU second in segments02)
                {
                    // Two lines that are the same edge walked in opposite directions are skipped,
                    // because neighbouring outlines share their connecting edges.
                    if (first.OFcH() != PathDataType.Line || second.OFcH() != PathDataType.Line || first.mAJg != second.SAJr || second.mAJg != first.SAJr)
                    {
                        List<PathGeometry.Intersections.SegmentIntersection[]> intersections = first.Intersect(second, false, false, false);
                        // For linked pieces, hits where their ends meet are dropped before
                        // deciding.
                        if (first.UA86(second))
                        {
                            fAkD.HAk7.SA7s(intersections, 0.01);
                        }
                        if (intersections.Any())
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a closed region from the segment, the offset or its stand-in point, the join,
        /// and two edges linking their ends. The region's bounds are returned as enclosedArea, and
        /// the edges as a list.
        /// </summary>
        internal List<cAJU> GARf(out pA5n enclosedArea, int index)
        {
            List<pA5n> shapes = new List<pA5n>();
            shapes.Add(jA6x.IFNm());
            pA5n offsetShape;
            if (tEVLAREL[index] != null)
            {
                offsetShape = tEVLAREL[index].IFNm();
            }
            else
            {
                offsetShape = new pA5n(gAR4[index], 0.0, 0.0);
            }
            shapes.Add(offsetShape);
            if (dAR5[index] != null)
            {
                shapes.Add(dAR5[index].IFNm());
            }
            enclosedArea = eAZd.PAZt.BAZD(shapes, true);
            List<cAJU> outline = new List<cAJU>();
            outline.Add(jA6x);
            if (tEVLAREL[index] != null)
            {
                outline.Add((cAJU)tEVLAREL[index].SFNb());
            }
            hAJm.XAJd startEdge;
            hAJm.XAJd endEdge;
            // With no offset, the region is a triangle from the segment ends to the stand-in point.
            if (tEVLAREL[index] == null)
            {
                startEdge = new hAJm.XAJd(jA6x.SAJr, gAR4[index]);
                endEdge = new hAJm.XAJd(gAR4[index], jA6x.mAJg);
            }
            else
            {
                startEdge = new hAJm.XAJd(tEVLAREL[index].mAJg, jA6x.mAJg);
                if (dAR5[index] != null)
                {
                    endEdge = new hAJm.XAJd(jA6x.SAJr, dAR5[index].SAJr);
                    outline.Add(dAR5[index].SFNb() as hAJm.XAJd);
                }
                else
                {
                    endEdge = new hAJm.XAJd(jA6x.SAJr, tEVLAREL[index].SAJr);
                }
            }
            outline.Add(startEdge);
            outline.Add(endEdge);
            return outline;
        }

        private static void OffsetGroup(nA0X.BA0W group, double[] distances, bool reversed)
        {
            for (int i = 0; i < distances.Length; i++)
            {
                eAR0(group, distances[i], i, reversed);
            }
            group.marginRows = ReverseSegments(group.segmentRows);
        }

        /// <summary>
        /// Offsets every curve to one side by each of the distances.
        /// </summary>
        internal static void hARn(nA0X.BA0W[] groups, double[] distances, bool reversed)
        {
            for (int i = 0; i < groups.Length; i++)
            {
                OffsetGroup(groups[i], distances, reversed);
            }
            FillReversedPoints(groups);
        }

        /// <summary>
        /// Offsets the segments of group by distance at margin index, on the side reversed picks,
        /// and trims or joins neighbouring offsets where they meet.
        /// </summary>
        internal static void eAR0(nA0X.BA0W group, double distance, int index, bool reversed)
        {
            // Gap tolerance for ConnectTo, one tenth of the offset distance. For example, a
            // distance of 5 lets a gap of up to 0.5 be closed by a straight extension instead of a
            // separate join.
            double side = distance / 10.0;
            foreach (FARw segment in group.segmentRows)
            {
                segment.BAR6[index] = segment.jA6x.Offset(distance, !reversed);
                segment.uAR8[index] = distance;
                segment.IsReversed = reversed;
            }
            FARw last = null;
            FARw current = null;
            dAPE lastEnd = dAPE.NaN;
            int firstIndex = 0;
            int count = group.segmentRows.Length;
            // Walk backwards so that current and firstIndex end at the lowest-index segment with a
            // raw offset, while lastEnd is set only once, from the highest-index one.
            for (int i = count - 1; i >= 0; i--)
            {
                FARw segment = group.segmentRows[i];
                if (segment.BAR6[index] != null)
                {
                    if (lastEnd.IsNaN)
                    {
                        last = segment;
                        lastEnd = segment.BAR6[index].SAJr;
                    }
                    current = segment;
                    firstIndex = i;
                }
            }
            if (current == null)
            {
                return;
            }
            dAPE previousPoint = current.BAR6[index].mAJg;
            for (int i = firstIndex; i < count - 1; i++)
            {
                FARw next = group.segmentRows[i + 1];
                if (next.BAR6[index] == null || current == next)
                {
                    continue;
                }
                cAJU nextOffset = next.BAR6[index];
                List<PathGeometry.Intersections.SegmentIntersection[]> intersections = current.BAR6[index].Intersect(nextOffset, true, true, false);
                PathGeometry.Intersections.SegmentIntersection[] intersection = null;
                bool valid = false;
                if (intersections.Count == 1)
                {
                    intersection = intersections.First();
                    valid = IsValidIntersection(intersection);
                }
                else if (intersections.Count == 2)
                {
                    double firstDistance = (intersections.First()[0].Point - next.jA6x.mAJg).LengthSquared();
                    double lastDistance = (intersections.Last()[0].Point - next.jA6x.mAJg).LengthSquared();
                    intersection = (firstDistance < lastDistance) ? intersections.First() : intersections.Last();
                    valid = IsValidIntersection(intersection);
                }
                if (intersection != null && valid)
                {
                    // Each accepted corner ends this offset where the next one begins, and
                    // previousPoint carries that start forward into the next segment.
                    current.ExtendTo(index, intersection[0].Point, ref previousPoint);
                }
                else
                {
                    current.ConnectTo(index, nextOffset, side, ref previousPoint);
                }
                current = next;
            }
            // The highest-index offset keeps its own raw end, since there is no later neighbour to
            // trim against.
            last.ExtendTo(index, lastEnd, ref previousPoint);
            foreach (FARw segment in group.segmentRows.Where(x => x.tEVLAREL[index] != null))
            {
                segment.tEVLAREL[index].dAJ1 = group;
                segment.tEVLAREL[index].XAJy = true;
            }
        }

        private static void FillReversedPoints(nA0X.BA0W[] groups)
        {
            List<FARw> reversedPath = new List<FARw>();
            for (int i = groups.Length - 1; i >= 0; i--)
            {
                reversedPath.AddRange(groups[i].marginRows);
            }
            for (int j = 0; j < reversedPath[0].HARz; j++)
            {
                FillMissingPoints(reversedPath, j, groups[0].mAJg);
            }
        }

        private static void FillAllPoints(nA0X.BA0W[] groups)
        {
            FillReversedPoints(groups);
            List<FARw> path = groups.SelectMany(x => x.segmentRows).ToList();
            for (int i = 0; i < path[0].HARz; i++)
            {
                FillMissingPoints(path, i, groups[0].mAJg);
            }
        }

        /// <summary>
        /// A segment without an offset takes the end of the nearest earlier segment that has one,
        /// or that segment's join end. Leading segments wrap to the last end found, or to starting
        /// when no segment has an offset.
        /// </summary>
        private static void FillMissingPoints(List<FARw> sweptPath, int index, dAPE starting)
        {
            dAPE lastPoint = dAPE.NaN;
            foreach (FARw segment in sweptPath)
            {
                if (segment.tEVLAREL[index] != null)
                {
                    lastPoint = segment.dAR5[index] != null ? segment.dAR5[index].SAJr : segment.tEVLAREL[index].SAJr;
                }
                else if (!lastPoint.IsNaN)
                {
                    segment.gAR4[index] = lastPoint;
                }
            }
            if (lastPoint.IsNaN)
            {
                lastPoint = starting;
            }
            foreach (FARw segment in sweptPath)
            {
                if (segment.tEVLAREL[index] != null)
                {
                    break;
                }
                segment.gAR4[index] = lastPoint;
            }
        }

        /// <summary>
        /// Offsets every curve to both sides by half of each distance, so the two outlines together
        /// span the full width.
        /// </summary>
        internal static void BARS(nA0X.BA0W[] groups, double[] distances, bool reversed)
        {
            for (int g = 0; g < groups.Length; g++)
            {
                nA0X.BA0W group = groups[g];
                if (group.UA0e)
                {
                    OffsetGroup(group, distances.Select(x => x / 2.0).ToArray(), reversed);
                    for (int i = 0; i < distances.Length; i++)
                    {
                        RemoveLoops(group, i);
                        foreach (FARw segment in group.segmentRows)
                        {
                            segment.tEVLAREL[i] = null;
                            segment.dAR5[i] = null;
                        }
                        // marginRows already holds the reversed first side from OffsetGroup, so
                        // segmentRows can be cleared and refilled with the opposite side.
                        eAR0(group, distances[i] / 2.0, i, !reversed);
                    }
                }
                else
                {
                    // A group without segments is stood in for by a straight line between its
                    // ends. The backward side gets its own copy so the two sides never share an
                    // object.
                    hAJm.XAJd line = new hAJm.XAJd(group.mAJg, group.SAJr);
                    line.dAJ1 = group;
                    cAJU copy = (cAJU)line.SFNb();
                    copy.dAJ1 = group;
                    FARw forward = new FARw(line, distances.Length);
                    for (int i = 0; i < distances.Length; i++)
                    {
                        forward.tEVLAREL[i] = line;
                    }
                    group.segmentRows = new FARw[] { forward };
                    FARw backward = new FARw(line, distances.Length);
                    for (int i = 0; i < distances.Length; i++)
                    {
                        backward.tEVLAREL[i] = copy;
                    }
                    group.marginRows = new FARw[] { backward };
                }
            }
            FillAllPoints(groups);
        }

        private static void RemoveLoops(nA0X.BA0W group, int index)
        {
            LinkSegments(group.segmentRows, index);
            if (group.vAJI)
            {
                return;
            }
            if (group.xAeZ().Count == 1)
            {
                return;
            }
            // Outlines are taken before any cut, so later overlap tests see the uncut geometry.
            List<cAJU>[] outlines = group.segmentRows.Select(x => x.GARf(out _, index)).ToArray();
            List<cAJU> segments = new List<cAJU>(2 * group.segmentRows.Length);
            // Ids follow path order, offset before join, so consecutive pieces differ by exactly
            // 1.
            int id = 0;
            foreach (FARw segment in group.segmentRows)
            {
                cAJU part = segment.tEVLAREL[index];
                if (part != null)
                {
                    part.YAJV = id;
                    segments.Add(part);
                    id++;
                }
                part = segment.dAR5[index];
                if (part != null)
                {
                    part.YAJV = id;
                    segments.Add(part);
                    id++;
                }
            }
            List<ValueTypes.ValuePair<int, int>> crossings = UMq8.Polygon<cAJU>.FindCandidatePairs(segments.ToArray());

            PathGeometry.Intersections.SegmentIntersection[] Crossing(cAJU segment1, cAJU segment2)
            {
                if (segment1 == null || segment2 == null)
                {
                    return null;
                }
                // Consecutive non-arc pieces meet only at their shared end point, so their contact
                // is not a crossing. Arcs may truly recross a neighbour, so they are still tested.
                if (segment1.OFcH() != PathDataType.TrueArc && segment2.YAJV == segment1.YAJV + 1)
                {
                    return null;
                }
                // Only pairs reported by the sweep are tested exactly, and only a single hit
                // counts.
                if (!crossings.Any(pair => pair.First == segment2.YAJV && pair.Second == segment1.YAJV))
                {
                    return null;
                }
                List<PathGeometry.Intersections.SegmentIntersection[]> found = segment1.Intersect(segment2, false, false, false);
                return (found.Count == 1) ? found.First() : null;
            }

            FARw[] all = group.segmentRows;
            for (int last = all.Length - 1; last >= 0; last--)
            {
                for (int first = 0; first < last; first++)
                {
                    bool cut = false;
                    dAPE cutPoint = dAPE.NaN;
                    PathGeometry.Intersections.SegmentIntersection[] crossing = Crossing(all[last].tEVLAREL[index], all[first].tEVLAREL[index]);
                    if (crossing != null)
                    {
                        cut = OutlinesOverlap(outlines, first, last);
                        if (cut)
                        {
                            cutPoint = crossing[0].Point;
                            all[last].dAR5[index] = null;
                            all[last].tEVLAREL[index] = ((cAJU)crossing[0].Segment).SplitAt(crossing[0].Point).First();
                            all[first].tEVLAREL[index] = ((cAJU)crossing[1].Segment).SplitAt(crossing[1].Point).Last();
                        }
                    }
                    crossing = Crossing(all[last].tEVLAREL[index], all[first].dAR5[index]);
                    if (crossing != null)
                    {
                        cut = OutlinesOverlap(outlines, last, first);
                        if (cut)
                        {
                            cutPoint = crossing[0].Point;
                            all[last].dAR5[index] = null;
                            all[last].tEVLAREL[index] = ((cAJU)crossing[0].Segment).SplitAt(crossing[0].Point).First();
                            all[first].tEVLAREL[index] = ((cAJU)crossing[1].Segment).SplitAt(crossing[1].Point).Last();
                            all[first].dAR5[index] = null;
                        }
                    }
                    crossing = Crossing(all[last].dAR5[index], all[first].tEVLAREL[index]);
                    if (crossing != null)
                    {
                        cut = OutlinesOverlap(outlines, last, first);
                        if (cut)
                        {
                            cutPoint = crossing[0].Point;
                            all[last].dAR5[index] = ((cAJU)crossing[0].Segment).SplitAt(crossing[0].Point).First();
                            all[first].tEVLAREL[index] = ((cAJU)crossing[1].Segment).SplitAt(crossing[1].Point).Last();
                        }
                    }
                    crossing = Crossing(all[last].dAR5[index], all[first].dAR5[index]);
                    if (crossing != null)
                    {
                        cut = OutlinesOverlap(outlines, last, first);
                        if (cut)
                        {
                            cutPoint = crossing[0].Point;
                            all[last].dAR5[index] = ((cAJU)crossing[0].Segment).SplitAt(crossing[0].Point).First();
                            all[first].tEVLAREL[index] = ((cAJU)crossing[1].Segment).SplitAt(crossing[1].Point).Last();
                            all[first].dAR5[index] = null;
                        }
                    }
                    // Every segment strictly between the two cut pieces lies inside the removed
                    // loop. It is collapsed onto the cut point so that later filling and outlines
                    // still see a position.
                    for (int k = last - 1; k > first && cut; k--)
                    {
                        all[k].dAR5[index] = null;
                        all[k].tEVLAREL[index] = null;
                        all[k].gAR4[index] = cutPoint;
                    }
                }
            }
        }

        private static bool OutlinesOverlap(List<cAJU>[] outlines, int from, int to)
        {
            bool overlap = true;
            // When from is greater than to, this loop never runs and the result is true.
            for (int i = from; i <= to; i++)
            {
                overlap = false;
                for (int j = i + 1; j <= to; j++)
                {
                    if (Intersects(outlines[i], outlines[j]))
                    {
                        overlap = true;
                        break;
                    }
                }
                if (overlap)
                {
                    break;
                }
            }
            return overlap;
        }

        private static void LinkSegments(FARw[] segments, int index)
        {
            iA8Z.nA8X previous = null;
            // Links offsets and joins into one chain in the same backward order used by eAR0,
            // skipping segments with no offset.
            for (int i = segments.Length - 1; i >= 0; i--)
            {
                FARw segment = segments[i];
                if (segment.tEVLAREL[index] == null)
                {
                    continue;
                }
                if (previous != null)
                {
                    previous.Link(segment.tEVLAREL[index]);
                }
                previous = segment.tEVLAREL[index];
                if (segment.dAR5[index] != null)
                {
                    previous.Link(segment.dAR5[index]);
                    previous = segment.dAR5[index];
                }
            }
        }

        private void ConnectTo(int r, cAJU nextSegment, double side, ref dAPE prevPoint)
        {
            if (BAR6[r].OFcH() == PathDataType.Line)
            {
                // If the next offset starts within side of this raw end, the line is simply
                // stretched to it. Otherwise the raw end is kept and a join line bridges the gap.
                if (eAZd.PAZt.cAZP(nextSegment.mAJg, BAR6[r].SAJr, side))
                {
                    tEVLAREL[r] = new hAJm.XAJd(prevPoint, nextSegment.mAJg);
                }
                else
                {
                    tEVLAREL[r] = new hAJm.XAJd(prevPoint, BAR6[r].SAJr);
                    dAR5[r] = new hAJm.XAJd(BAR6[r].SAJr, nextSegment.mAJg);
                }
                prevPoint = nextSegment.mAJg;
                return;
            }
            if (BAR6[r].OFcH() == PathDataType.TrueArc)
            {
                oAJZ.dAJX arc = (oAJZ.dAJX)BAR6[r];
                double startParam = arc.GetDistance(prevPoint);
                // The direction is kept when the new end lies further along the arc than the
                // start, and flipped otherwise, so the arc still runs from prevPoint to the end.
                bool direction = (arc.GetDistance(BAR6[r].SAJr) > startParam) ? arc.fA2c : !arc.fA2c;
                tEVLAREL[r] = new oAJZ.dAJX(prevPoint, BAR6[r].SAJr, arc.XA2x, arc.xA2r, direction);
                // Arcs always get a join line, since an arc cannot be stretched to a point off its
                // circle.
                dAR5[r] = new hAJm.XAJd(BAR6[r].SAJr, nextSegment.mAJg);
                prevPoint = nextSegment.mAJg;
            }
        }

        private void ExtendTo(int r, dAPE nextSegmentStart, ref dAPE prevPoint)
        {
            if (BAR6[r].OFcH() == PathDataType.Line)
            {
                tEVLAREL[r] = new hAJm.XAJd(prevPoint, nextSegmentStart);
                prevPoint = nextSegmentStart;
                return;
            }
            if (BAR6[r].OFcH() == PathDataType.TrueArc)
            {
                oAJZ.dAJX arc = (oAJZ.dAJX)BAR6[r];
                double startParam = arc.GetDistance(prevPoint);
                bool direction = (arc.GetDistance(nextSegmentStart) > startParam) ? arc.fA2c : !arc.fA2c;
                tEVLAREL[r] = new oAJZ.dAJX(prevPoint, nextSegmentStart, arc.XA2x, arc.xA2r, direction);
                prevPoint = nextSegmentStart;
            }
        }

        /// <summary>
        /// Where this segment's offset or join at index crosses the other's. Checks go in a fixed
        /// order: the other join, then the other offset, then this join against the other join or
        /// offset. The first non-empty list wins.
        /// </summary>
        internal List<PathGeometry.Intersections.SegmentIntersection[]> SAR7(FARw other, int index)
        {
            if (tEVLAREL[index] == null || other.tEVLAREL[index] == null)
            {
                return new List<PathGeometry.Intersections.SegmentIntersection[]>();
            }
            List<PathGeometry.Intersections.SegmentIntersection[]> intersections;
            if (other.dAR5[index] != null)
            {
                intersections = tEVLAREL[index].Intersect(other.dAR5[index], false, false, false);
                if (intersections.Any())
                {
                    return intersections;
                }
            }
            intersections = tEVLAREL[index].Intersect(other.tEVLAREL[index], false, false, false);
            if (intersections.Any())
            {
                return intersections;
            }
            if (dAR5[index] == null)
            {
                return new List<PathGeometry.Intersections.SegmentIntersection[]>();
            }
            if (other.dAR5[index] != null)
            {
                intersections = dAR5[index].Intersect(other.dAR5[index], false, false, false);
            }
            if (intersections.Any())
            {
                return intersections;
            }
            return dAR5[index].Intersect(other.tEVLAREL[index], false, false, false);
        }

        internal readonly cAJU[] BAR6;

        internal cAJU[] tEVLAREL;

        internal cAJU[] dAR5;

        internal dAPE[] gAR4;

        internal readonly double[] uAR8;

        internal bool IsReversed;

        internal int gAR2;

        internal dAPE NullLocation;

        internal readonly int HARz;

        internal cAJU jA6x;
    }
}
