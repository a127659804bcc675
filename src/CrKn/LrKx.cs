/*
 * Places arrowhead shapes at the two ends of a path made of tracks and shortens the path so its
 * line stops where each head begins. Gnme handles the start first over MnmR, then the end over
 * Pnmi. Each side adds an arrow, an optional crossing piece and an optional second shape to dnUn,
 * and it may replace the track list with a trimmed copy. Lnmu turns a length along the path into a
 * track index plus parameter by walking MnmR from the front, and Onml does the same by walking
 * Pnmi from the back. When MnmR and Pnmi are the same list, trimming one side updates both, so the
 * end side measures against an already start-trimmed path.
 */
using GrxU;
using LrK2;
using l50;
using MathUtilities;
using System.Collections.Generic;
using System.Linq;
using irxv;
using Quaratia.Platform;
using Lraj;
using CrKv;

namespace CrKn
{
    public class LrKx:RrKh
    {
        /// <summary>
        /// Tracks measured from the path's start; Gnme may replace it with a start-trimmed list.
        /// </summary>
        internal List<ErKC> MnmR;
        /// <summary>
        /// Tracks measured from the path's end; it may be the same list instance as MnmR, which
        /// Gnme checks by reference before replacing either field.
        /// </summary>
        internal List<ErKC> Pnmi;

