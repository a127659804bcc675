/*
 * Hosts two interaction views, Kthr for the widgets passed in by pCPh and ithp for the page, and
 * lets only one show at a time. ICPH and wCPb switch between them and keep activeView and
 * activeTree pointing at the shown view and its tree. Refresh, copy, cut, paste, insert-link and
 * start-interaction requests are all routed to that tree, or to whichever tree holds focus. KCMP
 * must run first, because it calls othg, which builds both views and subscribes every client
 * handler. Search matches on labels select their widget, and document or client resets clear the
 * page view's Target.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform;

namespace A7P
{
    public partial class H7l : Q76.e7Z
    {
        /// <summary>
        /// Built in othg, which also wires its mouse and selection handlers. pCPh fills its
        /// Widgets, and ICPH shows it.
        /// </summary>
        public hGr.jGI Kthr;

        /// <summary>
        /// Created hidden in othg and added as a control there. It only becomes visible through
        /// wCPb.
        /// </summary>
        public vuV.ruP ithp;

        /// <summary>
        /// Compared by reference with ithp and Kthr. It stays null until ICPH or wCPb first runs,
        /// so until then OnRefreshRequested refreshes neither tree.
        /// </summary>
        GnV.JnP activeView;

        /// <summary>
        /// The tree of the shown view, set together with activeView. UpdateCurrentContext and Ith2
        /// treat null as having no current tree.
        /// </summary>
        global::Interactions.UIComponents.InteractionPanel activeTree;

        /// <summary>
        /// zGS reports whether this static is null, and OG5 returns it.
        /// </summary>
        internal static H7l KGP;

        public override ToolBoxContext FCMQ()
        {
            return ToolBoxContext.ObjectDrilldown;
        }

        public override string UCMM()
        {
            return wxDc.FxDB.bJku(7916);
        }

        public override int XCM2()
        {
            return 300;
        }

        public override void uCMR()
        {
        }

        /// <summary>
        /// othg must run before the refresh subscription, since OnRefreshRequested reads the views
        /// it creates. Dispose removes this same handler.
        /// </summary>
        public override void KCMP()
        {
            othg();
            norratra.HtN.Current.Svn5(OnRefreshRequested);
        }

        /// <summary>
        /// Only the tree of the shown view is refreshed. A refresh raised before any view switch
        /// does nothing.
        /// </summary>
        void OnRefreshRequested(
            object sender, EventArgs e)
        {
            if(activeView == ithp)
            {
                ithp.UtZl().InteractionTree.QCRL();
            }
            else if(activeView == Kthr)
            {
                Kthr.qtA6().InteractionTree.QCRL();
            }
        }

        public override string kCPG()
        {
            return hVv.VV2.DT1g(wxDc.FxDB.bJku(36578));
        }

        /// <summary>
        /// Subscriptions are made before base.KCMP runs. The call goes to the base version, so it
        /// does not recurse back into othg. Afterwards one track-size list goes to nshJ and one to
        /// Oshq, and ithp is added, still hidden.
        /// </summary>
        protected void othg()
        {
            Kthr = new hGr.jGI(Client);
            Kthr.FtAp().MouseDown += RzP;
            Kthr.qtA6().ScrollArea.Bs2S(OnWidgetTreeMouseDown);
            Kthr.qtA6().InteractionTree.Et7q(OnTreeSelectionChanged);
            Kthr.WidgetsChanged += OnWidgetPanelChanged;
            Client.DCA6().PWH1().Info.uW9Q(OnShowWidgetInteractions);
            Client.DCA6().InsertLink.Info.uW9Q(OnInsertLink);
            Client.DCA6().StartInteraction.Info.uW9Q(OnStartInteraction);
            ithp = new vuV.ruP(Client) {
                Visible = false
            };
            ithp.UtZl().ScrollArea.Bs2S(OnPageTreeMouseDown);
            ithp.UtZl().InteractionTree.Et7q(OnTreeSelectionChanged);
            ithp.xtZ5(OnPagePanelChanged);
            Client.DCA6().ShowPageInteractionsEditor.Info.uW9Q(ShowPageInteractionsEditor);
            Client.VCAy().WTvR(jtho);
            Client.VCAy().uTvi(OnReplaceRequested);
            Client.YCvy(OnClientReset);
            Client.DCA6().SyncOuterObject.Info.uW9Q(fCPO);
            Client.PCAU().o095(OnDocumentChanged);
            base.KCMP();
            // Each list holds a single OneProportion entry.
            List<global::MelsaVan.Models.Grid.GridTrackSize> firstKinds = new List<global::MelsaVan.Models.Grid.GridTrackSize>();
            firstKinds.Add(global::MelsaVan.Models.Grid.GridTrackSize.OneProportion);
            nshJ(firstKinds);
            List<global::MelsaVan.Models.Grid.GridTrackSize> secondKinds = new List<global::MelsaVan.Models.Grid.GridTrackSize>();
            secondKinds.Add(global::MelsaVan.Models.Grid.GridTrackSize.OneProportion);
            Oshq(secondKinds);
            AddControl(ithp, true);
        }

        /// <summary>
        /// The refresh handler is removed before anything is torn down. Each view is disposed only
        /// when its Ls7z() returns false.
        /// </summary>
        public override void Dispose()
        {
            norratra.HtN.Current.Uvne(OnRefreshRequested);
            base.Dispose();
            if(!ithp.Ls7z())
                ithp.Dispose();
            if(!Kthr.Ls7z())
                Kthr.Dispose();
        }

        void OnStartInteraction(
            object sender, EventArgs e)
        {
            Client.fxV().oCvv(wxDc.FxDB.bJku(7916));
            activeTree.FocusInteractionTree();
        }

        /// <summary>
        /// Hits are tested in a fixed order: the insert-link suggestion, then a widget-tree item,
        /// then the area matched by qtp2. Anything left over falls to Pzk.
        /// </summary>
        void OnWidgetTreeMouseDown(
            object sender, QvZ.Sv4 e)
        {
            // Insert-link mode takes priority: a press inside the InsertLinkSuggestion bounds is routed to
            // the link target and returns before the widget tree or style tree sees it.
            if(Client.DCA6().InsertLink.gWdE() && Kthr.qtA6().InsertLinkSuggestionVisible)
            {
                gxqi.Qxqy bounds = Kthr.qtA6().InsertLinkSuggestion.HostBounds;
                if(bounds.Contains(e.Location))
                {
                    cCDj(Kthr.qtA6().ScrollArea);
                    Client.XCAQ(this);
                    uxCs.jxTz.XWN8 = wCDK();
                    return;
                }
            }
            if(Kthr.Visible && Kthr.qtA6().ContainsItem(e.Location))
            {
                // Item hits and qtp2 hits both go to fCP3, differing only in the HandlingType they
                // pass.
                fCP3((tn0.Vnt)sender, L2v.n22.HandlingType.SkipWidgetIxTreeView);
                return;
            }
            if(Kthr.Visible && Kthr.qtp2(e.Location))
            {
                fCP3((tn0.Vnt)sender, L2v.n22.HandlingType.SkipIxStyleTreeView);
                return;
            }
            Pzk(sender, e);
        }

        void OnPageTreeMouseDown(
            object sender, QvZ.Sv4 e)
        {
            if(ithp.Visible && ithp.UtZl().ContainsItem(e.Location))
            {
                fCP3((tn0.Vnt)sender, L2v.n22.HandlingType.SkipPageIxTreeView);
                return;
            }
            Pzk(sender, e);
        }

        protected override void fCPO(
            object sender, EventArgs e)
        {
            base.fCPO(sender, e);
            UpdateCurrentContext();
        }

        /// <summary>
        /// Together with the two predicates below, this decides which tree Copy, Cut and Paste act
        /// on.
        /// </summary>
        bool WidgetTreeHasFocus()
        {
            return Client.cCAR(Kthr.qtA6().InteractionTree);
        }

        bool StyleTreeHasFocus()
        {
            return Kthr.xtpf();
        }

        bool PageTreeHasFocus()
        {
            return Client.cCAR(ithp.UtZl().InteractionTree);
        }

        /// <summary>
        /// Because this is always false, JCQF and BCQc return true only while one of the three
        /// trees has focus.
        /// </summary>
        bool DefaultEditState()
        {
            return false;
        }

        /// <summary>
        /// The checks run widget tree, then style tree, then page tree, and the first tree with
        /// focus wins. With no tree focused, nothing happens.
        /// </summary>
        public override void Copy()
        {
            if(WidgetTreeHasFocus())
                Kthr.qtA6().InteractionTree.ph0F();
            else if(StyleTreeHasFocus())
                Kthr.atAA().Rtrc();
            else if(PageTreeHasFocus())
                ithp.UtZl().InteractionTree.ph0F();
        }

        public override void Paste()
        {
            if(WidgetTreeHasFocus())
                Kthr.qtA6().InteractionTree.Hh02(null, false);
            else if(StyleTreeHasFocus())
                Kthr.atAA().ltrN();
            else if(PageTreeHasFocus())
                ithp.UtZl().InteractionTree.Hh02(null, false);
        }

        public override void Cut()
        {
            if(WidgetTreeHasFocus())
                Kthr.qtA6().InteractionTree.ah09();
            else if(StyleTreeHasFocus())
                Kthr.atAA().utrf();
            else if(PageTreeHasFocus())
                ithp.UtZl().InteractionTree.ah09();
        }

        /// <summary>
        /// Uses the same three focus checks as BCQc, in a slightly different order. Either order
        /// gives the same result, because each check returns true on its own.
        /// </summary>
        public override bool JCQF()
        {
            if(WidgetTreeHasFocus())
                return true;
            if(PageTreeHasFocus())
                return true;
            if(StyleTreeHasFocus())
                return true;
            return DefaultEditState();
        }

        public override bool BCQc()
        {
            if(WidgetTreeHasFocus())
                return true;
            if(PageTreeHasFocus())
                return true;
            if(StyleTreeHasFocus())
                return true;
            return DefaultEditState();
        }

        void OnInsertLink(
            object sender, EventArgs e)
        {
            // The link is built from Client.lCAh().Vmsi(). uh0o chooses both the target and the
            // action from the link.
            InlineLink link = new InlineLink(Client.lCAh().Vmsi());
            IxAction action;
            IFe.lFK target = uTC.ETT.uh0o(link.jCaS(), Client, out action);
            // Only when a target is found is the link inserted, the edit ended, the link selected,
            // and the action handed to the active tree. Otherwise nothing changes.
            if(pxsC.gxsT.op_Inequality(target, null))
            {
                link.IxMap = target;
                Client.Editor.vMLB().TC1d(link, null);
                Client.Editor.EndEdit(true);
                Client.Editor.SelectOnlyObject(link, false, false);
                Client.Editor.uMru(link);
                activeTree.InteractionTree.jC6z(action, null, true);
            }
        }

        /// <summary>
        /// The chosen edit goes to nCA0().OCQ5 first, so the context name read afterwards reflects
        /// the new selection.
        /// </summary>
        void OnTreeSelectionChanged(
            object sender, S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase> e)
        {
            Client.nCA0().OCQ5(e.Value, false);
            UpdateCurrentContext();
        }

        /// <summary>
        /// The active tree's fhvG() is compared with rC29(). tCsB and Invalidate run only when the
        /// two differ, so repeated calls with no change cost nothing.
        /// </summary>
        void UpdateCurrentContext()
        {
            string currentName = (activeTree == null) ? (null) :
            (activeTree.InteractionTree.fhvG());

            if(rC29() != currentName)
            {
                tCsB(currentName);
                Invalidate(false, false);
            }
        }

        protected override void JCPx(
            object sender, EventArgs e)
        {
            base.JCPx(sender, e);
            UpdateCurrentContext();
            pthl();
        }

        /// <summary>
        /// After the widgets are assigned, the row holding FtAp() is fitted to them.
        /// </summary>
        protected override void pCPh(
            List<YJv.oJ2> widgets)
        {
            Kthr.Widgets = widgets;
            Kthr.GetRow(Kthr.FtAp()).Fit();
        }

        protected override void vCPd()
        {
        }

        /// <summary>
        /// Changes in both views end up in pthl, which raises eza with EventArgs.Empty.
        /// </summary>
        void OnWidgetPanelChanged(
            object sender, EventArgs e)
        {
            pthl();
        }

        void OnPagePanelChanged(
            object sender, EventArgs e)
        {
            pthl();
        }

        public override bool nCPE()
        {
            return HasInteractions();
        }

        public override void rCPy(bool value)
        {
            base.rCPy(value);
        }

        /// <summary>
        /// The page view is checked first. It counts as having interactions only while visible,
        /// with a non-null Target that fails N0Km() and has at least one tree entry.
        /// </summary>
        bool HasInteractions()
        {
            if(ithp != null && ithp.Visible
                && pxsC.gxsT.op_Inequality(ithp.UtZl().Target, null)
                && !ithp.UtZl().Target.N0Km()
                && ithp.UtZl().Target.Tree.GetChildrenCount() > 0)
                return true;
            // The widget view is checked only when the page view did not already return true.
            if(Kthr == null || !Kthr.Visible)
                return false;
            if(!pxsC.gxsT.op_Inequality(Kthr.qtA6().Target, null))
                return false;
            if(Kthr.qtA6().Target.N0Km())
                return false;
            IEnumerable<IxEvent> events = Kthr.qtA6().Target.T0qF();
            // Events whose EventType satisfies kNG.oN8.nTDC are excluded before WTqi decides the
            // result.
            return Wgh.zgc.WTqi<IxEvent>(events, ixEvent => !kNG.oN8.nTDC(ixEvent.EventType));
        }

        public void pthl()
        {
            eza(EventArgs.Empty);
        }

        /// <summary>
        /// A client reset and a document change both clear the page view's Target. It has to be
        /// chosen again before the page view can report interactions.
        /// </summary>
        void OnClientReset(
            object sender, EventArgs e)
        {
            ithp.UtZl().Target = null;
        }

        void OnChangeRaised(
            object sender, EventArgs e)
        {
            eza(EventArgs.Empty);
        }

        void OnDocumentChanged(
            object sender, EventArgs e)
        {
            ithp.UtZl().Target = null;
        }

        void ReplaceReference(
            Guid oldId, Guid newId)
        {
            Client.Ixc().I3M(oldId, newId);
        }

        /// <summary>
        /// The diagram comes from cCAx() directly, or from the Diagram of a yFn.SFf. The flattened
        /// objects are scanned, and the first one whose EmsJ() equals id is returned. The result is
        /// null when there is no diagram or no match.
        /// </summary>
        YJv.oJ2 FindWidget(
            Guid id)
        {
            pJE.tJh diagram = Client.cCAx() as pJE.tJh;
            if(pxsC.gxsT.op_Equality(diagram, null) && Client.cCAx() is yFn.SFf)
            {
                diagram = ((yFn.SFf)Client.cCAx()).Diagram;
            }
            if(pxsC.gxsT.op_Inequality(diagram, null))
            {
                foreach(YJv.oJ2 widget in LJz.DiagramObjectExtensions.FlattenObjects(diagram.DiagramObjects, true, true,
                false, true, false, false, null))
                {
                    if(widget.EmsJ() == id)
                        return widget;
                }
            }
            return null;
        }

        void SelectWidget(
            YJv.oJ2 widget)
        {
            // The widget passes through Q0sL before the comparison. RCAO is then skipped when the
            // result is already the current lCAh() object.
            widget = rJw.PJn.Q0sL(widget, false);
            if(pxsC.gxsT.op_Inequality(Client.lCAh(), widget))
                Client.RCAO(widget);
        }

        /// <summary>
        /// Only label matches are handled. The panel is brought forward and the source widget
        /// selected before FtAp().Replace gets the match's start, length and replacement text.
        /// </summary>
        void OnReplaceRequested(
            object sender, NXU.cXX e)
        {
            SearchMatches.SearchMatchInfo match = e.YT0U().GetMatch();
            if(match.GetMatchType() != Quaratia.Component.SearchMatchType.Label)
                return;
            Client.fxV().oCvv(this, false);
            SelectWidget((YJv.oJ2)match.GetSource());
            Kthr.FtAp().Replace(match.GetStart(), match.GetLength(), e.YT0U().GetText());
        }

        /// <summary>
        /// A label match found by the search brings the panel forward and selects its widget, as
        /// OnReplaceRequested does before it replaces the text; other matches are left alone.
        /// </summary>
        void jtho(
            object sender, SearchEvents.SearchMatchEventArgs e)
        {
            SearchMatches.SearchMatchInfo match = e.MatchInfo;
            if(!match.Label())
                return;
            Client.fxV().oCvv(this, false);
            SelectWidget((YJv.oJ2)match.GetSource());
        }

        void OnShowWidgetInteractions(
            object sender, EventArgs e)
        {
            ShowWidgetInteractions(false);
        }

        void ShowWidgetInteractions(
            bool force = false)
        {
            ICPH(true);
        }

        void OnShowWidgetPanel(
            object sender, EventArgs e)
        {
            ShowWidgetPanel(false);
        }

        private void ShowPageInteractionsEditor(object sender, EventArgs e)
        {
            wCPb();
        }

        void ShowWidgetPanel(
            bool force = false)
        {
            ICPH(true);
        }

        /// <summary>
        /// Does nothing without an active tree. Otherwise the tree is refreshed with QCRL, and fMEb
        /// runs only when rhvf is set.
        /// </summary>
        public void Ith2()
        {
            if(activeTree == null)
                return;
            uTC.ETT tree = activeTree.InteractionTree;
            tree.QCRL();
            Hbg.AbU editor = tree.rhvf;
            if(editor != null)
                editor.fMEb();
        }

        /// <summary>
        /// Returns at once when the page view is already shown. Otherwise Kthr goes to cC2p, ithp
        /// is added and shown, the active fields are switched, and Ith2 refreshes the new tree.
        /// </summary>
        protected override void wCPb()
        {
            if(activeView == ithp)
                return;
            cC2p(Kthr);
            AddControl(ithp, true);
            Kthr.Visible = false;
            ithp.Visible = true;
            activeView = ithp;
            // The outgoing tree is given null Targets before the active tree changes.
            if(activeTree != null)
                activeTree.Targets = null;
            activeTree = ithp.UtZl();
            Ith2();
        }

        /// <summary>
        /// Mirrors wCPb for the widget view, with two differences. The outgoing tree gets
        /// RC6d().XhmL() instead of null Targets, and no Ith2 refresh follows.
        /// </summary>
        protected override void ICPH(
            bool activate = true)
        {
            if(activeView == Kthr)
                return;
            cC2p(ithp);
            AddControl(Kthr, true);
            ithp.Visible = false;
            Kthr.Visible = true;
            activeView = Kthr;
            if(activeTree != null)
                activeTree.InteractionTree.RC6d().XhmL();
            activeTree = Kthr.qtA6();
        }

        /// <summary>
        /// The type tests run in order, and the first match picks the string key. A null object
        /// gives an empty string, yYd.cYx and PanelState share key 36664, and any other type uses
        /// key 36712.
        /// </summary>
        string GetContextTitle()
        {
            if(pxsC.gxsT.op_Equality(Client.cCAx(), null))
                return "";
            if(Client.cCAx() is zYA.yYH)
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(36644));
            if(Client.cCAx() is yYd.cYx)
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(36664));
            if(Client.cCAx() is global::Quaratia.Diagram.Interface.PanelState)
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(36664));
            if(Client.cCAx() is xFg.gFU)
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(36690));
            return hVv.VV2.DT1g(wxDc.FxDB.bJku(36712));
        }

        /// <summary>
        /// An empty collection gives "", and a single widget gives its FriendlyTypeName. With
        /// several widgets, key 36724 is used when dTqq finds none whose name differs from the
        /// first. For three widgets of one type, that format gets the name and 3. Mixed types use
        /// key 36746 with the count alone.
        /// </summary>
        static string DescribeWidgets(
            ICollection<YJv.oJ2> widgets)
        {
            int count = Wgh.zgc.Count<YJv.oJ2>(widgets);
            if(count == 0)
                return "";
            string firstWidgetName = Wgh.zgc.First<YJv.oJ2>(widgets).FriendlyTypeName;
            if(count == 1)
                return firstWidgetName;
            if(!pxsC.gxsT.op_Inequality(Wgh.zgc.dTqq<YJv.oJ2>(widgets,
                widget => !widget.FriendlyTypeName.Equals(firstWidgetName)), null))
                return string.Format(wxDc.FxDB.bJku(36724), firstWidgetName, count);
            return string.Format(wxDc.FxDB.bJku(36746), count);
        }

        /// <summary>
        /// Returns true while KGP is null.
        /// </summary>
        internal static bool zGS()
        {
            return KGP == null;
        }

        internal static H7l OG5()
        {
            return KGP;
        }
    }
}
