/*
 * Turns a shape's curve loops in fMyT into lists of fill, stroke, closed-border and line-end
 * curves, and later paints those lists. oMIK builds the lists. It first looks them up in a static
 * cache keyed on the pen width, the mode for closed loops, the curves, the sketch amount and parts
 * of the style. A cached result whose stored bounds differ from cMyj is re-mapped through sMVO.
 * mMIl empties the lists. bMIR fills YMys, using a second static cache when an image or inner
 * shadow is involved, and uMIP strokes VMyF, MMyL and nMyA. The drawing methods read only what
 * oMIK left in the fields, so it must run first.
 */
using System.Collections.Generic;

namespace yMIZ
{
    using AAfl = AAfl.ShapePath;
    using CAed = CAed.aAet;
    using fAJO = global::PathGeometry.PathSegment;
    using nA0X = nA0X.BA0W;
    using iA8Z = iA8Z.nA8X;
    using QA5e = global::Geometry.Rect;
    using KAvz = AxShape.AxLinePen;

    public class JMIX
    {
        /// <summary>
        /// Static, so all instances share results: two shapes whose keys compare equal reuse one
        /// computed entry.
        /// </summary>
        private static readonly global::Caching.LruCache<JMIX.GeometryKey, JMIX.GeometryEntry> geometryCache = new(500, null, false);

        public List<List<fAJO>> cMyO;

        public List<List<fAJO>> nMyA;

        public List<List<fAJO>> vMyM;

        public List<List<fAJO>> PMyq;

        public List<List<CAed>> MMyL;

        public List<List<CAed>> VMyF;

        public List<List<CAed>> YMys;

        public double NMy9;

        public double iMyH;

        public List<List<CAed>> fMyT;

        /// <summary>
        /// Current bounds; RestoreFromCache compares cached bounds against cMyj.tFcs() and bMIR
        /// uses it for image placement and the image cache key.
        /// </summary>
        public QA5e cMyj;

        public Quaratia.Platform.BoxModel vMyb;

        public KAvz iMyi;

        public Quaratia.Platform.Drawing.LineJoin mMyB;

        /// <summary>
        /// Per-instance default style; uMIS replaces the whole wrapper and sMyy reads its Value on
        /// every call, so a replacement takes effect on the next read.
        /// </summary>
        private SVST.kVS9<gAg0.QAge> style = new(new gAg0.QAge(new UO8i.zO8b[] { new UO8i.zO8b((cOam.GOad)null, lLQ0.ELQe.ULf1(514638), false), UO8i.zO8b.UOzq }), true);

        /// <summary>
        /// The cache is given a delegate that disposes an entry's Image, so images handed to it are
        /// owned by the cache from then on.
        /// </summary>
        private static readonly global::Caching.LruCache<OMyv.ImageGridStyle, rMgl.OMgK> imageCache = new(50, new JVaR.kVa7<OMyv.ImageGridStyle, rMgl.OMgK>((key, entry) => entry.Image.Dispose()), false);

        [System.Runtime.CompilerServices.SpecialName]
        public double SMyV() => this.iMyi.Width + this.NMy9;

