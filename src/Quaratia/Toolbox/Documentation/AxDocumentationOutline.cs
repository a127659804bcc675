/*
 * Provides the search box for an outline tree. It lays out an optional search button, a text box
 * and an optional filter button in one grid row. The typed text, together with the widget-type,
 * visibility and named-only settings, decides which outline nodes the attached TreeList shows.
 * Text edits raise the Changed event, while filter menu changes are saved to ClientSettings and
 * rerun SearchTree, which hands the Filter predicate to the tree. Assigning Tree links the tree
 * back to this box and hooks its key handler, so keys move focus between the box, the filter
 * button and the tree. Printable keys typed in the tree are appended to the search text.
 */
using System;
using Quaratia.Client;
using Quaratia.Constants;
using Quaratia.Events;
using Quaratia.Platform;
using Quaratia.Widgets;
using Quaratia.Localization;
using AxControl = global::Qw3.kwG;
using AxGridPanel = global::Quaratia.Platform.GridPanel;
using AxMouseEventArgs = global::K7T.C7v;
using S2p;
using Icons = global::t7O.c77;
using Seq = global::Wgh.zgc;

namespace Quaratia.Toolbox.Documentation
{
    public class AxDocumentationOutline : AxGridPanel
    {
        /// <summary>
        /// Its text-changed and key-down events feed ChangedHandler and TextBoxKeyDown.
        /// </summary>
        public readonly AxSearchTextBox textbox;
        /// <summary>
        /// Created only when createSearch is true and null otherwise, which ChangedHandler checks
        /// before using it.
        /// </summary>
        private readonly AxButton _searchButton;
        /// <summary>
        /// Created only when createFilter is true, together with _filterButton; it becomes the
        /// content of the filter popup.
        /// </summary>
        private readonly OutlineFilter _filterMenu;
        private readonly AxButton _filterButton;
        /// <summary>
        /// Built on the first ShowFilterPopup call and reused for every later opening.
        /// </summary>
        private AxPopup _filterPopup;
        /// <summary>
        /// Starting value; when createFilter is true the constructor replaces this and the next two
        /// fields with the values stored in ClientSettings.
        /// </summary>
        private WidgetFilter _filter = WidgetFilter.DynamicPanel;
        private VisibilityFilter _visFilter;
        private bool _namedOnly;
        /// <summary>
        /// Passed to Changed handlers. ProcessKey acts only when it is true, and TextBoxKeyDown
        /// only when it is false; this class never sets it.
        /// </summary>
        public bool Filtered = false;
        private TreeList _treeList;
        private readonly EventList<ValueEventArgs<bool>> _changedEvent = new EventList<ValueEventArgs<bool>>();
        /// <summary>
        /// Cache behind Text; null means the next Text read fetches the text box content again.
        /// ChangedHandler clears it on every edit.
        /// </summary>
        private string _lastText;
        /// <summary>
        /// Maps a node to the string Worker tests for the named-only rule; when it is null, Worker
        /// uses "" instead.
        /// </summary>
        private Selector<OutlineNode, string> _treeFilter;
        private readonly EventList _keepTreeFocusChangedEvent = new EventList();
        private bool _keepTreeFocus;

        /// <summary>
        /// True exactly when the constructor created a filter button; Worker uses it so that the
        /// named-only setting counts only when a filter UI exists.
        /// </summary>
        private bool HasFilterButton
        {
            get { return _filterButton != null; }
        }

        public event EventHandler<ValueEventArgs<bool>> Changed
        {
            add { _changedEvent.Add(value, true); }
            remove { _changedEvent.Remove(value); }
        }

        public event EventHandler KeepTreeFocusChanged
        {
            add { _keepTreeFocusChangedEvent.Add(value, true); }
            remove { _keepTreeFocusChangedEvent.Remove(value); }
        }

        /// <summary>
        /// Builds the columns left to right, counting with column: the search button (Auto) if
        /// createSearch, the text box (Fill), then the filter button (Auto) if createFilter. For
        /// example, both flags true give columns 0, 1 and 2, while with neither the text box sits
        /// alone in column 0.
        /// </summary>
        protected AxDocumentationOutline(EventHandler<ValueEventArgs<bool>> changedHandler, string toolTip, bool createFilter, bool showClearButton, bool createSearch = false, bool first = true, ControlSize buttonSize = ControlSize.Small, bool addToSpacing = true, bool setMargin = true)
        {
            if (changedHandler != null)
            {
                Changed += changedHandler;
            }
            ToolTip = toolTip;
            var search = new AxSearchTextBox(false, first);
            search.SetShowClearButton(showClearButton);
            search.SetControlSize(buttonSize);
            textbox = search;

            if (setMargin)
            {
                // The first margin value drops to 0 when a search button is created, and the third
                // when a filter button is created.
                textbox.SetMargin(new Margins(createSearch ? 0 : 1, 1, createFilter ? 0 : 1, 0));
            }

            textbox.AddTextChangedHandler(ChangedHandler);
            textbox.AddKeyDownHandler(TextBoxKeyDown);
            SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto });
            int column = 0;

