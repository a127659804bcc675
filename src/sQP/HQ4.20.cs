using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        /// <summary>
        /// Returns early when the state is unchanged, so the selection callbacks and redraw run
        /// only on a real toggle.
        /// </summary>
        private void sGva(bool enabled, lrbk.FrbA context)
        {
            if (HOjJ == enabled)
            {
                return;
            }
            HOjJ = enabled;
            if (HOjJ)
            {
                if (ROj6 == null)
                {
                    ROj6 = B7o.O78.jq5V().eF7n(uOrd.l2tt(false, vO7r, null));
                }
                IEnumerable<FRF.sR1> selected = FHt.jHD.n2EQ<FRF.sR1>(Selection, new kHp.VHP<FRF.sR1, bool>(HQ4.sq.ezj.fdr));
                FHt.jHD.y21F<FRF.sR1>(selected, new Action<FRF.sR1>(HQ4.sq.ezj.fds));
            }
            else
            {
                IEnumerable<FRF.sR1> selected = FHt.jHD.n2EQ<FRF.sR1>(Selection, new kHp.VHP<FRF.sR1, bool>(HQ4.sq.ezj.fdt));
                FHt.jHD.y21F<FRF.sR1>(selected, new Action<FRF.sR1>(HQ4.sq.ezj.fdu));
            }
            // A null context only flips the state and updates the selection, skipping the diagram
            // refresh.
            if (context == null)
            {
                return;
            }
            EIy.G9z diagram = CRj.LogicExtensions.Diagram(Selection) as EIy.G9z;
            if (diagram != null && !diagram.j2zw())
            {
                uGVd(CRj.LogicExtensions.CombinedSizingRect(Selection));
            }
            DGV9(vO7r, context);
        }

        /// <summary>
        /// Drop handler: the branches are exclusive and each returns, so exactly one kind of
        /// payload is placed per drop, chosen by the flag set during drag-enter.
        /// </summary>
        private void KGvH(object sender, G7N.I7e e)
        {
            if (!SGNW())
            {
                return;
            }
            JGCo(null);
            LGtn(false);
            if (FOjR)
            {
                FOjR = false;
                // The same key that set FOjR on drag-enter is read back here; a non-string value
                // is ignored and nothing is placed.
                string info = e.Data.OquX(fraD.xraI.qESJ(68140)) as string;
                if (info != null)
                {
                    Client.KF3R().OpenDocument.Info.Value = info;
                }
                return;
            }
            if (gOju)
            {
                gOju = false;
                object data = e.Data.Aquv(typeof(BrbP.Jrb4));
                BrbP.Jrb4 item = data as BrbP.Jrb4;
                // One payload is read and cast three ways, so at most one of item, text and paths
                // is non-null.
                string text = data as string;
                List<string> paths = data as List<string>;
                if (item != null)
                {
                    // The drop location is divided by xGCy() before placing, so the position
                    // passed on is not in raw screen units.
                    LGz8.jODu(item, e.Location / xGCy(), 1d);
                    e.UqFf(AxDragDropEffects.Copy);
                }
                if (text != null)
                {
                    // A single string is wrapped as a one-element path list so the file branch
                    // below handles it too.
                    paths = new List<string> { text };
                }
                if (paths != null)
                {
                    LGz8.VODR(paths, e.Location / xGCy(), false);
                    e.UqFf(AxDragDropEffects.Copy);
                }
                lOjL = false;
                return;
            }
            if (pOjl)
            {
                pOjl = false;
                if (hUM.aUs.Y2qf(AOjs))
                {
                    LGz8.VODR(new List<string> { AOjs }, e.Location / xGCy(), false);
                }
                else if (ROj6 != null)
                {
                    LGz8.jODu(ROj6, e.Location / xGCy(), 1d);
                }
                e.UqFf(AxDragDropEffects.Copy);
                // Cleared after placing so a later drop without a fresh drag-enter cannot place
                // the same item again.
                AOjs = null;
                ROj6 = null;
                YGvK(null, null);
                lOjL = false;
                YGBq();
                return;
            }
            foreach (E0G.Q0q handler in FHt.jHD.c2ed<E0G.Q0q>(TGzz))
            {
                handler.yFjR(e);
            }
            mRL.NRt diagramData = e.Data.Aquv(typeof(mRL.NRt)) as mRL.NRt;
            if (AGbt() || diagramData != null)
            {
                iGX7(diagramData, e);
            }
            else
            {
                cgi.ygX libraryData = (cgi.ygX)e.Data.Aquv(typeof(cgi.ygX));
                if (libraryData != null)
                {
                    IGX2(libraryData);
                }
            }
            lOjL = false;
            YGBq();
        }

        /// <summary>
        /// A drag without diagram data counts as local; libraryData is not consulted.
        /// </summary>
        private bool IsFromOpenDocument(mRL.NRt diagramData, cgi.ygX libraryData)
        {
            if (diagramData == null)
            {
                return true;
            }
            return diagramData.pFVH() == Client.MF3x().agK7();
        }

        public RulerGuides.RulerGuide QGC8()
        {
            return NOj4;
        }

        public void XGCt(RulerGuides.RulerGuide value)
        {
            NOj4 = value;
        }

        public bool QG8r()
        {
            return MGta();
        }

        /// <summary>
        /// Drag-enter handler: resets every per-drag flag first so a drag cancelled earlier cannot
        /// leak its mode into this one; the flags set below pick which branch the drop handler
        /// takes.
        /// </summary>
        private void KGvD(object sender, G7N.I7e e)
        {
            AOjd = true;
            lOjL = true;
            gOju = false;
            pOjl = false;
            FOjR = false;
            XGCt(null);
            if (!SGNW())
            {
                return;
            }
            mRL.NRt diagramData = (mRL.NRt)e.Data.Aquv(typeof(mRL.NRt));
            cgi.ygX libraryData = (cgi.ygX)e.Data.Aquv(typeof(cgi.ygX));
            RulerGuides.RulerGuide dragSource = (RulerGuides.RulerGuide)e.Data.Aquv(typeof(RulerGuides.RulerGuide));
            // The special payloads are checked only when none of the typed payloads is present, so
            // a typed payload always wins over a keyed one.
            if (!AGbt() && diagramData == null && libraryData == null && dragSource == null)
            {
                if (e.Data.mqub(fraD.xraI.qESJ(68140)))
                {
                    FOjR = true;
                    e.aqFQ(true);
                }
                else if (e.Data.mqub(fraD.xraI.qESJ(79742)))
                {
                    // Both the item and its path are read here and kept until the drop, which
                    // prefers the path if it passes the check and falls back to the item
                    // otherwise.
                    ROj6 = (BrbP.Jrb4)e.Data.OquX(fraD.xraI.qESJ(79742));
                    AOjs = (string)e.Data.OquX(fraD.xraI.qESJ(79806));
                    // The preview rectangle starts at a fixed origin with the item's size; fOj9
                    // shares it so both preview getters begin at the same place.
                    QOjx = new DrxM.prxs(irxv.srxh.BcjK, ROj6.Size);
                    fOj9 = QOjx;
                    CGN2(!AGbt());
                    qGVy();
                    OGvv(true);
                    pOjl = true;
                    e.aqFQ(true);
                }
                else if (e.Data.mqub(fraD.xraI.qESJ(66266))
                    || (e.Data.mqub(fraD.xraI.qESJ(189464))
                        && Gfg.FileHelper.p2Rm(((string[])e.Data.OquX(fraD.xraI.qESJ(189464)))[0])))
                {
                    gOju = true;
                }
            }
            // Runs even when the drag is rejected on the next check, so the library item is
            // prepared regardless of where the drag came from.
            if (libraryData != null && !libraryData.bjDi() && !libraryData.mjDS())
            {
                libraryData.uFI7();
            }
            // A diagram payload from another document stops here, before the drag effect is set
            // and before the handlers see the event.
            if (!IsFromOpenDocument(diagramData, libraryData))
            {
                return;
            }
            if (AGbt() || diagramData != null || libraryData != null)
            {
                ApplyDragOver(e);
            }
            cOjk = false;
            XGCt(dragSource);
            foreach (E0G.Q0q handler in TGzz)
            {
                handler.SFjU(e);
            }
            e.aqFQ(true);
        }

        private void ApplyDragOver(G7N.I7e e)
        {
            e.UqFf(IGtS() ? AxDragDropEffects.Copy : AxDragDropEffects.Move);
            b5T.p5v data = e.Data;
            nGvX(data);
            sGvb(data);
            CGN2(!AGbt());
            qGVy();
            OGvv(true);
        }

        /// <summary>
        /// Rebuilds the snap targets for the current drag; the using block scopes the batch so
        /// targets are added together.
        /// </summary>
        internal void OGvv(bool markSelected = true)
        {
            JGCo(new r9L.u9t());
            using (HGCh().rgu8())
            {
                HGCh().Oglr(UGHh());
                // With snapping off the target list keeps only what Oglr set.
                if (!SnapToObjects)
                {
                    return;
                }
                BGc.IGt<FRF.sR1> selected = FHt.jHD.I2eH<FRF.sR1>(rGDT(true));
                HQ4.ug scope = new HQ4.ug();
                scope.activePanel = dG8D();
                scope.currentLayer = nGt7();
                IEnumerable<FRF.sR1> candidates = FHt.jHD.G2Em<FRF.sR1>(DiagramObjects, new kHp.VHP<FRF.sR1, bool>(scope.fgo));
                foreach (FRF.sR1 item in candidates)
                {
                    // An item is marked selected only when markSelected is set, TGNO() is false
                    // and it is in the current selection.
                    HGCh().Add(item.BoundingRect + item.OffsetToEditorDiagram(null), markSelected && !TGNO() && selected.Contains(item));
                }
                if (scope.activePanel != null && scope.activePanel.FitToContent)
                {
                    HGCh().Add(new DrxM.prxs(scope.activePanel.qgO7(), xrnm.wrnp.ncIT), false);
                }
                if (MGta() && !yGtZ().FitToContent)
                {
                    HGCh().Add(qGtw().qgFG(), false);
                }
            }
        }

        /// <summary>
        /// Aligns a dragged page's adaptive view with this diagram's current view; skipped for
        /// diagram payloads and for the page already shown.
        /// </summary>
        private void nGvX(b5T.p5v data)
        {
            if (AGbt() || data.Aquv(typeof(mRL.NRt)) != null)
            {
                return;
            }
            HQ4.uh scope = new HQ4.uh();
            scope.page = (E92.f9C)data.Aquv(typeof(E92.f9C));
            if (scope.page.pFVH() == Diagram.pFVH())
            {
                return;
            }
            scope.page.pFVH().ynOR(N9O.N97.AdaptiveViewSet(scope.page));
            // An empty current view name maps to a null view.
            dln.ulx view = FjO.fj7.iYB3(Diagram.pFVH().CurrentAdaptiveView)
                ? null
                : scope.page.pFVH().anOd(Diagram.pFVH().CurrentAdaptiveView);
            // Switched only when it differs, avoiding a redundant view change on every drag-over.
            if (view != scope.page.pFVH().CurrentAdaptiveView)
            {
                scope.page.pFVH().vnOk(view, new gHU.FHJ(scope.fgp), false);
            }
        }

        /// <summary>
        /// Drag-leave: mirrors the drag-enter reset and also clears the preview and snap state,
        /// then sets cOjk so later code knows no drag is active.
        /// </summary>
        private void uGvB(object sender, EventArgs e)
        {
            JGCo(null);
            CGN2(false);
            lOjL = false;
            gOju = false;
            pOjl = false;
            FOjR = false;
            XGCt(null);
            foreach (E0G.Q0q handler in TGzz)
            {
                handler.nFj7();
                handler.pFjZ();
            }
            zGB1();
            TGBg();
            if (AGbt())
            {
                Diagram.t2t0(OOjm, pG0I(), vO7r);
            }
            cOjk = true;
        }

        public DrxM.prxs nG87()
        {
            return QOjx + AOjF;
        }

        public DrxM.prxs iG8O()
        {
            return fOj9 + AOjF;
        }

        public DrxM.prxs lG8g()
        {
            return fOj9 + mOj3;
        }
    }
}
