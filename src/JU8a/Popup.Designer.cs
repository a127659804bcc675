namespace JU8a
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Quaratia;
    using Quaratia.Platform;
    using BAW8;
    using B12G;
    using B148;
    using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
    using DUR8;
    using eVaz;
    using gUig;
    using lLQ0;
    using Size2D = global::Geometry.Size2D;
    using lIy9;
    using m12L;
    using xOim = Quaratia.UI.Controls.ControlHost;
    using pIyO;
    using pA5n = global::Geometry.Rect;
    using q1JU;
    using Prototype.Library.Core;
    using Utilities.Numerics;
    using dAPE = global::Quaratia.Geometry.Vector2D;
    using XOFN;
    using zUR5;

    public class Popup
    {
        private bool isDetached;
        private string title;
        private bool isPersistent;
        private DateTime hiddenTime;
        private DateTime shownTime;
        private readonly double hideGuardInterval;
        private readonly double showGuardInterval;
        private SimpleWeakEvent openedHandlers;
        private SimpleWeakEvent closedHandlers;
        private WeakEvent<r144> committedHandlers;
        private SimpleWeakEvent visibleChangedHandlers;
        private bool visible;
        private SimpleWeakEvent isEnabledChangedHandlers;
        private bool isEnabled;
        private bool useHostHitTest;
        private bool closeOnDeactivate;
        private bool allowFocus = true;
        private dAPE position;
        private StartupLocationMode startupLocation;
        public dAPE Anchor = dAPE.Zero;
        private Size2D? size;
        private bool isTopMost = true;
        private BoundingBox opacity = new BoundingBox(1d);
        private YOFg host;
        private YOFg content;
        private SimpleWeakEvent positionChangedHandlers;
        private SimpleWeakEvent contentChangedHandlers;
        private SimpleWeakEvent contentMouseUpHandlers;
        private SimpleWeakEvent contentLeftMouseDownHandlers;
        private bool isSticky;
        private YOFg owner;
        private bool closeOnClickOutside;
        private bool closeOnEscape;
        private object tag;
        public bool HasOffset;
        public double OffsetX;
        public double OffsetY;
        private xURP hideTimer;
        public bool AlignRight;
        public bool AlignBottom;
        private bool showsInformation;
        public double? MaxHeight;
        public bool MatchOwnerWidth;
        /// <summary>Set by docked and colour popups; nothing reads it (build C: afH.BsiI).</summary>
        public bool sUpf;
        /// <summary>The popup's window draws no shadow (read by WqUY.RqUB; build C: afH.DsiK).</summary>
        public bool fUpm;
        private long? identifier;
        private bool hitTestEnabled = true;
        private bool ignoresEditor;

        public Popup(bool closeOnClickOutside = true)
        {
            CloseOnClickOutside = closeOnClickOutside;
            CloseOnEscape = true;
            IsEnabled = true;
            CloseOnDeactivate = true;
            IsTopMost = false;
            hiddenTime = DateTime.MinValue;
            shownTime = DateTime.MinValue;
            hideGuardInterval = yUir.NU3o();
            showGuardInterval = yUir.SU3f();
        }

        public bool IsDetached
        {
            get { return isDetached; }
            set { isDetached = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public bool IsPersistent
        {
            get { return isPersistent; }
            set { isPersistent = value; }
        }

        public double HideGuardInterval
        {
            get { return hideGuardInterval; }
        }

        public double ShowGuardInterval
        {
            get { return showGuardInterval; }
        }

        public event EventHandler Opened
        {
            add
            {
                if (openedHandlers == null)
                {
                    openedHandlers = new SimpleWeakEvent();
                }
                openedHandlers.Add(value, true);
            }
            remove
            {
                SimpleWeakEvent handlers = openedHandlers;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        public void OnOpened(EventArgs e)
        {
            SimpleWeakEvent handlers = openedHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        public event EventHandler Closed
        {
            add
            {
                if (closedHandlers == null)
                {
                    closedHandlers = new SimpleWeakEvent();
                }
                closedHandlers.Add(value, true);
            }
            remove
            {
                SimpleWeakEvent handlers = closedHandlers;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        public void OnClosed(EventArgs e)
        {
            SimpleWeakEvent handlers = closedHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        public event EventHandler<r144> Committed
        {
            add
            {
                if (committedHandlers == null)
                {
                    committedHandlers = new WeakEvent<r144>();
                }
                committedHandlers.Add(value, true);
            }
            remove
            {
                WeakEvent<r144> handlers = committedHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        public void OnCommitted(r144 e)
        {
            WeakEvent<r144> handlers = committedHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        public void Show()
        {
            Host.XOF4(this);
        }

        public void Hide()
        {
            StopHideTimer();
            Visible = false;
        }

        public bool IsSettled
        {
            get
            {
                if (IsRecentlyHidden)
                {
                    return false;
                }
                return !IsRecentlyShown;
            }
        }

        public bool IsRecentlyHidden
        {
            get { return NumericExtensions.IsWithinMilliseconds(hiddenTime, DateTime.Now, HideGuardInterval); }
        }

        public bool IsRecentlyShown
        {
            get { return NumericExtensions.IsWithinMilliseconds(shownTime, DateTime.Now, ShowGuardInterval); }
        }

        public event EventHandler VisibleChanged
        {
            add
            {
                if (visibleChangedHandlers == null)
                {
                    visibleChangedHandlers = new SimpleWeakEvent();
                }
                visibleChangedHandlers.Add(value, true);
            }
            remove
            {
                SimpleWeakEvent handlers = visibleChangedHandlers;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                if (visible == value)
                {
                    return;
                }
                if (value)
                {
                    shownTime = DateTime.Now;
                }
                else
                {
                    hiddenTime = DateTime.Now;
                }
                visible = value;
                SimpleWeakEvent handlers = visibleChangedHandlers;
                if (handlers != null)
                {
                    handlers.Raise(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler IsEnabledChanged
        {
            add
            {
                if (isEnabledChangedHandlers == null)
                {
                    isEnabledChangedHandlers = new SimpleWeakEvent();
                }
                isEnabledChangedHandlers.Add(value, true);
            }
            remove
            {
                SimpleWeakEvent handlers = isEnabledChangedHandlers;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        protected void OnIsEnabledChanged(EventArgs e)
        {
            SimpleWeakEvent handlers = isEnabledChangedHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                OnIsEnabledChanged(EventArgs.Empty);
            }
        }

        public bool UseHostHitTest
        {
            get { return useHostHitTest; }
            set { useHostHitTest = value; }
        }

        public bool CloseOnDeactivate
        {
            get { return closeOnDeactivate; }
            set { closeOnDeactivate = value; }
        }

        public bool AllowFocus
        {
            get { return allowFocus; }
            set { allowFocus = value; }
        }

        public dAPE Position
        {
            get
            {
                return position;
            }
            set
            {
                if (position != value)
                {
                    position = value;
                    SimpleWeakEvent handlers = positionChangedHandlers;
                    if (handlers != null)
                    {
                        handlers.Raise(this, EventArgs.Empty);
                    }
                }
            }
        }

        public StartupLocationMode StartupLocation
        {
            get { return startupLocation; }
            set { startupLocation = value; }
        }

        public Size2D? Size
        {
            get { return size; }
            set { size = value; }
        }

        public Size2D ActualSize
        {
            get
            {
                Size2D? explicitSize = Size;
                if (explicitSize.HasValue)
                {
                    return explicitSize.GetValueOrDefault();
                }
                return Content.Size;
            }
        }

        public dAPE ScreenLocation
        {
            get { return C123.O127().SL2K(this); }
        }

        public pA5n Bounds
        {
            get { return new pA5n(ScreenLocation, ActualSize); }
        }

        public bool IsTopMost
        {
            get { return isTopMost; }
            set { isTopMost = value; }
        }

        public BoundingBox Opacity
        {
            get { return opacity; }
            set { opacity = value; }
        }

        public YOFg Host
        {
            get
            {
                return host;
            }
            set
            {
                if ((object)Host == (object)value)
                {
                    return;
                }
                if (host != null && Content != null)
                {
                    host.POFI(Content);
                }
                host = value;
                if (host != null && Content != null)
                {
                    host.pOFV(Content);
                }
            }
        }

        public YOFg Content
        {
            get
            {
                return content;
            }
            set
            {
                if ((object)Content == (object)value)
                {
                    return;
                }
                if (content != null)
                {
                    content.jOHo(new EventHandler<X12q>(OnContentChanged));
                    content.AOTx(new EventHandler<P1J1>(OnContentMouseUp));
                    content.MouseDown -= new EventHandler<P1J1>(OnContentMouseDown);
                    content.QOHb(false);
                    if (Host != null)
                    {
                        Host.POFI(content);
                    }
                }
                content = value;
                if (content != null)
                {
                    content.QOHh(new EventHandler<X12q>(OnContentChanged));
                    content.hOHz(new EventHandler<P1J1>(OnContentMouseUp));
                    content.MouseDown += new EventHandler<P1J1>(OnContentMouseDown);
                    content.QOHb(true);
                    if (Host != null)
                    {
                        Host.pOFV(content);
                    }
                }
            }
        }

        public event EventHandler PositionChanged
        {
            add
            {
                if (positionChangedHandlers == null)
                {
                    positionChangedHandlers = new SimpleWeakEvent();
                }
                positionChangedHandlers.Add(value, true);
            }
            remove
            {
                SimpleWeakEvent handlers = positionChangedHandlers;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        public event EventHandler ContentChanged
        {
            add
            {
                if (contentChangedHandlers == null)
                {
                    contentChangedHandlers = new SimpleWeakEvent();
                }
                contentChangedHandlers.Add(value, true);
            }
            remove
            {
                SimpleWeakEvent handlers = contentChangedHandlers;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        private void OnContentChanged(object sender, EventArgs e)
        {
            SimpleWeakEvent handlers = contentChangedHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        public event EventHandler<P1J1> ContentMouseUp
        {
            add
            {
                if (contentMouseUpHandlers == null)
                {
                    contentMouseUpHandlers = new SimpleWeakEvent();
                }
                contentMouseUpHandlers.Add(value, true);
            }
            remove
            {
                SimpleWeakEvent handlers = contentMouseUpHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        private void OnContentMouseUp(object sender, P1J1 e)
        {
            SimpleWeakEvent handlers = contentMouseUpHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        public event EventHandler<P1J1> ContentLeftMouseDown
        {
            add
            {
                if (contentLeftMouseDownHandlers == null)
                {
                    contentLeftMouseDownHandlers = new SimpleWeakEvent();
                }
                contentLeftMouseDownHandlers.Add(value, true);
            }
            remove
            {
                SimpleWeakEvent handlers = contentLeftMouseDownHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        private void OnContentMouseDown(object sender, P1J1 e)
        {
            if (!l1RN.Left(e.J1JM()))
            {
                return;
            }
            SimpleWeakEvent handlers = contentLeftMouseDownHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        public bool IsSticky
        {
            get { return isSticky; }
            set { isSticky = value; }
        }

        public YOFg Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public bool CloseOnClickOutside
        {
            get { return closeOnClickOutside; }
            set { closeOnClickOutside = value; }
        }

        public bool CloseOnEscape
        {
            get { return closeOnEscape; }
            set { closeOnEscape = value; }
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        public xURP HideTimer
        {
            get { return hideTimer; }
            private set { hideTimer = value; }
        }

        public void HideAfter(int seconds)
        {
            StopHideTimer();
            if (seconds <= 0)
            {
                return;
            }
            HideTimer = C123.h12m(seconds * 1000, false, new EventHandler(OnHideTimerElapsed), ELQe.ULf1(404670), false);
        }

        private void StopHideTimer()
        {
            if (HideTimer == null)
            {
                return;
            }
            HideTimer.JFxL(new EventHandler(OnHideTimerElapsed));
            HideTimer.Dispose();
            HideTimer = null;
        }

        private void OnHideTimerElapsed(object sender, EventArgs e)
        {
            Hide();
        }

        public bool ShowsInformation
        {
            get
            {
                if (showsInformation)
                {
                    return C123.Information.kLJ6();
                }
                return false;
            }
            set
            {
                showsInformation = value;
            }
        }

        public long? Identifier
        {
            get { return identifier; }
            set { identifier = value; }
        }

        // The names below are the ones the A-build callers use; each forwards to the readable member.
        public void XU2m(EventHandler handler)
        {
            Closed += handler;
        }

        public void hU8k(EventArgs e)
        {
            OnOpened(e);
        }

        public bool dUJF()
        {
            return IsRecentlyShown;
        }

        public void JUJD(BoundingBox value)
        {
            Opacity = value;
        }

        // The mappings below follow build C's twin nfA.afH, whose members stand in the same order
        // as this class's, and its callers (PtU.PopupHandlerBackend for ImplBase, Wire.ColorPickerWire
        // for UPw.ColorFillSelector).
        public void QUJg(string value)
        {
            Title = value;
        }

        public void GUJV(bool value)
        {
            IsPersistent = value;
        }

        public void rU2W(EventHandler handler)
        {
            IsEnabledChanged += handler;
        }

        public void jU2l(EventHandler handler)
        {
            ContentChanged += handler;
        }

        public void iU27(EventHandler<P1J1> handler)
        {
            ContentMouseUp += handler;
        }

        public xURP PU2A()
        {
            return HideTimer;
        }

        public bool GUJJ()
        {
            return IsSticky;
        }

        public void bU2I(bool value)
        {
            CloseOnEscape = value;
        }

        public object WU21()
        {
            return Tag;
        }

        public void cUJB(bool value)
        {
            UseHostHitTest = value;
        }

        public void MUJa(bool value)
        {
            IsTopMost = value;
        }

        public void XU2x(YOFg value)
        {
            Owner = value;
        }

        public bool eUJq()
        {
            return IsRecentlyHidden;
        }

        public bool gUJc()
        {
            return IsPersistent;
        }

        public bool aU88(dAPE point, bool strict)
        {
            return HitTestHost(point, strict);
        }

        public bool MU8J(dAPE point, bool strict)
        {
            return IsHitTestTarget(point, strict);
        }

        public bool HitTestHost(dAPE point, bool strict)
        {
            if (Host != null && UseHostHitTest)
            {
                return ControlExtensions.ContainsPoint(mVap.yVDZ<YOFg>(Host), point, strict);
            }
            return false;
        }

        public bool HitTestEnabled
        {
            get { return hitTestEnabled; }
            set { hitTestEnabled = value; }
        }

        public bool IsHitTestTarget(dAPE point, bool strict)
        {
            if (!HitTestEnabled)
            {
                return false;
            }
            return !IsOverEditor(point, strict);
        }

        public bool IgnoresEditor
        {
            get { return ignoresEditor; }
            set { ignoresEditor = value; }
        }

        public bool IsOverEditor(dAPE point, bool strict)
        {
            if (IgnoresEditor)
            {
                return false;
            }
            if (Host == null)
            {
                return false;
            }
            xOim hostView = Host.Host;
            if (hostView == null)
            {
                return false;
            }
            YUR4 editor = hostView.View;
            if (editor == null)
            {
                return false;
            }
            pA5n editorRect = editor.EditorRect;
            return editorRect.Contains(point);
        }
    }
}
