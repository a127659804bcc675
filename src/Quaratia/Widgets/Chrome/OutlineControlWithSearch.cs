/*
 * A search bar laid out as a grid that filters an attached tree view. It holds a text box, an
 * optional search button before it and an optional filter button after it, which opens a popup of
 * filter options. Editing the box clears the cached text and raises SearchStateChanged.
 * RefreshSearch runs the tree's Search with the Filter predicate and the current text, then
 * updates the filter button. Filter choices are loaded from Gei.deX in the constructor and written
 * back whenever they change. Key handlers on the box, this control and the tree move focus between
 * them, and characters typed in the tree are appended to the box.
 */
using System;
using Quaratia.Constants;
using Quaratia.Platform;

namespace Quaratia.Widgets.Chrome
{
    public class OutlineControlWithSearch : GridDefinitions.GridDefinition
    {
        /// <summary>
        /// Public so owners can reach the text box directly, for example to set its text or focus
        /// it.
        /// </summary>
        public readonly RC4.UCE SearchBox;
        /// <summary>
        /// Stays null unless the constructor was called with showSearch.
        /// </summary>
        private readonly sWC.MWO searchButton;
        /// <summary>
        /// Stays null unless showFilter was set; it holds the widget, visibility and hide-unnamed
        /// choices shown in the popup.
        /// </summary>
        private readonly qVd.lV3 filterOptions;
        private readonly sWC.MWO filterButton;
        /// <summary>
        /// Built on the first ShowFilterPopup call and reused on later calls.
        /// </summary>
        private nWe.TWr filterPopup;
        /// <summary>
        /// The DynamicPanel default only stays in effect when there is no filter button; otherwise
        /// the constructor loads the stored value.
        /// </summary>
        private WidgetFilter widgetFilter = WidgetFilter.DynamicPanel;
        private VisibilityFilter visibilityFilter;
        private bool hideUnnamed;
        /// <summary>
        /// When true, YFvo handles the arrow, Tab and Enter keys itself, and OnSearchBoxKeyDown
        /// returns at once.
        /// </summary>
        public bool IsSearching;
        private eVe.AVr treeView;
        private readonly WeakEvents.WeakEvent<C5a.j5B<bool>> searchStateChangedHandlers = new WeakEvents.WeakEvent<C5a.j5B<bool>>();
        /// <summary>
        /// The Text getter fills this from the box, and every text change resets it to null, so the
        /// first read after an edit fetches the new text.
        /// </summary>
        private string cachedText;
        /// <summary>
        /// CreateFilter uses this to decide whether a node counts as unnamed; when it is null,
        /// every node's text is treated as empty.
        /// </summary>
        private kHp.VHP<jVJ.OVo, string> nodeTextSelector;
        private readonly EventHelpers.WeakEvent keepFocusInTreeChangedHandlers = new EventHelpers.WeakEvent();
        private bool keepFocusInTree;

        /// <summary>
        /// True only for controls constructed with showFilter, because filterButton is assigned
        /// only in that branch.
        /// </summary>
        private bool HasFilter
        {
            get { return filterButton != null; }
        }

        /// <summary>
        /// Handlers are kept in a weak event, and add passes true along with each handler.
        /// </summary>
        public event EventHandler<C5a.j5B<bool>> SearchStateChanged
        {
            add { searchStateChangedHandlers.Add(value, true); }
            remove { searchStateChangedHandlers.Remove(value); }
        }

