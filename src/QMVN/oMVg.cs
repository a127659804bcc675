/*
 * Builds a shape's border geometry from the segment lists in BMIf and sorts it into border, cap
 * and outline path lists. It keeps the result in a static LRU cache that every instance shares.
 * hMVI is the entry point: on a cache hit it hands the stored dqNZ to RMVU. On a miss it
 * normalizes the segments and sends each run to a builder chosen by the run's isOpen test, the
 * offset and the shadow setting, then packs the seven output lists into a new dqNZ. RMVU either
 * takes the stored lists as they are or rescales them through sMVO when the stored bounds differ
 * from wMIv's current ones. lMIY reads AMIW.Value, the style last passed to aMVc.
 */
using System;
using System.Collections.Generic;

namespace QMVN
{
    public partial class oMVg
    {
        /// <summary>
        /// Static, so every oMVg instance shares it, and it is constructed with 500 as its first
        /// argument. Keys come from oMVV and values are the dqNZ snapshots packed at the end of
        /// hMVI.
        /// </summary>
        private static readonly global::Caching.LruCache<oMVg.VqNm, oMVg.dqNZ> EMIG;
        /// <summary>
        /// Border paths from the last hMVI build or cache hit; gMIt holds the same kind of paths
        /// for runs routed to the alternate lists.
        /// </summary>
        public List<List<global::PathGeometry.PathSegment>> cMIE;
        /// <summary>
        /// Cap paths for primary runs; AMId holds the alternate counterpart.
        /// </summary>
        public List<List<global::PathGeometry.PathSegment>> aMIw;
        public List<List<global::PathGeometry.PathSegment>> gMIt;
        public List<List<global::PathGeometry.PathSegment>> AMId;
        /// <summary>
        /// Receives the stroke paths KMVq assembles and, for closed runs with an offset, the
        /// outlines built with VMVL.
        /// </summary>
        public List<List<CAed.aAet>> dMIm;
        public List<List<CAed.aAet>> VMIh;
        /// <summary>
        /// Gets flattened runs from SMV1 and the offset and shadow outlines; hMVI recreates it
        /// before building, but gMVy does not touch it.
        /// </summary>
        public List<List<CAed.aAet>> wMIo;
        /// <summary>
        /// Added to LMIe.Width wherever the border width is computed, in both the cache key and the
        /// build, so the two stay consistent.
        /// </summary>
        public double KMIQ;
        /// <summary>
        /// Both oMVV and hMVI pass this list through UMIg and EMII before using it, so the key and
        /// the build see the same normalized segments.
        /// </summary>
        public List<List<CAed.aAet>> BMIf;
        /// <summary>
        /// Source of bounds: mFcV is recorded when a result is packed, and tFcs is compared to
        /// decide whether stored geometry must be rescaled.
        /// </summary>
        public NA5v.GA5f wMIv;
        public Quaratia.Platform.BoxModel HMIn;
        public AxShape.AxLinePen LMIe;
        public Quaratia.Platform.Drawing.LineJoin zMI0;
        private SVST.kVS9<gAg0.QAge> AMIW;
        internal static oMVg cHc5;

        static oMVg()
        {
            // Runs before the cache is created; the static constructor runs once, before the class
            // is first used.
            dLvA.DLvO.MTTr();
            EMIG = new global::Caching.LruCache<oMVg.VqNm, oMVg.dqNZ>(500, null, false);
        }

        public void aMVc(SVST.kVS9<gAg0.QAge> style)
        {
            AMIW = style;
        }

        public gAg0.QAge lMIY()
        {
            return AMIW.Value;
        }

        /// <summary>
        /// Builds the cache key from every input that changes the geometry: width plus KMIQ, corner
        /// rounding, the normalized BMIf, offset, alignment, line ends, line pattern, fill
        /// transparency and shadowOutline. If an input that affects hMVI's build is left out here,
        /// two different borders could share one cache entry.
        /// </summary>
        private oMVg.VqNm oMVV(double offset, bool shadowOutline)
        {
            double borderWidth = LMIe.Width + KMIQ;
            bool cornerRound = global::Quaratia.Platform.PlatformEnumExtensions.u1RL(HMIn);
            UMIg(ref BMIf);
            EMII(BMIf);
            double alignment;
            // Uses the same rule as hMVI: alignment is 0.5 when there is no pen or bMVT returns
            // nonzero, and 0 otherwise.
            if (LMIe == null || bMVT() != 0)
            {
                alignment = 0.5;
            }
            else
            {
                alignment = 0d;
            }

            return new oMVg.VqNm(borderWidth, cornerRound, BMIf, offset, alignment, lMIY().LineEnds, lMIY().LinePattern, lMIY().Fill.IsTransparent, shadowOutline);
        }

