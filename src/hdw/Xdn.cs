/*
 * Abstract, partial window base that keeps one handler list per window lifecycle event, a startup
 * sequence and the hooks that subclasses must implement. Subscribers attach through custom event
 * accessors that add to those lists, and private Raise methods call each list with this window as
 * sender. A timer drives startup: its tick runs Start, then stops and disposes the timer and
 * clears the field. Start calls BeforeStartup, sets isStarted (which stops the splash painter
 * drawing the logo), calls OnStarting, then RunStartup, which raises Load before LoadContent.
 * Close requests and exit requests both go to WRZ.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace hdw
{
    public abstract partial class Xdn : Ppf.opO
    {
        /// <summary>
        /// Hosting grid object behind the Host property; OnSplashPaint reads its ClientRectangle to
        /// center the logo.
        /// </summary>
        private global::MelsaVan.Models.Grid.GridTrackSizeList host;
        private vHC.rHT bridge;
        private Quaratia.Platform.Controls.Capabilities capabilities;
        private nxH2.NameManager refreshTimer;
        private readonly fzY.AzF pendingMessages;
        private readonly Dictionary<gzw.qzn, string> commandLabels;
        private readonly Dictionary<gzw.qzn, IEnumerable<gzw.qzn>> commandAliases;
        private readonly Rln.bl0<Guid, List<global::MelsaVanLib.Edits.CommandEditBase>> primaryRuntimes;
        private readonly Rln.bl0<Guid, List<global::MelsaVanLib.Edits.CommandEditBase>> secondaryRuntimes;
        private readonly Dictionary<string, AXa.EXu> listenersByName;
        private readonly KxTS.IxTM startupTracker;
        private readonly rVz.qVm shownHandlers;
        private readonly rVz.qVm loadHandlers;
        private readonly rVz.qVm activatedHandlers;
        private readonly rVz.qVm deactivatedHandlers;
        private readonly rVz.qVm resizedHandlers;
        private readonly rVz.qVm movedHandlers;
        private readonly rVz.qVm minimizedHandlers;
        private readonly rVz.qVm restoredHandlers;
        /// <summary>
        /// Unlike the other handler lists this one is typed, so BeforeClose subscribers receive the
        /// h2J.VariableEventArgs instance passed to RaiseBeforeClose rather than plain EventArgs.
        /// </summary>
        private readonly global::Events.WeakEvent<h2J.VariableEventArgs> beforeCloseHandlers;
        private readonly rVz.qVm closedHandlers;
        private readonly global::Events.WeakEvent<L2v.n22> notificationHandlers;
        private readonly rVz.qVm refreshedHandlers;
        private readonly rVz.qVm maximizedHandlers;
        private readonly rVz.qVm themeChangedHandlers;
        private readonly rVz.qVm settingsChangedHandlers;
        /// <summary>
        /// Timer whose tick starts the window; OnStartupTimerTick disposes it and sets this field
        /// to null once it has fired.
        /// </summary>
        private LO1.jO5 startupTimer;
        private Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType documentType;
        /// <summary>
        /// Set by Start before OnStarting and RunStartup; once true, OnSplashPaint returns without
        /// drawing.
        /// </summary>
        private bool isStarted;
        private bool isCompleted;
        private bool isSuppressed;
        public static readonly global::Quaratia.SizeD DefaultSize;
        private string startupArgument;
        private static g0X.r0p sharedState;
        private XdB.rdo pendingTimer;
        private AXa.EXu activeListener;
        private kXC.dXT mainState;
        private static readonly WeakReference<Xdn> instanceReference;
        private uXQ.IMasterCacheEntry watcher;
        protected MHH.dHd hotkeyManager;
        private readonly WXG.XX8 uiTimer;
        private readonly uxCs.jxTz syncLock;
        private cd9.ydE preferenceSaver;
        private readonly qoX.Dop dispatcher;
        private readonly eXO.XXt<Ipz.apm> keyStates;
        private readonly eXO.XXt<AXq.IX7> mouseHooks;
        private readonly eXO.XXt<AXa.EXu> listeners;
        private readonly kxTi.KxTy invocations;
        private readonly FXl.YXr pluginLoader;
        private bool isDisposed;
        protected static bool isSessionActive;
        private pxsC.gxsT primaryState;
        private pxsC.gxsT secondaryState;
        private readonly rVz.qVm auxiliaryHandlers;
        private bool isLoaded;
        private bool hasFocus;
        private bool isClosing;
        private readonly Jr9.brh<gzw.qzn> pendingCommands;
        private bool isMinimized;
        private bool isFullScreen;
        private bool hasPendingSave;
        private string pendingFilePath;
        private bool isRestoring;
        private Guid activeDocumentId;
        private static Xdn current;

        /// <summary>
        /// Concrete windows must supply these members; of them, Start calls BeforeStartup and
        /// RunStartup calls LoadContent.
        /// </summary>
        protected abstract void InitializeComponents();
        protected abstract void InitializeMenus();
        protected abstract void InitializeToolbars();
        public abstract void RunOnUiThread(qoX.Dop action);
        public abstract Jr9.brh<Guid> GetOpenDocumentIds();
        public abstract void HandleMessage(object message);
        public abstract void DebugRunTestingSuite(string @file);
        protected abstract string ResolvePath(string path);
        /// <summary>
        /// Start calls this first, while isStarted is still false, so OnSplashPaint keeps drawing
        /// the logo while it runs.
        /// </summary>
        protected abstract void BeforeStartup();
        public abstract void ShowPopup(v7X.A7p content, gxqi.Qxqy anchor, bool modal = false, global::Geometry.Vector2D offset = default);
        public abstract void ShowCallout(IKm.vKw content, gxqi.Qxqy anchor);
        protected abstract void ShowMessage(string title, string text);
        /// <summary>Generates the HTML prototype of the open document (build A: FLnG).</summary>
        public abstract Task FCA7();
        /// <summary>
        /// Called from RunStartup after Load subscribers have been raised, so they run before any
        /// content is loaded.
        /// </summary>
        protected abstract void LoadContent();
        public abstract gXH.XXd GetReporter();

        public global::MelsaVan.Models.Grid.GridTrackSizeList Host
        {
            get { return host; }
            set { host = value; }
        }

        /// <summary>
        /// The base implementation returns 1; subclasses may override it to report another factor.
        /// </summary>
        public virtual double GetScaleFactor()
        {
            return 1d;
        }

        public vHC.rHT Bridge
        {
            get { return bridge; }
            set { bridge = value; }
        }

        public event EventHandler WindowShown
        {
            // Every add accessor in this class passes true as the second argument, while remove
            // takes only the handler.
            add { shownHandlers.Add(value, true); }
            remove { shownHandlers.Remove(value); }
        }

        public event EventHandler Load
        {
            add { loadHandlers.Add(value, true); }
            remove { loadHandlers.Remove(value); }
        }

        public event EventHandler WindowActivated
        {
            add { activatedHandlers.Add(value, true); }
            remove { activatedHandlers.Remove(value); }
        }

        public event EventHandler WindowDeactivated
        {
            add { deactivatedHandlers.Add(value, true); }
            remove { deactivatedHandlers.Remove(value); }
        }

        public event EventHandler WindowResized
        {
            add { resizedHandlers.Add(value, true); }
            remove { resizedHandlers.Remove(value); }
        }

        public event EventHandler WindowMoved
        {
            add { movedHandlers.Add(value, true); }
            remove { movedHandlers.Remove(value); }
        }

        public event EventHandler WindowMinimized
        {
            add { minimizedHandlers.Add(value, true); }
            remove { minimizedHandlers.Remove(value); }
        }

        public event EventHandler WindowRestored
        {
            add { restoredHandlers.Add(value, true); }
            remove { restoredHandlers.Remove(value); }
        }

        public event EventHandler<h2J.VariableEventArgs> BeforeClose
        {
            add { beforeCloseHandlers.Add(value, true); }
            remove { beforeCloseHandlers.Remove(value); }
        }

        public event EventHandler Closed
        {
            add { closedHandlers.Add(value, true); }
            remove { closedHandlers.Remove(value); }
        }

        public event EventHandler<L2v.n22> WindowNotification
        {
            add { notificationHandlers.Add(value, true); }
            remove { notificationHandlers.Remove(value); }
        }

        public event EventHandler WindowRefreshed
        {
            add { refreshedHandlers.Add(value, true); }
            remove { refreshedHandlers.Remove(value); }
        }

        public event EventHandler WindowMaximized
        {
            add { maximizedHandlers.Add(value, true); }
            remove { maximizedHandlers.Remove(value); }
        }

        public event EventHandler ThemeChanged
        {
            add { themeChangedHandlers.Add(value, true); }
            remove { themeChangedHandlers.Remove(value); }
        }

        public event EventHandler SettingsChanged
        {
            add { settingsChangedHandlers.Add(value, true); }
            remove { settingsChangedHandlers.Remove(value); }
        }

        /// <summary>
        /// Has the EventHandler signature so it can be attached as a handler; it discards the
        /// incoming sender and args and raises a new EventArgs with this window as sender.
        /// </summary>
        private void RaiseShown(object sender, EventArgs e)
        {
            shownHandlers.Raise(this, new EventArgs());
        }

        /// <summary>
        /// RunStartup calls this inside its disposable scope and before LoadContent.
        /// </summary>
        private void RaiseLoad(EventArgs e)
        {
            loadHandlers.Raise(this, e);
        }

        private void RaiseBeforeClose(h2J.VariableEventArgs e)
        {
            beforeCloseHandlers.Raise(this, e);
        }

        private void RaiseClosed(EventArgs e)
        {
            closedHandlers.Raise(this, e);
        }

        private void RaiseActivated(EventArgs e)
        {
            activatedHandlers.Raise(this, e);
        }

        private void RaiseResized(EventArgs e)
        {
            resizedHandlers.Raise(this, e);
        }

        private void RaiseMoved(EventArgs e)
        {
            movedHandlers.Raise(this, e);
        }

        private void RaiseMinimized(EventArgs e)
        {
            minimizedHandlers.Raise(this, e);
        }

        private void RaiseRestored(EventArgs e)
        {
            restoredHandlers.Raise(this, e);
        }

        private void RaiseNotification(L2v.n22 e)
        {
            notificationHandlers.Raise(this, e);
        }

        private void RaiseMaximized(EventArgs e)
        {
            maximizedHandlers.Raise(this, e);
        }

        private void RaiseThemeChanged(EventArgs e)
        {
            themeChangedHandlers.Raise(this, e);
        }

        private void RaiseSettingsChanged(EventArgs e)
        {
            settingsChangedHandlers.Raise(this, e);
        }

        protected virtual void OnInitialized()
        {
        }

        /// <summary>
        /// Draws the logo centered in the host until startup begins; the image named for dark mode
        /// is used when norratra.HtN.Current.OvcY() returns true.
        /// </summary>
        private void OnSplashPaint(object sender, rvy.pvb e)
        {
            if (isStarted)
            {
                return;
            }
            ox7b.IImage logo = norratra.HtN.Current.OvcY() ? uvO.Hv0.quaratia_dark_mode_2x : uvO.Hv0.quaratia_2x;
            Ix7j.jx7C canvas = e.uvkq();
            gxqi.Qxqy bounds = Host.ClientRectangle;
            // Subtracting half the logo size from the center gives the top-left corner: a client
            // rectangle centered at (400, 300) with a 200x100 logo draws at (300, 250).
            canvas.yCxI(logo, bounds.Center - logo.Size.ToPoint() / 2d);
        }

        /// <summary>
        /// Start runs before the timer is stopped and released; after this the field is null, so
        /// any code that uses startupTimer must check for null.
        /// </summary>
        private void OnStartupTimerTick(object sender, EventArgs e)
        {
            Start();
            startupTimer.Stop();
            startupTimer.Dispose();
            startupTimer = null;
        }

        /// <summary>
        /// Order matters: BeforeStartup runs before anything else, and isStarted is set before
        /// OnStarting and RunStartup, so the splash stops drawing once startup work begins.
        /// </summary>
        private void Start()
        {
            BeforeStartup();
            hRy();
            startupTracker.bChk();
            isStarted = true;
            OnStarting();
            QCA8(documentType, false);
            fxV().A4P();
            ExO();
            RunStartup();
            // KxC may return null, so the returned timer is disposed only when one comes back.
            XdB.rdo timer = KxC();
            if (timer != null)
            {
                timer.Dispose();
            }
            Rxb(null);
        }

        /// <summary>
        /// Virtual so subclasses can replace the sequence; an override that skips RaiseLoad or
        /// LoadContent leaves Load subscribers uncalled or content unloaded.
        /// </summary>
        protected virtual void RunStartup()
        {
            dxAu.IxAq.JmCt(true, true);
            // Every step inside runs within a disposable scope that is exited when the block ends,
            // even if one of the steps throws.
            using (new Disposables.DisposableAction(new Lg5.Ogg(Xdn.cc.cmi.cmy), null))
            {
                RaiseLoad(EventArgs.Empty);
                LoadContent();
                ROA();
                // Passes StartupArgument on as it stands, which is null if the field was never
                // assigned.
                fxV().I4f().HtTW(StartupArgument);
                // lRB runs only when Exn returns true.
                if (Exn())
                {
                    lRB();
                }
            }
        }

        /// <summary>
        /// Empty hook; Start calls it after isStarted is set and before the remaining startup
        /// steps.
        /// </summary>
        protected virtual void OnStarting()
        {
        }

        /// <summary>
        /// Close requests and exit requests take the same path: both call WRZ with nothing to tell
        /// them apart.
        /// </summary>
        private void OnCloseRequested(object sender, EventArgs e)
        {
            WRZ();
        }

        public void Prepare()
        {
        }

        /// <summary>
        /// The only way to set IsCompleted from outside, since its setter is private; nothing in
        /// this class sets it back to false.
        /// </summary>
        public void MarkCompleted()
        {
            IsCompleted = true;
        }

        public bool IsCompleted
        {
            get { return isCompleted; }
            private set { isCompleted = value; }
        }

        /// <summary>
        /// Other classes can set this flag but not read it, because the getter is private.
        /// </summary>
        public bool IsSuppressed
        {
            private get { return isSuppressed; }
            set { isSuppressed = value; }
        }

        private void OnExitRequested(object sender, EventArgs e)
        {
            WRZ();
        }

        private void OnIdle(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Get-only; RunStartup reads it during loading.
        /// </summary>
        public string StartupArgument
        {
            get { return startupArgument; }
        }
    }
}