        /// <summary>
        /// Columns are added left to right: an optional Fit search button, the Star-sized box, then
        /// an optional Fit filter button. For example, with showSearch false and showFilter true,
        /// the box takes column 0 and the filter button column 1.
        /// </summary>
        protected OutlineControlWithSearch(EventHandler<C5a.j5B<bool>> searchStateChanged, string toolTip, bool showFilter, bool searchBoxOption, bool showSearch = false, bool searchBoxFlag = true, ControlSize searchBoxTextSize = ControlSize.Small, bool useTextBox = true, bool useMargins = true)
        {
            if (searchStateChanged != null)
                SearchStateChanged += searchStateChanged;
            ToolTip = toolTip;
            RC4.UCE box = new RC4.UCE(false, searchBoxFlag);
            box.wqCV(searchBoxOption);
            box.Xq8y(searchBoxTextSize);
            SearchBox = box;
            if (useMargins)
                SearchBox.PYL2(new NrVy.prKz(showSearch ? 0 : 1, 1, showFilter ? 0 : 1, 0));
            SearchBox.uq8N(OnSearchTextChanged);
            SearchBox.kYKG(OnSearchBoxKeyDown);
            qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            var column = 0;

            if (showSearch)
            {
                sWC.MWO button = new sWC.MWO(t7O.c77.search, new xrnm.wrnp(13d, 0d), false, false, null);
                button.NYkL(false);
                button.gYkv(true);
                button.fYdw(ControlSize.Mini);
                searchButton = button;
                if (useMargins)
                    searchButton.PYL2(new NrVy.prKz(1, 1, 0, 0));
                tYrP(column, GridSizing.GridSize.Fit, GridCells.GridCellArea.Column, new Qw3.kwG[] { searchButton });
                column++;
            }
            tYrP(column, GridSizing.GridSize.Star, GridCells.GridCellArea.Column, new Qw3.kwG[] { SearchBox });
            column++;
            if (showFilter)
            {
                sWC.MWO button = new sWC.MWO(t7O.c77.filter, xrnm.wrnp.ncIT, false, false, null);
                button.gYkv(true);
                button.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(37530));
                button.PYL2(useMargins ? new NrVy.prKz(1, 1, 1, 0) : new NrVy.prKz(1, 0, 0, 0));
                filterButton = button;
                filterButton.eYmH(OnFilterButtonClicked);
                // Stored settings are read before filterOptions is built, so the popup opens
                // showing the last choices.
                widgetFilter = Gei.deX.jcy();
                visibilityFilter = Gei.deX.Lcd();
                hideUnnamed = Gei.deX.Fc5;
                filterOptions = new qVd.lV3(widgetFilter, visibilityFilter, hideUnnamed);
                filterOptions.SVt(OnFilterOptionsChanged);
                tYrP(column, GridSizing.GridSize.Fit, GridCells.GridCellArea.Column, new Qw3.kwG[] { filterButton });
            }
        }

        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            // Resetting the cache makes the next Text read pick up the new box content.
            cachedText = null;
            RaiseSearchStateChanged(IsSearching);
            if (searchButton != null)
                searchButton.lYka(cachedText != "");
        }

        private void OnFilterOptionsChanged(object sender, EventArgs e)
        {
            // The chosen options are copied first so that RefreshSearch filters with them; they
            // are then stored so that later instances load the same choices.
            widgetFilter = filterOptions.Widget;
            visibilityFilter = filterOptions.Visibility;
            hideUnnamed = filterOptions.eDF();
            RefreshSearch();
            Gei.deX.KcJ(widgetFilter);
            Gei.deX.sck(visibilityFilter);
            Gei.deX.Fc5 = hideUnnamed;
        }

        private void UpdateFilterButton()
        {
            if (filterButton == null)
                return;
            // Passes true when any option differs from its default: a widget or visibility filter
            // other than All, or hiding unnamed nodes.
            filterButton.lYka(widgetFilter != WidgetFilter.All || visibilityFilter != VisibilityFilter.All || hideUnnamed);
        }

        public void RefreshSearch()
        {
            // Requires TreeView to be assigned. Filter decides which nodes survive, and cachedText
            // may be null here until Text has been read.
            treeView.Search(Filter, cachedText, false);
            UpdateFilterButton();
        }

        /// <summary>
        /// Checks run in order, and the first one that decides returns. Nodes of type vSs.PSP and
        /// nodes for which VOs1 or TOs6 returns true are always kept. Next come the placement of
        /// ancestors, the widget filter, the visibility filter, the unnamed check and finally the
        /// text match.
        /// </summary>
        private bool Filter(jVJ.OVo node)
        {
            if (node is vSs.PSP)
                return true;

            var item = node as AZb.TargetNode;
            if (item != null && item.VOs1())
                return true;
            if (item.TOs6())
                return true;

            Nrec.ereL diagramObject = item != null ? item.DiagramObject : null;
            bool isChildNode = node is BZn.DiagramTargetNode;

            // Walks up through GetParentObject; if any ancestor's xFIJ() is not Placed, the node
            // is hidden.
            for (qSS.LSn parent = GetParentObject(node); parent != null; parent = GetParentObject(parent))
            {
                if (!parent.xFIJ().Placed)
                    return false;
            }

            // KSQ.eSm nodes skip the widget checks for DynamicPanel and DynamicPanelOrRepeater.
            // The combined case rejects a node only when IgqX returns true for both keys, so
            // passing either single check is enough.
            switch (widgetFilter)
            {
                case WidgetFilter.DynamicPanel:
                    if (!(node is KSQ.eSm))
                    {
                        if (diagramObject == null || dRW.BR2.IgqX(diagramObject, fraD.xraI.qESJ(16486)))
                            return false;
                    }
                    break;
                case WidgetFilter.Repeater:
                    if (diagramObject == null || dRW.BR2.IgqX(diagramObject, fraD.xraI.qESJ(18026)))
                        return false;
                    break;
                case WidgetFilter.DynamicPanelOrRepeater:
                    if (!(node is KSQ.eSm))
                    {
                        if (diagramObject == null)
                            return false;
                        if (dRW.BR2.IgqX(diagramObject, fraD.xraI.qESJ(16486)) && dRW.BR2.IgqX(diagramObject, fraD.xraI.qESJ(18026)))
                            return false;
                    }
                    break;
            }

            switch (visibilityFilter)
            {
                // Visible keeps nodes that have no diagram object, while Hidden requires an object
                // that is not Placed.
                case VisibilityFilter.Visible:
                    if (diagramObject != null && !diagramObject.Placed)
                        return false;
                    break;
                case VisibilityFilter.Hidden:
                    if (diagramObject == null || diagramObject.Placed)
                        return false;
                    break;
            }

            if (hideUnnamed && diagramObject != null && string.IsNullOrEmpty(diagramObject.Name) && dRW.BR2.IgqX(diagramObject, fraD.xraI.qESJ(16486)))
                return false;

            // A DiagramTargetNode that does not match on its own is still kept when its parent
            // node matches.
            Predicate<jVJ.OVo> matches = CreateFilter(null);
            if (matches(node))
                return true;
            if (!isChildNode)
                return false;
            return matches(node.GetParent());
        }

        /// <summary>
        /// A KSQ.eSm container is skipped over to its own parent, so the result is the nearest
        /// qSS.LSn above the node, or null at the root.
        /// </summary>
        private qSS.LSn GetParentObject(jVJ.OVo node)
        {
            if (node.GetParent() == null)
                return null;
            var parent = node.GetParent() as qSS.LSn;
            var container = node.GetParent() as KSQ.eSm;
            if (container != null)
                parent = (qSS.LSn)container.GetParent();
            return parent;
        }

        private void OnFilterButtonClicked(object sender, P57.H55 args)
        {
            ShowFilterPopup();
        }

        /// <summary>
        /// Requires a filter button. The popup is placed at filterButton.Height on the vertical
        /// offset and handed to the button's host.
        /// </summary>
        private void ShowFilterPopup()
        {
            if (filterPopup == null)
            {
                nWe.TWr popup = new nWe.TWr(true);
                popup.cYRs(filterButton);
                popup.LYRm(filterOptions);
                filterPopup = popup;
            }
            filterPopup.RYRn(new irxv.srxh(0d, filterButton.Height));
            filterButton.Host.vYTY(filterPopup);
        }

        public override Qw3.kwG LFYZ()
        {
            // Both this method and TakeFocus pass the request on to the search box.
            return SearchBox.LFYZ();
        }

        public override void TakeFocus()
        {
            SearchBox.TakeFocus();
        }

        private void RaiseSearchStateChanged(bool a = false)
        {
            searchStateChangedHandlers.Raise(this, new C5a.j5B<bool>(a));
        }

        public eVe.AVr TreeView
        {
            get { return treeView; }
            // The old tree is detached and loses the key handler before the new one is linked, so
            // at most one tree refers to this control.
            set
            {
                if (treeView != null)
                {
                    treeView.ATz(null);
                    treeView.WYKO(OnTreeViewKeyDown);
                }

                treeView = value;

                if (treeView != null)
                {
                    treeView.ATz(this);
                    treeView.kYKG(OnTreeViewKeyDown);
                }
            }
        }

        public override void Dispose()
        {
            // Clearing TreeView first unhooks the tree's key handler before the base class
            // disposes.
            TreeView = null;
            base.Dispose();
        }

        public override string Text
        {
            // Caches the box text until the next text change clears the cache.
            get { return cachedText ?? (cachedText = SearchBox.Text); }
            set { SearchBox.Text = value; }
        }

        public kHp.VHP<jVJ.OVo, string> NodeTextSelector
        {
            get { return nodeTextSelector; }
            set { nodeTextSelector = value; }
        }

        /// <summary>
        /// The result combines the optional caller predicate, the hide-unnamed rule, which only
        /// applies when a filter button exists, and the text match. With empty search text, every
        /// node that passes the first two checks matches.
        /// </summary>
        public Predicate<jVJ.OVo> CreateFilter(Predicate<jVJ.OVo> filter = null)
        {
            return treeNode =>
            {
                if (filter != null && !filter(treeNode))
                    return false;
                bool hideUnnamedNodes = HasFilter && hideUnnamed;
                string nodeText = NodeTextSelector != null ? NodeTextSelector.Invoke(treeNode) : "";
                if (hideUnnamedNodes && string.IsNullOrEmpty(nodeText))
                    return false;
                if (string.IsNullOrEmpty(Text))
                    return true;
                return MatchesSearch(treeNode.Text.ToLower());
            };
        }

        /// <summary>
        /// The argument is lowercased node text. It matches when it contains the whole search text,
        /// or else when it contains every space-separated word. For example, the search "Box Red"
        /// against "red box" fails the whole-text test but finds both "box" and "red".
        /// </summary>
        private bool MatchesSearch(string a)
        {
            if (a.Contains(Text.ToLower()))
                return true;
            foreach (string word in FHt.jHD.I2eH<string>(Text.Split(new[] { ' ' }, StringSplitOptions.None)))
            {
                if (!a.Contains(word.ToLower()))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Only acts while IsSearching is true; the base class receives the key either way. Up and
        /// Down are forwarded to the tree, and Tab switches focus between the box and the filter
        /// button.
        /// </summary>
        protected internal override void YFvo(P7V.y7K a)
        {
            if (IsSearching)
            {
                AxKeys keys = a.sqFb();
                switch (keys)
                {
                    case AxKeys.Up:
                    case AxKeys.Down:
                        TreeView.wf5(a);
                        if (!a.sqFt() || FHt.jHD.g21B(TreeView.pZE()))
                        {
                            TreeView.Hf1();
                            a.CqFz(true);
                        }
                        if (a.sqFt() && !SearchBox.CYhI())
                            Focus();
                        break;
                    case AxKeys.Tab:
                    case AxKeys.Cancel | AxKeys.Back | AxKeys.Shift:
                        if (filterButton != null)
                        {
                            if (filterButton.CYhI())
                                SearchBox.Focus();
                            else
                                filterButton.Focus();
                            a.CqFz(true);
                        }
                        break;
                    // Enter opens the popup when the filter button has focus. Otherwise, if the
                    // tree's pZE() passes F2en, it calls uFrH with the focused item.
                    case AxKeys.Enter:
                        if (filterButton != null && filterButton.CYhI())
                        {
                            ShowFilterPopup();
                            a.CqFz(true);
                        }
                        else if (FHt.jHD.F2en<jVJ.OVo>(TreeView.pZE()))
                        {
                            TreeView.uFrH(new B5z.g5l(TreeView.ufq(TreeView.fZq())));
                            a.CqFz(true);
                        }
                        break;
                }
            }
            base.YFvo(a);
        }

        /// <summary>
        /// Only acts when a tree is attached and IsSearching is false. Tab moves focus to the tree,
        /// and Down calls Hf1 and then focuses the tree.
        /// </summary>
        private void OnSearchBoxKeyDown(object sender, P7V.y7K args)
        {
            if (TreeView == null || IsSearching)
                return;
            switch (args.sqFb())
            {
                case AxKeys.Tab:
                    TreeView.Focus();
                    args.CqFz(true);
                    break;
                case AxKeys.Down:
                    TreeView.Hf1();
                    TreeView.Focus();
                    args.CqFz(true);
                    break;
                case AxKeys.Cancel | AxKeys.Back | AxKeys.Shift:
                    args.CqFz(true);
                    break;
            }
        }

        public event EventHandler KeepFocusInTreeChanged
        {
            add { keepFocusInTreeChangedHandlers.Add(value, true); }
            remove { keepFocusInTreeChangedHandlers.Remove(value); }
        }

        private void RaiseKeepFocusInTreeChanged()
        {
            keepFocusInTreeChangedHandlers.Raise(this, EventArgs.Empty);
        }

        public bool KeepFocusInTree
        {
            get { return keepFocusInTree; }
            set
            {
                // The event is raised only when the value actually changes, so assigning the same
                // value again notifies nobody.
                if (keepFocusInTree != value)
                {
                    keepFocusInTree = value;
                    RaiseKeepFocusInTreeChanged();
                }
            }
        }

        /// <summary>
        /// Handled keys are ignored both before and after the switch. Escape is passed to the host,
        /// while Up and the Cancel|Back|Shift value send focus back to the box unless
        /// KeepFocusInTree is set or the tree's HFdY() is true.
        /// </summary>
        private void OnTreeViewKeyDown(object sender, P7V.y7K args)
        {
            if (args.sqFt())
                return;
            AxKeys keys = args.sqFb();
            switch (keys)
            {
                case AxKeys.Tab:
                    args.CqFz(true);
                    break;
                case AxKeys.Escape:
                    Host.eYZO(args, this);
                    break;
                case AxKeys.Up:
                    if (!KeepFocusInTree && !TreeView.HFdY() && TreeView.lfl())
                    {
                        SearchBox.Focus();
                        args.CqFz(true);
                    }
                    break;
                case AxKeys.Cancel | AxKeys.Back | AxKeys.Shift:
                    if (!KeepFocusInTree && !TreeView.HFdY())
                        SearchBox.Focus();
                    args.CqFz(true);
                    break;
            }

            if (args.sqFt())
                return;
            // Keys pressed with Control or Alt held are never turned into typing.
            if (Dix.KeyExtensions.HasControl(B7o.O78.jq5V().TFR2()) || Dix.KeyExtensions.HasAlt(B7o.O78.jq5V().TFR2()))
                return;
            var ch = args.XqFC();
            if (!char.IsLetterOrDigit(ch) && !char.IsSymbol(ch) && !char.IsPunctuation(ch))
                return;
            if (TreeView.HFdY())
                return;
            // Letters, digits, symbols and punctuation are appended to the box and focus moves
            // there, unless the tree's HFdY() is true; KeepFocusInTree is cleared first.
            KeepFocusInTree = false;
            string typed = args.rqFX();
            SearchBox.Text = SearchBox.Text + typed;
            SearchBox.Focus();
            args.CqFz(true);
        }
    }
}
