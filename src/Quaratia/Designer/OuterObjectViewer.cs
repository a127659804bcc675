/*
 * Shows a strip of tabs, at most one per package id of the current design document, with a menu
 * button on the right that opens a list of all tabs and the close commands. The tabs list holds
 * display order, and RecalculateTabPosition lays it out left to right, keeps the tabs that fit as
 * visible, stretches them when some are hidden, and refreshes the tab list menu.
 * SyncWithActiveObject moves the selection to the client's active package. Clicks, the tab list
 * and the next/previous commands instead ask the client through nLec to open a package and object.
 * A separate history list, newest last, drives the history-based next and previous commands. Every
 * change to the open tabs or the selection is written to the document settings by SaveTabSettings,
 * and LoadTabsFromSettings rebuilds the tabs from them. The mouse handlers carry pressed, hovered
 * and dragged tabs from button down through move to button up, and drag-and-drop reorders tabs
 * inside the strip.
 */
using System;
using System.Collections.Generic;

namespace Quaratia.Designer
{
    public class OuterObjectViewer : XOFN.YOFg
    {
        // All open tabs, in display order.
        private readonly List<OuterObjectTab> tabs;
        // Tabs that fit into the tab area.
        private readonly List<OuterObjectTab> visibleTabs;

        /// <summary>
        /// Set only while a drag started in TL0C is running; DrawTabs highlights it instead of the
        /// hovered tab.
        /// </summary>
        private OuterObjectTab draggingTab;
        /// <summary>
        /// The current tab, or null when none. CurrentTabId, the close commands, history navigation
        /// and SaveTabSettings all read it.
        /// </summary>
        private OuterObjectTab selectedTab;
        /// <summary>
        /// Layout rebuilt by RecalculateTabPosition; tabs that don't fit get Rect.Empty. Callers
        /// that index it directly (ShowTabToolTip, GetCloseButtonBounds) need a tab that was
        /// present at the last layout, or the indexer throws.
        /// </summary>
        private readonly Dictionary<OuterObjectTab, global::Geometry.Rect> tabBounds;

        /// <summary>
        /// Position of the last button press. Between presses it is (int.MinValue, int.MinValue),
        /// so any real pointer position is far beyond the 8-unit click and drag thresholds used in
        /// zLWM and TL0C.
        /// </summary>
        private global::Quaratia.Geometry.Vector2D mouseDownPos;

        // tab under the mouse when the button was pressed
        private OuterObjectTab hotTab;
        // tab whose close button was pressed
        private OuterObjectTab closeButtonTab;
        /// <summary>
        /// True only when the press started on the menu button; the list menu opens only if the
        /// release lands there too.
        /// </summary>
        private bool menuButtonPressed;

        /// <summary>
        /// Hover state from the last mouse move, used only for highlighting; each change
        /// invalidates just the affected rectangles.
        /// </summary>
        private OuterObjectTab hoverTab;
        private OuterObjectTab hoverCloseButtonTab;
        private bool menuButtonHovering;

        /// <summary>
        /// Target of the shared Close and Close Others commands: the right-clicked tab, or the
        /// selected tab when the menu button opened the list menu.
        /// </summary>
        private OuterObjectTab rightClickTab;

        // recently used tabs, most recent last
        private readonly List<HistoryTab> historyTabs;
        /// <summary>
        /// Receives a formatted line from LogTabAction for each tab action; created with the
        /// argument 10 and cleared on a full reload.
        /// </summary>
        private readonly wV5s.uV5L<string> tabLog;

        /// <summary>
        /// Set by RecalculateTabPosition at the right edge of the control; hit-tested on press,
        /// release and move.
        /// </summary>
        private global::Geometry.Rect menuButtonBounds;
        /// <summary>
        /// Both menus stay null until SetClient calls SetupContextMenus, which UpdateTabList checks
        /// for.
        /// </summary>
        private lMoT.MMoH tabListMenu;
        private lMoT.MMoH tabContextMenu;
        /// <summary>
        /// Holds the list control whose items mirror tabs, one per tab in display order.
        /// </summary>
        private HMfC.RMfD tabListCommand;

        /// <summary>
        /// The document whose package events reach Project_PackageRemoved; ReloadTabs moves the
        /// handler when the document changes.
        /// </summary>
        private dIDy.DesignDocument project;

        // set while the tab list selection is changed by the viewer itself
        private bool updatingSelection;
        /// <summary>
        /// While true, SyncWithActiveObject returns at once. It is a single flag, not a counter, so
        /// the first resume ends every suspension.
        /// </summary>
        private bool updatesSuspended;

        /// <summary>
        /// Only creates empty collections. The client, the menus and the document are wired later
        /// by SetClient and ReloadTabs, so methods that touch Client must not run before SetClient.
        /// </summary>
        public OuterObjectViewer()
        {
            tabs = new List<OuterObjectTab>();
            visibleTabs = new List<OuterObjectTab>();
            tabBounds = new Dictionary<OuterObjectTab, global::Geometry.Rect>();
            mouseDownPos = new global::Quaratia.Geometry.Vector2D(int.MinValue, int.MinValue);
            historyTabs = new List<HistoryTab>();
            tabLog = new wV5s.uV5L<string>(10);
        }

        /// <summary>
        /// Guid.Empty when no tab is selected.
        /// </summary>
        public Guid CurrentTabId
        {
            get
            {
                return selectedTab == null ? Guid.Empty : selectedTab.Id;
            }
        }

        /// <summary>
        /// Assigned once in SetClient; nearly every operation dereferences it.
        /// </summary>
        public qsM.MsA Client { get; private set; }

        /// <summary>
        /// The part of the strip left of the menu button, one tab high, computed in
        /// RecalculateTabPosition.
        /// </summary>
        public global::Geometry.Rect TabArea { get; private set; }

        /// <summary>
        /// Anchors the tooltip at the tab's top-left corner, or 8 units in from its right edge when
        /// atRight is set.
        /// </summary>
        private void ShowTabToolTip(string text, OuterObjectTab tab, bool atRight = false)
        {
            global::Geometry.Rect bounds = tabBounds[tab];
            ShowToolTip(text, atRight ? new global::Quaratia.Geometry.Vector2D(bounds.Right - 8d, bounds.Y) : bounds.Location);
        }

        private void ShowToolTip(string text, global::Quaratia.Geometry.Vector2D location)
        {
            // Shifts the anchor 39 units down before handing it to the host.
            Host.ShowToolTip(this, location.Offset(0d, 39d), text);
        }

        /// <summary>
        /// Builds two menus that share the same three close commands. The list menu opened by the
        /// menu button adds a separator and a list of all tabs, while the right-click context menu
        /// holds only the close items. Because the commands are shared, their handlers act on
        /// rightClickTab rather than on the menu they came from.
        /// </summary>
        private void SetupContextMenus()
        {
            tabListMenu = new lMoT.MMoH(null);
            tabContextMenu = new lMoT.MMoH(null);

            HMfC.RMfD closeCommand = new HMfC.RMfD(lLQ0.ELQe.ULf1(56218), new ButtonCommands.ButtonCommand(null, null, Array.Empty<CommandModel.Shortcuts.CommandShortcut>()), null, null, null, null);
            closeCommand.Info.OnFire += new EventHandler(Close_menuItem_Clicked);

            global::Menus.MenuItem closeItem = new global::Menus.MenuItem(null, null, null);
            closeItem.sMQs(closeCommand);
            closeItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56232));
            tabListMenu.dMo8(closeItem);

