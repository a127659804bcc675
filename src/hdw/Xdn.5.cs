using System;
using System.Collections.Generic;

namespace hdw
{
    public abstract partial class Xdn : Ppf.opO
    {
        static Xdn()
        {
            VxDz.txDm.oWct5B();
            instanceReference = new WeakReference<Xdn>(null);
        }

        /// <summary>
        /// Binds the client to its main window and makes it the current client. The startup timer
        /// is created running, but a Windows Forms timer only ticks once the message loop runs, so
        /// Start follows Application.Run; until then the splash logo is shown.
        /// </summary>
        protected Xdn(WXG.XX8 window, global::MelsaVan.Models.Grid.GridTrackSizeList host, Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType documentType)
        {
            VxDz.txDm.oWct5B();
            shownHandlers = new rVz.qVm();
            loadHandlers = new rVz.qVm();
            activatedHandlers = new rVz.qVm();
            deactivatedHandlers = new rVz.qVm();
            resizedHandlers = new rVz.qVm();
            movedHandlers = new rVz.qVm();
            minimizedHandlers = new rVz.qVm();
            restoredHandlers = new rVz.qVm();
            beforeCloseHandlers = new global::Events.WeakEvent<h2J.VariableEventArgs>();
            closedHandlers = new rVz.qVm();
            notificationHandlers = new global::Events.WeakEvent<L2v.n22>();
            refreshedHandlers = new rVz.qVm();
            maximizedHandlers = new rVz.qVm();
            themeChangedHandlers = new rVz.qVm();
            settingsChangedHandlers = new rVz.qVm();
            auxiliaryHandlers = new rVz.qVm();
            pendingMessages = new fzY.AzF();
            commandLabels = new Dictionary<gzw.qzn, string>();
            commandAliases = new Dictionary<gzw.qzn, IEnumerable<gzw.qzn>>();
            listenersByName = new Dictionary<string, AXa.EXu>();
            // The client fills the main window's menus through the window's menu host.
            startupTracker = window.MenuHost;
            syncLock = new uxCs.jxTz();
            keyStates = new eXO.XXt<Ipz.apm>();
            mouseHooks = new eXO.XXt<AXq.IX7>();
            listeners = new eXO.XXt<AXa.EXu>();
            pluginLoader = new FXl.YXr(this);
            pendingCommands = new Jr9.brh<gzw.qzn>();
            primaryRuntimes = new Rln.bl0<Guid, List<global::MelsaVanLib.Edits.CommandEditBase>>();
            secondaryRuntimes = new Rln.bl0<Guid, List<global::MelsaVanLib.Edits.CommandEditBase>>();
            dispatcher = new qoX.Dop();
            // The document's change events drive the page bookkeeping: DxB runs before a load,
            // refresh or close changes the document, rxu after it.
            dispatcher.o095(new EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(DxB));
            dispatcher.X09V(new EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(rxu));
            uiTimer = window;
            this.host = host;
            this.documentType = documentType;
            window.Client = this;
            // The window's life cycle drives the client's: its state is recorded before it closes,
            // the team project is told when it gains or loses focus, and the project and the
            // child windows go when it is closed.
            window.BeforeClose += new EventHandler<h2J.VariableEventArgs>(Sx0);
            EO3.kOV view = window;
            view.Activated += new EventHandler(uxs);
            view.Deactivate += new EventHandler(Hxv);
            view.Closed += new EventHandler(Pxy);
            view.Closed += new EventHandler(WxT);
            bRU();
            // Licence and edition changes show in the title; WxT detaches both on close.
            dxAu.IxAq.wmbb(new EventHandler(QO6));
            Quaratia.Platform.Configuration.Configurations.ActiveChanged += xOY;
            lx9(this);
            startupTimer = AppRuntime.AppHost.TimeoutInvoke(1.0, false, new EventHandler(OnStartupTimerTick), string.Empty, true);
        }

        /// <summary>
        /// Subscribes to WindowNotification; other code attaches its notification handlers
        /// through this method.
        /// </summary>
        public void dCAI(EventHandler<L2v.n22> handler)
        {
            WindowNotification += handler;
        }

        public void vCA9(EventHandler<L2v.n22> handler)
        {
            WindowNotification -= handler;
        }
    }
}
