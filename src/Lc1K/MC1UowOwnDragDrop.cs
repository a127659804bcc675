/*
 * Handles dragging onto the diagram view and dropping there. Ycqm runs as the drag enters: it
 * resets the per-drag flags, looks at the payload and records which kind of drop is coming. qcqt
 * runs on the drop and dispatches on those same flags, and Tcqf runs when the drag is cancelled
 * and clears them. The flags hcYA, bcYU, ScYO, OcYm and vcYi are shared by all three handlers, so
 * the drop only behaves correctly after a matching enter. DcqE, gcqo and Ccqw keep the panel being
 * edited, the snap targets and the selection state in step while the drag moves.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Newtonsoft.Json;

namespace Lc1K
{
    public partial class Mc1u : WUWq.GridDefinition
    {
        /// <summary>
        /// Returns true only when the diagram reported by acjm changed during the call, so the
        /// caller can tell that the view moved into another panel diagram. It returns false at once
        /// while a library item from NcTa is being dragged.
        /// </summary>
        private bool DcqE()
        {
            if (this.NcTa() != null)
                return false;
            // The diagram is captured before any branch runs, because each branch may call RcLH
            // and replace it.
            SIDp.xID2 previousDiagram = this.acjm();
            DynamicPanel selectedPanel;
            // A single selected DynamicPanel whose cLRQ check at wcYq passes is entered directly,
            // and its current panel diagram becomes the active diagram.
            if (this.rcsP() && eVaz.mVap.EV7h<DynamicPanel>(this.Selection, out selectedPanel) && selectedPanel.cLRQ(this.wcYq, false))
            {
                this.RcLH(selectedPanel.CurrentPanelDiagram, null);
                this.GcTZ(false);
            }
            else
            {
                bool enteredPanel = false;
                if (this.BcbM() && !this.CcTe())
                {
                    // Looks for a panel under wcYq on layer Jcj6. The selection is removed from
                    // the candidates, so a dragged panel is never found under itself.
                    DynamicPanel targetPanel = eIpl.DiagramObjectExtensions.GetAtIncludingHidden(
                        eIpl.DiagramObjectExtensions.ExceptIn<eI6b.FI6j>(this.acsz(),
                            eVaz.mVap.hVCN<eI6b.FI6j>(eVaz.mVap.IV74<eI6b.FI6j>(this.Selection, this.ScY5))),
                        this.wcYq,
                        this.Jcj6()) as DynamicPanel;
                    if (targetPanel != null && targetPanel != this.Ucjn())
                    {
                        this.RcLH(targetPanel.CurrentPanelDiagram, null);
                        this.ycT0(true);
                        this.GcTZ(false);
                        enteredPanel = true;
                    }
                }

                // No new panel was entered here. The state of the panel that is already active is
                // refreshed, or a panel diagram that matches JcFl is chosen inside it.
                if (!enteredPanel)
                {
                    if (this.BcbM() && !this.CcTe() && this.Ucjn() != null)
                    {
                        this.GcTZ(this.Ucjn() == this.zcbQ());
                        if (!this.CcTX())
                            this.PcL9(false);
                        this.ycT0(true);
                    }
                    else if (this.CcTX())
                    {
                        SyMy.ByMI panelDiagram = eVaz.mVap.vV7G<SyMy.ByMI>(this.Ucjn().PanelDiagrams, new pVaY.jVai<SyMy.ByMI>(this.JcFl));
                        if (panelDiagram != null && panelDiagram != this.acjm())
                            this.RcLH(panelDiagram, null);
                    }
                }
            }

            // Runs after every branch, so the ycT0 flag is cleared whenever BcbM is false and CcTe
            // is true.
            if (!this.BcbM() && this.CcTe())
                this.ycT0(false);
            return previousDiagram != this.acjm();
        }

        /// <summary>
        /// Sets the DcYT flag and applies the matching per-object action to the selection. A value
        /// that equals the current flag returns at once, so repeated calls do nothing.
        /// </summary>
        private void Ccqw(
            bool value,
            xAkU.PAk1 state)
        {
            if (this.DcYT == value)
                return;
            this.DcYT = value;
            if (this.DcYT)
            {
                // KcYY is built only once, when it is null. The image already stored there by a
                // drag-enter is kept.
                if (this.KcYY == null)
                    this.KcYY = B12G.C123.O127().oLpM(this.AcBj.UICt(false, this.ScY5, new global::Geometry.Rect?()));
                eVaz.mVap.OVRL<eI6b.FI6j>(
                    eVaz.mVap.gVkc<eI6b.FI6j>(this.Selection, new LVaf.gVah<eI6b.FI6j, bool>(fdb)),
                    new Action<eI6b.FI6j>(fdc));
            }
            else
            {
                eVaz.mVap.OVRL<eI6b.FI6j>(
                    eVaz.mVap.gVkc<eI6b.FI6j>(this.Selection, new LVaf.gVah<eI6b.FI6j, bool>(fdd)),
                    new Action<eI6b.FI6j>(fde));
            }

            // A null state skips the bounds update and the UcOI call. Only the per-object actions
            // run.
            if (state == null)
                return;
            if (eVaz.mVap.AV7e<SIDp.xID2>(eIpl.DiagramObjectExtensions.Diagrams(this.Selection), new LVaf.gVah<SIDp.xID2, bool>(fdf)))
                this.McOx(eIpl.DiagramObjectExtensions.OutlineBounds(this.Selection));
            this.UcOI(this.ScY5, state);
        }

        /// <summary>
        /// Drag-enter handler: every flag is reset first, so state left over from an earlier drag
        /// cannot leak into this one.
        /// </summary>
        private void Ycqm(
            object sender,
            k18N.u18g e)
        {
            this.YcYb = true;
            this.OcYm = true;
            this.bcYU = false;
            this.ScYO = false;
            this.hcYA = false;
            this.EcTk(null);
            if (!this.Jc9d())
                return;
            // Up to three typed payloads are read. Any of them may be null when the data does not
            // carry that type.
            SIDp.xID2 draggedItem = (SIDp.xID2) e.Data.g1CQ(typeof(SIDp.xID2));
            Mr2o.jr2h draggedMaster = (Mr2o.jr2h) e.Data.g1CQ(typeof(Mr2o.jr2h));
            MelsaVan.Project.PageGuides.RulerGuide draggedLibraryItem = (MelsaVan.Project.PageGuides.RulerGuide) e.Data.g1CQ(typeof(MelsaVan.Project.PageGuides.RulerGuide));
            // Only when no typed payload is present, and lcsk is false, are the format strings
            // checked. Each flag set here picks the branch qcqt takes on drop.
            if (!this.lcsk() && draggedItem == null && draggedMaster == null && draggedLibraryItem == null)
            {
                if (e.Data.X1CW(lLQ0.ELQe.ULf1(67444)))
                {
                    this.hcYA = true;
                    e.j18U(true);
                }
                else if (e.Data.X1CW(lLQ0.ELQe.ULf1(79214)))
                {
                    // The image and its path string are kept in fields, because the drop reads
                    // them back later. EcYG and AcYE become a rect at the origin with the image's
                    // size.
                    this.KcYY = (EAkj.xAkT) e.Data.H1Cf(lLQ0.ELQe.ULf1(79214));
                    this.mcY3 = (string) e.Data.H1Cf(lLQ0.ELQe.ULf1(79278));
                    global::Geometry.Rect imageBounds = new global::Geometry.Rect(global::Quaratia.Geometry.Vector2D.Zero, this.KcYY.Size);
                    this.EcYG = imageBounds;
                    this.AcYE = imageBounds;
                    this.xcs5(!this.lcsk());
                    this.WcU2();
                    this.gcqo(true);
                    this.ScYO = true;
                    e.j18U(true);
                }
                else if (e.Data.X1CW(lLQ0.ELQe.ULf1(65678))
                         || (e.Data.X1CW(lLQ0.ELQe.ULf1(195614))
                             && FileHelpers.FileUtils.MatchesRegex8(((string[]) e.Data.H1Cf(lLQ0.ELQe.ULf1(195614)))[0])))
                {
                    // bcYU is set here, but the drag is not marked accepted yet. Execution
                    // continues to the shared code below, which accepts it.
                    this.bcYU = true;
                }
            }

            if (draggedMaster != null && !draggedMaster.wr2D() && !draggedMaster.Gr26())
                draggedMaster.WLuC();
            // A dragged item from a different source, as judged by jcqd, stops the handler. The
            // listeners are not told and the drag is not accepted.
            if (!this.jcqd(draggedItem, draggedMaster))
                return;
            if (this.lcsk() || draggedItem != null || draggedMaster != null)
                this.ocqh(e);
            this.vcYi = false;
            this.EcTk(draggedLibraryItem);
            foreach (xcSS.tcSZ listener in this.Eci8)
                listener.gLaP(e);
            e.j18U(true);
        }

        /// <summary>
        /// Picks Copy when zcbO is true and Move otherwise. It then prepares the payload and builds
        /// the snap targets through gcqo.
        /// </summary>
        private void ocqh(k18N.u18g args)
        {
            args.P18L(this.zcbO() ? AxDragDropEffects.Copy : AxDragDropEffects.Move);
            G1Ch.m1Cm data = args.Data;
            this.ScqQ(data);
            this.ecqv(data);
            this.zcTK(this.Ccjf());
            this.xcs5(!this.lcsk());
            this.WcU2();
            this.gcqo(true);
        }

        /// <summary>
        /// Rebuilds the snap targets inside one update scope. Returning early when SnapToObjects is
        /// off still disposes the scope.
        /// </summary>
        internal void gcqo(bool flagSelection = true)
        {
            this.GcTB(new wyy6.eyyR());
            using (YVS5.dVSP update = this.IcTi().QyyP())
            {
                this.IcTi().nyy8(this.hcUA());
                if (!this.SnapToObjects)
                    return;
                zVPW.PVPe<eI6b.FI6j> selectedObjects = eVaz.mVap.hVCN<eI6b.FI6j>(this.rcAT(true));
                var activePanel = this.Ucjn();
                var currentLayer = this.Jcj6();
                // The active panel and layer are read once, and the filter lambda captures them
                // for every object.
                LVaf.gVah<eI6b.FI6j, bool> snapFilter = obj => fgi(obj, activePanel, currentLayer);
                foreach (eI6b.FI6j obj in eVaz.mVap.CVkx<eI6b.FI6j>(this.DiagramObjects, snapFilter))
                {
                    // An object is flagged as selected only when flagSelection is true, rcsP is
                    // false and the object is in the selection.
                    this.IcTi().Add(obj.BoundingRect + obj.FLRY(null), flagSelection && !this.rcsP() && selectedObjects.Contains(obj));
                }

                if (activePanel != null && activePanel.FitToContent)
                    this.IcTi().Add(new global::Geometry.Rect(activePanel.nI4W(), global::Geometry.Size2D.Zero), false);
                if (this.TcbS() && !this.zcbQ().FitToContent)
                    this.IcTi().Add(this.rcbX().lyML(), false);
            }
        }

        /// <summary>
        /// Brings a dragged page into the adaptive view of this diagram's document. It does this
        /// only when no typed diagram item is present and the page belongs to another document.
        /// </summary>
        private void ScqQ(G1Ch.m1Cm data)
        {
            if (this.lcsk())
                return;
            if (data.g1CQ(typeof(SIDp.xID2)) != null)
                return;
            oyUQ.gyUo page = (oyUQ.gyUo) data.g1CQ(typeof(oyUQ.gyUo));
            if (page.rFrX() != this.Diagram.rFrX())
            {
                page.rFrX().AODB(lyUF.QyUL.AdaptiveViewSet(page));
                // When fOvT holds for the current adaptive view, the target view is null.
                // Otherwise it is the page's view that tODh matches.
                COnD.eOn7 matchingView = cOvH.nOv9.fOvT(this.Diagram.rFrX().CurrentAdaptiveView)
                    ? null
                    : page.rFrX().tODh(this.Diagram.rFrX().CurrentAdaptiveView);
                if (matchingView != page.rFrX().CurrentAdaptiveView)
                    page.rFrX().RODo(matchingView, new rVaK.dVau(fgj), false);
            }
        }

        /// <summary>
        /// Drop handler: the flags set by Ycqm decide the branch, and each branch clears its own
        /// flag before acting.
        /// </summary>
        private void qcqt(object sender, k18N.u18g e)
        {
            if (!this.Jc9d())
                return;
            this.GcTB(null);
            this.Dcjp(false);
            if (this.hcYA)
            {
                this.hcYA = false;
                string info = e.Data.H1Cf(lLQ0.ELQe.ULf1(67444)) as string;
                if (info != null)
                    this.Client.qLnu().OpenDocument.Info.Value = info;
                // This branch and the bcYU branch below return before LcLR is called. Only the
                // ScYO branch and the default path call it.
                return;
            }

            if (this.bcYU)
            {
                this.bcYU = false;
                object droppedData = e.Data.g1CQ(typeof(EAkj.xAkT));
                EAkj.xAkT droppedImage = droppedData as EAkj.xAkT;
                string droppedPath = droppedData as string;
                List<string> droppedPaths = droppedData as List<string>;
                if (droppedImage != null)
                {
                    // Dividing the drop location by Zoom turns view units into diagram units. For
                    // example, (200, 100) at a zoom of 2 becomes (100, 50).
                    this.Eci5.NVHs(droppedImage, new global::Quaratia.Geometry.Vector2D?(e.Location / this.Zoom), 1d);
                    e.P18L(AxDragDropEffects.Copy);
                }

                // A single path is wrapped in a list, so one call to XVHH handles both the
                // single-path and the list payloads.
                if (droppedPath != null)
                    droppedPaths = new List<string> { droppedPath };
                if (droppedPaths != null)
                {
                    this.Eci5.XVHH(droppedPaths, new global::Quaratia.Geometry.Vector2D?(e.Location / this.Zoom), false);
                    e.P18L(AxDragDropEffects.Copy);
                }

                this.OcYm = false;
                return;
            }

            if (this.ScYO)
            {
                this.ScYO = false;
                // A non-empty stored path takes priority over the stored image. Both fields are
                // cleared afterwards.
                if (EVXj.StringExtensions.IsNotNullOrEmpty(this.mcY3))
                    this.Eci5.XVHH(new List<string> { this.mcY3 }, new global::Quaratia.Geometry.Vector2D?(e.Location / this.Zoom), false);
                else if (this.KcYY != null)
                    this.Eci5.NVHs(this.KcYY, new global::Quaratia.Geometry.Vector2D?(e.Location / this.Zoom), 1d);
                e.P18L(AxDragDropEffects.Copy);
                this.mcY3 = null;
                this.KcYY = null;
                this.ycqj(null, null);
                this.OcYm = false;
                this.LcLR();
                return;
            }

            foreach (xcSS.tcSZ listener in eVaz.mVap.lVD1<xcSS.tcSZ>(this.Eci8))
                listener.tLa4(e);
            SIDp.xID2 droppedItem = e.Data.g1CQ(typeof(SIDp.xID2)) as SIDp.xID2;
            // Dropped items, and the lcsk case, go to tcqK. A master is placed through Vcqk only
            // when no item was dropped.
            if (this.lcsk() || droppedItem != null)
            {
                this.tcqK(droppedItem, e);
            }
            else
            {
                Mr2o.jr2h droppedMaster = (Mr2o.jr2h) e.Data.g1CQ(typeof(Mr2o.jr2h));
                if (droppedMaster != null)
                    this.Vcqk(droppedMaster);
            }

            this.OcYm = false;
            this.LcLR();
        }

        /// <summary>
        /// The result depends only on item: no item gives true. Otherwise the item's rFrX must
        /// equal the value from Client.QLna().gyor().
        /// </summary>
        private bool jcqd(
            SIDp.xID2 item,
            Mr2o.jr2h master)
        {
            return (item == null) ? true : item.rFrX() == this.Client.QLna().gyor();
        }

        [SpecialName]
        public MelsaVan.Project.PageGuides.RulerGuide NcTa()
        {
            return this.zcYj;
        }

        [SpecialName]
        public void EcTk(MelsaVan.Project.PageGuides.RulerGuide value)
        {
            this.zcYj = value;
        }

        [SpecialName]
        public bool DcTD()
        {
            return this.TcbS();
        }

        /// <summary>
        /// Clears every drop flag and the library item, so a later drop cannot act on this
        /// abandoned drag. The listeners receive JLa8 and then mLa7.
        /// </summary>
        private void Tcqf(object sender, System.EventArgs e)
        {
            this.GcTB(null);
            this.xcs5(false);
            this.OcYm = false;
            this.bcYU = false;
            this.ScYO = false;
            this.hcYA = false;
            this.EcTk(null);
            foreach (xcSS.tcSZ listener in this.Eci8)
            {
                listener.JLa8();
                listener.mLa7();
            }

            this.kcL2();
            this.jcLC();
            if (this.lcsk())
                this.Diagram.uICG(this.jcYw, this.Rc92(), this.ScY5);
            this.vcYi = true;
        }

        [SpecialName]
        public global::Geometry.Rect PcTR()
        {
            // Returns EcYG with JcYL added to it.
            return this.EcYG + this.JcYL;
        }

        [SpecialName]
        public global::Geometry.Rect PcTP()
        {
            // Same as PcTR, but it starts from AcYE instead of EcYG.
            return this.AcYE + this.JcYL;
        }

        [SpecialName]
        public global::Geometry.Rect JcT4()
        {
            // Starts from AcYE, like PcTP, but adds wcYq instead of JcYL.
            return this.AcYE + this.wcYq;
        }
    }
}
