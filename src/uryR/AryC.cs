/*
 * Shows the document's widget outline in a tree and narrows it with a search box, a widget-kind
 * filter, a visibility filter, named-only and footnotes-only flags, and a sort order. FL0X builds
 * the tree, loads the filter and sort choices from client settings, builds the search toggle and
 * filter button, runs the first search and lays out the panel. TL0Z then attaches the client's
 * page, selection and document events. Each filter or sort change is written back to client
 * settings, and the filter changes rerun ApplySearch, which hands the Filter predicate and the
 * current search text to the tree. While the search box is hidden, its text is kept in
 * savedSearchText.
 */
using System;

namespace uryR
{
    public class AryC : DrNV.VrNc
    {
        /// <summary>
        /// savedSearchText starts as an empty string so the first toggle-on restores a string. FL0X
        /// later replaces widgetFilter with the stored setting.
        /// </summary>
        public AryC() { dLvA.DLvO.MTTr();widgetFilter = Quaratia.Platform.WidgetFilter.DynamicPanel;savedSearchText = ""; }
        [System.Runtime.CompilerServices.SpecialName]
        public override Quaratia.Platform.ToolBoxContext wL0e(){ return Quaratia.Platform.ToolBoxContext.ObjectDrilldown; }
        [System.Runtime.CompilerServices.SpecialName]
        public override string pLSg(){ return AIVB.sIVi.UIVh("EditDDHelpTooltip"); }
        [System.Runtime.CompilerServices.SpecialName]
        protected override string lLST(){ return AIVB.sIVi.UIVh("DDListEmptyMessageHeader"); }
        [System.Runtime.CompilerServices.SpecialName]
        protected override string rLSb(){ return AIVB.sIVi.UIVh("DDListEmptyMessageDetail"); }
        [System.Runtime.CompilerServices.SpecialName]
        public override int jL0W(){ return 200; }
        [System.Runtime.CompilerServices.SpecialName]
        public override string UL00(){ return "ObjectDrilldown"; }
        [System.Runtime.CompilerServices.SpecialName]
        protected override Quaratia.Platform.CommandContext OLSY(){ return Quaratia.Platform.CommandContext.DynamicPanel; }
        [System.Runtime.CompilerServices.SpecialName]
        internal XMDK.uMDu cr1y() { return outline.yKE; }
        private Dra3.qraY outline;
        private ygJt.JgJw searchBox;
        private Quaratia.Platform.WidgetFilter widgetFilter;
        private Quaratia.Platform.VisibilityFilter visibilityFilter;
        private bool namedOnly;
        private bool footnotesOnly;
        private Quaratia.Platform.OrderSort orderSort;
        private EvlaRel.WidgetFilterMenu filterOptions;
        private JU8a.Popup filterMenu;
        private DrNV.VrNc.QVgL searchToggle;
        private oOIL.zOIq filterButton;
        private dIDy.DesignDocument pageTree;
        /// <summary>
        /// Holds the search text while the box is hidden, so showing the box again brings the text
        /// back.
        /// </summary>
        private string savedSearchText;
        /// <summary>
        /// This is true only while OnSearchToggled runs. OnSearchLeave uses it to ignore the focus
        /// loss that the toggle itself causes.
        /// </summary>
        private bool togglingSearch;
        public override void FL0X()
        {
            global::WUWq.GridDefinition filters;
            {
                global::Dra3.qraY tree = new Dra3.qraY(Client);
                tree.wKr(Quaratia.Client.ClientSettings.ShowOutlineToolboxPreview);
                tree.zOsc(true);
                tree.ReadOnly = false;
                tree.FKh = true;
                outline = tree;
            }
            widgetFilter = Quaratia.Client.ClientSettings.WidgetManagerWidgetFilter;
            visibilityFilter = Quaratia.Client.ClientSettings.WidgetManagerVisibilityFilter;
            namedOnly = Quaratia.Client.ClientSettings.WidgetManagerNamedOnlyFilter;
            footnotesOnly = Quaratia.Client.ClientSettings.WidgetManagerFootnotesOnlyFilter;
            // The tree gets the footnotes-only flag before the first search runs.
            outline.lrkz(footnotesOnly);
            orderSort = Quaratia.Client.ClientSettings.WidgetManagerOrderSort;
            outline.xr7g(orderSort);
            // At this point filterButton is still null, so this call does nothing. The call inside
            // CreateFilters sets the button's real state.
            UpdateFilterButton();
            filterOptions = new EvlaRel.WidgetFilterMenu(widgetFilter, visibilityFilter, namedOnly, footnotesOnly, orderSort);
            ((FilterMenus.FilterMenuBase)filterOptions).FilterChanged += new System.EventHandler(OnFilterChanged);
            filterOptions.FilterChanged += new System.EventHandler(OnSortChanged);
            filters = CreateFilters();
            // This must come after CreateFilters, because ApplySearch reads searchBox.Text and
            // searchBox is created there.
            ApplySearch();
            cr1y().gMCy().dMf6(new System.EventHandler(OnSearchToggled));
            bUWD(new global::iU02.GridSize[] { global::iU02.GridSize.VUWy, global::iU02.GridSize.PUWI });
            iUWR(new global::iU02.GridSize[] { global::iU02.GridSize.PUWI });
            KO99(DrNV.VrNc.orNh);
            WOFX(new global::XOFN.YOFg[] { filters, YUp2.JUpJ.IUpp(outline, "ObjectDrilldownPageFilter") });
            outline.Host.PreviewMouseDown += new System.EventHandler<q1JU.P1J1>(ArNM);
            aOT9(new System.EventHandler<q1JU.P1J1>(YrNA));
        }
        public void kry6()
        {
            outline.wKr(Quaratia.Client.ClientSettings.ShowOutlineToolboxPreview);
        }
        public override void TL0Z()
        {
            // Needs outline from FL0X. The document-changed handler is what keeps pageTree
            // tracking the client's current page tree.
            outline.Client = Client;
            Client.qLng(new System.EventHandler(OnActivePageChanged));
            Client.fLns(new System.EventHandler<I14L.g14q>(OnSelectionChanged));
            Client.QLna().EyoY(new System.EventHandler<V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(OnDocumentChanged));
        }
        internal static AryC LFT3;
        /// <summary>
        /// Returns true while LFT3 is unset. rFTE returns LFT3 as it stands, which may be null.
        /// </summary>
        internal static bool zFTG()
        {
            return LFT3 == null;
        }
        internal static AryC rFTE() { return LFT3; }
        private global::WUWq.GridDefinition CreateFilters()
        {
            {
                // The box starts hidden. Each text change reruns ApplySearch through
                // OnSearchTextChanged.
                fgJB.FgJi box = new fgJB.FgJi(new System.EventHandler<V15o.N15m<bool>>(OnSearchTextChanged), false, false, true, Quaratia.Platform.ControlSize.Regular, false) { Visible = false };
                box.DgJl(outline);
                box.tgJR(true);
                searchBox = box;
            }
            searchBox.yOjF(new System.EventHandler<S18i.p18b>(OnSearchKeyDown));
            searchBox.NgJ8(new System.EventHandler(OnSearchLeave));
            searchBox.TgJp.JOjU(new System.EventHandler(ArNL));
            // Pairs the search box with the toggle source from cr1y, so flipping the toggle raises
            // OnSearchToggled.
            searchToggle = new DrNV.VrNc.QVgL(searchBox, cr1y().gMCy());
            searchToggle.HVgs.ToolTip = AIVB.sIVi.UIVh("ShowFootnoteLink");
            filterButton = new vrN6.qrNR() { Image = global::pU1q.HU1M.filter_asc, ToolTip = AIVB.sIVi.UIVh("OrderFilter") };
            filterButton.GOLJ(new System.EventHandler<b14t.c14w>(OnFilterButtonClick));
            UpdateFilterButton();
            return prNF(searchToggle, new global::XOFN.YOFg[] { filterButton });
        }
        private void OnSearchToggled(object sender, System.EventArgs e)
        {
            togglingSearch = true;
            // When the toggle is on, the box is shown, its saved text is restored and it takes
            // focus. When it is off, the text is saved before being cleared, the box is hidden and
            // the outline takes focus.
            if (((bool)cr1y().gMCy().Info.Value))
            {
                searchBox.tgJR(false);
                searchBox.Visible = true;
                searchBox.Text = savedSearchText;
                searchBox.Focus();
            }
            else
            {
                searchBox.tgJR(true);
                savedSearchText = searchBox.Text;
                searchBox.Visible = false;
                searchBox.Text = "";
                outline.Focus();
            }
            togglingSearch = false;
        }
        private void OnActivePageChanged(object sender, System.EventArgs e)
        {
            // Runs only when fLer returns an object. The id from its kFra call is passed to gODS
            // on the client's page tree.
            if (Client.fLer() != null)
            {
                global::System.Guid pageId = Client.fLer().FORD().kFra();
                Client.hLn7().gODS(pageId);
            }
        }
        private void OnSelectionChanged(object sender, I14L.g14q e)
        {
            outline.RSb();
        }
        private void OnDocumentChanged(object sender, V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
        {
            // Moves the subscription from the previous page tree to the current one. Without this,
            // an old tree would keep calling OnPageTreeChanged and a new one would not call it at
            // all.
            if (pageTree != null)
            {
                pageTree.sOCP(new System.EventHandler<System.EventArgs>(OnPageTreeChanged));
            }
            pageTree = Client.hLn7();
            if (pageTree != null)
            {
                pageTree.POC6(new System.EventHandler<System.EventArgs>(OnPageTreeChanged));
            }
        }
        private void OnPageTreeChanged(object sender, System.EventArgs e)
        {
            ApplySearch();
        }
        private void OnFilterChanged(object sender, System.EventArgs e)
        {
            // Copies the four choices from the menu, applies the footnotes flag to the tree,
            // reruns the search, stores the choices in client settings and refreshes the button.
            widgetFilter = filterOptions.Widget;
            visibilityFilter = filterOptions.Visibility;
            namedOnly = filterOptions.FirstOptionChecked;
            footnotesOnly = filterOptions.SecondOptionChecked;
            outline.lrkz(footnotesOnly);
            ApplySearch();
            Quaratia.Client.ClientSettings.WidgetManagerWidgetFilter = widgetFilter;
            Quaratia.Client.ClientSettings.WidgetManagerVisibilityFilter = visibilityFilter;
            Quaratia.Client.ClientSettings.WidgetManagerNamedOnlyFilter = namedOnly;
            Quaratia.Client.ClientSettings.WidgetManagerFootnotesOnlyFilter = footnotesOnly;
            UpdateFilterButton();
        }
        private void OnSortChanged(object sender, System.EventArgs e)
        {
            // The alt-text option acts as a one-shot action. It calls arkA on the tree, clears the
            // flag and leaves the sort order, the settings and the button untouched.
            if (filterOptions.AltTextOptionSelected)
            {
                outline.arkA();
                filterOptions.AltTextOptionSelected = false;
                return;
            }
            orderSort = filterOptions.Order;
            outline.xr7g(orderSort);
            Quaratia.Client.ClientSettings.WidgetManagerOrderSort = orderSort;
            UpdateFilterButton();
            // aLXb is called only when the tree has a host.
            if ((outline.Host != null))
            {
                outline.aLXb();
            }
        }
        private void OnSearchTextChanged(object sender, System.EventArgs e)
        {
            ApplySearch();
        }
        private void ApplySearch()
        {
            outline.Search(Filter, searchBox.Text, false);
        }
        /// <summary>
        /// Checks run in a fixed order: page nodes always pass, then hidden ancestors, widget kind,
        /// visibility, named-only, footnotes-only and finally the text match. For a widget node the
        /// target comes from WLuG. For an item node it comes from ir7a().dyMB(). Any other node has
        /// a null target.
        /// </summary>
        private bool Filter(global::fD0.rDe node)
        {
            if (node is global::craq.iraM)
            {
                return true;
            }
            global::erlQ.yrlo widget = node as global::erlQ.yrlo;
            global::Sr7Z.fr7X item = node as global::Sr7Z.fr7X;
            global::eI6b.FI6j target;
            if (widget != null)
            {
                target = widget.WLuG();
            }
            else if (item != null)
            {
                target = item.ir7a().dyMB();
            }
            else
            {
                target = null;
            }
            global::erlQ.yrlo parent = GetParentWidget(node);
            // Walks up through parent widgets, skipping items. If any ancestor's target is not
            // Placed, the node is hidden no matter what the other filters say.
            while (parent != null)
            {
                if (parent.WLuG().Placed == false)
                {
                    return false;
                }
                parent = GetParentWidget(parent);
            }
            // The enum value is shifted down by one before the switch. A value of 2 lands in case
            // 1, which keeps only targets that pass yIpW with "INote". Values outside 1 to 3 skip
            // this check.
            switch (((int)(widgetFilter) - 1))
            {
                case 0:
                    {
                        if (item == null)
                        {
                            // Item nodes pass this case unchecked. Other nodes are dropped if they
                            // have no target or if yIpW matches the looked-up string.
                            if (target == null || qIpQ.WidgetTreeExtensions.yIpW(target, lLQ0.ELQe.ULf1(15540)))
                            {
                                return false;
                            }
                        }
                        break;
                    }
                case 1:
                    {
                        if (target == null || !qIpQ.WidgetTreeExtensions.yIpW(target, "INote"))
                        {
                            return false;
                        }
                        break;
                    }
                case 2:
                    {
                        if (item == null)
                        {
                            if (target == null)
                            {
                                return false;
                            }
                            // Unlike case 0, a target is dropped only when both yIpW checks match.
                            if (qIpQ.WidgetTreeExtensions.yIpW(target, lLQ0.ELQe.ULf1(15540)) && qIpQ.WidgetTreeExtensions.yIpW(target, "INote"))
                            {
                                return false;
                            }
                        }
                        break;
                    }
            }
            switch (visibilityFilter)
            {
                case Quaratia.Platform.VisibilityFilter.Visible:
                    {
                        // Visible drops only targets that are not Placed, and nodes without a
                        // target pass. Hidden keeps only nodes that have a target that is not
                        // Placed. Other values skip this check.
                        if (target != null && target.Placed == false)
                        {
                            return false;
                        }
                        break;
                    }
                case Quaratia.Platform.VisibilityFilter.Hidden:
                    {
                        if (target == null || target.Placed)
                        {
                            return false;
                        }
                        break;
                    }
            }
            if (namedOnly)
            {
                // An item whose tr77().oyqI is true is accepted at once, skipping the footnote and
                // text checks. A target with a null or empty Name is dropped, while nodes without
                // a target pass.
                if (item != null && item.tr77().oyqI)
                {
                    return true;
                }
                if (target != null && string.IsNullOrEmpty(target.Name))
                {
                    return false;
                }
            }
            if (footnotesOnly)
            {
                // When footnotesOnly is set, targets whose FL6T is false are dropped. Nodes
                // without a target pass.
                if (target != null && !target.FL6T())
                {
                    return false;
                }
            }
            // The search box supplies the text predicate. An item that does not match by itself is
            // still shown when its parent matches.
            System.Predicate<global::fD0.rDe> match = searchBox.GgJe(null);
            if (match(node))
            {
                return true;
            }
            if (item != null)
            {
                return match(node.yLZt());
            }
            return false;
        }
        /// <summary>
        /// Returns the parent when it is a widget. If the parent is an item, it returns the item's
        /// parent instead. A parent of any other type gives null, which ends the ancestor walk in
        /// Filter. A null grandparent also gives null, but a grandparent of another type makes the
        /// explicit cast throw.
        /// </summary>
        private global::erlQ.yrlo GetParentWidget(global::fD0.rDe node)
        {
            if (node.yLZt() == null)
            {
                return null;
            }
            global::erlQ.yrlo parentWidget = node.yLZt() as global::erlQ.yrlo;
            global::Sr7Z.fr7X parentItem = node.yLZt() as global::Sr7Z.fr7X;
            if (parentItem != null)
            {
                parentWidget = ((global::erlQ.yrlo)(parentItem.yLZt()));
            }
            return parentWidget;
        }
        private void OnSearchKeyDown(object sender, S18i.p18b e)
        {
            // On Escape, passes false to the toggle button's NO1x, moves focus to the outline and
            // calls J18n(true) on the event.
            if (e.Q18m() == Quaratia.Constants.AxKeys.Escape)
            {
                searchToggle.HVgs.NO1x(false);
                outline.Focus();
                e.J18n(true);
            }
        }
        private void OnSearchLeave(object sender, System.EventArgs e)
        {
            // Focus loss during a toggle is ignored, and so is any loss for which PgJC returns
            // true. Otherwise the saved text is dropped and NO1x(true) is called on the toggle
            // button.
            if (togglingSearch)
            {
                return;
            }
            if (searchBox.PgJC())
            {
                return;
            }
            savedSearchText = "";
            searchToggle.HVgs.NO1x(true);
        }
        private void OnFilterButtonClick(object sender, System.EventArgs e)
        {
            // The popup is built on the first click and reused afterwards. Each click places it at
            // (0, button height) and opens it through BeginDrag on the button's host.
            if (filterMenu == null)
            {
                {
                    JU8a.Popup menu = new JU8a.Popup(true);
                    menu.Host = filterButton;
                    menu.Content = filterOptions;
                    filterMenu = menu;
                }
            }
            filterMenu.Position = new global::Quaratia.Geometry.Vector2D(0, filterButton.Height);
            filterButton.Host.BeginDrag(filterMenu);
        }
        private void UpdateFilterButton()
        {
            {
                if (filterButton != null)
                {
                    // NO1x gets true when any filter is off its default. For example, All, Both,
                    // false and false give false, and setting namedOnly alone gives true. The icon
                    // shows descending for BackToFront and ascending for every other order.
                    filterButton.NO1x(((((int)(widgetFilter) != (int)(Quaratia.Platform.WidgetFilter.All)) 
                                || ((int)(visibilityFilter) != (int)(Quaratia.Platform.VisibilityFilter.Both))) 
                                || (namedOnly || footnotesOnly)));
                    filterButton.Image = (((int)(orderSort) == (int)(Quaratia.Platform.OrderSort.BackToFront)) ? global::pU1q.HU1M.filter_dsc : global::pU1q.HU1M.filter_asc);
                }
            }
        }
    }
}
