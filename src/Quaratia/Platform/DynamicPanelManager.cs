/*
 * Shows the active page as an outline tree and narrows it with one predicate that combines
 * widget-type, visibility, named-only and interactive-only settings with the text of a collapsible
 * search box. Initialize loads the settings from AppSettings, and they are written back whenever
 * the filter popup applies or the sort changes. The search re-runs on search-text edits, on
 * changes to the active project and on filter apply, while a change of active page reloads the
 * outline. The visibility of the search box follows the tree's search option, with savedSearchText
 * and updatingSearchVisibility keeping the two in step.
 */
using System;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Elements;
using Quaratia.DocumentModel.Saving;
using Quaratia.Interaction;
using Quaratia.Project;
using Quaratia.SystemProvider;
using Quaratia.Utility;
using Quaratia.Widgets;
using PointD = global::Quaratia.Geometry.Vector2D;
using Localizer = global::Quaratia.Localization.Localizer;
using UIElement = global::Qw3.kwG;
using ClickEventArgs = global::P57.H55;

namespace Quaratia.Platform
{
    public class DynamicPanelManager : ToolPane
    {
        /// <summary>
        /// Created in Initialize; AttachClient and every handler dereference it, so Initialize has
        /// to run first.
        /// </summary>
        private OutlineView outlineView;
        private SearchControl searchControl;
        /// <summary>
        /// These defaults are replaced in Initialize by the values stored in AppSettings.
        /// </summary>
        private WidgetFilter filter = WidgetFilter.DynamicPanel;
        private Platform.VisibilityFilter visibilityFilter = Platform.VisibilityFilter.All;
        private bool namedOnly;
        private bool interactiveOnly;
        /// <summary>
        /// Besides ordering the outline, this picks the filter button's image in
        /// UpdateFilterButton.
        /// </summary>
        private OrderSort widgetManagerSort;

        private FilterControl filterControl;
        private FilterPopup filterPopup;
        private ToolPane.SearchItem searchItem;
        private ToolbarButton filterButton;
        /// <summary>
        /// The project whose Changed event is currently subscribed, kept so the handler can be
        /// detached when the active project switches.
        /// </summary>
        private ProjectDocument project;

        // Search text kept while the search box is hidden.
        private string savedSearchText = "";
        /// <summary>
        /// True while SearchOption_Changed collapses or expands the box, so
        /// SearchControl_CollapsedChanged ignores the events that causes.
        /// </summary>
        private bool updatingSearchVisibility;

        public override ToolBoxContext GetToolBoxContext()
        {
            return ToolBoxContext.ObjectDrilldown;
        }

        public override string GetTextTooltip()
        {
            return Localizer.Translate(StringTable.Get(37086));
        }

        protected override string GetHelpTitle()
        {
            return Localizer.Translate(StringTable.Get(37104));
        }

        protected override string GetHelpText()
        {
            return Localizer.Translate(StringTable.Get(37114));
        }

        public override int GetPreferredWidth()
        {
            return 200;
        }

        public override string GetPaneId()
        {
            return StringTable.Get(8026);
        }

        protected override CommandContext GetCommandContext()
        {
            return CommandContext.DynamicPanel;
        }

        internal OutlineTree GetOutlineTree()
        {
            return outlineView.Tree;
        }

