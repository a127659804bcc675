/*
 * A borderless popup form that hosts windowless content and closes itself when the user clicks
 * outside it. Create builds and sizes the form from a popup description and subscribes to a global
 * mouse-down source, and QqUd then shows it, starts that source once and, when HitTestEnabled is
 * set, installs one shared SqQz filter on the content of every open DqOV form. Clicks outside the
 * form, its content rectangle, its registered windows and, for filters, the anchor reach
 * ClosePopup, which removes the filters, detaches the content from the host and disposes the form.
 * While a parent form is tracked, the popup keeps a fixed offset from it as the parent moves.
 */
using Quaratia.Win32Wrapper.Windows;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WqUY
{
    using PopupInfo = JU8a.Popup;
    using Window = XOFN.YOFg;

    public partial class RqUB : TqOI.DqOV, GUT5.uUTP
    {
        /// <summary>
        /// Assigned only in Create, and many members dereference ContainerInfo without a null
        /// check, so they rely on Create having run first.
        /// </summary>
        private PopupInfo containerInfo;
        /// <summary>
        /// Its MouseDown handler is added in Create and removed in Dispose; tLgi is called once in
        /// QqUd and nLgB in Dispose, the latter only if tLgi ran.
        /// </summary>
        protected readonly tLgs.yLgF CqU0;
        private bool mouseHookStarted;
        /// <summary>
        /// Built once in the static constructor and shared by every instance through QqUo.
        /// </summary>
        private static readonly MLFK.ULFu windowClass;
        private TqOI.DqOV trackedParent;
        private readonly List<Window> windows;
        /// <summary>
        /// Created lazily in QqUd, and the same instance is added to and removed from the content
        /// of every open DqOV form.
        /// </summary>
        private SqQz outsideClickFilter;
        /// <summary>
        /// Rewritten on each loop pass in QqUd, so it holds the content rectangle of the last DqOV
        /// form enumerated; it stays at its default value when HitTestEnabled is false.
        /// </summary>
        private global::Geometry.Rect contentRect;
        /// <summary>
        /// Example: the form at (300,200) and the parent at (100,50) give an offset of (200,150);
        /// moving the parent to (120,60) then puts the form at (320,210).
        /// </summary>
        private global::Quaratia.Geometry.Vector2D parentOffset;

        static RqUB()
        {
            // The vertical and horizontal redraw class styles make the window repaint fully when
            // it is resized.
            windowClass = MLFK.ULFu.Create(
                lLQ0.ELQe.ULf1(549610),
                Quaratia.Win32Wrapper.User32.WindowClassStyles.VerticalRedraw | Quaratia.Win32Wrapper.User32.WindowClassStyles.HorizontalRedraw,
                null,
                null,
                IntPtr.Zero,
                null,
                null);
        }

        protected override void OnPaintBackground(PaintEventArgs a)
        {
            // The background is painted only when popup info exists and OU2s returns false; in
            // every other case it is skipped.
            if (ContainerInfo != null && !ContainerInfo.OU2s())
            {
                base.OnPaintBackground(a);
            }
        }

        public Quaratia.UI.Controls.ControlHost WindowlessControlHost
        {
            get => Host;
        }

        public PopupInfo ContainerInfo
        {
            get => containerInfo;
            private set => containerInfo = value;
        }

        public override bool ForceWindowShadow
        {
            // A shadow is forced unless fUpm is true; missing info or a null fUpm also gives true.
            get => !(ContainerInfo?.fUpm ?? false);
        }

        protected override void Dispose(bool a)
        {
            System.GC.SuppressFinalize(this);
            if (a)
            {
                // Undoes the subscription that Create adds.
                CqU0.MouseDown -= OnGlobalMouseDown;
                if (mouseHookStarted)
                {
                    CqU0.nLgB();
                }
                if (trackedParent != null)
                {
                    trackedParent.Move -= OnTrackedParentMove;
                }
            }
            base.Dispose(a);
        }

        public static MLFK.ULFu QqUo() => windowClass;

        public static RqUB Create(object info, global::Quaratia.Geometry.Vector2D locationOnScreen)
        {
            var popupInfo = (PopupInfo)info;
            var parent = (TqOI.DqOV)popupInfo.WU21();
            // The owner falls back from the parent to the root window reached through the host
            // chain; a null at any step leaves the form without an owner.
            var owner = parent ?? ((QqHV.BqHc)(object)popupInfo.Host?.Host)?.rqHL()?.Root?.Window;

            RqUB form;
            // A non-null CUJz selects the iqUa subclass configured with it; otherwise a plain RqUB
            // with no border is built.
            if (popupInfo.CUJz() != null)
            {
                var f = new xqUk.iqUa();
                f.sqU6(popupInfo.CUJz());
                f.ShowInTaskbar = popupInfo.nUJl();
                form = f;
            }
            else
            {
                var f = new RqUB(popupInfo.AllowFocus, popupInfo.zUpQ);
                f.FormBorderStyle = FormBorderStyle.None;
                f.ShowInTaskbar = popupInfo.nUJl();
                form = f;
            }

            form.Owner = owner;
            // With an owner, the form starts at the owner's location and locationOnScreen is
            // ignored.
            form.Location = owner != null ? owner.Location : oqVl.KqVK.GqVa(locationOnScreen);
            form.ContainerInfo = popupInfo;
            // The scaled size feeds both the form's Size and Init, so the two agree.
            var contentSize = popupInfo.ActualSize * form.ContentScale;
            form.Size = oqVl.KqVK.cqVk(contentSize);
            form.Init(popupInfo.OU2s(), contentSize);
            // The parent offset is not captured here; QqUd and OnMove compute it later through
            // UpdateParentOffset.
            form.TrackedParent = parent;
            if (popupInfo.OU2s())
            {
                form.Content.bLzT(KABK.fABu.QAY8());
            }
            // No events arrive yet, because the source is only started in QqUd.
            form.CqU0.MouseDown += form.OnGlobalMouseDown;
            return form;
        }

        private TqOI.DqOV TrackedParent
        {
            get => trackedParent;
            set
            {
                // Detaching from the previous parent first keeps only one Move handler on the
                // current parent.
                if (trackedParent != null)
                    trackedParent.Move -= OnTrackedParentMove;
                trackedParent = value;
                if (trackedParent != null)
                    trackedParent.Move += OnTrackedParentMove;
            }
        }

        private void OnTrackedParentMove(object a, EventArgs b)
        {
            // Setting Location raises OnMove, which recomputes the same offset.
            base.Location = oqVl.KqVK.GqVa(oqVl.KqVK.tqV8(TrackedParent.Location) + parentOffset);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var a = base.CreateParams;
                // Replaces every style bit from base.CreateParams instead of combining with them.
                a.Style = int.MinValue;
                return a;
            }
        }

        protected override bool ShowWithoutActivation => !this.ContainerInfo.AllowFocus;

        public void AddWindow(Window a)
        {
            windows.Add(a);
            // The handler removes the window again once its Host becomes null, so the list keeps
            // only hosted windows.
            a.XOHX(OnWindowHostChanged);
        }

        private void OnWindowHostChanged(object a, EventArgs b)
        {
            var window = (Window)a;
            if (window.Host != null)
                return;
            windows.Remove(window);
            window.jOHZ(OnWindowHostChanged);
        }

        public void DragPopup()
        {

        }

        public bool CloseOnOuterMouseClick { get => ContainerInfo.IsEnabled; set => ContainerInfo.IsEnabled = value; }

        private void OnGlobalMouseDown(object a, CLgV.qLgc b)
        {
            // This flag is ContainerInfo.IsEnabled.
            if (!CloseOnOuterMouseClick)
                return;

            var xy = oqVl.KqVK.tqV8(b.LLgI().Location);
            var bounds = new global::Geometry.Rect(Left, Top, Width, Height);
            // Clicks inside the content rectangle, the form's own bounds or any registered window
            // keep the popup open.
            if (contentRect.Contains(xy) || bounds.Contains(xy) || IsInsideWindows(xy))
                return;

            // When EqOe is true, the popup takes focus before it closes.
            if (EqOe())
            {
                Focus();
            }
            ClosePopup();
        }

        private bool IsInsideWindows(global::Quaratia.Geometry.Vector2D a) => global::Prototype.Library.Core.ControlExtensions.ContainsPoint(windows, a, false);

        private bool IsInsideAnchor(global::Quaratia.Geometry.Vector2D a) => ContainerInfo.Content != null && global::Prototype.Library.Core.ControlExtensions.ContainsPoint(ContainerInfo.Content.aLSr(), a, false);

        public void ClosePopup()
        {
            foreach (Form openForm in Application.OpenForms)
            {
                // Filters are removed only when HitTestEnabled is set, which matches the condition under
                // which QqUd installed them.
                if (!(openForm is TqOI.DqOV popupForm) || popupForm == this || !ContainerInfo.HitTestEnabled)
                    continue;

                popupForm.Content.lLVc(outsideClickFilter);
            }
            // The filters are removed on every call, even after disposal; only the host removal
            // and Dispose are guarded.
            if (IsDisposed)
                return;

            // Content is detached from the host before Dispose, and VisibleChanged listeners,
            // including those on the interface event, are notified last.
            WindowlessControlHost.RemoveControl(ContainerInfo.Content, ContainerInfo.sU8p());
            Dispose();
            OnVisibleChanged(new EventArgs());
        }

        public void QqUd()
        {
            if (ContainerInfo.HitTestEnabled)
            {
                outsideClickFilter ??= new SqQz(this);
                foreach (Form openForm in Application.OpenForms)
                {
                    if (!(openForm is TqOI.DqOV popupForm))
                        continue;

                    popupForm.Content.kLVN(outsideClickFilter);
                    contentRect = new global::Geometry.Rect(popupForm.Content.jFVa(popupForm.Content.Rect.Location), popupForm.Content.Rect.Size);
                }

            }
            // When EqOe is true, Show runs inside the disposable scope that RqOb returns.
            if (!EqOe())
            {
                Show();
            }
            else
            {
                using (RqOb())
                    Show();
            }
            // The flag makes repeated QqUd calls start the mouse source only once.
            if (!mouseHookStarted)
            {
                CqU0.tLgi();
                mouseHookStarted = true;
            }
            UpdateParentOffset();
        }

        protected override void OnShown(EventArgs a)
        {
            // Focuses the Window picked by WV7Y from the host controls, but only if focus is
            // allowed and nothing is focused yet.
            if (ContainerInfo.AllowFocus && Host.FocusedControl == null && eVaz.mVap.WV7Y<Window>(Host.Controls) is Window window)
            {
                window.Focus();
            }
            base.OnShown(a);
        }

        public global::Quaratia.Geometry.Vector2D AxLocation
        {
            get => Rect.Location;
            set
            {
                // Rect is copied, changed and assigned back, so the full Rect setter runs.
                var r = Rect;
                r.Location = value;
                Rect = r;
            }
        }

        protected override void OnMove(EventArgs a)
        {
            base.OnMove(a);
            UpdateParentOffset();
        }

        private void UpdateParentOffset()
        {
            if (TrackedParent == null)
                return;
            // The offset is the form location minus the parent location, taken per axis.
            int a = Location.X - TrackedParent.Location.X;
            int b = Location.Y - TrackedParent.Location.Y;
            parentOffset = new global::Quaratia.Geometry.Vector2D(a, b);
        }

        public override void PushDialogSize(global::Geometry.Size2D a, bool b)
        {
        }

        public override void PopDialogSize()
        {
        }

        /// <summary>
        /// Forwards the interface event to the form's own VisibleChanged.
        /// </summary>
        event EventHandler GUT5.uUTP.VisibleChanged
        {
            add => VisibleChanged += value;
            remove => VisibleChanged -= value;
        }

        bool GUT5.uUTP.Visible => Visible;

        /// <summary>
        /// Filter placed on other forms' content so that clicks landing there can close this popup.
        /// </summary>
        public class SqQz : xLVQ.tLVo
        {
            private RqUB popup;

            public SqQz(RqUB a)
            {
                popup = a;
            }

            /// <summary>
            /// Returns true only when closing is enabled and the point lies outside the bounds, the
            /// registered windows, the area aU88 reports and the anchor.
            /// </summary>
            private bool ShouldClose(global::Quaratia.Geometry.Vector2D a)
            {
                if (!popup.CloseOnOuterMouseClick)
                    return false;
                var bounds = new global::Geometry.Rect(popup.Left, popup.Top, popup.Width, popup.Height);
                if (bounds.Contains(a))
                    return false;
                if (popup.IsInsideWindows(a))
                    return false;
                if (popup.ContainerInfo.aU88(a, false))
                    return false;
                if (popup.IsInsideAnchor(a))
                    return false;
                return true;
            }

            public override bool TL0C(pLcp.mLc2 a, ref XLUl.nLUK b)
            {
                // The event point is converted to screen coordinates before any containment test.
                var point = ToScreenPoint(a, b.Point);
                // Returns true without calling the base only when the point should close the popup
                // and MU8J also returns true for it.
                if (ShouldClose(point) && popup.ContainerInfo.MU8J(point, false))
                    return true;
                return base.TL0C(a, ref b);
            }

            public override bool WL7o(pLcp.mLc2 a, ref wLUp.ALU2 b)
            {
                // Events for which qLOO is false go straight to the base handler.
                if (!b.qLOO())
                    return base.WL7o(a, ref b);
                var point = ToScreenPoint(a, b.Point);
                if (!ShouldClose(point))
                    return base.WL7o(a, ref b);
                if (popup.EqOe())
                {
                    popup.Focus();
                }
                // After closing, the event is marked Handled, and the MU8J result is returned
                // instead of the base result.
                popup.ClosePopup();
                b.WLO9(MouseButtonResult.Handled);
                return popup.ContainerInfo.MU8J(point, false);
            }

            private static global::Quaratia.Geometry.Vector2D ToScreenPoint(object a, dLmz.oLmp b)
            {
                // The point is used as both corners of a zero-size rectangle so that HLI9 can map
                // it; the mapped corner's coordinates become the X and Y of the result.
                var rect = new gLh9.lLhs(b.dLhg, b.eLhN, b.dLhg, b.eLhN);
                var c = ((SLVe.qLVn)a).HLI9(ref rect);
                return (global::Quaratia.Geometry.Vector2D)new System.ValueTuple<double, double>((double)c.iLhW, (double)c.wLhX);
            }
        }
    }
}