        public void uMIS(SVST.kVS9<gAg0.QAge> value)
        {
            this.style = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public gAg0.QAge sMyy() => this.style.Value;

        private JMIX.GeometryKey CreateCacheKey(double sketchAmount)
        {
            bool strokeClosedLoops = global::Quaratia.Platform.PlatformEnumExtensions.u1RL(this.vMyb);
            // The same UMIg/EMII preparation oMIK performs, so the key describes the curves in the
            // state oMIK will work on; the key keeps the fMyT list by reference, not a copy.
            QMVN.oMVg.UMIg<CAed>(ref this.fMyT);
            QMVN.oMVg.EMII<CAed>(this.fMyT);
            // The offset is always 0 here, so it never separates two keys built by this method.
            return new JMIX.GeometryKey(this.SMyV(), strokeClosedLoops, this.fMyT, sketchAmount, 0d, this.sMyy().LineEnds, this.sMyy().LinePattern, this.sMyy().Fill.IsTransparent);
        }

        /// <summary>
        /// Rebuilds the curve lists from fMyT. On a cache hit nothing is recomputed. Otherwise each
        /// loop is sent to fill, stroke or closed-border output by border width, the result of AV7e
        /// on that loop, fill transparency, image and sketching.
        /// </summary>
        public void oMIK(double sketchAmount, bool useCache = true)
        {
            this.vMyM = new();
            this.PMyq = new();
            this.cMyO = new();
            JMIX.GeometryKey key = null;
            // With useCache false, key stays null and the later store is skipped by the early
            // return.
            if (useCache)
            {
                key = this.CreateCacheKey(sketchAmount);
                JMIX.GeometryEntry cached = JMIX.geometryCache[key];
                if (cached != null)
                {
                    this.RestoreFromCache(cached);
                    return;
                }
            }
            bool strokeClosedLoops = global::Quaratia.Platform.PlatformEnumExtensions.u1RL(this.vMyb);
            bool isBorderless = QMVN.oMVg.jMVj(this.SMyV());
            QMVN.oMVg.UMIg<CAed>(ref this.fMyT);
            QMVN.oMVg.EMII<CAed>(this.fMyT);
            // When yV7Q does not hold for fMyT, the branch is skipped and mMIl clears the lists,
            // and nothing is cached.
            if (eVaz.mVap.yV7Q(this.fMyT))
            {
                // Sketching is on unless sketchAmount is within 1E-05 of zero, so 0.000001 is
                // treated as unsketched.
                bool isSketched = !global::Utilities.Numerics.NumericExtensions.IsZero(sketchAmount, 1E-05);
                // Wraps every CAed in an nA0X while keeping the loop-of-curves nesting.
                List<List<nA0X>> loops = eVaz.mVap.lVD1(eVaz.mVap.Select(this.fMyT, (List<CAed> curves) => eVaz.mVap.lVD1(eVaz.mVap.Select(curves, (CAed curve) => new nA0X(curve)))));
                List<List<fAJO>> lineEndPaths = new();
                this.MMyL = new();
                this.VMyF = new();
                this.YMys = new();
                // The count returned by UMIg sizes the index table. Each curve is stored at its
                // YAJV, so every YAJV must fall in 0..count-1 or the array write throws.
                int count = QMVN.oMVg.UMIg<nA0X>(ref loops);
                QMVN.oMVg.EMII<nA0X>(loops);
                nA0X[] curvesByIndex = new nA0X[count];
                foreach (nA0X curve in eVaz.mVap.mVkR(loops, (List<nA0X> loop) => (IEnumerable<nA0X>)loop, false))
                    curvesByIndex[curve.YAJV] = curve;

                foreach (List<nA0X> loop in loops)
                {
                    bool isOpenPath = eVaz.mVap.AV7e(loop, (nA0X curve) => !curve.UA0e);
                    // When jMVj holds for the border width, loops only ever go to fill output.
                    // Sketched loops keep their sketch parts through AddFillLoop; otherwise each
                    // curve is converted once with ToCurve.
                    if (isBorderless)
                    {
                        if (isSketched)
                        {
                            this.AddFillLoop(loop);
                            continue;
                        }
                        this.YMys.Add(eVaz.mVap.lVD1(eVaz.mVap.Select(loop, new LVaf.gVah<nA0X, CAed>(JMIX.ToCurve))));
                        continue;
                    }
                    else if (isOpenPath)
                    {
                        // Stroke only when there is nothing to fill (transparent fill and empty
                        // image) or when SMVs holds for the loop; sketching then decides whether
                        // sketch parts are stroked.
                        if (this.sMyy().Fill.IsTransparent && this.sMyy().Image.IsEmpty() || QMVN.oMVg.SMVs<nA0X>(loop))
                        {
                            this.AddOpenPath(loop, curvesByIndex, lineEndPaths, isSketched);
                            continue;
                        }
                        // A filled open path is both stroked and filled. Sketched, the fill keeps
                        // sketch parts; unsketched, the fill is the converted curves.
                        if (isSketched)
                        {
                            this.AddOpenPath(loop, curvesByIndex, lineEndPaths, true);
                            this.AddFillLoop(loop);
                            continue;
                        }
                        else
                        {
                            this.YMys.Add(eVaz.mVap.lVD1(eVaz.mVap.Select(loop, new LVaf.gVah<nA0X, CAed>(JMIX.ToCurve))));
                            this.AddOpenPath(loop, curvesByIndex, lineEndPaths, false);
                            continue;
                        }
                    }
                    else
                    {
                        this.AddClosedLoop(strokeClosedLoops, loop);
                        continue;
                    }
                }
                // The entry holds the same list objects as the fields, so later changes to these
                // fields' lists also change the cached copy.
                this.nMyA = lineEndPaths;
                JMIX.GeometryEntry entry = new();
                entry.LineEndPaths = this.nMyA;
                entry.StrokeLoops = this.MMyL;
                entry.ClosedLoops = this.VMyF;
                entry.FillLoops = this.YMys;
                QA5e bounds = this.cMyj.mFcV();
                // Bounds are stored so RestoreFromCache can tell whether the cached curves must be
                // re-mapped to a new rectangle.
                entry.Bounds = bounds.mA4m();
                if (!useCache)
                    return;
                JMIX.geometryCache[key] = entry;
                return;
            }
            this.mMIl();
        }

        /// <summary>
        /// Replaces every output list with a new empty one except YMys and fMyT.
        /// </summary>
        public void mMIl()
        {
            this.cMyO = new();
            this.MMyL = new();
            this.VMyF = new();
            this.PMyq = new();
            this.nMyA = new();
            this.vMyM = new();
        }

        /// <summary>
        /// Curves whose UA0e is set contribute their parts, each passed through ToCurve; other
        /// curves are converted themselves.
        /// </summary>
        private void AddFillLoop(List<nA0X> loop)
        {
            List<CAed> list = new();
            foreach (nA0X curve in loop)
            {
                if (curve.UA0e)
                {
                    list.AddRange(eVaz.mVap.Select(curve.parts, new LVaf.gVah<CAed, CAed>(JMIX.ToCurve)));
                }
                else
                {
                    list.Add(JMIX.ToCurve(curve));
                }
            }
            this.YMys.Add(list);
        }

        /// <summary>
        /// Equal bounds reuse the cached lists directly, so the instance and the cache share them.
        /// Otherwise each list is passed through sMVO with the cached and current bounds, giving
        /// new lists for this instance.
        /// </summary>
        private void RestoreFromCache(JMIX.GeometryEntry entry)
        {
            QA5e cachedBounds = entry.Bounds;
            if (cachedBounds.Equals((object)this.cMyj.tFcs()))
            {
                this.nMyA = entry.LineEndPaths;
                this.MMyL = entry.StrokeLoops;
                this.VMyF = entry.ClosedLoops;
                this.YMys = entry.FillLoops;
                return;
            }
            QA5e sourceBounds = entry.Bounds;
            NA5v.GA5f targetBounds = this.cMyj.tFcs();
            this.nMyA = QMVN.oMVg.sMVO(entry.LineEndPaths, sourceBounds, targetBounds);
            this.MMyL = QMVN.oMVg.sMVO(entry.StrokeLoops, sourceBounds, targetBounds);
            this.VMyF = QMVN.oMVg.sMVO(entry.ClosedLoops, sourceBounds, targetBounds);
            this.YMys = QMVN.oMVg.sMVO(entry.FillLoops, sourceBounds, targetBounds);
        }

        /// <summary>
        /// EMVE splits the loop into runs of curve indexes. Each run becomes one stroke list
        /// ordered first, middle, last, and line ends are added at its two outer curves. Results go
        /// to MMyL and the shared lineEndPaths list.
        /// </summary>
        private void AddOpenPath(List<nA0X> loop, nA0X[] curvesByIndex, List<List<fAJO>> lineEndPaths, bool useSketchCurves)
        {
            List<List<int>> runs = QMVN.oMVg.EMVE(loop);
            LinkStyles.ArrowPair lineEnds = this.sMyy().LineEnds;
            List<List<CAed>> list = new();
            foreach (List<int> indexes in runs)
            {
                // Empty runs produce nothing.
                if (!eVaz.mVap.yV7Q(indexes))
                    continue;
                List<CAed> middle = new();
                List<CAed> first = null;
                // Starts empty so a one-index run, which never sets lastCurves, still has a valid
                // array.
                CAed[] lastCurves = new CAed[0];
                bool isFirst = true;
                int lastIndex = eVaz.mVap.Last(indexes);
                foreach (int i in indexes)
                {
                    nA0X curve = curvesByIndex[i];
                    CAed[] parts = null;
                    // Sketch parts are used only when asked for and present; otherwise the curve
                    // stands alone.
                    if (!useSketchCurves || curve.parts == null)
                    {
                        parts = new CAed[] { curve };
                    }
                    else
                    {
                        parts = curve.parts;
                    }
                    // The first index goes to first, the index equal to the run's last value goes
                    // to lastCurves, and all others are appended in order to middle.
                    if (isFirst)
                    {
                        first = eVaz.mVap.lVD1(parts);
                    }
                    else if (i == lastIndex)
                    {
                        lastCurves = parts;
                    }
                    else
                    {
                        middle.AddRange(parts);
                    }
                    isFirst = false;
                }
                // Curves for which yFNE(0.0001) holds are dropped from both ends before line ends
                // are built.
                first.RemoveAll(curve => curve.yFNE(0.0001));
                List<CAed> last;
                // A one-index run shares one list for both ends. For run [3], first and last are
                // the same list of curve 3's parts; for run [3,4,5], first holds 3, middle 4 and
                // last 5.
                if (indexes.Count > 1)
                {
                    last = eVaz.mVap.lVD1(lastCurves);
                    last.RemoveAll(curve => curve.yFNE(0.0001));
                }
                else
                {
                    last = first;
                }

                // The builder runs only if a start end is set and there is a first curve, or an
                // end end is set and there is a last curve.
                if (!global::Quaratia.Platform.PlatformEnumExtensions.None(lineEnds.Start) && eVaz.mVap.yV7Q(first)
                 || !global::Quaratia.Platform.PlatformEnumExtensions.None(lineEnds.End) && eVaz.mVap.yV7Q(last))
                {
                    eAbX.wAbW lineEndBuilder = new()
                    {
                        RAiZ = SMyV(),
                        rAiS = lineEnds,
                        NAbl = first,
                        IAba = last
                    };
                    // After rAbZ, its CAiu paths are kept and its NAbl and IAba replace first and
                    // last, so the stroke uses the builder's versions of the end curves.
                    lineEndBuilder.rAbZ();
                    lineEndPaths.AddRange(lineEndBuilder.CAiu);
                    first = lineEndBuilder.NAbl;
                    last = lineEndBuilder.IAba;
                }
                first.AddRange(middle);
                // The reference check keeps a shared first/last list from being appended to itself
                // and doubling the curves.
                if (last != first)
                    first.AddRange(last);
                if (eVaz.mVap.yV7Q<CAed>(first))
                    list.Add(first);
            }
            MMyL.AddRange(list);
        }

        /// <summary>
        /// As a stroke, the converted curves go to MMyL; otherwise the loop, with sketch parts
        /// expanded, goes to VMyF. Either way the same curves go to YMys. The stroke or border copy
        /// has one extra trailing null entry and the fill list does not.
        /// </summary>
        private void AddClosedLoop(bool asStroke, List<nA0X> loop)
        {
            if (asStroke)
            {
                List<CAed> curves = eVaz.mVap.lVD1(eVaz.mVap.Select(loop, new LVaf.gVah<nA0X, CAed>(JMIX.ToCurve)));
                List<CAed> closedCurves = new List<CAed>(curves);
                closedCurves.Add(null);
                this.MMyL.Add(closedCurves);
                this.YMys.Add(curves);
                return;
            }
            List<CAed> list = new();
            foreach (nA0X curve in loop)
            {
                if (curve.parts == null)
                {
                    list.Add(JMIX.ToCurve(curve));
                }
                else
                {
                    list.AddRange(eVaz.mVap.Select(curve.parts, new LVaf.gVah<CAed, CAed>(JMIX.ToCurve)));
                }
            }
            List<CAed> closedList = new List<CAed>(list);
            closedList.Add(null);
            this.VMyF.Add(closedList);
            this.YMys.Add(list);
        }

        /// <summary>
        /// The argument must cast to both CAed and iA8Z or an InvalidCastException is thrown.
        /// Curves with UA0e set are returned as they are; others are rebuilt from mAJg, SAJr and
        /// YAJV.
        /// </summary>
        private static CAed ToCurve(object curve)
        {
            if (!((CAed)curve).UA0e)
                return new CAed(((iA8Z)curve).mAJg, ((iA8Z)curve).SAJr, ((iA8Z)curve).YAJV);
            return (CAed)curve;
        }

        /// <summary>
        /// Fills YMys. With no image and no active inner shadow, the paths are filled straight with
        /// fill. Otherwise the image result is rendered once per ImageGridStyle key and, when
        /// useCache is set, drawn from imageCache afterwards.
        /// </summary>
        public void bMIR(rA2Q.vA2o context, gAlY.qAlB fill, SOWk.CacheableImageSource image, bool useCache = false)
        {
            xAkU.PAk1 graphics = context.lA2f;
            Dast.Effects.Shadow innerShadow = this.sMyy().InnerShadow;
            bool shadowOn = innerShadow != null && innerShadow.On;
            // A null fill falls back to the style's fill.
            if (fill == null)
                fill = this.sMyy().Fill;
            if (image.IsEmpty() && !shadowOn)
            {
                if (eVaz.mVap.jV7v(this.YMys))
                    graphics.YFga(fill.AFNe((NA5v.GA5f)this.cMyj, true), eVaz.mVap.lVD1(eVaz.mVap.Select(this.YMys, (List<CAed> curves) => this.CMI2(curves, true, true))));
                return;
            }
            // The image path needs at least one fill loop; unlike the plain fill it returns early
            // otherwise.
            if (this.YMys == null || !eVaz.mVap.yV7Q(this.YMys))
                return;
            QA5e? position = context.PA2e;
            QA5e origin = position.HasValue ? position.GetValueOrDefault() : graphics.dFgj();
            // sApZ derives the drawing bounds and an output scale from the origin minus the style
            // location, cMyj and context.xA2n.
            QA5e bounds = CA2X.YA2W.sApZ(origin - this.sMyy().Location, this.cMyj, context.xA2n, out double scale);
            // Every property that goes into the rendered image is set on the key, including the
            // fill (stored under Image), the inner shadow (under Bounds), the curves and the
            // offset of bounds from cMyj.
            OMyv.ImageGridStyle key = new OMyv.ImageGridStyle();
            key.pMgJ(image.GetHash());
            key.CornerRadius = this.sMyy().CornerRadius;
            key.BorderWidth = this.sMyy().BorderWidth;
            key.Size = this.cMyj.Size;
            key.CornerVisibility = this.sMyy().CornerVisibility;
            key.BorderVisibility = this.sMyy().BorderVisibility;
            key.SketchFactor = this.iMyH;
            key.Cells = this.fMyT;
            key.Mode = this.sMyy().ImageAlignment;
            key.Repeat = this.sMyy().ImageRepeat;
            key.Image = fill;
            key.Bounds = innerShadow;
            key.Alignment = bounds - this.cMyj.Location;
            key.Opacity = context.xA2n;
            // A hit is drawn only when context.TA2v is false; otherwise the image is rendered
            // again.
            rMgl.OMgK cached = useCache ? JMIX.imageCache[key] : null;
            if (cached != null && !context.TA2v)
            {
                graphics.bFg8(cached.Image, bounds);
                return;
            }
            // The final delegate builds the inner-shadow paths from the outline of YMys only when
            // uApW calls it.
            EAkj.xAkT rendered = CA2X.YA2W.uApW(graphics, image, context.JA20, this.cMyj, bounds, scale,
                eVaz.mVap.Select(this.YMys, (List<CAed> curves) => this.CMI2(curves, true, true)), key, shadowOn,
                () =>
                {
                    QMVN.oMVg.EMII<CAed>(this.YMys);
                    return eVaz.mVap.lVD1(eVaz.mVap.Select<List<CAed>, AAfl>(iA8Z.IA8P<CAed>(fAkD.HAk7.Outline(this.YMys), this.sMyy().InnerShadow.TA2H()), (List<CAed> curves) => this.CMI2(curves, true, true)));
                });
            if (!useCache)
                return;
            rMgl.OMgK entry = new rMgl.OMgK();
            entry.Image = rendered;
            entry.LMgD(this.cMyj);
            JMIX.imageCache[key] = entry;
        }

        /// <summary>
        /// Strokes closed borders (VMyF), then open strokes (MMyL), then fills line-end paths
        /// (nMyA). It returns at once when KAnU holds for the pen.
        /// </summary>
        public void uMIP(xAkU.PAk1 graphics, bool keepClip)
        {
            if (this.iMyi.KAnU())
                return;
            // The using scope passes a setter for pFgE and the current LFgG value; its disposal
            // ends the scope after all three drawing steps.
            using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(value => graphics.pFgE(value)), graphics.LFgG()))
            {
                bool isMac = B12G.C123.Information.oLJQ() == Quaratia.Platform.OS.Mac;
                KAvz border;
                // Pre7 builds a new pen from qAnO with the full border width; other box models
                // take vAnV and widen it by NMy9.
                if (this.vMyb == Quaratia.Platform.BoxModel.Pre7)
                {
                    border = new KAvz(this.iMyi.qAnO(), this.SMyV());
                }
                else
                {
                    border = this.iMyi.vAnV();
                    border.Width += this.NMy9;
                }
                if (eVaz.mVap.yV7Q(this.VMyF))
                {
                    // The clip set is an optional bounds rectangle for the Outside box model
                    // followed by the border paths themselves.
                    List<AAfl> clipPaths = this.GetBorderClipPaths(border.Width, out List<AAfl> borderPaths);
                    xAkA.tAkO state = null;
                    // On Mac the graphics state is saved and restored around the border drawing
                    // instead of resetting the clip.
                    if (isMac)
                        state = graphics.Save();
                    if (this.vMyb != Quaratia.Platform.BoxModel.Pre7)
                        graphics.YFNV(clipPaths, Quaratia.Platform.Drawing.CombineMode.Replace, false);
                    foreach (AAfl path in borderPaths)
                        graphics.nFgu(border, path);
                    if (isMac)
                        graphics.XFg0(state);
                    else if (!keepClip)
                        graphics.TFNN();
                }
                List<AAfl> strokePaths = AAfl.FromCurves(this.MMyL, this.iMyi.Width, this.vMyb);
                if (eVaz.mVap.yV7Q(strokePaths))
                    graphics.CFgS(this.iMyi, strokePaths);
                double width = this.iMyi.Width;
                // Line-end paths are filled with the pen set to width 1, and the original width is
                // put back afterwards.
                this.iMyi.Width = 1d;
                if (eVaz.mVap.jV7v(this.nMyA))
                    graphics.YFga(this.iMyi.qAnO(), eVaz.mVap.lVD1(eVaz.mVap.Select(this.nMyA, (List<fAJO> path) => this.CMI2(path, false, true))));
                this.iMyi.Width = width;
            }
        }