            if (createSearch)
            {
                var searchButton = new AxButton(Icons.search, new UIPoint(13, 0), false, false, null);
                searchButton.SetToggle(false);
                searchButton.SetFlat(true);
                searchButton.SetButtonSize(ControlSize.Mini);
                _searchButton = searchButton;

                if (setMargin)
                {
                    _searchButton.SetMargin(new Margins(1, 1, 0, 0));
                }

                SetColumn(column, GridSizing.GridSize.Auto, CellAlignment.Center, new AxControl[] { _searchButton });
                column++;
            }

            SetColumn(column, GridSizing.GridSize.Fill, CellAlignment.Center, new AxControl[] { textbox });
            column++;

            if (createFilter)
            {
                var filterButton = new AxButton(Icons.filter, UIPoint.Empty, false, false, null);
                filterButton.SetFlat(true);
                filterButton.ToolTip = Localizer.Translate(EncodedStrings.Get(36748));
                filterButton.SetMargin(setMargin ? new Margins(1, 1, 1, 0) : new Margins(1, 0, 0, 0));
                _filterButton = filterButton;
                _filterButton.AddClickHandler(FilterButtonClicked);
                // The persisted settings are loaded before the menu is built, so the menu opens
                // showing the saved choices.
                _filter = ClientSettings.IxBuilderWidgetFilter;
                _visFilter = ClientSettings.IxBuilderVisFilter;
                _namedOnly = ClientSettings.IxBuilderNamedOnlyFilter;
                _filterMenu = new OutlineFilter(_filter, _visFilter, _namedOnly);
                _filterMenu.AddChangedHandler(FilterButtonChanged);
                SetColumn(column, GridSizing.GridSize.Auto, CellAlignment.Center, new AxControl[] { _filterButton });
            }
        }

        /// <summary>
        /// Clears the cached text so the next Text read sees the edit, then raises Changed with the
        /// current Filtered flag. It does not rerun SearchTree itself.
        /// </summary>
        private void ChangedHandler(object sender, EventArgs args)
        {
            _lastText = null;
            OnChanged(Filtered);
            if (_searchButton == null)
            {
                return;
            }
            _searchButton.SetHighlighted(_lastText != "");
        }

        /// <summary>
        /// Copies the three settings from the menu and reapplies the tree search. It then stores
        /// them in ClientSettings, so later outlines created with a filter start from these values.
        /// </summary>
        private void FilterButtonChanged(object sender, EventArgs b)
        {
            _filter = _filterMenu.Widget;
            _visFilter = _filterMenu.Visibility;
            _namedOnly = _filterMenu.NamedOnly;
            SearchTree();
            ClientSettings.IxBuilderWidgetFilter = _filter;
            ClientSettings.IxBuilderVisFilter = _visFilter;
            ClientSettings.IxBuilderNamedOnlyFilter = _namedOnly;
        }

        private void UpdateFilterButton()
        {
            if (_filterButton == null)
            {
                return;
            }
            // Lit whenever any setting differs from its widest value. For example, widget All,
            // visibility All and named-only false leave it plain, and changing any one of them
            // lights it.
            _filterButton.SetHighlighted(_filter != WidgetFilter.All || _visFilter != VisibilityFilter.All || _namedOnly);
        }

        public void SearchTree()
        {
            // Dereferences _treeList without a check, so Tree must be assigned before this is
            // called.
            _treeList.Search(Filter, _lastText, false);
            UpdateFilterButton();
        }

        /// <summary>
        /// Tests run in order. Page nodes, forced-visible widgets and highlighted widgets pass at
        /// once. An unplaced enclosing container hides the node. The widget-type, visibility and
        /// named-only settings can then reject it. Finally the FilterTrees predicate decides.
        /// </summary>
        private bool Filter(OutlineNode node)
        {
            if (node is PageNode)
            {
                return true;
            }

            WidgetNode widget = node as WidgetNode;
            if (widget != null && widget.IsForcedVisible())
            {
                return true;
            }

            if (widget.IsHighlighted())
            {
                return true;
            }

            DiagramObject diagramObject = widget != null ? widget.DiagramObject : null;
            // Detail nodes can pass on their parent's text match at the end of this method.
            bool followsParent = node is DetailNode;

            // Walks up through GetContainer, which steps over state nodes, so a node nested
            // anywhere under an unplaced container is hidden.
            for (ContainerNode container = GetContainer(node); container != null; container = GetContainer(container))
            {
                if (!container.GetDiagramObject().Placed)
                {
                    return false;
                }
            }

            switch (_filter)
            {
                // State nodes pass this case unchecked; any other node needs a diagram object that
                // is of the type checked here.
                case WidgetFilter.DynamicPanel:
                    if (!(node is StateNode))
                    {
                        if (diagramObject == null || TypeCheck.IsNotOfType(diagramObject, EncodedStrings.Get(15540)))
                        {
                            return false;
                        }
                    }
                    break;
                // Unlike the other two cases, state nodes get no exemption here, so a node without
                // a diagram object is always rejected.
                case WidgetFilter.Repeater:
                    if (diagramObject == null || TypeCheck.IsNotOfType(diagramObject, EncodedStrings.Get(17080)))
                    {
                        return false;
                    }
                    break;
                case WidgetFilter.Container:
                    if (!(node is StateNode))
                    {
                        if (diagramObject == null)
                        {
                            return false;
                        }
                        // The node is rejected only when its object matches neither of the two
                        // types tested in the DynamicPanel and Repeater cases.
                        if (TypeCheck.IsNotOfType(diagramObject, EncodedStrings.Get(15540)) && TypeCheck.IsNotOfType(diagramObject, EncodedStrings.Get(17080)))
                        {
                            return false;
                        }
                    }
                    break;
            }

            // A node without a diagram object passes Visible but fails Hidden.
            switch (_visFilter)
            {
                case VisibilityFilter.Visible:
                    if (diagramObject != null && !diagramObject.Placed)
                    {
                        return false;
                    }
                    break;
                case VisibilityFilter.Hidden:
                    if (diagramObject == null || diagramObject.Placed)
                    {
                        return false;
                    }
                    break;
            }

            // Rejects only nodes whose diagram object has an empty name. Nodes without a diagram
            // object still face the Worker's named-only test.
            if (_namedOnly && diagramObject != null && string.IsNullOrEmpty(diagramObject.Name))
            {
                return false;
            }

            // Built fresh on each call with no extra predicate, so it reads the current text and
            // settings.
            Predicate<OutlineNode> filter = FilterTrees(null);
            if (filter(node))
            {
                return true;
            }

            if (!followsParent)
            {
                return false;
            }

            // For example, with search text "foo", a detail node whose own text lacks "foo" still
            // shows if its parent's text contains it.
            return filter(node.GetParent());
        }

        /// <summary>
        /// Returns null when there is no parent. When the parent is a state node, it returns that
        /// state's parent cast to ContainerNode; a null there ends the walk in Filter. Otherwise it
        /// returns the parent if it is a container, else null.
        /// </summary>
        private ContainerNode GetContainer(OutlineNode node)
        {
            if (node.GetParent() == null)
            {
                return null;
            }

            ContainerNode container = node.GetParent() as ContainerNode;
            StateNode state = node.GetParent() as StateNode;
            if (state == null)
            {
                return container;
            }

            return (ContainerNode)state.GetParent();
        }

        private void FilterButtonClicked(object sender, AxMouseEventArgs e)
        {
            ShowFilterPopup();
        }

        /// <summary>
        /// The popup is anchored to the filter button, and its offset is reset on every opening to
        /// the button's current height.
        /// </summary>
        private void ShowFilterPopup()
        {
            if (_filterPopup == null)
            {
                var popup = new AxPopup(true);
                popup.SetAnchor(_filterButton);
                popup.SetContent(_filterMenu);
                _filterPopup = popup;
            }

            _filterPopup.SetOffset(new Vector2D(0, _filterButton.Height));
            _filterButton.Host.OpenPopup(_filterPopup);
        }

        public override AxControl InputControl
        {
            get { return textbox.InputControl; }
        }

        public override void Activate()
        {
            textbox.Activate();
        }

        private void OnChanged(bool filtered = false)
        {
            _changedEvent.Raise(this, new ValueEventArgs<bool>(filtered));
        }

        /// <summary>
        /// Detaches the old tree's search-box link and key handler before attaching the new tree,
        /// so no tree keeps a handler into this box. Dispose assigns null here to release the
        /// current tree.
        /// </summary>
        public TreeList Tree
        {
            get { return _treeList; }
            set
            {
                if (_treeList != null)
                {
                    _treeList.SetSearchBox(null);
                    _treeList.RemoveKeyDownHandler(TreeKeyDown);
                }

                _treeList = value;

                if (_treeList != null)
                {
                    _treeList.SetSearchBox(this);
                    _treeList.AddKeyDownHandler(TreeKeyDown);
                }
            }
        }

        public override void Dispose()
        {
            Tree = null;
            base.Dispose();
        }

        /// <summary>
        /// The getter caches textbox.Text in _lastText until ChangedHandler clears it; the setter
        /// writes only to the text box.
        /// </summary>
        public override string Text
        {
            get
            {
                if (_lastText == null)
                {
                    _lastText = textbox.Text;
                }
                return _lastText;
            }
            set
            {
                textbox.Text = value;
            }
        }

        public Selector<OutlineNode, string> TreeFilter
        {
            get { return _treeFilter; }
            set { _treeFilter = value; }
        }

        /// <summary>
        /// Wraps the optional extra predicate and this owner in a Worker and returns Worker.Create.
        /// Owner state is read when the predicate runs, not when it is built.
        /// </summary>
        public Predicate<OutlineNode> FilterTrees(Predicate<OutlineNode> filter = null)
        {
            Worker worker = new Worker();
            worker.filter = filter;
            worker.owner = this;
            return new Predicate<OutlineNode>(worker.Create);
        }

        /// <summary>
        /// The caller passes already-lowercased node text. It matches if it contains the whole
        /// lowercased search text; otherwise every space-separated word must occur in it. For
        /// example, "Main Button" against "button on main page" fails the whole-phrase test, but
        /// both words are found, so it passes.
        /// </summary>
        private bool Filter2(string node)
        {
            if (node.Contains(Text.ToLower()))
            {
                return true;
            }

            foreach (string word in Seq.ToSeq<string>(Text.Split(new[] { ' ' }, StringSplitOptions.None)))
            {
                if (!node.Contains(word.ToLower()))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// base.ProcessKey is still called afterwards, even when a key was marked handled here.
        /// </summary>
        protected internal override void ProcessKey(AxKeyEventArgs a)
        {
            if (Filtered)
            {
                switch (a.KeyCode)
                {
                    // Tab and the combined key code move focus between the text box and the filter
                    // button; without a filter button they stay unhandled.
                    case AxKeys.Tab:
                    case AxKeys.Cancel | AxKeys.Back | AxKeys.Shift:
                        if (_filterButton != null)
                        {
                            if (_filterButton.HasFocus())
                            {
                                textbox.Focus();
                            }
                            else
                            {
                                _filterButton.Focus();
                            }
                            a.Handled = true;
                        }
                        break;
                    // Opens the filter popup when the filter button has focus. Otherwise, when
                    // Seq.PTqx over the selected nodes is true, it activates the tree's focused
                    // node.
                    case AxKeys.Enter:
                        if (_filterButton != null && _filterButton.HasFocus())
                        {
                            ShowFilterPopup();
                            a.Handled = true;
                        }
                        else if (Seq.PTqx<OutlineNode>(Tree.SelectedNodes()))
                        {
                            Tree.RaiseNodeActivated(new NodeActivatedEventArgs(Tree.GetNode(Tree.GetFocusedIndex())));
                            a.Handled = true;
                        }
                        break;
                    // The arrow keys go to the tree first. If it leaves them unhandled or nothing
                    // is selected, a selection is forced. Focus then returns to this panel unless
                    // the text box has it.
                    case AxKeys.Up:
                    case AxKeys.Down:
                        Tree.HandleKeyDown(a);
                        if (!a.Handled || Seq.IsEmpty(Tree.SelectedNodes()))
                        {
                            Tree.EnsureSelection();
                            a.Handled = true;
                        }
                        if (!textbox.HasFocus())
                        {
                            Focus();
                        }
                        break;
                }
            }

            base.ProcessKey(a);
        }

        /// <summary>
        /// Runs only when the box is unfiltered and has a tree. Down forces a selection before
        /// focusing the tree, so the tree has a current node, and the combined key code is
        /// swallowed.
        /// </summary>
        private void TextBoxKeyDown(object sender, AxKeyEventArgs e)
        {
            if (Tree == null || Filtered)
            {
                return;
            }

            switch (e.KeyCode)
            {
                case AxKeys.Tab:
                    Tree.Focus();
                    e.Handled = true;
                    break;
                case AxKeys.Down:
                    Tree.EnsureSelection();
                    Tree.Focus();
                    e.Handled = true;
                    break;
                case AxKeys.Cancel | AxKeys.Back | AxKeys.Shift:
                    e.Handled = true;
                    break;
            }
        }

        private void OnKeepTreeFocusChanged()
        {
            _keepTreeFocusChangedEvent.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises KeepTreeFocusChanged only on a real change. While true, TreeKeyDown keeps Up and
        /// the combined key code from moving focus to the text box.
        /// </summary>
        public bool KeepTreeFocus
        {
            get { return _keepTreeFocus; }
            set
            {
                if (KeepTreeFocus == value)
                {
                    return;
                }
                _keepTreeFocus = value;
                OnKeepTreeFocusChanged();
            }
        }

        /// <summary>
        /// Ignores keys the tree already handled. Tab is swallowed so focus stays in the tree, and
        /// Escape is forwarded through Host with this box as target. Up at the top of the tree
        /// returns focus to the text box unless KeepTreeFocus is set or a node is being edited.
        /// </summary>
        private void TreeKeyDown(object sender, AxKeyEventArgs b)
        {
            if (b.Handled)
            {
                return;
            }

            switch (b.KeyCode)
            {
                case AxKeys.Tab:
                    b.Handled = true;
                    break;
                case AxKeys.Escape:
                    Host.ForwardKey(b, this);
                    break;
                case AxKeys.Up:
                    if (!KeepTreeFocus && !Tree.IsEditing() && Tree.IsAtTop())
                    {
                        textbox.Focus();
                        b.Handled = true;
                    }
                    break;
                case AxKeys.Cancel | AxKeys.Back | AxKeys.Shift:
                    if (!KeepTreeFocus && !Tree.IsEditing())
                    {
                        textbox.Focus();
                    }
                    b.Handled = true;
                    break;
            }

            if (b.Handled)
            {
                return;
            }

            // Control and Alt combinations return unhandled and are not typed into the search.
            if (KeyState.HasControl(Keyboard.GetCurrent().GetModifiers()))
            {
                return;
            }

            if (KeyState.HasAlt(Keyboard.GetCurrent().GetModifiers()))
            {
                return;
            }

            // Only letters, digits, symbols and punctuation count as typing; spaces and control
            // characters fall outside all three tests.
            char d = b.KeyChar;
            if (!char.IsLetterOrDigit(d) && !char.IsSymbol(d) && !char.IsPunctuation(d))
            {
                return;
            }

            if (Tree.IsEditing())
            {
                return;
            }

            // Clears KeepTreeFocus, appends the key text to the search text and moves focus to the
            // box. For example, with "ma" in the box and the tree focused, pressing x makes the
            // text "max".
            KeepTreeFocus = false;
            string f = b.Text;
            textbox.Text = textbox.Text + f;
            textbox.Focus();
            b.Handled = true;
        }

        /// <summary>
        /// Holds the state captured by FilterTrees; Create is the body of the returned predicate.
        /// </summary>
        private sealed class Worker
        {
            public Predicate<OutlineNode> filter;
            public AxDocumentationOutline owner;

            /// <summary>
            /// The extra predicate rejects first. Named-only, which applies only with a filter
            /// button, then rejects nodes whose TreeFilter string is empty. Empty search text
            /// accepts everything left; otherwise Filter2 tests the lowercased node text.
            /// </summary>
            internal bool Create(OutlineNode treeNode)
            {
                if (filter != null && !filter(treeNode))
                {
                    return false;
                }

                bool namedOnly = owner.HasFilterButton && owner._namedOnly;
                string text;
                if (owner.TreeFilter == null)
                {
                    // With no TreeFilter the string is "", so in named-only mode every node
                    // reaching the test below is rejected.
                    text = "";
                }
                else
                {
                    text = owner.TreeFilter.Invoke(treeNode);
                }

                if (namedOnly && string.IsNullOrEmpty(text))
                {
                    return false;
                }

                if (string.IsNullOrEmpty(owner.Text))
                {
                    return true;
                }

                return owner.Filter2(treeNode.Text.ToLower());
            }
        }
    }
}
