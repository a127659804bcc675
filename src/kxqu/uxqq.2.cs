using System;
using System.Collections.Generic;
using System.Linq;
using Oxq5;
using Txq7;
using XxAm;
using Quaratia.Platform.Drawing;
using Shared.Numerics;
using vxqL = global::Geometry.Vector2D;

namespace kxqu
{
    // The link's geometry (see uxqq.cs): on the offset curves of XxAm and Txq7, which are not in the build yet.
    internal partial class uxqq
    {
        /// <summary>
        /// Ratios closer than this count as equal, so a link ending at 0.999999 still reaches the
        /// end of its node.
        /// </summary>
        private const double Tolerance = 1E-05;

        internal int FirstIndex;
        internal double StartRatio;
        internal int LastIndex;
        internal double EndRatio;

        /// <summary>
        /// Node holding the dot centre, or -1 when the walk did not reach it; only dot links use it.
        /// </summary>
        private int dotIndex = -1;
        private double dotRatio;

        /// <summary>Number of nodes of the run the link was cut from; MWtO mirrors against it.</summary>
        private int nodeCount;

        /// <summary>Dash unless the pattern says otherwise; a connector head's link is a dash.</summary>
        private IntervalType type;

        /// <summary>
        /// Cuts the curve's margin nodes into the links of the pattern's dashes (and dots), going on
        /// with the pattern where the previous curve left it and repeating it until the curve's end.
        /// Spaces give no link. A pattern with no positive length (no intervals, as an empty custom
        /// pattern gives) is drawn solid: one link over the whole curve.
        /// </summary>
        internal static List<uxqq> TWtq(OffsetCurve curve, vxq8.LineDashPattern pattern)
        {
            List<uxqq> links = new List<uxqq>();
            OffsetSegment[] nodes = curve.marginNodes;
            if (nodes == null || nodes.Length == 0)
            {
                return links;
            }
            ValueTypes.ValuePair<double, IntervalType>[] intervals = pattern.Intervals;
            if (intervals == null || !intervals.Any(x => x.First > 0.0))
            {
                links.Add(new uxqq { FirstIndex = 0, StartRatio = 0.0, LastIndex = nodes.Length - 1, EndRatio = 1.0, nodeCount = nodes.Length });
                return links;
            }
            int index = 0;
            double ratio = 0.0;
            bool isFirst = true;
            // Each pass of the for loop consumes the pattern once; the outer loop repeats it until
            // an interval runs past the curve's end. Every pass advances by the pattern's positive
            // length, so the walk ends. Only the first pass starts mid-pattern, at the interval
            // LineWidth shortened by LineDashStepWidth, where the previous curve left off.
            while (true)
            {
                for (int i = isFirst ? pattern.LineWidth : 0; i < intervals.Length; i++)
                {
                    double length = Math.Max(0.0, isFirst ? intervals[i].First - pattern.LineDashStepWidth : intervals[i].First);
                    double remaining;
                    // The dot sits at the middle of its pattern interval, measured from this
                    // link's start: interval 4 entered with 1 used gives length 3 and the dot at 1.
                    uxqq link = UWt4(index, ratio, length, nodes, length - intervals[i].First / 2.0, out remaining);
                    link.type = intervals[i].Second;
                    if (link.type == IntervalType.Dash || link.type == IntervalType.Dot && link.dotIndex >= 0)
                    {
                        links.Add(link);
                    }
                    // The pattern ran past the curve's end: the used length is written back into
                    // the pattern, so the next curve continues it; this changes the caller's pattern.
                    if (remaining > 0.0)
                    {
                        pattern.WithLine(i, true, intervals[i].First - remaining);
                    }
                    // Also ends on a NaN remainder, which a node without a length would give.
                    if (!(remaining <= 0.0))
                    {
                        return links;
                    }
                    index = link.LastIndex;
                    ratio = link.EndRatio;
                    isFirst = false;
                }
            }
        }