        private static AAfl CreateBoundsPath(QA5e bounds, double width)
        {
            AAfl path = new AAfl(default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox);
            // The rectangle is cMyj combined with the border width through QA5e's + operator.
            path.AddRectangle((NA5v.GA5f)(bounds + width));
            return path;
        }

        /// <summary>
        /// borderPaths returns only the border outlines; the returned clip list also starts with
        /// the bounds rectangle when the box model is Outside.
        /// </summary>
        private List<AAfl> GetBorderClipPaths(double width, out List<AAfl> borderPaths)
        {
            List<AAfl> list = ((this.vMyb == Quaratia.Platform.BoxModel.Outside) ? eVaz.mVap.yVDZ(JMIX.CreateBoundsPath(this.cMyj, width)) : new List<AAfl>());
            borderPaths = AAfl.FromCurves(this.VMyF, width, this.vMyb);
            list.AddRange(borderPaths);
            return list;
        }

        public static void lMIJ(object source, out double first, out double second)
        {
            first = 0.0;
            second = 0.0;
        }

        /// <summary>
        /// Returns null for a null or failing curve list, so callers such as gMIz may receive null
        /// entries.
        /// </summary>
        public AAfl CMI2<T>(List<T> curves, bool direct, bool close = true) where T : iA8Z
        {
            if (curves == null || !eVaz.mVap.yV7Q(curves))
                return null;
            IEnumerable<iA8Z> points;
            // direct casts the items to iA8Z unchanged; otherwise WMVX derives the points from the
            // curves.
            if (!direct)
                points = QMVN.oMVg.WMVX(curves);
            else
                points = eVaz.mVap.Select(curves, (T curve) => (iA8Z)curve);
            AAfl path = new AAfl(default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox);
            // Every path gets a bounding box sized by SMyV and the instance's box model, so paths
            // from one instance share those settings.
            path.XAvW(new BAW8.BoundingBox(this.SMyV()));
            path.BoxModel = this.vMyb;
            path.AddSegments(eVaz.mVap.lVD1(eVaz.mVap.Select(points, (iA8Z point) => point.cFNd())), false);
            if (close)
                path.Close();
            return path;
        }