        public void hMVI(double offset, bool useCache = true)
        {
            oMVg.buy borderState = new oMVg.buy();
            oMVg.VqNm cacheKey = null;
            KABK.fABu borderColor = LMIe.qAnO().Color;
            bool shadowOutline;
            // sMVH is only consulted for a fully opaque border color with the inner shadow off; in
            // every other case shadowOutline is false. The value is part of the cache key.
            if (borderColor.A == 255 && !lMIY().InnerShadow.On)
            {
                shadowOutline = sMVH();
            }
            else
            {
                shadowOutline = false;
            }

            // When useCache is false, no key is built and nothing is read from or written to the
            // cache.
            if (useCache)
            {
                cacheKey = oMVV(offset, shadowOutline);
                // A hit skips the whole build, but RMVU still rescales the cached lists if the
                // bounds have changed since they were stored.
                oMVg.dqNZ cached = EMIG[cacheKey];
                if (cached != null)
                {
                    RMVU(cached);
                    return;
                }
            }

            borderState.allBorderWidth = LMIe.Width + KMIQ;
            bool cornerRound = global::Quaratia.Platform.PlatformEnumExtensions.u1RL(HMIn);
            // jMVj is judged on the full width; when it returns true, every run takes the first
            // branch inside the loop.
            bool flag = jMVj(borderState.allBorderWidth);
            UMIg(ref BMIf);
            EMII(BMIf);
            // When yV7Q rejects the normalized BMIf, gMVy empties the outputs and nothing is
            // cached.
            if (!eVaz.mVap.yV7Q(BMIf))
            {
                gMVy();
                return;
            }

            // Offsets within 0.00001 of zero count as no offset: 0.000005 takes the plain path,
            // while 0.0001 takes the offset path.
            bool offsetOutline = !global::Utilities.Numerics.NumericExtensions.IsZero(offset, 0.00001);
            List<List<nA0X.BA0W>> segments;
            if (cornerRound || offsetOutline)
            {
                segments = eVaz.mVap.lVD1(eVaz.mVap.Select(BMIf, oMVg.bvb.nyx ?? (oMVg.bvb.nyx = oMVg.bvb.nyv.oam)));
            }
            else
            {
                segments = fAkD.HAk7.xA7e(BMIf);
            }

            List<List<global::PathGeometry.PathSegment>> capPaths = new List<List<global::PathGeometry.PathSegment>>();
            List<List<global::PathGeometry.PathSegment>> borderPaths = new List<List<global::PathGeometry.PathSegment>>();
            List<List<global::PathGeometry.PathSegment>> altCapPaths = new List<List<global::PathGeometry.PathSegment>>();
            List<List<global::PathGeometry.PathSegment>> altBorderPaths = new List<List<global::PathGeometry.PathSegment>>();
            // These three lists are recreated so the builders below append to empty lists; the
            // four path lists are locals and only reach the fields after the loop.
            dMIm = new List<List<CAed.aAet>>();
            VMIh = new List<List<CAed.aAet>>();
            wMIo = new List<List<CAed.aAet>>();
            // The count UMIg returns sizes segmentsByIndex, so every YAJV met in the lookup loop
            // must be below it, or the store throws IndexOutOfRangeException.
            int segmentCount = UMIg(ref segments);
            EMII(segments);
            double alignment;
            if (LMIe == null || bMVT() != 0)
            {
                alignment = 0.5;
            }
            else
            {
                alignment = 0d;
            }

            // iMVh only adjusts segments when there is no offset; offset runs are built later from
            // the unadjusted segments.
            if (!offsetOutline)
            {
                iMVh(ref segments, cornerRound, borderState.allBorderWidth, alignment);
            }

            // Lookup table from YAJV to segment, used by iMIF, KMVq and the other builders to
            // fetch segments by index.
            nA0X.BA0W[] segmentsByIndex = new nA0X.BA0W[segmentCount];
            foreach (nA0X.BA0W segment in eVaz.mVap.mVkR(segments, oMVg.bvb.nyy ?? (oMVg.bvb.nyy = oMVg.bvb.nyv.oao), false))
            {
                segmentsByIndex[segment.YAJV] = segment;
            }

            foreach (List<nA0X.BA0W> run in segments)
            {
                // With an offset, every run goes to the primary lists; otherwise a run that fails
                // the nyv.oap test goes to the alternate pair.
                bool useAlternate = !eVaz.mVap.AV7e(run, oMVg.bvb.nyz ?? (oMVg.bvb.nyz = oMVg.bvb.nyv.oap)) && !offsetOutline;
                List<List<global::PathGeometry.PathSegment>> capTarget;
                if (useAlternate)
                {
                    capTarget = altCapPaths;
                }
                else
                {
                    capTarget = capPaths;
                }

                List<List<global::PathGeometry.PathSegment>> borderTarget;
                if (useAlternate)
                {
                    borderTarget = altBorderPaths;
                }
                else
                {
                    borderTarget = borderPaths;
                }

                bool isOpen = eVaz.mVap.AV7e(run, oMVg.bvb.nza ?? (oMVg.bvb.nza = oMVg.bvb.nyv.oaq));
                // When jMVj reports the width case, a closed run is closed with ReverseAll and an open
                // run kept as is; no caps or fills are built.
                if (flag)
                {
                    // With an offset, the run is only flattened into wMIo and gets no border path.
                    if (offsetOutline)
                    {
                        SMV1(run);
                        continue;
                    }

                    // iMIF receives the table together with the first and last YAJV of the run.
                    List<global::PathGeometry.PathSegment> item = iMIF(segmentsByIndex, eVaz.mVap.First(run).YAJV, eVaz.mVap.Last(run).YAJV);
                    List<global::PathGeometry.PathSegment> path;
                    if (!isOpen)
                    {
                        path = global::PathGeometry.PathSegment.ReverseAll(item);
                    }
                    else
                    {
                        path = item;
                    }

                    borderTarget.Add(path);
                    continue;
                }

                if (isOpen)
                {
                    // A transparent fill or a true SMVs result means only the stroke and its line
                    // ends are built; curves are expanded into parts only in offset mode.
                    if (lMIY().Fill.IsTransparent || SMVs(run))
                    {
                        KMVq(run, segmentsByIndex, capTarget, offsetOutline);
                        continue;
                    }

                    if (offsetOutline)
                    {
                        KMVq(run, segmentsByIndex, capTarget, true);
                        if (shadowOutline)
                        {
                            SMV1(run);
                            continue;
                        }

                        // buz carries the center of the run's bounds and half the width for its
                        // nyp selector, which is applied to the parts of curved segments.
                        oMVg.buz buz = new oMVg.buz();
                        buz.center = rMVM(run);
                        buz.halfBorder = borderState.allBorderWidth * 0.5;
                        List<CAed.aAet> outline = new List<CAed.aAet>();
                        // NaN stands for "no piece yet"; the first segment is excluded from the
                        // gap check by reference, so this value never becomes an endpoint.
                        global::Quaratia.Geometry.Vector2D previousEnd = global::Quaratia.Geometry.Vector2D.NaN;
                        foreach (nA0X.BA0W segment in run)
                        {
                            List<CAed.aAet> pieces;
                            if (segment.UA0e)
                            {
                                pieces = eVaz.mVap.lVD1(eVaz.mVap.Select(segment.parts, buz.nyo ?? (buz.nyo = buz.nyp)));
                            }
                            else
                            {
                                pieces = new List<CAed.aAet>();
                                pieces.Add(segment);
                            }

                            global::Quaratia.Geometry.Vector2D start = eVaz.mVap.First(pieces).mAJg;
                            // Gaps between consecutive segments are bridged with a two-point aAet
                            // of index -1; for example, an end at (10,0) followed by a start at
                            // (12,0) gets a piece from (10,0) to (12,0).
                            if (!ReferenceEquals(segment, eVaz.mVap.First(run)) && previousEnd != start)
                            {
                                outline.Add(new CAed.aAet(previousEnd, start, -1));
                            }

                            outline.AddRange(pieces);
                            previousEnd = eVaz.mVap.Last(pieces).SAJr;
                        }

                        // The closing piece runs from the last end back to the first start and is
                        // added even when the two points coincide.
                        outline.Add(new CAed.aAet(previousEnd, eVaz.mVap.First(outline).mAJg, -1));
                        wMIo.Add(outline);
                        continue;
                    }

                    if (shadowOutline)
                    {
                        // The whole run, mapped through nyv.oar, becomes one shadow outline; KMVq
                        // then adds the stroke without expanding curves.
                        wMIo.Add(eVaz.mVap.lVD1(eVaz.mVap.Select(run, oMVg.bvb.nzb ?? (oMVg.bvb.nzb = oMVg.bvb.nyv.oar))));
                        KMVq(run, segmentsByIndex, capTarget, false);
                        continue;
                    }

                    aMVG(segmentsByIndex, run, borderTarget, capTarget);
                    continue;
                }

                if (offsetOutline)
                {
                    oMVg.bva bva = new oMVg.bva();
                    bva.nyq = borderState;
                    List<CAed.aAet> innerOutline = new List<CAed.aAet>();
                    List<CAed.aAet> outerOutline = new List<CAed.aAet>();
                    bva.center = rMVM(run);
                    // For a width of 4, plain segments are passed to VMVL with distance 2 for
                    // innerOutline and 4 for outerOutline, both measured from the run's center.
                    bva.halfBorder = bva.nyq.allBorderWidth * 0.5;
                    foreach (nA0X.BA0W segment in run)
                    {
                        if (segment.parts == null)
                        {
                            innerOutline.Add(VMVL(segment, bva.center, bva.halfBorder));
                            outerOutline.Add(VMVL(segment, bva.center, bva.nyq.allBorderWidth));
                        }
                        else
                        {
                            innerOutline.AddRange(eVaz.mVap.Select(segment.parts, bva.nyr ?? (bva.nyr = bva.nyt)));
                            outerOutline.AddRange(eVaz.mVap.Select(segment.parts, bva.nys ?? (bva.nys = bva.nyu)));
                        }
                    }

                    if (eVaz.mVap.yV7Q(innerOutline))
                    {
                        innerOutline.Add(null);
                    }

                    dMIm.Add(innerOutline);
                    // Only the outer outline is reversed, while the inner one goes to dMIm in its
                    // original order.
                    wMIo.Add(global::PathGeometry.PathSegment.ReverseAll(outerOutline));
                    continue;
                }

                // CMVi decides from the run and the width whether the closed run is emitted whole
                // as a single cap path.
                if (CMVi(run, borderState.allBorderWidth))
                {
                    capTarget.Add(iMIF(segmentsByIndex, eVaz.mVap.First(run).YAJV, eVaz.mVap.Last(run).YAJV));
                    continue;
                }

                if (shadowOutline)
                {
                    WMV3(segmentsByIndex, cornerRound, run, capTarget);
                    continue;
                }

                EMVB(segmentsByIndex, cornerRound, run, capTarget, borderTarget);
            }

            // Only the primary border paths are normalized again after the loop; the other lists
            // are published as built.
            UMIg(ref borderPaths);
            EMII(borderPaths);
            cMIE = borderPaths;
            aMIw = capPaths;
            gMIt = altBorderPaths;
            AMId = altCapPaths;
            // The snapshot records the bounds from wMIv.mFcV at build time so RMVU can later tell
            // whether the stored geometry needs rescaling.
            oMVg.dqNZ result = new oMVg.dqNZ();
            result.iqND(gMIt);
            result.NqN6(AMId);
            result.UqNu(cMIE);
            result.hqN4(dMIm);
            result.GqN2(VMIh);
            result.Kqcx(wMIo);
            result.YqNa(aMIw);
            global::Geometry.Rect bounds = wMIv.mFcV();
            result.IqcN(bounds.mA4m());
            if (useCache)
            {
                // cacheKey is only built when useCache is true, so this store never receives the
                // null key.
                EMIG[cacheKey] = result;
            }

            bounds = result.yqcg();
            // When the packed bounds differ from tFcs, RMVU replaces the fields with rescaled
            // copies; the cached snapshot keeps its own bounds.
            if (!bounds.Equals(wMIv.tFcs()))
            {
                RMVU(result);
            }
        }

