using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EventHelpers;
using irxv;
using k2w;
using K7T;
using P7V;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.RichTextServices;
using Qw3;
using WeakEvents;
using xrnm;

#pragma warning disable 1591

namespace iw7
{
    /// <summary>
    /// Base for a surface that hosts windowless controls. A host can sit inside a control of
    /// another host (its owner control); capture and hover are then kept only on the outermost
    /// host, so nested hosts share one of each.
    /// </summary>
    public abstract class tw5
    {
        private n2u.w26 view;

        private kwG ownerControl;

        /// <summary>
        /// While set, focusing the host skips focusing its window.
        /// </summary>
        public static bool dYPy;

        private WeakEvent changed;

        private readonly List<kwG> controls = new List<kwG>();

        private kwG capturedControl;

        private wrnp contentSize;

        private srxh contentOrigin;

        private bool scrollEnabled;

        private WeakEvent<X7B.M70> scrolled;

        private WeakEvent layout;

        private WeakEvent contentSizeChanged;

        private WeakEvent<C7v> mouseDown;

        private readonly List<Ywq.Gwu> dismissables = new List<Ywq.Gwu>();

        private WeakEvent<C7v> mouseMove;

        private kwG hoveredControl;

        private WeakEvent focusedControlChanged;

        private kwG focusedControl;

        /// <summary>
        /// The host that took focus last.
        /// </summary>
        public static tw5 MYPM;

        protected abstract srxh sFVr(srxh location);

        public abstract srxh yFxh();

        public abstract void XFxe(srxh location);

        protected abstract void wFVd(srxh newLocation, srxh oldLocation);

        public abstract wrnp RFxg();

        public abstract wrnp xFxC();

        public abstract srxh qFVm(srxh point);

        public abstract srxh mFVN(srxh point);

        public abstract void jFVI(kwG control, srxh location, string text);

        public abstract void DFV6();

        public abstract void GFVE(T2W input);

        public abstract void mFV8(T2W input);

        public abstract void aFVj(T2W input);

        public abstract void OFVw();

        public abstract void gF8K(DrxM.prxs bounds);

        public abstract void SFVZ(brxk.DrxA recorder);

        public abstract void gF8K(brxk.DrxA recorder, DrxM.prxs? bounds = null);

        protected abstract void rFVb();

        protected abstract void JFVi();

        public abstract AxDragDropEffects DFVs(b5T.p5v data, AxDragDropEffects allowedEffects);

        public abstract lrbk.FrbA OFVk(LineHeightOptions options);

        public abstract srxh UFV7();

        public abstract bool XFVS();

        public abstract void vFVx(bool value);

        protected abstract bool bFVV();

        public abstract IDisposable PFV5();

        /// <summary>
        /// The view that shows context menus and gets the command keys; setting it passes it
        /// down to every control.
        /// </summary>
        [SpecialName]
        public n2u.w26 PYZE()
        {
            return view;
        }

        [SpecialName]
        public void JYZe(n2u.w26 value)
        {
            view = value;
            foreach (kwG control in gYZ6())
            {
                ApplyView(control);
            }
        }

        private void ApplyView(kwG control)
        {
            if (control is kWb.uWV viewAware)
            {
                viewAware.WY3P(PYZE());
            }
            foreach (kwG child in control.FYQI())
            {
                ApplyView(child);
            }
        }

        /// <summary>
        /// The control of an outer host that this host is shown in, or null for a root host.
        /// </summary>
        [SpecialName]
        public kwG GYZu()
        {
            return ownerControl;
        }

        [SpecialName]
        public void jYZl(kwG value)
        {
            ownerControl = value;
        }

        private tw5 ParentHost
        {
            get
            {
                kwG owner = GYZu();
                if (owner == null)
                {
                    return null;
                }
                return owner.Host;
            }
        }

        public void fYZ0(EventHandler value)
        {
            if (changed == null)
            {
                changed = new WeakEvent();
            }
            changed.Add(value, true);
        }

        public void CYZC(EventHandler value)
        {
            changed?.Remove(value);
        }

