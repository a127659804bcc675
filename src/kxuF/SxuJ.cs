/*
 * Turns the curve loops in TW4S into the path lists used to draw a stroked, filled shape, then
 * draws those lists. wW44 sorts each loop into fill paths (XW4e), border paths (cW4f), open paths
 * (dW45) and line-end shapes (MW4F), depending on the style, the corner radius and whether the
 * loop is closed. A finished build is stored in a static path cache and moved to the current
 * location when it is reused. JW4P fills XW4e, or renders an image or inner shadow through a
 * second static cache. PW43 strokes the open, border and line-end lists, so both drawing methods
 * read the lists that wW44 assigns.
 */
namespace kxuF
{
    using System;
    using System.Collections.Generic;
    using gxqi;
    using jxqo;
    using Oxq5;
    using VxT4;
    using LxAn;
    using lxqe;
    using nxqb;
    using qxug;
    using rx7U;
    using Ix7j;
    using Sxxh;
    using zxA9 = global::Strokes.StrokePen;
    using TxA8;
    using Uxqk;
    using XxAm;
    using ugr;
    using Wgh;
    using IxqF;
    using ox7b;
    using Rln;
    using Overrides;
    using Qx74;
    using rxAc;
    using SxQx = global::Quaratia.RectD;
    using Shared.Numerics;
    using HxxX;
    using Axu4;
    using GxQJ;
    using wxDc;
    using BmV;
    using AppRuntime;
    using YgM;
    using Lxuh;
    using gzw;

    public class SxuJ
    {
        /// <summary>
        /// Identifies one path build. Doubles match within 1E-05, the other flags must be equal,
        /// and the loops are compared last with xxAf.Xmn2.
        /// </summary>
        private class CacheKey
        {
            private readonly double width;

            private readonly bool hasInnerShadow;

            /// <summary>
            /// Holds the same list reference the constructor receives; CreateCacheKey passes TW4S
            /// itself.
            /// </summary>
            private readonly List<List<xxAf>> paths;

            private readonly double borderRadius;

            private readonly double borderWidth;

            private readonly pxTL lineEnds;

            private readonly Quaratia.Platform.LineStyle linePattern;

            private readonly bool isFillTransparent;

            public CacheKey(double width, bool hasInnerShadow, List<List<xxAf>> pathsForShadow, double borderRadius, double borderWidth, pxTL lineEnds, Quaratia.Platform.LineStyle linePattern, bool isFillTransparent)
            {
                this.width = width;
                this.hasInnerShadow = hasInnerShadow;
                this.paths = pathsForShadow;
                this.borderRadius = borderRadius;
                this.borderWidth = borderWidth;
                this.lineEnds = lineEnds;
                this.linePattern = linePattern;
                this.isFillTransparent = isFillTransparent;
            }

            public static bool operator ==(CacheKey left, CacheKey right)
            {
                // The object casts avoid calling this operator again; a null right operand is
                // handled by EqualsKey.
                if ((object)left == null)
                {
                    return (object)right == null;
                }
                return left.EqualsKey(right);
            }

            public static bool operator !=(CacheKey left, CacheKey right)
            {
                return !(left == right);
            }

            public override bool Equals(object obj)
            {
                return this.EqualsKey(obj as CacheKey);
            }

            private bool EqualsKey(CacheKey other)
            {
                // Scalar fields are checked first, so the path comparison only runs when all of
                // them match.
                if ((object)other == null || !NumberExtensions.IsNear(this.width, other.width, 1E-05) || this.hasInnerShadow != other.hasInnerShadow || !NumberExtensions.IsNear(this.borderRadius, other.borderRadius, 1E-05) || !NumberExtensions.IsNear(this.borderWidth, other.borderWidth, 1E-05) || this.lineEnds != other.lineEnds || this.linePattern != other.linePattern || this.isFillTransparent != other.isFillTransparent)
                {
                    return false;
                }
                return xxAf.Xmn2(this.paths, other.paths);
            }

