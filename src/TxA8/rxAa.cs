using System.Collections.Generic;
using System.Linq;
using LxAn;
using Quaratia.Platform;
using Shared.Numerics;
using VxA4;
using vxqL = global::Geometry.Vector2D;

namespace TxA8
{
    // Places the line-end heads on a stroke given as curves, and trims the stroke so it meets each
    // head. GmbA is the path at the start end and Qmbj the path at the end; both may be one list.
    public class rxAa : HxAL
    {
        internal List<xxAf> GmbA;

        internal List<xxAf> Qmbj;

        /// <summary>
        /// Start end first, then end end; a start trim is applied before the end pass reads Qmbj,
        /// so when both lists are one path the end sees the already-trimmed path.
        /// </summary>
        internal void Gmb6()
        {
            List<xxAf> startLines = null;
            if (NmDN.fWDR != ArrowStyle.None && GmbA.Any())
            {
                xxAf firstLine = GmbA.First();
                vxqL startTangent = firstLine.xCxM(0d);
                vxqL startPoint = firstLine.kWTe;
                double startHeadLength = OmDQ(NmDN.fWDR, vmDc);
                if (startHeadLength > 0.0001)
                {
                    double headPosition = PositionFromStart(startHeadLength, out int headIndex);
                    if (double.IsNaN(headPosition))
                    {
                        // The head is longer than the path, so the point is NaN and the check
                        // below skips drawing this end.
                        startPoint = vxqL.NaN;
                    }
                    else
                    {
                        startPoint = GmbA[headIndex].XCxR(headPosition);
                        startTangent = GmbA[headIndex].xCxM(headPosition);
                    }
                }
                startTangent = startTangent / startTangent.Length();

                if (!startPoint.HasNaN() && !startTangent.HasNaN())
                {
                    // The start head faces back along the path, hence the negated tangent; the end
                    // side uses the tangent as is.
                    FmDS.AddRange(PmDE(-startTangent, startPoint, G2e.a2K.SvR8(NmDN.fWDR)));

                    if (NmDN.fWDR == ArrowStyle.CrowHollowCircle || NmDN.fWDR == ArrowStyle.CrossBarHollowCircle)
                    {
                        // Circle centre distance grows with vmDc, e.g. vmDc 2 gives 5 + 3.6 = 8.6
                        // along the path.
                        double circlePosition = PositionFromStart(5d + 1.8 * vmDc, out int circleIndex);
                        if (!double.IsNaN(circlePosition))
                        {
                            // Segments before the circle position are whole; the piece of the cut
                            // segment is added unless the position sits at its very start.
                            List<xxAf> circleLines = GmbA.GetRange(0, circleIndex);
                            if (!circlePosition.IsNear(0d, 1e-05))
                            {
                                circleLines.Add(GmbA[circleIndex].Jmn8(circlePosition, vxqL.NaN, 0.5).First());
                            }
                            if (circleLines.Any())
                            {
                                FmDS.Add(MmDF(circleLines));
                            }
                        }
                    }

                    double startTrim = wmDK(NmDN.fWDR);
                    if (!startTrim.IsNear(0d, 1e-05))
                    {
                        double trimPosition = PositionFromStart(startTrim, out int trimIndex);
                        // The path is shorter than the trim, so nothing is left to draw.
                        startLines = new List<xxAf>();
                        if (!double.IsNaN(trimPosition))
                        {
                            startLines.Add(GmbA[trimIndex].Jmn8(trimPosition, vxqL.NaN, 0.5).Last());
                            // The cut segment was replaced by its tail piece, so copying resumes
                            // at the next segment.
                            trimIndex++;
                            startLines.AddRange(GmbA.GetRange(trimIndex, GmbA.Count - trimIndex));
                        }
                    }

                    ArrowStyle startMark = G2e.a2K.ivRd(NmDN.fWDR);
                    if (startMark != ArrowStyle.None)
                    {
                        double markPosition = PositionFromStart(smDG(NmDN.fWDR, vmDc), out int markIndex);
                        if (!double.IsNaN(markPosition))
                        {
                            xxAf markLine = GmbA[markIndex];
                            vxqL markTangent = markLine.xCxM(markPosition);
                            markTangent = markTangent / markTangent.Length();
                            FmDS.AddRange(PmDE(-markTangent, markLine.XCxR(markPosition), startMark));
                        }
                    }

                    if (startLines != null)
                    {
                        // When GmbA and Qmbj are the same list they must stay the same after
                        // trimming, or the end pass would work on the untrimmed path.
                        if (GmbA == Qmbj)
                        {
                            Qmbj = startLines;
                        }
                        GmbA = startLines;
                    }
                }
            }

            // Also covers an empty Qmbj, including one emptied by the start trim above.
            if (NmDN.fWDx == ArrowStyle.None || !Qmbj.Any())
            {
                return;
            }

            List<xxAf> endLines = null;
            xxAf lastLine = Qmbj.Last();
            vxqL endTangent = lastLine.xCxM(1d);
            vxqL endPoint = lastLine.VWT5;
            double endHeadLength = OmDQ(NmDN.fWDx, vmDc);
            if (endHeadLength > 0.0001)
            {
                double headPosition = PositionFromEnd(endHeadLength, out int headIndex);
                if (double.IsNaN(headPosition))
                {
                    endPoint = vxqL.NaN;
                }
                else
                {
                    endPoint = Qmbj[headIndex].XCxR(headPosition);
                    endTangent = Qmbj[headIndex].xCxM(headPosition);
                }
            }
            endTangent = endTangent / endTangent.Length();

            if (endPoint.HasNaN() || endTangent.HasNaN())
            {
                return;
            }

            FmDS.AddRange(PmDE(endTangent, endPoint, G2e.a2K.SvR8(NmDN.fWDx)));

            if (NmDN.fWDx == ArrowStyle.CrowHollowCircle || NmDN.fWDx == ArrowStyle.CrossBarHollowCircle)
            {
                double circlePosition = PositionFromEnd(5d + 1.8 * vmDc, out int circleIndex);
                if (!double.IsNaN(circlePosition))
                {
                    List<xxAf> circleLines = new List<xxAf>();
                    // A position at 1 on the cut segment would leave an empty piece, so only the
                    // following segments are used.
                    if (!circlePosition.IsNear(1d, 1e-05))
                    {
                        circleLines.Add(Qmbj[circleIndex].Jmn8(circlePosition, vxqL.NaN, 0.5).Last());
                    }
                    circleIndex++;
                    circleLines.AddRange(Qmbj.GetRange(circleIndex, Qmbj.Count - circleIndex));
                    if (circleLines.Any())
                    {
                        FmDS.Add(MmDF(circleLines));
                    }
                }
            }

            double endTrim = wmDK(NmDN.fWDx);
            if (!endTrim.IsNear(0d, 1e-05))
            {
                double trimPosition = PositionFromEnd(endTrim, out int trimIndex);
                // Same as the start side: a trim longer than the path leaves an empty path.
                if (double.IsNaN(trimPosition))
                {
                    endLines = new List<xxAf>();
                }
                else
                {
                    // Segments before the cut are kept whole, then the head piece of the cut
                    // segment closes the path.
                    endLines = Qmbj.GetRange(0, trimIndex);
                    endLines.Add(Qmbj[trimIndex].Jmn8(trimPosition, vxqL.NaN, 0.5).First());
                }
            }

            ArrowStyle endMark = G2e.a2K.ivRd(NmDN.fWDx);
            if (endMark != ArrowStyle.None)
            {
                double markPosition = PositionFromEnd(smDG(NmDN.fWDx, vmDc), out int markIndex);
                if (!double.IsNaN(markPosition))
                {
                    xxAf markLine = Qmbj[markIndex];
                    vxqL markTangent = markLine.xCxM(markPosition);
                    markTangent = markTangent / markTangent.Length();
                    FmDS.AddRange(PmDE(markTangent, markLine.XCxR(markPosition), endMark));
                }
            }

            if (endLines != null)
            {
                // Keeps GmbA and Qmbj pointing at one list when they started as one, mirroring the
                // start side.
                if (GmbA == Qmbj)
                {
                    GmbA = endLines;
                }
                Qmbj = endLines;
            }
        }

        // Walks GmbA from its start and returns the position at the given distance, setting index
        // to the segment in GmbA that holds it; NaN when the path is shorter than the distance.
        private double PositionFromStart(double distance, out int index)
        {
            index = 0;
            foreach (xxAf line in GmbA)
            {
                double position = DmD2(line, distance, out double lineLength);
                if (!double.IsNaN(position))
                {
                    return position;
                }
                index++;
                distance -= lineLength;
            }
            return double.NaN;
        }

        // Walks Qmbj from its end and returns the position at the given distance, setting index
        // to the segment in Qmbj that holds it; NaN when the path is shorter than the distance.
        private double PositionFromEnd(double distance, out int index)
        {
            index = Qmbj.Count - 1;
            for (int i = Qmbj.Count - 1; i >= 0; i--)
            {
                double position = Qmbj[i].mmnF(distance, out double lineLength);
                if (!double.IsNaN(position))
                {
                    return position;
                }
                index--;
                distance -= lineLength;
            }
            return double.NaN;
        }
    }
}