        /// <summary>
        /// Walks forward from startRatio of node startIndex until length is used up and returns the
        /// link over that stretch. On return remaining is 0 if the link fits, otherwise the part that
        /// ran past the last node, where the link is clamped. The dot point is found at dotPosition
        /// along the same walk.
        /// </summary>
        internal static uxqq UWt4(int startIndex, double startRatio, double length, OffsetSegment[] nodes, double dotPosition, out double remaining)
        {
            int count = nodes == null ? 0 : nodes.Length;
            remaining = length;
            double dotRemaining = dotPosition;
            bool lookForDot = dotPosition > 0.0;
            uxqq link = new uxqq { FirstIndex = startIndex, StartRatio = startRatio, nodeCount = count };
            double ratio = startRatio;
            for (int i = startIndex; i < count; i++)
            {
                double nodeLength = nodes[i].Reference.Length();
                double rest = nodeLength * (1.0 - ratio);
                if (lookForDot && rest > dotRemaining)
                {
                    // Example: length 10 entered at ratio 0.2 leaves rest 8; a dot 3 further on
                    // lies at (10 - 8 + 3) / 10 = 0.5.
                    link.dotIndex = i;
                    link.dotRatio = (nodeLength - rest + dotRemaining) / nodeLength;
                    lookForDot = false;
                }
                // Strict comparison: a link ending exactly at a node's end moves on to the next
                // node and ends there at ratio 0.
                if (rest > remaining)
                {
                    link.LastIndex = i;
                    link.EndRatio = 1.0 - (rest - remaining) / nodeLength;
                    remaining = 0.0;
                    return link;
                }
                // Every node after the first is entered at its start.
                ratio = 0.0;
                remaining -= rest;
                dotRemaining -= rest;
            }
            link.LastIndex = count - 1;
            link.EndRatio = 1.0;
            return link;
        }

        /// <summary>
        /// Mirrors the link onto the reversed run: node i becomes count - 1 - i and ratio r becomes
        /// 1 - r, with start and end swapped. A link cut along the baseNodes so lies on the
        /// marginNodes, and back.
        /// </summary>
        internal uxqq MWtO()
        {
            int last = nodeCount - 1;
            return new uxqq
            {
                FirstIndex = last - LastIndex,
                StartRatio = 1.0 - EndRatio,
                LastIndex = last - FirstIndex,
                EndRatio = 1.0 - StartRatio,
                dotIndex = dotIndex < 0 ? -1 : last - dotIndex,
                dotRatio = 1.0 - dotRatio,
                nodeCount = nodeCount,
                type = type
            };
        }

