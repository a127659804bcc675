/*
 * Shows a popup as a borderless top-level form whose owner, size, shadow, background, activation
 * and closing rules come from the IWindow descriptor given to Create. Create picks an owner,
 * builds either a PopupWindowModal carrying the descriptor's client or a plain PopupWindow, and
 * subscribes StartDragging to the global mouse hook's MouseDown. DoShowPopup must follow Create.
 * For modal descriptors it adds one shared mouse filter to every open ManagedForm. It then shows
 * the form, starts the hook once and records the offset from the windowless host, which
 * ContainerMove uses to keep the popup attached while that host moves. When CloseOnOuterMouseClick
 * is set, mouse-downs outside the popup and its extra windows end in ClosePopup, which removes the
 * filters and disposes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaratia.PortableFoundation.Components.Facades.CompoundWindow;
using Quaratia.PortableFoundation.Components.Facades.ExtendedWindows;
using Quaratia.PortableFoundation.Components.Facades.Frame;
using Quaratia.PortableFoundation.Components.Facades.Ui;
using Quaratia.PortableFoundation.Components.Facades.UserInput;
using Quaratia.PortableFoundation.Components.Implementations.CompoundWindow;
using Quaratia.PortableFoundation.Components.Implementations.ExtendedWindows;
using Quaratia.PortableFoundation.Components.Implementations.Interactions.Interactables;
using Quaratia.PortableFoundation.Components.Implementations.Ui;
using Quaratia.PortableFoundation.Components.Implementations.UserInput;
using Quaratia.Win32Wrapper.Windows;
using static Quaratia.Win32Wrapper.User32;
using RectangleD = global::Geometry.Rect;

namespace Quaratia.RP.SiteIntegration.Site.QuaratiaRpSite
{
    public partial class PopupWindow : ManagedForm, IPopupWithClient
    {
        #region IWindowHost Members

        public CompoundWindowHost WindowlessControlHost
        {
            get { return Host; }
        }

        #endregion
        /// <summary>
        /// Stays null until Create assigns it, yet most members read ContainerInfo without a null
        /// check, so the form is only usable when built through Create.
        /// </summary>
        private IWindow _containerInfo;
        /// <summary>
        /// Global mouse hook; Create subscribes StartDragging to it, DoShowPopup starts it at most
        /// once, and Dispose stops it only if mouseHookStarted says it was started.
        /// </summary>
        protected readonly GlobalMouseHook contents;
        private bool mouseHookStarted;
        private ManagedForm windowlessHost;
        /// <summary>
        /// Views whose windows count as part of the popup, so clicks on them do not close it; an
        /// entry leaves once its host becomes null.
        /// </summary>
        private readonly List<GeniusView> AdditionalWindows;
        private PopupWindowMouseFilter mouseFilter;
        /// <summary>
        /// Each open ManagedForm visited in DoShowPopup overwrites this, so it ends up as the
        /// screen content area of the last form enumerated; StartDragging ignores clicks inside it.
        /// </summary>
        private RectangleD modalArea;
        /// <summary>
        /// Popup top-left minus the windowless host's location, e.g. popup at (300,200) and host at
        /// (100,50) gives (200,150), which ContainerMove adds back to the host's new location.
        /// </summary>
        private PlatformPoint DistanceToOwner;

        public IWindow ContainerInfo
        {
            get { return _containerInfo; }
            private set { _containerInfo = value; }
        }

        public override bool ForceWindowShadow
        {
            get
            {
                var window = ContainerInfo;
                // A missing descriptor also forces the shadow.
                return window == null || !window.UseNativeShadow;
            }
        }

        #region Overrided events
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            var window = ContainerInfo;
            // With no descriptor, or with a transparent one, the background is not painted at all.
            if (window != null && !window.HasTransparentBackground())
            {
                base.OnPaintBackground(e);
            }
        }

        /// <summary>
        /// Detaches from the hook and from the host's Move event, so a disposed form is neither
        /// hit-tested on clicks nor repositioned.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            GC.SuppressFinalize(this);
            if (disposing)
            {
                contents.MouseDown -= StartDragging;
                if (mouseHookStarted)
                {
                    contents.Stop();
                }
                if (WindowlessHost != null)
                {
                    WindowlessHost.Move -= ContainerMove;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// One window class object shared by every instance, created during static initialization
        /// of the type.
        /// </summary>
        private static readonly SingleInstanceWin32Class WindowClass = SingleInstanceWin32Class.Create("Popup Window For Prototype Display", WindowClassStyles.VerticalRedraw | WindowClassStyles.HorizontalRedraw, null, null, IntPtr.Zero, null, null);

        public static SingleInstanceWin32Class WindowClassInstance
        {
            get { return WindowClass; }
        }

        public static PopupWindow Create(object info)
        {
            // The argument must be an IWindow; any other object throws InvalidCastException here.
            var window = (IWindow)info;
            var containerForm = (ManagedForm)window.GetContainerForm();
            ManagedForm owner = containerForm;
            // Fallback owner is the root window of the initiator's windowless host tree; a null at
            // any link leaves owner null.
            if (owner == null)
            {
                var initiator = window.GetInitiator();
                var initiatorHost = (WindowlessFormHost)(initiator != null ? initiator.Host : null);
                var tree = initiatorHost != null ? initiatorHost.GetTree() : null;
                var root = tree != null ? tree.Root : null;
                owner = root != null ? root.Window : null;
            }

            PopupWindow newWindow;
            // A descriptor with a client gets the modal subclass; otherwise the plain borderless
            // popup is used.
            if (window.GetClient() != null)
            {
                var clientWindow = new PopupWindowModal();
                clientWindow.SetClient(window.GetClient());
                clientWindow.ShowInTaskbar = window.GetShowInTaskbar();
                newWindow = clientWindow;
            }
            else
            {
                newWindow = new PopupWindow(window.IsActive(), window.ClientHost);
                newWindow.FormBorderStyle = FormBorderStyle.None;
                newWindow.ShowInTaskbar = window.GetShowInTaskbar();
            }
            newWindow.Owner = owner;
            newWindow.ContainerInfo = window;

            // The descriptor size is multiplied by the form's ContentScale before it becomes
            // pixels, e.g. 200x100 with a scale of 2 gives 400x200.
            var size = window.GetSize() * newWindow.ContentScale;
            newWindow.Size = PlatformConversions.ToDrawingSize(size);
            newWindow.Init(window.HasTransparentBackground(), size);
            // Only the container form is followed on move, not the fallback owner, so without a
            // container form the popup does not track any window.
            newWindow.WindowlessHost = containerForm;

            if (window.HasTransparentBackground())
            {
                newWindow.Content.SetBackground(PlatformColors.Transparent());
            }
            // Subscribed now but the hook only starts delivering once DoShowPopup starts it.
            newWindow.contents.MouseDown += newWindow.StartDragging;
            return newWindow;
        }

        /// <summary>
        /// The setter moves the Move subscription from the old host to the new one, so exactly one
        /// host drives ContainerMove and none is left subscribed.
        /// </summary>
        private ManagedForm WindowlessHost
        {
            get { return windowlessHost; }
            set
            {
                if (windowlessHost != null)
                {
                    windowlessHost.Move -= ContainerMove;
                }
                windowlessHost = value;
                if (windowlessHost != null)
                {
                    windowlessHost.Move += ContainerMove;
                }
            }
        }

        void ContainerMove(Object sender, EventArgs e)
        {
            // Keeps the popup at the same offset from the host that UpdateDistanceToOwner last
            // recorded.
            Location = PlatformConversions.ToDrawingPoint(PlatformConversions.ToPlatformPoint(WindowlessHost.Location) + DistanceToOwner);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams result = base.CreateParams;
                // Replaces the base style entirely with the popup style rather than adding to it.
                result.Style = unchecked((int)WindowStyles.Popup);
                return result;
            }
        }

        protected override bool ShowWithoutActivation
        {
            // An inactive descriptor makes the form appear without taking activation.
            get { return !ContainerInfo.IsActive(); }
        }

        protected override void OnShown(EventArgs e)
        {
            // An active popup with nothing focused gives focus to the first GeniusView found under
            // the root view, if any.
            if (ContainerInfo.IsActive() && Host.GetFocusedView() == null)
            {
                var interactable = ViewSearch.FindFirst<GeniusView>(Host.GetRootView());
                if (interactable != null)
                {
                    interactable.Focus();
                }
            }
            base.OnShown(e);
        }
        #endregion

        #region Adding extra windows
        public void AddWindow(GeniusView popup)
        {
            AdditionalWindows.Add(popup);
            // The host-change handler lets the list drop views whose host goes away.
            popup.HostChanged(new EventHandler(AdditionalWindowHostDisposed));
        }

        /// <summary>
        /// Removes only when the view has no host; a change to another host keeps it listed. The
        /// new delegate equals the one added in AddWindow (same target and method), so the
        /// unsubscribe matches.
        /// </summary>
        private void AdditionalWindowHostDisposed(object sender, EventArgs e)
        {
            var popup = (GeniusView) sender;
            if (popup.Host == null)
            {
                AdditionalWindows.Remove(popup);
                popup.RemoveHostChanged(new EventHandler(AdditionalWindowHostDisposed));
            }
        }

        #endregion

        #region Mouse and close interaction management

        public void DragPopup()
        {
            // Intentionally do nothing
        }

        public bool CloseOnOuterMouseClick
        {
            get { return ContainerInfo.GetCloseOnClickOutside(); }
            set { ContainerInfo.SetCloseOnClickOutside(value); }
        }

        /// <summary>
        /// Despite its name, this handles global mouse-downs for closing on outside clicks; clicks
        /// in the modal area, the popup bounds or an added window return early, otherwise the popup
        /// is closed, after first taking focus when HitTestOnAllProcesses is true.
        /// </summary>
        private void StartDragging(object sender, GlobalMouseEventArgs e)
        {
            if (!CloseOnOuterMouseClick)
            {
                return;
            }
            var popupOrigin = PlatformConversions.ToPlatformPoint(e.GetMouseInfo().Location);
            var popupArea = new RectangleD(Left, Top, Width, Height);
            if (modalArea.Contains(popupOrigin))
            {
                return;
            }
            if (popupArea.Contains(popupOrigin))
            {
                return;
            }
            if (PopupContains(popupOrigin))
            {
                return;
            }
            if (HitTestOnAllProcesses())
            {
                Focus();
            }
            ClosePopup();
        }

        private bool PopupContains(PlatformPoint point)
        {
            // The added views' windows are tested with the point.
            return AdditionalWindows.RadiumContains(point, false);
        }

        private bool ContentsContains(PlatformPoint point)
        {
            // No content means no content windows, so the point counts as outside.
            if (ContainerInfo.GetContent() != null)
            {
                return ContainerInfo.GetContent().GetWindows().RadiumContains(point, false);
            }
            return false;
        }

        public void ClosePopup()
        {
            // For a modal descriptor the filter is removed from every other open form, and this
            // happens even when the form is already disposed.
            foreach (var form in Application.OpenForms)
            {
                var managedForm = form as ManagedForm;
                if (managedForm != null && managedForm != this && ContainerInfo.IsModal())
                {
                    managedForm.Content.RemoveMouseFilter(mouseFilter);
                }
            }
            // The guard makes repeated calls harmless after the first dispose.
            if (IsDisposed)
            {
                return;
            }
            WindowlessControlHost.DropFocus(ContainerInfo.GetContent(), ContainerInfo.GetFormWindow());
            Dispose();
            // Raised by hand after Dispose so subscribers through IPopupWithClient.VisibleChanged
            // learn the popup is gone.
            OnVisibleChanged(new EventArgs());
        }
        #endregion

        #region Starting Popups
        public void DoShowPopup()
        {
            if (ContainerInfo.IsModal())
            {
                // One filter instance is reused so ClosePopup removes exactly what was added.
                if (mouseFilter == null)
                {
                    mouseFilter = new PopupWindowMouseFilter(this);
                }
                foreach (var form in Application.OpenForms)
                {
                    var managedForm = form as ManagedForm;
                    if (managedForm == null)
                    {
                        continue;
                    }
                    managedForm.Content.AddMouseFilter(mouseFilter, null);
                    var origin = managedForm.Content.PointToScreen(managedForm.Content.Rect.Location);
                    modalArea = new RectangleD(origin, managedForm.Content.Rect.Size);
                }
            }

            // When HitTestOnAllProcesses is false the using holds null, which C# allows; otherwise
            // the position lock is held only while Show runs.
            using (HitTestOnAllProcesses() ? LockPosition() : null)
            {
                Show();
            }

            // The flag keeps repeated calls from starting the hook twice and tells Dispose whether
            // to stop it.
            if (!mouseHookStarted)
            {
                contents.Start();
                mouseHookStarted = true;
            }
            // Recorded after Show so the offset reflects the position the form was shown at.
            UpdateDistanceToOwner();
        }

        #endregion

        #region Positioning

        /// <summary>
        /// Writes go through Rect so only the location changes and the size is kept.
        /// </summary>
        public PlatformPoint AxLocation
        {
            get { return Rect.Location; }
            set
            {
                var rect = Rect;
                rect.Location = value;
                Rect = rect;
            }
        }


        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            // Any move, by the user or by code, updates the offset so the next host move keeps the
            // new placement.
            UpdateDistanceToOwner();
        }

        private void UpdateDistanceToOwner()
        {
            if (WindowlessHost == null)
            {
                return;
            }
            var xOffset = Left - WindowlessHost.Location.X;
            var yOffset = Top - WindowlessHost.Location.Y;
            DistanceToOwner = new PlatformPoint(xOffset, yOffset);
        }

        #endregion

        /// <summary>
        /// Dialog size pushes and pops have no effect on this popup.
        /// </summary>
        public override void PushDialogSize(PlatformSize size, bool hasTransparentBackground)
        {
            // This function was intentionally left empty.
        }

        public override void PopDialogSize()
        {
            // This function was intentionally left empty.
        }

        /// <summary>
        /// Forwards to the form's own VisibleChanged, which ClosePopup raises after disposing.
        /// </summary>
        event EventHandler IPopupWithClient.VisibleChanged
        {
            add { VisibleChanged += value; }
            remove { VisibleChanged -= value; }
        }

        bool IPopupWithClient.Visible
        {
            get { return Visible; }
        }
    }
}