        public override void Initialize()
        {
            // The view stays editable and accepts drag and drop, and state nodes are listed under
            // their panels.
            OutlineView view = new OutlineView(Client);
            view.SetDisplayOptions(AppSettings.Instance.OutlineDisplayOptions);
            view.SetShowStates(true);
            view.ReadOnly = false;
            view.AllowDragDrop = true;
            outlineView = view;

            filter = AppSettings.Instance.WidgetManagerWidgetFilter;
            visibilityFilter = AppSettings.Instance.WidgetManagerVisibilityFilter;
            namedOnly = AppSettings.Instance.WidgetManagerNamedOnly;
            interactiveOnly = AppSettings.Instance.WidgetManagerInteractiveOnly;
            outlineView.SetInteractiveOnly(interactiveOnly);
            widgetManagerSort = AppSettings.Instance.WidgetManagerOrderSort;
            outlineView.SetOrderSort(widgetManagerSort);
            // filterButton is still null here, so this returns at once; CreateToolbar calls it
            // again once the button exists.
            UpdateFilterButton();

            // Seeded with the loaded values so the popup first opens showing the current settings.
            filterControl = new FilterControl(filter, visibilityFilter, namedOnly, interactiveOnly, widgetManagerSort);
            filterControl.ApplyPressed += new EventHandler(FilterControl_ApplyPressed);
            filterControl.SortChanged += new EventHandler(FilterControl_SortChanged);

            Toolbar toolbar = CreateToolbar();
            // This must follow CreateToolbar, because the search reads searchControl.Text and
            // searchControl is only assigned there.
            SearchControl_ApplyFilter();
            GetOutlineTree().GetSearchOption().Changed += new EventHandler(SearchOption_Changed);

            SetDockSides(new DockSide[] { DockSide.Left, DockSide.Right });
            SetDefaultDockSides(new DockSide[] { DockSide.Right });
            SetPreferredSize(ToolPane.DefaultPaneSize);
            SetContent(new UIElement[] { toolbar, ScrollContainer.Create(outlineView, StringTable.Get(37122)) });

            outlineView.Host.PointerPressed += new EventHandler<PointerEventArgs>(OnOutlinePointerPressed);
            PointerPressed += new EventHandler<PointerEventArgs>(OnPanePointerPressed);
        }

        public void UpdateDisplayOptions()
        {
            outlineView.SetDisplayOptions(AppSettings.Instance.OutlineDisplayOptions);
        }

        public override void AttachClient()
        {
            outlineView.Client = Client;
            Client.Initialized += new EventHandler(Client_Initialized);
            Client.ActivePageChanged += new EventHandler<ActivePageChangedEventArgs>(Client_ActivePageChanged);
            Client.ProjectHolder.ProjectChanged += new EventHandler<ValueEventArgs<DocumentChangeAction>>(Client_ProjectChanged);
        }

        private Toolbar CreateToolbar()
        {
            // The box starts hidden and collapsed, and only appears once the tree's search option
            // is turned on.
            SearchTextBox searchBox = new SearchTextBox(new EventHandler<ValueEventArgs<bool>>(SearchControl_SearchTextChanged), false, false, true, ControlSize.Regular, false);
            searchBox.Visible = false;
            searchBox.SetNavigationTarget(outlineView);
            searchBox.SetCollapsed(true);
            searchControl = searchBox;

            searchControl.KeyDown += new EventHandler<AxKeyEventArgs>(SearchControl_KeyDown);
            searchControl.CollapsedChanged += new EventHandler(SearchControl_CollapsedChanged);
            searchControl.TextBox.GotFocus += new EventHandler(OnChildGotFocus);

            searchItem = new ToolPane.SearchItem(searchControl, GetOutlineTree().GetSearchOption());
            searchItem.ToggleButton.ToolTip = Localizer.Translate(StringTable.Get(37150));

            ToolbarIconButton button = new ToolbarIconButton();
            button.Image = ClientResource.filter_asc;
            button.ToolTip = Localizer.Translate(StringTable.Get(37182));
            filterButton = button;
            filterButton.Click += new EventHandler<ClickEventArgs>(FilterButton_Click);

            UpdateFilterButton();

            return ToolPane.BuildToolbar(searchItem, new UIElement[] { filterButton });
        }

        private void SearchOption_Changed(object sender, EventArgs e)
        {
            updatingSearchVisibility = true;
            // Showing the box restores the text saved when it was last hidden; hiding saves the
            // text and then empties the box, so later ApplyFilter calls search with an empty
            // string.
            if ((bool)GetOutlineTree().GetSearchOption().Info.Value) {
                searchControl.SetCollapsed(false);
                searchControl.Visible = true;
                searchControl.Text = savedSearchText;
                searchControl.Focus();
            }
            else {
                searchControl.SetCollapsed(true);
                savedSearchText = searchControl.Text;
                searchControl.Visible = false;
                searchControl.Text = "";
                outlineView.Focus();
            }
            updatingSearchVisibility = false;
        }