            public override int GetHashCode()
            {
                // Mixes each scalar with the factor 397, then the loop count, the curve count of
                // the first loop and four members of its second curve; any other geometry only
                // affects equality, not the hash.
                int hashCode;
                hashCode = 0;
                hashCode = ((hashCode * 397) ^ width.GetHashCode());
                hashCode = ((hashCode * 397) ^ hasInnerShadow.GetHashCode());
                hashCode = ((hashCode * 397) ^ borderRadius.GetHashCode());
                hashCode = ((hashCode * 397) ^ borderWidth.GetHashCode());
                pxTL pxTL = lineEnds;
                hashCode = ((hashCode * 397) ^ pxTL.GetHashCode());
                hashCode = ((hashCode * 397) ^ linePattern.GetHashCode());
                hashCode = ((hashCode * 397) ^ isFillTransparent.GetHashCode());
                int pathCount = paths.Count;
                hashCode = ((hashCode * 397) ^ pathCount.GetHashCode());
                if (pathCount > 0)
                {
                    List<xxAf> list = paths[0];
                    int curveCount = list.Count;
                    hashCode = ((hashCode * 397) ^ curveCount.GetHashCode());
                    if (curveCount > 1)
                    {
                        xxAf xxAf4 = list[1];
                        hashCode = ((hashCode * 397) ^ xxAf4.GmnU.GetHashCode());
                        hashCode = ((hashCode * 397) ^ xxAf4.kWTe.GetHashCode());
                        hashCode = ((hashCode * 397) ^ xxAf4.Imnn.GetHashCode());
                        hashCode = ((hashCode * 397) ^ xxAf4.VWT5.GetHashCode());
                    }
                }
                return hashCode;
            }
        }

        /// <summary>
        /// Output lists of one build, plus the location they were built at, which ApplyCachedPaths
        /// translates from.
        /// </summary>
        private class CachedPaths
        {
            public List<List<Axqg>> LinePaths { get; set; }

            public List<List<xxAf>> BorderPaths { get; set; }

            public List<List<xxAf>> OpenPaths { get; set; }

            public List<List<xxAf>> FillPaths { get; set; }

            public Qxqy Location { get; set; }
        }

        /// <summary>
        /// Built with 500 and no callback in the static constructor; entries share their lists with
        /// the instance that stored them.
        /// </summary>
        private static readonly bl0<CacheKey, CachedPaths> PathCache;

        /// <summary>
        /// Its callback disposes an entry's image when it is invoked, so cached images belong to
        /// this cache.
        /// </summary>
        private static readonly bl0<Lxuh.GridImageStyle, Axu4.UxuL> ShadowCache;

        public List<List<Axqg>> uW4H;

        /// <summary>
        /// Line-end shapes produced by rxAa in AddBorderPaths; PW43 fills them with a 1.0-wide pen.
        /// </summary>
        public List<List<Axqg>> MW4F;

        public List<List<Axqg>> mW4V;

        public List<List<Axqg>> TW42;

        /// <summary>
        /// Border paths from AddBorderPaths and, in the text case, from AddOpenPath.
        /// </summary>
        public List<List<xxAf>> cW4f;

        /// <summary>
        /// Open paths, each followed by a null element; PW43 strokes them and also uses them as
        /// clip paths.
        /// </summary>
        public List<List<xxAf>> dW45;

        /// <summary>
        /// Fill paths; read by JW4P, GetInnerShadowPaths and BW4I.
        /// </summary>
        public List<List<xxAf>> XW4e;

        /// <summary>
        /// Added to the pen width by nW47 and PW43.
        /// </summary>
        public double lW4c;

        public double WW4N;

        /// <summary>
        /// Input loops; normalised in place by fWqH and BWqV before each build.
        /// </summary>
        public List<List<xxAf>> TW4S;

        public Qxqy QW4n;

        public Quaratia.Platform.BoxModel TW4U;

        public zxA9 jW4Y;

        public Quaratia.Platform.Drawing.LineJoin fW46;

        private global::Overrides.OverridableValue<ixxc> style = new global::Overrides.OverridableValue<ixxc>(new ixxc(new lxxp[2]
        {
            new lxxp((qzn)null, FxDB.bJku(526876), false),
            lxxp.om4G
        }), true);

        /// <summary>
        /// Effective stroke width; for example a pen width of 2 and lW4c of 0.5 give 2.5. It feeds
        /// the cache key, the line-end builder and each PathData from GW4E.
        /// </summary>
        public double nW47()
        {
            return this.jW4Y.Width + this.lW4c;
        }