        public void UYTg()
        {
            changed?.Raise(this, EventArgs.Empty);
        }

        public void YYTK()
        {
            foreach (kwG control in gYZ6())
            {
                control.UpdateLayout();
            }
        }

        /// <summary>
        /// Shows the popup at its position, taken relative to its owner control.
        /// </summary>
        public void vYTY(nWe.TWr popup)
        {
            B7o.O78.jq5V().iFRW(popup, popup.zYR6().HYUR(popup.oYRY()), this);
        }

        /// <summary>
        /// Invalidates the control's own bounds.
        /// </summary>
        public void FYTc(kwG control, bool immediate = false)
        {
            QYTI(control.CYQ8(), control);
        }

        /// <summary>
        /// The bounds are in the control's coordinates and are moved into the host's before they
        /// are invalidated. A control inside an update block also keeps the invalidation pending.
        /// </summary>
        public void QYTI(DrxM.prxs bounds, kwG control)
        {
            if (control.IsUpdating())
            {
                control.SetInvalidatePending(true);
            }
            gF8K(new DrxM.prxs(control.FYUe(new srxh(bounds.X, bounds.Y), true), bounds.Width, bounds.Height));
        }

        /// <summary>
        /// Passes the hovered control's cursor on; does nothing when no control is hovered.
        /// </summary>
        public void dYTE()
        {
            if (jYZ5() == null)
            {
                return;
            }
            B7o.O78.jq5V().AFRi(jYZ5().Cursor);
        }

        public void IYTe(srkn.frkx cursor, bool force = false)
        {
            B7o.O78.jq5V().dF7o(cursor, force);
        }

        public void VYT1()
        {
            B7o.O78.jq5V().eF7l(jYZ5() != null ? jYZ5().Cursor : srkn.frkx.Default);
        }

        [SpecialName]
        public IEnumerable<kwG> gYZ6()
        {
            return controls;
        }

        public void tYTu(kwG control)
        {
            control.Host = this;
            controls.Add(control);
            ApplyView(control);
            FYTc(control, false);
        }

        /// <summary>
        /// Removing a control that is not in the list does nothing. Invalidation uses the control's
        /// bounds after Host has been cleared.
        /// </summary>
        public void IYTl(kwG control, bool dispose)
        {
            if (!controls.Remove(control))
            {
                return;
            }
            control.OYUP();
            control.Host = null;
            FYTc(control, false);
            if (dispose)
            {
                control.Dispose();
            }
        }

        /// <summary>
        /// Capture lives on the root host; nested hosts read and write through their parent.
        /// </summary>
        [SpecialName]
        public kwG PYZx()
        {
            if (ParentHost == null)
            {
                return capturedControl;
            }
            return ParentHost.PYZx();
        }

        private void SetCapturedControl(kwG value)
        {
            if (ParentHost == null)
            {
                capturedControl = value;
                return;
            }
            ParentHost.SetCapturedControl(value);
        }

        /// <summary>
        /// The platform mouse is captured even when the control already holds capture. A previous
        /// holder is only told it lost capture after the new holder is stored.
        /// </summary>
        public void EYTi(kwG control)
        {
            rFVb();
            if (PYZx() == control)
            {
                return;
            }
            kwG previous = PYZx();
            SetCapturedControl(control);
            if (previous != null)
            {
                previous.FF7X(EventArgs.Empty);
            }
        }

        public void HYT3()
        {
            SetCapturedControl(null);
            JFVi();
        }

        public void tYTF(kwG control, srxh location, Vrk8.mrka menu)
        {
            MYTS(control, new DrxM.prxs(location, wrnp.ncIT), menu);
        }

        public void MYTS(kwG control, DrxM.prxs bounds, Vrk8.mrka menu)
        {
            PYZE().ShowContextMenu(menu, new DrxM.prxs(control.HYUR(new srxh(bounds.X, bounds.Y)), bounds.Width, bounds.Height));
        }

