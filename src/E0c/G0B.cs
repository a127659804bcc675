/*
 * Implements a grid column header that paints itself through the shared header renderer and lets
 * the user drag its right edge to resize its column. A press near the edge starts a drag, pointer
 * moves change the owning grid's column width while keeping its scroll position, and release ends
 * the drag and notifies resize-completed subscribers. The owner grid must be set through PsvH
 * before pointer or click handling, since those paths dereference it. Outside a drag, events go to
 * the base class, and a click sorts the grid by this header's index.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Ix7j;
using QvZ;
using vxqL = global::Geometry.Vector2D;
using WvJ;
using bxT8;
using norratra;
using rvy;
using gxqi;
using nxAg;
using yxAb;
using VxDz;
using Wgh;
using fnN;
using C20;

namespace E0c
{
    public class G0B : Eff.wfO, Q0N.D03
    {
        /// <summary>
        /// Shared resize cursor, created in the static constructor; the handlers compare Cursor
        /// against it to tell whether the pointer is over the resize edge.
        /// </summary>
        protected static readonly rxTa Psv6;

        private bool resizing;

        private vxqL lastMouseLocation;

        private G0o.j0F<G0B> ownerGrid;

        private double minimumWidth;

        private bool resizable;

        /// <summary>
        /// Set while a width change is being pushed to the grid, so a nested call during that work
        /// skips the resize step.
        /// </summary>
        private bool applyingResize;

        private readonly rVz.qVm resizeCompletedHandlers = new rVz.qVm();

        protected readonly global::Events.WeakEvent<rvy.pvb> lssw = new global::Events.WeakEvent<rvy.pvb>();

        private double textOffset;

        public bool Tsvo()
        {
            return resizing;
        }

        private void SetResizing(bool value)
        {
            resizing = value;
        }

        public G0o.j0F<G0B> isv9()
        {
            return ownerGrid;
        }

        public void PsvH(G0o.j0F<G0B> a)
        {
            ownerGrid = a;
        }

        protected bool csvV()
        {
            return isv9().msyD();
        }

        public int gC1I()
        {
            // The header's position among its parent's controls is used as its column index, so
            // headers must sit in the parent in the same order as the grid's columns.
            return Parent.IndexOfControl(this);
        }

        public void TClz(bool a)
        {
            BsG8(a);
            msGH(a);
        }

        public double msvf()
        {
            return minimumWidth;
        }

        public void hsv5(double a)
        {
            minimumWidth = a;
        }

        public bool PC1J()
        {
            return resizable;
        }

        public void DC1N(bool a)
        {
            resizable = a;
        }

        public G0B()
        {
            txDm.oWct5B();
            DC1N(true);
            TClz(false);
            hsv5(0.0);
            rsEJ(false);
        }

        public override void QCMc(Sv4 a)
        {
            if (Tsvo() && !applyingResize)
            {
                applyingResize = true;
                List<G0o.j0F<G0B>.xxCP> columns = Wgh.zgc.ITqD<G0o.j0F<G0B>.xxCP>(isv9().Columns);
                vxqL location = a.Location;
                // Delta is measured from the last location where a width change was applied, so
                // small moves that round to zero add up instead of being lost.
                double delta = Math.Round(location.X - lastMouseLocation.X);
                G0o.j0F<G0B>.xxCP column = columns[gC1I()];
                // Keeps the width at or above the minimum: with width 50, minimum 45 and a raw
                // delta of -8, Math.Max(-8, -5) gives -5 and the width becomes 45.
                delta = Math.Max(delta, -column.Width + msvf());
                if (delta != 0.0)
                {
                    column.Width = column.Width + delta;
                    // The scroll offset is read before Columns is reassigned and restored
                    // afterwards, so the resize does not shift the visible area.
                    vxqL scrollOffset = isv9().osyp();
                    isv9().Columns = columns;
                    isv9().HsMT(column.ColumnIndex, delta, true);
                    isv9().GsyX(scrollOffset);
                    lastMouseLocation = a.Location;
                }
                applyingResize = false;
            }
            if (PC1J())
            {
                bool showsResizeCursor = Cursor == Psv6;
                vxqL location = a.Location;
                // The edge zone is the rightmost 5 units: with Width 120, X 116 gives 121 > 120,
                // so the resize cursor is shown.
                bool nearEdge = location.X + 5.0 > Width;
                if (nearEdge != showsResizeCursor)
                {
                    Cursor = nearEdge ? Psv6 : rxTa.Default;
                    // Repaint on a cursor change because OnPaint drops the captured and hover
                    // looks while the resize cursor is showing.
                    Invalidate(false, false);
                }
            }
            // During a drag the base class never sees these events, so its own handling stays out
            // of the resize.
            if (!Tsvo())
            {
                base.QCMc(a);
            }
        }

        public override void lCMn(Sv4 a)
        {
            // Only a press while the resize cursor is showing starts a drag; any other press goes
            // to the base class.
            if (Cursor != Psv6)
            {
                base.lCMn(a);
                return;
            }
            SetResizing(true);
            lastMouseLocation = a.Location;
            SetFocused(true);
        }

        public override void qC2J(Sv4 a)
        {
            if (!Tsvo())
            {
                base.qC2J(a);
                return;
            }
            SetResizing(false);
            SetFocused(false);
            // Subscribers are raised after the resizing flag is cleared, so a handler reading Tsvo
            // sees false.
            RaiseResizeCompleted();
        }

        public void TC1Z(EventHandler a)
        {
            resizeCompletedHandlers.Add(a, true);
        }

        public void rC1u(EventHandler a)
        {
            resizeCompletedHandlers.Remove(a);
        }

        private void RaiseResizeCompleted()
        {
            resizeCompletedHandlers.Raise(this, EventArgs.Empty);
        }

        protected override void UCMD(a2t a)
        {
            if (!csvV())
            {
                // Sorting by this column happens only when csvV reports false; the base handler
                // runs in both cases.
                isv9().Sort(gC1I());
            }
            base.UCMD(a);
        }

        public void Fsvn(EventHandler<rvy.pvb> a)
        {
            lssw.Add(a, true);
        }

        public void OsvU(EventHandler<rvy.pvb> a)
        {
            lssw.Remove(a);
        }

        public double Nsvc()
        {
            return textOffset;
        }

        public void jsvN(double a)
        {
            textOffset = a;
        }

        public override void OnPaint(rvy.pvb a)
        {
            jx7C graphics = a.uvkq();
            ControlState state = ControlState.Normal;
            // The captured and hover looks are left out while the resize cursor is showing, so the
            // header does not look pressed during an edge drag.
            if (csoO() && Cursor != Psv6)
            {
                state = state | ControlState.Captured;
            }
            if (RsoB() && fsG9() && Cursor != Psv6)
            {
                state = state | ControlState.MouseOver;
            }
            if (!IsEffectivelyActive())
            {
                state = state | ControlState.Disabled;
            }
            Qxqy bounds = ClientRectangle;
            yvk options = new yvk();
            options.KvZt(bounds.MWMV(0));
            options.pvl6(ControlContext.Form);
            options.evlX(ControlSize.Regular);
            options.MvlN(ControlType.GridHeader);
            options.MvZB(false);
            options.State = state;
            options.Text = Text;
            options.WvlL(Font.Om5e());
            options.vvZy(BackgroundColor != NxAU.Lmoe() ? Background : null);
            // gC1I() > 0 tells the renderer whether this is any header but the first, and the
            // stored text offset is passed along.
            HtN.SvcO(graphics, options, false, false, gC1I() > 0, Nsvc());
            // Handlers added through Fsvn run after the header is drawn, with the same paint
            // arguments, so they draw over it.
            lssw.Raise(this, a);
            xn3.OsFb(rs7e(), a.uvkq(), a.HvkO());
        }

        static G0B()
        {
            txDm.oWct5B();
            Psv6 = bxT8.rxTa.mWbh();
        }
    }
}
