/*
 * Geometry, hit-testing, drawing and cache helpers for this partial class. Positions are found by
 * walking up the chain of containers and their owners, adding each owner's location. Bounding
 * rectangles and selection shapes are memoised in the VI24 and xI25 dictionaries under an X1nk key
 * built from the request flags plus mI46() and WIJa(). ELRm empties those caches and rIPI spreads
 * the clearing upward, so any change that moves or resizes an object must go through rIPI before
 * the next UIPc or IIPy call. Drawing chooses between a plain pass, an offscreen bitmap pass for
 * shadows, and a hidden-object mask pass.
 */
using System;
using System.Collections.Generic;
using BIpd;
using SIDp;
using YAA2;
using Dast.Effects;
using VIph;
using MV8j;
using wORE;
using cyNs;
using xAkU;
using oABs;
using eAZd;
using eVaz;
using SyMy;
using HyA8;

namespace eI6b
{
    public abstract partial class FI6j : RORG, yIpt, eIpm, NAAJ
    {
        public static IDisposable yIPH()
        {
            // hwx is created lazily from hwm.hxy on the first call and reused afterwards; it is
            // then handed to QVS4 together with SIpr.
            if (FI6j.ajn.hwx == null)
            {
                FI6j.ajn.hwx = new bVak.tVal<bool>(FI6j.ajn.hwm.hxy);
            }
            return YVS5.dVSP.QVS4(FI6j.ajn.hwx, FI6j.SIpr);
        }

        /// <summary>
        /// Sums the LocationInDiagram of each owner found while walking up the containers, stopping
        /// at containingRepeaterInstance, at a container with no owner, or at a ByMI panel whose
        /// IyMt() is true (its jL6X() is added instead of the owner's location). For example,
        /// owners at (10,5) and (20,0) above this object give (30,5). Repeater owners also
        /// contribute their PaddingLocation.
        /// </summary>
        public global::Quaratia.Geometry.Vector2D FLRY(xID2 containingRepeaterInstance = null)
        {
            if (containingRepeaterInstance == null)
                containingRepeaterInstance = rFrX().SOCr() as xID2;

            global::Quaratia.Geometry.Vector2D result = global::Quaratia.Geometry.Vector2D.Zero;

            // The loop has no increment clause; the container advances on the last line of the
            // body.
            for (lyA4 container = OI4z() as lyA4; container != null && container != containingRepeaterInstance; )
            {
                FI6j owner = container.pL6W();

                if (owner == null)
                {
                    return result;
                }

                ByMI panel = container as ByMI;

                if (panel != null && panel.IyMt())
                {
                    result += panel.jL6X();
                    return result;
                }

                result += owner.LocationInDiagram;

                if (owner is Quaratia.DocumentModel.Objects.Repeater repeater)
                {
                    result += repeater.PaddingLocation;
                }

                container = owner.OI4z() as lyA4;
            }

            return result;
        }

        /// <summary>
        /// Recursive version that adds every container owner's offset all the way up, with no
        /// repeater or ByMI panel stop as in FLRY.
        /// </summary>
        public global::Quaratia.Geometry.Vector2D eI4Z()
        {
            lyA4 container = OI4z() as lyA4;

            if (container == null)
            {
                return LocationInDiagram;
            }

            return LocationInDiagram + container.pL6W().eI4Z();
        }

        public global::Geometry.Rect xI4u()
        {
            // Only an xID2 returned by wI8j() shifts the rectangle, by its LI6A; otherwise Rect is
            // returned unchanged.
            xID2 xid2 = this.wI8j() as xID2;

            return xid2 == null ? Rect : Rect + xid2.LI6A;
        }

        public global::Quaratia.Geometry.Vector2D dI4l()
        {
            xID2 xid2 = this.wI8j() as xID2;

            return xid2 == null ? global::Quaratia.Geometry.Vector2D.Zero : xid2.LI6A;
        }

        public virtual NA5v.GA5f SizingRect => FA45.EA4P.JA8x(Rect, Rotation);

        public virtual global::Quaratia.Geometry.Vector2D FootnoteLocation => SizingRect.lFNJ();

        /// <summary>
        /// Same as SizingRect but with Rect first shifted by the accumulated container offset from
        /// FLRY().
        /// </summary>
        public virtual NA5v.GA5f SizingRectInEditorDiagram => FA45.EA4P.JA8x(Rect + FLRY(), Rotation);

