/*
 * Turns chains of nA0X.BA0W segments into offset outlines and draws them. iMVh and kMVo prepare
 * each segment's row data and assign width pairs per path. pMVQ walks one chain in one direction,
 * appending each segment's offset curves and bridging gaps between consecutive pieces with
 * AddJoin. WMVd runs pMVQ in both directions and links the two sides with straight caps into one
 * loop. The instance methods pass stored or given curve lists to zMVS and DrawOutline, which
 * render them on an xAkU.PAk1 target.
 */
using Quaratia.Platform;
using System;
using System.Collections.Generic;

namespace QMVN
{
#nullable disable warnings
public partial class oMVg
{
    /// <summary>
    /// Builds one closed loop around the chain. It takes the forward side, then a cap at the far
    /// end, then the backward side, then a cap back to the forward side's first curve. It returns
    /// null when either side fails the yV7Q test.
    /// </summary>
    internal static List<global::PathGeometry.PathSegment> WMVd(List<nA0X.BA0W> segments, int displacementIndex, Quaratia.Platform.Drawing.LineJoin lineJoin, double width)
    {
        List<global::PathGeometry.PathSegment> outline = new List<global::PathGeometry.PathSegment>();
        List<global::PathGeometry.PathSegment> forward = pMVQ(segments, false, false, displacementIndex, lineJoin);
        List<global::PathGeometry.PathSegment> backward = pMVQ(segments, true, false, displacementIndex, lineJoin);
        if (!eVaz.mVap.yV7Q<global::PathGeometry.PathSegment>(forward) || !eVaz.mVap.yV7Q<global::PathGeometry.PathSegment>(backward))
        {
            return null;
        }

        // Each cap runs from where one side ends to where the other begins, so the four pieces
        // join end to end.
        IEnumerable<global::PathGeometry.PathSegment> endCap = BuildEndCap(eVaz.mVap.Last<global::PathGeometry.PathSegment>(forward), eVaz.mVap.First<global::PathGeometry.PathSegment>(backward), width / 2d);
        IEnumerable<global::PathGeometry.PathSegment> startCap = BuildEndCap(eVaz.mVap.Last<global::PathGeometry.PathSegment>(backward), eVaz.mVap.First<global::PathGeometry.PathSegment>(forward), width / 2d);
        outline.AddRange(forward);
        outline.AddRange(endCap);
        outline.AddRange(backward);
        outline.AddRange(startCap);
        return outline;
    }

    /// <summary>
    /// Adds a single straight line from the end point (SAJr) of the last curve to the start point
    /// (mAJg) of the next. Both arguments must be iA8Z.nA8X instances, or the casts throw.
    /// </summary>
    private static IEnumerable<global::PathGeometry.PathSegment> BuildEndCap(global::PathGeometry.PathSegment from, global::PathGeometry.PathSegment to, double radius)
    {
        List<global::PathGeometry.PathSegment> cap = new List<global::PathGeometry.PathSegment>();
        cap.Add(new hAJm.XAJd(((iA8Z.nA8X)from).SAJr, ((iA8Z.nA8X)to).mAJg));
        return cap;
    }

    /// <summary>
    /// Builds rows for every segment of every path and records each segment's side, unless jMVj
    /// rejects the stroke width. In that case it still builds the rows but skips width assignment
    /// and margin numbering. The segments are changed in place; the list itself is not replaced.
    /// </summary>
    internal static void iMVh(ref List<List<nA0X.BA0W>> paths, bool forceInset, double strokeWidth, double inset)
    {
        bool skip = jMVj(strokeWidth);
        foreach (List<nA0X.BA0W> path in paths)
        {
            // Computed before the rows are built, so the predicate sees each segment's state
            // before BuildSegmentRows runs.
            bool matches = eVaz.mVap.AV7e<nA0X.BA0W>(path, new LVaf.gVah<nA0X.BA0W, bool>(bvb.nyv.obf));
            nA0X.BA0W[] segments = path.ToArray();
            int[] directions = new int[segments.Length];
            for (int k = 0; k < segments.Length; k++)
            {
                nA0X.BA0W segment = segments[k];
                segment.BuildSegmentRows(segment, 2);
                directions[k] = segment.side;
            }

            // The rows above are built even when skip is set. Only width assignment and numbering
            // are skipped.
            if (skip)
            {
                continue;
            }

            // When not skipped, the path must have at least one segment, because directions[0] is
            // read. The non-short-circuit | evaluates both operands, and either can select the
            // two-sided inset.
            if (matches | forceInset)
            {
                // The inset is taken from both sides and the result is clamped at zero. For
                // example, strokeWidth 4 with inset 1.5 gives 1; with inset 3 it gives -2, which
                // becomes 0.
                double inner = strokeWidth - 2d * inset;
                double[] widths = new double[] { strokeWidth, Math.Max(0d, inner) };
                CARt.FARw.BARS(segments, widths, directions[0] != -1);
            }
            else
            {
                // Here the inset is taken from one side only. strokeWidth 4 with inset 1.5 gives
                // 2.5. The flag passed below is true only when the first segment's side is exactly
                // 1.
                double inner = strokeWidth - inset;
                double[] widths = new double[] { strokeWidth, Math.Max(0d, inner) };
                CARt.FARw.hARn(segments, widths, directions[0] == 1);
            }

            nA0X.BA0W.NumberMarginRows(segments);
        }
    }

