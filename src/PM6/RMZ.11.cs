/*
 * Zooms and scrolls the diagram editor view. Fit-to-view and fit-to-width pick a zoom and scroll
 * offset, and centering places the page or the selection in the viewport. RMAj applies a zoom
 * while keeping the view centre and rescales the dependent sizes. bMnV switches between
 * interaction tools, notifying the old and new tool and listeners. In every page-based path, an
 * active adaptive view's width and height replace the page size when W0is() holds for the page.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace PM6
{
    public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        public void gMnl(bool a = false)
        {
            if (Diagram == null) return;
            if (a && SelectionCount() == 0) return;
            // With a = true only the selection bounds are fitted; otherwise the diagram bounds are
            // combined with the page rectangle so the whole page also stays in view.
            gxqi.Qxqy r2a = a ? Selection.g0W5() : Diagram.b0wT(false);
            if (!a)
            {
                global::Quaratia.SizeD pageSize = RFO.SF0.X0xG(Diagram).Size;
                Jm8.Pma adaptiveView = Client.rCA5().CurrentAdaptiveView;
                if (adaptiveView != null && RFO.SF0.X0xG(Diagram).W0is())
                {
                    pageSize.Width = adaptiveView.Width;
                    pageSize.Height = adaptiveView.Height;
                }
                r2a = exQj.dxQC.Em6r(r2a, pageSize.ToRect().xWM9(global::Quaratia.SizeD.One), true);
            }

            // Adding (15, 15, -30, -30) leaves a margin inside the viewport, so fitted content
            // does not touch its edges.
            gxqi.Qxqy currentView = OMjx() + new gxqi.Qxqy(15d, 15d, -30d, -30d);
            // The smaller of the two ratios makes both dimensions fit, clamped to 0.1–10. For
            // example, a 770×570 area and 1540×570 content give min(0.5, 1) = 0.5.
            double b = rMn7(Math.Min(currentView.Width / r2a.Width, currentView.Height / r2a.Height));
            gxqi.Qxqy r2aScale = r2a * b;
            gxqi.Qxqy centered = exQj.dxQC.Center(r2aScale, OMjx().WWyQ());
            // Scroll offset that puts the scaled content's centre on the viewport centre. It is
            // computed from the scaled rectangle, so it is valid only after RMAj applies the same
            // zoom.
            global::Geometry.Vector2D newLocation = -centered.Location + r2aScale.Location;
            RMAj(b);
            OMpT().NCGf(newLocation);
            GMNj(true);
        }
        /// <summary>
        /// Zooms so that a width of a fills the padded viewport width, then recentres the page. If
        /// b is given, it also sets the vertical scroll to b and keeps the horizontal position.
        /// </summary>
        public void jMnZ(double a, double? b = null) {
        gxqi.Qxqy bounds = OMjx() + new gxqi.Qxqy(15d, 15d, -30d, -30d);
        double num = rMn7(bounds.Width / a);
        RMAj(num);
        nMnC();
        if (!b.HasValue) {
            return;
        }
        tn0.Vnt vnt = OMpT();
        global::Geometry.Vector2D loc = vnt.GCG9();
        vnt.NCGf(new global::Geometry.Vector2D(loc.X, b.Value));
}

        public void nMnC(bool a = false) {
            gxqi.Qxqy r1b;
            gxqi.Qxqy rSiz;
            // Selection mode centres the selection bounds at the current zoom without changing the
            // zoom; an empty selection does nothing.
            if (a)
            {
                if (SelectionCount() == 0)
                {
                    return;
                }

                r1b = Selection.g0W5() * BMAA();
                gxqi.Qxqy centered = exQj.dxQC.Center(r1b, OMjx().WWyQ());
                OMpT().NCGf(new global::Geometry.Vector2D(r1b.X - centered.X, r1b.Y - centered.Y));
                return;
            }

            global::Quaratia.SizeD z2e = RFO.SF0.X0xG(Diagram).Size;
            Jm8.Pma adaptiveView = Client.rCA5().CurrentAdaptiveView;
            if (adaptiveView != null && RFO.SF0.X0xG(Diagram).W0is())
            {
                z2e.Width = adaptiveView.Width;
                z2e.Height = adaptiveView.Height;
            }

            // A page with zero width has nothing to centre, so scrolling is reset to the origin.
            if (z2e.Width == 0d)
            {
                OMpT().NCGf(global::Geometry.Vector2D.Zero);
                return;
            }

            rSiz = z2e.ToRect() * BMAA();
            gxqi.Qxqy lfc = OMjx().WWyQ() + new gxqi.Qxqy(0d, 15d, 0d, -15d);
            rSiz = exQj.dxQC.Center(rSiz, lfc);
            // Clamping X at 0 keeps a page wider than the viewport aligned to the left edge
            // instead of centring it off-screen.
            rSiz.X = Math.Max(0d, rSiz.X);
            // The -15 vertical offset matches the 15-unit top margin taken from the viewport
            // above; a zero-height page gets no offset.
            OMpT().NCGf(new global::Geometry.Vector2D(-rSiz.X, rSiz.Height == 0 ? 0 : -15));

        }
        /// <summary>
        /// Resets the zoom to 1 and restores the view centre captured before the change.
        /// </summary>
        private void oMnb() {
            global::Geometry.Vector2D center = aMjO().Center;
            RMAj(1d);
            cMjs(center - aMjO().Size.ToPoint() / 2);
        }
        public void HMnD() {
            if (GetContainerPaddingOffset().IsZero()) {
                cMjs(global::Geometry.Vector2D.Zero);
                return;
            }
            // Without padding the view goes to the origin; otherwise it moves back by the padding
            // plus a fixed margin, which depends on FMzQ().
            global::Geometry.Vector2D offset = FMzQ() ? KKj.BKC.by1P : new global::Geometry.Vector2D(10d, 30d);
            cMjs(-GetContainerPaddingOffset() - offset);
        }

        /// <summary>
        /// Current zoom as held by the diagram, or 1 when no diagram is loaded.
        /// </summary>
        public double BMAA() {
            pJE.tJh r1a;
            if ((r1a = Diagram) != null) {
                return r1a.X0tv();
            }
            return 1d;
        }

        /// <summary>
        /// Ayte records the last zoom requested. When the diagram already has zoom x, only a change
        /// from Ayte triggers the refresh. When Iytf is set, the call does nothing.
        /// </summary>
        public void RMAj(double x) {
            if (Iytf)
            {
                return;
            }
            if (global::Shared.Numerics.NumberExtensions.IsNear(BMAA(), x, 0.00001)) {
                if (!global::Shared.Numerics.NumberExtensions.IsNear(Ayte, x, 0.00001)) {
                    sMn9();
                }
                Ayte = x;
                return;
            }
            // The view centre is captured before the zoom changes, so it can be restored once oMno
            // has resized the content.
            global::Geometry.Vector2D location = aMjO().Center;
            EndEdit(true);
            if (Diagram != null) {
                ((yFn.SFf)Diagram.qCEh()).Diagram.p0ts(x);
            }
            oMno();
            cMjs(location - aMjO().Size.ToPoint() / 2);
            sMn9();
            sMSI(EventArgs.Empty);
            Ayte = x;
        }
        private double rMn7(double num) {
            return global::Shared.Numerics.NumberExtensions.Clamp(num, 0.1, 10);
        }
        private void oMno() {
            // Every size here is scaled by the new zoom, so this must run after the diagram's zoom
            // has been set.
            double BMAAA = BMAA();
            OMpT().as2m(GMrN() * BMAAA);
            OMpT().Ms2R(BywI * BMAAA);
            mywd.Bounds = iMrz().ToRect(GMrN()) * BMAAA;
            // Ratio of the new zoom to the one uywo still holds. It is read before rykA updates
            // uywo; for example, going from zoom 2 to 1 gives 0.5, which then rescales the grid
            // visibility rectangle.
            double jjyl = BMAAA / uywo.EykX();
            uywo.rykA(BMAAA);
            pyw8.rykA(BMAAA);
            mMnd(Fyt5 * jjyl);
        }

        private void qMn8()
        {
            global::Geometry.Vector2D size = WMjv() * BMAA();
            uywo.qCSW(size);
            pyw8.qCSW(size);
        }

        /// <summary>
        /// Negative width or height is clamped to 0 before the rectangle is stored and the scaled
        /// sizes are pushed to uywo and pyw8.
        /// </summary>
        private void mMnd(gxqi.Qxqy gridVisibility)
        {
            if (gridVisibility.Width < 0)
            {
                gridVisibility.Width = 0;
            }

            if (gridVisibility.Height < 0)
            {
                gridVisibility.Height = 0;
            }

            Fyt5 = gridVisibility;
            qMn8();
        }

        /// <summary>
        /// Does nothing while oytc is set. Otherwise it disposes and clears hywg and iywP, so they
        /// are rebuilt after the zoom change.
        /// </summary>
        private void sMn9() {
            if (oytc) {
                return;
            }
            rMNh();
            iMNT();
            if (hywg != null) {
                hywg.Dispose();
            }
            hywg = null;
            if (iywP != null) {
                iywP.Dispose();
            }
            iywP = null;
            GMNj(true);
        }

        public bool JMAz() {
            return jSk.DiagramModeExtMethods.Pen(cMjt());
        }

        /// <summary>
        /// Listeners added here are raised by sMnH at the end of each successful tool switch in
        /// bMnV.
        /// </summary>
        public void rMzL(EventHandler a) {
            FytS.Add(a, true);
        }

        public void JMzz(EventHandler a) {
            FytS.Remove(a);
        }

        internal void sMnH() {
            FytS.Raise(this, System.EventArgs.Empty);
        }

        public uSF.InteractionState cMjt() {
            return Cytn;
        }

        private void wMjh(uSF.InteractionState a) {
            Cytn = a;
        }

        public IDisposable iMnF() {
            return Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetTracking), eytU);
        }

        /// <summary>
        /// Returns at once while mytY is set. The rest runs inside a guard built from SetModified
        /// and mytY, which is also disposed when the early return for an unchanged state is taken.
        /// </summary>
        public void bMnV(uSF.InteractionState vm, bool notifyPrevious = true, bool resetView = false) {
            if (mytY)
            {
                return;
            }

            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetModified), mytY))
            {
                if (cMjt() == vm)
                {
                    return;
                }

                if (resetView)
                {
                    EndEdit(true);
                }

                // Any drag in progress is finished before the outgoing tool is told about the
                // switch.
                FinishDrag();

                if (cMjt() != null)
                {
                    cMjt().xCUR(this, vm);
                    // When the outgoing tool reports wCUA(), the offsets bMLy and eyhP are reset
                    // to zero before the new tool takes over.
                    if (cMjt().wCUA())
                    {
                        bMLy(global::Geometry.Vector2D.Zero);
                        eyhP = global::Geometry.Vector2D.Zero;
                    }
                }

                if (notifyPrevious)
                {
                    // The incoming tool receives the previous state before it becomes current.
                    vm.vCUk(cMjt());
                }

                wMjh(vm);
                cMjt().uCMR(this);
                pMSf(true);

                // ByhC is reset to double.MinValue and every entry in oyw2 is refreshed after the
                // new tool is attached.
                ByhC = double.MinValue;
                using (var enumerator = oyw2.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        enumerator.Current.Refresh();
                    }
                }

                sMnH();

                if (!eytU) {
                    Focus();
                }
            }
        }

        internal Disposables.DisposableAction yMn2() {
            Disposables.DisposableAction lunA = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetHandled), false);
            return lunA;
        }

        /// <summary>
        /// Switches to the state that the current tool returns from Vyge(), without notifying the
        /// previous state.
        /// </summary>
        public void qMnf() {
            bMnV(cMjt().Vyge(), false, false);
        }

        public void MMn5()
        {
            // Takes the selected object picked by dTqq with the fda predicate. The selection is
            // narrowed to that object, which is then handed to the seventh tool before switching
            // to it.
            YJv.oJ2 target = Wgh.zgc.dTqq<YJv.oJ2>(GetSelectedObjects(false), new HgT.ag8<YJv.oJ2>(si.faa.fda));
            if (target == null)
            {
                return;
            }

            SelectOnlyObject(target, false, true);
            xMjy().SeventhTool.hygr = target;
            bMnV(xMjy().SeventhTool, true, false);
        }

        /// <summary>
        /// When a is null, it is picked from the selected vector shapes. Returns true only when no
        /// shape is found; otherwise a selection of more than one object is reset through FTuY with
        /// a.
        /// </summary>
        public bool YMne(ref VectorShape a) {
            if (a == null) {
                a = Wgh.zgc.dTqq<VectorShape>(Wgh.zgc.ATu5<VectorShape>(GetSelection()), new HgT.ag8<VectorShape>(si.faa.fdb));
            }
            if (a == null) {
                return true;
            }
            if (Selection.Count > 1) {
                SetSelection(Wgh.zgc.FTuY<YJv.oJ2>(Selection, new YJv.oJ2[] { a }), false);
            }
            return false;
        }

        public void jMnc() {
            // Leaves the sixth tool only when it has a state to return to.
            if ((cMjt() == xMjy().SixthTool && cMjt().Vyge() != null)) {
                qMnf();
            }
        }

        public void vMnN(LxQh.JxQc a, Quaratia.Constants.PName b) {
            var c = new sw();
            c.propName = b;
            // The selection is filtered by property name b through the sw closure, and the matches
            // go to the sixth tool only when PTqx accepts the list.
            List<YJv.oJ2> xyP = Wgh.zgc.ITqD<YJv.oJ2>(Wgh.zgc.bTuF<YJv.oJ2>(GetSelectedObjects(false), new YgM.igb<YJv.oJ2, bool>(c.ffu)));
            if (Wgh.zgc.PTqx<YJv.oJ2>(xyP)) {
                xMjy().SixthTool.EyyY(xyP, a);
            }
        }

        public HSE.EditorTools xMjy() {
            return Fytr;
        }

        /// <summary>The select tool, the first of the editor's tools.</summary>
        internal iSc.ySB mMpG() {
            return xMjy().FirstTool;
        }


    }
}