        /// <summary>
        /// Fill-loop paths come first, then line-end paths; a null list is skipped.
        /// </summary>
        public List<AAfl> gMIz()
        {
            List<AAfl> list = new List<AAfl>();
            if (this.YMys != null)
                list.AddRange(eVaz.mVap.Select(this.YMys, (List<CAed> curves) => this.CMI2(curves, true, true)));
            if (this.nMyA != null)
                list.AddRange(eVaz.mVap.Select(this.nMyA, (List<fAJO> path) => this.CMI2(path, false, true)));
            return list;
        }

        public JMIX()
        {
        }

        /// <summary>
        /// Cache key for oMIK: equality compares doubles within 1E-05 and the curve lists through
        /// CAed.XA0T.
        /// </summary>
        private class GeometryKey
        {
            private readonly double borderWidth;

            private readonly bool strokeClosedLoops;

            private readonly List<List<CAed>> curves;

            private readonly double sketchAmount;

            private readonly double offset;

            private readonly LinkStyles.ArrowPair lineEnds;

            private readonly Quaratia.Platform.LineStyle linePattern;

            private readonly bool isTransparent;

            public GeometryKey(double borderWidth, bool strokeClosedLoops, List<List<CAed>> curves, double sketchAmount, double offset, LinkStyles.ArrowPair lineEnds, Quaratia.Platform.LineStyle linePattern, bool isTransparent)
            {
                this.borderWidth = borderWidth;
                this.strokeClosedLoops = strokeClosedLoops;
                this.curves = curves;
                this.sketchAmount = sketchAmount;
                this.offset = offset;
                this.lineEnds = lineEnds;
                this.linePattern = linePattern;
                this.isTransparent = isTransparent;
            }