        /// <summary>
        /// 准备工作。计算MnmR和Pnmi。
        /// </summary>
        internal void Gnme()
        {
            // Stays null unless a nonzero trim length applies; null leaves MnmR unchanged, while
            // an empty list means the trim ran past the whole path.
            List<ErKC> startTracks = null;
            if (znUY.Icms != ArrowStyle.None && MnmR.Any())
            {
                ErKC firstTrack = MnmR.First();
                // The default anchor is the first track's start point and its tangent at t = 0; an
                // inset above 0.0001 moves both to that distance along the path.
                srxh startDirection = firstTrack.WFQ8(0d);
                srxh startPoint = firstTrack.ucO7;
                double startInset = RrKh.EnmH(znUY.Icms, cnUq);
                if (startInset > 0.0001)
                {
                    int startIndex;
                    double startT = Lnmu(startInset, out startIndex);
                    if (MathExtensions.IsNaN(startT))
                    {
                        // The inset is longer than the whole path, so the anchor becomes srxh.TcjZ
                        // and the jcjQ check below decides whether the start side is skipped.
                        startPoint = srxh.TcjZ;
                    }
                    else
                    {
                        startPoint = MnmR[startIndex].hFQZ(startT);
                        startDirection = MnmR[startIndex].WFQ8(startT);
                    }
                }
                double startLength = startDirection.VcjF();
                startDirection = startDirection / startLength;
                if (!startPoint.jcjQ() && !startDirection.jcjQ())
                {
                    ArrowStyle startArrow = i5Q.Tqli(znUY.Icms);
                    // The direction is negated so the start head points back out of the path; the
                    // end side passes the forward tangent instead.
                    dnUn.AddRange(inmD(-startDirection, startPoint, startArrow));

                    // Only these two circle styles get an extra piece of the path, 5 + 1.8 * cnUq
                    // long from the start; with cnUq = 2 that is 8.6 units.
                    if (znUY.Icms == ArrowStyle.CrowHollowCircle || znUY.Icms == ArrowStyle.CrossBarHollowCircle)
                    {
                        int startCrossIndex;
                        double startCrossT = Lnmu(5d + 1.8 * cnUq, out startCrossIndex);
                        if (!MathExtensions.IsNaN(startCrossT))
                        {
                            // This takes the whole tracks before the one holding the cut, plus the
                            // front part of the split track, which is skipped when the cut sits at
                            // t near 0.
                            List<ErKC> startCrossTracks = MnmR.GetRange(0, startCrossIndex);
                            if (!MathExtensions.IsClose(startCrossT, 0d, 1e-05))
                            {
                                IEnumerable<ErKC> startCrossParts = MnmR[startCrossIndex].QnVb(startCrossT, srxh.TcjZ, 0.5);
                                startCrossTracks.Add(startCrossParts.First());
                            }
                            if (startCrossTracks.Any())
                            {
                                dnUn.Add(anUj(startCrossTracks));
                            }
                        }
                    }

                    // Gnma gives the length the head covers; the tracks are cut at that length and
                    // only the part after the cut is kept.
                    double startTrimLength = Gnma(znUY.Icms);
                    if (!MathExtensions.IsClose(startTrimLength, 0d, 1e-05))
                    {
                        int startTrimIndex;
                        double startTrimT = Lnmu(startTrimLength, out startTrimIndex);
                        if (MathExtensions.IsNaN(startTrimT))
                        {
                            startTracks = new List<ErKC>();
                        }
                        else
                        {
                            List<ErKC> trimmed = new List<ErKC>();
                            // Last() keeps the piece after the cut; the index is then advanced so
                            // the split track is not added a second time.
                            trimmed.Add(MnmR[startTrimIndex].QnVb(startTrimT, srxh.TcjZ, 0.5).Last());
                            startTracks = trimmed;
                            startTrimIndex = startTrimIndex + 1;
                            startTracks.AddRange(MnmR.GetRange(startTrimIndex, MnmR.Count - startTrimIndex));
                        }
                    }

                    // Eql3 names a second shape placed at InmV's distance along the path, oriented
                    // by the tangent there.
                    ArrowStyle startDecoration = i5Q.Eql3(znUY.Icms);
                    if (startDecoration != ArrowStyle.None)
                    {
                        double startDecorationLength = RrKh.InmV(znUY.Icms, cnUq);
                        int startDecorationIndex;
                        double startDecorationT = Lnmu(startDecorationLength, out startDecorationIndex);
                        if (!MathExtensions.IsNaN(startDecorationT))
                        {
                            ErKC startDecorationTrack = MnmR[startDecorationIndex];
                            srxh startDecorationDirection = startDecorationTrack.WFQ8(startDecorationT);
                            double startDecorationDirectionLength = startDecorationDirection.VcjF();
                            startDecorationDirection = startDecorationDirection / startDecorationDirectionLength;
                            dnUn.AddRange(inmD(-startDecorationDirection, startDecorationTrack.hFQZ(startDecorationT), startDecoration));
                        }
                    }

                    // The reference check comes first because assigning MnmR alone would leave a
                    // shared Pnmi pointing at the untrimmed list, and the end side would then work
                    // on the full path.
                    if (startTracks != null)
                    {
                        if (MnmR == Pnmi)
                        {
                            Pnmi = startTracks;
                        }
                        MnmR = startTracks;
                    }
                }
            }

            // The end side runs even if the start side was skipped; it works on Pnmi, which
            // already holds start-trimmed tracks when both fields were the same list.
            if (znUY.dcmx == ArrowStyle.None || !Pnmi.Any())
            {
                return;
            }

            List<ErKC> endTracks = null;
            ErKC lastTrack = Pnmi.Last();
            // The tangent at t = 1 on the last track and that track's end point UcOj form the
            // default anchor.
            srxh endDirection = lastTrack.WFQ8(1d);
            srxh endPoint = lastTrack.UcOj;
            double endInset = RrKh.EnmH(znUY.dcmx, cnUq);
            if (endInset > 0.0001)
            {
                int endIndex;
                double endT = Onml(endInset, out endIndex);
                if (MathExtensions.IsNaN(endT))
                {
                    endPoint = srxh.TcjZ;
                }
                else
                {
                    endPoint = Pnmi[endIndex].hFQZ(endT);
                    endDirection = Pnmi[endIndex].WFQ8(endT);
                }
            }
            double endLength = endDirection.VcjF();
            endDirection = endDirection / endLength;
            // Unlike on the start side, failing this check ends the method, since nothing follows
            // the end side.
            if (endPoint.jcjQ() || endDirection.jcjQ())
            {
                return;
            }

            ArrowStyle endArrow = i5Q.Tqli(znUY.dcmx);
            dnUn.AddRange(inmD(endDirection, endPoint, endArrow));

            if (znUY.dcmx == ArrowStyle.CrowHollowCircle || znUY.dcmx == ArrowStyle.CrossBarHollowCircle)
            {
                int endCrossIndex;
                double endCrossT = Onml(5d + 1.8 * cnUq, out endCrossIndex);
                if (!MathExtensions.IsNaN(endCrossT))
                {
                    List<ErKC> endCrossTracks = new List<ErKC>();
                    // This mirrors the start side: it takes the back part of the split track
                    // (Last) plus every track after it, and skips the split when the cut sits at t
                    // near 1.
                    if (!MathExtensions.IsClose(endCrossT, 1d, 1e-05))
                    {
                        IEnumerable<ErKC> endCrossParts = Pnmi[endCrossIndex].QnVb(endCrossT, srxh.TcjZ, 0.5);
                        endCrossTracks.Add(endCrossParts.Last());
                    }
                    endCrossIndex = endCrossIndex + 1;
                    endCrossTracks.AddRange(Pnmi.GetRange(endCrossIndex, Pnmi.Count - endCrossIndex));
                    if (endCrossTracks.Any())
                    {
                        dnUn.Add(anUj(endCrossTracks));
                    }
                }
            }

            double endTrimLength = Gnma(znUY.dcmx);
            if (!MathExtensions.IsClose(endTrimLength, 0d, 1e-05))
            {
                int endTrimIndex;
                double endTrimT = Onml(endTrimLength, out endTrimIndex);
                if (MathExtensions.IsNaN(endTrimT))
                {
                    endTracks = new List<ErKC>();
                }
                else
                {
                    // This keeps the tracks before the cut and the front part of the split track,
                    // the reverse of the start-side trim.
                    endTracks = Pnmi.GetRange(0, endTrimIndex);
                    endTracks.Add(Pnmi[endTrimIndex].QnVb(endTrimT, srxh.TcjZ, 0.5).First());
                }
            }

            ArrowStyle endDecoration = i5Q.Eql3(znUY.dcmx);
            if (endDecoration != ArrowStyle.None)
            {
                double endDecorationLength = RrKh.InmV(znUY.dcmx, cnUq);
                int endDecorationIndex;
                double endDecorationT = Onml(endDecorationLength, out endDecorationIndex);
                if (!MathExtensions.IsNaN(endDecorationT))
                {
                    ErKC endDecorationTrack = Pnmi[endDecorationIndex];
                    srxh endDecorationDirection = endDecorationTrack.WFQ8(endDecorationT);
                    double endDecorationDirectionLength = endDecorationDirection.VcjF();
                    endDecorationDirection = endDecorationDirection / endDecorationDirectionLength;
                    dnUn.AddRange(inmD(endDecorationDirection, endDecorationTrack.hFQZ(endDecorationT), endDecoration));
                }
            }

            // The same shared-list rule applies as on the start side: MnmR is also updated only
            // when both fields point at one list.
            if (endTracks != null)
            {
                if (MnmR == Pnmi)
                {
                    MnmR = endTracks;
                }
                Pnmi = endTracks;
            }
        }