    /// <summary>
    /// Works like iMVh, except that each segment's covered range is first shifted by the stroke
    /// width against its side. It then builds split rows instead of plain rows.
    /// </summary>
    internal static void kMVo(ref List<List<nA0X.BA0W>> paths, bool forceInset, double strokeWidth, double inset)
    {
        bool skip = jMVj(strokeWidth);
        foreach (List<nA0X.BA0W> path in paths)
        {
            bool matches = eVaz.mVap.AV7e<nA0X.BA0W>(path, new LVaf.gVah<nA0X.BA0W, bool>(bvb.nyv.obg));
            nA0X.BA0W[] segments = path.ToArray();
            int[] directions = new int[segments.Length];
            for (int k = 0; k < segments.Length; k++)
            {
                nA0X.BA0W segment = segments[k];
                directions[k] = segment.side;
                // The shift is opposite to the side. For strokeWidth 2, side 1 gives -2 and side
                // -1 gives +2.
                double shift = strokeWidth * -1d * segment.side;
                // This runs before BuildSplitSegmentRows, so the split rows are built from the
                // shifted range.
                segment.UpdateCoveredRange(shift);
                segment.BuildSplitSegmentRows(segment, 2);
            }

            if (skip)
            {
                continue;
            }

            if (matches | forceInset)
            {
                double inner = strokeWidth - 2d * inset;
                double[] widths = new double[] { strokeWidth, Math.Max(0d, inner) };
                CARt.FARw.BARS(segments, widths, directions[0] != -1);
            }
            else
            {
                double inner = strokeWidth - inset;
                double[] widths = new double[] { strokeWidth, Math.Max(0d, inner) };
                CARt.FARw.hARn(segments, widths, directions[0] == 1);
            }

            nA0X.BA0W.NumberMarginRows(segments);
        }
    }

