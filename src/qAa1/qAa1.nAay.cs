/*
 * Holds a list of SVG elements and renders them. fAaU flattens the element tree depth-first into
 * prepared nodes. It then cuts them into consecutive runs of matching style, and each run gets at
 * most one fill and one stroke call on a PAk1. While flattening the children of mAlL nodes, xAaH
 * splits them into runs of consecutive SvgShapes, turns each shape's Filter into a start or end
 * marker, and folds redundant shapes together in MergeShapes. The fold tests whether one outline
 * sits on or around another through IsContained, HitsContour and IsNearCurve, which compare
 * point-to-curve distances with half a stroke width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using bAaI;
using SvgElements;
using Size2D = global::Geometry.Size2D;
using pA5n = global::Geometry.Rect;
using xAkU;
using SvgShapes;
using sAKn;
using oMML;
using gAlY;
using AAfl;
using Utilities.Numerics;
using AxShape;
using AAlH;
using dAPE = global::Quaratia.Geometry.Vector2D;
using hAJm;
using xAlO;
using CAed;
using zAia;
using KAKc;
using iA8Z;
using QMVN;
using BAW8;
using aAlF;

namespace qAa1
{
    /// <summary>
    /// Keeps the element list HAaE together with a size and a rectangle; the static helpers below
    /// keep no state between calls.
    /// </summary>
    public class nAay : rAaV
    {
        /// <summary>
        /// Child elements in document order; the list reference is fixed, but its contents are
        /// filled and changed from outside.
        /// </summary>
        public readonly List<SvgElement> HAaE = new List<SvgElement>();
        public Size2D KAaw;
        public pA5n dAat;
        public string RAad = "";
        public string VAam = "";

        /// <summary>
        /// Reports children as per-type counts in first-seen order, e.g. two nodes of type A and
        /// one of type B give "S[2xA, 1xB"; any exception while building the text yields "(error)".
        /// </summary>
        public override string ToString()
        {
            if (HAaE.Count == 0)
                return "(!! empty)";
            try
            {
                return
                    "S[" +
                    string.Join(", ",
                        HAaE
                        .GroupBy(node => node.GetType().Name)
                        .Select(group => group.Count().ToString() + "x" + group.Key));
            }
            catch
            {
                return "(error)";
            }
        }

        /// <summary>
        /// Stores the size and rectangle as given; HAaE starts empty, so ToString gives "(!!
        /// empty)" until elements are added.
        /// </summary>
        public nAay(Size2D a, pA5n b)
        {
            KAaw = a;
            dAat = b;
        }


        /// <summary>
        /// Draws everything under this container to g; flattening comes first, so every node is
        /// prepared and merged before grouping and painting.
        /// </summary>
        public void fAaU(PAk1 g)
        {
            var styleNodes = new List<SvgElement>();
            // Starts from this, so the walk enters HAaE; only children of mAlL nodes pass through
            // xAaH, with false, so fully covered pairs there collapse into one node.
            CollectStyleNodes(this, ref styleNodes);
            foreach (var group in GroupByStyle(styleNodes))
            {
                DrawGroup(g, group);
            }
        }

        /// <summary>
        /// Paints one style group with the first node's stroke, fill and width only, which relies
        /// on GroupByStyle having grouped just nodes of matching style; the outlines of every node
        /// in the group go along as shadows.
        /// </summary>
        static void DrawGroup(object g, List<SvgElement> nodes)
        {
            var first = nodes.First() as SvgShape;
            // A group led by a non-shape or a dAKv node has nothing to paint; it breaks into an
            // attached debugger and is skipped.
            if (first == null || first is dAKv)
            {
                System.Diagnostics.Debugger.Break();
                return;
            }

            kMMq style = first.Stroke;

            // Brushes are resolved against the first node's Bounds; a null Stroke or Fill leaves
            // the brush null, which later suppresses that pass.
            qAlB line = style?.wFct(first.Bounds);
            var lineWidth = first.StrokeWidth;

            kMMq fillStyle = first.Fill;

            qAlB fill = fillStyle?.wFct(first.Bounds);

            // Built once and shared by the fill call and the stroke call.
            var shadows = CreateShadows(nodes);
            // Fill is painted first, so a stroke lands on top of it.
            if (fill != null && !fill.IsTransparent)
            {
                var geo = fill.AFNe(first.Bounds, true);
                ((PAk1)g).YFga(geo, shadows);
            }

            // The stroke is skipped when its width is within 0.00001 of zero or NaN, or its brush
            // is missing or transparent; a width of 0.000005 therefore paints fill only.
            if (NumericExtensions.IsZero(lineWidth, 0.00001) || NumericExtensions.IsNaN(lineWidth) || line == null
                || line.IsTransparent)
                return;

            var pen = new AxLinePen(line.AFNe(first.Bounds, false), lineWidth);

            ((PAk1)g).CFgS(pen, shadows);
        }

        /// <summary>
        /// Converts each node into outlines: a text node gives one path from its OAlT path and end,
        /// with closed true and no Close; an lAlU node gives one path from its MAlA(false)
        /// adjusters, passed through WMVX and closed; an HAKN node gives one unclosed path per loop
        /// in iAKQ. Nodes of any other type add nothing.
        /// </summary>
        static List<ShapePath> CreateShadows(List<SvgElement> nodes)
        {
            var result = new List<ShapePath>();

            foreach (var node in nodes)
            {
                if (node is jAl9 text)
                {
                    text.OAlT(out var textPath, out var textEnd);

                    var spot = new XAJd(textPath, textEnd);
                    result.Add(
                        nAaq(new List<XAJd> { spot }, true, false)
                        );
                }
                else if (node is lAlU group)
                {
                    var t = CreateCurves(group.MAlA(false).ToList());

                    result.Add(nAaq(t, false, true));
                }
                else if (node is HAKN table)
                {
                    result.AddRange(table.iAKQ.Select(loop => nAaq(CreateCurves(loop), false, false)));
                }
            }

            return result;
        }

        /// <summary>
        /// Turns a ring of PathAdjusters into linked aAet curves, pairing each adjuster with its
        /// predecessor and wrapping around, so seed [A, B, C] gives pairs (C,A), (A,B), (B,C). The
        /// seed must not be empty, because Last throws on an empty list.
        /// </summary>
        static List<aAet> CreateCurves(List<PathAdjuster> seed)
        {
            var newCurves = new List<aAet>();
            var last = seed.Last();
            foreach (var p in seed)
            {
                aAet curve;
                // Without a higher segment on the predecessor, only a plain curve between the two
                // Start points is made; it is flagged UA0e false, so it is linked but dropped from
                // the result.
                if (last.HigherSegmentExists)
                {
                    curve = new aAet(last, p);
                }
                else
                {
                    curve = new aAet(last.Start, p.Start)
                    {
                        UA0e = false
                    };
                }
                newCurves.Add(curve);
                last = p;
            }


            // Linking runs over all curves before the UA0e filter, starting with the last curve
            // linking to the first, so the chain closes into a ring.
            var prev = newCurves.Last();
            foreach (var curve in newCurves)
            {
                prev.Link(curve);
                prev = curve;
            }

            return newCurves
                    .Where(curve => curve.UA0e)
                    .ToList();
        }

        /// <summary>
        /// Builds one border-box ShapePath by adding each curve's cFNd() segment in order. Null or
        /// empty input returns null. When closed is false the curves first pass through oMVg.WMVX;
        /// when true they are only cast. fadeOut decides only whether Close is called at the end.
        /// </summary>
        public static ShapePath nAaq<TCurve>(List<TCurve> curves, bool closed, bool fadeOut = true)
            where TCurve : nA8X
        {
            if (curves == null)
                return null;
            if (curves.Count == 0)
                return null;
            var _curves = !closed
                ? oMVg.WMVX(curves)
                : (IEnumerable<nA8X>)curves.Select(curve => (nA8X)curve);
            var result = new ShapePath(null, BoxModel.BorderBox);
            result.XAvW(new BoundingBox(1));

            result.BoxModel = BoxModel.BorderBox;

            result.AddSegments(
                _curves
                .Select(curve => curve.cFNd())
                .ToList()
                , false
                );

            if (fadeOut)
                result.Close();

            return result;
        }

        /// <summary>
        /// Cuts the flat list into ordered runs for DrawGroup. A node joins the current run only
        /// when both it and the node just before it are SvgShapes of the same style and its
        /// TransformedBounds gives jAuW false against every member already in the run; otherwise it
        /// opens a new run. Empty input returns an empty list. Example: same-style A, B, C where B
        /// hits A under jAuW and C hits neither give [[A], [B, C]].
        /// </summary>
        static List<List<SvgElement>> GroupByStyle(List<SvgElement> nodes)
        {
            var groups = new List<List<SvgElement>>();
            if (!nodes.Any())
                return groups;
            var first = nodes.First();

            var group = new List<SvgElement> { first };
            var matcher = first as SvgShape;
            var hasMatcher = matcher != null;
            foreach (var node in nodes.Skip(1))
            {
                var vector = node as SvgShape;
                var hasVector = vector != null;
                if (hasMatcher && hasVector && HaveSameStyle(matcher, vector)
                    && !group.Where(other => vector.TransformedBounds.jAuW(other.TransformedBounds)).Any())
                    group.Add(node);
                else
                {
                    groups.Add(group);
                    group = new List<SvgElement> { node };
                }

                // The current node becomes the comparison base whether or not it joined; each node
                // is matched against its predecessor, not the run's first node, and a non-shape
                // makes the next node start a new run.
                matcher = vector;
                hasMatcher = hasVector;
            }

            // The loop only flushes a run when it breaks, so the last open run is added here.
            groups.Add(group);
            return groups;
        }

        /// <summary>
        /// Style equality for grouping: Fill and Stroke by kMMq.KMMF, stroke width and opacity
        /// within 0.00001; both arguments must be SvgShapes or the casts throw.
        /// </summary>
        static bool HaveSameStyle(object aa, object bb)
        {
            var a = (SvgShape)aa;
            var b = (SvgShape)bb;

            return kMMq.KMMF(a.Fill, b.Fill)
                && kMMq.KMMF(a.Stroke, b.Stroke)
                && NumericExtensions.IsNear(a.StrokeWidth, b.StrokeWidth, 0.00001)
                && NumericExtensions.IsNear(a.Opacity, b.Opacity, 0.00001);
        }

        /// <summary>
        /// Depth-first flattening into styleNodes in document order. An mAlL node is expanded
        /// through xAaH over its XAls with needShapesDuplicates false, so filters and merges apply
        /// before its results are visited. An nAay node is expanded through HAaE. Any other
        /// SvgElement except dAKv is prepared and appended. Expanded containers and nodes of other
        /// types are never appended.
        /// </summary>
        static void CollectStyleNodes(object node, ref List<SvgElement> styleNodes)
        {
            if (node is mAlL rect)
            {
                foreach (var s in xAaH(rect.XAls, false))
                    CollectStyleNodes(s, ref styleNodes);
            }
            else if (node is nAay rules)
            {
                foreach (var s in rules.HAaE)
                    CollectStyleNodes(s, ref styleNodes);
            }
            else if (node is SvgElement astNode)
            {
                if (!(astNode is dAKv))
                {
                    // Each node is prepared as it is collected, before GroupByStyle and DrawGroup
                    // read its style and bounds.
                    astNode.Prepare(false);
                    styleNodes.Add(astNode);
                }
            }
        }

        /// <summary>
        /// Rewrites a node sequence: runs of consecutive SvgShapes get their filters applied and
        /// are then merged, while non-shape nodes pass through unchanged and in place. Merged runs
        /// can come back shorter, and their shapes may have changed markers, fill, stroke or
        /// alignment. withoutDups is passed on as needShapesDuplicates.
        /// </summary>
        public static IEnumerable<SvgElement> xAaH(IEnumerable<SvgElement> nodes, bool withoutDups = true)
        {
            var merged = new List<SvgElement>();

            foreach (var group in SplitByVectors(nodes).ToList())
            {
                var vectors = group.OfType<SvgShape>();
                // Runs from SplitByVectors are either all shapes or a single non-shape, so this
                // test tells the two kinds apart.
                if (vectors.Any())
                {
                    // ApplyFilters removes absorbed filter shapes from a fresh list made by
                    // ToList; MergeShapes then removes its own absorbed nodes from cloneGroup in
                    // place before it is appended.
                    var cloneGroup = ApplyFilters(vectors.ToList()).ToList();
                    MergeShapes(cloneGroup, withoutDups);
                    merged.AddRange(cloneGroup);
                }
                else
                {
                    merged.AddRange(group);
                }
            }
            return merged;
        }

        /// <summary>
        /// Keeps consecutive SvgShapes together and puts every other node in a list of its own,
        /// e.g. [S1, S2, T, S3] gives [[S1, S2], [T], [S3]]; empty input gives no lists.
        /// </summary>
        static IEnumerable<List<SvgElement>> SplitByVectors(IEnumerable<SvgElement> nodes)
        {
            var currentGroup = new List<SvgElement>();
            var result = new List<List<SvgElement>>();
            foreach (var node in nodes)
            {
                if (node is SvgShape jab)
                {
                    currentGroup.Add(jab);
                    continue;
                }

                if (currentGroup.Any())
                {
                    result.Add(currentGroup);
                    currentGroup = new List<SvgElement>();
                }

                result.Add(new List<SvgElement>() { node });
            }

            if (currentGroup.Any())
                result.Add(currentGroup);

            return result;
        }

        /// <summary>
        /// Resolves each shape's Filter against the DFch() of its own Fill; eMMv is tried first and
        /// yields a StartMarker, otherwise gMMW yields an EndMarker. The marker goes to the first
        /// unfiltered shape with equal non-null Data, and the filtered shape is then dropped. With
        /// no such partner, the filtered shape takes the marker itself and loses its Fill. The
        /// argument list is modified and returned.
        /// </summary>
        static IEnumerable<SvgShape> ApplyFilters(List<SvgShape> group)
        {
            var handled = new List<SvgShape>();

            // The enumerator walks group live, so removals wait in handled until the walk ends;
            // removing during it would make List throw InvalidOperationException.
            using (var withFilter = group.Where(x => x.Filter != null).GetEnumerator())
                while (withFilter.MoveNext())
                {
                    var backdropShapeFill = withFilter.Current.Fill.DFch();

                    if (withFilter.Current.Filter.eMMv(backdropShapeFill, out var filter))
                    {
                        var candidates = group.Where(
                            x => x.Filter == null && x.Data != null && x.Data.Equals(withFilter.Current.Data)).ToList();
                        if (candidates.Any())
                        {
                            var first = candidates.First();
                            handled.Add(withFilter.Current);
                            first.StartMarker = filter;
                        }
                        else
                        {
                            withFilter.Current.StartMarker = filter;
                            withFilter.Current.Fill = null;
                        }
                    }
                    else if (withFilter.Current.Filter.gMMW(backdropShapeFill, out filter))
                    {
                        var candidates = group.Where(
                            x => x.Filter == null && x.Data != null && x.Data.Equals(withFilter.Current.Data)).ToList();
                        if (candidates.Any())
                        {
                            var first = candidates.First();
                            handled.Add(withFilter.Current);
                            first.EndMarker = filter;
                        }
                        else
                        {
                            withFilter.Current.EndMarker = filter;
                            withFilter.Current.Fill = null;
                        }
                    }
                }

            foreach (var item in handled)
                group.Remove(item);

            return group;
        }

        /// <summary>
        /// Folds redundant shapes out of one run, in place. In a run of exactly two shapes where
        /// only one lacks a Stroke, it tests whether the stroked outline sits on or around the
        /// other; one shape then takes the other's stroke or fill. Unless that pair was fully
        /// covered, each shape with a StrokeAlignmentResolver then absorbs the first resolver-free
        /// shape with equal non-null Data.
        /// </summary>
        static void MergeShapes(List<SvgShape> nodes, bool needShapesDuplicates)
        {
            // Если количество фигур в стиле больше одной, то обрабатывать нужно по другому

            var handled = new List<SvgShape>();
            // dontMerge marks the fully covered case and also skips the resolver pass below;
            // dontDeleteDups marks the partial case.
            var dontMerge = false;
            var dontDeleteDups = false;
            if (nodes.Count == 2)
            {
                var bothLines = nodes[0] is KAKc.HAKN && nodes[1] is KAKc.HAKN;
                bool bothArrows = nodes[0] is lAlU && nodes[1] is lAlU;
                SvgShape lineConnection = null;
                SvgShape mainEntity = null;

                // Picks roles: the shape without Stroke becomes mainEntity and the other becomes
                // lineConnection. If both lack Stroke the second pass clears them, and if both
                // have one nothing is set. E.g. with nodes[0] unstroked, i=0 sets lineConnection =
                // nodes[1] and mainEntity = nodes[0].
                for (var i = 0; i < 2; i++)
                {
                    if (nodes[i].Stroke == null)
                    {
                        if (lineConnection != null)
                        {
                            mainEntity = null;
                            lineConnection = null;
                        }
                        else
                        {
                            lineConnection = nodes[1 - i];
                            mainEntity = nodes[i];
                        }
                    }
                }
                if (lineConnection != null)
                {
                    var onlyFillStyled = lineConnection.StrokeAlignmentResolver == null;
                    if (bothLines)
                    {
                        // Half the stroked shape's scaled width, e.g. 4 gives 2; IsContained then
                        // checks that every start point of the stroked outline lies about that far
                        // from some curve of the unstroked shape.
                        var lineCenter = lineConnection.ScaledStrokeWidth * 0.5;
                        var curves = KAKc.HAKN.wAKH((lineConnection as KAKc.HAKN).yAKo).ToList();
                        // The unstroked shape's curves are flattened into one list to search,
                        // while the stroked shape's curves stay grouped by contour.
                        var holes = KAKc.HAKN.wAKH((mainEntity as KAKc.HAKN).yAKo).SelectMany(c => c).ToList();
                        oMVg.UMIg<aAet>(ref curves);
                        dontMerge = IsContained(curves, holes, lineCenter);
                        // The zero-offset test, meaning the stroked outline lies on the unstroked
                        // one, is tried only when the offset test fails and lineConnection has no
                        // resolver.
                        if (!dontMerge && onlyFillStyled)
                            dontDeleteDups = IsContained(curves, holes, 0);
                    }
                    else if (bothArrows)
                    {
                        var lineCenter = lineConnection.ScaledStrokeWidth * 0.5;

                        var outer = lineConnection.Bounds;
                        var inner = mainEntity.Bounds;

                        // Arrows are compared by bounds alone: equal bounds with a non-zero half
                        // width and no resolver mean the partial case; otherwise all four edges
                        // must differ by the half width within 0.001. E.g. with width 2, outer
                        // Left 9 and inner Left 10 differ by 1 and match.
                        dontDeleteDups = !NumericExtensions.IsZero(lineCenter, 0.00001)
                                    && outer == inner
                                    && onlyFillStyled;
                        dontMerge = !dontDeleteDups
                            && NumericExtensions.IsNear(Math.Abs(outer.Left - inner.Left), lineCenter, 0.001)
                            && NumericExtensions.IsNear(Math.Abs(outer.Right - inner.Right), lineCenter, 0.001)
                            && NumericExtensions.IsNear(Math.Abs(outer.Top - inner.Top), lineCenter, 0.001)
                            && NumericExtensions.IsNear(Math.Abs(outer.Bottom - inner.Bottom), lineCenter, 0.001);
                    }

                    // Fully covered: with needShapesDuplicates the unstroked shape takes the
                    // stroke and the stroked one is dropped; otherwise the stroked shape takes the
                    // fill and the unstroked one is dropped.
                    if (dontMerge)
                    {
                        // Линия полностью покрыта
                        if (needShapesDuplicates)
                        {
                            // Outwards when the stroked bounds are wider than the unstroked ones;
                            // equal or narrower gives Inwards.
                            mainEntity.StrokeAlignment = lineConnection.Bounds.Width > mainEntity.Bounds.Width
                                ? StrokeAlignment.Outwards
                                : StrokeAlignment.Inwards;

                            // SetEffectStyle copies the stroked width first, so the doubling after
                            // it gives twice that width, e.g. 3 becomes 6.
                            SetEffectStyle(handled, mainEntity, lineConnection);

                            // x2
                            mainEntity.ScaledStrokeWidth = mainEntity.ScaledStrokeWidth * 2;
                        }
                        else
                        {
                            SetLineStyle(handled, lineConnection, mainEntity);
                        }
                    }
                    else if (dontDeleteDups)
                    {
                        // Линия частично выходит за пределы
                        SetEffectStyle(handled, mainEntity, lineConnection);
                        // In the partial case the copied stroke keeps its original width and is
                        // centered.
                        mainEntity.StrokeAlignment = StrokeAlignment.Centered;
                    }
                }
            }

            if (!dontMerge)
            {
                // ToList snapshots the resolver shapes, and absorbed partners only go into
                // handled, so nodes stays unchanged during the loop. A partner passes on its
                // markers only where withClip has none, but its Fill always replaces withClip's.
                foreach (var withClip in nodes.Where(x => x.StrokeAlignmentResolver != null).ToList())
                {
                    // Runs for every resolver shape, whether or not it finds a partner.
                    withClip.UpdateStrokeAlignment();

                    var candidates = nodes.Where(
                        x => x.StrokeAlignmentResolver == null && x.Data != null && x.Data.Equals(withClip.Data)).ToList();

                    if (candidates.Any())
                    {
                        var first = candidates.First();
                        handled.Add(first);
                        if (first.StartMarker != null && withClip.StartMarker == null)
                            withClip.StartMarker = first.StartMarker;
                        if (first.EndMarker != null && withClip.EndMarker == null)
                            withClip.EndMarker = first.EndMarker;
                        withClip.Fill = first.Fill;
                    }
                }
            }

            // Absorbed shapes are removed only here, after every loop over nodes has ended.
            foreach (var item in handled)
                nodes.Remove(item);
        }

        /// <summary>
        /// Gives filledNode the stroke and scaled width of filter and marks filter for removal;
        /// filledNode keeps its own fill.
        /// </summary>
        static void SetEffectStyle(List<SvgShape> handled, SvgShape filledNode, SvgShape filter)
        {
            handled.Add(filter);
            filledNode.ScaledStrokeWidth = filter.ScaledStrokeWidth;
            filledNode.Stroke = filter.Stroke;
        }

        /// <summary>
        /// Gives filledNode the Fill of filter and marks filter for removal; MergeShapes passes the
        /// stroked shape as filledNode, so the stroked shape survives with the unstroked shape's
        /// fill.
        /// </summary>
        static void SetLineStyle(List<SvgShape> handled, object filledNode, object filter)
        {
            handled.Add((SvgShape)filter);
            (filledNode as SvgShape).Fill = (filter as SvgShape).Fill;
        }

        /// <summary>
        /// True when every curve's mAJg point in every non-empty contour of outline is extraOffset
        /// from some curve in holes; an empty outline gives true. safe resets to 0 for each contour
        /// and is shared by ref across its points, so each search starts near the last match.
        /// </summary>
        static bool IsContained(List<List<aAet>> outline, List<aAet> holes, double extraOffset)
        {
            var result = true;
            foreach (var contour in outline)
            {
                if (contour.Any())
                {
                    // Once a point has failed, the next non-empty contour is not examined.
                    if (!result)
                        break;

                    var safe = 0;

                    // Testing contour[0] first sets result and positions safe; the loop then tests
                    // it again with &=.
                    result = HitsContour(holes, contour[0], extraOffset, ref safe);

                    foreach (var loop in contour)
                    {
                        var r = HitsContour(holes, loop, extraOffset, ref safe);
                        result &= r;
                        if (!result)
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Looks for a curve in contour near loop's mAJg point. A single curve is tested directly
        /// and leaves safe unchanged. Otherwise safe steps back once with DecrementWrap, to is one
        /// step further back, and curves are tried from safe with IncrementWrap until safe equals
        /// to. On a hit, safe stays at that index for the next call.
        /// </summary>
        static bool HitsContour(List<aAet> contour, object loop, double extraOffset, ref int safe)
        {
            var count = contour.Count;

            if (count == 1)
                return IsNearCurve(contour[0], (loop as nA8X).mAJg, extraOffset);

            NumericExtensions.DecrementWrap(count, ref safe);
            var to = safe;
            NumericExtensions.DecrementWrap(count, ref to);

            while (safe != to)
            {
                if (IsNearCurve(contour[safe], (loop as nA8X).mAJg, extraOffset))
                    return true;
                NumericExtensions.IncrementWrap(count, ref safe);
            }
            return false;
        }

        /// <summary>
        /// Tells whether p lies extraOffset from curve. The IFNm() value grown by extraOffset +
        /// 0.001 (2.001 for an offset of 2) is a quick reject. A curve with vAJI set is measured as
        /// the segment from mAJg to SAJr, which must match extraOffset within 0.001.
        /// </summary>
        static bool IsNearCurve(object curve, dAPE p, double extraOffset)
        {
            var bounds = ((nA8X)curve).IFNm() + (extraOffset + 0.001);
            if (!bounds.Contains(p))
                return false;

            if (((nA8X)curve).vAJI)
            {
                var segment = new global::Geometry.Lines.Segment(((nA8X)curve).mAJg, ((nA8X)curve).SAJr)
                {
                    Point = p
                };
                return NumericExtensions.IsNear(segment.GetDistanceToSegment(), extraOffset, 0.001);
            }

            ((aAet)curve).EA0i();
            var distance = ((aAet)curve).oAeK(p, 1, 1, 0.001, 0, 1, out var _);
            // EA0i runs before oAeK, whose result is compared with extraOffset squared and a
            // tolerance scaled by extraOffset: an offset of 2 means 4 within 0.002, and an offset
            // of 0 means a tolerance of 0.
            return NumericExtensions.IsNear(distance, extraOffset * extraOffset, 0.001 * extraOffset);
        }
    }
}