        static SxuJ()
        {
            // Both caches are created once per process and shared by every instance.
            SxuJ.ShadowCache = new bl0<Lxuh.GridImageStyle, Axu4.UxuL>(50, new Hg3.agl<Lxuh.GridImageStyle, Axu4.UxuL>((key, entry) => entry.Image.Dispose()), false);
            SxuJ.PathCache = new bl0<CacheKey, CachedPaths>(500, null, false);
        }

        public void qW4u(global::Overrides.OverridableValue<ixxc> value)
        {
            this.style = value;
        }

        public ixxc XW48()
        {
            return this.style.Value;
        }

        private CacheKey CreateCacheKey(double borderRadius)
        {
            // The shape is normalised first, so the key holds TW4S in the same form the build
            // uses. Border width is always 0.0 here.
            bool hasInnerShadow = G2e.a2K.wvRH(this.TW4U);
            qxug.jxuU.fWqH<xxAf>(ref this.TW4S);
            qxug.jxuU.BWqV<xxAf>(this.TW4S);
            return new CacheKey(this.nW47(), hasInnerShadow, this.TW4S, borderRadius, 0.0, this.XW48().LineEnds, this.XW48().LinePattern, this.XW48().Fill.IsTransparent);
        }

        public void wW44(double borderRadius, bool useCache = true)
        {
            // These three lists are reset on every call, including a cache hit.
            this.mW4V = new List<List<Axqg>>();
            this.TW42 = new List<List<Axqg>>();
            this.uW4H = new List<List<Axqg>>();
            CacheKey cacheKey = null;
            // On a hit the stored lists are applied and no geometry is built. Without the cache,
            // cacheKey stays null.
            if (useCache)
            {
                cacheKey = this.CreateCacheKey(borderRadius);
                CachedPaths cachedPaths = SxuJ.PathCache[cacheKey];
                if (cachedPaths != null)
                {
                    this.ApplyCachedPaths(cachedPaths);
                    return;
                }
            }
            // This value becomes the text flag passed to AddOpenPath; the cache key records the
            // same call as hasInnerShadow.
            bool text = G2e.a2K.wvRH(this.TW4U);
            bool renderLineStylesOutsideTheBorder = qxug.jxuU.qWqw(this.nW47());
            qxug.jxuU.fWqH<xxAf>(ref this.TW4S);
            qxug.jxuU.BWqV<xxAf>(this.TW4S);
            // An empty shape clears the output lists through PW4O and stores nothing in the cache.
            if (!zgc.PTqx(this.TW4S))
            {
                this.PW4O();
                return;
            }
            // A radius of 1E-05 or less counts as zero, so loops are not split by priority.
            bool lineAlongBorder = !NumberExtensions.IsZero(borderRadius, 1E-05);
            // Wraps every curve of every loop in an OffsetCurve, keeping the loop structure.
            List<List<XxAm.OffsetCurve>> loops = zgc.ITqD(zgc.Select(this.TW4S, path => zgc.ITqD(zgc.Select(path, curve => new XxAm.OffsetCurve(curve)))));
            List<List<Axqg>> linePaths = new List<List<Axqg>>();
            this.cW4f = new List<List<xxAf>>();
            this.dW45 = new List<List<xxAf>>();
            this.XW4e = new List<List<xxAf>>();
            // fWqH returns the count that sizes the lookup array; each segment's wWTS then indexes
            // it, so AddBorderPaths can fetch segments by shape index.
            int num = qxug.jxuU.fWqH<XxAm.OffsetCurve>(ref loops);
            qxug.jxuU.BWqV<XxAm.OffsetCurve>(loops);
            XxAm.OffsetCurve[] array = new XxAm.OffsetCurve[num];
            foreach (XxAm.OffsetCurve loopSegment in zgc.ATqM<List<XxAm.OffsetCurve>, XxAm.OffsetCurve>(loops, loop => loop, false))
            {
                array[loopSegment.wWTS] = loopSegment;
            }
            foreach (List<XxAm.OffsetCurve> item in loops)
            {
                bool isClosed = zgc.WTqi<XxAm.OffsetCurve>(item, segment => !segment.LmUt);
                // Outside-border mode only produces fill geometry: split into sub-curves when the
                // radius is non-zero, plain curves otherwise.
                if (renderLineStylesOutsideTheBorder)
                {
                    if (lineAlongBorder)
                    {
                        this.AddFillPath(item);
                    }
                    else
                    {
                        this.XW4e.Add(zgc.ITqD(zgc.Select(item, ToCurve)));
                    }
                }
                else if (isClosed)
                {
                    // Closed loops with a transparent fill and no image, or loops for which hWuj
                    // holds, get border paths only. Otherwise a non-zero radius adds split border
                    // paths plus a split fill, and a zero radius adds a plain fill plus unsplit
                    // borders.
                    if ((this.XW48().Fill.IsTransparent && this.XW48().Image.IsEmpty()) || qxug.jxuU.hWuj<XxAm.OffsetCurve>(item))
                    {
                        this.AddBorderPaths(item, array, linePaths, lineAlongBorder);
                    }
                    else if (lineAlongBorder)
                    {
                        this.AddBorderPaths(item, array, linePaths, true);
                        this.AddFillPath(item);
                    }
                    else
                    {
                        this.XW4e.Add(zgc.ITqD(zgc.Select(item, ToCurve)));
                        this.AddBorderPaths(item, array, linePaths, false);
                    }
                }
                else
                {
                    // Loops with an open segment go through AddOpenPath.
                    this.AddOpenPath(text, item);
                }
            }
            this.MW4F = linePaths;
            // The cached entry holds the same list instances as this object's fields, so later
            // changes to these lists would also change the cache.
            CachedPaths cachedPaths2 = new CachedPaths();
            cachedPaths2.LinePaths = this.MW4F;
            cachedPaths2.BorderPaths = this.cW4f;
            cachedPaths2.OpenPaths = this.dW45;
            cachedPaths2.FillPaths = this.XW4e;
            // The location is stored so a later hit at another position can be translated from it.
            Qxqy value = this.QW4n.RCh7();
            cachedPaths2.Location = value.WWyQ();
            if (useCache)
            {
                SxuJ.PathCache[cacheKey] = cachedPaths2;
            }
        }

