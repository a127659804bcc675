/*
 * Draws the end markers of an offset-curve connector and shortens its two side lines to make room
 * for them. ambL handles the start with jmD0 and then the end with bmDv, in the same steps. It
 * finds the marker's point and unit direction, moving inward along the curve if needed, appends
 * the marker's pieces to FmDS and adds a hollow circle for two styles. It then trims the side
 * lines by the style's line inset and places an optional second marker. Trimming goes through gmDh
 * or DmDt. These measure a distance along segment lists with FindPointFromStart and
 * FindPointFromEnd, then cut at the found point, or clear the segments when a list is too short.
 */
using Quaratia.Platform;
using kxqu;
using Oxq5;
using Txq7;
using VxA4;
using vxqL = global::Geometry.Vector2D;
using XxAm;
using Shared.Numerics;

using System.Collections.Generic;
using System.Linq;

namespace lxAT
{
    /// <summary>
    /// ambL reads its start and end styles from NmDN and writes every marker piece into FmDS.
    /// </summary>
    public class hxAG : HxAL
    {
        /// <summary>
        /// Start curve: it supplies the point kWTe and the direction at 0, and gmDh trims it.
        /// </summary>
        internal OffsetCurve jmD0;
        /// <summary>
        /// End curve: it supplies the point VWT5 and the direction at 1, and DmDt trims it.
        /// </summary>
        internal OffsetCurve bmDv;

        public hxAG()
        {
        }

        internal void ambL()
        {
            // The start block runs only when fWDR has a style. The end block below does not depend
            // on it.
            if (NmDN.fWDR != ArrowStyle.None)
            {
                vxqL startDirection = jmD0.xCxM(0d);
                vxqL startPoint = jmD0.kWTe;
                // The inset depends on the style and vmDc. Above 0.0001, GmDV moves the marker
                // that far into the curve and also supplies its direction. Otherwise the curve's
                // own endpoint is used and the raw direction is scaled to unit length.
                double startInset = OmDQ(NmDN.fWDR, vmDc);
                if (startInset > 0.0001)
                {
                    startPoint = GmDV(jmD0, startInset, out startDirection);
                }
                else
                {
                    double length = startDirection.Length();
                    startDirection = startDirection / length;
                }

                // A NaN point skips this marker, its circle and the line trim, but not the second
                // marker below.
                if (!startPoint.IsNaN())
                {
                    ArrowStyle startStyle = G2e.a2K.SvR8(NmDN.fWDR);
                    // The start direction is negated. The end marker uses its direction as is.
                    FmDS.AddRange(PmDE(-startDirection, startPoint, startStyle));
                    if (NmDN.fWDR == ArrowStyle.CrowHollowCircle || NmDN.fWDR == ArrowStyle.CrossBarHollowCircle)
                    {
                        // The diameter grows with vmDc: for vmDc = 2 it is 5 + 3.6 = 8.6, and the
                        // radius argument is 4.3.
                        List<Axqg> circle = BuildStartCircle(jmD0, 5d + 1.8 * vmDc);
                        if (circle.Any())
                        {
                            FmDS.Add(circle);
                        }
                    }
                    // The lines are shortened only when this inset is nonzero beyond a 1e-05
                    // tolerance. The trim runs after the first marker is placed and before the
                    // second is located.
                    double startLineInset = wmDK(NmDN.fWDR);
                    if (!NumberExtensions.IsZero(startLineInset, 1e-05))
                    {
                        gmDh(jmD0, startLineInset);
                    }
                }

                // The second marker's inset from smDG always goes through GmDV, with no
                // small-inset shortcut.
                ArrowStyle startSecondStyle = G2e.a2K.ivRd(NmDN.fWDR);
                if (startSecondStyle != ArrowStyle.None)
                {
                    double secondInset = smDG(NmDN.fWDR, vmDc);
                    vxqL secondDirection;
                    vxqL secondPoint = GmDV(jmD0, secondInset, out secondDirection);
                    if (!secondPoint.IsNaN())
                    {
                        FmDS.AddRange(PmDE(-secondDirection, secondPoint, startSecondStyle));
                    }
                }
            }

            // With no end style the method stops here. The end steps mirror the start, using bmDv,
            // cmD5 and DmDt.
            if (NmDN.fWDx == ArrowStyle.None)
            {
                return;
            }

            vxqL endDirection = bmDv.xCxM(1d);
            vxqL endPoint = bmDv.VWT5;
            double endInset = OmDQ(NmDN.fWDx, vmDc);
            if (endInset > 0.0001)
            {
                endPoint = cmD5(bmDv, endInset, out endDirection);
            }
            else
            {
                double length = endDirection.Length();
                endDirection = endDirection / length;
            }

            if (!endPoint.IsNaN())
            {
                ArrowStyle endStyle = G2e.a2K.SvR8(NmDN.fWDx);
                FmDS.AddRange(PmDE(endDirection, endPoint, endStyle));
                if (NmDN.fWDx == ArrowStyle.CrowHollowCircle || NmDN.fWDx == ArrowStyle.CrossBarHollowCircle)
                {
                    List<Axqg> circle = BuildEndCircle(bmDv, 5d + 1.8 * vmDc);
                    if (circle.Any())
                    {
                        FmDS.Add(circle);
                    }
                }
                double endLineInset = wmDK(NmDN.fWDx);
                if (!NumberExtensions.IsZero(endLineInset, 1e-05))
                {
                    DmDt(bmDv, endLineInset);
                }
            }

            // As at the start, the second end marker is located after DmDt has trimmed the lines.
            ArrowStyle endSecondStyle = G2e.a2K.ivRd(NmDN.fWDx);
            if (endSecondStyle == ArrowStyle.None)
            {
                return;
            }
            double endSecondInset = smDG(NmDN.fWDx, vmDc);
            vxqL endSecondDirection;
            vxqL endSecondPoint = cmD5(bmDv, endSecondInset, out endSecondDirection);
            if (!endSecondPoint.IsNaN())
            {
                FmDS.AddRange(PmDE(endSecondDirection, endSecondPoint, endSecondStyle));
            }
        }

