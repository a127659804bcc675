/*
 * Puts a filter text field above a tree view and filters the tree's nodes by that text. Optional
 * controls sit beside the field: a search button to its left and a filter button to its right that
 * opens a popup of widget, visibility and named-only options. Changing the text or the options
 * leads to ApplyFilter, which passes Filter and the cached text to the tree view's Search. Key
 * handlers move focus between the field, the filter button and the tree. Letters typed while the
 * tree has focus are appended to the field. The TreeView setter must be assigned before
 * ApplyFilter or any key routing that uses the tree.
 */
namespace QuaratiaRP
{
    using System;

    /// <summary>
    /// A grid whose columns hold the optional search button, the stretching text field and the
    /// optional filter button, in that order.
    /// </summary>
    public class SearchTreeView : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        /// <summary>
        /// Created in the constructor, so it is never null; focus calls and typed text go to it.
        /// </summary>
        public readonly N0R.W06 filterTextField;
        /// <summary>
        /// Set only when showSearchButton is true; otherwise null.
        /// </summary>
        private readonly Eff.wfO searchButton;
        /// <summary>
        /// Holds the filter options shown in the popup; created only together with filterButton.
        /// </summary>
        private readonly PQP.GQl _widgetFilterObject;
        private readonly Eff.wfO filterButton;
        /// <summary>
        /// Built on the first ShowFilterPopup call and reused afterwards.
        /// </summary>
        private nfA.afH _filterPopup;
        /// <summary>
        /// Left at DynamicPanel when there is no filter button, so Filter still applies that rule.
        /// </summary>
        private Quaratia.Platform.WidgetFilter _widgetFilter;
        private Quaratia.Platform.VisibilityFilter _visibilityFilter;
        private bool _namedOnly;
        public bool handleKeysInPanel;
        private fQd.wQx _treeView;
        /// <summary>
        /// Weak event list behind FilterTextChanged; its argument carries handleKeysInPanel.
        /// </summary>
        private readonly global::Events.WeakEvent<S2p.ValueEventArgs<bool>> _filterTextChanged;
        /// <summary>
        /// Cache for Text; null means the field's text must be read again.
        /// </summary>
        private string _filterText;
        /// <summary>
        /// When null, CreateSearchFilter treats every name as empty.
        /// </summary>
        private YgM.igb<tQX.ElementBase, string> _nameProvider;
        private readonly rVz.qVm _filterCollapsedChanged;
        private bool _filterCollapsed;

        /// <summary>
        /// namedOnly in CreateSearchFilter counts only when this is true.
        /// </summary>
        private bool HasFilterButton
        {
            get { return filterButton != null; }
        }

        public event EventHandler<S2p.ValueEventArgs<bool>> FilterTextChanged
        {
            add { _filterTextChanged.Add(value, true); }
            remove { _filterTextChanged.Remove(value); }
        }

