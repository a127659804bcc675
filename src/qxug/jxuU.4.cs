/*
 * Builds the contour lists that cover the overlaps where neighbouring offset curves meet, and
 * offsets curve groups by a line thickness. RemoveOverlaps and _混合缓存 both take the wWTS values of
 * the first and last curve and pass them to zWqd (and _混合缓存 also to eWq9) with 1 and then 0,
 * before reading a contour back from MWqN. _混合缓存 uses KWqv to find runs of LmUt curves, builds one
 * closed contour per run with GenerateOverlapContour or Union_1, and adds the results to the
 * caller's lists. AdjustContours and OffsetContours change the OffsetCurve objects of each group
 * in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LxAn;
using XxAm;
using Oxq5;
using lxqe;
using Quaratia.Platform.Drawing;

namespace qxug
{
    public partial class jxuU
    {
        private void RemoveOverlaps(OffsetCurve[] shapeIndex, bool isContour, List<OffsetCurve> lines, List<List<Axqg>> differenceContours)
        {            
            // A contour is recorded in OW4T and, with a trailing null entry, in xW4M, and skips
            // all overlap processing.
            if (isContour)
            {
                xW4M.Add(lines.Select(a => (xxAf)a).Concat(new xxAf[] { null }).ToList());
                OW4T.Add(lines.Select(a => (xxAf)a).ToList());
                return;
            }

            var a_l = lines.Last().wWTS;
            var a_f = lines.First().wWTS;

            // The call with 1 comes before the call with 0, matching the order used in _混合缓存.
            zWqd(shapeIndex, a_l, a_f, 1);
            zWqd(shapeIndex, a_l, a_f, 0);


            var l = MWqN(shapeIndex, a_f, a_l);
            // When MWqN yields nothing, UWqy is not called and the lines are not added to OW4T.
            if (!l.Any()) return;

            UWqy(lines, differenceContours, eWuL(), l);
            
            OW4T.Add(lines.Select(a => (xxAf)a).ToList());
        }

        private void _混合缓存(OffsetCurve[] shapeIndex, List<OffsetCurve> lines, List<List<Axqg>> resultShapes, List<List<Axqg>> differenceContours)
        {
            // eWuL is read as a flag: when set, each run's inside contour comes from
            // GenerateOverlapContour on side 0 instead of Union_1.
            var fillRule = eWuL();
            var line = lines.Last().wWTS;
            var firstLine = lines.First().wWTS;
            zWqd(shapeIndex, line, firstLine, 1);
            zWqd(shapeIndex, line, firstLine, 0);
            eWq9(shapeIndex, line, firstLine, 1);
            eWq9(shapeIndex, line, firstLine, 0);
            List<List<Axqg>> differenceContourOverlaps = new List<List<Axqg>>();
            List<List<Axqg>> insideContours = new List<List<Axqg>>();
            List<List<Axqg>> differenceContourLineCaps = new List<List<Axqg>>();

            // Each entry is a run of LmUt curves, held as wWTS values that are used below as
            // indexes into shapeIndex.
            var multipleLinesIndex = KWqv(lines);
            var ls = LWqA().LineEnds;
            // Line caps are added only if at least one of the two line-end settings is not None.
            var hasLineEnds = !G2e.a2K.None(ls.fWDR) || !G2e.a2K.None(ls.fWDx);
            List<List<Axqg>> contour;
            foreach (var item in multipleLinesIndex)
            {
                var nLines = item.Select(i => shapeIndex[i]).ToList();
                if (hasLineEnds) AddLineCaps(nLines, ls, differenceContourLineCaps);
                if (fillRule)
                {
                    var c = GenerateOverlapContour(nLines, 0, UW4B, qW4W.Width + xW40);
                    if (c != null) insideContours.Add(c);
                    continue;
                }

                var contours = new List<List<Axqg>>();
                Union_1(nLines, contours, true);
                insideContours.AddRange(contours);
            }
            fWqH<Axqg>(ref insideContours);

            foreach (var item in multipleLinesIndex)
            {
                // The same runs are traced again on side 1 to build the overlap contours that are
                // combined with the main contour below.
                var c = GenerateOverlapContour(item.Select(i => shapeIndex[i]).ToList(), 1, UW4B, qW4W.Width + xW40);
                if (c != null) differenceContourOverlaps.Add(c);
            }
                
            var lineCounter = new List<List<Axqg>>();
            lineCounter.Add(MWqN(shapeIndex, firstLine, line));
            contour = lineCounter;

            List<List<Axqg>> result;
            // When the value RTqu computes from the side values of the LmUt curves is zero within
            // 1e-05, the MWqN contour is used as it is, without the omLT and zmLz passes.
            if (global::Shared.Numerics.NumberExtensions.IsZero(Wgh.zgc.RTqu<double>(lines.Where(a => a.LmUt).Select(a => (double)a.side)), 1e-05))
            {
                result = new List<List<Axqg>>(contour);
            }
            else
            {
                fWqH<Axqg>(ref contour);
                BWqV<Axqg>(contour);
                List<List<Axqg>> differenceContourOverlapIncludingLineCaps;
                if (contour.Any())
                {
                    differenceContourOverlapIncludingLineCaps = rx7U.Jx7X.omLT(contour);
                    fWqH<Axqg>(ref differenceContourOverlapIncludingLineCaps);
                    BWqV<Axqg>(differenceContourOverlapIncludingLineCaps);
                }
                else
                    differenceContourOverlapIncludingLineCaps = new List<List<Axqg>>();
                fWqH<Axqg>(ref differenceContourOverlaps);
                BWqV<Axqg>(differenceContourOverlaps);
                List<List<Axqg>> differenceContourOverlapIncludingLineCaps2;
                if (differenceContourOverlaps.Any())
                {
                    differenceContourOverlapIncludingLineCaps2 = rx7U.Jx7X.omLT(differenceContourOverlaps);
                    fWqH<Axqg>(ref differenceContourOverlapIncludingLineCaps2);
                    BWqV<Axqg>(differenceContourOverlapIncludingLineCaps2);
                }
                else
                    differenceContourOverlapIncludingLineCaps2 = new List<List<Axqg>>();
                // If the main contour is empty after omLT, the result is empty; if only the
                // overlaps are empty, the main contour is used; otherwise the two are combined by
                // zmLz.
                if (!differenceContourOverlapIncludingLineCaps.Any())
                    result = new List<List<Axqg>>();
                else if (!differenceContourOverlapIncludingLineCaps2.Any())
                    result = differenceContourOverlapIncludingLineCaps;
                else
                    result = rx7U.Jx7X.zmLz<Axqg>(differenceContourOverlapIncludingLineCaps, differenceContourOverlapIncludingLineCaps2, false);
            }

            if (result != null)
            {
                // Lists that hold only empty contours are not added to resultShapes.
                if (result.Any(a => a.Count > 0)) resultShapes.AddRange(result);
            }

            // Inside contours and line caps are added to differenceContours whichever branch
            // produced the result.
            differenceContours.AddRange(insideContours);
            differenceContours.AddRange(differenceContourLineCaps);
        }

        /// <summary>
        /// Walks the lines as a ring, starting at the first line, with the last line treated as its
        /// predecessor. Collection starts at the first LmUt line whose predecessor is not LmUt, and
        /// the walk stops on returning to that line, so a run that wraps past the end stays in one
        /// group. Example: flags T,F,T,T,F give groups [w0] and [w2,w3]; flags T,F,T give the
        /// single group [w2,w0]. If no line is LmUt, the result is empty.
        /// </summary>
        public static List<List<int>> KWqv<gxuI>(List<gxuI> lines) where gxuI : xxAf
        {
            var map = new List<List<int>>();
            var prevLine = lines.Last();
            bool starting = false;
            var multipleLines = new List<int>();
            xxAf end = null;
            var thisLine = lines.First();
            int n = 0;
            if (lines.Any(a => a.LmUt))
            {
                // end is null until a run start is found, so the first comparison always passes.
                while (thisLine != end)
                {
                    if (thisLine.LmUt)
                    {
                        if (!starting && !prevLine.LmUt)
                        {
                            end = (xxAf)thisLine;
                            starting = true;
                        }

                        if (starting)
                            multipleLines.Add(thisLine.wWTS);
                    }

                    // A run closes when an LmUt line is followed by a non-LmUt one; an empty run
                    // is not added to the map.
                    if (!thisLine.LmUt && prevLine.LmUt)
                    {
                        if (multipleLines.Any()) map.Add(multipleLines);
                        multipleLines = new List<int>();
                    }

                    prevLine = thisLine;
                    // The index wraps from the last line back to 0.
                    n = n == lines.Count - 1 ? 0 : n + 1;
                    thisLine = lines[n];
                }
            }
            return map;
        }

        /// <summary>
        /// Each curve's links are built from a dash pattern set up with qW4W at width qW4W.Width +
        /// xW40, before DWtQ writes the merged contours into c.
        /// </summary>
        private void Union_1(List<OffsetCurve> a, List<List<Axqg>> c, bool isclose)
        {
            var d = new vxq8.LineDashPattern();
            d.ApplyPattern(qW4W, qW4W.Width + xW40);
            foreach (var item in a) item.links = kxqu.uxqq.TWtq(item, d);
            kxqu.uxqq.DWtQ(a, c, isclose);
        }

        /// <summary>
        /// Joins the two QWqu traces into one loop: the first trace, a segment from its end to the
        /// start of the second trace, the second trace, then a segment back to the start of the
        /// first. It returns null if either trace is empty.
        /// </summary>
        internal static List<Axqg> GenerateOverlapContour(List<OffsetCurve> a, int i, LineJoin b, double c)
        {
            var r = new List<Axqg>();

            var s = QWqu(a, false, false, i, b);
            var s1 = QWqu(a, true, false, i, b);
            
            if (!s.Any() || !s1.Any()) return null;

            var e1 = DrawCap(s.Last(), s1.First(), c / 2);
            var e2 = DrawCap(s1.Last(), s.First(), c / 2);
            
            r.AddRange(s);
            r.AddRange(e1);
            r.AddRange(s1);
            r.AddRange(e2);

            return r;
        }

        /// <summary>
        /// Returns a single txql segment running from p0's VWT5 to p1's kWTe; both arguments must
        /// be mxqK instances or the casts throw.
        /// </summary>
        private static IEnumerable<Axqg> DrawCap(object p0, object p1, double thickness)
        {
            return new List<Axqg>() { new NxqP.txql(((mxqK)p0).VWT5, ((mxqK)p1).kWTe) };
        }

        internal static void AdjustContours(ref List<List<OffsetCurve>> contour, bool isClosed, double lineThickness, double overlapSpace)
        {
            // When qWqw reports an opening thickness, margin nodes are still attached, but the
            // group is neither offset nor renumbered.
            bool isOpening = qWqw(lineThickness);
            foreach (var positiveContour in contour)
            {
                bool hasMultipleLines = positiveContour.Any(a => a.LmUt);
                // The array holds the same curve objects as the list, so the offsets below change
                // the curves in the contour.
                var shapeIndex = positiveContour.ToArray();
                var contourSegmentOffsetValues = new int[shapeIndex.Length];

                for (var k = 0; k < shapeIndex.Length; k++)
                {
                    var shape = shapeIndex[k];
                    shape.AttachMarginNodes(shape, 2);
                    contourSegmentOffsetValues[k] = shape.side;
                }

                if (isOpening) continue;

                if (hasMultipleLines || isClosed)
                {
                    // Closed or multi-line groups are offset about the centre, and the second
                    // distance subtracts the overlap twice. Example: thickness 3 and overlap 1
                    // give {3, 1}, while overlap 2 is clamped to {3, 0}.
                    var negativeSpace = new[] { lineThickness, Math.Max(0d, lineThickness - 2d * overlapSpace) };
                    Txq7.OffsetSegment.OffsetGroupsCentered(shapeIndex, negativeSpace, contourSegmentOffsetValues[0] != -1);
                }
                else
                {
                    // Open single-line groups subtract the overlap once, so thickness 3 and
                    // overlap 1 give {3, 2}.
                    var positiveSpace = new[] { lineThickness, Math.Max(0d, lineThickness - overlapSpace) };
                    Txq7.OffsetSegment.OffsetGroups(shapeIndex, positiveSpace, contourSegmentOffsetValues[0] == 1);
                }
                // Nodes are numbered only after offsetting, so the numbers reflect the offset
                // geometry.
                OffsetCurve.NumberNodes(shapeIndex);
            }
        }

        internal static void OffsetContours(ref List<List<OffsetCurve>> contour, bool isClosed, double lineThickness, double overlapSpace)
        {
            bool isOpening = qWqw(lineThickness);
            foreach (var positiveContour in contour)
            {
                bool hasMultipleLines = positiveContour.Any(a => a.LmUt);
                var copyContour = positiveContour.ToArray();
                var contourSegmentOffsetValues = new int[copyContour.Length];

                for (var k = 0; k < copyContour.Length; k++)
                {
                    var shape = copyContour[k];
                    contourSegmentOffsetValues[k] = shape.side;
                    // The distance is negative for side 1 and positive for side -1. Example:
                    // thickness 2 on side 1 passes -2.
                    shape.ComputeCriticalParameters(lineThickness * -1d * shape.side);
                    // Margin points are attached after the critical parameters have been computed.
                    shape.AttachMarginPoints(shape, 2);
                }

                if (isOpening) continue;

                if (hasMultipleLines || isClosed)
                {
                    var negativeSpace = new[] { lineThickness, Math.Max(0d, lineThickness - 2d * overlapSpace) };
                    // Uses the same centred distances as AdjustContours, with the direction flag
                    // taken from the first curve's side.
                    Txq7.OffsetSegment.OffsetGroupsCentered(copyContour, negativeSpace, contourSegmentOffsetValues[0] != -1);
                }
                else
                {
                    var positiveSpace = new[] { lineThickness, Math.Max(0d, lineThickness - overlapSpace) };
                    Txq7.OffsetSegment.OffsetGroups(copyContour, positiveSpace, contourSegmentOffsetValues[0] == 1);
                }
                OffsetCurve.NumberNodes(copyContour);
            }
        }
    }
}
