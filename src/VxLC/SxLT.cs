using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VxLC
{
    /// <summary>
    /// The popup window of build C (twins qrTA.XrTg in B, WqUY.RqUB in A): a borderless form that
    /// shows one floating container (nfA.afH), follows the form it is anchored to, and closes on
    /// a mouse press outside itself and the windows opened from it.
    /// </summary>
    public class SxLT : sxLR.dxL6, RtD.Dte
    {
        private nfA.afH containerInfo;

        protected readonly YxyU.GlobalMouseHook iBBg;

        private bool mouseHookStarted;

        private sxLR.dxL6 anchorForm;

        private readonly List<GnV.JnP> childWindows;

        private global::Geometry.Vector2D anchorOffset;

        private OutsideClickFilter outsideClickFilter;

        private gxqi.Qxqy contentRect;

        protected SxLT()
        {
            VxDz.txDm.oWct5B();
            iBBg = new YxyU.GlobalMouseHook();
            childWindows = new List<GnV.JnP>();
        }

        public tn0.Vnt WindowlessControlHost => Host;

        public nfA.afH ContainerInfo
        {
            get
            {
                return containerInfo;
            }
            private set
            {
                containerInfo = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            GC.SuppressFinalize(this);
            if (disposing)
            {
                // Unsubscribes before stopping the hook so no click arrives at a popup being torn
                // down.
                iBBg.MouseDown -= OnHookMouseDown;
                if (mouseHookStarted)
                {
                    iBBg.Stop();
                }
                if (anchorForm != null)
                {
                    anchorForm.Move -= OnAnchorFormMove;
                }
            }
            base.Dispose(disposing);
        }

        public static SxLT Create(nfA.afH info)
        {
            // The form in TsaM() is the anchor; when there is none, the owner falls back to the
            // window at the root of the owner element's host, and no anchor is set.
            sxLR.dxL6 anchor = info.TsaM() as sxLR.dxL6;
            sxLR.dxL6 ownerForm = anchor ?? ((info.gsxe()?.Host as cxLw.cxLn)?.wBah()?.Root?.Window);
            SxLT popup;
            if (info.msxp() != null)
            {
                TxLL.ControlDragMover mover = new TxLL.ControlDragMover();
                mover.Target = info.msxp();
                mover.ShowInTaskbar = info.xsxH();
                popup = mover;
            }
            else
            {
                popup = new SxLT { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = info.xsxH() };
            }
            popup.Owner = ownerForm;
            popup.ContainerInfo = info;
            // The requested size is scaled by the popup's content scale before converting to a
            // form size.
            global::Quaratia.SizeD size = info.isxD() * popup.ContentScale;
            popup.Size = mxjo.VxjY.bBst(size);
            popup.Init(info.VsaB(), size);
            popup.SetAnchorForm(anchor);
            if (info.VsaB())
            {
                popup.Content.SetContent(nxAg.NxAU.Lmoe());
            }
            // Subscribed last, after the popup is set up; the hook itself only starts in sBBJ.
            popup.iBBg.MouseDown += popup.OnHookMouseDown;
            return popup;
        }

        private void SetAnchorForm(sxLR.dxL6 form)
        {
            if (anchorForm != null)
            {
                anchorForm.Move -= OnAnchorFormMove;
            }
            anchorForm = form;
            if (anchorForm != null)
            {
                anchorForm.Move += OnAnchorFormMove;
            }
        }

        private void OnAnchorFormMove(object sender, EventArgs e)
        {
            // Keeps the popup at the offset recorded in UpdateAnchorOffset from the anchor.
            Location = mxjo.VxjY.DBsw(mxjo.VxjY.HBsW(anchorForm.Location) + anchorOffset);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                // int.MinValue sets only WS_POPUP (0x80000000), replacing every style bit the base
                // class had chosen, so no caption or border survives.
                createParams.Style = int.MinValue;
                return createParams;
            }
        }

        /// <summary>
        /// The popup takes focus on show only when its container asks for it (asxj, the flag the
        /// container is made with); otherwise it opens without activating.
        /// </summary>
        protected override bool ShowWithoutActivation => !ContainerInfo.asxj();

        public void AddWindow(GnV.JnP window)
        {
            childWindows.Add(window);
        }

        public void DragPopup()
        {
        }

        public bool CloseOnOuterMouseClick
        {
            get
            {
                return ContainerInfo.lsxq();
            }
            set
            {
                ContainerInfo.zsx4(value);
            }
        }

        private void OnHookMouseDown(object sender, Gxyp.MouseEventWrapper e)
        {
            if (!CloseOnOuterMouseClick)
            {
                return;
            }
            // A press inside the content area of the forms, this popup or a tracked child window
            // keeps the popup open; otherwise focus comes back first when UserFlag holds (A's EqOe).
            global::Geometry.Vector2D point = mxjo.VxjY.HBsW(e.GetMouseEventArgs().Location);
            gxqi.Qxqy bounds = new gxqi.Qxqy(Left, Top, Width, Height);
            if (contentRect.Contains(point) || bounds.Contains(point) || IsInChildWindow(point))
            {
                return;
            }
            if (UserFlag)
            {
                Focus();
            }
            ClosePopup();
        }

        private bool IsInChildWindow(global::Geometry.Vector2D point)
        {
            // Windows that have lost their host are closed; they are dropped and never count as a
            // hit.
            childWindows.RemoveAll(window => window.Host == null);
            foreach (GnV.JnP window in childWindows)
            {
                if (new gxqi.Qxqy(window.PointToScreen(global::Geometry.Vector2D.Zero), window.Size).Contains(point))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsInContentWindows(global::Geometry.Vector2D point)
        {
            return ContainerInfo.gsxS() != null && fnN.xn3.rsFD(ContainerInfo.gsxS().LCP1(), point, false);
        }

        public void ClosePopup()
        {
            // The filter is taken off every other open form under the same condition sBBJ put it
            // on, even when this popup is already disposed.
            foreach (Form openForm in Application.OpenForms)
            {
                if (!(openForm is sxLR.dxL6 form) || form == this || !ContainerInfo.osaR())
                {
                    continue;
                }
                form.Content.BBLD(outsideClickFilter);
            }
            // Guards against a second close, since the hook and the popup handler can both close
            // the popup for the same click.
            if (IsDisposed)
            {
                return;
            }
            WindowlessControlHost.hsFU(ContainerInfo.gsxS(), ContainerInfo.ysRr());
            Dispose();
            // Raised by hand so VisibleChanged subscribers through RtD.Dte learn the popup is gone
            // after disposal.
            OnVisibleChanged(EventArgs.Empty);
        }

        public void sBBJ()
        {
            if (ContainerInfo.osaR())
            {
                // One filter for every open form; contentRect keeps the content area of the last
                // form in the loop.
                outsideClickFilter ??= new OutsideClickFilter(this);
                foreach (Form openForm in Application.OpenForms)
                {
                    if (!(openForm is sxLR.dxL6 form))
                    {
                        continue;
                    }
                    form.Content.OBLb(outsideClickFilter);
                    contentRect = new gxqi.Qxqy(form.Content.wCdd(form.Content.Rect.Location), form.Content.Rect.Size);
                }
            }
            using (UserFlag ? BeginContentScope() : null)
            {
                Show();
            }
            // The flag keeps the hook from being started twice and tells Dispose whether it must be
            // stopped.
            if (!mouseHookStarted)
            {
                iBBg.Start();
                mouseHookStarted = true;
            }
            // Records the starting offset so later anchor moves carry the popup along.
            UpdateAnchorOffset();
        }

        public global::Geometry.Vector2D AxLocation
        {
            get
            {
                return Rect.Location;
            }
            set
            {
                gxqi.Qxqy rect = Rect;
                rect.Location = value;
                Rect = rect;
            }
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            UpdateAnchorOffset();
        }

        private void UpdateAnchorOffset()
        {
            if (anchorForm == null)
            {
                return;
            }
            // Popup at (300, 200) with the anchor at (100, 50) stores (200, 150).
            anchorOffset = new global::Geometry.Vector2D(Location.X - anchorForm.Location.X, Location.Y - anchorForm.Location.Y);
        }

        public override void PushDialogSize(global::Quaratia.SizeD size, bool flag = true)
        {
        }

        public override void PopDialogSize()
        {
        }

        event EventHandler RtD.Dte.VisibleChanged
        {
            add
            {
                base.VisibleChanged += value;
            }
            remove
            {
                base.VisibleChanged -= value;
            }
        }

        bool RtD.Dte.Visible => base.Visible;

        /// <summary>
        /// Closes the popup on a press outside it that reaches one of the open forms (A's
        /// RqUB.SqQz, B's XrTg.Tr4b): outside means missing the popup, its child windows, the
        /// container's host (msRU) and the content's windows.
        /// </summary>
        public class OutsideClickFilter : IxiF.RxiJ
        {
            private readonly SxLT popup;

            public OutsideClickFilter(SxLT popup)
            {
                this.popup = popup;
            }

            private bool ShouldClose(global::Geometry.Vector2D point)
            {
                if (!popup.CloseOnOuterMouseClick)
                {
                    return false;
                }
                gxqi.Qxqy bounds = new gxqi.Qxqy(popup.Left, popup.Top, popup.Width, popup.Height);
                return !bounds.Contains(point) && !popup.IsInChildWindow(point) && !popup.ContainerInfo.msRU(point, false) && !popup.IsInContentWindows(point);
            }

            public override bool QCMc(CxiR.Nxi6 window, ref wxMb.gxMR message)
            {
                global::Geometry.Vector2D point = ToScreenPoint(window, message.Point);
                return (ShouldClose(point) && popup.ContainerInfo.QsRY(point, false)) || base.QCMc(window, ref message);
            }

            public override bool eCSz(CxiR.Nxi6 window, ref pxMi.cxMy message)
            {
                if (!message.RJhH())
                {
                    return base.eCSz(window, ref message);
                }
                global::Geometry.Vector2D point = ToScreenPoint(window, message.Point);
                if (!ShouldClose(point))
                {
                    return base.eCSz(window, ref message);
                }
                if (popup.UserFlag)
                {
                    popup.Focus();
                }
                popup.ClosePopup();
                return popup.ContainerInfo.QsRY(point, false);
            }

            private static global::Geometry.Vector2D ToScreenPoint(CxiR.Nxi6 window, cxDy.rxDb point)
            {
                NxDD.OxDe rect = new NxDD.OxDe(point.SJib, point.XJiD, point.SJib, point.XJiD);
                NxDD.OxDe screen = window.oBzP(ref rect);
                return new global::Geometry.Vector2D(screen.VJgy, screen.sJgT);
            }
        }
    }
}