    /// <summary>
    /// Produces one side of the outline. With invert false the segments are walked front to back;
    /// with invert true, back to front. Every segment's offset curves are computed up front by
    /// offsetter.ocs, and segments whose curves fail yV7Q are passed over. If every segment fails,
    /// the result is an empty list.
    /// </summary>
    internal static List<global::PathGeometry.PathSegment> pMVQ(List<nA0X.BA0W> segments, bool invert, bool includeFirstJoin, int displacementIndex, Quaratia.Platform.Drawing.LineJoin lineJoin)
    {
        bvh offsetter = new bvh();
        offsetter.invert = invert;
        offsetter.displacementIndex = displacementIndex;
        List<global::PathGeometry.PathSegment> result = new List<global::PathGeometry.PathSegment>();
        int count = segments.Count;
        bool miter = lineJoin == Quaratia.Platform.Drawing.LineJoin.Miter;
        double offset = 0d;
        bool forceRound = false;
        nA0X.BA0W previous = null;
        // The offsetter carries invert and displacementIndex into ocs. The curves are materialised
        // once here and reused by both loops below.
        List<global::PathGeometry.PathSegment>[] offsetCurves = eVaz.mVap.eVCO<List<global::PathGeometry.PathSegment>>(eVaz.mVap.Select<nA0X.BA0W, List<global::PathGeometry.PathSegment>>(segments, new LVaf.gVah<nA0X.BA0W, List<global::PathGeometry.PathSegment>>(offsetter.ocs)));
        int previousIndex = -1;

        // Searches against the walk direction, so previous is seeded with the last segment the
        // main loop will visit. The t == 0 join therefore links the end of the chain to its start,
        // and it is emitted only when includeFirstJoin is set.
        for (int r = 0; r < count; r++)
        {
            int index = invert ? r : count - 1 - r;
            if (eVaz.mVap.yV7Q<global::PathGeometry.PathSegment>(offsetCurves[index]))
            {
                previous = segments[index];
                previousIndex = index;
                // The offset is read once, from this seed segment, and is never updated. Every
                // join in the walk uses it as the round-join radius.
                offset = invert
                    ? eVaz.mVap.First<CARt.FARw>(previous.marginRows).uAR8[displacementIndex]
                    : eVaz.mVap.First<CARt.FARw>(previous.segmentRows).uAR8[displacementIndex];
                break;
            }
        }

        for (int t = 0; previous != null && t < count; t++)
        {
            global::Quaratia.Geometry.Vector2D tangent;
            global::Quaratia.Geometry.Vector2D joinPoint;
            global::Quaratia.Geometry.Vector2D displacement = global::Quaratia.Geometry.Vector2D.NaN;
            // This index order is the reverse of the seeding loop above.
            int index = invert ? count - 1 - t : t;
            nA0X.BA0W segment = segments[index];
            if (!eVaz.mVap.yV7Q<global::PathGeometry.PathSegment>(offsetCurves[index]))
            {
                continue;
            }

            // The gap to be bridged runs from the end of the last emitted piece to the start of
            // the current one.
            global::Quaratia.Geometry.Vector2D previousEnd = eVaz.mVap.Last<global::PathGeometry.PathSegment>(offsetCurves[previousIndex]).SAJr;
            if (invert)
            {
                if (previous.UA0e)
                {
                    displacement = previous.headVectors[displacementIndex];
                }
                if (miter)
                {
                    // Only miter joins are checked. A near reversal forces a round join for this
                    // step, and the check is repeated on every visited segment.
                    forceRound = IsNearlyReversed(previous.iFNH(0d), segment.iFNH(1d));
                }
                // In the reverse walk the segments meet at previous's start point, so the tangent
                // is taken from its start clearance, pointing start minus end.
                joinPoint = previous.mAJg;
                hAJm.XAJd line = previous.StartClearance;
                tangent = line != null ? line.mAJg - line.SAJr : global::Quaratia.Geometry.Vector2D.NaN;
            }
            else
            {
                if (previous.UA0e)
                {
                    displacement = previous.tailVectors[displacementIndex];
                }
                if (miter)
                {
                    forceRound = IsNearlyReversed(previous.iFNH(1d), segment.iFNH(0d));
                }
                joinPoint = previous.SAJr;
                hAJm.XAJd line = previous.EndClearance;
                tangent = line != null ? line.SAJr - line.mAJg : global::Quaratia.Geometry.Vector2D.NaN;
            }

            global::Quaratia.Geometry.Vector2D currentStart = eVaz.mVap.First<global::PathGeometry.PathSegment>(offsetCurves[index]).mAJg;
            // A join is built only when there is a real gap and a defined join point. If the end
            // and start coincide, the curves are appended directly.
            if (!previousEnd.IsNaN && previousEnd != currentStart && !joinPoint.IsNaN)
            {
                if (invert)
                {
                    hAJm.XAJd next = segments[index].EndClearance;
                    if (next != null)
                    {
                        global::Quaratia.Geometry.Vector2D direction = next.SAJr - next.mAJg;
                        if (!tangent.IsNaN)
                        {
                            global::Quaratia.Geometry.Vector2D sum = tangent + direction;
                            global::Quaratia.Geometry.Vector2D difference = tangent - direction;
                            // Blends in the current segment's clearance direction. The difference
                            // is chosen only when the squared sum, times 100, is below the squared
                            // difference, which happens when the two directions nearly cancel. For
                            // example, tangent (1,0) and direction (-1,0.05) give a sum of 0.25
                            // after scaling and a difference of about 4.0, so the difference is
                            // used.
                            tangent = sum.LengthSquared() * 100d < difference.LengthSquared() ? difference : sum;
                        }
                        else
                        {
                            tangent = direction;
                        }
                    }
                }
                else
                {
                    hAJm.XAJd next = segments[index].StartClearance;
                    if (next != null)
                    {
                        global::Quaratia.Geometry.Vector2D direction = next.mAJg - next.SAJr;
                        if (!tangent.IsNaN)
                        {
                            global::Quaratia.Geometry.Vector2D sum = tangent + direction;
                            global::Quaratia.Geometry.Vector2D difference = tangent - direction;
                            tangent = sum.LengthSquared() * 100d < difference.LengthSquared() ? difference : sum;
                        }
                        else
                        {
                            tangent = direction;
                        }
                    }
                }

                // The tangent is blended even at t == 0, but the wrap-around join is added only on
                // request.
                if (t != 0 | includeFirstJoin)
                {
                    Quaratia.Platform.Drawing.LineJoin join = forceRound ? Quaratia.Platform.Drawing.LineJoin.Round : lineJoin;
                    AddJoin(ref result, join, previousEnd, currentStart, joinPoint, offset, displacement, tangent);
                }
            }

            result.AddRange(offsetCurves[index]);
            previous = segment;
            previousIndex = index;
        }

        return result;
    }