        public void gMVy()
        {
            // Resets six output lists, leaving wMIo as it was.
            cMIE = new List<List<global::PathGeometry.PathSegment>>();
            aMIw = new List<List<global::PathGeometry.PathSegment>>();
            gMIt = new List<List<global::PathGeometry.PathSegment>>();
            AMId = new List<List<global::PathGeometry.PathSegment>>();
            dMIm = new List<List<CAed.aAet>>();
            VMIh = new List<List<CAed.aAet>>();
        }

        /// <summary>
        /// Flattens a run into one shadow outline, replacing each curved segment with its parts
        /// pieces.
        /// </summary>
        private void SMV1(List<nA0X.BA0W> run)
        {
            List<CAed.aAet> list = new List<CAed.aAet>();
            foreach (nA0X.BA0W current in run)
            {
                if (current.UA0e)
                {
                    list.AddRange(current.parts);
                }
                else
                {
                    list.Add(current);
                }
            }

            wMIo.Add(list);
        }

        /// <summary>
        /// When the snapshot's bounds equal the current tFcs, the seven stored lists are assigned
        /// directly; otherwise each list is mapped from the snapshot's bounds to the current ones
        /// through sMVO.
        /// </summary>
        private void RMVU(oMVg.dqNZ cached)
        {
            global::Geometry.Rect cachedBounds = cached.yqcg();
            if (cachedBounds.Equals(wMIv.tFcs()))
            {
                cMIE = cached.MqNS();
                aMIw = cached.mqNl();
                gMIt = cached.CqN7();
                AMId = cached.rqNR();
                dMIm = cached.XqN5();
                VMIh = cached.VqNJ();
                wMIo = cached.DqNz();
            }
            else
            {
                global::Geometry.Rect oldBounds = cached.yqcg();
                NA5v.GA5f newBounds = wMIv.tFcs();
                cMIE = sMVO(cached.MqNS(), oldBounds, newBounds);
                aMIw = sMVO(cached.mqNl(), oldBounds, newBounds);
                gMIt = sMVO(cached.CqN7(), oldBounds, newBounds);
                AMId = sMVO(cached.rqNR(), oldBounds, newBounds);
                dMIm = sMVO(cached.XqN5(), oldBounds, newBounds);
                VMIh = sMVO(cached.VqNJ(), oldBounds, newBounds);
                wMIo = sMVO(cached.DqNz(), oldBounds, newBounds);
            }
        }