        /// <summary>
        /// Builds one closed outline per link of every curve and adds it to outlines. A link that
        /// reaches its curve's end is held and joined with the link starting the next curve, so
        /// pieces that meet across curves become one outline. When closed is set and the run's last
        /// curve ends where its first starts, the piece reaching the end is joined with the one at
        /// the start as well. Dot links give a circle.
        /// </summary>
        internal static void DWtQ(IEnumerable<OffsetCurve> curves, List<List<Axqg>> outlines, bool closed)
        {
            List<Axqg>[] pending = null;
            bool pendingIsHead = false;
            List<Axqg>[] head = null;
            OffsetCurve firstCurve = null;
            OffsetCurve previous = null;
            foreach (OffsetCurve curve in curves)
            {
                if (firstCurve == null)
                {
                    firstCurve = curve;
                }
                int count = curve.marginNodes == null ? 0 : curve.marginNodes.Length;
                uxqq first = null;
                uxqq last = null;
                foreach (uxqq link in curve.links ?? new List<uxqq>())
                {
                    if (link.type == IntervalType.Dot)
                    {
                        List<Axqg> dot = link.GetDot(curve);
                        if (dot != null)
                        {
                            outlines.Add(dot);
                        }
                        continue;
                    }
                    bool atStart = link.FirstIndex == 0 && NumberExtensions.IsZero(link.StartRatio, Tolerance);
                    bool atEnd = link.LastIndex == count - 1 && NumberExtensions.IsOne(link.EndRatio, Tolerance);
                    if (atStart && first == null)
                    {
                        first = link;
                    }
                    if (atEnd)
                    {
                        last = link;
                    }
                    if (first != link && last != link)
                    {
                        AddOutline(outlines, link.GetSides(curve));
                    }
                }

                // A held piece goes on only into a curve that starts where it ended and whose first
                // link starts at the curve's start.
                List<Axqg>[] incoming = pending;
                bool incomingIsHead = pendingIsHead;
                pending = null;
                pendingIsHead = false;
                if (incoming != null && (first == null || !Meets(previous, curve)))
                {
                    Finish(outlines, incoming, incomingIsHead, ref head);
                    incoming = null;
                }
                if (first != null)
                {
                    List<Axqg>[] piece = first.GetSides(curve);
                    // On a closed run the piece at the run's start waits for the piece at its end.
                    bool pieceIsHead = closed && curve == firstCurve;
                    if (incoming != null)
                    {
                        piece = JoinOutlines(incoming, piece);
                        pieceIsHead = incomingIsHead;
                    }
                    if (last == first)
                    {
                        pending = piece;
                        pendingIsHead = pieceIsHead;
                    }
                    else
                    {
                        Finish(outlines, piece, pieceIsHead, ref head);
                    }
                }
                if (last != null && last != first)
                {
                    pending = last.GetSides(curve);
                }
                previous = curve;
            }

            if (pending != null)
            {
                // A held piece that started the run covers it whole and is closed as it is.
                if (head != null && !pendingIsHead && Meets(previous, firstCurve))
                {
                    pending = JoinOutlines(pending, head);
                    head = null;
                }
                AddOutline(outlines, pending);
            }
            if (head != null)
            {
                AddOutline(outlines, head);
            }
        }

        private static void Finish(List<List<Axqg>> outlines, List<Axqg>[] piece, bool isHead, ref List<Axqg>[] head)
        {
            if (isHead)
            {
                head = piece;
            }
            else
            {
                AddOutline(outlines, piece);
            }
        }

        private static bool Meets(OffsetCurve before, OffsetCurve after)
        {
            return before != null && after != null && (before.VWT5 - after.kWTe).LengthSquared() < 1E-06;
        }

        /// <summary>
        /// The link's two sides: [0] walks forward along the margin nodes' offsets, [1] walks back
        /// along the base nodes' offsets, the other side of the stroke. Null when the link has no
        /// length or either side has nothing.
        /// </summary>
        private List<Axqg>[] GetSides(OffsetCurve curve)
        {
            if (curve.baseNodes == null)
            {
                return null;
            }
            List<Axqg> forwards = GetSide(curve.marginNodes);
            List<Axqg> backwards = MWtO().GetSide(curve.baseNodes);
            if (!forwards.Any() || !backwards.Any())
            {
                return null;
            }
            return new[] { forwards, backwards };
        }

        /// <summary>
        /// Offset pieces of the nodes the link covers, in walk order and chained end to start. The
        /// end nodes are cut to the link's ratios (OffsetSegment.Trim); a join follows its offset
        /// only when the node is kept to its end; a node whose offset collapsed gives its fill point.
        /// A side of points only is one zero-length line.
        /// </summary>
        private List<Axqg> GetSide(OffsetSegment[] nodes)
        {
            List<Axqg> side = new List<Axqg>();
            int count = nodes == null ? 0 : nodes.Length;
            if (FirstIndex < 0 || LastIndex >= count || LastIndex < FirstIndex)
            {
                return side;
            }
            // Zero length link: nothing to outline.
            if (FirstIndex == LastIndex && EndRatio - StartRatio < Tolerance)
            {
                return side;
            }
            vxqL current = vxqL.NaN;
            for (int i = FirstIndex; i <= LastIndex; i++)
            {
                OffsetSegment node = nodes[i];
                double from = i == FirstIndex ? StartRatio : 0.0;
                double to = i == LastIndex ? EndRatio : 1.0;
                if (to - from >= Tolerance)
                {
                    if (node.Offsets[0] == null)
                    {
                        if (!node.Points[0].IsNaN())
                        {
                            AddPoint(side, ref current, node.Points[0]);
                        }
                    }
                    else
                    {
                        Axqg offset = node.Trim(from, to).Offsets[0];
                        if (offset != null)
                        {
                            AddPiece(side, ref current, offset);
                        }
                    }
                }
                if (node.Offsets[0] != null && node.Joins[0] != null && NumberExtensions.IsOne(to, Tolerance))
                {
                    AddPiece(side, ref current, node.Joins[0]);
                }
            }
            if (!side.Any() && !current.IsNaN())
            {
                side.Add(new NxqP.txql(current, current));
            }
            return side;
        }