        /// <summary>
        /// Replaces the output lists with empty ones; XW4e and TW4S keep their values.
        /// </summary>
        public void PW4O()
        {
            this.uW4H = new List<List<Axqg>>();
            this.MW4F = new List<List<Axqg>>();
            this.mW4V = new List<List<Axqg>>();
            this.TW42 = new List<List<Axqg>>();
            this.cW4f = new List<List<xxAf>>();
            this.dW45 = new List<List<xxAf>>();
        }

        /// <summary>
        /// Segments flagged LmUt add their sub-curves, and every other segment adds a single
        /// converted curve, giving one flat fill loop.
        /// </summary>
        private void AddFillPath(List<XxAm.OffsetCurve> loop)
        {
            List<xxAf> innerPath = new List<xxAf>();
            foreach (XxAm.OffsetCurve item in loop)
            {
                if (item.LmUt)
                {
                    innerPath.AddRange(zgc.Select(item.subCurves, ToCurve));
                }
                else
                {
                    innerPath.Add(ToCurve(item));
                }
            }
            this.XW4e.Add(innerPath);
        }

        private void ApplyCachedPaths(CachedPaths cachedPaths)
        {
            Qxqy translation = cachedPaths.Location;
            // At the stored location the cached lists are used as is, without copying.
            if (translation.Equals((object)this.QW4n.eChA()))
            {
                this.MW4F = cachedPaths.LinePaths;
                this.cW4f = cachedPaths.BorderPaths;
                this.dW45 = cachedPaths.OpenPaths;
                this.XW4e = cachedPaths.FillPaths;
                return;
            }
            // At any other location, nWu6 maps each list from the stored location to the current
            // one.
            IPointQuad destLocation = this.QW4n.eChA();
            this.MW4F = qxug.jxuU.nWu6<Axqg>(cachedPaths.LinePaths, translation, destLocation);
            this.cW4f = qxug.jxuU.nWu6<xxAf>(cachedPaths.BorderPaths, translation, destLocation);
            this.dW45 = qxug.jxuU.nWu6<xxAf>(cachedPaths.OpenPaths, translation, destLocation);
            this.XW4e = qxug.jxuU.nWu6<xxAf>(cachedPaths.FillPaths, translation, destLocation);
        }

