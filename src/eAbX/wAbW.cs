/*
 * Places arrow-style shapes at both ends of a connector path held as segment lists, and shortens
 * the path so its lines stop where the shapes need them to. rAbZ handles the start end on NAbl
 * first and then the end on IAba, adding each generated shape list to CAiu. NAbl and IAba may be
 * the same list object, so each trim reassigns both fields when they are shared; the end pass then
 * sees the path as already trimmed at the start. PositionFromStart and PositionFromEnd turn a
 * distance along the path into a segment index and a position on that segment, giving NaN when the
 * path is too short.
 */
using System.Collections.Generic;
using System.Linq;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using cAJU = global::PathGeometry.PathSegment;
using Utilities.Numerics;
using dAPE = global::Quaratia.Geometry.Vector2D;
using Quaratia.Platform;

namespace eAbX
{
    //Handles the geometry of a connector
    public class wAbW : HAiF.DAiL
    {
        /// <summary>
        /// Segments measured from the path start; may reference the same list as IAba.
        /// </summary>
        internal List<CAed.aAet> NAbl;

        /// <summary>
        /// Segments measured from the path end; may reference the same list as NAbl.
        /// </summary>
        internal List<CAed.aAet> IAba;

        /// <summary>
        /// Start end first, then end end; each pass adds the head shape, an optional hollow-circle
        /// copy of the path, and an optional secondary mark, then trims the path.
        /// </summary>
        internal void rAbZ()
        {
            List<CAed.aAet> startLines = null;
            // Nothing is drawn at the start when its style is None or there are no segments.
            if (rAiS.Start != ArrowStyle.None && Enumerable.Any(NAbl))
            {
                CAed.aAet firstLine = Enumerable.First(NAbl);
                // Defaults are the tangent and point at the very start of the first segment; they
                // are kept when the head length is about zero.
                dAPE startTangent = firstLine.iFNH(0d);
                dAPE startPoint = firstLine.mAJg;
                double startHeadLength = HAiF.DAiL.vAib(rAiS.Start, RAiZ);
                if (startHeadLength > 0.0001)
                {
                    // The head point moves inward by its length; for segments of length 10 and 20
                    // and a head of 15, it lands at distance 5 into segment index 1.
                    double headPosition = PositionFromStart(startHeadLength, out int headIndex);
                    if (NumericExtensions.IsNaN(headPosition))
                    {
                        // The head is longer than the path, so the point is set to dAPE.NaN and
                        // the YA5F check below then skips drawing this end.
                        startPoint = dAPE.NaN;
                    }
                    else
                    {
                        startPoint = NAbl[headIndex].hFNj(headPosition);
                        startTangent = NAbl[headIndex].iFNH(headPosition);
                    }
                }
                // The HasNaN check below skips this end when either the point or the normalized
                // direction is undefined.
                startTangent = startTangent / startTangent.Length();

                if (!startPoint.HasNaN && !startTangent.HasNaN)
                {
                    // The tangent is negated so the shape faces away from the path, backwards past
                    // its start.
                    CAiu.AddRange(PAiB(-startTangent, startPoint, l1RN.l1RA(rAiS.Start)));

                    if (rAiS.Start == ArrowStyle.CrowHollowCircle || rAiS.Start == ArrowStyle.CrossBarHollowCircle)
                    {
                        // The circle copy runs from the path start to distance 5 + 1.8·RAiZ, e.g.
                        // 8.6 when RAiZ is 2.
                        double circlePosition = PositionFromStart(5d + 1.8 * RAiZ, out int circleIndex);
                        if (!NumericExtensions.IsNaN(circlePosition))
                        {
                            // Whole segments before the split segment, then the part of the split
                            // segment before the circle point, unless that point is at the
                            // segment's start.
                            List<CAed.aAet> circleLines = NAbl.GetRange(0, circleIndex);
                            if (!NumericExtensions.IsNear(circlePosition, 0d, 1e-05))
                            {
                                circleLines.Add(Enumerable.First(NAbl[circleIndex].bA0q(circlePosition, dAPE.NaN, 0.5)));
                            }
                            if (Enumerable.Any(circleLines))
                            {
                                // The collected segments go into CAiu as a single shape list built
                                // by KAiv.
                                CAiu.Add(KAiv(circleLines));
                            }
                        }
                    }

                    // A trim of about zero leaves startLines null, so the path is kept unchanged.
                    double startTrim = iAij(rAiS.Start);
                    if (!NumericExtensions.IsNear(startTrim, 0d, 1e-05))
                    {
                        double trimPosition = PositionFromStart(startTrim, out int trimIndex);
                        if (NumericExtensions.IsNaN(trimPosition))
                        {
                            // The path is shorter than the trim, so every segment is dropped.
                            startLines = new List<CAed.aAet>();
                        }
                        else
                        {
                            startLines = new List<CAed.aAet>();
                            // The piece after the trim point is kept, then all following segments;
                            // with trimIndex 1 that is the tail of segment 1 plus segments 2 to
                            // the end.
                            startLines.Add(Enumerable.Last(NAbl[trimIndex].bA0q(trimPosition, dAPE.NaN, 0.5)));
                            trimIndex = trimIndex + 1;
                            startLines.AddRange(NAbl.GetRange(trimIndex, NAbl.Count - trimIndex));
                        }
                    }

                    ArrowStyle startMark = l1RN.P1RM(rAiS.Start);
                    if (startMark != ArrowStyle.None)
                    {
                        // The secondary mark sits SAii along the path and points outward like the
                        // head.
                        double markPosition = PositionFromStart(HAiF.DAiL.SAii(rAiS.Start, RAiZ), out int markIndex);
                        if (!NumericExtensions.IsNaN(markPosition))
                        {
                            CAed.aAet markLine = NAbl[markIndex];
                            dAPE markTangent = markLine.iFNH(markPosition);
                            markTangent = markTangent / markTangent.Length();
                            CAiu.AddRange(PAiB(-markTangent, markLine.hFNj(markPosition), startMark));
                        }
                    }

                    // The swap waits until after the mark because PositionFromStart reads NAbl,
                    // and a trimmed list would shift the mark's distance.
                    if (startLines != null)
                    {
                        // Shared lists stay shared so the end pass works on the trimmed path.
                        if (NAbl == IAba)
                        {
                            IAba = startLines;
                        }
                        NAbl = startLines;
                    }
                }
            }

            // The end pass reads IAba, which already reflects the start trim when the lists are
            // shared.
            if (rAiS.End == ArrowStyle.None || !Enumerable.Any(IAba))
            {
                return;
            }

            List<CAed.aAet> endLines = null;
            CAed.aAet lastLine = Enumerable.Last(IAba);
            // Defaults are the tangent and point at the very end of the last segment.
            dAPE endTangent = lastLine.iFNH(1d);
            dAPE endPoint = lastLine.SAJr;
            double endHeadLength = HAiF.DAiL.vAib(rAiS.End, RAiZ);
            if (endHeadLength > 0.0001)
            {
                double headPosition = PositionFromEnd(endHeadLength, out int headIndex);
                if (NumericExtensions.IsNaN(headPosition))
                {
                    endPoint = dAPE.NaN;
                }
                else
                {
                    endPoint = IAba[headIndex].hFNj(headPosition);
                    endTangent = IAba[headIndex].iFNH(headPosition);
                }
            }
            endTangent = endTangent / endTangent.Length();

            // An undefined point or direction means the end shape and its extras are skipped.
            if (endPoint.HasNaN || endTangent.HasNaN)
            {
                return;
            }

            // The tangent is not negated here; it already runs along the path toward its end, so
            // the shape faces past the end.
            CAiu.AddRange(PAiB(endTangent, endPoint, l1RN.l1RA(rAiS.End)));

            if (rAiS.End == ArrowStyle.CrowHollowCircle || rAiS.End == ArrowStyle.CrossBarHollowCircle)
            {
                double circlePosition = PositionFromEnd(5d + 1.8 * RAiZ, out int circleIndex);
                if (!NumericExtensions.IsNaN(circlePosition))
                {
                    List<CAed.aAet> circleLines = new List<CAed.aAet>();
                    // The split piece after the circle point is added unless that point is at the
                    // segment's end; the segments after it follow.
                    if (!NumericExtensions.IsNear(circlePosition, 1d, 1e-05))
                    {
                        circleLines.Add(Enumerable.Last(IAba[circleIndex].bA0q(circlePosition, dAPE.NaN, 0.5)));
                    }
                    circleIndex = circleIndex + 1;
                    circleLines.AddRange(IAba.GetRange(circleIndex, IAba.Count - circleIndex));
                    if (Enumerable.Any(circleLines))
                    {
                        CAiu.Add(KAiv(circleLines));
                    }
                }
            }

            double endTrim = iAij(rAiS.End);
            if (!NumericExtensions.IsNear(endTrim, 0d, 1e-05))
            {
                double trimPosition = PositionFromEnd(endTrim, out int trimIndex);
                if (NumericExtensions.IsNaN(trimPosition))
                {
                    // The path is shorter than the trim, so every segment is dropped.
                    endLines = new List<CAed.aAet>();
                }
                else
                {
                    // Segments before the split one, then the part of the split segment before the
                    // trim point.
                    endLines = IAba.GetRange(0, trimIndex);
                    endLines.Add(Enumerable.First(IAba[trimIndex].bA0q(trimPosition, dAPE.NaN, 0.5)));
                }
            }

            ArrowStyle endMark = l1RN.P1RM(rAiS.End);
            if (endMark != ArrowStyle.None)
            {
                double markPosition = PositionFromEnd(HAiF.DAiL.SAii(rAiS.End, RAiZ), out int markIndex);
                if (!NumericExtensions.IsNaN(markPosition))
                {
                    CAed.aAet markLine = IAba[markIndex];
                    dAPE markTangent = markLine.iFNH(markPosition);
                    markTangent = markTangent / markTangent.Length();
                    CAiu.AddRange(PAiB(markTangent, markLine.hFNj(markPosition), endMark));
                }
            }

            // As at the start, the trimmed list replaces IAba only after the mark's position has
            // been measured on the untrimmed list.
            if (endLines != null)
            {
                // The check must run before IAba is reassigned, or the shared-list case would be
                // missed.
                if (NAbl == IAba)
                {
                    NAbl = endLines;
                }
                IAba = endLines;
            }
        }

