/*
 * A borderless popup form that follows an anchor form and closes when a mouse press lands outside
 * it. Create builds the form from a container-info object, sets its owner, scaled size and anchor,
 * and subscribes to the mouse hook. gIny shows it, attaches the nested Tr4b filter to open forms
 * when YYRz is true, and starts the hook once. The popup keeps a stored offset from the anchor:
 * its own moves update the offset, and anchor moves reapply it. ClosePopup detaches the filter,
 * notifies the host, disposes the form and raises VisibleChanged.
 */
using Quaratia.Win32Wrapper;
using Quaratia.Win32Wrapper.Windows;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace qrTA
{
    public partial class XrTg : HrT4.frTE, dOB.tO0
    {
        /// <summary>
        /// Set only by Create; ShowWithoutActivation, CloseOnOuterMouseClick and ClosePopup
        /// dereference it without a null check, so they expect Create to have run.
        /// </summary>
        private nWe.TWr containerInfo;
        protected readonly qrpU.prpJ mouseHook;
        /// <summary>
        /// Lets gIny call VINX only once, and lets Dispose call VINB only when the hook was
        /// actually started.
        /// </summary>
        private bool mouseHookStarted;
        private static readonly Or0P.Rr04 sharedData;
        private HrT4.frTE anchorForm;
        /// <summary>
        /// Presses inside any of these windows' bounds don't close the popup; a window leaves the
        /// list once its Host becomes null.
        /// </summary>
        private readonly List<Qw3.kwG> childWindows;
        private Tr4b mouseFilter;
        /// <summary>
        /// Screen bounds of the content of the last open form visited in gIny; presses inside them
        /// are ignored by OnHookMouseDown.
        /// </summary>
        private DrxM.prxs anchorContentBounds;
        /// <summary>
        /// Popup location minus anchor location: a popup at (300,200) with its anchor at (100,50)
        /// stores (200,150), so an anchor move to (120,60) puts the popup at (320,210).
        /// </summary>
        private irxv.srxh anchorOffset;

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // A null ContainerInfo also makes the comparison true, so base painting runs only when
            // mYRb returns false.
            if (this.ContainerInfo?.mYRb() != false)
                return;

            base.OnPaintBackground(e);
        }

        public iw7.tw5 WindowlessControlHost => base.Host;

        public nWe.TWr ContainerInfo
        {
            get
            {
                return this.containerInfo;
            }
            private set
            {
                this.containerInfo = value;
            }
        }

        public override bool ForceWindowShadow
        {
            get
            {
                // With no container info, or with SY3Y false, the shadow is forced.
                return !(this.ContainerInfo?.SY3Y ?? false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            GC.SuppressFinalize(this);
            if (disposing)
            {
                // Unsubscribing here stops the hook and the anchor from calling into a disposed
                // popup.
                this.mouseHook.MouseDown -= new lrpo.Qrp8(this.OnHookMouseDown);
                if (this.mouseHookStarted)
                    this.mouseHook.VINB();
                if (this.anchorForm != null)
                    this.anchorForm.Move -= new EventHandler(this.OnAnchorFormMove);
            }
            base.Dispose(disposing);
        }

        public static Or0P.Rr04 hInd()
        {
            return sharedData;
        }

        public static XrTg Create(object info)
        {
            // The result of CYRa is both the anchor and the first choice of owner; when it is
            // null, the owner falls back to the root window of the host tree of zYR6's window,
            // while the anchor stays null, so the popup then follows no form.
            HrT4.frTE frTE = (HrT4.frTE)((nWe.TWr)info).CYRa();
            HrT4.frTE ownerForm = frTE;
            if (ownerForm == null)
            {
                Qw3.kwG window = ((nWe.TWr)info).zYR6();
                arTW.YrT2 host = (arTW.YrT2)window?.Host;
                orTC.yrTO tree = host?.FIRe();
                ownerForm = tree?.Root?.Window;
            }

            XrTg popup;
            // A non-null gYRo selects the HrTk subclass loaded with that value; otherwise a plain
            // borderless XrTg is built from CYRT and YY3I.
            if (((nWe.TWr)info).gYRo() != null)
            {
                JrTh.HrTk hrTk = new JrTh.HrTk();
                hrTk.PInW(((nWe.TWr)info).gYRo());
                hrTk.ShowInTaskbar = ((nWe.TWr)info).DYRy();
                popup = hrTk;
            }
            else
            {
                popup = new XrTg(((nWe.TWr)info).CYRT(), ((nWe.TWr)info).YY3I) { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = ((nWe.TWr)info).DYRy() };
            }
            popup.Owner = ownerForm;
            popup.ContainerInfo = (nWe.TWr)info;
            // The size is scaled by the popup's ContentScale, so 200x100 at a scale of 1.5 becomes
            // 300x150, and Init receives the same scaled size.
            xrnm.wrnp size = ((nWe.TWr)info).nYRR() * popup.ContentScale;
            popup.Size = drv9.YrvR.GetSize(size);
            popup.Init(((nWe.TWr)info).mYRb(), new xrnm.wrnp?(size));
            popup.SetAnchorForm(frTE);
            if (((nWe.TWr)info).mYRb())
                popup.Content.BFSd(XrKJ.WrKo.znLg());
            // Paired with the removal in Dispose; the hook only starts delivering events once gIny
            // calls VINX.
            popup.mouseHook.MouseDown += new lrpo.Qrp8(popup.OnHookMouseDown);
            return popup;
        }

        private HrT4.frTE GetAnchorForm()
        {
            return this.anchorForm;
        }

        /// <summary>
        /// Detaching from the previous anchor first ensures that only one form's Move event
        /// repositions this popup.
        /// </summary>
        private void SetAnchorForm(HrT4.frTE form)
        {
            if (this.anchorForm != null)
                this.anchorForm.Move -= new EventHandler(this.OnAnchorFormMove);
            this.anchorForm = form;
            if (this.anchorForm != null)
                this.anchorForm.Move += new EventHandler(this.OnAnchorFormMove);
        }

        private void OnAnchorFormMove(object sender, EventArgs e)
        {
            // The handler is subscribed only to a non-null anchor, so GetAnchorForm is not null
            // here.
            this.Location = drv9.YrvR.GetPoint(drv9.YrvR.ToAxPoint(this.GetAnchorForm().Location) + this.anchorOffset);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                // int.MinValue sets only the high bit (WS_POPUP) and replaces every style the base
                // class chose instead of adding to them.
                createParams.Style = int.MinValue;
                return createParams;
            }
        }

        protected override bool ShowWithoutActivation
        {
            get
            {
                // The popup takes activation only when CYRT is true, the same condition under
                // which OnShown moves focus into it.
                return !ContainerInfo.CYRT();
            }
        }

        public void AddWindow(Qw3.kwG window)
        {
            childWindows.Add(window);
            window.VYh6(new EventHandler(OnChildWindowHostChanged));
        }

        /// <summary>
        /// Registered through VYh6 in AddWindow and unregistered with GYhs once the window has no
        /// Host.
        /// </summary>
        private void OnChildWindowHostChanged(object sender, EventArgs e)
        {
            Qw3.kwG window = (Qw3.kwG)sender;
            if (window.Host == null)
            {
                this.childWindows.Remove(window);
                window.GYhs(new EventHandler(this.OnChildWindowHostChanged));
            }
        }

        public void DragPopup()
        {
        }

        public bool CloseOnOuterMouseClick
        {
            get
            {
                return ContainerInfo.wYlC();
            }
            set
            {
                ContainerInfo.uYl8(value);
            }
        }

        /// <summary>
        /// Checks run in this order: anchor content, the popup's own bounds, child windows. If none
        /// contains the point and JIcS is true, the popup takes focus instead of closing.
        /// </summary>
        private void OnHookMouseDown(object sender, nrpa.JrpZ e)
        {
            if (!this.CloseOnOuterMouseClick)
                return;

            irxv.srxh point = drv9.YrvR.ToAxPoint(e.YINT().Location);
            DrxM.prxs bounds = new DrxM.prxs(base.Left, base.Top, base.Width, base.Height);

            if (anchorContentBounds.Contains(point))
                return;
            if (bounds.Contains(point))
                return;
            if (IsInChildWindow(point))
                return;
            if (this.JIcS())
            {
                Focus();
                return;
            }
            ClosePopup();
        }

        private bool IsInChildWindow(irxv.srxh point)
        {
            return Quaratia.Platform.Controls.ControlExtensions.AnyBoundsContain(childWindows, point, false);
        }

        private bool IsInContainerWindow(irxv.srxh point)
        {
            if (ContainerInfo.cYR9() != null)
                return Quaratia.Platform.Controls.ControlExtensions.AnyBoundsContain(ContainerInfo.cYR9().XFm4(), point, false);
            return false;
        }

        public void ClosePopup()
        {
            foreach (object oForm in Application.OpenForms)
            {
                if (oForm is not HrT4.frTE frTE)
                    continue;

                if (frTE != this)
                {
                    // Mirrors gIny, which attaches the filter only when YYRz is true.
                    if (ContainerInfo.YYRz())
                    {
                        frTE.Content.UICM(mouseFilter);
                    }
                }
            }
            // The IsDisposed check means that repeated calls, such as from both the hook and the
            // filter, run IYTl and Dispose only once.
            if (!IsDisposed)
            {
                WindowlessControlHost.IYTl(ContainerInfo.cYR9(), ContainerInfo.zYlh());
                Dispose();
                this.OnVisibleChanged(new EventArgs());
            }
        }

        public void gIny()
        {
            if (ContainerInfo.YYRz())
            {
                // The filter is created once and reused on later shows.
                if (mouseFilter == null)
                    mouseFilter = new Tr4b(this);

                foreach (object obj in Application.OpenForms)
                {
                    HrT4.frTE fRTE = obj as HrT4.frTE;
                    if (fRTE != null)
                    {
                        fRTE.Content.tICw(mouseFilter, null);
                        // Each open form overwrites anchorContentBounds, so the last form
                        // enumerated wins.
                        irxv.srxh contentLocation = fRTE.Content.OFHq(fRTE.Content.Rect.Location);
                        anchorContentBounds = new DrxM.prxs(contentLocation, fRTE.Content.Rect.Size);
                    }
                }
            }

            // When JIcS is true, the disposable from uIcg spans Show and is released in finally,
            // even if Show throws.
            IDisposable disposable = JIcS() ? uIcg() : null;
            try
            {
                base.Show();
            }
            finally
            {
                if (disposable != null)
                    disposable.Dispose();
            }
            if (!this.mouseHookStarted)
            {
                this.mouseHook.VINX();
                this.mouseHookStarted = true;
            }
            // Records the offset at show time, so a later anchor move keeps the relative position.
            this.UpdateAnchorOffset();
        }

        protected override void OnShown(EventArgs e)
        {
            // When CYRT is true and EYZp returns null, focus goes to the kwG that Q2eO derives
            // from gYZ6, if there is one.
            if (ContainerInfo.CYRT() && base.Host.EYZp() == null)
            {
                Qw3.kwG focusWindow = FHt.jHD.Q2eO<Qw3.kwG>(base.Host.gYZ6());
                if (focusWindow != null)
                    focusWindow.Focus();
            }
            base.OnShown(e);
        }

        public irxv.srxh AxLocation
        {
            get
            {
                return this.Rect.Location;
            }
            set
            {
                // Rect is read, changed and written back as a whole value so that only its
                // location changes.
                DrxM.prxs rect = this.Rect;
                rect.Location = value;
                this.Rect = rect;
            }
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            // When OnAnchorFormMove sets Location, this recomputes the same offset; a move by the
            // user stores a new offset.
            this.UpdateAnchorOffset();
        }

        private void UpdateAnchorOffset()
        {
            if (this.GetAnchorForm() == null)
            {
                return;
            }
            this.anchorOffset = new irxv.srxh(base.Location.X - this.GetAnchorForm().Location.X, base.Location.Y - this.GetAnchorForm().Location.Y);
        }

        public override void PushDialogSize(xrnm.wrnp size, bool option)
        {
        }

        public override void PopDialogSize()
        {
        }

        /// <summary>
        /// These explicit tO0 members forward to the form's own VisibleChanged and Visible.
        /// </summary>
        event EventHandler dOB.tO0.VisibleChanged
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

        bool dOB.tO0.Visible
        {
            get
            {
                return base.Visible;
            }
        }

        /// <summary>
        /// A mouse filter attached to open forms' content that decides whether presses outside the
        /// popup close it.
        /// </summary>
        public class Tr4b : nrmY.Grmi
        {
            private XrTg popup;
            public Tr4b(XrTg owner) => this.popup = owner;

            private bool ShouldClosePopup(irxv.srxh point)
            {
                DrxM.prxs bounds = new DrxM.prxs(popup.Left, popup.Top, popup.Width, popup.Height);

                // True only when close-on-click is on and the point is outside the popup, its
                // child windows, eYlU's area and the container windows.
                if (this.popup.CloseOnOuterMouseClick)
                    if (!bounds.Contains(point) && !this.popup.IsInChildWindow(point) && !this.popup.ContainerInfo.eYlU(point, false))
                        return !this.popup.IsInContainerWindow(point);
                return false;
            }

            public override bool PFvW(Jrm4.HrmE handler, ref crQP.DrQ4 args)
            {
                irxv.srxh point = ToScreenPoint(handler, args.Point);
                // This handler doesn't close the popup; it reports true when closing would apply
                // and BYlQ agrees, and otherwise defers to the base.
                return (this.ShouldClosePopup(point) && this.popup.ContainerInfo.BYlQ(point, false)) || base.PFvW(handler, ref args);
            }

            public override bool zF6p(Jrm4.HrmE handler, ref jrQM.frQs args)
            {
                // Events for which uErv is false pass straight to the base handler.
                if (!args.uErv())
                    return base.zF6p(handler, ref args);

                irxv.srxh point = ToScreenPoint(handler, args.Point);
                if (!this.ShouldClosePopup(point))
                    return base.zF6p(handler, ref args);

                if (this.popup.JIcS())
                    this.popup.Focus();

                // The filter closes the popup even after focusing it, unlike OnHookMouseDown,
                // which only focuses it when JIcS is true.
                this.popup.ClosePopup();
                args.KEr8(MouseButtonResult.Handled);
                return this.popup.ContainerInfo.BYlQ(point, false);
            }

            private static irxv.srxh ToScreenPoint(object handler, Wras.kraP point)
            {
                // A zero-size rectangle at the point is mapped through wI8m and its top-left
                // becomes the screen point; handler must be a WrmI or the cast throws.
                XraB.ura0 rect = new XraB.ura0(point.UEiw, point.yEiM, point.UEiw, point.yEiM);
                XraB.ura0 screenRect = ((wrmD.WrmI)handler).wI8m(ref rect);
                return (irxv.srxh)((double)screenRect.LE3u, (double)screenRect.UE3l);
            }
        }
    }
}