        /// <summary>
        /// KWqv splits the loop into groups of shape indices. In each group the first index gives
        /// the outer path, the last gives the end part and any indices between give inner curves.
        /// For example, the group [3,5,7] puts 3 in outer, 5 in inner and 7 in the end part; the
        /// group [4] uses 4 as both outer and end.
        /// </summary>
        private void AddBorderPaths(List<XxAm.OffsetCurve> loop, XxAm.OffsetCurve[] loopsByShapeIndex, List<List<Axqg>> linePaths, bool splitPolygonByPriorityIndex)
        {
            List<List<int>> segment = qxug.jxuU.KWqv(loop);
            pxTL lineEnds = this.XW48().LineEnds;
            List<List<xxAf>> newEdges = new List<List<xxAf>>();
            foreach (List<int> item in segment)
            {
                // Empty groups add nothing.
                if (!zgc.PTqx(item)) continue;
                List<xxAf> innerPath = new List<xxAf>();
                List<xxAf> outerPath = null;
                xxAf[] previousLoop = new xxAf[0];
                bool isFirst = true;
                int index4LastLoop = zgc.Last(item);
                foreach (int index in item)
                {
                    XxAm.OffsetCurve loop2 = loopsByShapeIndex[index];
                    xxAf[] nextLoop;
                    // Sub-curves are only used when splitting is requested and the segment has
                    // them; otherwise the segment counts as one curve.
                    if (splitPolygonByPriorityIndex && loop2.subCurves != null)
                    {
                        nextLoop = loop2.subCurves;
                    }
                    else
                    {
                        nextLoop = new xxAf[1]
                        {
                            loop2
                        };
                    }
                    // The first index is tested before the last, so a single-index group fills
                    // only outerPath.
                    if (isFirst)
                    {
                        outerPath = zgc.ITqD(nextLoop);
                    }
                    else if (index == index4LastLoop)
                    {
                        previousLoop = nextLoop;
                    }
                    else
                    {
                        innerPath.AddRange(nextLoop);
                    }
                    isFirst = false;
                }
                // lineEndPath is the same list as outerPath, so the RemoveAll below changes both.
                List<xxAf> lineEndPath = outerPath;
                // Removes every curve for which SCxS(0.0001) holds from the outer part.
                outerPath.RemoveAll((xxAf curve) => curve.SCxS(0.0001));
                List<xxAf> obj;
                // With more than one index the end part is a separate list; with one index it is
                // the outer list itself.
                if (item.Count > 1)
                {
                    obj = zgc.ITqD(previousLoop);
                    obj.RemoveAll((xxAf curve) => curve.SCxS(0.0001));
                }
                else
                {
                    obj = lineEndPath;
                }
                // Line ends are built only when one of the two line-end settings is set and the
                // matching path has curves. rxAa appends its shapes to linePaths and may replace
                // both parts.
                if ((!G2e.a2K.None(lineEnds.fWDR) && zgc.PTqx(lineEndPath)) || (!G2e.a2K.None(lineEnds.fWDx) && zgc.PTqx(obj)))
                {
                    rxAa rxAa = new rxAa();
                    rxAa.vmDc = nW47();
                    rxAa.NmDN = lineEnds;
                    rxAa.GmbA = lineEndPath;
                    rxAa.Qmbj = obj;
                    rxAa v = rxAa;
                    v.Gmb6();
                    linePaths.AddRange(v.FmDS);
                    lineEndPath = v.GmbA;
                    obj = v.Qmbj;
                }
                lineEndPath.AddRange(innerPath);
                // Skips the append when both names point to one list, which would otherwise add
                // the outer curves to themselves.
                if ((object)obj != lineEndPath)
                {
                    lineEndPath.AddRange(obj);
                }
                // Groups whose curves were all removed add nothing to cW4f.
                if (zgc.PTqx(lineEndPath))
                {
                    newEdges.Add(lineEndPath);
                }
            }
            this.cW4f.AddRange(newEdges);
        }