        /// <summary>
        /// UWt4 builds a uxqq from marginNodes, with the diameter and half of it as arguments. It
        /// replaces path.links with that single link. DWtQ then turns the path into lists of
        /// pieces. Only the first list is returned, or an empty list when none are produced.
        /// </summary>
        private List<Axqg> BuildStartCircle(OffsetCurve path, double diameter)
        {
            double num = 0;
            uxqq curves1 = uxqq.UWt4(0, 0.0, diameter, path.marginNodes, diameter / 2.0, out num);
            path.links = new List<uxqq> { curves1 };
            List<List<Axqg>> list = new List<List<Axqg>>();
            List<OffsetCurve> paths = new List<OffsetCurve> { path };
            uxqq.DWtQ(paths, list, true);
            if (!list.Any<List<Axqg>>())
            {
                return new List<Axqg>();
            }
            IEnumerable<List<Axqg>> source = list;
            return source.First<List<Axqg>>();
        }

        /// <summary>
        /// Same steps as BuildStartCircle, but it builds from baseNodes and links curves1.MWtO().
        /// Passing anything other than an OffsetCurve makes the cast throw InvalidCastException.
        /// </summary>
        private static List<Axqg> BuildEndCircle(object path, double diameter)
        {
            double num = 0;
            uxqq curves1 = uxqq.UWt4(0, 0.0, diameter, ((OffsetCurve)path).baseNodes, diameter / 2.0, out num);
            ((OffsetCurve)path).links = new List<uxqq> { curves1.MWtO() };
            List<List<Axqg>> list = new List<List<Axqg>>();
            List<OffsetCurve> paths = new List<OffsetCurve> { (OffsetCurve)path };
            uxqq.DWtQ(paths, list, true);
            if (!list.Any<List<Axqg>>())
            {
                return new List<Axqg>();
            }
            IEnumerable<List<Axqg>> source = list;
            return source.First<List<Axqg>>();
        }

        /// <summary>
        /// The base-node list is measured forward from its first segment and cut with PWq7. The
        /// margin-node list is measured back from its last segment and cut with vWqo. A side
        /// shorter than outerWidth is cleared with ResetSegments instead.
        /// </summary>
        protected void DmDt(OffsetCurve curvesIn, double outerWidth)
        {
            OffsetSegment curve = null;
            Axqg refPoint = null;
            IEnumerable<OffsetSegment> curves = curvesIn.GetBaseNodesWithMargin(0);
            vxqL vector = FindPointFromStart(outerWidth, ref refPoint, ref curve, ref curves);
            if (vector.IsNaN())
            {
                ResetSegments(curves);
            }
            else
            {
                qxug.jxuU.PWq7(curves, 0, curve, vector, refPoint);
            }

            // The backward search indexes by position, so the sequence is first copied into a
            // list. refPoint and curve are reused here. FindPointFromEnd overwrites both whenever
            // it finds a point.
            List<OffsetSegment> backwardCurves = curvesIn.GetMarginNodesWithMargin(0).ToList();
            vector = FindPointFromEnd(outerWidth, ref refPoint, ref curve, ref backwardCurves);
            if (vector.IsNaN())
            {
                ResetSegments(backwardCurves);
                return;
            }
            qxug.jxuU.vWqo(backwardCurves, 0, curve, vector, refPoint);
        }