        private static void AddPiece(List<Axqg> side, ref vxqL current, Axqg piece)
        {
            if (!current.IsNaN() && current != piece.kWTe)
            {
                side.Add(new NxqP.txql(current, piece.kWTe));
            }
            side.Add(piece);
            current = piece.VWT5;
        }

        private static void AddPoint(List<Axqg> side, ref vxqL current, vxqL point)
        {
            if (!current.IsNaN() && current != point)
            {
                side.Add(new NxqP.txql(current, point));
            }
            current = point;
        }

        /// <summary>
        /// A circle at the dot's point on the reference, as wide as the stroke: its radius is the
        /// node's offset distance. Null when the dot was not reached.
        /// </summary>
        private List<Axqg> GetDot(OffsetCurve curve)
        {
            if (dotIndex < 0 || curve.marginNodes == null || dotIndex >= curve.marginNodes.Length)
            {
                return null;
            }
            OffsetSegment node = curve.marginNodes[dotIndex];
            double radius = node.Distances[0];
            if (radius < Tolerance)
            {
                return null;
            }
            return Kxq3.kxqV.uW0D(node.Reference.XCxR(dotRatio), radius, false);
        }

        /// <summary>
        /// Closes forwards and backwards into one loop by linking their ends. Sides that are only a
        /// point add no segment of their own.
        /// </summary>
        private static void AddOutline(List<List<Axqg>> outlines, List<Axqg>[] sides)
        {
            if (sides == null)
            {
                return;
            }
            List<Axqg> forwards = sides[0];
            List<Axqg> backwards = sides[1];
            vxqL forwardsStart = forwards.First().kWTe;
            List<Axqg> outline = Chain(forwards, backwards);
            vxqL end = backwards.Last().VWT5;
            if (end != forwardsStart)
            {
                outline.Add(new NxqP.txql(end, forwardsStart));
            }
            outline.RemoveAll(x => x.kWTe == x.VWT5);
            if (outline.Any())
            {
                outlines.Add(outline);
            }
        }

        /// <summary>
        /// Appends later after earlier: forwards run earlier then later, backwards run later then
        /// earlier, each with a link only where the ends differ.
        /// </summary>
        private static List<Axqg>[] JoinOutlines(List<Axqg>[] earlier, List<Axqg>[] later)
        {
            if (earlier == null)
            {
                return later;
            }
            if (later == null)
            {
                return earlier;
            }
            return new[] { Chain(earlier[0], later[0]), Chain(later[1], earlier[1]) };
        }

        /// <summary>
        /// first then second, with a line from first's end to second's start where they differ.
        /// Zero-length pieces are dropped, unless nothing else is left.
        /// </summary>
        private static List<Axqg> Chain(List<Axqg> first, List<Axqg> second)
        {
            List<Axqg> result = first.Where(x => x.kWTe != x.VWT5).ToList();
            vxqL end = first.Last().VWT5;
            vxqL start = second.First().kWTe;
            if (end != start)
            {
                result.Add(new NxqP.txql(end, start));
            }
            result.AddRange(second.Where(x => x.kWTe != x.VWT5));
            if (!result.Any())
            {
                result.Add(new NxqP.txql(start, start));
            }
            return result;
        }
    }
}
