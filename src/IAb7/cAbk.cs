/*
 * Adds arrowhead outlines for the start and end of a path to CAiu, and can shorten the path where
 * a head sits. oAbD reads the start and end styles from rAiS and handles each end in turn: XAbJ
 * for the start and uAb2 for the end. For each end it finds a point and direction, appends the
 * head from PAiB, and adds a circle outline for the two hollow-circle styles. It then trims by
 * iAij's length, using EAbP at the start and DAb6 at the end, and may add a second head at SAii's
 * offset. Trimming searches the segment rows forward and backward for the point at that distance
 * and passes it to QMVN.oMVg; if no point is found, it clears every row it searched.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using CARt;
using cAJU = global::PathGeometry.PathSegment;
using HAiF;
using nA0X;
using oA6g;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace IAb7 {
    public class cAbk : DAiL
    {
        /// <summary>
        /// Path used for the start side; oAbD dereferences it only when rAiS.Start is not None.
        /// </summary>
        internal BA0W XAbJ;
        /// <summary>
        /// Path used for the end side; oAbD dereferences it only when rAiS.End is not None.
        /// </summary>
        internal BA0W uAb2;

        /// <summary>
        /// The start side is skipped as a whole when Start is None, but the end side still runs;
        /// every exit on the end side is an early return.
        /// </summary>
        internal void oAbD()
        {
            if (rAiS.Start != ArrowStyle.None)
            {
                dAPE startDirection = XAbJ.iFNH(0d);
                dAPE startPoint = XAbJ.mAJg;
                // A head with an offset above 0.0001 sits inside the path: CAin returns the point
                // at that distance and writes its direction. Otherwise the raw direction is
                // divided by its own length to make it unit length.
                double startOffset = vAib(rAiS.Start, RAiZ);
                if (startOffset > 0.0001)
                {
                    startPoint = CAin(XAbJ, startOffset, out startDirection);
                }
                else
                {
                    double directionLength = startDirection.Length();
                    startDirection = startDirection / directionLength;
                }

                // A NaN point means no position was found, so the head, circle and trim for this
                // end are all skipped, but the extra head below is still tried.
                if (!startPoint.IsNaN)
                {
                    ArrowStyle startHead = global::Quaratia.Platform.PlatformEnumExtensions.l1RA(rAiS.Start);
                    // The start direction is negated, while the end side passes its direction to
                    // PAiB unchanged.
                    CAiu.AddRange(PAiB(-startDirection, startPoint, startHead));

                    if (rAiS.Start == ArrowStyle.CrowHollowCircle || rAiS.Start == ArrowStyle.CrossBarHollowCircle)
                    {
                        // The diameter grows with RAiZ: RAiZ = 2 gives 5 + 3.6 = 8.6. The call
                        // also replaces XAbJ.attachments.
                        List<cAJU> circlePath = getOpenCirclePath(XAbJ, 5d + 1.8 * RAiZ);
                        if (circlePath.Any())
                        {
                            CAiu.Add(circlePath);
                        }
                    }

                    // The trim runs only when iAij's value is more than 1e-05 away from zero; the
                    // start side trims with EAbP and the end side with DAb6.
                    double startTrim = iAij(rAiS.Start);
                    if (!global::Utilities.Numerics.NumericExtensions.IsZero(startTrim, 1e-05))
                    {
                        EAbP(XAbJ, startTrim);
                    }
                }

                // The second head comes from P1RM and is placed independently of whether the first
                // head's point was NaN.
                ArrowStyle startExtra = global::Quaratia.Platform.PlatformEnumExtensions.P1RM(rAiS.Start);
                if (startExtra != ArrowStyle.None)
                {
                    double startExtraOffset = SAii(rAiS.Start, RAiZ);
                    dAPE startExtraDirection;
                    dAPE startExtraPoint = CAin(XAbJ, startExtraOffset, out startExtraDirection);
                    if (!startExtraPoint.IsNaN)
                    {
                        CAiu.AddRange(PAiB(-startExtraDirection, startExtraPoint, startExtra));
                    }
                }
            }

            if (rAiS.End == ArrowStyle.None)
            {
                return;
            }

            // The direction is taken at parameter 1, and the point is SAJr, the end-side
            // counterpart of mAJg.
            dAPE endDirection = uAb2.iFNH(1d);
            dAPE endPoint = uAb2.SAJr;
            double endOffset = vAib(rAiS.End, RAiZ);
            if (endOffset > 0.0001)
            {
                // vAiW is the end-side counterpart of CAin and fills endDirection in the same way.
                endPoint = vAiW(uAb2, endOffset, out endDirection);
            }
            else
            {
                double directionLength = endDirection.Length();
                endDirection = endDirection / directionLength;
            }

            if (!endPoint.IsNaN)
            {
                ArrowStyle endHead = global::Quaratia.Platform.PlatformEnumExtensions.l1RA(rAiS.End);
                CAiu.AddRange(PAiB(endDirection, endPoint, endHead));

                if (rAiS.End == ArrowStyle.CrowHollowCircle || rAiS.End == ArrowStyle.CrossBarHollowCircle)
                {
                    List<cAJU> circlePath = getEndOpenCirclePath(uAb2, 5d + 1.8 * RAiZ);
                    if (circlePath.Any())
                    {
                        CAiu.Add(circlePath);
                    }
                }

                double endTrim = iAij(rAiS.End);
                if (!global::Utilities.Numerics.NumericExtensions.IsZero(endTrim, 1e-05))
                {
                    DAb6(uAb2, endTrim);
                }
            }

            ArrowStyle endExtra = global::Quaratia.Platform.PlatformEnumExtensions.P1RM(rAiS.End);
            if (endExtra == ArrowStyle.None)
            {
                return;
            }

            double endExtraOffset = SAii(rAiS.End, RAiZ);
            dAPE endExtraDirection;
            dAPE endExtraPoint = vAiW(uAb2, endExtraOffset, out endExtraDirection);
            // With no valid point for the extra end head, nothing more is added.
            if (endExtraPoint.IsNaN)
            {
                return;
            }
            CAiu.AddRange(PAiB(endExtraDirection, endExtraPoint, endExtra));
        }

        /// <summary>
        /// Replaces path.attachments with a single circle of the given diameter, centred half a diameter
        /// in. It then returns the first outline that eA6s produces, or an empty list.
        /// </summary>
        private List<cAJU> getOpenCirclePath(BA0W path, double diameter)
        {
            aA6r circle;
            double intersectionStreched;
            circle = aA6r.PA6c(0, 0d, diameter, path.segmentRows, diameter / 2d, out intersectionStreched);

            // This overwrites any existing attachments on the path passed in.
            path.attachments = new List<aA6r> { circle };

            List<List<cAJU>> list;

            list = new List<List<cAJU>>();

            // eA6s fills list with outlines for the single path; only the first outline is
            // returned.
            aA6r.eA6s(new List<BA0W> { path }, list, true);
            if (!list.Any<List<cAJU>>())
            {
                return new List<cAJU>();
            }
            return list.First<List<cAJU>>();
        }

        private static List<cAJU> getEndOpenCirclePath(object obj, double diameter)
        {
            // The cast throws InvalidCastException if obj is not a BA0W.
            BA0W path = (BA0W)obj;
            aA6r circle;
            double intersectionStreched;
            // Uses marginRows and the FA6V form of the circle, where the start side uses segmentRows and the
            // circle as built.
            circle = aA6r.PA6c(0, 0d, diameter, path.marginRows, diameter / 2d, out intersectionStreched);

            path.attachments = new List<aA6r> { circle.FA6V() };

            List<List<cAJU>> list;

            list = new List<List<cAJU>>();

            aA6r.eA6s(new List<BA0W> { path }, list, true);
            if (!list.Any<List<cAJU>>())
            {
                return new List<cAJU>();
            }
            return list.First<List<cAJU>>();
        }

        /// <summary>
        /// DAb6 and EAbP run the same steps but swap which of MarginRowsAt and SegmentRowsAt feeds the forward pass
        /// and which feeds the backward pass.
        /// </summary>
        protected void DAb6(BA0W path, double length)
        {
            FARw segment;
            cAJU curve;

            segment = null;
            curve = null;

            // curve and segment are set by the search to the curve and row that hold the point;
            // the backward search below overwrites them.
            IEnumerable<FARw> forwardSegments = path.MarginRowsAt(0);
            dAPE point = findPointFromStart(length, ref curve, ref segment, ref forwardSegments);
            if (!point.IsNaN)
            {
                QMVN.oMVg.OMV2(forwardSegments, 0, segment, point, curve);
            }
            else
            {
                // When the distance exceeds the forward rows' total length, every row in the
                // sequence is cleared instead.
                ptsToNull(forwardSegments);
            }

            // The list is materialised because findPointFromEnd walks it by index from the last
            // row.
            List<FARw> backwardSegments = path.SegmentRowsAt(0).ToList<FARw>();
            point = findPointFromEnd(length, ref curve, ref segment, ref backwardSegments);
            if (point.IsNaN)
            {
                ptsToNull(backwardSegments);
                return;
            }
            QMVN.oMVg.OMVp(backwardSegments, 0, segment, point, curve);
        }

        protected void EAbP(BA0W path, double length)
        {
            FARw segment;
            cAJU curve;

            segment = null;
            curve = null;

            IEnumerable<FARw> forwardSegments = path.SegmentRowsAt(0);
            dAPE point = findPointFromStart(length, ref curve, ref segment, ref forwardSegments);
            if (!point.IsNaN)
            {
                QMVN.oMVg.OMV2(forwardSegments, 0, segment, point, curve);
            }
            else
            {
                ptsToNull(forwardSegments);
            }

            List<FARw> backwardSegments = path.MarginRowsAt(0).ToList<FARw>();
            point = findPointFromEnd(length, ref curve, ref segment, ref backwardSegments);
            if (point.IsNaN)
            {
                ptsToNull(backwardSegments);
                return;
            }
            QMVN.oMVg.OMVp(backwardSegments, 0, segment, point, curve);
        }

        private void ptsToNull(IEnumerable<FARw> next)
        {
            // Slot 0 of each row is emptied: both curves become null and gAR4 becomes NaN.
            foreach (FARw fARw in next)
            {
                fARw.dAR5[0] = null;
                fARw.tEVLAREL[0] = null;
                fARw.gAR4[0] = dAPE.NaN;
            }
        }

        /// <summary>
        /// Subtracts each row's curve length from d until the remainder fits, then returns the
        /// point at q = remainder / length. For example, with tEVLAREL lengths 4 and 10, no dAR5
        /// curves and d = 7: 4 &lt; 7 leaves d = 3, then 3 ≤ 10 gives q = 0.3 on the second curve.
        /// It returns NaN if the rows together are shorter than d.
        /// </summary>
        private static dAPE findPointFromStart(double d, ref cAJU curve, ref FARw segment, ref IEnumerable<FARw> segments)
        {
            dAPE spt = dAPE.NaN;
            foreach (FARw fARw in segments)
            {
                double length;
                length = fARw.tEVLAREL[0].Length();
                // A curve exactly as long as the remaining distance is taken, with q = 1.
                if (length < d)
                {
                    d -= fARw.tEVLAREL[0].Length();
                }
                else
                {
                    double q;
                    q = d / length;
                    spt = fARw.tEVLAREL[0].hFNj(q);
                    curve = fARw.tEVLAREL[0];
                    segment = fARw;
                    return spt;
                }

                // dAR5 is an optional second curve in a row; it is tested after tEVLAREL, and rows
                // without one move straight on.
                if (fARw.dAR5[0] == null)
                {
                    continue;
                }
                if (length < d)
                {
                    d -= fARw.dAR5[0].Length();
                }
                else
                {
                    double q;
                    q = d / length;
                    spt = fARw.dAR5[0].hFNj(q);
                    curve = fARw.dAR5[0];
                    segment = fARw;
                    return spt;
                }
            }
            return spt;
        }

        /// <summary>
        /// Walks the segments from the last. Within each segment it tests dAR5 before tEVLAREL and
        /// measures from the far end. For example, with length 10 and d = 2, the parameter is 0.8.
        /// </summary>
        private static dAPE findPointFromEnd(double d, ref cAJU curve, ref FARw segment, ref List<FARw> segments)
        {
            dAPE spttt = dAPE.NaN;

            // The loop runs from the last row back to the first, so an empty list returns NaN at
            // once.
            for (int index = segments.Count - 1; index >= 0; index--)
            {
                FARw fARw = segments[index];
                double length;
                length = fARw.tEVLAREL[0].Length();

                if (fARw.dAR5[0] != null)
                {
                    if (!(length < d))
                    {
                        spttt = fARw.dAR5[0].hFNj(1d - d / length);
                        curve = fARw.dAR5[0];
                        segment = fARw;
                        return spttt;
                    }
                    // If the dAR5 curve is too short, its length is removed before the same row's
                    // tEVLAREL is tested.
                    d -= fARw.dAR5[0].Length();
                }

                // For example, a row with tEVLAREL length 5, no dAR5 and d = 7 leaves d = 2 for
                // the previous row.
                if (length < d)
                {
                    d -= fARw.tEVLAREL[0].Length();
                }
                else
                {
                    spttt = fARw.tEVLAREL[0].hFNj(1d - d / length);
                    curve = fARw.tEVLAREL[0];
                    segment = fARw;
                    return spttt;
                }
            }
            return spttt;
        }

        public cAbk()
        {
            // No fields are set here, so XAbJ and uAb2 must be assigned before oAbD reads them.
            dLvA.DLvO.MTTr();
        }
    }
}