        [SpecialName]
        public void rYZQ(srxh value)
        {
            contentOrigin = value;
        }

        [SpecialName]
        public void jYZM(bool value)
        {
            scrollEnabled = value;
        }

        [SpecialName]
        public DrxM.prxs hYZf()
        {
            return new DrxM.prxs(yFxh(), RFxg());
        }

        [SpecialName]
        public wrnp NYZZ()
        {
            return contentSize;
        }

        /// <summary>
        /// The clamp runs after the content-size handlers, so those handlers still see the old
        /// scroll position.
        /// </summary>
        [SpecialName]
        public void SYZP(wrnp value)
        {
            if (contentSize != value)
            {
                contentSize = value;
                contentSizeChanged?.Raise(this, EventArgs.Empty);
                ClampScrollLocation();
            }
        }

        public event EventHandler<X7B.M70> Scrolled
        {
            add
            {
                if (scrolled == null)
                {
                    scrolled = new WeakEvent<X7B.M70>();
                }
                scrolled.Add(value, true);
            }
            remove
            {
                scrolled?.Remove(value);
            }
        }

        public void qYPr(EventHandler value)
        {
            if (layout == null)
            {
                layout = new WeakEvent();
            }
            layout.Add(value, true);
        }

        public void QYPj(EventHandler value)
        {
            layout?.Remove(value);
        }

        public void MYPG(EventHandler value)
        {
            if (contentSizeChanged == null)
            {
                contentSizeChanged = new WeakEvent();
            }
            contentSizeChanged.Add(value, true);
        }

        public void FYPO(EventHandler value)
        {
            contentSizeChanged?.Remove(value);
        }

        /// <summary>
        /// The scroll moves only as far as needed to bring the bounds into view. When the bounds
        /// are larger than the viewport, the two limits swap before clamping. The left edge is
        /// only pulled into view when includeLeft is set. An empty viewport makes this a no-op.
        /// </summary>
        public void LYTy(DrxM.prxs bounds, bool includeLeft = false)
        {
            DrxM.prxs viewport = hYZf();
            if (viewport.IsEmpty(false))
            {
                return;
            }
            if (bounds.Top < viewport.Top || bounds.Bottom > viewport.Bottom)
            {
                double top = bounds.Top;
                double bottom = bounds.Bottom - viewport.Height;
                viewport.Y = top <= bottom ? Clamp(viewport.Y, top, bottom) : Clamp(viewport.Y, bottom, top);
            }
            if ((includeLeft && bounds.Left < viewport.Left) || bounds.Right > viewport.Right)
            {
                double left = bounds.Left;
                double right = bounds.Right - viewport.Width;
                viewport.X = left <= right ? Clamp(viewport.X, left, right) : Clamp(viewport.X, right, left);
            }
            XFxe(new srxh(viewport.X, viewport.Y));
        }

        /// <summary>
        /// The control's bounds are padded by 10 so it is not left flush against the viewport edge.
        /// </summary>
        public void UYTJ(kwG control)
        {
            LYTy(control.xYLk() + 10d, false);
        }

        /// <summary>
        /// The target is clamped between the content origin and content size minus viewport size,
        /// then snapped. Scrolled and a hover refresh fire only on a real change.
        /// </summary>
        public void FYT4(srxh location)
        {
            location = sFVr(ClampLocation(location, contentOrigin).kcrv(0, MidpointRounding.AwayFromZero));
            if (yFxh() != location)
            {
                srxh oldLocation = yFxh();
                wFVd(location, oldLocation);
                scrolled?.Raise(this, new X7B.M70(oldLocation, location));
                CYTn();
            }
        }

        private void ClampScrollLocation()
        {
            XFxe(ClampLocation(yFxh(), contentOrigin));
        }

        private srxh ClampLocation(srxh location, srxh min)
        {
            wrnp content = NYZZ();
            wrnp viewport = RFxg();
            return new srxh(Clamp(location.X, min.X, content.Width - viewport.Width), Clamp(location.Y, min.Y, content.Height - viewport.Height));
        }