        /// <summary>
        /// Each open loop gives a flat fill copy in XW4e and a second copy ending in a null
        /// element. With text set, that copy goes to cW4f without splitting; otherwise segments
        /// with sub-curves are split and the copy goes to dW45.
        /// </summary>
        private void AddOpenPath(bool text, List<XxAm.OffsetCurve> loop)
        {
            if (text)
            {
                List<xxAf> list7 = zgc.ITqD(zgc.Select(loop, ToCurve));
                var item24 = new List<xxAf>(list7);
                item24.Add(null);
                List<xxAf> item25 = item24;
                cW4f.Add(item25);
                XW4e.Add(list7);
                return;
            }
            List<xxAf> innerPath = new List<xxAf>();
            foreach (XxAm.OffsetCurve item26 in loop)
            {
                if (item26.subCurves == null)
                {
                    innerPath.Add(ToCurve(item26));
                }
                else
                {
                    innerPath.AddRange(zgc.Select(item26.subCurves, ToCurve));
                }
            }
            List<xxAf> item27 = new List<xxAf>(innerPath);
            item27.Add(null);
            List<xxAf> lineEndPath = item27;
            dW45.Add(lineEndPath);
            XW4e.Add(innerPath);
        }

        /// <summary>
        /// The argument is cast to xxAf to read LmUt, so callers pass xxAf-based objects. Flagged
        /// curves are returned unchanged; others become a new xxAf built from kWTe, VWT5 and wWTS.
        /// </summary>
        private static xxAf ToCurve(object curve)
        {
            if (((xxAf)curve).LmUt)
            {
                return (xxAf)curve;
            }
            lxqe.mxqK source = (lxqe.mxqK)curve;
            return new xxAf(source.kWTe, source.VWT5, source.wWTS);
        }

        public void JW4P(IxqF.nxqJ context, GxQJ.NxQk fill, BmV.ImageAsset image, bool useCache = false)
        {
            Ix7j.jx7C gfx = context.mWvT;
            Uxqk.uxqN innerShadow = this.XW48().InnerShadow;
            bool hasInnerShadow = innerShadow != null && innerShadow.On;
            // A null fill falls back to the style's fill.
            if (fill == null)
            {
                fill = this.XW48().Fill;
            }
            // With no image and no active inner shadow, the fill paths are filled directly with a
            // brush built for QW4n, and no cache is used.
            if (image.IsEmpty() && !hasInnerShadow)
            {
                if (zgc.tTqa(this.XW4e))
                {
                    gfx.tCyO(fill.MCx1((IPointQuad)this.QW4n, true), zgc.ITqD(zgc.Select(this.XW4e, this.ToFillPath)));
                }
                return;
            }
            // From here on the image path needs at least one fill loop.
            if (this.XW4e == null || !zgc.PTqx(this.XW4e))
            {
                return;
            }
            Qxqy? origin = context.MWvs;
            // Uses the context position when it is set, otherwise the value gfx.dCyR returns.
            Qxqy position = origin.HasValue ? origin.GetValueOrDefault() : gfx.dCyR();
            double dilation;
            Qxqy offset = jxqo.yxqY.QWsW(position - this.XW48().Location, this.QW4n, context.iWvv, out dilation);
            Lxuh.GridImageStyle axuc = new Lxuh.GridImageStyle();
            axuc.iWB6(image.GetHash());
            axuc.CornerRadius = this.XW48().CornerRadius;
            axuc.BorderWidth = this.XW48().BorderWidth;
            axuc.Size = this.QW4n.Size;
            axuc.CornerVisibility = this.XW48().CornerVisibility;
            axuc.BorderVisibility = this.XW48().BorderVisibility;
            axuc.SketchFactor = this.WW4N;
            axuc.Cells = this.TW4S;
            axuc.Source = XW48().ImageAlignment;
            axuc.Repeat = XW48().ImageRepeat;
            axuc.Image = fill;
            axuc.Placement = innerShadow;
            // The offset is stored relative to QW4n.Location, so draws with the same relative
            // offset and otherwise equal inputs match one cache entry.
            axuc.Alignment = offset - this.QW4n.Location;
            axuc.Opacity = context.iWvv;
            Lxuh.GridImageStyle key = axuc;
            // A cached image is drawn only when caching is on and the context's nWv0 flag is
            // clear; otherwise the image is rendered again.
            Axu4.UxuL cached = useCache ? SxuJ.ShadowCache[key] : null;
            if (cached != null && !context.nWv0)
            {
                gfx.yCxI(cached.Image, offset);
                return;
            }
            // GetInnerShadowPaths is passed as a callback, so inner shadow outlines are only built
            // if pWss calls for them.
            ox7b.IImage shadowImage = jxqo.yxqY.pWss(gfx, image, context.pWvm, this.QW4n, offset, dilation, zgc.Select(this.XW4e, this.ToShadowPath), key, hasInnerShadow, this.GetInnerShadowPaths);
            // The new image is cached only on request; the cache's callback later disposes it.
            if (useCache)
            {
                Axu4.UxuL entry = new Axu4.UxuL();
                entry.Image = shadowImage;
                entry.FWBc(this.QW4n);
                SxuJ.ShadowCache[key] = entry;
            }
        }