            /// <summary>
            /// Two null keys are equal; a null left operand equals only a null right one.
            /// </summary>
            public static bool operator ==(GeometryKey left, GeometryKey right)
            {
                if (left is not null)
                    return left.EqualsCore(right);
                return right is null;
            }

            public static bool operator !=(GeometryKey left, GeometryKey right)
            {
                return !(left == right);
            }

            public override bool Equals(object other)
            {
                return this.EqualsCore(other as JMIX.GeometryKey);
            }

            /// <summary>
            /// Cheaper fields are compared first, so the curve comparison runs only when everything
            /// else matches.
            /// </summary>
            private bool EqualsCore(JMIX.GeometryKey other)
            {
                return global::Utilities.Numerics.NumericExtensions.IsNear(this.borderWidth, other.borderWidth, 1E-05) && this.strokeClosedLoops == other.strokeClosedLoops && global::Utilities.Numerics.NumericExtensions.IsNear(this.sketchAmount, other.sketchAmount, 1E-05) && global::Utilities.Numerics.NumericExtensions.IsNear(this.offset, other.offset, 1E-05) && this.lineEnds == other.lineEnds && this.linePattern == other.linePattern && this.isTransparent == other.isTransparent && CAed.XA0T(this.curves, other.curves);
            }

            /// <summary>
            /// Each field folds in as hash*397 ^ fieldHash, starting from 0, e.g. the first step
            /// gives 0*397 ^ h1 = h1. Only the loop count, the first loop's curve count and its
            /// second curve feed in from the curves.
            /// </summary>
            public override int GetHashCode()
            {
                int hash = 0;
                hash = hash * 397 ^ this.borderWidth.GetHashCode();
                hash = hash * 397 ^ this.strokeClosedLoops.GetHashCode();
                hash = hash * 397 ^ this.sketchAmount.GetHashCode();
                hash = hash * 397 ^ this.offset.GetHashCode();
                hash = hash * 397 ^ this.lineEnds.GetHashCode();
                hash = hash * 397 ^ this.linePattern.GetHashCode();
                hash = hash * 397 ^ this.isTransparent.GetHashCode();
                int loopCount = this.curves.Count;
                hash = hash * 397 ^ loopCount.GetHashCode();
                if (loopCount > 0)
                {
                    List<CAed> firstLoop = this.curves[0];
                    int curveCount = firstLoop.Count;
                    hash = hash * 397 ^ curveCount.GetHashCode();
                    if (curveCount > 1)
                    {
                        CAed curve = firstLoop[1];
                        hash = hash * 397 ^ curve.WA0E.GetHashCode();
                        hash = hash * 397 ^ curve.mAJg.GetHashCode();
                        hash = hash * 397 ^ curve.yA0G.GetHashCode();
                        hash = hash * 397 ^ curve.SAJr.GetHashCode();
                    }
                }
                return hash;
            }
        }

        /// <summary>
        /// The lists here are the ones oMIK assigned to the fields, and Bounds is what
        /// RestoreFromCache checks against the current bounds.
        /// </summary>
        private class GeometryEntry
        {
            public List<List<fAJO>> LineEndPaths { get; set; }

            public List<List<CAed>> StrokeLoops { get; set; }

            public List<List<CAed>> ClosedLoops { get; set; }

            public List<List<CAed>> FillLoops { get; set; }

            public QA5e Bounds { get; set; }
        }
    }
}