    /// <summary>
    /// Compares the squared cosine between the two vectors with a fixed threshold, and only when
    /// their product is negative. For example, (1,0) and (-1,0) give a ratio of 1 and return true;
    /// (1,0) and (0,1) give 0 and return false.
    /// </summary>
    private static bool IsNearlyReversed(global::Quaratia.Geometry.Vector2D first, global::Quaratia.Geometry.Vector2D second)
    {
        double dot = first * second;
        if (dot < 0d)
        {
            return dot * dot / (first.LengthSquared() * second.LengthSquared()) > 0.98443603515625;
        }
        return false;
    }

    /// <summary>
    /// Appends the segments that bridge from "from" to "to" for the given join style. Any style
    /// without a case here appends nothing.
    /// </summary>
    private static void AddJoin(ref List<global::PathGeometry.PathSegment> result, Quaratia.Platform.Drawing.LineJoin lineJoin, global::Quaratia.Geometry.Vector2D from, global::Quaratia.Geometry.Vector2D to, global::Quaratia.Geometry.Vector2D center, double radius, global::Quaratia.Geometry.Vector2D displacement, global::Quaratia.Geometry.Vector2D tangent)
    {
        switch (lineJoin)
        {
            case Quaratia.Platform.Drawing.LineJoin.Miter:
            case Quaratia.Platform.Drawing.LineJoin.MiterClipped:
                // With no displacement vector, the miter falls back to a single straight line.
                // Otherwise the join passes through the displacement point.
                if (displacement.IsNaN)
                {
                    result.Add(new hAJm.XAJd(from, to));
                }
                else
                {
                    result.Add(new hAJm.XAJd(from, displacement));
                    result.Add(new hAJm.XAJd(displacement, to));
                }
                return;

            case Quaratia.Platform.Drawing.LineJoin.Bevel:
                // A bevel here runs through the join centre rather than straight across.
                result.Add(new hAJm.XAJd(from, center));
                result.Add(new hAJm.XAJd(center, to));
                return;

            case Quaratia.Platform.Drawing.LineJoin.Round:
                // With radius 0, the ratios become infinite or NaN. Both fail the 1.1 test, so a
                // straight line is used when the endpoints differ.
                double radiusSquared = radius * radius;
                global::Quaratia.Geometry.Vector2D toOffset = to - center;
                global::Quaratia.Geometry.Vector2D fromOffset = from - center;
                double toRatio = toOffset.LengthSquared() / radiusSquared;
                double fromRatio = fromOffset.LengthSquared() / radiusSquared;
                // Endpoints up to about 1.049 radii from the centre still count as on the circle.
                // Those not within 1e-5 of ratio one are projected onto it. For example, radius 2
                // with "to" at distance 2.05 gives a ratio of 1.0506, and "to" is pulled in to
                // distance 2.
                if (toRatio < 1.1 && fromRatio < 1.1)
                {
                    global::Quaratia.Geometry.Vector2D originalTo = global::Quaratia.Geometry.Vector2D.NaN;
                    if (!global::Utilities.Numerics.NumericExtensions.IsOne(toRatio, 1e-05))
                    {
                        originalTo = to;
                        to = center + toOffset / Math.Sqrt(toRatio);
                    }

                    global::Quaratia.Geometry.Vector2D originalFrom = global::Quaratia.Geometry.Vector2D.NaN;
                    if (!global::Utilities.Numerics.NumericExtensions.IsOne(fromRatio, 1e-05))
                    {
                        originalFrom = from;
                        from = center + fromOffset / Math.Sqrt(fromRatio);
                    }

                    oAJZ.dAJX arc = new oAJZ.dAJX(from, to, center, radius, true);
                    hAJm.XAJd chord = new hAJm.XAJd(from, to);
                    hAJm.XAJd tangentLine = new hAJm.XAJd(center, center + tangent);
                    // Tests where the chord meets the line from the centre along the tangent. It
                    // counts as crossing when the hit lies strictly inside the chord and behind
                    // the centre on the tangent line.
                    List<PathGeometry.Intersections.SegmentIntersection[]> intersections = chord.Intersect(tangentLine, false, true, false);
                    bool crosses = eVaz.mVap.yV7Q<PathGeometry.Intersections.SegmentIntersection[]>(intersections)
                        && intersections[0][0].Parameter > 0d
                        && intersections[0][0].Parameter < 1d
                        && intersections[0][1].Parameter < 0d;
                    // The arc is rebuilt with the false flag when the crossing test disagrees with
                    // EAJp exceeding π, and EAJp also exceeds 2.
                    if ((crosses ^ arc.EAJp() > Math.PI) && arc.EAJp() > 2d)
                    {
                        arc = new oAJZ.dAJX(from, to, center, radius, false);
                    }

                    // Short lines are added between the original and projected endpoints, around
                    // the arc, so the emitted path stays continuous.
                    if (!originalFrom.IsNaN)
                    {
                        result.Add(new hAJm.XAJd(originalFrom, from));
                    }
                    result.AddRange(arc.MAJ8());
                    if (!originalTo.IsNaN)
                    {
                        result.Add(new hAJm.XAJd(to, originalTo));
                    }
                }
                else if (from != to)
                {
                    result.Add(new hAJm.XAJd(from, to));
                }
                return;
        }
    }

