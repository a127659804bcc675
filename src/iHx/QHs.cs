/*
 * Hosts a diagram editor inside a four-row, one-column grid, with a tab manager, a notification
 * bar, the editor and a message panel stacked in that order. The parameterless constructor only
 * creates the shared collections and state. NgB then stores the client, builds the layout and
 * editor extensions, and subscribes to client, cache and appearance events, in that order. While
 * editing is suspended through f33, the first three rows are switched off and the message panel is
 * switched on. When the client closes, the global option and appearance handlers are detached
 * again.
 */
using System;
using System.Collections.Generic;

namespace iHx
{
    public partial class QHs : global::MelsaVan.Models.Grid.GridTrackSizeList,
        AXa.EXu, 
        Ipz.apm,
        gXH.XXd, 
        DxT6.rxTZ,
        uXQ.IMasterCacheEntry
    {
        /// <summary>
        /// Backing field for Client. It stays null until NgB assigns it, and InitializeLayout and
        /// SubscribeClientEvents dereference it.
        /// </summary>
        private hdw.Xdn client;
        public hdw.Xdn Client
        {
            get { return client; }
            set
            {
                client = value;
            }
        }
        /// <summary>
        /// Explicit interface view of Client. The getter hands back the typed client, and the
        /// setter casts back to hdw.Xdn, so any value set through the interface must convert to
        /// that type.
        /// </summary>
        Ppf.opO Ipz.apm.Client
        {
            get { return Client; }
            set
            {
                Client = (hdw.Xdn)value;
            }
        }
        /// <summary>
        /// Created once in the constructor and never replaced; JCQv returns this same instance to
        /// every caller.
        /// </summary>
        private readonly oxTW.exTD sharedState;
        public oxTW.exTD JCQv() { return sharedState; }
        private cdz.ldm notificationBar;

        /// <summary>
        /// Assigned through SetCommandExtension in InitializeLayout, before the other extensions
        /// are registered with the editor.
        /// </summary>
        private UKd.SKx commandExtension;
        public UKd.SKx J3q() { return commandExtension; }
        private void SetCommandExtension(UKd.SKx value)
        {
            commandExtension = value;
        }

        /// <summary>
        /// Built with both the editor and Client.DCA6(), and wired to OnCommandClicked before it is
        /// registered with the editor.
        /// </summary>
        private pM1.mM5 settingsExtension;

        private Quaratia.CrossPlatform.WindowlessControls.States.DynamicPanelToolbar auxiliaryExtension;

        /// <summary>
        /// Kept in a field so that its Bgx handler, attached in InitializeLayout, stays tied to
        /// this instance.
        /// </summary>
        private rK8.lKa notifyingExtension;

        private pMg.WMU baseExtension;

        private tSd.NSx secondExtension;

        private lMo.IMY thirdExtension;

        private qSj.OSC fourthExtension;

        private VJc.ProjectDocument auxiliaryView;

        private yFn.SFf attachedView;              
        
        private Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel;        

        private pxsC.gxsT attachedState;

        private YJv.oJ2 attachedModel;

        /// <summary>
        /// Set to true in the constructor's field initialization order only through ms7S's own
        /// logic; nothing in this part reads it.
        /// </summary>
        private bool stateFlag;        
        
        private yxTX.GxTp currentEntry;

        public yxTX.GxTp v1J;
        
        public yxTX.GxTp y1u;
        /// <summary>
        /// Null until InitializeLayout runs. FocusTarget, GetCache and N3a all dereference it, so
        /// calling them before NgB throws a NullReferenceException.
        /// </summary>
        private PM6.RMZ editor;
        public PM6.RMZ Editor
        {
            get { return editor; }
            private set
            {
                editor = value;
            }
        }
        public override GnV.JnP FocusTarget() { return Editor.FocusTarget(); } 
        public tn0.Vnt GetCache() { return Editor.OMpT(); } 
        public HSE.EditorTools N3a() { return Editor.xMjy(); } 
        private iqm.Gqw tabManager;
        public iqm.Gqw TabManager
        {
            get { return tabManager; }
            set
            {
                tabManager = value;
            }
        }
        /// <summary>
        /// Holds the last value applied by f33. The getter v3k reports it without side effects.
        /// </summary>
        private bool editingSuspended;
        public bool v3k() { return editingSuspended; }
        /// <summary>
        /// Switches between normal editing and suspended editing. It acts only when the requested
        /// state differs from the current one, so repeated calls with the same value do nothing.
        /// </summary>
        public void f33(bool a)
        {
            if (editingSuspended != a)
            {
                editingSuspended = a;
                // Every row toggle and the label change happen inside a single update scope, so
                // the layout changes once rather than after each Cstc call.
                using (BeginUpdateScope(true))
                {
                    if (a)
                    {
                        // Cstc is called with indices 0 to 3, the same positions the four controls
                        // take in the AddControls call: tab manager, notification bar, editor,
                        // message panel.
                        Cstc(0, false);
                        Cstc(1, false);
                        Cstc(2, false);
                        // The && short-circuits when rCA5() returns null, so Wm0P() is called only
                        // on a non-null result; each branch selects a different resource key for
                        // the prompt.
                        messageLabel.Text = Client.rCA5() != null && Client.rCA5().Wm0P() ? hVv.VV2.DT1g("LblClickContinueEdit") : hVv.VV2.DT1g("LblClickContinueEdit_NoGrp");
                        Cstc(3, true);
                    }
                    else
                    {
                        Cstc(0, true);
                        Cstc(1, true);
                        Cstc(2, true);
                        Cstc(3, false);
                    }
                }
            }
        }
        private V0H.TextLabel messageLabel;
        /// <summary>
        /// Requires Client to be set already, because the editor, the notification bar and the
        /// settings extension are all built from it.
        /// </summary>
        protected void InitializeLayout()
        {
            Editor = new PM6.RMZ(Client);
            TabManager = new iqm.Gqw();
            // The tab row's minimum height and current height both come from the current
            // appearance, so the tab row is pinned to that exact size.
            double tabHeight = norratra.HtN.Current.qvnP();
            TabManager.MinimumHeight = tabHeight;
            TabManager.Height = tabHeight;
            // Anchored on all sides but hidden at start; its fixed 26-unit height applies only
            // when it is shown.
            notificationBar = new cdz.ldm(Client) { Anchor = Quaratia.Platform.Position.All, Visible = false };
            notificationBar.MinimumHeight = 26d;
            notificationBar.Height = 26d;
            notificationBar.MouseDown += new System.EventHandler<QvZ.Sv4>(OnNotificationBarClicked);
            Tto.JnPProvider messagePanel = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(global::Quaratia.RectD));
            messagePanel.tCsB("tap0");
            messageLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
                { Font = norratra.HtN.Current.BvNx() };
            messageLabel.SetStyleName("progressLabel");
            messagePanel.Content = messageLabel;
            // There are four row tracks, one for each control added below. The first two fit their
            // content, and the editor and message panel rows share the remaining space equally.
            nshJ(new List<global::MelsaVan.Models.Grid.GridTrackSize> { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            List<global::MelsaVan.Models.Grid.GridTrackSize> columns = new List<global::MelsaVan.Models.Grid.GridTrackSize>();
            columns.Add(global::MelsaVan.Models.Grid.GridTrackSize.OneProportion);
            Oshq(columns);
            // The array order sets each control's row and also defines the indices that f33 passes
            // to Cstc.
            AddControls(new GnV.JnP[]
            {
                TabManager,
                notificationBar,
                Editor,
                messagePanel
            });
            // The message panel row starts off, so a freshly built view shows the tab,
            // notification and editor rows only.
            Cstc(3, false);
            // The command extension is created and registered before the others, and each
            // extension is built around the same editor and then attached to it with JMnL.
            SetCommandExtension(new UKd.SKx(Editor));
            Editor.JMnL(J3q());
            settingsExtension = new pM1.mM5(Editor, Client.DCA6());
            settingsExtension.Yy0e(new System.EventHandler(OnCommandClicked));
            Editor.JMnL(settingsExtension);
            auxiliaryExtension = new Quaratia.CrossPlatform.WindowlessControls.States.DynamicPanelToolbar(Editor);
            Editor.JMnL(auxiliaryExtension);
            Editor.JMnL(new KKc.DKB(Editor));
            Editor.JMnL(new KKj.BKC(Editor));
            notifyingExtension = new rK8.lKa(Editor);
            notifyingExtension.Ey3k(new System.EventHandler(Bgx));
            Editor.JMnL(notifyingExtension);
            baseExtension = new pMg.WMU(Editor);
            Editor.JMnL(baseExtension);
            secondExtension = new tSd.NSx(Editor);
            Editor.JMnL(secondExtension);
            thirdExtension = new lMo.IMY(Editor);
            Editor.JMnL(thirdExtension);
            fourthExtension = new qSj.OSC(Editor, true);
            Editor.JMnL(fourthExtension);
            // These subscriptions need the editor to exist, which is why they come after the
            // extensions are registered.
            Editor.MMzC(new System.EventHandler<mS1.DiagramObjectEventArgs>(LP8));
            Editor.AddHandlerThree(new System.EventHandler(TP9));
            Editor.eMzd(new System.EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>>(Akp));
            Editor.qMzF(new System.EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Objects.Repeater>>(lkX));
            Editor.hMzf(new System.EventHandler(OnSelectionChanged));
            // This is the one subscription here made on the client's command set rather than on
            // the editor itself.
            Client.DCA6().UpdateEditors.Info.uW9Q(new System.EventHandler(OnEditorUpdated));
            Editor.AddHandlerTwo(new System.EventHandler(OnCapabilitiesChanged));
            N3a().FirstTool.zygp(pdN.Yd3.yBC);
            mga();
            ggf();
            CgU();
            F3K().eWdI(true);
            m3G().eWdI(true);
            c3I().eWdI(true);
            E3Z().eWdI(true);
            X3b().eWdI(true);
            // Web and print layout are set as opposites: if ShowPrintGuides is true, PrintLayout
            // becomes true and WebLayout becomes false, and vice versa.
            Client.DCA6().WebLayout.Info.Value = !Editor.ShowPrintGuides;
            Client.DCA6().PrintLayout.Info.Value = Editor.ShowPrintGuides;
            // Copies each of the editor's current view settings into the matching global option,
            // so those options start out in sync with this editor.
            uxCs.jxTz.MaskHiddenObjects.Info.Value = Editor.MaskHiddenObjects;
            uxCs.jxTz.MaskMasters.Info.Value = Editor.MaskMasters;
            uxCs.jxTz.MaskDynamicPanels.Info.Value = Editor.MaskDynamicPanels;
            uxCs.jxTz.MaskRepeaters.Info.Value = Editor.MaskRepeaters;
            uxCs.jxTz.MaskHyperlinks.Info.Value = Editor.MaskHyperlinks;
            uxCs.jxTz.MaskImageMaps.Info.Value = Editor.MaskImageMaps;
            uxCs.jxTz.ShowFootnotes.Info.Value = Editor.GetShowFootnotes();
            uxCs.jxTz.ShowHalo.Info.Value = Editor.ShowHalo;
            uxCs.jxTz.ShowLocSizeTooltip.Info.Value = Editor.ShowLocSizeTooltip;
            uxCs.jxTz.ShowBackgroundStyles.Info.Value = Editor.ShowBackgroundStyles;
            uxCs.jxTz.ShowRulers.Info.Value = Editor.ShowRulers;
            uxCs.jxTz.ShowGrid.Info.Value = Editor.ShowGrid;
            uxCs.jxTz.SnapToGrid.Info.Value = Editor.SnapToGrid;
            uxCs.jxTz.ShowGlobalGuides.Info.Value = Editor.ShowGlobalGuides;
            uxCs.jxTz.ShowPageGuides.Info.Value = Editor.ShowPageGuides;
            uxCs.jxTz.ShowAdaptiveGuides.Info.Value = Editor.ShowAdaptiveGuides;
            uxCs.jxTz.ShowPrintGuides.Info.Value = Editor.ShowPrintGuides;
            uxCs.jxTz.LockGuides.Info.Value = Editor.LockGuides;
            uxCs.jxTz.RenderGuidesInBack.Info.Value = Editor.RenderGuidesInBack;
            uxCs.jxTz.ShowGuideLocations.Info.Value = Editor.ShowGuideLocations;
            uxCs.jxTz.SnapToGuides.Info.Value = Editor.SnapToGuides;
            uxCs.jxTz.SnapToObjects.Info.Value = Editor.SnapToObjects;
            APo();
        }
        /// <summary>
        /// Repaints the view and then notifies the client whenever the global appearance changes.
        /// </summary>
        private void OnAppearanceChanged(object sender, System.EventArgs e) { Invalidate(true, false); Client.lRm(); }
        /// <summary>
        /// Both cache events subscribed in NgB end up here, and Clear hands this view back to
        /// Client.cRS.
        /// </summary>
        private void OnEditorStateChanged(object sender, System.EventArgs e) { Clear(); }        
        
        /// <summary>
        /// Created empty in the constructor and never reassigned.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, SxTg.ExTU> entriesByKey;
        private readonly System.Collections.Generic.Dictionary<QHs.ItemType, System.Collections.Generic.List<mxTP.VxTl>> itemsByType;
        private readonly System.Collections.Generic.List<mxTP.VxTl> allItems;
        
        private System.EventHandler stateChanged;
        
        private bool flagA;
        
        private bool flagB;
        
        private bool flagC;

        public void Clear() { Client.cRS(this); }
        
        private bool flagD;
        
        private bool flagE;

        /// <summary>
        /// Entry point for a new client. The order matters: the client is stored first, the layout
        /// and extensions are built next, and only then are events subscribed, because
        /// SubscribeClientEvents and GetCache() both need the editor and tab manager to exist.
        /// </summary>
        public void NgB(hdw.Xdn a)
        {            
            Client = a;
            InitializeLayout();
            SubscribeClientEvents();
            GetCache().fs2p(new System.EventHandler(OnEditorStateChanged));
            GetCache().Cs2b(new System.EventHandler(OnEditorStateChanged));
            norratra.HtN.Current.Svn5(new System.EventHandler(OnAppearanceChanged));
        }

        /// <summary>
        /// A mouse press anywhere on the notification bar forwards straight to the client.
        /// </summary>
        private void OnNotificationBarClicked(object sender, QvZ.Sv4 e)
        {
            Client.ECA2();
        }

        /// <summary>
        /// Attaches handlers to the client, its sub-objects and its commands, then passes the
        /// client to the tab manager. It must run after InitializeLayout, since the final call uses
        /// TabManager.
        /// </summary>
        private void SubscribeClientEvents()
        {
            Client.YCvy(new System.EventHandler(LgX));
            Client.yCvh(new System.EventHandler(sgj));
            Client.gCvO(new System.EventHandler(PgA));
            Client.dCAI(new System.EventHandler<L2v.n22>(sk8));
            Client.PCAU().X09V(new System.EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(PkU));
            // OnClientClosed is the cleanup point that pairs with the subscriptions made in NgB.
            Client.Closed += new System.EventHandler(OnClientClosed);
            Client.VCAy().WTvR(new eX5.VXg(f3T));
            Client.VCAy().uTvi(new zXI.kX1(h30));
            Client.PCAU().Team.GvBJ(new System.EventHandler<Quaratia.Team.TeamPackageActionsEventArgs>(xg6));
            Client.Controller.eWDr(new System.EventHandler(OnEditorChanged));
            Client.Controller.gWDA(new System.EventHandler<uv8.Tvu<Quaratia.Constants.PName>>(OnPropertiesChanged));
            // Each print or export command on the client gets its own handler here.
            Client.DCA6().PrintSetup.Info.uW9Q(new System.EventHandler(PrintSetup));
            Client.DCA6().PrintOuterObject.Info.uW9Q(new System.EventHandler(TPG));
            Client.DCA6().ExportToImageOuterObject.Info.uW9Q(new System.EventHandler(OnExportImage));
            Client.DCA6().PrintDocument.Info.uW9Q(new System.EventHandler(JPE));
            Client.DCA6().ExportToImageDocument.Info.uW9Q(new System.EventHandler(OnExportAllImages));
            TabManager.ht3Q(Client);
        }

        /// <summary>
        /// Detaches one handler from each of the global view options, and the appearance handler
        /// that NgB attached.
        /// </summary>
        private void OnClientClosed(object sender, System.EventArgs e)
        {
            uxCs.jxTz.MaskHiddenObjects.Info.yW9G(new System.EventHandler(Rk2));
            uxCs.jxTz.MaskMasters.Info.yW9G(new System.EventHandler(Vkf));
            uxCs.jxTz.MaskDynamicPanels.Info.yW9G(new System.EventHandler(mk5));
            uxCs.jxTz.MaskRepeaters.Info.yW9G(new System.EventHandler(fke));
            uxCs.jxTz.MaskHyperlinks.Info.yW9G(new System.EventHandler(Dkc));
            uxCs.jxTz.MaskImageMaps.Info.yW9G(new System.EventHandler(FkN));
            uxCs.jxTz.ShowFootnotes.Info.yW9G(new System.EventHandler(xkH));
            uxCs.jxTz.ShowHalo.Info.yW9G(new System.EventHandler(wkF));
            uxCs.jxTz.ShowLocSizeTooltip.Info.yW9G(new System.EventHandler(tkV));
            uxCs.jxTz.ShowBackgroundStyles.Info.yW9G(new System.EventHandler(GkS));
            uxCs.jxTz.ShowRulers.Info.yW9G(new System.EventHandler(UPB));
            uxCs.jxTz.ShowGrid.Info.yW9G(new System.EventHandler(hPJ));
            uxCs.jxTz.SnapToGrid.Info.yW9G(new System.EventHandler(CPu));
            uxCs.jxTz.ShowGlobalGuides.Info.yW9G(new System.EventHandler(bP4));
            uxCs.jxTz.ShowPageGuides.Info.yW9G(new System.EventHandler(XPO));
            uxCs.jxTz.ShowAdaptiveGuides.Info.yW9G(new System.EventHandler(vPR));
            uxCs.jxTz.ShowPrintGuides.Info.yW9G(new System.EventHandler(QPx));
            uxCs.jxTz.LockGuides.Info.yW9G(new System.EventHandler(APa));
            uxCs.jxTz.SnapToGuides.Info.yW9G(new System.EventHandler(EPi));
            uxCs.jxTz.RenderGuidesInBack.Info.yW9G(new System.EventHandler(MPg));
            uxCs.jxTz.SnapToObjects.Info.yW9G(new System.EventHandler(gP3));
            uxCs.jxTz.ShowGuideLocations.Info.yW9G(new System.EventHandler(aPP));
            // This call undoes the appearance subscription made at the end of NgB.
            norratra.HtN.Current.Uvne(new System.EventHandler(OnAppearanceChanged));
        }

        /// <summary>
        /// These seven entry lists are not initialized by the constructor, so they stay null until
        /// some other code assigns them.
        /// </summary>
        private System.Collections.Generic.List<jxTc.fxTB> firstEntries;
        private System.Collections.Generic.List<jxTc.fxTB> secondEntries;
        private System.Collections.Generic.List<jxTc.fxTB> thirdEntries;
        private System.Collections.Generic.List<jxTc.fxTB> fourthEntries;
        private System.Collections.Generic.List<jxTc.fxTB> fifthEntries;
        private System.Collections.Generic.List<jxTc.fxTB> sixthEntries;
        private System.Collections.Generic.List<jxTc.fxTB> seventhEntries;

        /// <summary>
        /// These static arrays are marked readonly, so only the static initializer can assign them;
        /// the second group, without readonly, can be reassigned later.
        /// </summary>
        private static readonly string[] firstNames;

        private static readonly string[] firstLabels;

        private static readonly int[] firstValues;
        
        private static string[] secondNames; 

        private static string[] secondLabels;

        private static ox7b.IImage[] secondItems;

        private static readonly string[] thirdNames;

        private static readonly string[] thirdLabels;

        private static readonly ox7b.IImage[] thirdItems;

        private static readonly string[] fourthNames;

        private static readonly string[] fourthLabels;

        private static readonly ox7b.IImage[] fourthItems;

        private static readonly string[] fifthNames;

        private static readonly string[] fifthLabels;

        private static readonly ox7b.IImage[] fifthItems;

        /// <summary>
        /// Builds only the collections and shared state. The layout, the editor and every
        /// subscription wait until NgB is called with a client.
        /// </summary>
        public QHs()
        {
            VxDz.txDm.oWct5B();
            // These lookup collections are created before ms7S runs, so they already exist if that
            // call reaches them.
            entriesByKey = new System.Collections.Generic.Dictionary<string, SxTg.ExTU>();
            itemsByType = new System.Collections.Generic.Dictionary<QHs.ItemType, System.Collections.Generic.List<mxTP.VxTl>>();
            allItems = new System.Collections.Generic.List<mxTP.VxTl>();
            sharedState = new oxTW.exTD();            
            ms7S(true);
        }       

        /// <summary>
        /// This internal static field is shared by every instance of the class, and this part never
        /// assigns it.
        /// </summary>
        internal static QHs q7w;
    }
}