        private void CheckLineEnds()
        {
            foreach (List<cAJU> lines in CAiu)
            {
                foreach (cAJU line in lines)
                {
                    if (!line.mAJg.HasNaN)
                    {
                        _ = line.SAJr.HasNaN;
                    }
                }
            }
        }

        // Walks NAbl from its start and returns the position at the given distance,
        // setting index to the segment in NAbl that holds it.
        // If the path is shorter than the distance then returns double.NaN
        private double PositionFromStart(double distance, out int index)
        {
            // After a full walk without a hit, index equals NAbl.Count with a NaN result, so
            // callers check NaN before indexing.
            index = 0;
            foreach (CAed.aAet line in NAbl)
            {
                // LAie returns NaN when the distance lies beyond this segment and reports its
                // length so the remainder can be carried on.
                double position = HAiF.DAiL.LAie(line, distance, out double lineLength);
                if (!NumericExtensions.IsNaN(position))
                {
                    return position;
                }
                index = index + 1;
                distance = distance - lineLength;
            }
            return double.NaN;
        }

        // Walks IAba from its end and returns the position at the given distance,
        // setting index to the segment in IAba that holds it.
        // If the path is shorter than the distance then returns double.NaN
        private double PositionFromEnd(double distance, out int index)
        {
            // Mirrors PositionFromStart from the last segment backwards; an empty list returns NaN
            // with index -1.
            int lastIndex = IAba.Count - 1;
            index = lastIndex;
            for (int i = lastIndex; i >= 0; i--)
            {
                // oA09 measures the distance from this segment's end and reports its length for
                // the carry-over.
                double position = IAba[i].oA09(distance, out double lineLength);
                if (!NumericExtensions.IsNaN(position))
                {
                    return position;
                }
                // After a full walk without a hit, index ends at -1, so callers check NaN before
                // using it.
                index = index - 1;
                distance = distance - lineLength;
            }
            return double.NaN;
        }
    }
}
