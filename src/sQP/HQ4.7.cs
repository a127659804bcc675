/*
 * Sets up an editor grid derived from GridDefinitions.GridDefinition and exposes its events and
 * view flags. The static constructor fixes shared defaults once per type. The instance constructor
 * creates collections, weak events and caches and copies display settings from Gei.deX. It then
 * builds child controls in oGVa, creates further components and wires input handlers. The
 * add/remove pairs and private raise helpers all route through weak-event fields. The renderer
 * helpers create a text renderer and apply the diagram's transform, centring the diagram when it
 * is smaller than the view.
 */
using Quaratia.DocumentModel.Objects;
using System;
using System.Collections.Generic;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        /// <summary>
        /// Called by the constructor after the hidden tGzt has been added to aGzN and before uGVV
        /// wires the input handlers; besides the four flag calls it copies three Gei.deX values
        /// into static members of r9L.u9t, so every instance writes the same shared values.
        /// </summary>
        private void zGVM()
        {
            jGNZ(false);
            oGNw(true);
            RGND(true);
            AGNK(true);
            r9L.u9t.Hglb = Gei.deX.wEH;
            r9L.u9t.JglN = Gei.deX.BEw;
            r9L.u9t.Ygl0 = Gei.deX.NEZ;
            YGCS(5.0);
        }
        /// <summary>
        /// Runs once per process before HQ4 is first used, so Gei.deX.IcM is read only at that
        /// moment. When it is set the origin passed to GGbu is (-20000, -20000); otherwise it is
        /// (0, 0). MO72 holds twelve ascending entries in which 100 repeats five times before the
        /// final 150.
        /// </summary>
        static HQ4()
        {
            Lraj.eraw.uYtZJ6();
            OGza = new xrnm.wrnp(20000.0, 20000.0);
            MO72 = new double[] { 0.0, 2.0, 5.0, 10.0, 25.0, 50.0, 100.0, 100.0, 100.0, 100.0, 100.0, 150.0 };
            irxv.srxh origin;
            if (Gei.deX.IcM)
            {
                origin = new irxv.srxh(-20000.0, -20000.0);
            }
            else
            {
                origin = new irxv.srxh(0.0, 0.0);
            }
            GGbu(origin);
        }
        /// <summary>
        /// Fields are initialised before anything uses them, and the display options are read from
        /// Gei.deX once here. Client is assigned before oGVa because oGVa calls Client.CF3A().
        /// Input handlers are wired by uGVV only after every child control exists.
        /// </summary>
        public HQ4(iej.eew client)
        {
            Lraj.eraw.uYtZJ6();
            xGzx = DrxM.prxs.Pc7C;
            NGzT = new List<DrxM.prxs>();
            cGzw = new List<DrxM.prxs>();
            jGzB = new o0l.N0j();
            PGzb = new nBk.DBA();
            aGzN = new Qw3.kwG();
            TGzz = new List<E0G.Q0q>();
            OOrj = new WeakEvents.WeakEvent<q0u.k06>();
            KOr7 = new EventHelpers.WeakEvent();
            UOrG = new WeakEvents.WeakEvent<C5a.j5B<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>>();
            sOrO = new WeakEvents.WeakEvent<C5a.j5B<Quaratia.DocumentModel.Objects.Repeater>>();
            uOr2 = new EventHelpers.WeakEvent();
            AOrg = new EventHelpers.WeakEvent();
            wOrq = new WeakEvents.WeakEvent<C5a.j5B<System.ValueTuple<DrxM.prxs, Quaratia.Platform.GeometryEditType>>>();
            KOrY = new EventHelpers.WeakEvent();
            iOrn = new EventHelpers.WeakEvent();
            // Three LRU caches keyed by irxv.srxh, each with a capacity of 1000 entries.
            zOrR = new Caching.Lru.LruCache<irxv.srxh, object>(1000, null, false);
            EOri = new Caching.Lru.LruCache<irxv.srxh, FRF.sR1>(1000, null, false);
            DOr3 = new Caching.Lru.LruCache<irxv.srxh, FRF.sR1>(1000, null, false);
            eOrS = new BGc.IGt<FRF.sR1>();
            uOr5 = new List<DrxM.prxs>();
            nOrA = new List<No7.co5>();
            wOr6 = new HashSet<No7.co5>();
            MOrm = Gei.deX.MaskHiddenObjects;
            XOrU = Gei.deX.MaskMasters;
            oOrQ = Gei.deX.MaskDynamicPanels;
            kOrL = Gei.deX.MaskRepeaters;
            HOrh = Gei.deX.MaskHyperlinks;
            OOro = Gei.deX.MaskImageMaps;
            lOrK = Gei.deX.ShowFootnotes;
            FOrf = Gei.deX.ShowHalo;
            POrT = Gei.deX.ShowBackgroundStyles;
            YOrZ = new p9K.U9N();
            QOrP = Gei.deX.ShowRulers;
            qOrW = Gei.deX.ShowGrid;
            OOrw = Gei.deX.GridDotColor;
            zOrM = Gei.deX.GridLineColor;
            iOra = Gei.deX.GridStyle;
            ROrH = Gei.deX.GridSize;
            VOrV = Gei.deX.ShowPrintGuides;
            yOrD = Gei.deX.PrintGuideColor;
            wOrp = Gei.deX.ShowAdaptiveGuides;
            DOrv = Gei.deX.AdaptiveGuideColor;
            EOrB = Gei.deX.ShowGlobalGuides;
            LOrb = Gei.deX.ShowPageGuides;
            yOrN = Gei.deX.RenderGuidesInBack;
            IOr0 = Gei.deX.ShowGuideLocations;
            TOrC = Gei.deX.VEb;
            nOr8 = Gei.deX.GlobalGuideColor;
            HOrt = Gei.deX.PageGuideColor;
            jOjj = DrxM.prxs.tc7z;
            yOj2 = new EventHelpers.WeakEvent();
            aOjb = irxv.srxh.TcjZ;
            tOjN = new EventHelpers.WeakEvent();
            sOjt = irxv.srxh.BcjK;
            vO7r = new BGc.IGt<FRF.sR1>();
            // Ten ascending values from 0.1 to 8.0.
            kO73 = new double[] { 0.1, 0.25, 0.5, 0.8, 1.0, 1.5, 2.0, 3.0, 4.0, 8.0 };
            iO7F = new List<r9L.u9t.E1z>();
            xO7S = new List<r9L.u9t.u1l>();
            Client = client;
            EGC9(new N01.N0c(this));
            oGVa();
            gGzC = new X8P(this);
            LGz8 = new r8E(this);
            // hO7O and hO7e are built the same way and each is handed to oYmb; they differ in the
            // second flag and in their handlers, fGBj for hO7O and pGBR for hO7e.
            hO7O = B7o.O78.pq5x(hOX.TOf.jqV5(), true, new EventHandler(fGBj), fraD.xraI.qESJ(188864), false);
            oYmb(hO7O);
            hO7e = B7o.O78.pq5x(hOX.TOf.XqVJ(), false, new EventHandler(pGBR), fraD.xraI.qESJ(188894), false);
            oYmb(hO7e);
            // tGzt starts hidden and is added to aGzN with the flag true.
            tGzt = new k2w.T2W
            {
                Visible = false
            };
            aGzN.lYUx(tGzt, true);
            zGVM();
            uGVV();
            aGHE();
        }
        /// <summary>
        /// Builds JGzX as an 18 by 18 control whose tooltip combines the MoveToOrigin command's
        /// text and shortcut; activating it runs AGVH, which calls uGDz. jGzB and PGzb get the same
        /// 18.0 size, this editor and identical KO5V arguments. aGzN is then placed via oGbQ and
        /// sized from cGbd(), and the scroll source returned by WGb9() is hooked. Finally LYU6
        /// receives four children in a fixed order.
        /// </summary>
        public void oGVa()
        {
            DrkD.irkI moveToOrigin = qOrF.KF3R().MoveToOrigin;
            JGzX = new iBb.LBV();
            JGzX.LYL7(new xrnm.wrnp(18.0, 18.0));
            JGzX.ToolTip = urkG.hrkq.OcQs(moveToOrigin.xchs(), moveToOrigin.Info.Shortcut, false);
            JGzX.eYmH(AGVH);
            jGzB.uYL4(18.0);
            jGzB.Editor = this;
            jGzB.KO5V(100, 1.0, fraD.xraI.qESJ(188920));
            PGzb.eYL5(18.0);
            PGzb.Editor = this;
            PGzb.KO5V(100, 1.0, fraD.xraI.qESJ(188920));
            AGDa();
            oGbQ(kWb.uWV.gY3U(aGzN, Client.CF3A()));
            aGzN.Size = cGbd();
            WGb9().Scrolled += pGVP;
            WGb9().qYPr(AGVZ);
            // Two separate lists with the same content, Fit then Star, are built and passed to
            // qYrN and CYrC respectively.
            List<GridSizing.GridSize> modes = new List<GridSizing.GridSize>();
            modes.Add(GridSizing.GridSize.Fit);
            modes.Add(GridSizing.GridSize.Star);
            qYrN(modes);
            List<GridSizing.GridSize> list = new List<GridSizing.GridSize>();
            list.Add(GridSizing.GridSize.Fit);
            list.Add(GridSizing.GridSize.Star);
            CYrC(list);
            LYU6(new Qw3.kwG[] { JGzX, jGzB, PGzb, hGbU() });
        }
        private void AGVH(object sender, P57.H55 args)
        {
            uGDz();
        }
        /// <summary>
        /// Attaches the editor's handlers to aGzN: MouseDown by +=, the rest through aGzN's
        /// registration methods.
        /// </summary>
        private void uGVV()
        {
            aGzN.MouseDown += RGXI;
            aGzN.HYhV(DGXz);
            aGzN.HYhM(zGXZ);
            aGzN.qYo7(AGBr);
            aGzN.zYhb(PGBn);
            aGzN.cYhC(AGBu);
            aGzN.eYhz(WGBk);
            aGzN.AYoT(KGvD);
            aGzN.RYoa(uGvB);
            aGzN.HYoW(KGvH);
            aGzN.WYoo(WGvw);
            aGzN.kYKG(OGBx);
            aGzN.TYKg(LGB4);
            aGzN.bYKn(AGBJ);
            aGzN.tYKE(tGBd);
            aGzN.SYKr(zGBA);
        }
        private void kGVD(q0u.k06 args)
        {
            OOrj.Raise(this, args);
        }
        private void sGVp(EventArgs args)
        {
            KOr7.Raise(this, args);
        }
        public void aGVv(ReferenceDiagramObject referenceObject)
        {
            UOrG.Raise(this, new C5a.j5B<ReferenceDiagramObject>(referenceObject));
        }
        /// <summary>
        /// Inner repeaters are ignored; for any other repeater, jGXQ is called on its BaseDiagram
        /// with a null second argument.
        /// </summary>
        public void VGVX(Repeater repeater)
        {
            if (repeater.IsInnerRepeater)
            {
                return;
            }
            else
            {
                jGXQ(repeater.BaseDiagram, null);
                return;
            }
        }
        private void NGVB(EventArgs args)
        {
            AOrg.Raise(this, args);
        }
        private void GGVb(C5a.j5B<System.ValueTuple<DrxM.prxs, Quaratia.Platform.GeometryEditType>> args)
        {
            wOrq.Raise(this, args);
        }
        /// <summary>
        /// FGDn(true) runs before subscribers are notified, so handlers of KOrY see its effect;
        /// RGV0 does the same before raising iOrn.
        /// </summary>
        private void sGVN(EventArgs args)
        {
            FGDn(true);
            KOrY.Raise(this, args);
        }
        private void RGV0(EventArgs args)
        {
            FGDn(true);
            iOrn.Raise(this, args);
        }
        /// <summary>
        /// Each add method passes true as the second argument to the weak event's Add; the matching
        /// remove method passes only the handler.
        /// </summary>
        public void dGtX(EventHandler<q0u.k06> handler)
        {
            OOrj.Add(handler, true);
        }
        public void rGtB(EventHandler<q0u.k06> handler)
        {
            OOrj.Remove(handler);
        }
        public void OGtN(EventHandler handler)
        {
            KOr7.Add(handler, true);
        }
        public void UGt0(EventHandler handler)
        {
            KOr7.Remove(handler);
        }
        public void xGt8(EventHandler<C5a.j5B<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>> handler)
        {
            UOrG.Add(handler, true);
        }
        public void CGtt(EventHandler<C5a.j5B<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>> handler)
        {
            UOrG.Remove(handler);
        }
        public void yGzr(EventHandler<C5a.j5B<Quaratia.DocumentModel.Objects.Repeater>> handler)
        {
            sOrO.Add(handler, true);
        }
        public void MGzj(EventHandler<C5a.j5B<Quaratia.DocumentModel.Objects.Repeater>> handler)
        {
            sOrO.Remove(handler);
        }
        public void fGzG(EventHandler handler)
        {
            uOr2.Add(handler, true);
        }
        public void KGzO(EventHandler handler)
        {
            uOr2.Remove(handler);
        }
        public void uGzg(EventHandler handler)
        {
            AOrg.Add(handler, true);
        }
        public void MGzq(EventHandler handler)
        {
            AOrg.Remove(handler);
        }
        public void XGzn(EventHandler<C5a.j5B<System.ValueTuple<DrxM.prxs, Quaratia.Platform.GeometryEditType>>> handler)
        {
            wOrq.Add(handler, true);
        }
        public void TGzc(EventHandler<C5a.j5B<System.ValueTuple<DrxM.prxs, Quaratia.Platform.GeometryEditType>>> handler)
        {
            wOrq.Remove(handler);
        }
        public void cGzE(EventHandler handler)
        {
            KOrY.Add(handler, true);
        }
        public void fGze(EventHandler handler)
        {
            KOrY.Remove(handler);
        }
        public void yGzu(EventHandler handler)
        {
            iOrn.Add(handler, true);
        }
        public void dGzl(EventHandler handler)
        {
            iOrn.Remove(handler);
        }
        /// <summary>
        /// Creates a renderer using browser line heights; with applyTransform false the caller gets
        /// it without the diagram transform or centring offset.
        /// </summary>
        internal lrbk.FrbA SGVC(bool applyTransform = true)
        {
            MrnF.Trn1 renderer = new MrnF.Trn1(Quaratia.Platform.RichTextServices.LineHeightOptions.Browser);
            if (applyTransform)
            {
                WGVz(renderer);
            }
            return renderer;
        }
        /// <summary>
        /// Creates the renderer only when the caller's variable is null and writes it back through
        /// ref, so later calls reuse it; a renderer created here always has the transform applied.
        /// </summary>
        private lrbk.FrbA FGV8(ref lrbk.FrbA renderer)
        {
            if (renderer == null)
            {
                renderer = SGVC(true);
            }
            return renderer;
        }
        /// <summary>
        /// Calls lrVk.hrVA.vnvb with a default point and NaN for both sizes and returns the
        /// disposable it produces. It then either calls MFQ1 on the renderer or applies the diagram
        /// transform.
        /// </summary>
        internal System.IDisposable eGVt(lrbk.FrbA renderer, bool applyTransform = true)
        {
            System.IDisposable result = lrVk.hrVA.vnvb(renderer, default(irxv.srxh), double.NaN, double.NaN);
            if (!applyTransform)
            {
                renderer.MFQ1();
            }
            else
            {
                WGVz(renderer);
            }
            return result;
        }
        /// <summary>
        /// Does nothing without a Diagram. Otherwise it applies the diagram's current transform,
        /// and when kGNT() is true it shifts the drawing to centre the diagram. viewSize is the
        /// WGb9().RFxg() value converted through the renderer by lnXd. Each axis is handled on its
        /// own. For example, bounds 600 wide in a view 1000 wide give offsetX (1000 - 600) / 2 =
        /// 200, while bounds wider than the view leave the offset at 0.
        /// </summary>
        private void WGVz(lrbk.FrbA renderer)
        {
            if (Diagram == null)
            {
                return;
            }
            Diagram.ApplyCurrentTransform(renderer);
            if (!kGNT())
            {
                return;
            }
            DrxM.prxs bounds = Diagram.Bounds;
            double offsetX = 0.0;
            double offsetY = 0.0;
            xrnm.wrnp viewSize = lrVk.hrVA.lnXd(WGb9().RFxg(), renderer);
            if (bounds.Width < viewSize.Width)
            {
                offsetX = (viewSize.Width - bounds.Width) / 2.0;
            }
            if (bounds.Height < viewSize.Height)
            {
                offsetY = (viewSize.Height - bounds.Height) / 2.0;
            }
            renderer.jFQu(offsetX, offsetY);
        }
        public bool EGb0()
        {
            return gOrc;
        }
        public void RGbC(bool value)
        {
            gOrc = value;
        }
        public bool AGbt()
        {
            return mOrI;
        }
        private void FGbz(bool value)
        {
            mOrI = value;
        }
        private bool LGNj()
        {
            return tOrE;
        }
        private void QGN7(bool value)
        {
            tOrE = value;
        }
        public bool TGNO()
        {
            return sOre;
        }
        /// <summary>
        /// iGC0 is called only when the value actually changes. It receives true only when MGta()
        /// holds, the new value is true and dG8D() equals yGtZ(). KGbb().lOSg is cleared on every
        /// call, even when the value is unchanged.
        /// </summary>
        private void CGN2(bool value)
        {
            if (sOre != value)
            {
                sOre = value;
                iGC0(MGta() && (sOre ? dG8D() == yGtZ() : false));
            }
            KGbb().lOSg = false;
        }
        /// <summary>
        /// Returns false whenever TOjQ is set, otherwise the inverse of YOr1, which kGDr sets; CGNn
        /// has an identical body.
        /// </summary>
        public bool LGNq()
        {
            if (TOjQ)
            {
                return false;
            }
            return !YOr1;
        }
        public bool CGNn()
        {
            if (TOjQ)
            {
                return false;
            }
            return !YOr1;
        }
        public void kGDr(bool value)
        {
            YOr1 = value;
        }
    }
}