        public bool mIPq(global::Geometry.Rect rect) { return oLRw().HFcI(rect); }

        public global::Geometry.Rect GIPA()
        {
            return this.OIPO(new List<ValueTypes.ValuePair<string, global::Geometry.Rect>>(), true);
        }

        /// <summary>
        /// Takes the cached UIPc rectangle with every flag true except recalculate, which is passed
        /// through, and shifts it into editor-diagram coordinates with FLRY().
        /// </summary>
        public virtual global::Geometry.Rect oLRw(bool recalculate = true) { return UIPc(true, true, recalculate, true, true) + FLRY(); }

        public bool zIPM(global::Geometry.Rect rect)
        {
            // The state object carries rect so that its hza method can be passed to AV7e as the
            // test applied to the selection shapes.
            ajs state = new ajs();

            state.rect = rect;

            return tIPV().AV7e(state.hza);
        }

        public bool QIPL(global::Geometry.Rect rect, RenderContext ctx)
        {
            global::Geometry.Rect renderRect = XIPN(ctx);

            return renderRect.HFcI(rect);
        }

        public virtual bool cLRQ(global::Quaratia.Geometry.Vector2D point, bool fallBackToOwnTest = false)
        {
            ajt state = new ajt();

            state.point = point;

            Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel;

            // A state panel that rejects the point vetoes the hit before the object's own shapes
            // are tried.
            if (qIpQ.WidgetTreeExtensions.TryGetStatePanel(this, out dynamicPanel) && !dynamicPanel.cLRQ(state.point, false))
            {
                return false;
            }

            if (tIPV().AV7e(state.hzb))
            {
                return true;
            }

            // MI6X is consulted only when the caller asks for it and no selection shape matched.
            if (fallBackToOwnTest)
                return MI6X(state.point);

            return false;
        }

        public bool LI45() { return wI8D().TAgu(false); }

        public void aIPF(RenderContext ctx)
        {
            // A full draw happens when the object is forced visible for this context or
            // iI83().pI4L() holds; otherwise only the hidden-object mask may be drawn.
            if (JIPs(ctx) || iI83().pI4L())
            {
                qIP9(ctx);
            }
            else if (iI8B())
            {
                RLRf(ctx);
            }
        }

        protected void qIP9(RenderContext ctx)
        {
            // The bitmap shadow path is taken only when SIpr is set, the object is not contained,
            // and at least one of the two shadows is on.
            if (SIpr && !IsContained && (OuterShadow.On || InnerShadow.On))
            {
                mIPT(ctx);
            }
            else
            {
                KLZy(ctx);
            }
        }

        protected void mIPT(RenderContext ctx)
        {
            global::Geometry.Rect boundingRect = BoundingRect;
            global::Geometry.Rect shadowRect = ctx.GetRenderModel().AFNr(Rect, OuterShadow);
            global::Quaratia.Geometry.Vector2D offset = shadowRect.Location - Location;
            // Example: Size 100x50 and a shadow rect of 110x55 give a scale of 1.1, so a 120x60
            // bounding rect needs a 528x264 bitmap (factor 4 times that scale).
            global::Geometry.Size2D scale = shadowRect.Size / Size;
            global::Geometry.Size2D bitmapSize = boundingRect.Size * 4.0 * scale;
            PAk1 bitmapContext;

            using (EAkj.xAkT bitmap = B12G.C123.D1px().QFND(bitmapSize, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out bitmapContext, true, true))
            {
                bitmapContext.aFg7(new ColorBrush(KABK.fABu.QAY8()), 0.0, 0.0, bitmap.Width, bitmap.Height);
                bitmapContext.DFg6(4.0, 4.0);
                bitmapContext.jFgP(-boundingRect.Location - offset);
                // KLZy draws into a fresh RenderContext over the bitmap context instead of into
                // ctx.
                RenderContext bitmapCtx = new RenderContext(bitmapContext, false, false, null);
                KLZy(bitmapCtx);
                // The bitmap context is disposed before the bitmap is handed to bFg8, which draws
                // it at Location plus the shadow offset and at the shadow rect's size.
                bitmapContext.Dispose();
                ctx.GetRenderModel().bFg8(VUyP.qUy6.NUy5(bitmap), new global::Geometry.Rect(Location + offset, shadowRect.Size));
            }
        }

