/*
 * Draws a selection of vector regions by reducing it to leaf regions, batching neighbouring
 * regions of equal style and painting each batch with one fill call and one stroke call. RnNv
 * drives it: CollectRegions walks nested TrV5 and crVG containers depth-first, GroupBySameStyle
 * cuts the flat list into batches, and DrawSameStyleGroup turns each batch into ShapePath objects
 * through ToRenderNodes, UnNN and BuildCurves. Group children first pass through VnNt, which may
 * pair a stroke-only shape with a fill-only shape and fold filtered or clipped shapes into
 * partners. VnNt changes the shapes it receives (brushes, fill, alignment, stroke width) as well
 * as returning a shorter list.
 */
namespace lrV7
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using MathUtilities;

    public class TrV5 : ArVF.grV1
    {
        /// <summary>
        /// Elements held by this selection. CollectRegions recurses into them and ToString
        /// summarizes them.
        /// </summary>
        public readonly List<Quaratia.View.Core.VectorElement> On0q;

        public xrnm.wrnp cn0Y;

        public DrxM.prxs wn0n;

        public string cn0c;

        public string nn0I;

        public override string ToString()
        {
            try
            {
                // An empty selection gives one fixed text, and any exception while building the
                // summary gives another (the catch below).
                if (this.On0q.Count == 0)
                {
                    return fraD.xraI.qESJ(526070);
                }

                // Elements are grouped by runtime type name through v2er, and each group becomes
                // its count, a separator and the name. For example, three elements of one type and
                // one of another give two joined entries.
                return fraD.xraI.qESJ(526088) + string.Join
                (
                    fraD.xraI.qESJ(13712),
                    FHt.jHD.Select(
                        FHt.jHD.v2er(this.On0q, static x => x.GetType().Name),
                        static x =>
                            FHt.jHD.Count(x).ToString() + fraD.xraI.qESJ(3272) + x.Key)
                );
            }
            catch
            {
                return fraD.xraI.qESJ(526118);
            }
        }

        public void RnNv(lrbk.FrbA gfx)
        {
            // Filled by CollectRegions in depth-first order, which is also the order the batches
            // are drawn in.
            var regions = new List<Quaratia.View.Core.VectorElement>();
            CollectRegions(this, ref regions);
            // Each batch from GroupBySameStyle is handed to DrawSameStyleGroup in turn, so later
            // batches paint over earlier ones.
            FHt.jHD.y21F(GroupBySameStyle(regions), sameStyleGroup => DrawSameStyleGroup(gfx, sameStyleGroup));
        }

        private static void DrawSameStyleGroup(object gfx, List<Quaratia.View.Core.VectorElement> sameStyleGroup)
        {
            // The whole group is painted with the first shape's style. This holds because
            // GroupBySameStyle only groups shapes whose fill, stroke, stroke weight and Extent
            // match.
            switch (FHt.jHD.First(sameStyleGroup) as Quaratia.View.Core.VectorShape)
            {
                // krVZ shapes are not painted here; CollectRegions already drops them. A first
                // element that is not a VectorShape goes to the default case.
                case Quaratia.View.Core.VectorShape vector when !(vector is frVa.krVZ):
                    // Both brushes are built against the first shape's Geometry; the
                    // null-conditional leaves a brush null when Line or Fill is null.
                    var strokeBrush = vector.Line?.pFWS(vector.Geometry);
                    var strokeWeight = vector.StrokeWidth;
                    var fillBrush = vector.Fill?.pFWS(vector.Geometry);
                    // The paths are built once and shared by the fill call and the stroke call.
                    var convert     = ToRenderNodes(sameStyleGroup);
                    // Fill is painted before stroke, so the stroke lies on top.
                    if (fillBrush != null && !fillBrush.IsTransparent)
                    {
                        ((lrbk.FrbA) gfx).GFQl(fillBrush.CFQa(vector.Geometry, false), convert);
                    }

                    // No stroke is drawn when the weight is within 1E-05 of zero or NaN, or the
                    // stroke brush is missing or transparent; the fill may still have been painted
                    // above.
                    if (strokeWeight.IsZero(1E-05) || strokeWeight.IsNaN() || strokeBrush == null || strokeBrush.IsTransparent)
                    {
                        break;
                    }

                    ((lrbk.FrbA) gfx).aF5G(new Rendering.Stroke(strokeBrush.CFQa(vector.Geometry, false), strokeWeight), convert);
                    break;
                default:
                    // Nothing is drawn for this batch; execution stops here only when a debugger
                    // takes the break.
                    Debugger.Break();
                    break;
            }
        }

        /// <summary>
        /// Gives one ShapePath per rectangle, one per circle and one per loop of an NrV0, in region
        /// order. Other element types add nothing, and a null from UnNN is added as it is.
        /// </summary>
        private static List<ShapeGeometry.ShapePath> ToRenderNodes(List<Quaratia.View.Core.VectorElement> regions)
        {
            var convert = new List<ShapeGeometry.ShapePath>();
            foreach (var regionSelection in regions)
            {
                switch (regionSelection)
                {
                    // The rectangle is rebuilt from the point and size that inN1 reports and
                    // passed as a one-item list with asIs true, so it is not run through icEh and
                    // the path is not closed.
                    case prVf.wrVd rectangle:
                        {
                            rectangle.inN1(out var point, out var size);
                            var shape = new BrxG.Trxq(point, size);
                            convert.Add(UnNN(FHt.jHD.B2eT(shape), true, false));
                            break;
                        }
                    // Circle curves from LnNE(false) are rebuilt by BuildCurves, run through icEh
                    // and the path is closed.
                    case rrV6.LrVH circle:
                        {
                            var loop = BuildCurves(FHt.jHD.c2ed(circle.LnNE(false)));
                            convert.Add(UnNN(loop, false, true));
                            break;
                        }
                    // Each loop in anbP becomes its own path, built like a circle but left
                    // unclosed.
                    case prVB.NrV0 hot:
                        convert.AddRange(FHt.jHD.Select(hot.anbP, static loop => UnNN(BuildCurves(loop), false, false)));
                        break;
                }
            }

            return convert;
        }

        /// <summary>
        /// Builds one curve per point, from the previous point to it, starting with last-to-first
        /// so the ring closes: points A, B, C give C→A, A→B, B→C.
        /// </summary>
        private static List<LrK2.ErKC> BuildCurves(List<prKE.frKT> points)
        {
            var rs = new List<LrK2.ErKC>();
            var previous = FHt.jHD.Last(points);
            foreach (var point in points)
            {
                LrK2.ErKC curve;
                // When the previous point has HigherSegmentExists the curve is built from both
                // points; otherwise from their onU9 values with KnDi cleared.
                if (previous.HigherSegmentExists)
                {
                    curve = new LrK2.ErKC(previous, point, -1);
                }
                else
                {
                    curve = new LrK2.ErKC(previous.onU9, point.onU9, -1)
                    {
                        KnDi = false
                    };
                }

                rs.Add(curve);
                previous = point;
            }

            // Linking starts at the last curve, so the last curve links to the first and the
            // curves form a ring.
            var previousCurve = FHt.jHD.Last(rs);
            foreach (var curve in rs)
            {
                previousCurve.Link(curve);
                previousCurve = curve;
            }

            // Curves with KnDi false, including every one built in the else branch, are left out
            // of the result, though they were already linked to their neighbours.
            return FHt.jHD.c2ed(FHt.jHD.G2Em(rs, static curve => curve.KnDi));
        }

        /// <summary>
        /// Returns null for a null or empty curve list, so callers must accept a null path.
        /// </summary>
        public static ShapeGeometry.ShapePath UnNN<TCurve>(List<TCurve> curves, bool asIs, bool refresh = true)
            where TCurve : vrx0.CrxQ
        {
            if (curves == null)
            {
                return null;
            }

            if (!FHt.jHD.F2en(curves))
            {
                return null;
            }

            // With asIs the curves are only upcast; otherwise the list is passed through icEh
            // first.
            IEnumerable<vrx0.CrxQ> triggers = asIs
                ? FHt.jHD.Select<TCurve, vrx0.CrxQ>(curves, static x => (vrx0.CrxQ) x)
                : drnJ.trno.icEh(curves);

            var  rootNode = new ShapeGeometry.ShapePath((NrVy.prKz?) null, Quaratia.Platform.BoxModel.BorderBox);
            rootNode.Snas(new NrVy.prKz(1.0));
            rootNode.BoxModel = Quaratia.Platform.BoxModel.BorderBox;
            // Each curve contributes the result of its xFQx to the path.
            rootNode.CopyPaths(FHt.jHD.c2ed(FHt.jHD.Select(triggers, static x => x.xFQx())), false);
            // Only when refresh is true is the path closed; rectangles and NrV0 loops pass false.
            if (refresh)
            {
                rootNode.ClosePath();
            }

            return rootNode;
        }

        /// <summary>
        /// Only neighbours can share a group. A region joins the current group only when it and the
        /// region just before it are both vectors of equal style, and its Derived gives VnBX with no
        /// member of the group. A non-vector always starts a new group.
        /// </summary>
        private static IEnumerable<List<Quaratia.View.Core.VectorElement>> GroupBySameStyle(List<Quaratia.View.Core.VectorElement> regions)
        {
            var list = new List<List<Quaratia.View.Core.VectorElement>>();
            // No regions give an empty list of batches.
            if (!FHt.jHD.F2en(regions))
            {
                return list;
            }

            var first = FHt.jHD.First(regions);
            var group = new List<Quaratia.View.Core.VectorElement> {first};
            var vectorLike = first as Quaratia.View.Core.VectorShape;
            // The first region has already seeded the batch, so the walk starts at the second.
            foreach (var region in FHt.jHD.b2ev(regions, 1))
            {
                var nextVectorLike = region as Quaratia.View.Core.VectorShape;
                // Style is compared with the region just before, not with the first member.
                // Example: A and B equal in style with no VnBX between them share a batch; C of
                // the same style for which VnBX holds with A starts a new one.
                if (vectorLike != null && nextVectorLike != null &&
                    HaveSameStyle(vectorLike, nextVectorLike) &&
                    !FHt.jHD.b2eI(group, other => nextVectorLike.Derived.VnBX(other.Derived)))
                {
                    group.Add(region);
                }
                else
                {
                    list.Add(group);
                    group = new List<Quaratia.View.Core.VectorElement> {region};
                }

                // Updated in both branches, so the next region is always compared with this one.
                vectorLike = nextVectorLike;
            }

            list.Add(group);
            return list;
        }

        /// <summary>
        /// Both arguments are cast without a check; GroupBySameStyle only calls this after both
        /// as-casts gave non-null.
        /// </summary>
        private static bool HaveSameStyle(object obj, object other)
        {
            var vector = (Quaratia.View.Core.VectorShape) obj;
            var otherVector = (Quaratia.View.Core.VectorShape) other;
            // The first mismatch returns false, so later properties are not compared.
            if (!MrSQ.brSm.PciS(vector.Fill, otherVector.Fill))
            {
                return false;
            }

            if (!MrSQ.brSm.PciS(vector.Line, otherVector.Line))
            {
                return false;
            }

            if (!vector.StrokeWidth.IsClose(otherVector.StrokeWidth, 1E-05))
            {
                return false;
            }

            // Stroke weight and Extent are compared with a tolerance of 1E-05. Fill and stroke are
            // compared through PciS.
            return vector.Extent.IsClose(otherVector.Extent, 1E-05);
        }

        /// <summary>
        /// Appends leaf regions in depth-first order; containers themselves are never added.
        /// </summary>
        private static void CollectRegions(object source, ref List<Quaratia.View.Core.VectorElement> regions)
        {
            switch (source)
            {
                // A group's children pass through VnNt with keepFillShapes false before recursion,
                // so merged shapes are what gets collected.
                case crV3.crVG group:
                    {
                        foreach (var regionSelection in VnNt(group.JnNe, false))
                        {
                            CollectRegions(regionSelection, ref regions);
                        }

                        return;
                    }
                case TrV5 selection:
                    {
                        foreach (Quaratia.View.Core.VectorElement region in selection.On0q)
                        {
                            CollectRegions(region, ref regions);
                        }

                        return;
                    }
                // Tested before the general VectorElement case so that krVZ regions are dropped
                // rather than collected.
                case frVa.krVZ _:
                    return;
                case Quaratia.View.Core.VectorElement region:
                    // UpdateDerivedData is called on every leaf region before it is collected.
                    region.UpdateDerivedData(false);
                    regions.Add(region);
                    return;
                // Objects of any other type add nothing.
                default:
                    return;
            }
        }

        /// <summary>
        /// Vector runs go through ApplyFilters and then MergeStrokeAndFill; each non-vector element
        /// passes through unchanged. Run order is kept, and the shapes are changed in place, not
        /// copied.
        /// </summary>
        public static IEnumerable<Quaratia.View.Core.VectorElement> VnNt(IEnumerable<Quaratia.View.Core.VectorElement> regions, bool keepFillShapes = true)
        {
            var list = new List<Quaratia.View.Core.VectorElement>();
            foreach (var run in FHt.jHD.c2ed(SplitVectorRuns(regions)))
            {
                // A run from SplitVectorRuns holds either only VectorShapes or a single non-vector
                // element, so an empty selection here marks the non-vector case.
                var vectors = FHt.jHD.S2Eh<Quaratia.View.Core.VectorShape>(run);
                if (!FHt.jHD.F2en(vectors))
                {
                    list.AddRange(run);
                }
                else
                {
                    var filtered = FHt.jHD.c2ed(ApplyFilters(FHt.jHD.c2ed(vectors)));
                    // Works on filtered in place, so the shapes it removes are absent from what is
                    // added to the result.
                    MergeStrokeAndFill(filtered, keepFillShapes);
                    list.AddRange(filtered);
                }
            }

            return list;
        }

        /// <summary>
        /// Consecutive VectorShapes form one run and each other element forms a run of its own: V1,
        /// V2, X, V3 give [V1, V2], [X], [V3].
        /// </summary>
        private static IEnumerable<List<Quaratia.View.Core.VectorElement>> SplitVectorRuns(IEnumerable<Quaratia.View.Core.VectorElement> regions)
        {
            var currentList  = new List<Quaratia.View.Core.VectorElement>();
            var runs         = new List<List<Quaratia.View.Core.VectorElement>>();

            foreach (var region in regions)
            {
                if (region is Quaratia.View.Core.VectorShape)
                {
                    currentList.Add(region);
                    continue;
                }

                if (FHt.jHD.F2en(currentList))
                {
                    runs.Add(currentList);
                    currentList = new List<Quaratia.View.Core.VectorElement>();
                }

                runs.Add(FHt.jHD.B2eT(region));
            }

            if (FHt.jHD.F2en(currentList))
            {
                runs.Add(currentList);
            }

            return runs;
        }

        /// <summary>
        /// A filtered shape that shares StyleClass with an unfiltered shape gives its filter brush to the
        /// first such shape and is removed. With no partner, the shape keeps the brush itself and
        /// loses its fill.
        /// </summary>
        private static IEnumerable<Quaratia.View.Core.VectorShape> ApplyFilters(List<Quaratia.View.Core.VectorShape> vectors)
        {
            var list = new List<Quaratia.View.Core.VectorShape>();
            // Shapes given to a partner are only queued here and removed after the loop, so the
            // list being filtered does not change while it is walked.
            foreach (var withFilter in FHt.jHD.G2Em(vectors, static x => x.Filter != null))
            {
                var brush = withFilter.Fill.VFW5();
                // hciL gives a brush for StartMarker and ncif one for EndMarker. hciL is tried first.
                if (withFilter.Filter.hciL(brush, out var filterBrush))
                {
                    var source = FHt.jHD.c2ed(FHt.jHD.G2Em(
                        vectors,
                        x => x.Filter == null && x.StyleClass != null && x.StyleClass.Equals(withFilter.StyleClass)));
                    if (FHt.jHD.F2en(source))
                    {
                        var first = FHt.jHD.First(source);
                        list.Add(withFilter);
                        first.StartMarker = filterBrush;
                    }
                    else
                    {
                        // With no partner the shape stays in the list.
                        withFilter.StartMarker = filterBrush;
                        withFilter.Fill = null;
                    }
                }
                else if (withFilter.Filter.ncif(brush, out filterBrush))
                {
                    var source = FHt.jHD.c2ed(FHt.jHD.G2Em(
                        vectors,
                        x => x.Filter == null && x.StyleClass != null && x.StyleClass.Equals(withFilter.StyleClass)));
                    if (FHt.jHD.F2en(source))
                    {
                        var first = FHt.jHD.First(source);
                        list.Add(withFilter);
                        first.EndMarker = filterBrush;
                    }
                    else
                    {
                        withFilter.EndMarker = filterBrush;
                        withFilter.Fill = null;
                    }
                }
            }

            // A shape whose filter yields neither brush is not queued and stays as it was.
            foreach (var item in list)
            {
                vectors.Remove(item);
            }

            return vectors;
        }

        /// <summary>
        /// Stroke and fill pairing is tried only when the run holds exactly two shapes; the clip
        /// handling below applies to any count.
        /// </summary>
        private static void MergeStrokeAndFill(List<Quaratia.View.Core.VectorShape> vectors, bool keepFillShape)
        {
            var  list = new List<Quaratia.View.Core.VectorShape>();
            var merge = false;
            var coincide = false;
            if (vectors.Count == 2)
            {
                var bothHot = vectors[0] is prVB.NrV0 && vectors[1] is prVB.NrV0;
                var bothCircles = vectors[0] is rrV6.LrVH && vectors[1] is rrV6.LrVH;
                Quaratia.View.Core.VectorShape stroked   = null;
                Quaratia.View.Core.VectorShape unstroked = null;
                // Trace: if only vectors[0] has no Line, stroked is vectors[1]; if both lack Line,
                // the second pass clears both, and if neither does they stay null. A pair is found
                // only when exactly one shape has no Line.
                for (var i = 0; i < 2; i++)
                {
                    if (vectors[i].Line == null)
                    {
                        if (stroked != null)
                        {
                            unstroked = null;
                            stroked = null;
                        }
                        else
                        {
                            stroked = vectors[1 - i];
                            unstroked = vectors[i];
                        }
                    }
                }

                if (stroked != null)
                {
                    if (bothHot)
                    {
                        var strokedPath = stroked as prVB.NrV0;
                        var fillPath    = unstroked as prVB.NrV0;
                        // Stroke contours stay separate, while the fill curves are flattened into
                        // one path to test against. A stroke width of 4 gives halfStroke 2.
                        var strokeContours = FHt.jHD.c2ed(prVB.NrV0.Inbk(strokedPath.KnbZ));
                        var fillCurves = FHt.jHD.c2ed(FHt.jHD.D2Eb(prVB.NrV0.Inbk(fillPath.KnbZ)));
                        var halfStroke = strokedPath.ScaledStrokeWidth * 0.5;
                        drnJ.trno.wcEC(ref strokeContours);
                        // Merge holds when every stroke curve lies at half the stroke width from
                        // the fill path.
                        merge = ContoursOnPath(strokeContours, fillCurves, halfStroke);
                        // If the outlines only lie on top of each other, the stroke is moved
                        // across as a centered stroke. This is only tried when the stroked shape
                        // has no StyleSheet.
                        if (!merge && stroked.StyleSheet == null)
                        {
                            coincide = ContoursOnPath(strokeContours, fillCurves, 0.0);
                        }
                    }
                    else if (bothCircles)
                    {
                        // Example: stroke width 2 gives halfStroke 1; stroke bounds Left 9 against
                        // fill Left 10 differ by 1, which matches within 0.001. All four sides
                        // must match for merge.
                        var halfStroke  = stroked.ScaledStrokeWidth * 0.5;
                        var strokeBounds = stroked.Geometry;
                        var fillBounds   = unstroked.Geometry;
                        // Identical bounds count as coinciding only when the stroke has width and
                        // the stroked shape has no StyleSheet.
                        coincide =
                            !halfStroke.IsZero(1E-05) && strokeBounds == fillBounds &&
                            stroked.StyleSheet == null;
                        merge = !coincide &&
                                Math.Abs(strokeBounds.Left - fillBounds.Left).IsClose(halfStroke, 0.001) &&
                                Math.Abs(strokeBounds.Right - fillBounds.Right).IsClose(halfStroke, 0.001) &&
                                Math.Abs(strokeBounds.Top - fillBounds.Top).IsClose(halfStroke, 0.001) &&
                                Math.Abs(strokeBounds.Bottom - fillBounds.Bottom).IsClose(halfStroke, 0.001);
                    }

                    switch (merge)
                    {
                        // The stroke moves onto the fill shape: Inner when the stroked shape is no
                        // wider, Outer otherwise. The copied width is then doubled, so 2 becomes
                        // 4.
                        case true when keepFillShape:
                        {
                            unstroked.Alignment = stroked.Geometry.Width <= unstroked.Geometry.Width
                                ? Quaratia.Platform.StrokeAlignment.Inner
                                : Quaratia.Platform.StrokeAlignment.Outer;
                            MoveStroke(list, unstroked, stroked);
                            unstroked.ScaledStrokeWidth *= 2.0;
                            break;
                        }
                        // Without keepFillShape the stroked shape takes the fill instead and the
                        // fill-only shape is removed.
                        case true:
                            MoveFill(list, stroked, unstroked);
                            break;
                        default:
                        {
                            if (coincide)
                            {
                                MoveStroke(list, unstroked, stroked);
                                unstroked.Alignment = Quaratia.Platform.StrokeAlignment.Centered;
                            }

                            break;
                        }
                    }
                }
            }

            // Clipped shapes take brushes and fill from the first unclipped shape with the same
            // StyleClass, and that shape is then removed. Brushes already set on the clipped shape are
            // kept.
            if (!merge)
            {
                foreach (var withClip in FHt.jHD.G2Em(vectors, static x => x.StyleSheet != null))
                {
                    // Called for every clipped shape, including those with no partner.
                    withClip.ResolveStrokeAlignment();
                    var source = FHt.jHD.c2ed(
                        FHt.jHD.G2Em(
                            vectors,
                            other => other.StyleSheet == null && other.StyleClass != null && other.StyleClass.Equals(withClip.StyleClass)));
                    if (!FHt.jHD.F2en(source))
                    {
                        continue;
                    }

                    var first = FHt.jHD.First(source);
                    // The partner is queued for removal; its markers fill only empty markers on
                    // the clipped shape, while Fill is always replaced.
                    list.Add(first);
                    if (first.StartMarker != null && withClip.StartMarker == null)
                    {
                        withClip.StartMarker = first.StartMarker;
                    }

                    if (first.EndMarker != null && withClip.EndMarker == null)
                    {
                        withClip.EndMarker = first.EndMarker;
                    }

                    withClip.Fill = first.Fill;
                }
            }

            // Removal waits until the loops end so the lists being walked do not change during
            // enumeration.
            foreach (var item in list)
            {
                vectors.Remove(item);
            }
        }

        /// <summary>
        /// Queues the source for removal and gives the target its scaled stroke width and Line; the
        /// target's own fill stays.
        /// </summary>
        private static void MoveStroke(List<Quaratia.View.Core.VectorShape> removed, object target, object source)
        {
            removed.Add((Quaratia.View.Core.VectorShape) source);
            ((Quaratia.View.Core.VectorShape) target).ScaledStrokeWidth = ((Quaratia.View.Core.VectorShape) source).ScaledStrokeWidth;
            ((Quaratia.View.Core.VectorShape) target).Line = ((Quaratia.View.Core.VectorShape) source).Line;
        }

        /// <summary>
        /// Queues the source for removal and gives its Fill to the target.
        /// </summary>
        private static void MoveFill(List<Quaratia.View.Core.VectorShape> removed, object target, object source)
        {
            removed.Add((Quaratia.View.Core.VectorShape) source);
            ((Quaratia.View.Core.VectorShape) target).Fill = ((Quaratia.View.Core.VectorShape) source).Fill;
        }

        /// <summary>
        /// True only when every curve of every non-empty contour is near the path; empty contours
        /// are skipped and no contours give true.
        /// </summary>
        private static bool ContoursOnPath(List<List<LrK2.ErKC>> contours, List<LrK2.ErKC> path, double distance)
        {
            var result = true;
            foreach (var contour in contours)
            {
                if (!FHt.jHD.F2en(contour))
                {
                    continue;
                }

                // A failed contour ends the search at the start of the next contour.
                if (!result)
                {
                    return result;
                }

                // The index carries the last match between calls within one contour and restarts
                // at 0 for each contour.
                var index = 0;
                var firstOnPath = IsNearPath(path, contour[0], distance, ref index);
                foreach (var curve in contour)
                {
                    var onPath = IsNearPath(path, curve, distance, ref index);
                    result = firstOnPath && onPath;
                    if (!result)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// With one curve only that curve is tested. Otherwise the scan begins one step before
        /// index and ends on reaching the position one step before that start, leaving index on a
        /// match so the next call starts just before it.
        /// </summary>
        private static bool IsNearPath(List<LrK2.ErKC> path, object curve, double distance, ref int index)
        {
            var numCurves = path.Count;

            if (numCurves == 1)
            {
                return IsNearCurve(path[0], ((vrx0.CrxQ) curve).ucO7, distance);
            }

            numCurves.DecrementCyclic(ref index);
            var stop = index;
            numCurves.DecrementCyclic(ref stop);
            while (index != stop)
            {
                if (IsNearCurve(path[index], ((vrx0.CrxQ) curve).ucO7, distance))
                {
                    return true;
                }

                numCurves.IncrementCyclic(ref index);
            }

            return false;
        }

        /// <summary>
        /// Tests whether the curve's start point lies at the given distance from the curve.
        /// </summary>
        private static bool IsNearCurve(object curve, irxv.srxh point, double distance)
        {
            // The bounds are grown by distance plus 0.001 so a point at that distance still passes
            // this quick rejection.
            var bounds = ((vrx0.CrxQ) curve).XFQV() + (distance + 0.001);
            if (!bounds.Contains(point))
            {
                return false;
            }

            // When FcOg is false the curve is prepared by WnD7 and measured with GnV4, which gives
            // a squared distance.
            if (!((vrx0.CrxQ) curve).FcOg)
            {
                ((LrK2.ErKC) curve).WnD7();
                var squaredDistance = ((LrK2.ErKC) curve).GnV4(point, 1.0, 1.0, 0.001, 0.0, 1.0, out _);

                // The squared distance is compared with distance squared, with tolerance 0.001 ×
                // distance: distance 2 needs 4 ± 0.002, and distance 0 needs an exact 0.
                return squaredDistance.IsClose(distance * distance, 0.001 * distance);
            }

            // For an FcOg curve the distance from the point to the line from ucO7 to UcOj must
            // match within 0.001.
            var line = new rrKG.CrKq(((vrx0.CrxQ) curve).ucO7, ((vrx0.CrxQ) curve).UcOj)
            {
                Point = point
            };
            return line.BnZo().IsClose(distance, 0.001);
        }
    }
}