        /// <summary>
        /// Maps every item of each path from oldBounds to newBounds with the bvc.ocd selector,
        /// which reads newRect, oldRect and the old corner from rFN8. Both bounds arrive as object
        /// and are cast to NA5v.GA5f, so a value of any other type throws InvalidCastException. The
        /// result holds one lVD1 list per input path, in the same order.
        /// </summary>
        public static List<List<OMVA>> sMVO<OMVA>(List<List<OMVA>> paths, object oldBounds, object newBounds) where OMVA : iA8Z.nA8X
        {
            oMVg.bvc<OMVA> bvc = new oMVg.bvc<OMVA>();
            bvc.newRect = (NA5v.GA5f)newBounds;
            bvc.oldRect = (NA5v.GA5f)oldBounds;
            bvc.oldTopCorner = bvc.oldRect.rFN8();
            List<List<OMVA>> list = new List<List<OMVA>>();
            foreach (List<OMVA> current in paths)
            {
                List<OMVA> item = eVaz.mVap.lVD1(eVaz.mVap.Select(current, bvc.occ ?? (bvc.occ = bvc.ocd)));
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Returns the center of the rectangle that BAZD computes from the segments' rectangles,
        /// which are taken through nyv.oas; hMVI uses this center as the reference point for offset
        /// outlines.
        /// </summary>
        internal static global::Quaratia.Geometry.Vector2D rMVM(IEnumerable<nA0X.BA0W> segments)
        {
            LVaf.gVah<nA0X.BA0W, global::Geometry.Rect> selector = oMVg.bvb.nzc ?? (oMVg.bvb.nzc = oMVg.bvb.nyv.oas);
            global::Geometry.Rect bounds = eAZd.PAZt.BAZD(eVaz.mVap.Select(segments, selector), false);
            return bounds.Center;
        }

        /// <summary>
        /// Builds the stroke with line ends for each index run that EMVE finds. The first and last
        /// segments are handled separately so the line-end builder can trim and cap them; caps go
        /// to capPaths and the stitched strokes go to dMIm.
        /// </summary>
        private void KMVq(List<nA0X.BA0W> run, nA0X.BA0W[] segmentsByIndex, List<List<global::PathGeometry.PathSegment>> capPaths, bool expandCurves)
        {
            List<List<int>> indexRuns = EMVE(run);
            LinkStyles.ArrowPair lineEnds = lMIY().LineEnds;
            List<List<CAed.aAet>> paths = new List<List<CAed.aAet>>();
            foreach (List<int> indices in indexRuns)
            {
                // This guard must reject an empty index list, because startPieces would stay null
                // and RemoveAll would throw.
                if (eVaz.mVap.yV7Q(indices))
                {
                    List<CAed.aAet> middle = new List<CAed.aAet>();
                    List<CAed.aAet> startPieces = null;
                    CAed.aAet[] lastPieces = new CAed.aAet[0];
                    bool first = true;
                    int lastIndex = eVaz.mVap.Last(indices);
                    foreach (int index in indices)
                    {
                        nA0X.BA0W segment = segmentsByIndex[index];
                        CAed.aAet[] pieces;
                        if (!expandCurves || segment.parts == null)
                        {
                            pieces = new CAed.aAet[]
                                      {
                                          segment
                                      };
                        }
                        else
                        {
                            pieces = segment.parts;
                        }

                        // For indices [3,4,7]: segment 3 fills startPieces, segment 4 goes to
                        // middle, and segment 7 fills lastPieces. For a single index, the first
                        // branch wins and lastPieces stays empty.
                        if (first)
                        {
                            startPieces = eVaz.mVap.lVD1(pieces);
                        }
                        else if (index == lastIndex)
                        {
                            lastPieces = pieces;
                        }
                        else
                        {
                            middle.AddRange(pieces);
                        }

                        first = false;
                    }

                    startPieces.RemoveAll(oMVg.bvb.nzd ?? (oMVg.bvb.nzd = oMVg.bvb.nyv.oat));
                    List<CAed.aAet> endPieces;
                    // A run of one segment uses the same list for both ends, so the line-end
                    // builder sees that segment as both start and end.
                    if (indices.Count > 1)
                    {
                        endPieces = eVaz.mVap.lVD1(lastPieces);
                        endPieces.RemoveAll(oMVg.bvb.nze ?? (oMVg.bvb.nze = oMVg.bvb.nyv.oau));
                    }
                    else
                    {
                        endPieces = startPieces;
                    }

                    // The builder runs only when a line end is set on a side that still has pieces
                    // after the nzd or nze filtering.
                    if ((!global::Quaratia.Platform.PlatformEnumExtensions.None(lineEnds.Start) && eVaz.mVap.yV7Q(startPieces)) || (!global::Quaratia.Platform.PlatformEnumExtensions.None(lineEnds.End) && eVaz.mVap.yV7Q(endPieces)))
                    {
                        eAbX.wAbW lineEndBuilder = new eAbX.wAbW();
                        lineEndBuilder.RAiZ = LMIe.Width + KMIQ;
                        lineEndBuilder.rAiS = lineEnds;
                        lineEndBuilder.NAbl = startPieces;
                        lineEndBuilder.IAba = endPieces;
                        lineEndBuilder.rAbZ();
                        capPaths.AddRange(lineEndBuilder.CAiu);
                        // The trimmed start and end pieces are read back from the builder, so the
                        // stitched stroke meets the caps it produced.
                        startPieces = lineEndBuilder.NAbl;
                        endPieces = lineEndBuilder.IAba;
                    }

                    startPieces.AddRange(middle);
                    // The reference check stops a one-segment run from being appended to itself.
                    if (endPieces != startPieces)
                    {
                        startPieces.AddRange(endPieces);
                    }

                    if (eVaz.mVap.yV7Q(startPieces))
                    {
                        paths.Add(startPieces);
                    }
                }
            }

            dMIm.AddRange(paths);
        }

        /// <summary>
        /// Moves the start point and WA0E by MMVF computed at the start, and yA0G and the end point
        /// by MMVF computed at the end, keeping YAJV and UA0e. The argument must be both nA8X and
        /// aAet, or one of the casts throws InvalidCastException.
        /// </summary>
        internal static CAed.aAet VMVL(object segment, global::Quaratia.Geometry.Vector2D center, double distance)
        {
            iA8Z.nA8X endpoints = (iA8Z.nA8X)segment;
            CAed.aAet curve = (CAed.aAet)segment;
            global::Quaratia.Geometry.Vector2D startShift = MMVF(endpoints.mAJg, center, distance);
            global::Quaratia.Geometry.Vector2D endShift = MMVF(endpoints.SAJr, center, distance);
            CAed.aAet aAet = new CAed.aAet(endpoints.mAJg + startShift, curve.WA0E + startShift, curve.yA0G + endShift, endpoints.SAJr + endShift, endpoints.YAJV);
            aAet.UA0e = curve.UA0e;
            return aAet;
        }
    }
}
