/*
 * Invalidates the diagram regions and cached visuals of changed objects, reads a single rendered
 * pixel under a screen point, and holds the static view offset this control works with.
 * Object-level calls reduce each object to rectangles through hGVm or UGVQ, then TGVL and gGVh
 * inflate and map those rectangles before handing them to uGVd. While Client.JFYe() is true,
 * objects are added to eOrS, or oGzM is set, and nothing is redrawn. Methods that take an optional
 * scope obtain one through FGV8(ref scope) and dispose only what that call returns, so a scope
 * passed down a chain of calls is shared rather than recreated. The remaining members are event
 * overrides and accessors that look up services in TGzz.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        public void vGVs()
        {
            // While JFYe() holds, only the oGzM flag is set and qGVy is not called.
            if (Client.JFYe())
            {
                oGzM = true;
                return;
            }
            qGVy();
        }

        private void VGVx(ILU.wLJ change)
        {
            // Objects in the change lose both their drawn bounds (zGVo) and their visual state
            // (jGVK), while the zgtp() objects only go through jGVK.
            foreach (FRF.sR1 item in change.Objects)
            {
                zGVo(item, null);
                jGVK(item);
            }
            foreach (FRF.sR1 item in change.zgtp())
            {
                jGVK(item);
            }
        }

        private void DGV9(IEnumerable<FRF.sR1> objects, lrbk.FrbA scope = null)
        {
            IEnumerable<FRF.sR1> items = FHt.jHD.c2ed<FRF.sR1>(objects);
            if (Client.JFYe())
            {
                eOrS.Add(items);
                return;
            }
            // FGV8 may fill in scope through the ref, so the nested hGVm, TGVL and UGVQ calls all
            // reuse it; only a scope returned here is disposed in the finally block.
            lrbk.FrbA ownedScope = FGV8(ref scope);
            try
            {
                // Bounds of every object and of its invalidated connectors are gathered first and
                // passed to TGVL in one batch, and layer outlines are invalidated after that
                // through UGVQ.
                List<DrxM.prxs> bounds = new List<DrxM.prxs>();
                foreach (FRF.sR1 item in items)
                {
                    this.hGVm(item, scope, bounds);
                }
                TGVL(bounds, scope);
                UGVQ(items, scope);
            }
            finally
            {
                if (ownedScope != null)
                {
                    ownedScope.Dispose();
                }
            }
        }

        public void hGVm(FRF.sR1 obj, lrbk.FrbA scope, List<DrxM.prxs> bounds)
        {
            if (obj != null)
            {
                lrbk.FrbA ownedScope = FGV8(ref scope);
                try
                {
                    Quaratia.DocumentModel.Objects.Connector connector = obj as Quaratia.DocumentModel.Objects.Connector;
                    if (connector != null)
                    {
                        // The keys are read before the map is replaced, so the recursion below
                        // cannot meet this connector's old entries again. If connector A lists B
                        // and B lists A, the call for B finds A's new, empty map and the recursion
                        // stops.
                        ICollection<Quaratia.DocumentModel.Objects.Connector> keys = connector.InvalidatedConnectors.Keys;
                        connector.InvalidatedConnectors = new hdO.ydF<Quaratia.DocumentModel.Objects.Connector, object>();
                        foreach (Quaratia.DocumentModel.Objects.Connector invalidated in keys)
                        {
                            hGVm(invalidated, scope, bounds);
                        }
                    }
                    // Each object adds one rectangle, so connectors reached by recursion add
                    // theirs ahead of the connector that listed them.
                    bounds.Add(obj.Dgjd());
                    jGVK(obj);
                }
                finally
                {
                    if (ownedScope != null)
                    {
                        ownedScope.Dispose();
                    }
                }
            }
            // Walking the parent layers runs after the scope is disposed, and each ancestor layer
            // goes through jGVK, which also walks that layer's children if it is a container.
            if (obj != null)
            {
                for (Quaratia.DocumentModel.Objects.Layer layer = obj.GetLayer(); layer != null; layer = layer.GetLayer())
                {
                    jGVK(layer);
                }
            }
        }

        public void mGVU(FRF.sR1 obj, lrbk.FrbA scope = null)
        {
            if (Client.JFYe())
            {
                this.eOrS.Add(obj);
                return;
            }
            // The rectangles are computed with the given scope, but TGVL receives null and so gets
            // a scope of its own from FGV8.
            List<DrxM.prxs> list = new List<DrxM.prxs>();
            this.hGVm(obj, scope, list);
            TGVL(list, null);
        }

        public void UGVQ(IEnumerable<FRF.sR1> objects, lrbk.FrbA scope = null)
        {
            TGVL(FHt.jHD.c2ed<DrxM.prxs>(CRj.LogicExtensions.LayerOutlines(objects)), scope);
        }

        public void TGVL(IReadOnlyCollection<DrxM.prxs> rects, lrbk.FrbA scope = null)
        {
            // With no Diagram, or with no rectangles at all, nothing happens and no scope is
            // created.
            if (Diagram == null || FHt.jHD.IsEmpty(rects))
            {
                return;
            }
            lrbk.FrbA ownedScope = FGV8(ref scope);
            try
            {
                // Above seven rectangles they are combined by vnXE and invalidated in one gGVh
                // call; for example, 8 rectangles make one call, while 7 make seven separate
                // calls.
                if (rects.Count > 7)
                {
                    this.gGVh(lrVk.hrVA.vnXE(rects, true), scope);
                }
                else
                {
                    foreach (DrxM.prxs rect in rects)
                    {
                        this.gGVh(rect, scope);
                    }
                }
            }
            finally
            {
                if (ownedScope != null)
                {
                    ownedScope.Dispose();
                }
            }
        }

        public void gGVh(DrxM.prxs rect, lrbk.FrbA scope = null)
        {
            if (Diagram == null)
            {
                return;
            }
            lrbk.FrbA ownedScope = FGV8(ref scope);
            try
            {
                // The rectangle is first grown by 12.0, then converted by wcj8(false) and mapped
                // through VnXy with the scope.
                DrxM.prxs inflated = rect + 12.0;
                DrxM.prxs dirty = lrVk.hrVA.VnXy(inflated.wcj8(false), scope);
                // When xGCy() is below 0.15, the mapped rectangle gets another 1.0 added; for
                // example, at 0.1 it grows by 1.0, and at 0.15 it does not.
                if (this.xGCy() < 0.15)
                {
                    dirty += 1.0;
                }
                this.uGVd(dirty);
            }
            finally
            {
                if (ownedScope != null)
                {
                    ownedScope.Dispose();
                }
            }
        }

        public void zGVo(FRF.sR1 obj, lrbk.FrbA scope = null)
        {
            this.gGVh(obj.Dgjd(), scope);
        }

        /// <summary>
        /// Objects for which XFiX() or Bg7V() holds are passed to the service's DOOv. The first
        /// matching type below decides which children are visited, so an object that is both a
        /// container and a Repeater goes through the container branch only.
        /// </summary>
        public void jGVK(FRF.sR1 obj)
        {
            if (obj.XFiX() || obj.Bg7V())
            {
                this.gGba().DOOv(obj);
            }

            Quaratia.DocumentModel.Objects.IDiagramObjectContainer container = obj as Quaratia.DocumentModel.Objects.IDiagramObjectContainer;
            if (container != null)
            {
                foreach (FRF.sR1 child in container.DiagramObjects)
                {
                    jGVK(child);
                }
                return;
            }

            Quaratia.DocumentModel.Objects.Repeater repeater = obj as Quaratia.DocumentModel.Objects.Repeater;
            if (repeater != null)
            {
                foreach (FRF.sR1 child in repeater.DiagramObjects)
                {
                    jGVK(child);
                }
                return;
            }

            Quaratia.DocumentModel.Objects.DynamicPanel panel = obj as Quaratia.DocumentModel.Objects.DynamicPanel;
            if (panel == null)
            {
                return;
            }
            foreach (FRF.sR1 child in panel.DiagramObjects)
            {
                jGVK(child);
            }
        }

        public void IGVf(IEnumerable<FRF.sR1> objects)
        {
            foreach (FRF.sR1 item in objects)
            {
                this.jGVK(item);
            }
        }

        public System.Nullable<XrKJ.WrKo> yGVT(irxv.srxh point)
        {
            irxv.srxh location;
            // The point is mapped by aGzN.yYUi and shifted by the static offset scaled by xGCy(),
            // then rounded to whole units with halves rounded away from zero. For example, an
            // offset of (-20000, -20000) with xGCy() at 0.5 adds (-10000, -10000).
            location = aGzN.yYUi(point) + sGb1() * this.xGCy();
            location = location.kcrv(0, MidpointRounding.AwayFromZero);
            DrxM.prxs visible = KGCZ();
            // Points outside the KGCZ() rectangle return null before any scope is created or any
            // rendering is done.
            if (!visible.Contains(location))
            {
                return null;
            }
            lrbk.FrbA ownedScope = SGVC(true);
            try
            {
                HQ4.sz filter = new HQ4.sz();
                // The filter is a 1×1 rectangle at the mapped location, so only objects that
                // filter.feg accepts there are collected and rendered.
                filter.bounds = new DrxM.prxs(lrVk.hrVA.MnX6(location, ownedScope), 1.0, 1.0);
                List<FRF.sR1> list = new List<FRF.sR1>();
                CRj.LogicExtensions.CollectHits(list, this.WGNd(), new kHp.VHP<FRF.sR1, bool>(filter.feg), this.eGXx(), null);
                BrbP.Jrb4 image = this.Diagram.r2tz(false, this.ShowBackgroundStyles, false, this.oG0O(), filter.bounds, list);
                try
                {
                    // Only the pixel at (0, 0) of the rendered area is read, and the finally block
                    // disposes the image even though the method has already returned.
                    return new XrKJ.WrKo?(image.EFQj(new irxv.srxh(0.0, 0.0)));
                }
                finally
                {
                    if (image != null)
                    {
                        image.Dispose();
                    }
                }
            }
            finally
            {
                if (ownedScope != null)
                {
                    ownedScope.Dispose();
                }
            }
        }

        public static irxv.srxh sGb1()
        {
            return HQ4.EGzH;
        }

        /// <summary>
        /// Order matters here: EGzp is derived from the new offset through qcjG(), and JGzv is then
        /// computed as OGza minus that fresh EGzp, so swapping the two calls would use the old
        /// value.
        /// </summary>
        public static void GGbu(irxv.srxh value)
        {
            HQ4.EGzH = value;
            fGbJ(value.qcjG());
            bGbk(HQ4.OGza - HQ4.IGby());
        }

        public bool BGbR()
        {
            return this.eGzV;
        }

        public void HGbi(bool value)
        {
            this.eGzV = value;
        }

        public bool cGbF()
        {
            return this.uGzD;
        }

        public void wGbS(bool value)
        {
            this.uGzD = value;
        }

        public static xrnm.wrnp IGby()
        {
            return HQ4.EGzp;
        }

        private static void fGbJ(xrnm.wrnp value)
        {
            HQ4.EGzp = value;
        }

        public static xrnm.wrnp cGbd()
        {
            return HQ4.JGzv;
        }

        private static void bGbk(xrnm.wrnp value)
        {
            HQ4.JGzv = value;
        }

        public bool IGb6()
        {
            return Gei.deX.IcM;
        }

        /// <summary>
        /// The flag lives in the static Gei.deX.IcM, so it is shared beyond this instance. True
        /// moves the view offset to (-20000, -20000) and false moves it back to the origin; eGzV is
        /// then set to the opposite of the flag.
        /// </summary>
        public void lGbs(bool value)
        {
            Gei.deX.IcM = value;
            irxv.srxh offset;
            if (value)
            {
                offset = new irxv.srxh(-20000.0, -20000.0);
            }
            else
            {
                offset = new irxv.srxh(0.0, 0.0);
            }
            GGbu(offset);
            this.zGDb();
            this.HGbi(!value);
        }

        private void AGVZ(object sender, EventArgs e)
        {
            // The handler runs xGX5(true), raises RGV0, calls pGVi with VGzk, and refreshes
            // through WGH6, cGH9 and qGHm before qGVy. Unlike vGVs, it does not check JFYe().
            this.xGX5(true);
            this.RGV0(EventArgs.Empty);
            this.pGVi(this.VGzk, null);
            this.WGH6();
            cGH9();
            this.qGHm();
            qGVy();
        }

        private void pGVP(object sender, X7B.M70 e)
        {
            // Apart from starting with kGp7 instead of xGX5 and pGVi, the sequence matches AGVZ.
            kGp7();
            RGV0(EventArgs.Empty);
            WGH6();
            cGH9();
            qGHm();
            qGVy();
        }

        public override void GFvf(K7T.C7v args)
        {
            // jYQP(true) is set before the base handler runs, while bFrM and yFdj clear it with
            // false only after their base call. Each override then calls dYTE on the host.
            this.jYQP(true);
            base.GFvf(args);
            this.WGb9().dYTE();
        }

        public override void bFrM(K7T.C7v args)
        {
            base.bFrM(args);
            jYQP(false);
            WGb9().dYTE();
        }

        public override void PFvW(K7T.C7v args)
        {
            base.PFvW(args);
            WGb9().dYTE();
        }

        protected internal override void yFdj(G7N.I7e args)
        {
            base.yFdj(args);
            jYQP(false);
            WGb9().dYTE();
        }

        protected override bool hFdA()
        {
            // Always returns false.
            return false;
        }

        public override Qw3.kwG LFYZ()
        {
            return aGzN.LFYZ();
        }

        private void UGVW()
        {
            // Whatever xYQN() returns is passed to vF3i as BNr.nNy, so an object of any other type
            // arrives as null.
            Client.vF3i(this.xYQN() as BNr.nNy, null);
        }

        /// <summary>
        /// eGVw checks for a null host before calling UYTg; the overrides above call dYTE on WGb9()
        /// without that check.
        /// </summary>
        public void eGVw()
        {
            iw7.tw5 host = this.WGb9();
            if (host != null)
            {
                host.UYTg();
            }
        }

        public iw7.tw5 WGb9()
        {
            return aGzN.Host;
        }

        public kWb.uWV hGbU()
        {
            return pGz0;
        }

        private void oGbQ(kWb.uWV value)
        {
            pGz0 = value;
        }

        /// <summary>
        /// Each lookup below returns the first item of the requested type that S2Eh finds in TGzz.
        /// </summary>
        internal VBe.pBr WGbh()
        {
            return FHt.jHD.First<VBe.pBr>(FHt.jHD.S2Eh<VBe.pBr>(this.TGzz));
        }

        private kQu.YQ6 eGbK()
        {
            return FHt.jHD.First<kQu.YQ6>(FHt.jHD.S2Eh<kQu.YQ6>(this.TGzz));
        }

        internal wQl.lQj YGbT()
        {
            return FHt.jHD.First<wQl.lQj>(FHt.jHD.S2Eh<wQl.lQj>(this.TGzz));
        }

        private NBD.QBI sGbP()
        {
            return FHt.jHD.First<NBD.QBI>(FHt.jHD.S2Eh<NBD.QBI>(this.TGzz));
        }

        internal CBv.JBh cGbw()
        {
            return FHt.jHD.First<CBv.JBh>(FHt.jHD.S2Eh<CBv.JBh>(this.TGzz));
        }

        private bQH.RQU gGba()
        {
            return FHt.jHD.First<bQH.RQU>(FHt.jHD.S2Eh<bQH.RQU>(this.TGzz));
        }

        private r0e.Q0r wGbV()
        {
            return FHt.jHD.First<r0e.Q0r>(FHt.jHD.S2Eh<r0e.Q0r>(this.TGzz));
        }

        internal PQD.GQI CGbp()
        {
            return FHt.jHD.First<PQD.GQI>(FHt.jHD.S2Eh<PQD.GQI>(this.TGzz));
        }

        internal M0v.L0h hGbX()
        {
            return FHt.jHD.First<M0v.L0h>(FHt.jHD.S2Eh<M0v.L0h>(this.TGzz));
        }

        /// <summary>
        /// Returns the aOSy member of hGCx().
        /// </summary>
        internal c0L.n0t KGbb()
        {
            return this.hGCx().aOSy;
        }
    }
}