        private void CheckDecorations()
        {
            foreach(List<GrxU.urxJ> decorations in dnUn)
            {
                foreach(GrxU.urxJ decoration in decorations)
                {
                    if(decoration.ucO7.jcjQ()==false)
                    {
                        decoration.UcOj.jcjQ();
                    }
                }
            }
        }

        /// <summary>
        /// Walks MnmR front to back, subtracting each track's length until UnUG finds the remaining
        /// length inside a track. For example, with tracks of length 10 and 20 and a length of 15,
        /// the first track fails and leaves 5, so the second track's parameter for 5 is returned
        /// with index 1. On failure it returns NaN, and index ends equal to MnmR.Count.
        /// </summary>
        private double FindFromStart(double length, out int index)
        {
            index = 0;
            foreach (ErKC track in MnmR)
            {
                double trackLength;
                double t = RrKh.UnUG(track, length, out trackLength);
                if (!MathExtensions.IsNaN(t))
                {
                    return t;
                }
                index = index + 1;
                length = length - trackLength;
            }
            return double.NaN;
        }

        /// <summary>
        /// Front-side lookup used for the start end in Gnme.
        /// </summary>
        private double Lnmu(double length, out int index)
        {
            return FindFromStart(length, out index);
        }

        /// <summary>
        /// Walks Pnmi back to front with mnV8, subtracting each track's length, and returns NaN
        /// with index -1 if the length exceeds the whole path. For example, with tracks of 10 and
        /// 20 and a length of 25, the last track fails and leaves 5, so index 0 is returned with
        /// the first track's parameter.
        /// </summary>
        private double Onml(double length, out int index)
        {
            index = Pnmi.Count - 1;
            for (int k = Pnmi.Count - 1; k >= 0; k--)
            {
                double trackLength;
                double t = Pnmi[k].mnV8(length, out trackLength);
                if (!MathExtensions.IsNaN(t))
                {
                    return t;
                }
                index = index - 1;
                length = length - trackLength;
            }
            return double.NaN;
        }

        public LrKx()
        {
            eraw.uYtZJ6();
        }
    }
}