        /// <summary>
        /// Normalises XW4e in place, outlines it, applies sWT8 with the inner shadow's vW0U value,
        /// and turns each result into a closed path.
        /// </summary>
        private List<rxAc.PathData> GetInnerShadowPaths()
        {
            qxug.jxuU.BWqV<xxAf>(this.XW4e);
            return zgc.ITqD(zgc.Select(lxqe.mxqK.sWT8<xxAf>(rx7U.Jx7X.Outline(this.XW4e), this.XW48().InnerShadow.vW0U()), this.ToInnerShadowPath));
        }

        public void PW43(Ix7j.jx7C gfx, bool disableLineCap)
        {
            // Nothing is drawn when xmN9 holds for the pen.
            if (this.jW4Y.xmN9())
            {
                return;
            }
            // The scope is created from the current gfx.sCyU() value and a callback to gfx.rCyS.
            using (Disposables.DisposableAction scope = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(val => gfx.rCyS(val)), gfx.sCyU()))
            {
                bool isMac = AppRuntime.AppHost.Options.wCns() == Quaratia.Platform.OS.Mac;
                zxA9 zxA;
                // Both branches give a pen as wide as nW47: Pre7 builds a new pen with that width,
                // while the other box models copy the pen and add lW4c.
                if (this.TW4U == Quaratia.Platform.BoxModel.Pre7)
                {
                    zxA = new zxA9(this.jW4Y.GmNH(), this.nW47());
                }
                else
                {
                    zxA = this.jW4Y.lmN7();
                    zxA.Width += this.lW4c;
                }
                if (zgc.PTqx(this.dW45))
                {
                    List<rxAc.PathData> differenceForLineStyleInWhite;
                    // Open paths are stroked inside a clip made from themselves, plus the bounds
                    // for the Outside box model.
                    List<rxAc.PathData> list = this.GetClipPaths(zxA.Width, out differenceForLineStyleInWhite);
                    Qx74.Nx7L nx7L = null;
                    if (isMac)
                    {
                        // On Mac the graphics state is saved here and restored after stroking;
                        // elsewhere mCxC runs instead, unless disableLineCap is set.
                        nx7L = gfx.Save();
                    }
                    if (this.TW4U != Quaratia.Platform.BoxModel.Pre7)
                    {
                        // The Pre7 box model strokes open paths without setting a clip.
                        gfx.UCx7(list, Quaratia.Platform.Drawing.CombineMode.Replace, false);
                    }
                    foreach (rxAc.PathData current in differenceForLineStyleInWhite)
                    {
                        gfx.tCyd(zxA, current);
                    }
                    if (isMac)
                    {
                        gfx.kCyG(nx7L);
                    }
                    else if (!disableLineCap)
                    {
                        gfx.mCxC();
                    }
                }
                // Border paths are stroked with the unwidened pen.
                List<rxAc.PathData> list2 = rxAc.PathData.FromCurves(this.cW4f, this.jW4Y.Width, this.TW4U);
                if (zgc.PTqx(list2))
                {
                    gfx.hCyh(this.jW4Y, list2);
                }
                // Line-end shapes are filled with the pen's width set to 1.0; the original width
                // is put back afterwards.
                double width = this.jW4Y.Width;
                this.jW4Y.Width = 1.0;
                if (zgc.tTqa(this.MW4F))
                {
                    gfx.tCyO(this.jW4Y.GmNH(), zgc.ITqD(zgc.Select(this.MW4F, this.ToLinePath)));
                }
                this.jW4Y.Width = width;
            }
        }

