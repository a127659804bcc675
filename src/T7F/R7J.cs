/*
 * Builds a widget tree panel with a search header and a filter button, and limits the visible
 * nodes by widget kind, placement, naming, interactivity and search text. uCMR loads the filter
 * and sort settings from pdN.Yd3, builds the tree, header and popup options, and runs the first
 * filter pass. After that, the search box text, a filter change or a content change in the current
 * document all call ApplyFilter, which runs the tree search with the Filter predicate. Filter
 * changes made in the popup are written back to pdN.Yd3, and the button's look is updated from
 * them. KCMP uses widgetTree, so uCMR must run first.
 */
using System;
using System.Runtime.CompilerServices;
using Quaratia.Constants;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform;

namespace T7F
{
    public class R7J : v7S.s7M
    {
        private Bay.Uab widgetTree;

        private QuaratiaRP.SearchTreeView searchBox;

        private WidgetFilter widgetFilter;

        private VisibilityFilter visibilityFilter;

        private bool namedOnly;

        private bool interactiveOnly;

        private OrderSort orderSort;

        private PQP.GQl filterOptions;

        private nfA.afH filterPopup;

        private v7S.s7M.seI searchHeader;

        private Eff.wfO filterButton;

        private VJc.ProjectDocument document;

        /// <summary>
        /// Keeps the search text while search mode is off, so turning it back on restores the text;
        /// it starts as "" so the restore never writes null.
        /// </summary>
        private string savedSearchText;

        /// <summary>
        /// True only while OnSearchModeChanged runs. OnSearchBoxDeactivated checks it so the
        /// FilterCollapsed writes made by that handler do not count as the user typing.
        /// </summary>
        private bool switchingSearchMode;

        private static R7J sGC;

        [SpecialName]
        public override string kCPG()
        {
            return hVv.VV2.DT1g(wxDc.FxDB.bJku(37450));
        }

        [SpecialName]
        protected override string aCDu()
        {
            return hVv.VV2.DT1g(wxDc.FxDB.bJku(37468));
        }

        [SpecialName]
        protected override string OCD9()
        {
            return hVv.VV2.DT1g(wxDc.FxDB.bJku(37478));
        }

        [SpecialName]
        public override int XCM2()
        {
            return 200;
        }

        [SpecialName]
        public override string UCMM()
        {
            return wxDc.FxDB.bJku(8026);
        }

        [SpecialName]
        public override ToolBoxContext FCMQ()
        {
            return ToolBoxContext.ObjectDrilldown;
        }

        [SpecialName]
        protected override CommandContext wCDK()
        {
            return CommandContext.DynamicPanel;
        }

        [SpecialName]
        internal cxCd.qxCx OtML()
        {
            return widgetTree.HVl;
        }