        private void Client_Initialized(object sender, EventArgs e)
        {
            if (Client.ActiveDocument != null) {
                Guid guid = Client.ActiveDocument.RootPackage.RootGuid;
                Package package = Client.ActiveProject.GetPackage(guid);
            }
        }

        private void Client_ActivePageChanged(object sender, ActivePageChangedEventArgs e)
        {
            outlineView.Reload();
        }

        private void Client_ProjectChanged(object sender, ValueEventArgs<DocumentChangeAction> e)
        {
            // Removing with a new delegate works because delegates compare by target and method;
            // unsubscribing first means a previous project no longer triggers filtering and
            // repeated events never subscribe twice.
            if (project != null) {
                project.Changed -= new EventHandler<EventArgs>(Project_Changed);
            }
            project = Client.ActiveProject;
            if (project != null) {
                project.Changed += new EventHandler<EventArgs>(Project_Changed);
            }
        }

        private void Project_Changed(object sender, EventArgs e)
        {
            SearchControl_ApplyFilter();
        }

        void FilterControl_ApplyPressed(object sender, EventArgs e)
        {
            // The fields are copied before the search re-runs because Filter reads these fields,
            // not the control.
            filter = filterControl.Widget;
            visibilityFilter = filterControl.Visibility;
            namedOnly = filterControl.NamedOnly;
            interactiveOnly = filterControl.InteractiveOnly;
            outlineView.SetInteractiveOnly(interactiveOnly);

            SearchControl_ApplyFilter();

            AppSettings vs = AppSettings.Instance;
            vs.WidgetManagerWidgetFilter = filter;
            vs.WidgetManagerVisibilityFilter = visibilityFilter;
            vs.WidgetManagerNamedOnly = namedOnly;
            vs.WidgetManagerInteractiveOnly = interactiveOnly;

            UpdateFilterButton();
        }

        void FilterControl_SortChanged(object sender, EventArgs e)
        {
            // A reset request is one-shot: it is cleared so the next SortChanged counts as a real
            // sort change, and the stored sort is left untouched.
            if (filterControl.ResetOrderRequested) {
                outlineView.ResetOrder();
                filterControl.ResetOrderRequested = false;
                return;
            }

            widgetManagerSort = filterControl.Sort;
            outlineView.SetOrderSort(widgetManagerSort);
            AppSettings.Instance.WidgetManagerOrderSort = widgetManagerSort;
            UpdateFilterButton();

            // Scrolling is only attempted while the view is attached to a host.
            if (outlineView.Host != null) {
                outlineView.ScrollToSelection();
            }
        }

        void SearchControl_SearchTextChanged(object sender, EventArgs e)
        {
            SearchControl_ApplyFilter();
        }

        private void SearchControl_ApplyFilter()
        {
            outlineView.Search(new Predicate<OutlineNode>(Filter), searchControl.Text, false);
        }