    /// <summary>
    /// Sends b and c to zMVS with no third list, then draws d, e, f and g as outlines.
    /// </summary>
    public void WMVn(xAkU.PAk1 a, IEnumerable<List<global::PathGeometry.PathSegment>> b, IEnumerable<List<global::PathGeometry.PathSegment>> c, IEnumerable<List<global::PathGeometry.PathSegment>> d, IEnumerable<List<global::PathGeometry.PathSegment>> e, IEnumerable<List<CAed.aAet>> f, IEnumerable<List<CAed.aAet>> g) { zMVS(a, b, c, null); DrawOutline(a, d, e, f, g); }
    /// <summary>
    /// Draws outlines from the instance's stored curve lists.
    /// </summary>
    public void QMVe(xAkU.PAk1 a) { DrawOutline(a, aMIw, AMId, dMIm, VMIh); }
    public void VMV0(xAkU.PAk1 a) { zMVS(a, cMIE, gMIt, wMIo); }
    /// <summary>
    /// First draws shape paths built from d, at LMIe's width plus KMIQ. It then draws open paths
    /// from b and closed paths from c at width 1. Nothing built from e is used here.
    /// </summary>
    private void DrawOutline(xAkU.PAk1 a, IEnumerable<List<global::PathGeometry.PathSegment>> b, IEnumerable<List<global::PathGeometry.PathSegment>> c, IEnumerable<List<CAed.aAet>> d, IEnumerable<List<CAed.aAet>> e)
    {
        // The bvi state captures the target and this instance for the ocu delegate, which QVS4
        // receives along with a.LFgG(). The scope is disposed when the block ends.
        bvi state = new bvi();
        state.gfx = a;
        state.oct = this;
        List<AAfl.ShapePath> a2 = AAfl.ShapePath.FromCurves(d, LMIe.Width + KMIQ, HMIn);
        // The width is saved before being overridden below, and is restored at the end of the
        // block.
        double width = LMIe.Width;
        using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(state.ocu), a.LFgG()))
        {
            if (eVaz.mVap.yV7Q<AAfl.ShapePath>(a2)) { a.CFgS(LMIe, a2); }
            LMIe.Width = 1d;
            List<AAfl.ShapePath> list = eVaz.mVap.lVD1<AAfl.ShapePath>(eVaz.mVap.IV74<AAfl.ShapePath>(
                eVaz.mVap.Select<List<global::PathGeometry.PathSegment>, AAfl.ShapePath>(b, (List<global::PathGeometry.PathSegment> l) =>
                {
                    AAfl.ShapePath path = new AAfl.ShapePath();
                    path.AddSegments(l, false);
                    return path;
                }),
                eVaz.mVap.Select<List<global::PathGeometry.PathSegment>, AAfl.ShapePath>(c, (List<global::PathGeometry.PathSegment> l) =>
                {
                    AAfl.ShapePath path = new AAfl.ShapePath();
                    path.AddSegments(l, true);
                    return path;
                })));

            // The open and closed paths are drawn only when BorderVisibility is non-default,
            // CornerVisibility is not Center, and the combined list passes yV7Q. qAnO is called
            // while Width is 1.
            if (lMIY().BorderVisibility != default && lMIY().CornerVisibility != Position.Center && eVaz.mVap.yV7Q<AAfl.ShapePath>(list))
            {
                a.YFga(LMIe.qAnO(), list);
            }

            LMIe.Width = width;
        }
    }
}

}