        /// <summary>
        /// Builds the controls, adds them to grid columns, hooks the field's change and key events,
        /// and with a filter button loads saved options from pdN.Yd3.
        /// </summary>
        protected SearchTreeView(EventHandler<S2p.ValueEventArgs<bool>> onFilterTextChanged, string toolTip, bool showFilter, bool showPageFilter, bool showSearchButton = false, bool addSmallControls = true, Quaratia.Platform.ControlSize treeviewSize = Quaratia.Platform.ControlSize.Small, bool addToolbar = true, bool addMargins = true)
        {
            _widgetFilter = Quaratia.Platform.WidgetFilter.DynamicPanel;
            _filterTextChanged = new global::Events.WeakEvent<S2p.ValueEventArgs<bool>>();
            _filterCollapsedChanged = new rVz.qVm();

            // Subscribes before any control exists, so the first text change already reaches this
            // handler.
            if (onFilterTextChanged != null)
                FilterTextChanged += onFilterTextChanged;

            ToolTip = toolTip;

            N0R.W06 textField = new N0R.W06(false, addSmallControls);
            textField.HvLT(showPageFilter);
            textField.nvLH(treeviewSize);
            filterTextField = textField;
            // The first and third margin values drop to 0 when a search button or a filter button
            // sits beside the field.
            if (addMargins)
                filterTextField.Margin = new global::Quaratia.RectD(showSearchButton ? 0d : 1d, 1d, showFilter ? 0d : 1d, 0d);
            filterTextField.qvzJ(new EventHandler(OnFilterTextFieldChanged));
            filterTextField.KeyStroke += new EventHandler<Cvq.gv7>(OnFilterTextKeyDown);

            nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });

            // Column index for the next control. With both buttons: search 0, field 1, filter 2.
            // With neither: field 0.
            int column = 0;
            if (showSearchButton)
            {
                Eff.wfO button = new Eff.wfO(uvO.Hv0.search, new global::Quaratia.SizeD(13d, 0d), false, false, (Func<yxAb.GxAR, yxAb.GxAR>)null);
                button.vsGA(false);
                button.rsEJ(true);
                button.WsGT(Quaratia.Platform.ControlSize.Mini);
                searchButton = button;
                if (addMargins)
                    searchButton.Margin = new global::Quaratia.RectD(1d, 1d, 0d, 0d);
                Astz(column, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty, new GnV.JnP[] { searchButton });
                column++;
            }

            // The field takes the proportional column, so it stretches while the buttons keep
            // their fitted size.
            Astz(column, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty, new GnV.JnP[] { filterTextField });
            column++;

            if (showFilter)
            {
                Eff.wfO button = new Eff.wfO(uvO.Hv0.filter, global::Quaratia.SizeD.Zero, false, false, (Func<yxAb.GxAR, yxAb.GxAR>)null);
                button.rsEJ(true);
                button.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37894));
                button.Margin = addMargins ? new global::Quaratia.RectD(1d, 1d, 1d, 0d) : new global::Quaratia.RectD(1d, 0d, 0d, 0d);
                filterButton = button;
                filterButton.osDP(new EventHandler<C20.a2t>(OnFilterButtonClick));

                // The starting options come from the same pdN.Yd3 store that
                // OnFilterOptionsChanged writes, so a new view opens with the last saved choices.
                _widgetFilter = pdN.Yd3.dWk();
                _visibilityFilter = pdN.Yd3.GWK();
                _namedOnly = pdN.Yd3.HWP;
                _widgetFilterObject = new PQP.GQl(_widgetFilter, _visibilityFilter, _namedOnly);
                // The popup edits _widgetFilterObject, so this handler is how option changes reach
                // the fields here.
                _widgetFilterObject.hSB(new EventHandler(OnFilterOptionsChanged));

                Astz(column, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty, new GnV.JnP[] { filterButton });
            }
        }

        /// <summary>
        /// Clears the text cache so the next Text read fetches the field's new value, then raises
        /// FilterTextChanged with handleKeysInPanel as its value.
        /// </summary>
        private void OnFilterTextFieldChanged(object sender, EventArgs e)
        {
            _filterText = null;
            RaiseFilterTextChanged(handleKeysInPanel);
            if (searchButton != null)
                searchButton.KsEv(_filterText != "");
        }

        /// <summary>
        /// Copies the popup's options into the fields, filters the tree again, then saves the
        /// options for later views.
        /// </summary>
        private void OnFilterOptionsChanged(object sender, EventArgs e)
        {
            _widgetFilter = _widgetFilterObject.Widget;
            _visibilityFilter = _widgetFilterObject.Visibility;
            _namedOnly = _widgetFilterObject.SSC();
            ApplyFilter();
            pdN.Yd3.zW3(_widgetFilter);
            pdN.Yd3.LWQ(_visibilityFilter);
            pdN.Yd3.HWP = _namedOnly;
        }

        /// <summary>
        /// Passes true to the filter button's KsEv when any of the three options differs from its
        /// default value; without a button it does nothing.
        /// </summary>
        private void UpdateFilterButtonState()
        {
            if (filterButton == null)
                return;
            filterButton.KsEv(_widgetFilter != default(Quaratia.Platform.WidgetFilter)
                || _visibilityFilter != default(Quaratia.Platform.VisibilityFilter)
                || _namedOnly);
        }

        /// <summary>
        /// Needs TreeView to be set. The tree applies Filter to its nodes, and afterwards the
        /// button state matches the current options.
        /// </summary>
        public void ApplyFilter()
        {
            _treeView.Search(new Predicate<tQX.ElementBase>(Filter), _filterText, false);
            UpdateFilterButtonState();
        }

        /// <summary>
        /// Filter the current set of widget
        /// </summary>
        private bool Filter(tQX.ElementBase node)
        {
            // Checks run in order: nodes accepted outright, hidden ancestors, widget kind,
            // visibility, named-only, then the text match.
            if (node is haR.za6)
                return true;

            oeu.Ceq shapeNode = node as oeu.Ceq;
            if (shapeNode != null && shapeNode.nyli())
                return true;
            if (shapeNode.pylD())
                return true;

            Gxd9.MxdE diagramObject = (shapeNode != null) ? shapeNode.DiagramObject : null;
            bool isReference = node is Ge8.Qea;

            // Walks up through GetParentWidget. One ancestor whose nC6p() reports Placed false
            // rejects the node, however deep it sits.
            for (kaa.Pau parent = GetParentWidget(node); parent != null; parent = GetParentWidget(parent))
            {
                if (!parent.nC6p().Placed)
                    return false;
            }

            // Values other than the three listed put no limit on widget kind.
            switch (_widgetFilter)
            {
                // A node that is not a kaM.Kai is rejected when it has no diagram object or when
                // a0mM returns true for it with the looked-up key.
                case Quaratia.Platform.WidgetFilter.DynamicPanel:
                    if (!(node is kaM.Kai) && (diagramObject == null || rJw.PJn.a0mM(diagramObject, wxDc.FxDB.bJku(16486))))
                        return false;
                    break;
                // Here even a kaM.Kai is rejected unless it has a diagram object for which a0mM
                // returns false.
                case Quaratia.Platform.WidgetFilter.Masters:
                    if (diagramObject == null || rJw.PJn.a0mM(diagramObject, wxDc.FxDB.bJku(18026)))
                        return false;
                    break;
                // A non-kaM.Kai node passes when it has a diagram object and at least one of the
                // two a0mM checks returns false.
                case Quaratia.Platform.WidgetFilter.DynamicPanelOrMaster:
                    if (!(node is kaM.Kai) && (diagramObject == null
                        || (rJw.PJn.a0mM(diagramObject, wxDc.FxDB.bJku(16486)) && rJw.PJn.a0mM(diagramObject, wxDc.FxDB.bJku(18026)))))
                        return false;
                    break;
            }

            switch (_visibilityFilter)
            {
                // Nodes with no diagram object pass Visible. Hidden requires a diagram object
                // whose Placed is false.
                case Quaratia.Platform.VisibilityFilter.Visible:
                    if (diagramObject != null && !diagramObject.Placed)
                        return false;
                    break;
                case Quaratia.Platform.VisibilityFilter.Hidden:
                    if (diagramObject == null || diagramObject.Placed)
                        return false;
                    break;
            }

            // Rejects only unnamed diagram objects that also pass the same a0mM check that
            // DynamicPanel uses.
            if (_namedOnly && diagramObject != null && string.IsNullOrEmpty(diagramObject.Name)
                && rJw.PJn.a0mM(diagramObject, wxDc.FxDB.bJku(16486)))
                return false;

            // Adds no extra predicate, so the text test also applies the NameProvider and
            // named-only rule.
            Predicate<tQX.ElementBase> searchFilter = CreateSearchFilter(null);
            if (searchFilter(node))
                return true;
            // A reference node that fails the text test on its own is tested again through the
            // node returned by GetParent.
            if (!isReference)
                return false;
            return searchFilter(node.GetParent());
        }

        /// <summary>
        /// Returns the node's parent as a kaa.Pau. When the parent is a kaM.Kai, it returns that
        /// container's own parent instead, through a cast that throws if that parent is not a
        /// kaa.Pau.
        /// </summary>
        private kaa.Pau GetParentWidget(tQX.ElementBase node)
        {
            if (node.GetParent() == null)
                return null;
            kaa.Pau parent = node.GetParent() as kaa.Pau;
            kaM.Kai container = node.GetParent() as kaM.Kai;
            if (container != null)
                parent = (kaa.Pau)container.GetParent();
            return parent;
        }

        private void OnFilterButtonClick(object sender, C20.a2t e)
        {
            ShowFilterPopup();
        }

        /// <summary>
        /// The popup is created and tied to the filter button once. Each call then places it again,
        /// offset by the button's current height, and shows it through the button's Host.
        /// </summary>
        private void ShowFilterPopup()
        {
            if (_filterPopup == null)
            {
                nfA.afH popup = new nfA.afH(true);
                popup.qsxc(filterButton);
                popup.fsxn(_widgetFilterObject);
                _filterPopup = popup;
            }
            _filterPopup.ssxQ(new global::Geometry.Vector2D(0d, filterButton.Height));
            filterButton.Host.vsF2(_filterPopup);
        }

        public override GnV.JnP FocusTarget()
        {
            return filterTextField.FocusTarget();
        }

        public override void mCDS()
        {
            filterTextField.mCDS();
        }

        /// <summary>
        /// Defaults to false, but the only caller passes handleKeysInPanel.
        /// </summary>
        private void RaiseFilterTextChanged(bool value = false)
        {
            _filterTextChanged.Raise(this, new S2p.ValueEventArgs<bool>(value));
        }

        /// <summary>
        /// Moves the alignment link and the KeyStroke handler from the old tree to the new one.
        /// Assigning null unhooks both.
        /// </summary>
        public fQd.wQx TreeView
        {
            get { return _treeView; }
            set
            {
                if (_treeView != null)
                {
                    _treeView.SetAlignment(null);
                    _treeView.KeyStroke -= new EventHandler<Cvq.gv7>(OnTreeViewKeyDown);
                }
                _treeView = value;
                if (_treeView != null)
                {
                    _treeView.SetAlignment(this);
                    _treeView.KeyStroke += new EventHandler<Cvq.gv7>(OnTreeViewKeyDown);
                }
            }
        }

        /// <summary>
        /// Clearing TreeView first removes this view's key handler from the tree before the base
        /// dispose.
        /// </summary>
        public override void Dispose()
        {
            TreeView = null;
            base.Dispose();
        }

        /// <summary>
        /// Reads come from _filterText, filled from the field on the first read after each change.
        /// Writes go straight to the field.
        /// </summary>
        public override string Text
        {
            get
            {
                if (_filterText == null)
                    _filterText = filterTextField.Text;
                return _filterText;
            }
            set
            {
                filterTextField.Text = value;
            }
        }

        public YgM.igb<tQX.ElementBase, string> NameProvider
        {
            get { return _nameProvider; }
            set { _nameProvider = value; }
        }

        /// <summary>
        /// Builds a predicate that checks the optional filter, then the named-only rule, then the
        /// text. It reads Text and _namedOnly each time it runs, so it follows later changes.
        /// </summary>
        public Predicate<tQX.ElementBase> CreateSearchFilter(Predicate<tQX.ElementBase> filter = null)
        {
            return treeNode =>
            {
                if (filter != null && !filter(treeNode))
                    return false;

                bool namedOnly = HasFilterButton ? _namedOnly : false;
                // A null NameProvider gives an empty name. With named-only on, every node then
                // fails.
                string name = (NameProvider == null) ? "" : NameProvider.Invoke(treeNode);
                if (namedOnly && string.IsNullOrEmpty(name))
                    return false;

                // Empty filter text matches any node that got past the name check.
                if (string.IsNullOrEmpty(Text))
                    return true;
                return MatchesFilterText(treeNode.Text.ToLower());
            };
        }

        /// <summary>
        /// The text must already be lower case. It matches when it contains the whole filter text,
        /// or else each space-separated word, in any order. For "but red" on "red button", the
        /// whole phrase is not found, but "but" and "red" both are, so the result is true.
        /// </summary>
        private bool MatchesFilterText(string text)
        {
            if (text.Contains(Text.ToLower()))
                return true;
            foreach (string word in Wgh.zgc.jTqX<string>(Text.Split(' ')))
            {
                if (!text.Contains(word.ToLower()))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Runs only in panel key mode; OnFilterTextKeyDown skips in that mode so the keys are
        /// handled once. base.OnKeyStroke always runs afterwards.
        /// </summary>
        protected internal override void OnKeyStroke(Cvq.gv7 e)
        {
            if (handleKeysInPanel)
            {
                switch (e.ivPu())
                {
                    case Quaratia.Constants.AxKeys.Tab:
                    case Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Shift:
                        // Tab and the combined key value swap focus between the filter button and
                        // the text field: when gs8e() is true on the button, focus goes to the
                        // field.
                        if (filterButton != null)
                        {
                            if (filterButton.gs8e())
                                filterTextField.Focus();
                            else
                                filterButton.Focus();
                            e.RvPa(true);
                        }
                        break;
                    case Quaratia.Constants.AxKeys.Enter:
                        // Enter opens the popup if gs8e() is true on the filter button. Otherwise,
                        // if PTqx holds for the tree's KF1(), it acts on the selected item through
                        // KC2e.
                        if (filterButton != null && filterButton.gs8e())
                        {
                            ShowFilterPopup();
                            e.RvPa(true);
                        }
                        else if (Wgh.zgc.PTqx<tQX.ElementBase>(TreeView.KF1()))
                        {
                            TreeView.KC2e(new tvx.evs(TreeView.q9i(TreeView.GetSelectedItem())));
                            e.RvPa(true);
                        }
                        break;
                    case Quaratia.Constants.AxKeys.Up:
                    case Quaratia.Constants.AxKeys.Down:
                        // Forwards Up or Down to the tree first. L9Q runs if the event was not
                        // marked by then, or if qTOt holds for KF1().
                        TreeView.Q9D(e);
                        if (!e.rvPx() || Wgh.zgc.qTOt(TreeView.KF1()))
                        {
                            TreeView.L9Q();
                            e.RvPa(true);
                        }
                        // Takes focus back to this view when gs8e() is false on the field.
                        if (!filterTextField.gs8e())
                            Focus();
                        break;
                }
            }
            base.OnKeyStroke(e);
        }

        /// <summary>
        /// Sends keys from the text field to the tree outside panel key mode; does nothing while no
        /// tree is set.
        /// </summary>
        private void OnFilterTextKeyDown(object sender, Cvq.gv7 e)
        {
            // In panel key mode, OnKeyStroke handles these keys instead.
            if (TreeView == null || handleKeysInPanel)
                return;

            switch (e.ivPu())
            {
                case Quaratia.Constants.AxKeys.Tab:
                    TreeView.Focus();
                    e.RvPa(true);
                    break;
                // Down runs L9Q on the tree before moving focus into it.
                case Quaratia.Constants.AxKeys.Down:
                    TreeView.L9Q();
                    TreeView.Focus();
                    e.RvPa(true);
                    break;
                // The combined key value is only marked here, with no focus change.
                case Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Shift:
                    e.RvPa(true);
                    break;
            }
        }

        public event EventHandler FilterCollapsedChanged
        {
            add { _filterCollapsedChanged.Add(value, true); }
            remove { _filterCollapsedChanged.Remove(value); }
        }

        private void RaiseFilterCollapsedChanged()
        {
            _filterCollapsedChanged.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises FilterCollapsedChanged only when the value actually changes; setting the same
        /// value again does nothing.
        /// </summary>
        public bool FilterCollapsed
        {
            get { return _filterCollapsed; }
            set
            {
                if (FilterCollapsed == value)
                    return;
                _filterCollapsed = value;
                RaiseFilterCollapsedChanged();
            }
        }

        /// <summary>
        /// Moves focus from the tree back to the filter field for some navigation keys. Otherwise
        /// it passes printable characters to the field, so the user can start typing a filter from
        /// the tree.
        /// </summary>
        private void OnTreeViewKeyDown(object sender, Cvq.gv7 e)
        {
            // A key already marked elsewhere is ignored completely.
            if (e.rvPx())
                return;

            switch (e.ivPu())
            {
                case Quaratia.Constants.AxKeys.Tab:
                    e.RvPa(true);
                    break;
                case Quaratia.Constants.AxKeys.Escape:
                    Host.CsV9(e, this);
                    break;
                case Quaratia.Constants.AxKeys.Up:
                    // Up returns to the field only when the filter is expanded, the tree is not
                    // IsActive, and E9E() is true.
                    if (!FilterCollapsed && !TreeView.IsActive && TreeView.E9E())
                    {
                        filterTextField.Focus();
                        e.RvPa(true);
                    }
                    break;
                case Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Shift:
                    if (!FilterCollapsed && !TreeView.IsActive)
                        filterTextField.Focus();
                    e.RvPa(true);
                    break;
            }

            // Checked again after the switch, since the cases above may have called RvPa(true),
            // which ends the handling here.
            if (e.rvPx())
                return;
            // No typing is forwarded when either DNa.wNu check on the service object returns true.
            if (DNa.wNu.eTDt(AppRuntime.AppHost.Services.yCtE()) || DNa.wNu.HTDM(AppRuntime.AppHost.Services.yCtE()))
                return;

            // Only letters, digits, symbols and punctuation go on; other characters leave the key
            // to the tree.
            char keyChar = e.NvPO();
            if (!char.IsLetterOrDigit(keyChar) && !char.IsSymbol(keyChar) && !char.IsPunctuation(keyChar))
                return;
            if (TreeView.IsActive)
                return;

            // Expands the filter and appends the typed text. With "ro" in the field, typing b
            // gives "rob"; the field's change handler then filters again.
            FilterCollapsed = false;
            string typed = e.lvPB();
            filterTextField.Text = filterTextField.Text + typed;
            filterTextField.Focus();
            e.RvPa(true);
        }
    }
}
