/*
 * Runs a dockable explorer pane for a project's pages. It holds a page toolbar, a search panel
 * with a text filter, and a team filter that hides nodes by their team state. Initialize must run
 * before InitializeClient: Initialize wires the view events and builds the toolbars, and
 * CreateSearchPanel creates the filter box and team button that InitializeClient and UpdateFilter
 * later read. Filter text edits and team filter changes both end in UpdateFilter, which hands the
 * view one predicate. When the active document changes, the pane moves its page tree subscriptions
 * to the new document.
 */
namespace Quaratia.Ide.Controls
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Constants;
    using Quaratia.DocumentModel.Edit;
    using Quaratia.DocumentModel.Saving;
    using Quaratia.Platform;
    using Quaratia.Platform.Utils;
    using Quaratia.Platform.UI.Controls;
    using ClickEventArgs = global::C20.a2t;

    /// <summary>
    /// Subclasses supply the view and tree model. Project and CommandContext are read through
    /// pageView, so pageView must be non-null before any toolbar or initialization method runs.
    /// </summary>
    public abstract class Ide_Explorer_Pages : Ide_Controls_DockableBase
    {
        #region Fields

        /// <summary>
        /// Created in CreateSearchPanel and null until Initialize has run. UpdateFilter and the
        /// focus handlers dereference it without a check.
        /// </summary>
        protected LocalTextBox filterBox;
        protected ToolbarItem addPageToolbarItem;
        protected ToolbarItem addChildPageToolbarItem;
        protected ToolbarItem indentToolbarItem;
        protected ToolbarItem outdentToolbarItem;
        protected ContextMenuModel contextMenu;
        protected ProjectDocument currentDoc;
        protected Ide_Controls_DockableBase.SearchToolbar searchToolbar;
        protected ToolbarButton addPageButton;
        protected ToolbarButton addFolderButton;
        /// <summary>
        /// Built in CreateSearchPanel. The TeamPackageFilter setter checks it for null because the
        /// setter can run before the button exists.
        /// </summary>
        private ToolbarButton teamFilterButton;
        private Balloon teamFilterPopup;
        private TeamFilterPicker teamFilterPicker;
        /// <summary>
        /// Keeps the search text while the search box is hidden, so reopening search restores it.
        /// It is emptied when the box loses focus outside a show/hide toggle.
        /// </summary>
        private string lastFilterText;
        /// <summary>
        /// True only while HandleTeamFilterChecking runs. The lost-focus handler reads it so the
        /// focus changes caused by showing or hiding the box are ignored.
        /// </summary>
        private bool inSearchToggle;
        private TeamPackageFilter teamPackageFilter;

        #endregion

        #region Properties

        protected abstract Ide_Explorer_Pages_View pageView { get; }

        protected abstract PageTreeModel pageTree { get; }

        public abstract String Count { get; }

        protected override Quaratia.Platform.CommandContext CommandContext
        {
            get { return pageView.CommandContext; }
        }

        protected Project Project
        {
            get { return pageView.Project; }
        }

        private bool IsSearchVisible
        {
            // The checked state of the page search command decides whether search is shown. The
            // value is unboxed to bool, so a non-Boolean value would throw.
            get { return (Boolean)Project.PageSearchCommand.Info.Value; }
        }

        private TeamPackageFilter TeamPackageFilter
        {
            get { return teamPackageFilter; }
            // Keeps the button's active look in step with the filter. For example, CheckedOut
            // lights the button, and All turns it off.
            set
            {
                teamPackageFilter = value;
                if (teamFilterButton != null)
                    teamFilterButton.SetActive(teamPackageFilter != TeamPackageFilter.All);
            }
        }

        #endregion

        #region Constructors

        protected Ide_Explorer_Pages()
        {
            // Starts empty, so the first time search opens the box shows no text.
            lastFilterText = "";
        }

        #endregion

        #region Page Toolbar

        /// <summary>
        /// Builds the child-page, indent and outdent items and keeps them in fields, where
        /// subclasses can reach them, before adding all the items to one owner-placed toolbar.
        /// </summary>
        protected void SetupPagesToolbar()
        {
            addChildPageToolbarItem = BuildAddChildPageToolbarItem();
            indentToolbarItem = new ToolbarItem(Project.PageIndentCommand, String_Indent.LocalizedString, Quaratia.Ide.Common_16.indent_16);
            outdentToolbarItem = new ToolbarItem(Project.PageOutdentCommand, String_Outdent.LocalizedString, Quaratia.Ide.Common_16.outdent_16);
            addPageToolbarItem = BuildAddPageToolbarItem();

            ToolbarHost toolbarHost = GetToolbarHost();
            Toolbar toolBar = new Toolbar(String_PagesToolbar.LocalizedString, null);

            // Menu items
            ToolbarItem[] toolbarItems =
                                     {addPageToolbarItem,
                                         new ToolbarItem(Project.AddPageFolderCommand, String_AddPageFolder.LocalizedString, Quaratia.Ide.Common_16.add_folder),
                                         new ToolbarItem(Project.PageMoveUpCommand, String_MoveUp.LocalizedString, Quaratia.Ide.Common_16.move_dynamic_panel_state_up),
                                         new ToolbarItem(Project.PageMoveDownCommand, String_MoveDown.LocalizedString, Quaratia.Ide.Common_16.move_dynamic_panel_state_down),
                                         indentToolbarItem,
                                         outdentToolbarItem,
                                         new ToolbarItem(Project.PageMoveCommand, String_Move.LocalizedString, Quaratia.Ide.Common_16.GetMoveIcon()),
                                         new ToolbarItem(Project.PageSearchCommand, String_Search.LocalizedString, Quaratia.Ide.Common_16.search)
                                     };
            toolBar.SetItems(toolbarItems);

            // This will place this toolbar in the owning dockable window
            toolBar.Location = Quaratia.Platform.Component.Menus.MenuItemLocation.Owner;
            toolBar.IsVisible = true;
            toolBar.ShowText = false;
            toolBar.ShowBoxScrollButtons = false;
            toolBar.ShowSpinners = false;
            toolbarHost.AddToolbar(toolBar);
        }

        /// <summary>
        /// Virtual so a subclass can swap the command, label or icon of the add-child-page item.
        /// </summary>
        public virtual ToolbarItem BuildAddChildPageToolbarItem()
        {
            return new ToolbarItem(Project.AddChildPageCommand, String_AddChildPage.LocalizedString, Quaratia.Ide.Common_16.edit_dynamic_panel_state);
        }

        /// <summary>
        /// Virtual for the same reason. Its result is also the first item in the toolbar array.
        /// </summary>
        public virtual ToolbarItem BuildAddPageToolbarItem()
        {
            return new ToolbarItem(Project.AddPageCommand, String_AddPage.LocalizedString, Quaratia.Ide.Common_16.add_page);
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Subscribes to the view's edit events and the search command before building toolbars.
        /// The search panel is created here, so filterBox and teamFilterButton exist from this
        /// point on.
        /// </summary>
        public override void Initialize()
        {
            pageView.TreeEdited += new EventHandler<ValueChangedEventArgs<TreeEditBase>>(HandleTreeEdited);
            pageView.EditCompleted += new EventHandler<ValueChangedEventArgs<TreeEditBase>>(HandleEditCompleted);
            // Showing or hiding the search box is driven by the search command's checked state,
            // not by the box itself.
            Project.PageSearchCommand.CheckedChanged += new EventHandler(HandleTeamFilterChecking);
            SetupPagesToolbar();

            List<MenuCommandType> activationKeys = new List<MenuCommandType>();
            activationKeys.Add(MenuCommandType.PagesExplorerTABLEVEL);
            activationKeys.Add(MenuCommandType.SearchKEY);
            AddActivationKeys(activationKeys);

            List<MenuCommandType> searchKeys = new List<MenuCommandType>();
            searchKeys.Add(MenuCommandType.SearchKEY);
            // Only the search key is reported as changed, although both keys were registered as
            // activation keys above.
            OnActivationKeysChanged(searchKeys);

            ToolbarPanel searchPanel = CreateSearchPanel();
            // The search panel is placed above the page view, and the default layout is applied to
            // these panels.
            SetToolbarPanels(new ToolbarElement[] { searchPanel, ToolbarElements.FromView(pageView, "PAGES_VIEW_ID") });
            ApplyLayout(DefaultLayout);
            searchPanel.StateChanged += new EventHandler<BalloonWindowStateChangedEventArgs>(HandleToolbarPanelStateChanged);
            pageView.Host.StateChanged += new EventHandler<BalloonWindowStateChangedEventArgs>(HandleHostStateChanged);
        }

        /// <summary>
        /// Must follow Initialize: UpdateFilter reads filterBox, and the handler that runs when the
        /// active document changes reads teamFilterButton.
        /// </summary>
        public override void InitializeClient()
        {
            Client.ProjectLoaded += new EventHandler<ProjectLoadedEventArgs>(HandleProjectLoaded);
            pageView.Client = Client;
            hdw.Xdn.kxd().PCAU().X09V(new EventHandler<S2p.ValueEventArgs<DocumentChangeAction>>(HandleActiveDocumentChanged));
            // The saved filter is restored before the picker is built, so the picker opens on the
            // same value the button shows.
            TeamPackageFilter = ExplorerSettings.TeamPackageFilter;
            teamFilterPicker = new TeamFilterPicker(TeamPackageFilter, GetTheme());
            teamFilterPicker.FilterChanged += new EventHandler(HandleTeamFilterChanged);
            // Applies the restored team filter at once, even when no filter text has been typed.
            UpdateFilter();
            hdw.Xdn.kxd().PCAU().Team.rvBm(new EventHandler<EventArgs>(HandleLockstateChanged));
        }

        private ToolbarPanel CreateSearchPanel()
        {
            // The box starts hidden and is collapsed unless the search command is already checked,
            // so the panel matches the command state from the start.
            LocalTextBox textBox = new LocalTextBox(new EventHandler<ValueChangedEventArgs<bool>>(filterBox_TextChanged), false, false, true, Quaratia.Platform.ControlSize.Regular, false);
            textBox.Visible = false;
            textBox.SetTarget(pageView);
            textBox.SetCollapsed(!IsSearchVisible);
            filterBox = textBox;

            filterBox.KeyDown += new EventHandler<Quaratia.Platform.UI.Forms.KeyEventArgs>(HandleKeyDown);
            filterBox.LostFocus += new EventHandler(filterBoxLostFocus);
            filterBox.TextBox.GotFocus += new EventHandler(HandleChildGotFocus);

            // The search toolbar ties the text box to the search command. Its toggle button is the
            // one that Escape and lost focus act on.
            searchToolbar = new Ide_Controls_DockableBase.SearchToolbar(filterBox, Project.PageSearchCommand);

            addPageButton = new ToolbarButton();
            addPageButton.Image = Quaratia.Ide.Common_16.add_page;
            addPageButton.ToolTip = String_AddPageTooltip.LocalizedString;
            addPageButton.Click += new EventHandler<ClickEventArgs>(HandleAddClicked);

            addFolderButton = new ToolbarButton();
            addFolderButton.Image = Quaratia.Ide.Common_16.add_folder;
            addFolderButton.ToolTip = String_AddPageFolder.LocalizedString;
            addFolderButton.Click += new EventHandler<ClickEventArgs>(HandleAddFolderClicked);

            teamFilterButton = new ToolbarButton();
            teamFilterButton.Image = Quaratia.Ide.Common_16.filter;
            teamFilterButton.ToolTip = String_TeamFilter.LocalizedString;
            teamFilterButton.Click += new EventHandler<ClickEventArgs>(HandleTeamFilterClicked);

            // The add page, add folder and team filter buttons sit beside the search box in the
            // same panel.
            return CreateToolbarPanel(searchToolbar, new ToolbarElement[] { addPageButton, addFolderButton, teamFilterButton });
        }

        #endregion

        #region Toolbar Event Handling

        private void HandleAddClicked(object sender, ClickEventArgs args)
        {
            // Setting the command value to true runs the same add-page command as the toolbar
            // item, rather than adding a page here.
            this.Project.AddPageCommand.Info.Value = true;
        }

        private void HandleAddFolderClicked(object sender, ClickEventArgs args)
        {
            this.Project.AddPageFolderCommand.Info.Value = true;
        }

        private void FilterS_DropDown(object sender, BalloonWindowStateChangedEventArgs e)
        {
            if (filterBox.Visible)
                filterBox.Focus();
        }

        /// <summary>
        /// The popup is built on first click and reused after that. Its offset is set on every
        /// click, from the current button height, so it opens just below the button.
        /// </summary>
        private void HandleTeamFilterClicked(object sender, ClickEventArgs args)
        {
            if (teamFilterPopup == null)
            {
                Balloon popup = new Balloon(true);
                popup.SetAnchor(teamFilterButton);
                popup.SetContent(teamFilterPicker);
                teamFilterPopup = popup;
            }

            teamFilterPopup.SetOffset(new DoublePoint(0d, teamFilterButton.Height));
            teamFilterButton.Host.ShowBalloon(teamFilterPopup);
        }

        /// <summary>
        /// Order matters: the property setter updates the button's look, the view is filtered
        /// again, the choice is saved for later sessions, and then the popup closes.
        /// </summary>
        private void HandleTeamFilterChanged(object sender, EventArgs args)
        {
            TeamPackageFilter = teamFilterPicker.Team;
            UpdateFilter();
            ExplorerSettings.TeamPackageFilter = TeamPackageFilter;

            Balloon popup = teamFilterPopup;
            if (popup != null)
                popup.Hide();
        }

        /// <summary>
        /// With the All filter the button is inactive and the predicate ignores a node's team icon,
        /// so a team state change can only alter what is visible while a narrower filter is active.
        /// </summary>
        private void HandleLockstateChanged(object sender, EventArgs args)
        {
            if (teamFilterButton.IsActive())
                UpdateFilter();
        }

        #endregion

        #region Page Tree Notifications

        /// <summary>
        /// Brings the selection back into view and returns focus to the tree once an inline edit
        /// ends.
        /// </summary>
        private void HandleEditCompleted(object sender, ValueChangedEventArgs<TreeEditBase> e)
        {
            pageView.EnsureSelectionVisible();
            pageView.Focus();
        }

        /// <summary>
        /// The edit is marked unhandled and any open item it deletes is committed before the client
        /// is told about it.
        /// </summary>
        private void HandleTreeEdited(object sender, ValueChangedEventArgs<TreeEditBase> e)
        {
            e.Value.SetHandled(false);
            CloseDeletedActiveItem(e.Value);
            Client.NotifyTreeEdit(this, e.Value);
        }

        // Commits the open item when the page holding it is deleted.
        private void CloseDeletedActiveItem(TreeEditBase edit)
        {
            // A composite edit is walked recursively, so a delete nested at any depth is still
            // found.
            CompositeTreeEdit composite = edit as CompositeTreeEdit;
            if (composite != null)
            {
                foreach (TreeEditBase child in composite.GetEdits())
                    CloseDeletedActiveItem(child);
                return;
            }

            TreeEdit treeEdit = edit as TreeEdit;
            if (treeEdit == null || treeEdit.Type != TreeEditType.DeleteNode)
                return;

            if (Client.GetActiveItem() == null)
                return;

            // If the active item is not itself a document, its owner document's id is used
            // instead. So an item open inside a page matches when that page's node is deleted.
            DocumentBase document = Client.GetActiveItem() as DocumentBase;
            Guid activeId = document != null
                ? document.GetId()
                : Client.GetActiveItem().GetOwnerDocument().GetId();

            if (activeId == treeEdit.GetTree().GetNodeId(treeEdit.EditNode))
                hdw.Xdn.kxd().CommitOuterObject(true);
        }

        private void HandleProjectLoaded(object sender, ProjectLoadedEventArgs e)
        {
            pageView.Reload();
        }

        #endregion

        #region Model Event Handling

        /// <summary>
        /// Removes the handlers from the tree before the document is swapped and adds them again
        /// after. Without the removal, each document change would stack another set of handlers.
        /// </summary>
        private void HandleActiveDocumentChanged(object sender, S2p.ValueEventArgs<DocumentChangeAction> e)
        {
            if (currentDoc != null)
            {
                pageTree.PageAdded -= new EventHandler<PageEventArgs>(HandlePageAdded);
                pageTree.PageRemoved -= new EventHandler<PageEventArgs>(HandlePageRemoved);
                pageTree.PagesCleared -= new EventHandler(HandlePagesCleared);
            }

            // The title is refreshed on every document change, because the page count it may show
            // depends on the document.
            OnTitleChanged(EventArgs.Empty);
            UpdateResourceList();

            currentDoc = hdw.Xdn.kxd().rCA5();
            pageTree.PageAdded += new EventHandler<PageEventArgs>(HandlePageAdded);
            pageTree.PageRemoved += new EventHandler<PageEventArgs>(HandlePageRemoved);
            pageTree.PagesCleared += new EventHandler(HandlePagesCleared);
            // The team button is shown only when the same team check that
            // GetNodeVisibilityInCurrentFilter tests returns true.
            teamFilterButton.Visible = hdw.Xdn.kxd().PCAU().Team.FvBh();
        }

        /// <summary>
        /// An empty hook. Subclasses can override it to refresh their own lists when the active
        /// document changes.
        /// </summary>
        protected virtual void UpdateResourceList()
        {
        }

        private void HandlePageRemoved(object sender, PageEventArgs e)
        {
            OnTitleChanged(EventArgs.Empty);
        }

        private void HandlePageAdded(object sender, PageEventArgs e)
        {
            OnTitleChanged(EventArgs.Empty);
        }

        private void HandlePagesCleared(object sender, EventArgs e)
        {
            OnTitleChanged(EventArgs.Empty);
        }

        #endregion

        #region Filter Text Box Logic

        protected void filterBox_TextChanged(object sender, EventArgs e)
        {
            UpdateFilter();
        }

        /// <summary>
        /// Combines the typed text and the team predicate into one filter. The text is also passed
        /// to the view on its own.
        /// </summary>
        private void UpdateFilter()
        {
            pageView.Search(filterBox.CreateFilter(new Predicate<ExplorerNode>(GetNodeVisibilityInCurrentFilter)), filterBox.Text, false);
        }

        /// <summary>
        /// Every node passes when there is no client or the team check is false. Otherwise the
        /// node's team icon must match the current filter.
        /// </summary>
        private bool GetNodeVisibilityInCurrentFilter(ExplorerNode node)
        {
            if (Client == null || !hdw.Xdn.kxd().PCAU().Team.FvBh())
                return true;

            ILocalNode lnode = node as ILocalNode;
            // Nodes without a team state show only under All. For example, under the Conflicts
            // filter such a node is hidden.
            if (lnode == null)
                return TeamPackageFilter == TeamPackageFilter.All;

            switch (TeamPackageFilter)
            {
                case TeamPackageFilter.CheckedIn:
                    return lnode.GetLocalIcon() == IconModifierType.CheckedIn;
                case TeamPackageFilter.CheckedOut:
                    // Pages that are new and only local count as checked out. Under CheckedOut, a
                    // node whose icon is NewLocal is shown.
                    return ((lnode.GetLocalIcon() == IconModifierType.CheckedOut) || (lnode.GetLocalIcon() == IconModifierType.NewLocal));
                case TeamPackageFilter.CheckedOutByOthers:
                    return lnode.GetLocalIcon() == IconModifierType.ExternalCheckedOut;
                case TeamPackageFilter.Conflicts:
                    return lnode.GetLocalIcon() == IconModifierType.Conflict;
                default:
                    return true;
            }
        }

        /// <summary>
        /// The handler acts only when focus has really left the box and no show/hide toggle is
        /// running. In that case the saved text is cleared, so the next open starts empty.
        /// </summary>
        private void filterBoxLostFocus(object sender, EventArgs e)
        {
            if (!inSearchToggle && !filterBox.IsFocused())
            {
                lastFilterText = "";
                searchToolbar.ToggleButton.SetActive(true);
            }
        }

        /// <summary>
        /// Raises the guard flag around the focus changes below, so the lost-focus handler does not
        /// clear lastFilterText during the switch.
        /// </summary>
        private void HandleTeamFilterChecking(object sender, EventArgs args)
        {
            inSearchToggle = true;

            if (IsSearchVisible)
            {
                filterBox.SetCollapsed(false);
                filterBox.Visible = true;
                // Restoring the saved text raises the text-changed handler, which filters the tree
                // again.
                filterBox.Text = lastFilterText;
                filterBox.Focus();
                pageView.EnsureSelectionVisible();
            }
            else
            {
                filterBox.SetCollapsed(true);
                // The text is saved before it is cleared. Clearing it filters the tree again with
                // an empty text, so the filter is dropped while search is hidden.
                lastFilterText = filterBox.Text;
                filterBox.Visible = false;
                filterBox.Text = "";
                pageView.EnsureSelectionVisible();
                pageView.Focus();
            }

            inSearchToggle = false;
        }

        #endregion

        #region Escape Key

        /// <summary>
        /// Escape turns the search toggle off and returns focus to the tree. Marking the key as
        /// handled keeps it from being processed any further.
        /// </summary>
        private void HandleKeyDown(object sender, Quaratia.Platform.UI.Forms.KeyEventArgs e)
        {
            if (e.Key == AxKeys.Escape)
            {
                searchToolbar.ToggleButton.SetActive(false);
                pageView.Focus();
                e.Handled = true;
            }
        }

        #endregion Escape Key
    }
}