        /// <summary>
        /// One rectangle taken from loopOffset plus borderWidth, with the BorderBox model.
        /// </summary>
        private static rxAc.PathData CreateBoundsPath(Qxqy loopOffset, double borderWidth)
        {
            rxAc.PathData fxAB = new rxAc.PathData(null, Quaratia.Platform.BoxModel.BorderBox);
            fxAB.AddRectangle((IPointQuad)(loopOffset + borderWidth));
            return fxAB;
        }

        /// <summary>
        /// The returned list starts with the bounds rectangle for the Outside box model, followed
        /// by the open paths; the out value holds only the open paths.
        /// </summary>
        private List<rxAc.PathData> GetClipPaths(double borderWidth, out List<rxAc.PathData> differenceForLineStyleInWhite)
        {
            List<rxAc.PathData> list;
            if (this.TW4U == Quaratia.Platform.BoxModel.Outside)
            {
                list = zgc.WTqS(CreateBoundsPath(this.QW4n, borderWidth));
            }
            else
            {
                list = new List<rxAc.PathData>();
            }
            differenceForLineStyleInWhite = rxAc.PathData.FromCurves(this.dW45, borderWidth, this.TW4U);
            list.AddRange(differenceForLineStyleInWhite);
            return list;
        }

        /// <summary>
        /// Both outputs are always zero, whatever curve is passed.
        /// </summary>
        public static void fW4G(object curve, out double dilationX, out double dilationY)
        {
            dilationX = 0.0;
            dilationY = 0.0;
        }

        /// <summary>
        /// Returns null for a null or empty path. Closed paths keep their curve order, while open
        /// ones first pass through kWqi. The result uses the nW47 size, the TW4U box model and
        /// curves converted by HCxc.
        /// </summary>
        public rxAc.PathData GW4E<TCurve>(List<TCurve> path, bool isClosed, bool healLine = true) where TCurve : lxqe.mxqK
        {
            if (path == null)
            {
                return null;
            }
            if (!zgc.PTqx(path))
            {
                return null;
            }
            IEnumerable<lxqe.mxqK> enumerable;
            if (isClosed)
            {
                enumerable = zgc.Select<TCurve, lxqe.mxqK>(path, curve => curve);
            }
            else
            {
                enumerable = qxug.jxuU.kWqi<TCurve>(path);
            }
            rxAc.PathData fxAB = new rxAc.PathData(null, Quaratia.Platform.BoxModel.BorderBox);
            fxAB.VmNu(new SxQx(nW47()));
            fxAB.BoxModel = TW4U;
            fxAB.AddItems(zgc.ITqD(zgc.Select(enumerable, curve => curve.HCxc())), false);
            // Every wrapper below passes true, so line-end paths are closed as well.
            if (healLine)
            {
                fxAB.ClosePath();
            }
            return fxAB;
        }

        /// <summary>
        /// Fill paths come first, then line-end paths; a null list is skipped, and an empty inner
        /// path adds a null entry.
        /// </summary>
        public List<rxAc.PathData> BW4I()
        {
            List<rxAc.PathData> list = new List<rxAc.PathData>();
            if (this.XW4e != null)
            {
                list.AddRange(zgc.Select(this.XW4e, ToOutlinePath));
            }
            if (this.MW4F != null)
            {
                list.AddRange(zgc.Select(this.MW4F, ToLinePath));
            }
            return list;
        }

        /// <summary>
        /// This and the next three converters all produce closed, healed paths through GW4E.
        /// </summary>
        private rxAc.PathData ToFillPath(List<xxAf> path)
        {
            return this.GW4E(path, true, true);
        }

        private rxAc.PathData ToShadowPath(List<xxAf> path)
        {
            return this.GW4E(path, true, true);
        }

        private rxAc.PathData ToInnerShadowPath(List<xxAf> path)
        {
            return this.GW4E(path, true, true);
        }

        private rxAc.PathData ToOutlinePath(List<xxAf> path)
        {
            return this.GW4E(path, true, true);
        }

        /// <summary>
        /// The only converter that treats its path as open, so kWqi is applied before the path is
        /// built.
        /// </summary>
        private rxAc.PathData ToLinePath(List<Axqg> path)
        {
            return this.GW4E(path, false, true);
        }
    }
}