        /// <summary>
        /// The upper limit wins when it is below the lower one, so a viewport larger than the
        /// content settles at the lower limit only when there is room for it.
        /// </summary>
        private static double Clamp(double value, double min, double max)
        {
            return Math.Min(Math.Max(value, min), Math.Max(min, max));
        }

        public event EventHandler<C7v> MouseDown
        {
            add
            {
                if (mouseDown == null)
                {
                    mouseDown = new WeakEvent<C7v>();
                }
                mouseDown.Add(value, true);
            }
            remove
            {
                mouseDown?.Remove(value);
            }
        }

        public void JYT6(C7v e)
        {
            mouseDown?.Raise(this, e);
        }

        /// <summary>
        /// The early step of a press: pending drags are dropped, as a new press starts over.
        /// </summary>
        public void fYTs(C7v e)
        {
            DismissAll();
        }

        /// <summary>
        /// Dismissal walks up through every parent host, so a press in a nested host also drops
        /// the drags registered on its ancestors.
        /// </summary>
        private void DismissAll()
        {
            foreach (Ywq.Gwu item in dismissables)
            {
                item.ResetDrag();
            }
            dismissables.Clear();
            ParentHost?.DismissAll();
        }

        /// <summary>
        /// Registers a control whose pending drag is dropped on the next press or release.
        /// </summary>
        public void eYTU(Ywq.Gwu item)
        {
            dismissables.Add(item);
        }

        public bool uYTQ(kwG control)
        {
            return jYZ5() == control;
        }

        /// <summary>
        /// Works hover out again at the current mouse position, but only when the pointer lies
        /// within the viewport.
        /// </summary>
        public void CYTn()
        {
            srxh location = mFVN(UFV7());
            wrnp size = RFxg();
            if (size.IsEmpty())
            {
                return;
            }
            if (location.X >= 0d && location.Y >= 0d && location.Y <= size.Height && location.X <= size.Width)
            {
                C7v e = new C7v(AxMouseButtons.None, 0L, location.kcrv(0, MidpointRounding.AwayFromZero), 0d, 0d, 0d, 0d, false);
                UpdateHoveredControl(e);
                mouseMove?.Raise(this, e);
            }
        }

        public void IYPI(EventHandler<C7v> value)
        {
            if (mouseMove == null)
            {
                mouseMove = new WeakEvent<C7v>();
            }
            mouseMove.Add(value, true);
        }

        /// <summary>
        /// Layout handlers run before the scroll clamp.
        /// </summary>
        public void HYTh()
        {
            layout?.Raise(this, EventArgs.Empty);
            ClampScrollLocation();
        }

        /// <summary>
        /// Hover lives on the root host; nested hosts read and write through their parent.
        /// </summary>
        [SpecialName]
        public kwG jYZ5()
        {
            if (ParentHost == null)
            {
                return hoveredControl;
            }
            return ParentHost.jYZ5();
        }

        private void SetHoveredControl(kwG value)
        {
            if (ParentHost == null)
            {
                hoveredControl = value;
                return;
            }
            ParentHost.SetHoveredControl(value);
        }

        /// <summary>
        /// Hit testing works in scrolled content coordinates. While a control has capture, only
        /// that control can be hit. A miss falls back to the owner control.
        /// </summary>
        private kwG HitTest(srxh location)
        {
            location = location + yFxh();
            kwG found;
            if (PYZx() == null)
            {
                found = controls.ChildAt(location);
            }
            else
            {
                found = PYZx().xYLk().Contains(location) ? PYZx() : null;
            }
            return found ?? GYZu();
        }