        /// <summary>
        /// Counterpart of DmDt, used at the start: margin nodes are measured forward and base nodes
        /// backward.
        /// </summary>
        protected void gmDh(OffsetCurve curvesIn, double outerWidth)
        {
            OffsetSegment curve = null;
            Axqg refPoint = null;
            IEnumerable<OffsetSegment> curves = curvesIn.GetMarginNodesWithMargin(0);
            vxqL vector = FindPointFromStart(outerWidth, ref refPoint, ref curve, ref curves);
            if (vector.IsNaN())
            {
                ResetSegments(curves);
            }
            else
            {
                qxug.jxuU.PWq7(curves, 0, curve, vector, refPoint);
            }

            List<OffsetSegment> backwardCurves = curvesIn.GetBaseNodesWithMargin(0).ToList();
            vector = FindPointFromEnd(outerWidth, ref refPoint, ref curve, ref backwardCurves);
            if (vector.IsNaN())
            {
                ResetSegments(backwardCurves);
                return;
            }
            qxug.jxuU.vWqo(backwardCurves, 0, curve, vector, refPoint);
        }

        /// <summary>
        /// For each segment this clears the first entries of Joins and Offsets and sets TWtv[0] to
        /// vxqL.NaN. The enumerator is disposed even if an exception is thrown.
        /// </summary>
        private void ResetSegments(IEnumerable<OffsetSegment> myEnu)
        {
            IEnumerator<OffsetSegment> enumerator = myEnu.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    OffsetSegment current = enumerator.Current;
                    // Both search methods read a null Joins[0] as a segment with no join piece.
                    current.Joins[0] = null;
                    current.Offsets[0] = null;
                    current.Points[0] = vxqL.NaN;
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
        }

        /// <summary>
        /// This subtracts segment lengths in order until the remaining length falls inside one
        /// piece, then returns the point at that fraction of the piece. If the total is shorter
        /// than currLen, it returns vxqL.NaN and leaves the ref outputs unchanged.
        /// </summary>
        private static vxqL FindPointFromStart(double currLen, ref Axqg refPoint, ref OffsetSegment foundSegment, ref IEnumerable<OffsetSegment> myEnu)
        {
            vxqL result = vxqL.NaN;
            foreach (OffsetSegment segment in myEnu)
            {
                // Example: Offsets lengths 3 then 5, no joins, currLen 4. The first piece leaves
                // 1, and the second returns its point at 1/5 = 0.2. An empty sequence returns NaN.
                double length = segment.Offsets[0].Length();
                if (length < currLen)
                {
                    currLen -= segment.Offsets[0].Length();
                }
                else
                {
                    result = segment.Offsets[0].XCxR(currLen / length);
                    refPoint = segment.Offsets[0];
                    foundSegment = segment;
                    return result;
                }

                // A segment whose Joins[0] is null has only its Offsets piece, so the walk moves
                // straight on to the next segment.
                if (segment.Joins[0] == null)
                {
                    continue;
                }

                if (length < currLen)
                {
                    currLen -= segment.Joins[0].Length();
                }
                else
                {
                    // The fraction here is still divided by the Offsets piece's length.
                    result = segment.Joins[0].XCxR(currLen / length);
                    refPoint = segment.Joins[0];
                    foundSegment = segment;
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// This is the mirror of FindPointFromStart. It walks from the last segment backward and
        /// checks the Joins piece before the Offsets piece. Its fraction counts from the far end, t = 1
        /// − remaining / length.
        /// </summary>
        private static vxqL FindPointFromEnd(double currLen, ref Axqg refPoint, ref OffsetSegment foundSegment, ref List<OffsetSegment> myEnu)
        {
            vxqL result = vxqL.NaN;
            // Example: a last segment with Offsets length 5, no join and currLen 2 gives t = 1 −
            // 2/5 = 0.6. That point lies 2 units from the piece's far end.
            for (int i = myEnu.Count - 1; i >= 0; i--)
            {
                OffsetSegment segment = myEnu[i];
                double length = segment.Offsets[0].Length();
                // Segments without a join go straight to the Offsets check.
                if (segment.Joins[0] != null)
                {
                    if (length < currLen)
                    {
                        currLen -= segment.Joins[0].Length();
                    }
                    else
                    {
                        double t = 1.0 - currLen / length;
                        result = segment.Joins[0].XCxR(t);
                        refPoint = segment.Joins[0];
                        foundSegment = segment;
                        return result;
                    }
                }

                if (length < currLen)
                {
                    currLen -= segment.Offsets[0].Length();
                }
                else
                {
                    double t2 = 1.0 - currLen / length;
                    result = segment.Offsets[0].XCxR(t2);
                    refPoint = segment.Offsets[0];
                    foundSegment = segment;
                    return result;
                }
            }
            return result;
        }
    }
}