        public override void uCMR()
        {
            widgetTree = new Bay.Uab(Client);
            widgetTree.bVT(pdN.Yd3.LWN);
            widgetTree.Ws7G(true);
            widgetTree.ReadOnly = false;
            widgetTree.TV7 = true;
            widgetFilter = pdN.Yd3.WidgetManagerWidgetFilter;
            visibilityFilter = pdN.Yd3.WidgetManagerVisibilityFilter;
            namedOnly = pdN.Yd3.XB1;
            interactiveOnly = pdN.Yd3.hBG;
            widgetTree.itHB(interactiveOnly);
            orderSort = pdN.Yd3.WidgetManagerOrderSort;
            widgetTree.LtHq(orderSort);
            UpdateFilterButton();
            // Built from the values just loaded, so the popup opens showing the current settings.
            filterOptions = new PQP.GQl(widgetFilter, visibilityFilter, namedOnly, interactiveOnly, orderSort);
            filterOptions.hSB(OnFilterOptionsChanged);
            filterOptions.DSf(OnSortOptionsChanged);
            // CreateHeader must run before ApplyFilter, because ApplyFilter reads searchBox.Text
            // and searchBox is only assigned inside CreateHeader.
            global::MelsaVan.Models.Grid.GridTrackSizeList header = CreateHeader();
            ApplyFilter();
            OtML().yW6s().hWds(OnSearchModeChanged);
            nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[2]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
            });
            Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[1] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            Margin = v7S.s7M.HzV;
            AddControls(new GnV.JnP[2] { header, wfu.Ofq.nsin(widgetTree, wxDc.FxDB.bJku(37486)) });
            widgetTree.Host.Bs2S(Pzk);
            MouseDown += RzP;
        }

        public void BtM2()
        {
            widgetTree.bVT(pdN.Yd3.LWN);
        }

        public override void KCMP()
        {
            // Dereferences widgetTree, so uCMR must have run already.
            widgetTree.Client = Client;
            Client.yCvh(OnActiveItemChanged);
            Client.dCAI(OnClientRefresh);
            Client.PCAU().X09V(OnDocumentChanged);
        }

        private global::MelsaVan.Models.Grid.GridTrackSizeList CreateHeader()
        {
            KLX.nLp nLp = new KLX.nLp(OnSearchTextChanged, false, false, true, ControlSize.Regular, false);
            nLp.Visible = false;
            nLp.TreeView = widgetTree;
            nLp.FilterCollapsed = true;
            searchBox = nLp;
            searchBox.KeyStroke += OnSearchKeyDown;
            searchBox.FilterCollapsedChanged += OnSearchBoxDeactivated;
            searchBox.filterTextField.GotFocus += Rz1;
            searchHeader = new v7S.s7M.seI(searchBox, OtML().yW6s());
            searchHeader.Lyou.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37514));
            filterButton = new O7e.S7K
            {
                Image = uvO.Hv0.filter_asc,
                ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37546))
            };
            filterButton.osDP(OnFilterButtonClick);
            UpdateFilterButton();
            return v7S.s7M.szK(searchHeader, new GnV.JnP[1] { filterButton });
        }

        private void OnSearchModeChanged(object sender, EventArgs e)
        {
            switchingSearchMode = true;
            // The header toggle's value decides the branch: true shows and focuses the box with
            // the saved text, false saves the text and then clears the box.
            if ((bool)OtML().yW6s().Info.Value)
            {
                searchBox.FilterCollapsed = false;
                searchBox.Visible = true;
                searchBox.Text = savedSearchText;
                searchBox.Focus();
            }
            else
            {
                searchBox.FilterCollapsed = true;
                // Saved before Text is set to "" below; if the order were swapped, the text would
                // be lost.
                savedSearchText = searchBox.Text;
                searchBox.Visible = false;
                searchBox.Text = "";
                widgetTree.Focus();
            }
            switchingSearchMode = false;
        }

        private void OnActiveItemChanged(object sender, EventArgs e)
        {
            // The guard skips the call when there is no active item; cCAx() is called a second
            // time to read the item's id.
            if (Client.cCAx() != null)
            {
                Guid id = Client.cCAx().Vmsi().WCEd();
                Client.rCA5().Wm04(id);
            }
        }

        private void OnClientRefresh(object sender, L2v.n22 e)
        {
            widgetTree.xH1();
        }

        private void OnDocumentChanged(object sender, S2p.ValueEventArgs<DocumentChangeAction> e)
        {
            // Unsubscribes from the previous document before switching, so only the current
            // document triggers ApplyFilter. A null on either side skips that step.
            if (document != null)
            {
                document.Changed -= OnDocumentContentChanged;
            }
            document = Client.rCA5();
            if (document != null)
            {
                document.Changed += OnDocumentContentChanged;
            }
        }

        private void OnDocumentContentChanged(object sender, EventArgs e)
        {
            ApplyFilter();
        }

        private void ApplyFilter()
        {
            widgetTree.Search(Filter, searchBox.Text, false);
        }

        /// <summary>
        /// Checks run in order and the first failure hides the node. haR.za6 nodes are always kept.
        /// The widget comes from a widget node directly, or from a state node through
        /// ztHX().j0gK(). Next come unplaced ancestors, kind, placement, named-only and
        /// interactive-only, and last the search text.
        /// </summary>
        private bool Filter(tQX.ElementBase node)
        {
            if (node is haR.za6)
            {
                return true;
            }
            kaa.Pau widgetNode = node as kaa.Pau;
            kaM.Kai stateNode = node as kaM.Kai;
            YJv.oJ2 widget;
            if (widgetNode != null)
            {
                widget = widgetNode.nC6p();
            }
            else if (stateNode != null)
            {
                widget = stateNode.ztHX().j0gK();
            }
            else
            {
                widget = null;
            }
            // Walks up through widget ancestors; any ancestor whose widget is not Placed hides the
            // node, even when the node itself matches.
            for (kaa.Pau parent = GetParentWidgetNode(node); parent != null; parent = GetParentWidgetNode(parent))
            {
                if (!parent.nC6p().Placed)
                {
                    return false;
                }
            }
            switch (widgetFilter)
            {
                // State nodes always pass this case. A widget node passes only if its widget is
                // non-null and a0mM returns false for key 16486.
                case WidgetFilter.DynamicPanel:
                    if (stateNode == null && (widget == null || rJw.PJn.a0mM(widget, wxDc.FxDB.bJku(16486))))
                    {
                        return false;
                    }
                    break;
                case WidgetFilter.Repeater:
                    // Unlike DynamicPanel, state nodes get no exemption here; their resolved
                    // widget must also pass the 18026 check.
                    if (widget == null || rJw.PJn.a0mM(widget, wxDc.FxDB.bJku(18026)))
                    {
                        return false;
                    }
                    break;
                case WidgetFilter.DynamicPanelAndRepeater:
                    // Rejects only a node that is not a state node and fails both checks. For
                    // example, a widget for which a0mM is true with 16486 but false with 18026
                    // still passes.
                    if (stateNode == null
                        && (widget == null || rJw.PJn.a0mM(widget, wxDc.FxDB.bJku(16486)))
                        && (widget == null || rJw.PJn.a0mM(widget, wxDc.FxDB.bJku(18026))))
                    {
                        return false;
                    }
                    break;
            }
            switch (visibilityFilter)
            {
                case VisibilityFilter.Visible:
                    // A node with no widget passes Visible but fails Hidden, where a Placed widget
                    // is also rejected.
                    if (widget != null && !widget.Placed)
                    {
                        return false;
                    }
                    break;
                case VisibilityFilter.Hidden:
                    if (widget == null || widget.Placed)
                    {
                        return false;
                    }
                    break;
            }
            if (namedOnly)
            {
                // An expanded state node returns true at once, skipping the interactive and
                // search-text checks. A widget with a null or empty Name is rejected, and nodes
                // with no widget pass.
                if (stateNode != null && stateNode.gtHj().IsExpanded)
                {
                    return true;
                }
                if (widget != null && string.IsNullOrEmpty(widget.Name))
                {
                    return false;
                }
            }
            if (interactiveOnly && widget != null && !widget.hCan())
            {
                return false;
            }
            Predicate<tQX.ElementBase> match = searchBox.CreateSearchFilter(null);
            if (match(node))
            {
                return true;
            }
            // A state node whose own text does not match is still kept when its parent matches, so
            // the states under a matching widget stay visible.
            if (stateNode != null)
            {
                return match(node.GetParent());
            }
            return false;
        }

        /// <summary>
        /// Returns the nearest widget node above this node, stepping over one state level. For W1
        /// &gt; S &gt; W2, GetParentWidgetNode(W2) returns W1. If the parent is neither kind, the
        /// result is null, which ends the walk in Filter. The hard cast assumes a state node's
        /// parent is a widget node; any other type throws InvalidCastException.
        /// </summary>
        private kaa.Pau GetParentWidgetNode(tQX.ElementBase node)
        {
            if (node.GetParent() == null)
            {
                return null;
            }
            kaa.Pau parent = node.GetParent() as kaa.Pau;
            kaM.Kai stateNode = node.GetParent() as kaM.Kai;
            if (stateNode != null)
            {
                parent = (kaa.Pau)stateNode.GetParent();
            }
            return parent;
        }

        private void OnSearchKeyDown(object sender, Cvq.gv7 e)
        {
            // Escape sets the header toggle to false and moves focus back to the tree.
            if (e.ivPu() == AxKeys.Escape)
            {
                searchHeader.Lyou.KsEv(false);
                widgetTree.Focus();
                e.RvPa(true);
            }
        }

        /// <summary>
        /// Runs when the box's filter is collapsed or expanded. Typing in the tree expands it; that
        /// switches search mode on and drops the saved text, so the typed text is what shows.
        /// </summary>
        private void OnSearchBoxDeactivated(object sender, EventArgs e)
        {
            if (!switchingSearchMode && !searchBox.FilterCollapsed)
            {
                savedSearchText = "";
                searchHeader.Lyou.KsEv(true);
            }
        }

        private void OnFilterButtonClick(object sender, EventArgs e)
        {
            // The popup is created once, bound to the button and filterOptions, and reused. Each
            // open repositions it by the button's height on the vertical axis.
            if (filterPopup == null)
            {
                nfA.afH afH = new nfA.afH(true);
                afH.qsxc(filterButton);
                afH.fsxn(filterOptions);
                filterPopup = afH;
            }
            filterPopup.ssxQ(new global::Geometry.Vector2D(0.0, filterButton.Height));
            filterButton.Host.vsF2(filterPopup);
        }

        private void OnFilterOptionsChanged(object sender, EventArgs e)
        {
            // Applies the popup values to the fields and the tree first, then stores them in
            // pdN.Yd3 so the next uCMR starts from them.
            widgetFilter = filterOptions.Widget;
            visibilityFilter = filterOptions.Visibility;
            namedOnly = filterOptions.SSC();
            interactiveOnly = filterOptions.wS7();
            widgetTree.itHB(interactiveOnly);
            ApplyFilter();
            pdN.Yd3.WidgetManagerWidgetFilter = widgetFilter;
            pdN.Yd3.WidgetManagerVisibilityFilter = visibilityFilter;
            pdN.Yd3.XB1 = namedOnly;
            pdN.Yd3.hBG = interactiveOnly;
            UpdateFilterButton();
        }

        private void OnSortOptionsChanged(object sender, EventArgs e)
        {
            // When VSF() is set, St93 runs on the tree and the flag is reset to false; orderSort
            // and the stored setting stay as they were.
            if (filterOptions.VSF())
            {
                widgetTree.St93();
                filterOptions.dSV(false);
                return;
            }
            orderSort = filterOptions.tSd();
            widgetTree.LtHq(orderSort);
            pdN.Yd3.WidgetManagerOrderSort = orderSort;
            UpdateFilterButton();
            // QCRL is called only when the tree has a host.
            if (widgetTree.Host != null)
            {
                widgetTree.QCRL();
            }
        }

        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            ApplyFilter();
        }

        private void UpdateFilterButton()
        {
            if (filterButton != null)
            {
                // Only the four filters count toward the active state, and sorting does not. For
                // example, all filters at All with BackToFront sorting leaves the button inactive
                // with the filter_dsc image. Any other sort shows filter_asc.
                bool active = widgetFilter != WidgetFilter.All
                    || visibilityFilter != VisibilityFilter.All
                    || namedOnly
                    || interactiveOnly;
                filterButton.KsEv(active);
                ox7b.IImage image;
                if (orderSort != OrderSort.BackToFront)
                {
                    image = uvO.Hv0.filter_asc;
                }
                else
                {
                    image = uvO.Hv0.filter_dsc;
                }
                filterButton.Image = image;
            }
        }

        public R7J()
        {
            VxDz.txDm.oWct5B();
            // This default only holds until uCMR replaces it with the stored setting.
            widgetFilter = WidgetFilter.DynamicPanel;
            savedSearchText = "";
        }

        /// <summary>
        /// True while the static sGC is unset; rG2 returns the same field and may therefore return
        /// null.
        /// </summary>
        internal static bool UGU()
        {
            return sGC == null;
        }

        internal static R7J rG2()
        {
            return sGC;
        }
    }
}