        /// <summary>
        /// Leave events go from the old hover up to the common ancestor, then enter events go from
        /// that ancestor down to the new target. Shared ancestors get neither event.
        /// </summary>
        private void UpdateHoveredControl(C7v e)
        {
            kwG target = !e.Location.jcjQ() ? HitTest(e.Location) : null;
            kwG previous = jYZ5();
            if (target == previous)
            {
                return;
            }
            List<kwG> targetChain = new List<kwG>(target.SelfAndAncestors());
            kwG common = null;
            foreach (kwG control in previous.SelfAndAncestors())
            {
                if (targetChain.Contains(control))
                {
                    common = control;
                    break;
                }
            }
            foreach (kwG control in previous.SelfAndAncestorsUpTo(common, true))
            {
                control.zFvX(EventArgs.Empty);
            }
            List<kwG> entered = new List<kwG>(target.SelfAndAncestorsUpTo(common, true));
            entered.Reverse();
            // The enter handlers see the location moved by the content origin.
            using (e.dqSJ(e.Location + contentOrigin))
            foreach (kwG control in entered)
            {
                control.OnMouseEnter(e);
            }
            B7o.O78.jq5V().AFRi(target != null ? target.Cursor : srkn.frkx.Default);
            // Hover is assigned last, so the leave and enter handlers above still see the
            // previous hovered control.
            SetHoveredControl(target);
        }

        public void zYPR(EventHandler value)
        {
            if (focusedControlChanged == null)
            {
                focusedControlChanged = new WeakEvent();
            }
            focusedControlChanged.Add(value, true);
        }

        public void aYPi(EventHandler value)
        {
            focusedControlChanged?.Remove(value);
        }

        /// <summary>
        /// The changed event fires on every assignment, even when the value is the same.
        /// </summary>
        [SpecialName]
        public kwG EYZp()
        {
            return focusedControl;
        }

        private void SetFocusedControl(kwG value)
        {
            focusedControl = value;
            focusedControlChanged?.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// This bypasses the focus-changed event on purpose.
        /// </summary>
        public void pYTX(T2W input)
        {
            focusedControl = input;
        }

        public void XYTB(T2W input)
        {
            if (input == focusedControl)
            {
                input.Focus();
            }
        }

        /// <summary>
        /// When another host held focus, this host takes focus briefly and then hands it back to
        /// the previous holder. If no host held focus, MYPM ends up null.
        /// </summary>
        public void DYTb()
        {
            if (MYPM == this)
            {
                bFVV();
            }
            else
            {
                tw5 previous = MYPM;
                bFVV();
                if (previous == null)
                {
                    MYPM = null;
                }
                else
                {
                    previous.bFVV();
                }
            }
            SetFocusedControl(null);
        }

        public void Focus(kwG control)
        {
            bFVV();
            SetFocusedControl(control);
        }

        public void UYZj(y7K e)
        {
            if (e.bqSG() == Quaratia.Constants.AxKeys.Space)
            {
                B7o.O78.jq5V().qFRG(false);
            }
            EYZp()?.hFw7(e);
        }

        public void zYZG(y7K e, kwG control = null)
        {
            control = control ?? EYZp();
            for (kwG target = control; target != null && !e.sqFt(); target = target.xYQN())
            {
                target.eFVY(e);
            }
        }

        /// <summary>
        /// Space also toggles a global state, and the matching KeyUp clears it. With no focused
        /// control, each top-level control is offered the key until one handles it. After that,
        /// the view's command keys get a chance.
        /// </summary>
        public void eYZO(y7K e, kwG control = null)
        {
            if (e.bqSG() == Quaratia.Constants.AxKeys.Space)
            {
                B7o.O78.jq5V().qFRG(true);
            }
            control = control ?? EYZp();
            if (control != null)
            {
                BubbleKeyDown(control, e);
            }
            else
            {
                foreach (kwG child in gYZ6())
                {
                    BubbleKeyDown(child, e);
                    if (e.sqFt())
                    {
                        break;
                    }
                }
            }
            if (!e.sqFt())
            {
                PYZE()?.ProcessCommandKey(e);
            }
        }

        /// <summary>
        /// The event bubbles from the control up through its parents until a handler marks it
        /// handled.
        /// </summary>
        private static void BubbleKeyDown(kwG control, y7K e)
        {
            for (kwG target = control; target != null && !e.sqFt(); target = target.xYQN())
            {
                target.YFvo(e);
            }
        }
    }
}
