/*
 * Part of oMVg that turns lists of line-segment items into ShapePath objects, draws collected
 * outline sets filled on a canvas, and clips generated outlines against a clip contour. dMVu is
 * the entry point for one segment: it stores the shape in LMIe, the segment lists in BMIf and the
 * canvas's extra width in KMIQ, then runs hMVI and QMVe. iMVK and EMVk read LMIe.Width + KMIQ for
 * their widths, so those fields must be set first. IMV7 and eMVD both compare the outline built by
 * pMVQ with the clip using NMVC and the limits from marginRows. IMV7 then drops pieces that cross
 * the clip boundary, while eMVD marks the crossing regions and rebuilds loops from them.
 */
namespace QMVN
{
    public partial class oMVg
    {
        /// <summary>
        /// Returns the items as a list and sets KA0n on some of them, which changes the caller's
        /// objects. Each element whose vAJI is false and is followed by one whose vAJI is true gets
        /// KA0n set, and so does the last element. For example, with vAJI values [false, true,
        /// true], elements 0 and 2 get KA0n set. The flagged elements are cast to CAed.aAet, so at
        /// runtime they must be that type. An input that yV7Q rejects gives a new empty list.
        /// </summary>
        internal static System.Collections.Generic.List<iA8Z.nA8X> WMVX<TItem>(System.Collections.Generic.List<TItem> items) where TItem : iA8Z.nA8X
        {
            var result = eVaz.mVap.lVD1(eVaz.mVap.Select(items, (TItem item) => (iA8Z.nA8X)item));
            if (eVaz.mVap.yV7Q(result))
            {
                // The loop looks at each adjacent (previous, current) pair, starting from the
                // second element.
                var previous = eVaz.mVap.First(result);
                foreach (var current in eVaz.mVap.qVCM(result, 1))
                {
                    if (!previous.vAJI && current.vAJI)
                    {
                        ((CAed.aAet)previous).KA0n = true;
                    }
                    previous = current;
                }
                ((CAed.aAet)previous).KA0n = true;
                return result;
            }
            return new System.Collections.Generic.List<iA8Z.nA8X> { };
        }
        /// <summary>
        /// Turns three groups of outlines into paths, each group with its own converter (pMIs,
        /// oMI9, aMIH), and draws them in one fill call. outlines is not null-checked, so it must
        /// be non-null, while extraOutlines and segmentOutlines may be null and are then skipped.
        /// </summary>
        public void zMVS(xAkU.PAk1 canvas, System.Collections.Generic.IEnumerable<System.Collections.Generic.List<global::PathGeometry.PathSegment>> outlines, System.Collections.Generic.IEnumerable<System.Collections.Generic.List<global::PathGeometry.PathSegment>> extraOutlines, System.Collections.Generic.IEnumerable<System.Collections.Generic.List<CAed.aAet>> segmentOutlines)
        {
            System.Collections.Generic.List<AAfl.ShapePath> paths = eVaz.mVap.lVD1(eVaz.mVap.Select(outlines, (System.Collections.Generic.List<global::PathGeometry.PathSegment> outline) => pMIs(outline)));
            if (extraOutlines != null)
            {
                paths.AddRange(eVaz.mVap.Select(extraOutlines, (System.Collections.Generic.List<global::PathGeometry.PathSegment> outline) => oMI9(outline)));
            }
            if (segmentOutlines != null)
            {
                paths.AddRange(eVaz.mVap.Select(segmentOutlines, (System.Collections.Generic.List<CAed.aAet> outline) => aMIH(outline)));
            }
            // Nothing is drawn when the combined path list fails yV7Q, so YFga only receives a
            // list that passes it.
            if (eVaz.mVap.yV7Q(paths))
            {
                canvas.YFga(lMIY().Fill.AFNe(wMIv, true), paths);
            }
        }
        public void dMVu(AxShape.AxLinePen shape, xAkU.PAk1 canvas, CAed.aAet segment)
        {
            // The list holds the given segment plus a new aAet that runs between the same two
            // points (SAJr, mAJg) and has UA0e false. EMVk and IMV7 treat items with UA0e false as
            // not visible.
            System.Collections.Generic.List<CAed.aAet> segments = new System.Collections.Generic.List<CAed.aAet> { segment, new CAed.aAet(segment.SAJr, segment.mAJg, 2) { UA0e = false } };
            LMIe = shape;
            BMIf = new System.Collections.Generic.List<System.Collections.Generic.List<CAed.aAet>> { segments };
            // KMIQ must be set before hMVI runs, because iMVK and EMVk add it to LMIe.Width.
            yMIZ.JMIX.lMIJ(canvas, out System.Double factor, out System.Double extraWidth);
            KMIQ = extraWidth;
            try
            {
                hMVI(factor, true);
                QMVe(canvas);
            }
            catch (System.Exception)
            {
                // Exceptions from building or drawing are dropped unless DebugSettings.RunDebug is
                // on, in which case they are rethrown.
                if (DebugTools.DebugSettings.RunDebug)
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Returns null for a null or empty list. When keepAsIs is false, the items go through WMVX
        /// first, which sets KA0n on some of them. When finish is false, the path is left open.
        /// </summary>
        public AAfl.ShapePath iMVK<TItem>(System.Collections.Generic.List<TItem> items, bool keepAsIs, bool finish = true) where TItem : iA8Z.nA8X
        {
            if (items == null)
            {
                return null;
            }
            if (!eVaz.mVap.yV7Q(items))
            {
                return null;
            }
            System.Collections.Generic.IEnumerable<iA8Z.nA8X> elements;
            if (!keepAsIs)
            {
                elements = WMVX(items);
            }
            else
            {
                elements = eVaz.mVap.Select(items, (TItem item) => (iA8Z.nA8X)item);
            }
            // The path starts with no bounding box. XAvW then gives it one built from LMIe.Width +
            // KMIQ, and BoxModel is assigned from HMIn.
            AAfl.ShapePath path = new AAfl.ShapePath(default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox);
            path.XAvW(new BAW8.BoundingBox(LMIe.Width + KMIQ));
            path.BoxModel = HMIn;
            path.AddSegments(eVaz.mVap.lVD1(eVaz.mVap.Select(elements, (iA8Z.nA8X element) => element.XAfE())), false);
            if (finish)
            {
                path.Close();
            }
            return path;
        }
        /// <summary>
        /// Collects paths from the five outline sets in a fixed order: cMIE, gMIt, wMIo, aMIw,
        /// AMId. Each set has its own converter. None of the sets is null-checked.
        /// </summary>
        public System.Collections.Generic.List<AAfl.ShapePath> xMVa()
        {
            System.Collections.Generic.List<AAfl.ShapePath> paths = eVaz.mVap.lVD1(eVaz.mVap.Select(cMIE, (System.Collections.Generic.List<global::PathGeometry.PathSegment> outline) => zMIT(outline)));
            paths.AddRange(eVaz.mVap.Select(gMIt, (System.Collections.Generic.List<global::PathGeometry.PathSegment> outline) => GMIj(outline)));
            paths.AddRange(eVaz.mVap.Select(wMIo, (System.Collections.Generic.List<CAed.aAet> outline) => lMIb(outline)));
            paths.AddRange(eVaz.mVap.Select(aMIw, (System.Collections.Generic.List<global::PathGeometry.PathSegment> outline) => hMIi(outline)));
            paths.AddRange(eVaz.mVap.Select(AMId, (System.Collections.Generic.List<global::PathGeometry.PathSegment> outline) => WMIB(outline)));
            return paths;
        }
        /// <summary>
        /// Appends results to output and never clears it. If no item has UA0e set, output is left
        /// as it was. The builder only gets the first and last visible items and the width
        /// LMIe.Width + KMIQ. After oAbD runs, its CAiu list is added to output.
        /// </summary>
        private void EMVk(System.Collections.Generic.List<nA0X.BA0W> items, LinkStyles.ArrowPair style, System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> output)
        {
            System.Collections.Generic.List<nA0X.BA0W> visible = eVaz.mVap.lVD1(eVaz.mVap.CVkx(items, (nA0X.BA0W item) => item.UA0e));
            if (!eVaz.mVap.yV7Q(visible))
            {
                return;
            }
            IAb7.cAbk builder = new IAb7.cAbk
            {
                RAiZ = LMIe.Width + KMIQ,
                rAiS = style,
                XAbJ = eVaz.mVap.First(visible),
                uAb2 = eVaz.mVap.Last(visible)
            };
            builder.oAbD();
            output.AddRange(builder.CAiu);
        }
        /// <summary>
        /// Builds the outline of the items for the given index and clips it against clip, returning
        /// the pieces that do not cross the clip boundary. limits comes from the first marginRows
        /// entry of the last visible item that has one, because the loop walks backward. Some cases
        /// return early. An empty clip gives a list that holds the empty clip itself, not an empty
        /// list. A near-zero limit at index gives the reversed clip. A clip that fits within
        /// limits[0], together with an outline that does not fit within limits[index], gives an
        /// empty list.
        /// </summary>
        internal static System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> IMV7(System.Collections.Generic.List<nA0X.BA0W> items, int index, System.Collections.Generic.List<global::PathGeometry.PathSegment> clip, Quaratia.Platform.Drawing.LineJoin lineJoin, out System.Double[] limits)
        {
            System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> rejected = null;
            var parts = new System.Collections.Generic.List<CARt.FARw>();
            limits = null;
            for (var i = items.Count - 1; i >= 0; --i)
            {
                var item = items[i];
                if (item.UA0e)
                {
                    parts.AddRange(item.MarginRowsAt(index));
                    if (limits == null && eVaz.mVap.yV7Q(item.marginRows))
                    {
                        limits = eVaz.mVap.First(item.marginRows).uAR8;
                    }
                }
            }
            System.Collections.Generic.List<global::PathGeometry.PathSegment> outline = pMVQ(items, true, true, index, lineJoin);
            System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> outlineList = new System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> { outline };
            System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> outlines = outlineList;
            // UMIg and EMII run, in that order, on the outlines, the clip and the pieces before
            // any of them is tested.
            UMIg(ref outlines);
            EMII(outlines);
            if (!eVaz.mVap.yV7Q(outlines))
            {
                return outlines;
            }
            System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> pieces = fAkD.HAk7.dA7m(fAkD.HAk7.qAk2(outlines, System.Double.NaN));
            if (!eVaz.mVap.yV7Q(pieces))
            {
                return pieces;
            }
            System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> clips = new System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> { clip };
            if (!eVaz.mVap.yV7Q(clip))
            {
                return clips;
            }
            UMIg(ref clips);
            EMII(clips);
            var clipIndex = new UMq8.Polygon<global::PathGeometry.PathSegment>(clips, 0.5);
            rejected = new System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> { };
            UMIg(ref pieces);
            EMII(pieces);
            // limits is only set when some visible item has a non-empty marginRows; if none does, limits
            // is still null here and indexing it throws.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(limits[index], 0.00001))
            {
                // When the limit at index is zero within 0.00001, the reversed clip is returned as
                // the only contour, and each of its segments has XAJy set.
                var copy = global::PathGeometry.PathSegment.ReverseAll(clip);
                foreach (var segment in copy)
                {
                    segment.XAJy = true;
                }
                return new System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> { copy };
            }
            if (NMVC(clip, limits[0]) && !NMVC(outline, limits[index]))
            {
                return new System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> { };
            }
            if (!eVaz.mVap.yV7Q(pieces))
            {
                return pieces;
            }
            var pieceIndex = new UMq8.Polygon<global::PathGeometry.PathSegment>(pieces, 0.5);
            // Each pair holds an index into pieceIndex.original and one into clipIndex.original.
            // The loop below groups the clip indices by piece-segment index, so each segment is
            // tested once against all the clip segments paired with it.
            var pairs = fAkD.HAk7.TA7L(pieceIndex.original, clipIndex.original);
            var touching = false;
            var hitsByPiece = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>();
            foreach (var pair in pairs)
            {
                if (hitsByPiece.ContainsKey(pair.First))
                {
                    hitsByPiece[pair.First].Add(pair.Second);
                }
                else
                {
                    hitsByPiece[pair.First] = new System.Collections.Generic.List<int> { pair.Second };
                }
            }
            foreach (var entry in hitsByPiece)
            {
                var slicedSegment = pieceIndex.original[entry.Key];
                // A piece is looked up by the reference held in its first segment. Once a piece is
                // rejected, later entries that lead to it are skipped.
                var piece = eVaz.mVap.First(pieces, candidate => candidate[0] == slicedSegment);
                if (rejected.Contains(piece))
                {
                    continue;
                }
                System.Collections.Generic.List<PathGeometry.Intersections.SegmentIntersection[]> hits = new System.Collections.Generic.List<PathGeometry.Intersections.SegmentIntersection[]> { };
                foreach (var clipSegmentIndex in entry.Value)
                {
                    global::PathGeometry.PathSegment clipSegment = clipIndex.original[clipSegmentIndex];
                    System.Collections.Generic.List<PathGeometry.Intersections.SegmentIntersection[]> crossings = slicedSegment.Intersect(clipSegment, no_hits_is_failure: false, only_start: false, only_end: false);
                    // Crossings count only when tFNG, with tolerance 0.0001, returns nothing for
                    // the same pair of segments.
                    if (eVaz.mVap.yV7Q(crossings) && !eVaz.mVap.yV7Q(slicedSegment.tFNG(clipSegment, 0.0001, ref touching)))
                    {
                        hits.AddRange(crossings);
                    }
                }
                if (eVaz.mVap.yV7Q(hits))
                {
                    // If exactly one endpoint is inside the clip, both inside and outside are
                    // already true, and the piece is rejected with no sampling. outside starts
                    // false only when both endpoints are inside.
                    System.Boolean endInside = clipIndex.ContainsPoint(slicedSegment.mAJg), startInside = clipIndex.ContainsPoint(slicedSegment.SAJr), inside = endInside || startInside, outsideStart;
                    if (endInside)
                    {
                        outsideStart = !startInside;
                    }
                    else
                    {
                        outsideStart = true;
                    }
                    System.Boolean outside = outsideStart;
                    // When both endpoints are on the same side, the midpoints between sorted
                    // crossing parameters are tested. Example: both ends outside with crossings at
                    // 0.2 and 0.6, so the point at 0.4 is tested, and if it is inside the piece is
                    // rejected. A single crossing gives no midpoint, so such a piece is kept.
                    if (endInside == startInside)
                    {
                        var positions = eVaz.mVap.vV7r(eVaz.mVap.Select(hits, (PathGeometry.Intersections.SegmentIntersection[] hit) => hit[0].Parameter), (double position) => position);
                        double previous = eVaz.mVap.First(positions);
                        foreach (double position in eVaz.mVap.qVCM(positions, 1))
                        {
                            double middle = (position + previous) / 2.0;
                            System.Boolean middleInside = clipIndex.ContainsPoint(slicedSegment.hFNj(middle));
                            inside = inside || middleInside;
                            outside = outside || !middleInside;
                            if (inside && outside)
                            {
                                break;
                            }
                            previous = position;
                        }
                    }
                    if (inside && outside)
                    {
                        rejected.Add(piece);
                    }
                }
            }
            return eVaz.mVap.lVD1(eVaz.mVap.CVkx(pieces, candidate => !rejected.Contains(candidate)));
        }
        /// <summary>
        /// Works like IMV7 up to the NMVC test, but then splits the outline graph into regions and
        /// flags each region that has a segment crossing the clip. The loops built from the regions
        /// are then changed once for each flagged region. An empty clip after normalizing returns
        /// that empty list.
        /// </summary>
        private static System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> eMVD(System.Collections.Generic.List<nA0X.BA0W> items, int index, System.Collections.Generic.List<global::PathGeometry.PathSegment> clip, Quaratia.Platform.Drawing.LineJoin lineJoin)
        {
            System.Collections.Generic.List<global::PathGeometry.PathSegment> outline = pMVQ(items, true, true, index, lineJoin);
            System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> outlines = new System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> { outline };
            UMIg(ref outlines);
            EMII(outlines);
            if (!eVaz.mVap.yV7Q(outlines))
            {
                return outlines;
            }
            System.Collections.Generic.List<fAkD.HAk7> graph = fAkD.HAk7.qAk2(outlines, System.Double.NaN);
            System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> clips = new System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> { clip };
            UMIg(ref clips);
            EMII(clips);
            if (!eVaz.mVap.yV7Q(clips))
            {
                return clips;
            }
            var clipIndex = new UMq8.Polygon<global::PathGeometry.PathSegment>(clips, 0.5);
            // Limits come from the first item's first marginRows entry, so items and that marginRows must be
            // non-empty.
            System.Double[] limits = items[0].marginRows[0].uAR8;
            if (NMVC(clip, limits[0]) && !NMVC(outline, limits[index]))
            {
                return new System.Collections.Generic.List<System.Collections.Generic.List<global::PathGeometry.PathSegment>> { };
            }
            System.Collections.Generic.List<zAXv.VAXf> regions = fAkD.HAk7.nA7Q(graph);
            System.Int32 count = 0;
            foreach (zAXv.VAXf region in regions)
            {
                // Segments with XAJy set get consecutive YAJV numbers starting at 0 and are then
                // removed from their region. count ends at how many were numbered.
                foreach (global::PathGeometry.PathSegment segment in eVaz.mVap.CVkx(region.mAXe, candidate => candidate.XAJy))
                {
                    segment.YAJV = count++;
                }
                region.mAXe.RemoveAll(candidate => candidate.XAJy);
            }
            // The array is sized by count and indexed by the YAJV of each segment still in the
            // regions, so those YAJV values must be below count.
            global::PathGeometry.PathSegment[] segments = new global::PathGeometry.PathSegment[count];
            foreach (zAXv.VAXf region in regions)
            {
                foreach (global::PathGeometry.PathSegment segment in region.mAXe)
                {
                    segments[segment.YAJV] = segment;
                }
                region.mAXe.RemoveAll(candidate => candidate.XAJy);
            }
            var pairs = fAkD.HAk7.TA7L(segments, clipIndex.original);
            var hitsBySegment = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>();
            foreach (var pair in pairs)
            {
                if (hitsBySegment.ContainsKey(pair.First))
                {
                    hitsBySegment[pair.First].Add(pair.Second);
                }
                else
                {
                    hitsBySegment[pair.First] = new System.Collections.Generic.List<int> { pair.Second };
                }
            }
            foreach (zAXv.VAXf region in regions)
            {
                foreach (global::PathGeometry.PathSegment segment in region.mAXe)
                {
                    if (hitsBySegment.ContainsKey(segment.YAJV))
                    {
                        foreach (System.Int32 clipSegmentIndex in hitsBySegment[segment.YAJV])
                        {
                            // The first real intersection marks the region with IAX0. Both loops
                            // then stop, because one crossing is enough to flag the region.
                            if (eVaz.mVap.yV7Q(segments[segment.YAJV].Intersect(clipIndex.original[clipSegmentIndex], no_hits_is_failure: false, only_start: false, only_end: false)))
                            {
                                region.IAX0 = true;
                                break;
                            }
                        }
                    }
                    if (region.IAX0)
                    {
                        break;
                    }
                }
            }
            System.Collections.Generic.List<YAXk.IAXa> loops = YAXk.IAXa.SAX7(regions);
            foreach (zAXv.VAXf region in regions)
            {
                // AAXW records that mAXD has already run for a region, so each flagged region
                // changes the loops only once.
                if (region.IAX0 && !region.AAXW)
                {
                    YAXk.IAXa.mAXD(loops, region.CAXu, region.RAXS);
                    region.AAXW = true;
                }
            }
            return YAXk.IAXa.gAXC(loops);
        }
        /// <summary>
        /// Returns true when the combined bounds of all segments fit within limit in both width and
        /// height. It returns false as soon as either extent goes over, without reading the
        /// remaining segments. An empty outline returns true. Example: segment bounds from x 0 to 5
        /// against limit 4 give a width of 5, so the result is false.
        /// </summary>
        internal static System.Boolean NMVC(System.Collections.Generic.IEnumerable<global::PathGeometry.PathSegment> outline, System.Double limit)
        {
            System.Double minX = 10000000d, maxX = -1d, minY = 10000000d, maxY = -1d;
            foreach (global::Geometry.Rect bounds in eVaz.mVap.Select(outline, segment => segment.IFNm()))
            {
                minX = System.Math.Min(minX, bounds.Left);
                maxX = System.Math.Max(maxX, bounds.Right);
                minY = System.Math.Min(minY, bounds.Top);
                maxY = System.Math.Max(maxY, bounds.Bottom);
                if (maxX - minX > limit)
                {
                    return false;
                }
                if (maxY - minY > limit)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns how far the point lies outside the rect, taking the larger of the x and y gaps,
        /// or 0 when it is inside or on the edge. Example: a rect from 0 to 10 on both axes and the
        /// point (13, 4) give dx 3 and dy -4, so the result is 3. The formula treats Top as the
        /// smaller y value and Bottom as the larger one.
        /// </summary>
        private System.Double kMVR(global::Quaratia.Geometry.Vector2D point, global::Geometry.Rect rect)
        {
            System.Double dx = System.Math.Max(point.X - rect.Right, rect.Left - point.X);
            System.Double dy = System.Math.Max(point.Y - rect.Bottom, rect.Top - point.Y);
            return System.Math.Max(System.Math.Max(dx, dy), 0);
        }
        /// <summary>
        /// Casts each item to Rect and merges the rects with BAZD, passing false. It then returns
        /// lA5l(0) of that result.
        /// </summary>
        private static global::Geometry.Rect cMV6(System.Collections.Generic.IEnumerable<iA8Z.nA8X> items)
        {
            global::Geometry.Rect bounds = eAZd.PAZt.BAZD(eVaz.mVap.Select(items, (iA8Z.nA8X item) => (global::Geometry.Rect)item), false);
            return bounds.lA5l(0);
        }
    }
}
