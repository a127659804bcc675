/*
 * Abstract base for a window-hosted document that holds its window, workspace and view state. It
 * keeps one weak-event registry per lifecycle notification, fed by paired add and remove methods
 * or event accessors, and fires each one only through its private Raise helper. Startup runs from
 * a one-shot timer tick through RunStartup and then NLvG, in a fixed order of abstract and virtual
 * hooks with Load raised near the end. Until RunStartup sets isStarted, OnSplashPaint draws a
 * centred logo into the host window's bounds. Subclasses supply the abstract members, which the
 * startup sequence calls at set points.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace qsM
{
    public abstract partial class MsA : rVnT.aVnH
    {
        /// <summary>
        /// Returned by uHx and read by OnSplashPaint, which takes its bounds to centre the splash
        /// logo.
        /// </summary>
        private WUWq.GridDefinition hostWindow;
        private Nd3.FdY workspace;
        private Quaratia.Platform.Controls.Capabilities capabilities;
        private tA9I.jA9V layoutState;
        private readonly sOKS.GOKZ tracker;
        private readonly Dictionary<cOam.GOad, string> itemNames;
        private readonly Dictionary<cOam.GOad, IEnumerable<cOam.GOad>> itemChildren;
        private readonly global::Caching.LruCache<Guid, List<R1w1.D1wy>> pendingChangesById;
        private readonly global::Caching.LruCache<Guid, List<R1w1.D1wy>> appliedChangesById;
        private readonly Dictionary<string, oVno.pVnh> pagesByKey;
        private readonly YMms.mMmF startupMonitor;
        /// <summary>
        /// Subscribed through XLvJ and KLv2 and raised only by OnForwardedEvent, so handlers see
        /// this instance as sender rather than the original source.
        /// </summary>
        private readonly pIyO.SimpleWeakEvent forwardedHandlers;
        private readonly pIyO.SimpleWeakEvent loadHandlers;
        private readonly pIyO.SimpleWeakEvent readyHandlers;
        private readonly pIyO.SimpleWeakEvent shownHandlers;
        private readonly pIyO.SimpleWeakEvent changedHandlers;
        private readonly pIyO.SimpleWeakEvent savedHandlers;
        private readonly pIyO.SimpleWeakEvent openedHandlers;
        private readonly pIyO.SimpleWeakEvent activatedHandlers;
        private readonly lIy9.WeakEvent<O155.J15P> beforeCloseHandlers;
        private readonly pIyO.SimpleWeakEvent closedHandlers;
        private readonly lIy9.WeakEvent<I14L.g14q> messageHandlers;
        private readonly pIyO.SimpleWeakEvent deactivatedHandlers;
        private readonly pIyO.SimpleWeakEvent focusHandlers;
        private readonly pIyO.SimpleWeakEvent updatedHandlers;
        private readonly pIyO.SimpleWeakEvent closingHandlers;
        /// <summary>
        /// Non-null only until the first tick, because OnStartupTimerTick stops, disposes and
        /// clears it.
        /// </summary>
        private zUR5.xURP startupTimer;
        private Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType documentType;
        /// <summary>
        /// Set once by RunStartup; from then on OnSplashPaint returns without drawing.
        /// </summary>
        private bool isStarted;
        /// <summary>
        /// Only DLnw writes this, always to true, and kLnt reads it; nothing shown resets it to
        /// false.
        /// </summary>
        private bool closeRequested;
        private bool isSilent;
        public static readonly global::Geometry.Size2D OTZ;
        /// <summary>
        /// Read through EH1, which NLvG passes to QrUE during startup; it stays null unless THU was
        /// called first.
        /// </summary>
        private string startupPath;
        private static KUeR.rUeC sharedCache;
        private mLf.sLQ pendingOperation;
        private oVno.pVnh currentPage;
        private cVnn.aVnv currentView;
        private static readonly WeakReference<MsA> lastInstance;
        private oVnt.uVnw outline;
        protected h3W.r30 CTD;
        private readonly yVnf.pVnQ pageService;
        private readonly OMn7.VMnk messenger;
        private RL0.CLe clipboard;
        private readonly Jymw.IymE environment;
        private readonly SVWj.yVWH<aVnB.TVni> viewCollection;
        private readonly SVWj.yVWH<HVnm.dVnd> documentCollection;
        private readonly SVWj.yVWH<oVno.pVnh> pageCollection;
        private readonly TextFormatting.TextFormatController commandManager;
        private readonly BVe4.EVe5 renderer;
        private bool isInitialized;
        protected static bool GTz;
        private wORE.RORG primaryRegion;
        private wORE.RORG secondaryRegion;
        private readonly pIyO.SimpleWeakEvent refreshHandlers;
        private bool isDirty;
        private bool isBusy;
        private bool isReadOnly;
        private readonly zVPW.PVPe<cOam.GOad> selectedItems;
        private bool isSyncing;
        private bool isExporting;
        private bool isPublishing;
        private string lastMessage;
        private bool isTeamProject;
        private Guid projectId;

        protected abstract void PLva();

        protected abstract void nLv3();

        protected abstract void jLvk();

        public abstract void pLv7(Jymw.IymE environment);

        public abstract zVPW.PVPe<Guid> sLvC();

        public abstract void bLvR(object value);

        public abstract void DebugRunTestingSuite(string file);

        protected abstract string kLv6(string text);

        /// <summary>
        /// RunStartup calls this before every other startup step.
        /// </summary>
        protected abstract void wLvP();

        public abstract void SLv5(grNJ.ToolBoxPanel item, global::Geometry.Rect bounds, bool force = false, global::Quaratia.Geometry.Vector2D location = default);

        public abstract void fLv4(qc50.hc5e item, global::Geometry.Rect bounds);

        protected abstract void mLv8(string key, string value);

        public abstract Task FLnG();

        /// <summary>
        /// NLvG calls this right after Load handlers have run, inside the same callback scope.
        /// </summary>
        protected abstract void QLnm();

        public abstract fVnE.sVnG LLnv();

        public WUWq.GridDefinition uHx()
        {
            return hostWindow;
        }

        public void cHr(WUWq.GridDefinition value)
        {
            hostWindow = value;
        }

        /// <summary>
        /// Returns 1.0 unless a subclass overrides it.
        /// </summary>
        public virtual double ELvD()
        {
            return 1.0;
        }

        public Nd3.FdY NHN()
        {
            return workspace;
        }

        public void THc(Nd3.FdY value)
        {
            workspace = value;
        }

        public void XLvJ(EventHandler handler)
        {
            forwardedHandlers.Add(handler, true);
        }

        public void KLv2(EventHandler handler)
        {
            forwardedHandlers.Remove(handler);
        }

        /// <summary>
        /// Raised only through RaiseLoad, which NLvG calls once per startup run.
        /// </summary>
        public event EventHandler Load
        {
            add
            {
                loadHandlers.Add(value, true);
            }
            remove
            {
                loadHandlers.Remove(value);
            }
        }

        public void pLnx(EventHandler handler)
        {
            readyHandlers.Add(handler, true);
        }

        public void kLnr(EventHandler handler)
        {
            readyHandlers.Remove(handler);
        }

        public void qLng(EventHandler handler)
        {
            shownHandlers.Add(handler, true);
        }

        public void SLnN(EventHandler handler)
        {
            shownHandlers.Remove(handler);
        }

        public void NLnc(EventHandler handler)
        {
            changedHandlers.Add(handler, true);
        }

        public void YLnV(EventHandler handler)
        {
            changedHandlers.Remove(handler);
        }

        public void aLnI(EventHandler handler)
        {
            savedHandlers.Add(handler, true);
        }

        public void ALny(EventHandler handler)
        {
            savedHandlers.Remove(handler);
        }

        public void tLn1(EventHandler handler)
        {
            openedHandlers.Add(handler, true);
        }

        public void ELnU(EventHandler handler)
        {
            openedHandlers.Remove(handler);
        }

        public void oLnO(EventHandler handler)
        {
            activatedHandlers.Add(handler, true);
        }

        public void HLnA(EventHandler handler)
        {
            activatedHandlers.Remove(handler);
        }

        /// <summary>
        /// Each handler gets the same O155.J15P instance passed to RaiseBeforeClose.
        /// </summary>
        public event EventHandler<O155.J15P> BeforeClose
        {
            add
            {
                beforeCloseHandlers.Add(value, true);
            }
            remove
            {
                beforeCloseHandlers.Remove(value);
            }
        }

        public event EventHandler Closed
        {
            add
            {
                closedHandlers.Add(value, true);
            }
            remove
            {
                closedHandlers.Remove(value);
            }
        }

        public void fLns(EventHandler<I14L.g14q> handler)
        {
            messageHandlers.Add(handler, true);
        }

        public void mLn9(EventHandler<I14L.g14q> handler)
        {
            messageHandlers.Remove(handler);
        }

        public void IT1(EventHandler handler)
        {
            deactivatedHandlers.Add(handler, true);
        }

        public void GTU(EventHandler handler)
        {
            deactivatedHandlers.Remove(handler);
        }

        public void LLnH(EventHandler handler)
        {
            focusHandlers.Add(handler, true);
        }

        public void kLnT(EventHandler handler)
        {
            focusHandlers.Remove(handler);
        }

        public void DLnj(EventHandler handler)
        {
            updatedHandlers.Add(handler, true);
        }

        public void aLnb(EventHandler handler)
        {
            updatedHandlers.Remove(handler);
        }

        public void ELni(EventHandler handler)
        {
            closingHandlers.Add(handler, true);
        }

        public void cLnB(EventHandler handler)
        {
            closingHandlers.Remove(handler);
        }

        /// <summary>
        /// Drops the incoming sender and args and re-raises with this instance and a new EventArgs.
        /// </summary>
        private void OnForwardedEvent(object sender, EventArgs e)
        {
            forwardedHandlers.Raise(this, new EventArgs());
        }

        private void RaiseLoad(EventArgs e)
        {
            loadHandlers.Raise(this, e);
        }

        private void RaiseBeforeClose(O155.J15P e)
        {
            beforeCloseHandlers.Raise(this, e);
        }

        private void RaiseClosed(EventArgs e)
        {
            closedHandlers.Raise(this, e);
        }

        private void RaiseReady(EventArgs e)
        {
            readyHandlers.Raise(this, e);
        }

        private void RaiseChanged(EventArgs e)
        {
            changedHandlers.Raise(this, e);
        }

        private void RaiseSaved(EventArgs e)
        {
            savedHandlers.Raise(this, e);
        }

        private void RaiseOpened(EventArgs e)
        {
            openedHandlers.Raise(this, e);
        }

        private void RaiseActivated(EventArgs e)
        {
            activatedHandlers.Raise(this, e);
        }

        private void RaiseMessage(I14L.g14q e)
        {
            messageHandlers.Raise(this, e);
        }

        private void RaiseFocus(EventArgs e)
        {
            focusHandlers.Raise(this, e);
        }

        private void RaiseUpdated(EventArgs e)
        {
            updatedHandlers.Raise(this, e);
        }

        private void RaiseClosing(EventArgs e)
        {
            closingHandlers.Raise(this, e);
        }

        /// <summary>
        /// Empty virtual hook; subclasses may override it.
        /// </summary>
        protected virtual void pLnY()
        {
        }

        /// <summary>
        /// Paints the splash logo only while startup has not finished.
        /// </summary>
        private void OnSplashPaint(object sender, f1JK.i1Ju e)
        {
            if (isStarted)
            {
                return;
            }
            EAkj.xAkT logo;
            // When vUBR returns false the plain quaratia_2x asset is used, otherwise the dark_mode
            // variant.
            if (!gUig.yUir.Current.vUBR())
            {
                logo = pU1q.HU1M.quaratia_2x;
            }
            else
            {
                logo = pU1q.HU1M.quaratia_dark_mode_2x;
            }
            xAkU.PAk1 graphics = e.a1Jl();
            global::Geometry.Rect bounds = uHx().wO9U();
            global::Quaratia.Geometry.Vector2D center = bounds.Center;
            global::Geometry.Size2D size = logo.Size;
            // Subtracting half the logo size from the centre gives the top-left corner, e.g.
            // centre (400,300) with a 200x100 logo draws at (300,250), so the logo sits centred.
            graphics.bFg8(logo, center - size.ToPoint() / 2d);
        }

        /// <summary>
        /// The timer serves a single tick: startup runs first, then the timer is stopped, disposed
        /// and cleared.
        /// </summary>
        private void OnStartupTimerTick(object sender, EventArgs e)
        {
            RunStartup();
            startupTimer.Stop();
            startupTimer.Dispose();
            startupTimer = null;
        }

        /// <summary>
        /// Order matters: wLvP and NsZ run first, then startupMonitor.NFcC. Setting isStarted next
        /// stops the splash painting. After that come the tLn3 hook, yLeU with documentType,
        /// zHb().JLR(), L95 and NLvG. Any pending operation is disposed last, followed by
        /// HHM(null).
        /// </summary>
        private void RunStartup()
        {
            wLvP();
            NsZ();
            startupMonitor.NFcC();
            isStarted = true;
            tLn3();
            yLeU(documentType, false);
            zHb().JLR();
            L95();
            NLvG();
            // vHA may return null, so the null-conditional dispose skips the case where nothing is
            // pending.
            mLf.sLQ pending = vHA();
            pending?.Dispose();
            HHM(null);
        }

        /// <summary>
        /// MATS runs before the callback scope opens. Inside it Load is raised first, then QLnm,
        /// hsQ, QrUE with the startup path, and HAL; the tour popup and Vs7 follow only when their
        /// conditions hold.
        /// </summary>
        protected virtual void NLvG()
        {
            AATQ.QATo.MATS(true, true);
            // The delegate is built lazily and stored in cc.cln, so later calls reuse the same
            // instance.
            rVaK.dVau callback = cc.cln;
            if (callback == null)
            {
                callback = new rVaK.dVau(cc.clm.cmc);
                cc.cln = callback;
            }
            // The using block disposes the scope object when the block ends, even if a step inside
            // throws.
            using (new YVS5.dVSP(callback, null))
            {
                RaiseLoad(EventArgs.Empty);
                QLnm();
                hsQ();
                zHb().HFq().QrUE(EH1());
                tAU.EA1.HAL();
                // All three must hold: U16i on the G1pF value, mUHS true and bUHX false.
                if (global::Quaratia.Platform.PlatformEnumExtensions.U16i(B12G.C123.G1pF()) && yUsD.YUs7.mUHS() && !yUsD.YUs7.bUHX())
                {
                    psh(this);
                }
                if (yHt())
                {
                    Vs7();
                }
            }
        }

        /// <summary>
        /// Empty virtual hook; RunStartup calls it right after isStarted is set and before yLeU.
        /// </summary>
        protected virtual void tLn3()
        {
        }

        /// <summary>
        /// OnRefreshRequested only calls r91, while OnReloadRequested below calls r91 and then y9U.
        /// </summary>
        private void OnRefreshRequested(object sender, EventArgs e)
        {
            r91();
        }

        public void lLnE()
        {
        }

        /// <summary>
        /// Sets closeRequested to true; kLnt reports it.
        /// </summary>
        public void DLnw()
        {
            SetCloseRequested(true);
        }

        public bool kLnt()
        {
            return closeRequested;
        }

        private void SetCloseRequested(bool value)
        {
            closeRequested = value;
        }

        public void qLnd(bool value)
        {
            isSilent = value;
        }

        private bool IsSilent()
        {
            return isSilent;
        }

        private void OnReloadRequested(object sender, EventArgs e)
        {
            r91();
            y9U();
        }

        private void OnIgnoredEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Skips when Switch9 is set or the popup flag is already true. Otherwise the flag is set
        /// before the dialog object is created, so a later call does nothing even if that
        /// construction fails.
        /// </summary>
        public void psh(MsA owner)
        {
            if (DebugTools.DebugSettings.Switch9)
            {
                return;
            }
            if (yUsD.YUs7.HasShownTourPopUpDialog)
            {
                return;
            }
            yUsD.YUs7.HasShownTourPopUpDialog = true;
            // Stores a new vgXY built around owner in x3P.P36.NwS; NLvG passes this instance as
            // owner.
            x3P.P36.NwS = new GgX3.vgXY(owner);
        }

        /// <summary>
        /// Returns null until THU has stored a path.
        /// </summary>
        public string EH1()
        {
            return startupPath;
        }

        public void THU(string value)
        {
            startupPath = value;
        }
    }
}