        /// <summary>
        /// The base drawing only outlines Rect with yI2p, and only when both context checks pass
        /// and wI8j() is an xID2.
        /// </summary>
        public virtual void KLZy(RenderContext ctx) { if (ctx.VyNl() && ctx.lyNd() && this.wI8j() is xID2) { this.oIPj(ctx.GetParentModel(), yI2p); } }

        public virtual void RLRf(RenderContext ctx) { if (ctx.MaskHiddenObjects) { this.oIPj(ctx.GetParentModel(), sI22); } }

        #region cache-management support methods

        internal virtual void ELRm(bool snapshotPrototypeRefsBeforeClearingCache = true, bool snapshotChildrenBeforeClearingCache = true)
        {
            // Resolved references are cleared only for objects that are not contained; pI2S and
            // the three caches are cleared in every case.
            if (snapshotPrototypeRefsBeforeClearingCache)
            {
                if (!this.IsContained)
                {
                    this.wI8D().ClearResolved();

                    foreach (var child in this.PI8l().DVSB())
                        child.ClearResolved();
                }
            }

            this.pI2S = null;
            this.VI24.Clear();
            this.xI25.Clear();
            this.gI26.Clear();
        }

        #endregion

        public IEnumerable<NA5v.GA5f> tIPV()
        {
            // The selection shapes are the layout-dependent, passthrough-including IIPy set, each
            // mapped through OI5m.
            return mVap.Select<NA5v.GA5f, NA5v.GA5f>(IIPy(false, false, false, true, true), OI5m);
        }

        public static global::Geometry.Rect AIP1(global::Geometry.Rect rect, object anchor, double margin)
        {
            // anchor must be a Shadow, or the cast throws; an empty anchor rectangle leaves rect
            // unchanged.
            global::Geometry.Rect anchorRect = ((Dast.Effects.Shadow)anchor).xA2O(rect);

            if (anchorRect.IsEmpty(false))
                return rect;

            // A margin within 1E-05 of zero is treated as none; otherwise the anchor rectangle is
            // adjusted by margin before being combined with rect.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(margin, 1E-05))
                return PAZt.zAZk(rect, anchorRect, true);

            return PAZt.zAZk(rect, anchorRect + margin, true);
        }

        public void vIPg(global::Geometry.Rect rect) { MI2P = PAZt.zAZk(MI2P, rect, true); }

        public void OIPr() { MI2P = PAZt.zAZk(MI2P, oLRw(), true); }

        /// <summary>
        /// Returns the rectangle accumulated in MI2P by vIPg and OIPr, combined with the current
        /// oLRw(), and resets MI2P to Empty for the next round.
        /// </summary>
        public global::Geometry.Rect LLRE()
        {
            global::Geometry.Rect result = PAZt.zAZk(MI2P, oLRw(), true);
            MI2P = global::Geometry.Rect.Empty;
            return result;
        }

        public global::Geometry.Rect CI4k()
        {
            // When iLRZ() exists, its nI4W() is removed instead of this object's own FLRY()
            // offset.
            if (iLRZ() != null)
            {
                return oLRw() - iLRZ().nI4W();
            }

            return oLRw() - FLRY();
        }

        public global::Geometry.Rect OI4D()
        {
            return BoundingRect + FLRY();
        }

        public global::Geometry.Rect BoundingRect
        {
            get
            {
                // The cheapest variant, with only layoutDependent and includePassthroughSelections
                // set; it shares the xI25 cache with UIPc.
                return UIPc(false, false, false, true, true);
            }
        }

        public global::Geometry.Rect UIPc(bool includeWidgetFootnote = true, bool comprehensiveByMI = true, bool recalculate = true, bool layoutDependent = true, bool includePassthroughSelections = true)
        {
            global::Geometry.Rect rect;
            // mI46() and WIJa() are part of the key, so an overridden and a plain state never
            // share a cached rectangle.
            X1nk key = new X1nk(includeWidgetFootnote, comprehensiveByMI, recalculate, layoutDependent, includePassthroughSelections, mI46(), WIJa());

            if (this.xI25.TryGetValue(key, out rect))
            {
                return rect;
            }

            // On a miss the rectangle is derived from the IIPy shapes through VAZ7() and stored
            // until ELRm clears xI25.
            rect = IIPy(includeWidgetFootnote, comprehensiveByMI, recalculate, layoutDependent, includePassthroughSelections).VAZ7();

            this.xI25[key] = rect;

            return rect;
        }