            HMfC.RMfD closeAllCommand = new HMfC.RMfD(lLQ0.ELQe.ULf1(56254), new ButtonCommands.ButtonCommand(null, null, Array.Empty<CommandModel.Shortcuts.CommandShortcut>()), null, null, null, null);
            closeAllCommand.Info.OnFire += new EventHandler(CloseAll_menuItem_Clicked);

            global::Menus.MenuItem closeAllItem = new global::Menus.MenuItem(null, null, null);
            closeAllItem.sMQs(closeAllCommand);
            closeAllItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56274));
            tabListMenu.dMo8(closeAllItem);

            HMfC.RMfD closeOthersCommand = new HMfC.RMfD(lLQ0.ELQe.ULf1(56306), new ButtonCommands.ButtonCommand(null, null, Array.Empty<CommandModel.Shortcuts.CommandShortcut>()), null, null, null, null);
            closeOthersCommand.Info.OnFire += new EventHandler(CloseOthers_menuItem_Clicked);

            global::Menus.MenuItem closeOthersItem = new global::Menus.MenuItem(null, null, null);
            closeOthersItem.sMQs(closeOthersCommand);
            closeOthersItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56330));
            tabListMenu.dMo8(closeOthersItem);

            global::Menus.MenuItem separatorItem = new global::Menus.MenuItem(null, null, null);
            separatorItem.Text = lLQ0.ELQe.ULf1(18804);
            tabListMenu.dMo8(separatorItem);

            // Created empty; UpdateTabList fills the items after each layout.
            KM68.SM64 tabList = new KM68.SM64(Quaratia.Platform.Component.Commands.ListStyle.List, new string[0], new object[0], 0, false, false);
            tabList.SM6X(true);
            tabList.HM6z(4);
            // Picking an entry fires TabList_SelectionChanged, which ignores changes made while
            // updatingSelection is set.
            tabList.OnFire += new EventHandler(TabList_SelectionChanged);

            tabListCommand = new HMfC.RMfD(lLQ0.ELQe.ULf1(56366), tabList, null, null, null, null);

            global::Menus.MenuItem tabListItem = new global::Menus.MenuItem(null, null, null);
            tabListItem.sMQs(tabListCommand);
            tabListItem.Text = lLQ0.ELQe.ULf1(56386);
            tabListMenu.dMo8(tabListItem);

            global::Menus.MenuItem contextCloseItem = new global::Menus.MenuItem(null, null, null);
            contextCloseItem.sMQs(closeCommand);
            contextCloseItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56232));
            tabContextMenu.dMo8(contextCloseItem);

            global::Menus.MenuItem contextCloseAllItem = new global::Menus.MenuItem(null, null, null);
            contextCloseAllItem.sMQs(closeAllCommand);
            contextCloseAllItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56274));
            tabContextMenu.dMo8(contextCloseAllItem);

            global::Menus.MenuItem contextCloseOthersItem = new global::Menus.MenuItem(null, null, null);
            contextCloseOthersItem.sMQs(closeOthersCommand);
            contextCloseOthersItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56330));
            tabContextMenu.dMo8(contextCloseOthersItem);
        }

        /// <summary>
        /// Replaces the list items with one (tab, name) pair per tab in display order, so a list
        /// index equals the index in tabs, which UpdateTabListSelection relies on. Returns early
        /// until the menus exist.
        /// </summary>
        private void UpdateTabList()
        {
            if (tabListMenu == null)
            {
                return;
            }

            KM68.SM64 tabList = (KM68.SM64)tabListCommand.Info;
            tabList.aMPy(eVaz.mVap.eVCO(eVaz.mVap.Select(tabs, t => new KeyValuePair<object, string>(t, t.Name))));
            UpdateTabListSelection();
        }

        /// <summary>
        /// Moves the list selection to the selected tab's index, or -1 from IndexOf when none is
        /// selected. It writes only when the index differs, so no needless selection change fires.
        /// </summary>
        private void UpdateTabListSelection()
        {
            KM68.SM64 tabList = (KM68.SM64)tabListCommand.Info;
            int index = tabs.IndexOf(selectedTab);
            if (tabList.zFcR() == index)
            {
                return;
            }
            tabList.FFc6(index);
        }

        void CloseAll_menuItem_Clicked(object sender, EventArgs e)
        {
            CloseAllTabs();
        }

        /// <summary>
        /// Wired to the client's close-all command in SetClient.
        /// </summary>
        private void CloseAllTabs_Changed(object sender, EventArgs e)
        {
            CloseAllTabs();
        }

        /// <summary>
        /// Closes all the tabs.
        /// </summary>
        private void CloseAllTabs()
        {
            // The predicate takes every tab except the selected one; the selected tab is closed
            // afterwards, so by then the list is empty and CloseTab takes its empty-list path
            // instead of selecting a successor for each closed tab.
            foreach (OuterObjectTab tab in eVaz.mVap.lVD1(eVaz.mVap.CVkx(tabs, t => t != selectedTab)))
            {
                CloseTab(tab, false);
            }

            if (selectedTab != null)
            {
                CloseTab(selectedTab, false);
            }

            // Every CloseTab above runs with saveSettings false, so the settings are written once
            // here.
            SaveTabSettings();
        }

        void CloseOthers_menuItem_Clicked(object sender, EventArgs e)
        {
            // Keeps only rightClickTab. Closing the selected tab last leaves rightClickTab as the
            // single remaining tab, so the reselection inside CloseTab (NextOuterObjectTab with
            // one tab) lands on it.
            foreach (OuterObjectTab tab in eVaz.mVap.lVD1(eVaz.mVap.CVkx(tabs, t => t != selectedTab && t != rightClickTab)))
            {
                CloseTab(tab, false);
            }

            if (selectedTab != null && selectedTab != rightClickTab)
            {
                CloseTab(selectedTab, false);
            }

            SaveTabSettings();
        }

        void Close_menuItem_Clicked(object sender, EventArgs e)
        {
            // Does nothing when no tab was right-clicked and the list menu has not been opened.
            if (rightClickTab != null)
            {
                CloseTab(rightClickTab, true);
            }
        }

        private void TabList_SelectionChanged(object sender, EventArgs e)
        {
            // Skips changes the viewer made itself and empty selections; otherwise the client is
            // asked to open the chosen tab's package and object.
            if (updatingSelection)
            {
                return;
            }

            OuterObjectTab tab = (OuterObjectTab)((KM68.SM64)sender).Value;
            if (tab == null)
            {
                return;
            }

            Client.nLec(tab.PackageId, tab.ObjectId, false);
        }

        /// <summary>
        /// Must run before the other methods. It subscribes to the document and to six navigation
        /// and close commands and builds the menus; each call adds these handlers again.
        /// </summary>
        public void SetClient(qsM.MsA client)
        {
            Client = client;
            Client.QLna().EyoY(new EventHandler<V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(CurrentActiveObject_AfterExecute));
            SetupContextMenus();
            Client.qLnu().NextOuterObject.Info.OnFire += new EventHandler(NextOuterObject_Changed);
            Client.qLnu().PreviousOuterObject.Info.OnFire += new EventHandler(PreviousOuterObject_Changed);
            Client.qLnu().NextOuterObjectVisibleOrder.Info.OnFire += new EventHandler(NextOuterObjectVisibleOrder_Changed);
            Client.qLnu().PreviousOuterObjectVisibleOrder.Info.OnFire += new EventHandler(PreviousOuterObjectVisibleOrder_Changed);
            Client.qLnu().CloseOuterObject.Info.OnFire += new EventHandler(CloseOuterObject_Changed);
            Client.qLnu().CloseAllTabs.Info.OnFire += new EventHandler(CloseAllTabs_Changed);
        }

        void CloseOuterObject_Changed(object sender, EventArgs e)
        {
            // Closes the selected tab and saves; the count check covers an empty strip.
            if (tabs.Count == 0)
            {
                return;
            }

            CloseTab(selectedTab, true);
        }

        /// <summary>
        /// Steps to the next newer history entry, wrapping from the newest to the oldest. After
        /// SyncWithActiveObject the selected tab is always last in the history, so with history [A,
        /// B, C] and C selected it picks A. Without a history entry it falls back to display order:
        /// the tab to the left, or the last tab from the first.
        /// </summary>
        void PreviousOuterObject_Changed(object sender, EventArgs e)
        {
            if (tabs.Count < 1)
            {
                return;
            }

            OuterObjectTab tab;
            if (tabs.Count == 1)
            {
                tab = tabs[0];
            }
            else
            {
                HistoryTab historyTab = FindHistoryTab(selectedTab);
                if (historyTab != null)
                {
                    int historyIndex = historyTabs.IndexOf(historyTab) + 1;
                    if (historyIndex >= historyTabs.Count)
                    {
                        historyIndex = 0;
                    }
                    tab = FindTab(historyTabs[historyIndex]);
                }
                else
                {
                    int index = tabs.IndexOf(selectedTab);
                    tab = index > 0 ? tabs[index - 1] : tabs[tabs.Count - 1];
                }
            }

            // Brings a hidden target into view before asking the client to open it; a visible one
            // keeps its place.
            MoveTabToFront(tab);
            LogTabAction(lLQ0.ELQe.ULf1(56408), tab);
            Client.nLec(tab.PackageId, tab.ObjectId, false);
        }

        /// <summary>
        /// Maps a history entry back to the open tab with the same Id.
        /// </summary>
        private OuterObjectTab FindTab(HistoryTab historyTab)
        {
            return eVaz.mVap.WV7Y(eVaz.mVap.CVkx(tabs, t => t.Id == historyTab.TabId));
        }

        /// <summary>
        /// Finds the history entry carrying this tab's Id.
        /// </summary>
        private HistoryTab FindHistoryTab(OuterObjectTab tab)
        {
            return eVaz.mVap.WV7Y(eVaz.mVap.CVkx(historyTabs, h => h.TabId == tab.Id));
        }

        void NextOuterObject_Changed(object sender, EventArgs e)
        {
            NextOuterObjectTab();
        }

        /// <summary>
        /// Ignores history and walks strictly by display order to the left, wrapping from the first
        /// tab to the end. A single tab selects itself.
        /// </summary>
        void PreviousOuterObjectVisibleOrder_Changed(object sender, EventArgs e)
        {
            if (tabs.Count < 1)
            {
                return;
            }

            OuterObjectTab tab;
            if (tabs.Count == 1)
            {
                tab = tabs[0];
            }
            else
            {
                int index = tabs.IndexOf(selectedTab);
                if (index == 0)
                {
                    tab = tabs[eVaz.mVap.CV6u(tabs)];
                }
                else
                {
                    tab = tabs[index - 1];
                }
            }

            MoveTabToFront(tab);
            LogTabAction(lLQ0.ELQe.ULf1(56422), tab);
            Client.nLec(tab.PackageId, tab.ObjectId, false);
        }

        /// <summary>
        /// Display-order counterpart walking right, wrapping from the last tab to the first.
        /// </summary>
        void NextOuterObjectVisibleOrder_Changed(object sender, EventArgs e)
        {
            if (tabs.Count < 1)
            {
                return;
            }

            OuterObjectTab tab;
            if (tabs.Count == 1)
            {
                tab = tabs[0];
            }
            else
            {
                int index = tabs.IndexOf(selectedTab);
                if (index == eVaz.mVap.CV6u(tabs))
                {
                    tab = tabs[0];
                }
                else
                {
                    tab = tabs[index + 1];
                }
            }

            MoveTabToFront(tab);
            LogTabAction(lLQ0.ELQe.ULf1(56422), tab);
            Client.nLec(tab.PackageId, tab.ObjectId, false);
        }

        /// <summary>
        /// Moves to the next tab in the tab history. Wraps around at the start of the history.
        /// </summary>
        private void NextOuterObjectTab()
        {
            // With a history entry it takes the entry before it, wrapping to the newest; with
            // history [A, B, C] and C selected that is B, with A selected it is C. Without an
            // entry it takes the next tab in display order modulo the count. When CloseTab calls
            // this the closed tab is already out of tabs, so IndexOf gives -1 and (-1 + 1) % n
            // picks the first tab.
            if (tabs.Count < 1)
            {
                return;
            }

            OuterObjectTab tab;
            if (tabs.Count == 1)
            {
                tab = tabs[0];
            }
            else
            {
                HistoryTab historyTab = FindHistoryTab(selectedTab);
                if (historyTab == null)
                {
                    tab = tabs[(tabs.IndexOf(selectedTab) + 1) % tabs.Count];
                }
                else
                {
                    int historyIndex = historyTabs.IndexOf(historyTab) - 1;
                    if (historyIndex < 0)
                    {
                        historyIndex = historyTabs.Count - 1;
                    }
                    tab = FindTab(historyTabs[historyIndex]);
                }
            }

            MoveTabToFront(tab);
            LogTabAction(lLQ0.ELQe.ULf1(56450), tab);
            Client.nLec(tab.PackageId, tab.ObjectId, false);
        }

        void CurrentActiveObject_AfterExecute(object sender, V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
        {
        }

        /// <summary>
        /// Rebuilds the tabs for the current project. When keepTabs is set, the open tabs are kept
        /// and those whose package no longer exists are closed.
        /// </summary>
        public void ReloadTabs(bool keepTabs)
        {
            // Moves the package handler from the previous document to the current one, so only one
            // document at a time closes tabs through Project_PackageRemoved.
            if (project != null)
            {
                project.oOCZ(new EventHandler<xODM.hODA>(Project_PackageRemoved));
            }

            project = Client.hLn7();

            if (project != null)
            {
                project.KOCX(new EventHandler<xODM.hODA>(Project_PackageRemoved));
            }

            if (keepTabs)
            {
                // Checks the selected tab last, for the same reason as in CloseAllTabs. Tabs whose
                // package is gone are closed; the others are rebound to the current document
                // through SetProject.
                IEnumerable<OuterObjectTab> tabsToCheck = eVaz.mVap.CVkx(tabs, t => t != selectedTab);
                if (selectedTab != null)
                {
                    tabsToCheck = eVaz.mVap.gV7p(tabsToCheck, new OuterObjectTab[] { selectedTab });
                }

                foreach (OuterObjectTab tab in eVaz.mVap.lVD1(tabsToCheck))
                {
                    if (Client.QLna().gyor().gODS(tab.PackageId) == null)
                    {
                        CloseTab(tab, false);
                    }
                    else
                    {
                        tab.SetProject(Client.hLn7());
                    }
                }

                SaveTabSettings();
                return;
            }

            // A full reload drops log, history, selection and every tab before rebuilding them
            // from the document settings.
            tabLog.QV5i();
            historyTabs.Clear();
            selectedTab = null;
            tabs.Clear();
            visibleTabs.Clear();
            LoadTabsFromSettings();
            RecalculateTabPosition();
            COF6(false, false);
        }

        private void Project_PackageRemoved(object sender, xODM.hODA e)
        {
            // Goes through CloseTabs so that a selected tab of the removed package is closed last
            // and the settings are written once.
            CloseTabs(eVaz.mVap.CVkx(tabs, t => t.PackageId == e.Info.PackageId));
        }

        /// <summary>
        /// Stores the editor's current object id on the selected tab and saves, so clicking the tab
        /// later passes that id to nLec.
        /// </summary>
        public void UpdateSelectedTab()
        {
            if (selectedTab == null)
            {
                return;
            }

            selectedTab.ObjectId = Client.Editor.Pcjo();
            SaveTabSettings();
        }

        public YVS5.dVSP SuspendUpdates()
        {
            updatesSuspended = true;
            // The returned object is built around ResumeUpdates, which clears the flag.
            return new YVS5.dVSP(new rVaK.dVau(ResumeUpdates), null);
        }

        private void ResumeUpdates()
        {
            updatesSuspended = false;
        }

        /// <summary>
        /// Selects (or opens) the tab of the package that holds the current active object.
        /// </summary>
        public void SyncWithActiveObject()
        {
            if (updatesSuspended)
            {
                return;
            }

            // Every tab is detached from its diagram object here and reattached at the end, so
            // tabs only follow objects of the current active object.
            DetachTabObjects();

            // With no active object the selection and history are dropped, but the tabs stay open.
            if (Client.fLer() == null)
            {
                selectedTab = null;
                SaveTabSettings();
                historyTabs.Clear();
                return;
            }

            // Blocks TabList_SelectionChanged while SetSelectedTab moves the list selection, so
            // the viewer's own change does not call nLec again.
            updatingSelection = true;
            using (VOFf(true))
            {
                Guid packageId = Client.hHh();
                // Nothing changes when the selected tab already shows the active package.
                if (selectedTab == null || selectedTab.PackageId != packageId)
                {
                    if (selectedTab != null)
                    {
                        // Moves the old tab's history entry to the end; AddToHistory then appends
                        // the new tab after it, so the history ends with [..., old, new] and
                        // NextOuterObjectTab leads straight back to the old tab.
                        HistoryTab historyTab = FindHistoryTab(selectedTab);
                        if (historyTab != null && historyTabs.IndexOf(historyTab) != historyTabs.Count - 1)
                        {
                            historyTabs.Remove(historyTab);
                            historyTabs.Add(historyTab);
                        }
                    }

                    OuterObjectTab tab = eVaz.mVap.vV7G(tabs, t => t.PackageId == packageId);
                    if (tab == null)
                    {
                        tab = CreateChildObjectAndTab(packageId, Guid.Empty);
                        // A new tab goes to index 0, so the next layout makes it visible at the
                        // left.
                        tabs.Insert(0, tab);
                        LogTabAction(lLQ0.ELQe.ULf1(56464), tab);
                        SetSelectedTab(tab);
                    }
                    else
                    {
                        LogTabAction(lLQ0.ELQe.ULf1(56478), tab);
                        // An existing tab is moved only when it is hidden.
                        MoveTabToFront(tab);
                        SetSelectedTab(tab);
                    }

                    AddToHistory(tab);
                }
            }

            AttachActiveObjects();
            SaveTabSettings();
            updatingSelection = false;
        }

        /// <summary>
        /// Moves a tab that is not visible to the front of the tab list.
        /// </summary>
        private void MoveTabToFront(OuterObjectTab tab)
        {
            if (visibleTabs.Contains(tab))
            {
                return;
            }

            // Visible tabs keep their place so the strip does not jump; a hidden one moves to
            // index 0, where the next layout makes it visible.
            tabs.Remove(tab);
            tabs.Insert(0, tab);
        }

        /// <summary>
        /// Makes the tab the newest history entry: unchanged if already last, otherwise the old
        /// entry is removed and a new one appended, so [A, B, C] with A becomes [B, C, A].
        /// </summary>
        private void AddToHistory(OuterObjectTab tab)
        {
            HistoryTab historyTab = FindHistoryTab(tab);
            if (historyTab != null)
            {
                if (historyTabs.IndexOf(historyTab) == historyTabs.Count - 1)
                {
                    return;
                }
                historyTabs.Remove(historyTab);
            }

            historyTabs.Add(new HistoryTab(tab.Id));
        }

        private void LoadTabsFromSettings()
        {
            // Reads the stored active pair (mytQ) and the stored package/object pairs (wytm).
            cywb.aywj settings = Client.QLna().DocumentSettings;
            dIDy.DesignDocument currentProject = Client.hLn7();
            ValueTypes.ValuePair<Guid, Guid> activeTab = settings.mytQ();

            // When the stored active package no longer exists, the active pair is cleared and
            // replaced by the first stored pair whose package still exists. If none is found, the
            // client is asked to open nothing, every tab is closed and loading stops.
            if (currentProject.gODS(activeTab.First) == null)
            {
                settings.zytf(new ValueTypes.ValuePair<Guid, Guid>(Guid.Empty, Guid.Empty));
                foreach (ValueTypes.ValuePair<Guid, Guid> pkgObjIdPair in settings.wytm())
                {
                    if (Client.hLn7().gODS(pkgObjIdPair.First) != null)
                    {
                        settings.zytf(pkgObjIdPair);
                        break;
                    }
                }

                activeTab = settings.mytQ();
                if (activeTab.First == Guid.Empty)
                {
                    activeTab = settings.mytQ();
                    if (activeTab.Second == Guid.Empty)
                    {
                        Client.nLec(Guid.Empty, Guid.Empty, false);
                        CloseAllTabs();
                        return;
                    }
                }
            }

            // create tabs for all stored tabs whose package still exists
            foreach (ValueTypes.ValuePair<Guid, Guid> pkgObjIdPair in Client.QLna().DocumentSettings.wytm())
            {
                if (Client.hLn7().gODS(pkgObjIdPair.First) == null)
                {
                    continue;
                }

                // Skips pairs whose package already has a tab, keeping at most one tab per
                // package.
                if (!eVaz.mVap.yV7Q(eVaz.mVap.CVkx(tabs, t => t.PackageId == pkgObjIdPair.First)))
                {
                    tabs.Add(CreateChildObjectAndTab(pkgObjIdPair.First, pkgObjIdPair.Second));
                }
            }

            // Seeds the history with one entry per loaded tab.
            foreach (OuterObjectTab tab in eVaz.mVap.vVRd(tabs))
            {
                historyTabs.Add(new HistoryTab(tab.Id));
            }

            RecalculateTabPosition();
            AttachActiveObjects();
        }

        /// <summary>
        /// Stores the open tabs and the selected tab in the document settings.
        /// </summary>
        private void SaveTabSettings()
        {
            // Pairs are stored in display order, so a reload restores the same order.
            IEnumerable<ValueTypes.ValuePair<Guid, Guid>> tabIds = eVaz.mVap.Select(tabs, t => new ValueTypes.ValuePair<Guid, Guid>(t.PackageId, t.ObjectId));
            Client.QLna().DocumentSettings.myth(tabIds);

            cywb.aywj settings = Client.QLna().DocumentSettings;
            // The default pair is written when nothing is selected.
            settings.zytf(selectedTab == null
                ? default(ValueTypes.ValuePair<Guid, Guid>)
                : new ValueTypes.ValuePair<Guid, Guid>(selectedTab.PackageId, selectedTab.ObjectId));
        }

        /// <summary>
        /// For each tab of the active object's package that stores an object id, looks that id up
        /// among the active diagram's objects and binds the result to the tab, which then listens
        /// to its changes. Returns at once when there is no active object.
        /// </summary>
        private void AttachActiveObjects()
        {
            if (Client.fLer() == null)
            {
                return;
            }

            cOam.GOad activeObject = Client.fLer().PFrl();
            foreach (OuterObjectTab tab in tabs)
            {
                if (tab.PackageId == activeObject.PackageId && tab.ObjectId != Guid.Empty)
                {
                    tab.SetObject(((oyUQ.gyUo)activeObject).Diagram.DiagramObjects.Iyxa(tab.ObjectId));
                }
            }
        }

        /// <summary>
        /// Unbinds every tab's object, removing the change handlers the tabs added.
        /// </summary>
        private void DetachTabObjects()
        {
            foreach (OuterObjectTab tab in tabs)
            {
                tab.SetObject(null);
            }
        }

        /// <summary>
        /// Takes tabs from the left while the running width fits the tab area; the first one that
        /// overflows ends the visible list even if a later, narrower tab would fit. With an area of
        /// 300 and widths 120, 120, 80, the first two are visible (240) and the third stops the
        /// loop at 320.
        /// </summary>
        private void CalculateVisibleTabs()
        {
            visibleTabs.Clear();
            double width = 0d;
            foreach (OuterObjectTab tab in tabs)
            {
                width += tab.Width;
                if (!(width <= TabArea.Width))
                {
                    return;
                }
                visibleTabs.Add(tab);
            }
        }

        /// <summary>
        /// Spreads the remaining width of the tab area over the visible tabs.
        /// </summary>
        private void StretchVisibleTabs()
        {
            // Only runs when some tabs are hidden. The spare width is split evenly: an area of 300
            // with visible widths 120 + 120 leaves 60, so each grows by 30 to 150 and they are
            // placed at Left and Left + 150, filling the area.
            List<OuterObjectTab> stretchedTabs = visibleTabs;
            if (stretchedTabs.Count == 0)
            {
                return;
            }

            int totalWidth = eVaz.mVap.lVCQ(eVaz.mVap.Select(stretchedTabs, t => t.Width));
            double extraWidth = (TabArea.Width - totalWidth) / stretchedTabs.Count;
            double left = TabArea.Left;

            foreach (OuterObjectTab tab in stretchedTabs)
            {
                global::Geometry.Rect bounds = tabBounds[tab];
                bounds.X = left;
                bounds.Width = bounds.Width + extraWidth;
                tabBounds[tab] = bounds;
                left = bounds.Right;
            }
        }

        /// <summary>
        /// Places the menu button at the right edge and gives the rest of the width to TabArea,
        /// then rebuilds every entry in tabBounds: visible tabs side by side at their own width,
        /// hidden tabs as Rect.Empty. Ends by refreshing the tab list menu, so it runs on every
        /// change to order, width or size.
        /// </summary>
        private void RecalculateTabPosition()
        {
            int tabHeight = gUig.yUir.Current.PUGb();
            int top = 0;
            int menuButtonWidth = gUig.yUir.Current.UUGT();

            menuButtonBounds = new global::Geometry.Rect(Width - menuButtonWidth + 1d, top, menuButtonWidth, tabHeight);
            TabArea = new global::Geometry.Rect(0d, top, Width - menuButtonWidth, tabHeight);

            CalculateVisibleTabs();
            tabBounds.Clear();

            double left = TabArea.Left;
            foreach (OuterObjectTab tab in tabs)
            {
                if (!visibleTabs.Contains(tab))
                {
                    tabBounds[tab] = global::Geometry.Rect.Empty;
                    continue;
                }

                tabBounds[tab] = new global::Geometry.Rect(left, top, tab.Width, tabHeight);
                left += tab.Width;
            }

            if (tabs.Count != visibleTabs.Count)
            {
                StretchVisibleTabs();
            }

            UpdateTabList();
        }

        /// <summary>
        /// Builds a tab bound to the current document. When a root object id is given and the
        /// client's current object is of type nOXp with that id from bORZ, that object is bound at
        /// once.
        /// </summary>
        private OuterObjectTab CreateChildObjectAndTab(Guid packageId, Guid rootObjectId)
        {
            OuterObjectTab tab = new OuterObjectTab();
            tab.PackageId = packageId;
            tab.ObjectId = rootObjectId;
            tab.Owner = this;

            tab.SetProject(Client.hLn7());

            if (rootObjectId != Guid.Empty)
            {
                if (Client.fLer() is OOXz.nOXp && Client.fLer().bORZ() == rootObjectId)
                {
                    tab.SetObject((OOXz.nOXp)Client.fLer());
                    return tab;
                }

                Client.hLn7().gODS(packageId);
            }

            return tab;
        }

        private void InvalidateTab(OuterObjectTab tab)
        {
            // Only tabs that have a layout entry are invalidated.
            if (tabBounds != null && tabBounds.ContainsKey(tab))
            {
                uOFP(tabBounds[tab] + new global::Geometry.Size2D(0d, 1d));
            }
        }

        /// <summary>
        /// Returns the first tab in display order whose bounds contain the point, or null.
        /// </summary>
        private OuterObjectTab TabAtPoint(global::Quaratia.Geometry.Vector2D point)
        {
            foreach (OuterObjectTab tab in tabs)
            {
                if (!tabBounds.ContainsKey(tab))
                {
                    continue;
                }

                if (tabBounds[tab].Contains(point))
                {
                    return tab;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the tab to selected and updates the widths of the old and the new selected tab.
        /// </summary>
        private void SetSelectedTab(OuterObjectTab tab)
        {
            if (tab == selectedTab)
            {
                return;
            }

            OuterObjectTab previousTab = selectedTab;
            selectedTab = tab;

            if (previousTab != null)
            {
                previousTab.UpdateWidth();
            }

            if (selectedTab != null)
            {
                selectedTab.UpdateWidth();
            }

            // Layout, repaint and list selection follow every real change; selecting the same tab
            // again does nothing.
            RecalculateTabPosition();
            COF6(false, false);
            UpdateTabListSelection();
        }

        private void CloseTabs(IEnumerable<OuterObjectTab> tabsToClose)
        {
            // Defers the selected tab to the end, so closing it runs the reselection at most once,
            // against the tabs that are left.
            bool closeSelectedTab = false;
            foreach (OuterObjectTab tab in eVaz.mVap.lVD1(tabsToClose))
            {
                if (tab == selectedTab)
                {
                    closeSelectedTab = true;
                }
                else
                {
                    CloseTab(tab, false);
                }
            }

            if (closeSelectedTab)
            {
                CloseTab(selectedTab, false);
            }

            SaveTabSettings();
        }

        /// <summary>
        /// Closes the specified tab.
        /// </summary>
        private void CloseTab(OuterObjectTab tab, bool saveSettings = true)
        {
            LogTabAction(lLQ0.ELQe.ULf1(56218), tab);
            tab.Close();
            Host.Refresh();

            // The tab must be in tabs; IndexOf gives -1 otherwise and RemoveAt throws.
            int index = tabs.IndexOf(tab);
            tabs.RemoveAt(index);

            // Clears mouse state that still points at the closed tab.
            if (tab == hotTab)
            {
                hotTab = null;
            }

            if (tab == hoverTab)
            {
                hoverTab = null;
            }

            if (tab == hoverCloseButtonTab)
            {
                hoverCloseButtonTab = null;
            }

            // Closing the last tab tells the client to show nothing, lays out an empty strip and
            // drops the history.
            if (tabs.Count == 0)
            {
                Client.nLec(Guid.Empty, Guid.Empty, false);
                RecalculateTabPosition();
                COF6(false, false);
                historyTabs.Clear();
                if (saveSettings)
                {
                    SaveTabSettings();
                }
                return;
            }

            // The successor is picked while selectedTab still refers to the closed tab, and its
            // history entry is removed only below, so NextOuterObjectTab can still step from that
            // entry.
            if (tab == selectedTab)
            {
                NextOuterObjectTab();
                wsV.Wsc.TsU(CurrentTabId);
            }
            else
            {
                RecalculateTabPosition();
                COF6(false, false);
            }

            HistoryTab historyTab = FindHistoryTab(tab);
            if (historyTab != null)
            {
                historyTabs.Remove(historyTab);
            }

            // Callers that close several tabs pass false and save once themselves.
            if (saveSettings)
            {
                SaveTabSettings();
            }
        }

        private void ShowTabListMenu()
        {
            // Sets the list menu's Close and Close Others commands to act on the selected tab.
            rightClickTab = selectedTab;
            Client.ShowContextMenu(tabListMenu, uOFt(menuButtonBounds.SFN2()));
        }

        #region Drawing

        public override void OnPaint(f1JK.i1Ju e)
        {
            // Background first and the area below the tabs last; the tabs are drawn over the
            // background.
            DrawBackground(e);
            DrawMenuButton(e);
            DrawTabs(e);
            DrawTabArea(e);

            base.OnPaint(e);
        }

        private void DrawBackground(f1JK.i1Ju e)
        {
            gUig.yUir.Current.NUBo(e.a1Jl(), new global::Geometry.Rect(0d, 0d, Width, Height));
        }

        /// <summary>
        /// Draws the area below the tabs.
        /// </summary>
        private void DrawTabArea(f1JK.i1Ju e)
        {
            global::Geometry.Rect bounds = new global::Geometry.Rect(0d, TabArea.Bottom, Width, (double)gUig.yUir.Current.lUGB());
            gUig.yUir.Current.IUBh(e.a1Jl(), bounds);
        }

        private void DrawMenuButton(f1JK.i1Ju e)
        {
            xAkU.PAk1 graphics = e.a1Jl();
            global::Geometry.Rect clip = e.Q1Jk();
            // Skips drawing the menu button when it lies outside the clip rectangle.
            if (clip.HFcI(menuButtonBounds))
            {
                gUig.yUir.Current.rUBt(graphics, menuButtonHovering, menuButtonBounds);
            }
        }

        /// <summary>
        /// Draws all visible tabs with their close buttons.
        /// </summary>
        private void DrawTabs(f1JK.i1Ju e)
        {
            xAkU.PAk1 graphics = e.a1Jl();
            foreach (OuterObjectTab tab in visibleTabs)
            {
                global::Geometry.Rect bounds = tabBounds[tab];
                // Tabs outside the clip rectangle are skipped.
                if (!bounds.HFcI(e.Q1Jk()))
                {
                    continue;
                }

                bool selected = tab == selectedTab;
                // During a drag the dragged tab is highlighted instead of the hovered one.
                bool highlighted = draggingTab != null ? tab == draggingTab : tab == hoverTab;
                gUig.yUir.Current.AUBd(graphics, tab.Name, selected, highlighted, bounds);

                global::Geometry.Rect closeButtonBounds = GetCloseButtonBounds(tab);
                bool closeButtonHovering = tab == hoverCloseButtonTab;
                gUig.yUir.Current.kUBm(graphics, closeButtonHovering, closeButtonBounds);
            }
        }

        /// <summary>
        /// Right-aligns the close button 5 units inside the tab and centres it on the tab height
        /// measured up from the bottom, 1 unit higher. With a bottom of 24, a tab height of 24 and
        /// a 10 by 10 button: y = 24 - 12 - 5 - 1 = 6 and x = Right - 15.
        /// </summary>
        private global::Geometry.Rect GetCloseButtonBounds(OuterObjectTab tab)
        {
            global::Geometry.Rect bounds = tabBounds[tab];
            double x = bounds.Right - gUig.yUir.Current.YUGo().Width - 5d;
            double y = bounds.Bottom - gUig.yUir.Current.PUGb() / 2d - gUig.yUir.Current.YUGo().Height / 2d - 1d;
            return new global::Geometry.Rect(new global::Quaratia.Geometry.Vector2D(x, y), gUig.yUir.Current.YUGo());
        }

        #endregion

        #region Overwritten Methods

        protected override void OnResize(m12L.X12q e)
        {
            // Lays the tabs out again for the new width before the base handler runs.
            RecalculateTabPosition();
            base.OnResize(e);
        }

        public override void iL06(EventArgs e)
        {
            // Clears the tab and menu button hover and repaints both regions.
            if (hoverTab != null)
            {
                InvalidateTab(hoverTab);
            }
            hoverTab = null;

            menuButtonHovering = false;
            uOFP(menuButtonBounds);

            base.iL06(e);
        }

        public override void DL04(q1JU.P1J1 e)
        {
            // Records the press. A press on a tab's close button, or any middle-button press on a
            // tab, marks closeButtonTab so the release can close it.
            hotTab = TabAtPoint(e.Location);
            mouseDownPos = e.Location;

            if (hotTab != null &&
                (GetCloseButtonBounds(hotTab).Contains(e.Location) || e.J1JM() == Quaratia.Platform.AxMouseButtons.Middle))
            {
                closeButtonTab = hotTab;
                InvalidateTab(closeButtonTab);
            }

            menuButtonPressed = menuButtonBounds.Contains(e.Location);
            iOs5(true);

            base.DL04(e);
        }

        public override void zLWM(q1JU.P1J1 e)
        {
            iOs5(false);

            // A release within 8 units of the press counts as a click; longer movements are
            // handled as drags in TL0C.
            if (eAZd.PAZt.CASy(e.Location, mouseDownPos) < 8d)
            {
                HandleTabClick(e);
                HandleMenuButtonClick(e);
            }

            // Press state is cleared after every release, whether or not it was a click.
            clearPrivateProperties();
            base.zLWM(e);
        }

        /// <summary>
        /// Resets only press state; hover state is kept.
        /// </summary>
        private void clearPrivateProperties()
        {
            closeButtonTab = null;
            hotTab = null;
            mouseDownPos = new global::Quaratia.Geometry.Vector2D(int.MinValue, int.MinValue);
            menuButtonPressed = false;
        }

        private void HandleMenuButtonClick(q1JU.P1J1 e)
        {
            if (menuButtonBounds.Contains(e.Location) && menuButtonPressed)
            {
                ShowTabListMenu();
            }
        }

        private void HandleTabClick(q1JU.P1J1 e)
        {
            // A click counts only when release and press hit the same tab.
            OuterObjectTab tab = TabAtPoint(e.Location);
            if (tab == null || tab != hotTab)
            {
                return;
            }

            global::Geometry.Rect closeButtonBounds = GetCloseButtonBounds(tab);
            // Closes the tab when the press marked it and the release lands on the close button
            // again or is a middle-button release.
            if (closeButtonTab != null && closeButtonTab == tab &&
                (closeButtonBounds.Contains(e.Location) || e.J1JM() == Quaratia.Platform.AxMouseButtons.Middle))
            {
                // close tab on close button or middle button up
                CloseTab(tab, true);
                return;
            }

            // A right click remembers the tab for the shared close commands and opens the context
            // menu at the pointer.
            if (e.J1JM() == Quaratia.Platform.AxMouseButtons.Right)
            {
                rightClickTab = tab;
                Client.ShowContextMenu(tabContextMenu, uOFt(e.Location));
                return;
            }

            Client.nLec(tab.PackageId, tab.ObjectId, false);
        }

        public override void TL0C(q1JU.P1J1 e)
        {
            // Moving more than 8 units from a press that hit a tab starts dragging it; after
            // DoDragDrop returns, the dragged tab is opened and all press state is cleared.
            if (eAZd.PAZt.CASy(e.Location, mouseDownPos) > 8d && hotTab != null)
            {
                // start dragging the tab
                draggingTab = hotTab;
                InvalidateTab(selectedTab);
                InvalidateTab(draggingTab);

                OuterObjectTab tab = draggingTab;
                G1Ch.m1Cm data = new G1Ch.m1Cm(false);
                data.P1CX(draggingTab);
                Host.DoDragDrop(data, Quaratia.Platform.AxDragDropEffects.Move);

                Client.nLec(tab.PackageId, tab.ObjectId, false);
                draggingTab = null;
                clearPrivateProperties();
                e.b1Jm(true);
                return;
            }

            UpdateHoverTab(e);
            UpdateMenuButtonHover(e);

            // Repaints the whole host when neither a tab nor the menu button is under the pointer.
            if (hoverTab == null && !menuButtonHovering)
            {
                Host.Refresh();
            }

            e.b1Jm(true);
            base.TL0C(e);
        }

        private void UpdateHoverTab(q1JU.P1J1 e)
        {
            // Invalidates the old and new hover tab only when the hovered tab changes.
            OuterObjectTab tab = TabAtPoint(e.Location);
            if (tab != hoverTab)
            {
                if (hoverTab != null)
                {
                    InvalidateTab(hoverTab);
                }

                hoverTab = tab;

                if (hoverTab != null)
                {
                    InvalidateTab(hoverTab);
                }
            }

            // Tracks the close button under the pointer separately, with the same
            // invalidate-on-change rule.
            OuterObjectTab closeTab = hoverTab != null && GetCloseButtonBounds(hoverTab).Contains(e.Location) ? hoverTab : null;
            if (closeTab != hoverCloseButtonTab)
            {
                if (hoverCloseButtonTab != null)
                {
                    InvalidateTab(hoverCloseButtonTab);
                }

                hoverCloseButtonTab = closeTab;

                if (hoverCloseButtonTab != null)
                {
                    InvalidateTab(hoverCloseButtonTab);
                }
            }

            // No tooltip appears over a close button or over empty strip space.
            if (closeTab != null || tab == null)
            {
                return;
            }

            // show the full name only for tabs that are cut off
            if (tab.Width != gUig.yUir.Current.lUGE())
            {
                Host.Refresh();
            }
            else
            {
                ShowTabToolTip(tab.Name, tab, false);
            }
        }

        protected override void cLWe(EventArgs e)
        {
            if (!YOs7())
            {
                Host.Refresh();
            }

            base.cLWe(e);
        }

        /// <summary>
        /// Acts only when the hover state changes; a tooltip appears when the pointer enters the
        /// button.
        /// </summary>
        private void UpdateMenuButtonHover(q1JU.P1J1 e)
        {
            bool hovering = menuButtonBounds.Contains(e.Location);
            if (hovering == menuButtonHovering)
            {
                return;
            }

            menuButtonHovering = hovering;
            uOFP(menuButtonBounds);

            if (hovering)
            {
                ShowToolTip(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56492)), menuButtonBounds.Location);
            }
        }

        protected internal override void LLX0(k18N.u18g e)
        {
            iOs5(false);
            // Permits every drop effect when the drag enters.
            e.P18L(Quaratia.Platform.AxDragDropEffects.All);
            base.LLX0(e);
        }

        protected internal override void zLXK(k18N.u18g e)
        {
            e.j18U(true);
            global::Quaratia.Geometry.Vector2D location = e.Location;

            // Only accepts an OuterObjectTab that belongs to this viewer; anything else gets no
            // drop effect.
            OuterObjectTab dragTab = (OuterObjectTab)e.Data.g1CQ(typeof(OuterObjectTab));
            if (dragTab == null || !tabs.Contains(dragTab))
            {
                e.P18L(Quaratia.Platform.AxDragDropEffects.None);
                return;
            }

            e.P18L(Quaratia.Platform.AxDragDropEffects.Move);

            // Outside the tab area the Move effect stays but the order is unchanged.
            if (!TabArea.Contains(location))
            {
                return;
            }

            // find the index where the tab should be inserted
            double offset = location.X - TabArea.X;
            // The drop index counts the other visible tabs whose right edge lies left of the
            // pointer. With widths 100 and 100 and an offset of 150, the first edge (100) is
            // passed and the second (200) stops the loop, giving 1. Visible tabs are the first
            // entries of tabs, so the result is also an index in tabs.
            List<OuterObjectTab> otherTabs = eVaz.mVap.lVD1(eVaz.mVap.CVkx(visibleTabs, t => t != dragTab));
            int dropIndex = 0;
            double width = 0d;
            foreach (OuterObjectTab tab in otherTabs)
            {
                width += tabBounds[tab].Width;
                if (width >= offset)
                {
                    break;
                }
                dropIndex++;
            }

            int index = tabs.IndexOf(dragTab);
            // Reorders and relays out only when the position actually changes, not on every
            // drag-over.
            if (index != dropIndex)
            {
                tabs.RemoveAt(index);
                tabs.Insert(dropIndex, dragTab);
                RecalculateTabPosition();
                COF6(false, false);
            }

            base.zLXK(e);
        }

        #endregion

        private void LogTabAction(string action, OuterObjectTab tab)
        {
            // Uses 'S' for a tab with an object id, otherwise the first character of PackageType
            // after its first six, so PackageType must be longer than six characters.
            char kind = tab.ObjectId == Guid.Empty ? tab.PackageType.Substring(6)[0] : 'S';
            tabLog.JV5H(string.Format(lLQ0.ELQe.ULf1(56540), action, kind, tab.Name));
        }

        /// <summary>
        /// Holds only a tab's Id; FindHistoryTab and FindTab match entries and tabs by that Id.
        /// </summary>
        private class HistoryTab
        {
            private readonly Guid tabId;

            public HistoryTab(Guid tabId)
            {
                this.tabId = tabId;
            }

            public Guid TabId
            {
                get
                {
                    return tabId;
                }
            }
        }

        /// <summary>
        /// Represents a tab of the viewer.
        /// </summary>
        private class OuterObjectTab : IDisposable
        {
            /// <summary>
            /// Optional object bound through SetObject; its change events and those of its type
            /// refresh the name.
            /// </summary>
            private OOXz.nOXp diagramObject;
            private string objectName;
            private string objectTypeName;
            private uOlo.mOlh package;
            private dIDy.DesignDocument project;
            /// <summary>
            /// Makes Close run only once.
            /// </summary>
            private bool closed;

            public OuterObjectTab()
            {
                objectName = "";
                objectTypeName = "";
                Name = "";
                // A fresh Id per tab instance, so history entries identify tabs rather than
                // packages.
                Id = Guid.NewGuid();
            }

            public Guid Id { get; private set; }

            /// <summary>
            /// Must be set before SetProject or any name change, because UpdateName calls back into
            /// the owner; CreateChildObjectAndTab sets it first.
            /// </summary>
            public OuterObjectViewer Owner { private get; set; }

            public Guid PackageId { get; set; }

            public Guid ObjectId { get; set; }

            /// <summary>
            /// Set only by UpdateWidth, within the theme's minimum and maximum.
            /// </summary>
            public int Width { get; private set; }

            public string Name { get; private set; }

            /// <summary>
            /// Read from the package, which SetProject looks up.
            /// </summary>
            public string PackageType
            {
                get
                {
                    return package.fOl5();
                }
            }

            public void Dispose()
            {
                GC.SuppressFinalize(this);
                Close();
                package = null;
                project = null;
            }

            /// <summary>
            /// Unhooks Package_Changed from the old package when a project was set, then looks the
            /// package up in the new document and hooks it there. UpdateName in between gives the
            /// new package's name and makes the owner lay out again.
            /// </summary>
            public void SetProject(dIDy.DesignDocument project)
            {
                if (this.project != null)
                {
                    package.HOaL(new EventHandler(Package_Changed));
                }

                this.project = project;
                package = this.project.gODS(PackageId);
                UpdateName();

                if (this.project != null)
                {
                    package.AOaq(new EventHandler(Package_Changed));
                }
            }

            /// <summary>
            /// Stores the value and then refreshes the name and layout.
            /// </summary>
            public void SetObjectName(string name)
            {
                objectName = name;
                UpdateName();
            }

            public void SetObjectTypeName(string typeName)
            {
                objectTypeName = typeName;
                UpdateName();
            }

            /// <summary>
            /// Moves the change handlers from the old object to the new one; passing null only
            /// detaches. The stored object name and the displayed name are refreshed only when an
            /// object is given.
            /// </summary>
            public void SetObject(OOXz.nOXp obj)
            {
                if (diagramObject != null)
                {
                    diagramObject.FL6Q(new EventHandler(DiagramObject_Changed));
                    DetachObjectType();
                }

                diagramObject = obj;

                if (diagramObject != null)
                {
                    diagramObject.TL6o(new EventHandler(DiagramObject_Changed));
                    AttachObjectType();
                    objectName = diagramObject.Name;
                    UpdateName();
                }
            }

            private void DiagramObject_Changed(object sender, EventArgs e)
            {
                objectName = diagramObject.Name;
                UpdateName();
            }

            public void Close()
            {
                // Later calls return at once, so handlers are removed only once.
                if (closed)
                {
                    return;
                }

                closed = true;

                if (diagramObject != null)
                {
                    diagramObject.FL6Q(new EventHandler(DiagramObject_Changed));
                    DetachObjectType();
                    diagramObject = null;
                }

                package.HOaL(new EventHandler(Package_Changed));
            }

            private void AttachObjectType()
            {
                // Only objects of type lyA4 have a type to follow; others keep the current type
                // name.
                HyA8.lyA4 typedObject = diagramObject as HyA8.lyA4;
                if (typedObject == null)
                {
                    return;
                }

                typedObject.pL6W().LI2Y(new EventHandler(ObjectType_Changed));
                objectTypeName = typedObject.pL6W().DisplayName;
            }

            private void ObjectType_Changed(object sender, EventArgs e)
            {
                HyA8.lyA4 typedObject = diagramObject as HyA8.lyA4;
                if (typedObject != null)
                {
                    objectTypeName = typedObject.pL6W().DisplayName;
                }

                UpdateName();
            }

            private void DetachObjectType()
            {
                HyA8.lyA4 typedObject = diagramObject as HyA8.lyA4;
                if (typedObject != null)
                {
                    typedObject.pL6W().uI23(new EventHandler(ObjectType_Changed));
                }
            }

            private void Package_Changed(object sender, EventArgs e)
            {
                UpdateName();
            }

            private void UpdateName()
            {
                // Name comes from the package alone. Each change recomputes the width and relays
                // out the whole owner strip before repainting it.
                Name = package.SOlJ();
                UpdateWidth();
                Owner.RecalculateTabPosition();
                Owner.COF6(false, false);
            }

            public void UpdateWidth()
            {
                // Measures the name in the theme font with a limit of 10000, adds two theme
                // paddings and 2 more, truncates and clamps. A text width of 80.6 with paddings 12
                // and 20 gives (int)112.6 + 2 = 114, which is then clamped to the minimum sUG3 and
                // maximum lUGE.
                global::Geometry.Size2D textSize = XOFN.YOFg.bOFb(Name, gUig.yUir.Current.SUGf(), 10000d, true);
                int width = (int)(textSize.Width + gUig.yUir.Current.xUGm() + gUig.yUir.Current.IUGt()) + 2;
                Width = global::Utilities.Numerics.NumericExtensions.Clamp(width, gUig.yUir.Current.sUG3(), gUig.yUir.Current.lUGE());
            }
        }
    }
}