        /// <summary>
        /// Checks run in a fixed order and the first failing one rejects the node. A widget node is
        /// judged by its own widget, a state node by the panel that owns the state, and any other
        /// node by no widget at all.
        /// </summary>
        bool Filter(OutlineNode node)
        {
            // The page node is always shown.
            if (node is PageNode) {
                return true;
            }

            WidgetNode widgetNode = node as WidgetNode;
            StateNode stateNode = node as StateNode;

            Widget w;
            if (widgetNode != null) {
                w = widgetNode.Widget;
            }
            else if (stateNode != null) {
                w = stateNode.State.Panel;
            }
            else {
                w = null;
            }

            // Every enclosing widget must be placed.
            WidgetNode parentNode = GetParentWidgetNode(node);
            while (parentNode != null) {
                if (!parentNode.Widget.Placed) {
                    return false;
                }
                parentNode = GetParentWidgetNode(parentNode);
            }

            switch (filter) {
                case WidgetFilter.DynamicPanel:
                    // In this mode, and in the combined mode, state nodes skip the type test; in
                    // Repeater mode a state node is tested through its panel, and a node with no
                    // widget fails.
                    if (!(node is StateNode)) {
                        if (w == null || WidgetTypes.IsNotType(w, StringTable.Get(16486)))
                            return false;
                    }
                    break;
                case WidgetFilter.Repeater:
                    if (w == null || WidgetTypes.IsNotType(w, StringTable.Get(18026)))
                        return false;
                    break;
                case WidgetFilter.DynamicPanelAndRepeater:
                    if (!(node is StateNode)) {
                        if (w == null)
                            return false;
                        if (WidgetTypes.IsNotType(w, StringTable.Get(16486)) && WidgetTypes.IsNotType(w, StringTable.Get(18026)))
                            return false;
                    }
                    break;
            }

            switch (visibilityFilter) {
                case Platform.VisibilityFilter.Visible:
                    // Visible keeps nodes that have no widget, while Hidden drops them. For
                    // example, under Hidden a placed widget fails at the second condition.
                    if (w != null && !w.Placed)
                        return false;
                    break;
                case Platform.VisibilityFilter.Hidden:
                    if (w == null || w.Placed)
                        return false;
                    break;
            }

            if (namedOnly) {
                // A named state is accepted at once, bypassing the interactive and search tests;
                // nodes with no widget are not rejected here.
                if (stateNode != null && stateNode.StateInfo.IsNamed) {
                    return true;
                }
                if (w != null && string.IsNullOrEmpty(w.Name)) {
                    return false;
                }
            }

            if (interactiveOnly && w != null && !w.HasInteractions()) {
                return false;
            }

            // Passing null asks the search box for its match predicate on the current text. A
            // state node also matches when its parent widget matches, so the states of a matching
            // panel stay listed.
            Predicate<OutlineNode> match = searchControl.GetMatchPredicate(null);
            if (match(node)) {
                return true;
            }
            if (stateNode != null) {
                return match(node.Parent);
            }
            return false;
        }

        private WidgetNode GetParentWidgetNode(OutlineNode node)
        {
            // A node whose parent is a state gets the state's parent through a direct cast, so
            // that parent is expected to be a WidgetNode. Any other parent type yields null
            // through the as cast, which ends the loop in Filter.
            if (node.Parent == null) {
                return null;
            }

            WidgetNode parentWidgetNode = node.Parent as WidgetNode;
            StateNode parentStateNode = node.Parent as StateNode;
            if (parentStateNode != null) {
                return (WidgetNode)parentStateNode.Parent;
            }
            return parentWidgetNode;
        }

        private void SearchControl_KeyDown(object sender, AxKeyEventArgs e)
        {
            // Escape unchecks the search toggle and returns focus to the tree; marking the key
            // handled keeps the box from processing it further.
            if (e.Key == AxKeys.Escape) {
                searchItem.ToggleButton.SetChecked(false);
                outlineView.Focus();
                e.Handled = true;
            }
        }

        private void SearchControl_CollapsedChanged(object sender, EventArgs e)
        {
            // Only an expansion made by the user gets here: it starts a fresh search with no saved
            // text and checks the toggle, so the search option matches the box.
            if (updatingSearchVisibility) {
                return;
            }
            if (!searchControl.IsCollapsed()) {
                savedSearchText = "";
                searchItem.ToggleButton.SetChecked(true);
            }
        }

        private void FilterButton_Click(object sender, EventArgs e)
        {
            // The popup is built once, with filterControl as its content, and reused; the offset
            // is set on every click so the popup sits one button height below the button.
            if (filterPopup == null) {
                FilterPopup popup = new FilterPopup(true);
                popup.SetAnchor(filterButton);
                popup.SetContent(filterControl);
                filterPopup = popup;
            }
            filterPopup.SetOffset(new PointD(0d, filterButton.Height));
            filterButton.Host.ShowPopup(filterPopup);
        }

        private void UpdateFilterButton()
        {
            // Guards the call from Initialize, which runs before CreateToolbar has created the
            // button.
            if (filterButton == null) {
                return;
            }

            // The button shows as checked whenever any setting narrows the list; the sort only
            // affects its image, with BackToFront selecting the descending icon.
            filterButton.SetChecked(filter != WidgetFilter.All ||
                visibilityFilter != Platform.VisibilityFilter.All ||
                namedOnly || interactiveOnly);

            filterButton.Image = widgetManagerSort != OrderSort.BackToFront
                ? ClientResource.filter_asc
                : ClientResource.filter_dsc;
        }
    }
}