        internal string mI46()
        {
            // Contributes a key component only when PI8l() is overridden; null otherwise.
            if (this.PI8l().Overridden)
            {
                return AVSI.pVSV.MVSA();
            }

            return null;
        }

        public bool Overridden => PI8l().Overridden;

        public global::Geometry.Rect XIPN(RenderContext rctx)
        {
            if (iLRZ() != null)
            {
                return BLRt(rctx) - iLRZ().nI4W();
            }

            return BLRt(rctx) - FLRY();
        }

        public virtual global::Geometry.Rect BLRt(RenderContext rctx)
        {
            return oLRw();
        }

        public void rIPI(bool deep = true, bool includeFootnotes = true)
        {
            // Own caches are cleared first; each iLRZ() ancestor is then cleared with the same
            // deep flag but without footnotes, then the layer shallowly, then the dyMB() of a ByMI
            // parent with footnotes.
            this.ELRm(deep, includeFootnotes);

            for (FI6j instance = this.iLRZ(); instance != null; instance = instance.iLRZ())
            {
                instance.ELRm(deep, false);
            }

            Quaratia.DocumentModel.Objects.Layer layer = yI8y();

            if (layer != null)
            {
                layer.rIPI(false, false);
            }

            if (OI4z() is ByMI panel && panel.dyMB() != null)
            {
                panel.dyMB().rIPI(false, true);
            }
        }

        protected bool JIPs(RenderContext ctx)
        {
            // Without ForceVisible this is always false, whatever the context says.
            if (this.ForceVisible)
                return ctx.yyc1();

            return false;
        }

        protected void zIPU(PAk1 ctx)
        {
            // Debug-only overlay: the bounding rect with a pen of width 3, and each full selection
            // shape with a pen of width 2.
            if (DebugTools.DebugSettings.FlagSetting2)
            {
                ctx.tFgK(new AxShape.AxLinePen(KABK.fABu.nAwY(), 3.0), this.BoundingRect);

                foreach (NA5v.GA5f selection in this.IIPy(true, true, true, true, true))
                {
                    ctx.nFgu(new AxShape.AxLinePen(KABK.fABu.JAYd(), 2.0), AAfl.ShapePath.CreateRectangle(selection, 2.0, Quaratia.Platform.BoxModel.BorderBox));
                }
            }
        }

        public IEnumerable<NA5v.GA5f> IIPy(bool includeWidgetFootnote, bool comprehensiveByMI, bool recalculate, bool layoutDependent, bool includePassthroughSelections)
        {
            X1nk key = new X1nk(includeWidgetFootnote, comprehensiveByMI, recalculate, layoutDependent, includePassthroughSelections, mI46(), WIJa());
            List<NA5v.GA5f> list;

            // On a hit the cached list instance itself is returned, so callers see the same object
            // on every later call.
            if (this.VI24.TryGetValue(key, out list))
            {
                return list;
            }

            // A request that is not layout-dependent yields an empty list unless both pI4L() and
            // nI4b() are true; the empty result is cached as well.
            if (!layoutDependent && (!this.pI4L() || !this.nI4b()))
            {
                list = new List<NA5v.GA5f>();
            }
            else
            {
                list = rLRh(includeWidgetFootnote, comprehensiveByMI, recalculate, layoutDependent, includePassthroughSelections).lVD1();
            }

            this.VI24[key] = list;

            return list;
        }

        #region draw support methods, etc.

        protected void oIPj(PAk1 ctx, ColorBrush pen)
        {
            HIPb(ctx, pen, this.Rect);
        }

        #endregion

        public void HIPb(PAk1 ctx, ColorBrush pen, global::Geometry.Rect r)
        {
            // The path is built from r together with Rotation, so the shape turns with the object.
            ctx.QFgk(pen, AAfl.ShapePath.CreateRoundedRectangle(new FA45.EA4P(r, Rotation), BAW8.BoundingBox.Zero, BoxModel, 0.0));
        }
    }
}
