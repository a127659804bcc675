/*
 * Defines an abstract WinForms base window. It hosts a content surface and a root element tree,
 * scales them for DPI, and exposes window state, geometry, tooltips and close events through
 * AppUI.IAppWindow. The static constructor loads one icon font file into a shared collection and
 * builds the hit-test grid, and OqOy then hands out one cached Font per size from that collection.
 * The instance constructor reads the window DPI and the initial scale before InitializeComponent.
 * Init must run afterwards to create Content and Host, which the size, DPI, theme and disposal
 * handlers then use. OnClosing lets BeforeClose handlers cancel the close, and OnClosed marks the
 * window closed and removes any tooltip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Quaratia;
using Quaratia.Platform;
using Quaratia.Win32Wrapper;
using static Quaratia.Win32Wrapper.User32;

namespace TqOI {
    /// <summary>
    /// Subclasses must supply PushDialogSize and PopDialogSize; everything else has a working
    /// default.
    /// </summary>
    public abstract class DqOV : Form, AppUI.IAppWindow, DUR8.YUR4 {
        /// <summary>
        /// Shared by every instance and filled once in the static constructor, so Families[0] in
        /// OqOy is the family loaded from GetIconFontPath.
        /// </summary>
        private static readonly PrivateFontCollection IconFonts;

        /// <summary>
        /// Keyed by the exact float size, so sizes differing only by rounding get separate Font
        /// objects; this class never removes entries.
        /// </summary>
        private static readonly Dictionary<float, Font> IconFontCache;

        private zq1F.Eq1L formHelper;

        /// <summary>
        /// Extended window styles OR-ed into CreateParams.ExStyle when a handle is created; null
        /// adds nothing.
        /// </summary>
        public WindowExStyles? oqAr;

        private QqHV.BqHc host;

        private int dpi;

        private float dpiScale;

        private bool optionEnabled;

        /// <summary>
        /// Refreshed every time CreateParams is read, so it reflects the check made for the most
        /// recent handle creation.
        /// </summary>
        private bool compositionEnabled;

        /// <summary>
        /// Starts at 7.5 and is multiplied by the DPI scale in ApplyMenuFonts, for example 7.5 at
        /// scale 1.5 becomes 11.25.
        /// </summary>
        protected float rqAy;

        private float menuFontSize;

        /// <summary>
        /// On an OS version below this one, GetInitialDpiScale skips the DPI query and returns 1.
        /// </summary>
        private static readonly Version DpiForWindowMinVersion;

        private static readonly Version OsVersion;

        /// <summary>
        /// This field and the next two keep handlers in weak event wrappers; the event accessors
        /// below pass true to Add.
        /// </summary>
        private readonly pIyO.SimpleWeakEvent beforeClosedHandlers;

        private readonly lIy9.WeakEvent<O155.J15P> beforeCloseHandlers;

        private readonly lIy9.WeakEvent<S18i.p18b> commandKeyHandlers;

        /// <summary>
        /// Backing delegate for DisplayPropertiesChanged, updated only through the compare-exchange
        /// loops in its accessors.
        /// </summary>
        private EventHandler displayPropertiesChanged;

        private uint color;

        /// <summary>
        /// Set in OnClosed and read through CqO8.
        /// </summary>
        private bool closed;
        /// <summary>
        /// Tooltip currently shown, or null; TqO9 replaces it and RqOH clears it.
        /// </summary>
        public ToolTip KqAT;

        private bool settingRect;

        private YqMn.bqMv content;
        /// <summary>
        /// Four rows (top edge, caption band, body, bottom edge) by three columns (left, middle,
        /// right); the middle of the body row is HTNOWHERE.
        /// </summary>
        protected static readonly HitTestResult[][] zqAj;

        /// <summary>
        /// True between OnActivated and OnDeactivate; RqOb returns null while it is set.
        /// </summary>
        protected bool uqAb;

        protected double dqAi;

        public abstract void PushDialogSize(global::Geometry.Size2D size, bool resize = true);

        public abstract void PopDialogSize();

        private static string GetIconFontPath() {
            return Path.Combine(B12G.C123.O127().HL2Q().EL5X(), "FontAwesome.ttf");
        }

        /// <summary>
        /// Runs once before the type is first used. AddFontFile runs last, so a missing or
        /// unreadable font file makes the type initializer fail and the class unusable.
        /// </summary>
        static DqOV() {
            IconFonts = new PrivateFontCollection();
            IconFontCache = new Dictionary<float, Font>();
            DpiForWindowMinVersion = new Version(10, 0, 14393, 0);
            OsVersion = Environment.OSVersion.Version;
            zqAj = new HitTestResult[][] {
                new[] {
                    HitTestResult.HTTOPLEFT,
                    HitTestResult.HTTOP,
                    HitTestResult.HTTOPRIGHT
                },
                new[] {
                    HitTestResult.HTLEFT,
                    HitTestResult.HTCAPTION,
                    HitTestResult.HTRIGHT
                },
                new[] {
                    HitTestResult.HTLEFT,
                    HitTestResult.HTNOWHERE,
                    HitTestResult.HTRIGHT
                },
                new[] {
                    HitTestResult.HTBOTTOMLEFT,
                    HitTestResult.HTBOTTOM,
                    HitTestResult.HTBOTTOMRIGHT
                }
            };
            IconFonts.AddFontFile(GetIconFontPath());
        }

        /// <summary>
        /// The first request for a size creates the Font and later requests return the same shared
        /// instance, so callers must not dispose it.
        /// </summary>
        public static Font OqOy(float size) {
            if (!IconFontCache.TryGetValue(size, out var font)) {
                font = new Font(IconFonts.Families[0], size);
                IconFontCache[size] = font;
            }

            return font;
        }

        /// <summary>
        /// Empty by default; subclasses override it to report their editor area.
        /// </summary>
        public virtual global::Geometry.Rect EditorRect {
            get { return global::Geometry.Rect.Empty; }
        }

        public zq1F.Eq1L UqO3() {
            return formHelper;
        }

        private void SetFormHelper(zq1F.Eq1L helper) {
            formHelper = helper;
        }

        /// <summary>
        /// When true and composition is off, CreateParams adds class style bit 131072.
        /// </summary>
        public virtual bool ForceWindowShadow {
            get { return sqIA.UqIO.AqIw; }
        }

        public QqHV.BqHc Host {
            get { return host; }
            set { host = value; }
        }

        public int CqOd() {
            return dpi;
        }

        private void SetDpi(int value) {
            dpi = value;
        }

        public object UqOo() {
            return this;
        }

        /// <summary>
        /// Divides the stored DPI by 96, for example 144 gives 1.5.
        /// </summary>
        public double ContentScale {
            get { return CqOd() / 96f; }
        }

        public float fqOf() {
            return dpiScale;
        }

        private void SetDpiScale(float value) {
            dpiScale = value;
        }

        public bool EqOe() {
            return optionEnabled;
        }

        public void PqO0(bool value) {
            optionEnabled = value;
        }

        public bool XqOX() {
            return compositionEnabled;
        }

        public void nqOZ(bool value) {
            compositionEnabled = value;
        }

        /// <summary>
        /// Reading Handle in SetDpi and GetInitialDpiScale creates the native window if needed, so
        /// the DPI comes from the real window before the helper and components are set up.
        /// </summary>
        protected DqOV(WindowExStyles? exStyles = null) {
            optionEnabled = true;
            rqAy = 7.5f;
            beforeClosedHandlers = new pIyO.SimpleWeakEvent();
            beforeCloseHandlers = new lIy9.WeakEvent<O155.J15P>();
            commandKeyHandlers = new lIy9.WeakEvent<S18i.p18b>();

            color = PLtI.YLtV.gLts(100u, 0u, 100u);

            SetDpi(EL9N.fL9g.bL9f(Handle));
            SetDpiScale(GetInitialDpiScale());
            oqAr = exStyles;
            SetFormHelper(new zq1F.Eq1L(this));
            InitializeComponent();
        }

        /// <summary>
        /// Unsubscribes from theme changes first, so a theme change during teardown cannot reach a
        /// disposed Content. It then disposes the helper, host and content and clears each
        /// reference before calling the base.
        /// </summary>
        protected override void Dispose(bool disposing) {
            B12G.C123.v128().eUGl(OnThemeChanged);
            if (UqO3() is {} helper) {
                helper.Dispose();
            }

            SetFormHelper(null);
            if (Host is {} currentHost) {
                currentHost.Dispose();
            }

            Host = null;

            Content?.Dispose();
            Content = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns false below OS major version 6 without making the query; otherwise it returns
        /// the flag produced by QLmV.zLmc.ULm1.
        /// </summary>
        private static bool IsCompositionEnabled() {
            if (Environment.OSVersion.Version.Major < 6) {
                return false;
            }

            QLmV.zLmc.ULm1(out var flag);
            return flag;
        }

        /// <summary>
        /// Each read re-runs the composition check and then applies oqAr and the shadow class style
        /// to the base parameters.
        /// </summary>
        protected override CreateParams CreateParams {
            get {
                nqOZ(IsCompositionEnabled());
                var createParams = base.CreateParams;
                if (oqAr != null) {
                    createParams.ExStyle |= (int)oqAr.Value;
                }

                if (ForceWindowShadow) {
                    if (!XqOX()) {
                        createParams.ClassStyle |= 131072;
                    }
                }

                return createParams;
            }
        }

        /// <summary>
        /// Creates Content sized to ContentRect and a new non-scrolling Host whose View is this
        /// form. It then builds a root element bound to that host, registers the root with the host
        /// and attaches it to Content.
        /// </summary>
        public virtual void Init(bool flag, global::Geometry.Size2D? size = null) {
            Content = YqMn.bqMv.Create(this, flag, ContentRect);
            var newHost = new QqHV.BqHc();
            var contentHost = Host = newHost;
            contentHost.View = this;
            contentHost.ScrollEnabled = false;
            var root = new hqiW.yqi0();
            root.Host = contentHost;
            contentHost.GqHF(root);
            Content.uFVZ(root);
            // The optional size becomes the root rectangle at the origin given by global::Quaratia.Geometry.Vector2D.Zero.
            if (size != null) {
                root.Rect = (global::Geometry.Rect)(global::Quaratia.Geometry.Vector2D.Zero, size.Value);
            }

            // Subscribed only after Content exists, because OnThemeChanged uses Content without a
            // null check.
            B12G.C123.v128().FUGK(OnThemeChanged);
            ApplyMenuFonts();
        }

        /// <summary>
        /// Reapplies the current theme's primary background color to Content, then calls qLIF(true)
        /// on it.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e) {
            Content.bLzT(gUig.yUir.zUBD().PrimaryBackgroundColor);
            Content.qLIF(true);
        }

        /// <summary>
        /// Treats an infinite or non-positive scale as unusable; callers fall back to 1 when this
        /// returns true.
        /// </summary>
        protected static bool GqOO(float scale) {
            if (float.IsInfinity(scale)) {
                return true;
            }

            return scale <= 0;
        }

        /// <summary>
        /// Scales each child of Content recursively, then the helper, then the minimum and maximum
        /// sizes; for example, MinimumSize 400x300 at 1.25 becomes 500x375.
        /// </summary>
        protected virtual void OnDpiChanged(float scale) {
            if (Content is {} current) {
                eVaz.mVap.OVRL<hqiW.yqi0>(current.Children, child => ScaleElement(child, scale));
            }

            if (UqO3() is {} helper) {
                helper.eq1s(scale);
            }

            MinimumSize = ScaleSize(MinimumSize, scale);
            MaximumSize = ScaleSize(MaximumSize, scale);
        }

        protected float NqOu() {
            return menuFontSize;
        }

        private void SetMenuFontSize(float value) {
            menuFontSize = value;
        }

        /// <summary>
        /// Menu font size is 8.5 times the DPI scale rounded to one decimal, for example 1.25 gives
        /// 10.625, which becomes 10.6. Both menu strips then share the same cached icon-font Font.
        /// </summary>
        private void ApplyMenuFonts() {
            SetMenuFontSize((float)Math.Round(8.5f * fqOf(), 1));
            rqAy = rqAy * fqOf();
            if (MainMenuStrip != null) {
                var font = OqOy(NqOu());
                MainMenuStrip.Font = font;
            }

            if (ContextMenuStrip != null) {
                var font = OqOy(NqOu());
                ContextMenuStrip.Font = font;
            }
        }

        /// <summary>
        /// Divides the window DPI by the value from hLHR.dLHC.uLbz(); an infinite or non-positive
        /// quotient, or an older OS, yields 1.
        /// </summary>
        private float GetInitialDpiScale() {
            if (OsVersion < DpiForWindowMinVersion) {
                return 1f;
            }

            var ver =  (float)EL9N.fL9g.bL9f(Handle) / hLHR.dLHC.uLbz();
            return GqOO(ver)? 1 : ver;
        }

        /// <summary>
        /// Casting truncates toward zero, for example 333 at scale 1.5 gives 499.5, which becomes
        /// 499.
        /// </summary>
        private static Size ScaleSize(Size size, float scale) {
            return new Size((int)(size.Width * scale), (int)(size.Height * scale));
        }

        /// <summary>
        /// Scales the element's rectangle and calls dqjs(null) on each item from TFVv, then repeats
        /// this depth-first for every child.
        /// </summary>
        private void ScaleElement(lqHN.yqHg element, double scale) {
            var rect = element.Rect;
            element.Rect = rect * scale;
            foreach (var i in element.TFVv()) {
                i.dqjs(null);
            }

            foreach (var child in element.Children) {
                ScaleElement(child, scale);
            }
        }

        /// <summary>
        /// With a positive WParam, the result is the handle of the icon from FFVG, or zero when
        /// there is none; any other WParam goes to the default window procedure.
        /// </summary>
        protected virtual void hFV3(ref Message message) {
            var wParam = message.WParam;
            if (wParam.ToInt64() > 0) {
                message.Result = FFVG()?.Handle ?? IntPtr.Zero;
            }
            else {
                DefWndProc(ref message);
            }
        }

        /// <summary>
        /// Returns the form's own Icon by default; overrides can supply a different one to hFV3.
        /// </summary>
        protected virtual Icon FFVG() {
            return Icon;
        }

        /// <summary>
        /// Raises BeforeClosed with this form as sender.
        /// </summary>
        protected virtual void MFVE(EventArgs e) {
            beforeClosedHandlers.Raise(this, e);
        }

        public event EventHandler BeforeClosed {
            add { beforeClosedHandlers.Add(value, true); }
            remove { beforeClosedHandlers.Remove(value); }
        }

        public event EventHandler<O155.J15P> BeforeClose {
            add { beforeCloseHandlers.Add(value, true); }
            remove { beforeCloseHandlers.Remove(value); }
        }

        public event EventHandler<S18i.p18b> CommandKeyPressed {
            add { commandKeyHandlers.Add(value, true); }
            remove { commandKeyHandlers.Remove(value); }
        }

        private void RaiseCommandKeyPressed(S18i.p18b args) {
            commandKeyHandlers.Raise(this, args);
        }

        /// <summary>
        /// Lock-free subscription: if another thread replaced the delegate between the read and
        /// CompareExchange, the returned value differs from previous and the loop retries, so no
        /// concurrent add or remove is lost.
        /// </summary>
        public event EventHandler DisplayPropertiesChanged {
            add {
                EventHandler previous;
                var current = displayPropertiesChanged;
                do {
                    previous = current;
                    var combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref displayPropertiesChanged, combined, previous);
                } while (current != previous);
            }
            remove {
                EventHandler previous;
                var current = displayPropertiesChanged;
                do {
                    previous = current;
                    var remaining = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref displayPropertiesChanged, remaining, previous);
                } while (current != previous);
            }
        }

        /// <summary>
        /// Starts as the value PLtI.YLtV.gLts(100u, 0u, 100u) returns in the constructor.
        /// </summary>
        public uint Color {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// The client rectangle converted by oqVl.KqVK.qqVJ; overridable to reserve part of the
        /// client area.
        /// </summary>
        public virtual global::Geometry.Rect ContentRect {
            get { return oqVl.KqVK.qqVJ(base.ClientRectangle); }
        }

        public YqMn.bqMv Content {
            get { return content; }
            protected set { content = value; }
        }

        /// <summary>
        /// Maps the placement's show command: SW_SHOWMINIMIZED and SW_MINIMIZE both mean Minimized,
        /// and any command other than the four listed throws.
        /// </summary>
        public AxFormWindowState AxWindowState {
            get {
                hLHR.dLHC.wLb1(Handle, out KLBE.YLBG placement);
                switch (placement.fLBd) {
                    case ShowWindowCommands.SW_SHOWNORMAL: {
                        return AxFormWindowState.Normal;
                    }

                    case ShowWindowCommands.SW_SHOWMINIMIZED: {
                        return AxFormWindowState.Minimized;
                    }

                    case ShowWindowCommands.SW_MAXIMIZE: {
                        return AxFormWindowState.Maximized;
                    }

                    case ShowWindowCommands.SW_MINIMIZE: {
                        return AxFormWindowState.Minimized;
                    }

                    default: {
                        throw new ArgumentOutOfRangeException();
                    }
                }
            }
            // Each branch reads the placement and writes it back only when the show command
            // differs, so setting the current state does nothing.
            set {
                switch (value) {
                    case AxFormWindowState.Normal: {
                        var showWindowCommands = ShowWindowCommands.SW_SHOWNORMAL;
                        hLHR.dLHC.wLb1(Handle, out var placement);
                        if (placement.fLBd != showWindowCommands) {
                            placement.fLBd = showWindowCommands;
                            hLHR.dLHC.zLby(Handle, ref placement);
                        }

                        break;
                    }
                    case AxFormWindowState.Minimized: {
                        var showWindowCommands = ShowWindowCommands.SW_MINIMIZE;
                        hLHR.dLHC.wLb1(Handle, out var placement);
                        if (placement.fLBd != showWindowCommands) {
                            placement.fLBd = showWindowCommands;
                            hLHR.dLHC.zLby(Handle, ref placement);
                        }

                        break;
                    }
                    case AxFormWindowState.Maximized: {
                        var showWindowCommands = ShowWindowCommands.SW_MAXIMIZE;
                        hLHR.dLHC.wLb1(Handle, out var placement);
                        if (placement.fLBd != showWindowCommands) {
                            placement.fLBd = showWindowCommands;
                            hLHR.dLHC.zLby(Handle, ref placement);
                        }

                        break;
                    }
                    default: {
                        throw new ArgumentOutOfRangeException();
                    }
                }
            }
        }

        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
        }

        /// <summary>
        /// Sets settingRect and returns an object built around EndSetRect; the Rect setter disposes
        /// it when its using block ends.
        /// </summary>
        private IDisposable BeginSetRect() {
            settingRect = true;
            return new YVS5.dVSP(new rVaK.dVau(EndSetRect), null);
        }

        /// <summary>
        /// Setter assigns Location before Size, both converted through oqVl.KqVK, inside the
        /// BeginSetRect scope.
        /// </summary>
        public global::Geometry.Rect Rect {
            get => (global::Geometry.Rect)(oqVl.KqVK.tqV8(Location), oqVl.KqVK.cqV2(Size));
            set {
                using (BeginSetRect()) {
                    Location = oqVl.KqVK.GqVa(value.Location);
                    Size = oqVl.KqVK.cqVk(value.Size);
                }
            }
        }

        /// <summary>
        /// This getter and the three methods after it convert MinimumSize and MaximumSize between
        /// WinForms sizes and Size2D.
        /// </summary>
        public global::Geometry.Size2D aqOC() {
            return oqVl.KqVK.cqV2(MinimumSize);
        }

        public void PqOR(global::Geometry.Size2D size) {
            MinimumSize = oqVl.KqVK.cqVk(size);
        }

        public global::Geometry.Size2D nqOP() {
            return oqVl.KqVK.cqV2(MaximumSize);
        }

        public void zqO5(global::Geometry.Size2D size) {
            MaximumSize = oqVl.KqVK.cqVk(size);
        }

        /// <summary>
        /// Content always gets the new rectangle. The host's root only gets it when both dimensions
        /// are positive, so a minimized window with an empty client area keeps the root's last
        /// size. The base call comes last, so SizeChanged subscribers see the updated layout.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e) {
            var rect = ContentRect;
            if (Content is {} current) {
                current.QLV7(global::Quaratia.Platform.Tools.WindowsHelper.IntRect(rect));
            }

            if (Host != null && rect.Width > 0 && rect.Height > 0) {
                Host.rqHL().Rect = rect;
            }

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Centers the current desktop bounds inside the rectangle taken from the info of the
        /// monitor nearest the window.
        /// </summary>
        public void Center() {
            EL9N.fL9g.aL9o(hLHR.dLHC.ULTN(Handle, MonitorFlag.MONITOR_DEFAULTTONEAREST), out var monitorInfo);
            var workArea = global::Quaratia.Platform.Tools.WindowsHelper.Rect(monitorInfo.ILYo);
            DesktopBounds = oqVl.KqVK.TqV7(eAZd.PAZt.Center(oqVl.KqVK.qqVJ(DesktopBounds), workArea));
        }

        /// <summary>
        /// Handlers receive args starting at false, and q154() then replaces any earlier e.Cancel
        /// before base Closing subscribers run.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            var args = new O155.J15P(false);
            beforeCloseHandlers.Raise(this, args);
            e.Cancel = args.q154();
            base.OnClosing(e);
        }

        /// <summary>
        /// Marks the window closed and removes any tooltip before the base raises Closed, so Closed
        /// handlers see CqO8 return true.
        /// </summary>
        protected override void OnClosed(EventArgs e) {
            SetClosed(true);
            RqOH();
            base.OnClosed(e);
        }

        protected bool CqO8() {
            return closed;
        }

        private void SetClosed(bool value) {
            closed = value;
        }

        /// <summary>
        /// Runs the delegate synchronously on the thread that owns this form's handle.
        /// </summary>
        void AppUI.IAppWindow.Invoke(Delegate method) {
            base.Invoke(method);
        }

        public void ShowContextMenu(global::Menus.MenuItem menu, global::Geometry.Rect rect) {
            UqO3().ShowContextMenu(menu, rect);
        }

        public virtual void ProcessCommandKey(S18i.p18b args) {
            RaiseCommandKeyPressed(args);
        }

        /// <summary>
        /// Moves focus handling to Content through QLIs; base.OnGotFocus is not called, so GotFocus
        /// subscribers are not notified.
        /// </summary>
        protected override void OnGotFocus(EventArgs e) {
            if (Content is {} current) {
                current.QLIs();
            }
        }

        /// <summary>
        /// Removes any existing tooltip first. The new one is owner-drawn in theme colors and is
        /// shown at the location converted to a screen point and then to client coordinates.
        /// </summary>
        public void TqO9(global::Quaratia.Geometry.Vector2D location, string text) {
            if (KqAT != null) {
                RqOH();
            }

            KqAT = new ToolTip {
                OwnerDraw = true,
                BackColor = System.Drawing.Color.FromArgb(gUig.yUir.zUBD().AUNH().TAB8()),
                ForeColor = System.Drawing.Color.FromArgb(gUig.yUir.zUBD().tUNs().TAB8()),
            };
            KqAT.Draw += OnToolTipDraw;

            var point = PointToClient(oqVl.KqVK.GqVa(location));
            KqAT.Show(text, this, point);
        }

        /// <summary>
        /// Hides and disposes the tooltip and clears the reference; nothing happens when no tooltip
        /// exists.
        /// </summary>
        public void RqOH() {
            if (KqAT != null) {
                KqAT.Hide(this);
                KqAT.Dispose();
                KqAT = null;
            }
        }

        /// <summary>
        /// Draws the default background and text, which take the BackColor and ForeColor set in
        /// TqO9.
        /// </summary>
        private void OnToolTipDraw(object sender, DrawToolTipEventArgs e) {
            e.DrawBackground();
            e.DrawText();
        }
        
        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(DqOV));
            SuspendLayout();
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "HtmlHelpForm";
            ResumeLayout(false);
        }

        /// <summary>
        /// Returns null while the form is active or when Content is missing; otherwise it returns
        /// TLwF.JLwL.xLws applied to Content.WLIb(), so callers must handle null.
        /// </summary>
        public IDisposable RqOb() {
            if (uqAb) {
                return null;
            }

            if (Content != null) {
                return TLwF.JLwL.xLws(Content.WLIb());
            }
            return null;
        }

        protected override void OnActivated(EventArgs e) {
            base.OnActivated(e);
            uqAb = true;
        }

        protected override void OnDeactivate(EventArgs e) {
            base.OnDeactivate(e);
            uqAb = false;
        }

        /// <summary>
        /// Backed by dqAi; subclasses may override it.
        /// </summary>
        public virtual double TrialDays {
            get { return dqAi; }
            set { dqAi = value; }
        }

        /// <summary>
        /// These explicit interface events forward to the matching Form events, so interface
        /// subscribers attach to the real control events.
        /// </summary>
        event EventHandler AppUI.IAppWindow.VisibleChanged {
            add { VisibleChanged += value; }
            remove { VisibleChanged -= value; }
        }

        event EventHandler AppUI.IAppWindow.Closed {
            add { Closed += value; }
            remove { Closed -= value; }
        }

        event EventHandler AppUI.IAppWindow.Activated {
            add { Activated += value; }
            remove { Activated -= value; }
        }

        event EventHandler AppUI.IAppWindow.Deactivate {
            add { Deactivate += value; }
            remove { Deactivate -= value; }
        }

        event EventHandler AppUI.IAppWindow.Load {
            add { Load += value; }
            remove { Load -= value; }
        }

        event EventHandler AppUI.IAppWindow.SizeChanged {
            add { SizeChanged += value; }
            remove { SizeChanged -= value; }
        }

        void AppUI.IAppWindow.BringToFront() {
            base.BringToFront();
        }

        void AppUI.IAppWindow.Close() {
            Close();
        }

        /// <summary>
        /// Clears the flag set by BeginSetRect.
        /// </summary>
        private void EndSetRect() {
            settingRect = false;
        }
    }
}
