/*
 * Implements a strip of document tabs. Each tab stands for a package id and, optionally, an object
 * id inside that package, and the strip draws the tabs, a menu button and a bottom line.
 * Navigation never changes the current tab directly: clicks, menus, keyboard commands and drags
 * ask Client.DCAH to open a target, and st3H later makes the matching tab current. The tab list
 * and the active pair are saved to the document settings by SaveTabs and rebuilt by LoadTabs. A
 * history list of tab ids in visit order drives one pair of next/previous commands, and display
 * order drives the other pair. ht3Q must run first, because almost every other path dereferences
 * Client.
 */
using System;
using System.Collections.Generic;

namespace iqm
{
    public class Gqw : GnV.JnP
    {
        /// <summary>
        /// Holds only a tab id, so history keeps no reference to a Tab and entries are matched by
        /// id through FindTab and FindHistoryEntry. RecordVisit appends entries, so the last
        /// element of the history list is the most recently visited tab.
        /// </summary>
        private class HistoryEntry
        {
            private readonly Guid tabId;

            public HistoryEntry(Guid tabId)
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
        /// One tab per package and object pair. It subscribes to change events on its package, its
        /// diagram object and, for OYs.oFz objects, that object's parent. On each change it
        /// recomputes Name and Width and makes Owner lay out and repaint. Owner must be assigned
        /// before any call that reaches Refresh.
        /// </summary>
        private class Tab : IDisposable
        {
            private Guid id;
            private Gqw owner;
            private Guid packageId;
            private Guid objectId;
            private MmN.Em3 diagramObject;
            private string objectName;
            private string parentName;
            private vzf.wzO package;
            private VJc.ProjectDocument packageSearcher;
            /// <summary>
            /// Makes Close run its detach logic only once, since both Dispose and the owner can
            /// call it.
            /// </summary>
            private bool closed;
            private int width;
            private string name;

            public Tab()
            {
                objectName = "";
                parentName = "";
                name = "";
                // A fresh id per tab instance, so two tabs for the same package still get
                // different history entries.
                Id = Guid.NewGuid();
            }

            public Guid Id
            {
                get
                {
                    return id;
                }
                private set
                {
                    id = value;
                }
            }

            public Gqw Owner
            {
                private get
                {
                    return owner;
                }
                set
                {
                    owner = value;
                }
            }

            public Guid PackageId
            {
                get
                {
                    return packageId;
                }
                set
                {
                    packageId = value;
                }
            }

            public Guid ObjectId
            {
                get
                {
                    return objectId;
                }
                set
                {
                    objectId = value;
                }
            }

            /// <summary>
            /// Is true only while an OYs.oFz object is attached. ut3o uses it to decide whether the
            /// tab's ObjectId must still resolve in the reloaded package.
            /// </summary>
            public bool HasParent
            {
                get
                {
                    return diagramObject is OYs.oFz;
                }
            }

            public int Width
            {
                get
                {
                    return width;
                }
                private set
                {
                    width = value;
                }
            }

            public string Name
            {
                get
                {
                    return name;
                }
                private set
                {
                    name = value;
                }
            }

            /// <summary>
            /// Reads from the package resolved in SetPackageSearcher. Log takes one character of
            /// this string when the tab has no object id.
            /// </summary>
            public string PackageType
            {
                get
                {
                    return package.gmh8();
                }
            }

            /// <summary>
            /// Close runs first so that every event handler is detached while the package and
            /// object references are still available.
            /// </summary>
            public void Dispose()
            {
                GC.SuppressFinalize(this);
                Close();
                package = null;
                packageSearcher = null;
            }

            /// <summary>
            /// Unsubscribes from the previously resolved package before replacing it, so that
            /// rebinding from ut3o does not leave a second handler on the old package. The package
            /// is resolved by PackageId, so PackageId must be set before this call.
            /// </summary>
            public void SetPackageSearcher(VJc.ProjectDocument searcher)
            {
                if (packageSearcher != null)
                {
                    package.Jmhz(OnPackageChanged);
                }
                packageSearcher = searcher;
                package = packageSearcher.Wm04(PackageId);
                // Refresh reads the new package's name into Name, so the tab shows the new package
                // before it subscribes to that package's changes.
                Refresh();
                if (packageSearcher != null)
                {
                    package.AmhL(OnPackageChanged);
                }
            }

            /// <summary>
            /// Each of these setters ends in Refresh, which triggers a relayout of the owning
            /// strip.
            /// </summary>
            public void SetObjectName(string value)
            {
                objectName = value;
                Refresh();
            }

            public void SetParentName(string value)
            {
                parentName = value;
                Refresh();
            }

            /// <summary>
            /// Detaches from the previous object and its parent before swapping, so the old object
            /// stops calling back into this tab. Passing null only detaches, which is how
            /// DetachDiagramObjects clears every tab. A non-null value is subscribed, its parent is
            /// attached, and its name is copied before the refresh.
            /// </summary>
            public void SetDiagramObject(MmN.Em3 value)
            {
                if (diagramObject != null)
                {
                    diagramObject.rCam(OnObjectChanged);
                    DetachParent();
                }
                diagramObject = value;
                if (diagramObject == null)
                {
                    return;
                }
                diagramObject.uCa3(OnObjectChanged);
                AttachParent();
                objectName = diagramObject.Name;
                Refresh();
            }

            /// <summary>
            /// Runs when the attached object changes, so the cached object name follows renames.
            /// </summary>
            private void OnObjectChanged(object sender, EventArgs e)
            {
                objectName = diagramObject.Name;
                Refresh();
            }

            /// <summary>
            /// Idempotent through the closed flag. After the first call the tab holds no object
            /// subscription and is removed from its package's change event.
            /// </summary>
            public void Close()
            {
                if (closed)
                {
                    return;
                }
                closed = true;
                if (diagramObject != null)
                {
                    diagramObject.rCam(OnObjectChanged);
                    DetachParent();
                    diagramObject = null;
                }
                package.Jmhz(OnPackageChanged);
            }

            /// <summary>
            /// Only OYs.oFz objects have a parent here. The parent's change handler added here must
            /// be removed by DetachParent on the same object, which is why SetDiagramObject and
            /// Close call DetachParent before diagramObject is replaced.
            /// </summary>
            private void AttachParent()
            {
                OYs.oFz child = diagramObject as OYs.oFz;
                if (child != null)
                {
                    child.PCYZ().Q0vU(OnParentChanged);
                    parentName = child.PCYZ().DisplayName;
                }
            }

            /// <summary>
            /// Re-reads the parent's display name on every parent change, then refreshes even when
            /// the object is not an OYs.oFz.
            /// </summary>
            private void OnParentChanged(object sender, EventArgs e)
            {
                OYs.oFz child = diagramObject as OYs.oFz;
                if (child != null)
                {
                    parentName = child.PCYZ().DisplayName;
                }
                Refresh();
            }

            private void DetachParent()
            {
                OYs.oFz child = diagramObject as OYs.oFz;
                if (child != null)
                {
                    child.PCYZ().y0vY(OnParentChanged);
                }
            }

            private void OnPackageChanged(object sender, EventArgs e)
            {
                Refresh();
            }

            /// <summary>
            /// The order matters. UpdateWidth measures Name, so Name is set first. LayoutTabs then
            /// uses the new Width, and the repaint comes last.
            /// </summary>
            private void Refresh()
            {
                Name = package.rmhH();
                UpdateWidth();
                Owner.LayoutTabs();
                Owner.Invalidate(false, false);
            }

            /// <summary>
            /// Measures Name with the theme font, adds two theme paddings plus 2, and truncates to
            /// int before clamping. Example: a text width of 80.6 with paddings of 10 and 20 gives
            /// (int)110.6 + 2 = 112. With a theme maximum of 100 the result is clamped to 100.
            /// UpdateHover treats a width equal to the maximum as a sign that the name may be cut
            /// off.
            /// </summary>
            public void UpdateWidth()
            {
                global::Quaratia.SizeD size = GnV.JnP.AsDf(Name, norratra.HtN.Current.vvn7(), 10000d, true);
                int preferredWidth = (int)(size.Width + norratra.HtN.Current.CvnZ() + norratra.HtN.Current.VvnI()) + 2;
                Width = global::Shared.Numerics.NumberExtensions.Clamp(preferredWidth, norratra.HtN.Current.rvnK(), norratra.HtN.Current.zvnG());
            }
        }

        /// <summary>
        /// Display order, with index 0 leftmost. CreateTab in st3H and BringTabIntoView put tabs at
        /// the front, so the most recently brought-in tab is laid out first.
        /// </summary>
        private readonly List<Tab> tabs;
        /// <summary>
        /// The leading run of tabs that fits in the tab area. UpdateVisibleTabs rebuilds it in
        /// LayoutTabs, so it is stale until the next layout after any reorder.
        /// </summary>
        private readonly List<Tab> visibleTabs;
        /// <summary>
        /// Set only for the duration of the drag call in QCMc. While it is set, PaintTabs
        /// highlights the dragged tab instead of the hovered one.
        /// </summary>
        private Tab draggedTab;
        private Tab currentTab;
        /// <summary>
        /// Rebuilt by each LayoutTabs so that every tab in tabs has an entry. Hidden tabs get
        /// gxqi.Qxqy.rWyH instead of a real position.
        /// </summary>
        private readonly Dictionary<Tab, gxqi.Qxqy> tabBounds;
        /// <summary>
        /// The int.MinValue point marks "no button down". Its distance to any real pointer position
        /// is far above 8, so a release without a recorded press is never treated as a click.
        /// </summary>
        private global::Geometry.Vector2D mouseDownLocation;
        private Tab pressedTab;
        /// <summary>
        /// Set on mouse down when the close glyph or the middle button was used. HandleTabClick
        /// closes the tab only if the release lands on this same tab.
        /// </summary>
        private Tab closePressedTab;
        private bool menuButtonPressed;
        private Tab hoverTab;
        private Tab closeHoverTab;
        private bool menuButtonHovered;
        /// <summary>
        /// The tab that the close, close-all and close-others commands act on. ShowTabMenu sets it
        /// to the current tab, and a right click sets it to the clicked tab.
        /// </summary>
        private Tab contextTab;
        private readonly List<HistoryEntry> history;
        /// <summary>
        /// Receives one formatted line per navigation, creation or close through Log. It is
        /// constructed with a bound of 10 and cleared when ut3o reloads without keeping tabs.
        /// </summary>
        private readonly History.BoundedStack<string> navigationLog;
        private gxqi.Qxqy menuButtonBounds;
        private yxTX.GxTp tabMenu;
        private yxTX.GxTp tabContextMenu;
        private jxTc.fxTB openTabsCommand;
        private hdw.Xdn client;
        private gxqi.Qxqy tabArea;
        private VJc.ProjectDocument packageSearcher;
        /// <summary>
        /// True while st3H runs, so OnOpenTabSelected returns early for selection events raised
        /// during that update instead of navigating again.
        /// </summary>
        private bool updating;
        /// <summary>
        /// Set by yt39 and cleared by ResumeNavigation. It is a flag, not a count, so the first
        /// resume ends every outstanding suspension. While it is set, st3H returns without doing
        /// anything.
        /// </summary>
        private bool navigationSuspended;

        public Gqw()
        {
            tabs = new List<Tab>();
            visibleTabs = new List<Tab>();
            tabBounds = new Dictionary<Tab, gxqi.Qxqy>();
            mouseDownLocation = new global::Geometry.Vector2D(int.MinValue, int.MinValue);
            history = new List<HistoryEntry>();
            navigationLog = new History.BoundedStack<string>(10);
        }

        /// <summary>
        /// Returns Guid.Empty when no tab is current. CloseTab passes this value on after it has
        /// switched away from a closed current tab.
        /// </summary>
        public Guid Pt1B()
        {
            if (currentTab != null)
            {
                return currentTab.Id;
            }
            return Guid.Empty;
        }

        /// <summary>
        /// The tab must have an entry in tabBounds. The tooltip is anchored at the tab's top-left
        /// corner, or 8 units left of its right edge when atRight is set. ShowTooltip then moves
        /// the anchor 39 units down.
        /// </summary>
        private void ShowTabTooltip(string text, Tab tab, bool atRight = false)
        {
            gxqi.Qxqy bounds = tabBounds[tab];
            global::Geometry.Vector2D location;
            if (atRight)
            {
                location = new global::Geometry.Vector2D(bounds.Right - 8d, bounds.Y);
            }
            else
            {
                location = bounds.Location;
            }
            ShowTooltip(text, location);
        }

        private void ShowTooltip(string text, global::Geometry.Vector2D location)
        {
            Host.HCEr(this, location.Offset(0d, 39d), text);
        }

        private static mxTP.VxTl CreateMenuItem(jxTc.fxTB command, string text)
        {
            mxTP.VxTl item = new mxTP.VxTl(null, null, null);
            item.VWoV(command);
            item.Text = text;
            return item;
        }

        /// <summary>
        /// Builds the menu-button menu and the right-click menu. The same three close command
        /// objects back items in both menus, so their handlers act on contextTab whichever menu
        /// fired. Only the menu-button menu gets the separator and the open-tabs list. ht3Q calls
        /// this, and UpdateOpenTabsList does nothing until it has run.
        /// </summary>
        private void CreateMenus()
        {
            yxTX.GxTp menu = new yxTX.GxTp(null);
            tabMenu = menu;
            yxTX.GxTp contextMenu = new yxTX.GxTp(null);
            tabContextMenu = contextMenu;

            jxTc.fxTB closeTabCommand = new jxTc.fxTB(wxDc.FxDB.bJku(57200), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            closeTabCommand.Info.uW9Q(OnCloseTabClick);
            menu.mWoP(CreateMenuItem(closeTabCommand, hVv.VV2.DT1g(wxDc.FxDB.bJku(57214))));

            jxTc.fxTB closeAllCommand = new jxTc.fxTB(wxDc.FxDB.bJku(57236), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            closeAllCommand.Info.uW9Q(OnCloseAllTabsClick);
            menu.mWoP(CreateMenuItem(closeAllCommand, hVv.VV2.DT1g(wxDc.FxDB.bJku(57256))));

            jxTc.fxTB closeOthersCommand = new jxTc.fxTB(wxDc.FxDB.bJku(57288), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            closeOthersCommand.Info.uW9Q(OnCloseOtherTabsClick);
            menu.mWoP(CreateMenuItem(closeOthersCommand, hVv.VV2.DT1g(wxDc.FxDB.bJku(57312))));

            mxTP.VxTl separator = new mxTP.VxTl(null, null, null);
            separator.Text = wxDc.FxDB.bJku(19750);
            menu.mWoP(separator);

            // The list starts empty. UpdateOpenTabsList refills it on every layout with one item
            // per tab.
            ValueListControls.ValueListControl openTabsList = new ValueListControls.ValueListControl(Quaratia.Platform.Component.Commands.ListStyle.List, new string[0], new object[0], 0, false, false);
            openTabsList.HasDataType = true;
            openTabsList.ListIndex = 4;
            openTabsList.uW9Q(OnOpenTabSelected);
            openTabsCommand = new jxTc.fxTB(wxDc.FxDB.bJku(57348), openTabsList, null, null, null, null);
            menu.mWoP(CreateMenuItem(openTabsCommand, wxDc.FxDB.bJku(57368)));

            contextMenu.mWoP(CreateMenuItem(closeTabCommand, hVv.VV2.DT1g(wxDc.FxDB.bJku(57214))));
            contextMenu.mWoP(CreateMenuItem(closeAllCommand, hVv.VV2.DT1g(wxDc.FxDB.bJku(57256))));
            contextMenu.mWoP(CreateMenuItem(closeOthersCommand, hVv.VV2.DT1g(wxDc.FxDB.bJku(57312))));
        }

        /// <summary>
        /// Items are keyed by the Tab object and labelled with its Name, in tabs order. As a result
        /// a list index equals the tab's index in tabs, which SyncOpenTabsSelection relies on.
        /// </summary>
        private void UpdateOpenTabsList()
        {
            if (tabMenu == null)
            {
                return;
            }
            ValueListControls.ValueListControl openTabsList = (ValueListControls.ValueListControl)openTabsCommand.Info;
            openTabsList.ValueItems = Wgh.zgc.vTqL(Wgh.zgc.Select(tabs, (Tab tab) => new KeyValuePair<object, string>(tab, tab.Name)));
            SyncOpenTabsSelection();
        }

        /// <summary>
        /// IndexOf gives -1 when there is no current tab, and -1 is then written as the selected
        /// index. The list is only written when the index differs, which avoids redundant selection
        /// changes.
        /// </summary>
        private void SyncOpenTabsSelection()
        {
            ValueListControls.ValueListControl openTabsList = (ValueListControls.ValueListControl)openTabsCommand.Info;
            int index = tabs.IndexOf(currentTab);
            if (openTabsList.SelectedIndex != index)
            {
                openTabsList.SelectedIndex = index;
            }
        }

        private void OnCloseAllTabsClick(object sender, EventArgs e)
        {
            CloseAllTabs();
        }

        private void OnCloseAllTabsCommand(object sender, EventArgs e)
        {
            CloseAllTabs();
        }

        /// <summary>
        /// Closes the non-current tabs first and the current tab last. Only the final removal then
        /// empties the list, so CloseTab takes its empty-list path once instead of switching to
        /// another tab after each closure. The settings are saved once at the end.
        /// </summary>
        private void CloseAllTabs()
        {
            foreach (Tab tab in Wgh.zgc.ITqD(Wgh.zgc.bTuF<Tab>(tabs, IsNotCurrentTab)))
            {
                CloseTab(tab, false);
            }
            if (currentTab != null)
            {
                CloseTab(currentTab, false);
            }
            SaveTabs();
        }

        /// <summary>
        /// Keeps contextTab open. The current tab is closed last, unless it is contextTab. In that
        /// case CloseTab finds one tab left and switches to it.
        /// </summary>
        private void OnCloseOtherTabsClick(object sender, EventArgs e)
        {
            foreach (Tab tab in Wgh.zgc.ITqD(Wgh.zgc.bTuF<Tab>(tabs, IsNeitherCurrentNorContextTab)))
            {
                CloseTab(tab, false);
            }
            if (currentTab != null && currentTab != contextTab)
            {
                CloseTab(currentTab, false);
            }
            SaveTabs();
        }

        /// <summary>
        /// Closes the tab the menu was opened for and saves immediately.
        /// </summary>
        private void OnCloseTabClick(object sender, EventArgs e)
        {
            if (contextTab != null)
            {
                CloseTab(contextTab, true);
            }
        }

        /// <summary>
        /// Navigates through Client.DCAH instead of selecting the tab here. It returns early while
        /// st3H is updating, because the selection change then comes from SyncOpenTabsSelection.
        /// </summary>
        private void OnOpenTabSelected(object sender, EventArgs e)
        {
            if (updating)
            {
                return;
            }
            Tab tab = (Tab)((ValueListControls.ValueListControl)sender).Value;
            if (tab != null)
            {
                Client.DCAH(tab.PackageId, tab.ObjectId, false);
            }
        }

        public hdw.Xdn Client
        {
            get
            {
                return client;
            }
            private set
            {
                client = value;
            }
        }

        public gxqi.Qxqy et14()
        {
            return tabArea;
        }

        private void SetTabArea(gxqi.Qxqy value)
        {
            tabArea = value;
        }

        /// <summary>
        /// Initialization entry point. It stores the client, subscribes to its document change
        /// event, builds both menus and attaches the six next, previous and close command handlers.
        /// It must run before any method that reads Client.
        /// </summary>
        public void ht3Q(hdw.Xdn projectClient)
        {
            Client = projectClient;
            Client.PCAU().X09V(OnDocumentChanged);
            CreateMenus();
            Client.DCA6().NextOuterObject.Info.uW9Q(OnNextTab);
            Client.DCA6().PreviousOuterObject.Info.uW9Q(OnPreviousTab);
            Client.DCA6().NextOuterObjectVisibleOrder.Info.uW9Q(OnNextVisibleTab);
            Client.DCA6().PreviousOuterObjectVisibleOrder.Info.uW9Q(OnPreviousVisibleTab);
            Client.DCA6().CloseOuterObject.Info.uW9Q(OnCloseCurrentTab);
            Client.DCA6().CloseAllTabs.Info.uW9Q(OnCloseAllTabsCommand);
        }

        /// <summary>
        /// Does nothing when no tabs exist. Otherwise it closes the current tab and saves.
        /// </summary>
        private void OnCloseCurrentTab(object sender, EventArgs e)
        {
            if (tabs.Count != 0)
            {
                CloseTab(currentTab, true);
            }
        }

        /// <summary>
        /// With several tabs, it steps to the history entry after the current one, toward the most
        /// recent end, and wraps to index 0. Example: with history [A,B,C], current B goes to C and
        /// current C goes to A. When the current tab has no history entry, it takes the tab to its
        /// left in display order instead, wrapping from the first tab to the last. The target is
        /// moved into view, logged and then requested from the client.
        /// </summary>
        private void OnPreviousTab(object sender, EventArgs e)
        {
            if (tabs.Count < 1)
            {
                return;
            }
            Tab tab;
            if (tabs.Count == 1)
            {
                tab = tabs[0];
            }
            else
            {
                HistoryEntry entry = FindHistoryEntry(currentTab);
                if (entry != null)
                {
                    int index = history.IndexOf(entry) + 1;
                    if (index >= history.Count)
                    {
                        index = 0;
                    }
                    tab = FindTab(history[index]);
                }
                else
                {
                    int current = tabs.IndexOf(currentTab);
                    tab = tabs[current <= 0 ? tabs.Count - 1 : current - 1];
                }
            }
            BringTabIntoView(tab);
            Log(wxDc.FxDB.bJku(57390), tab);
            Client.DCAH(tab.PackageId, tab.ObjectId, false);
        }

        /// <summary>
        /// Linear search matching by id. The two lookups keep history and tabs joined only through
        /// Tab.Id.
        /// </summary>
        private Tab FindTab(HistoryEntry entry)
        {
            return Wgh.zgc.RTqu(Wgh.zgc.bTuF(tabs, (Tab tab) => tab.Id == entry.TabId));
        }

        private HistoryEntry FindHistoryEntry(Tab tab)
        {
            return Wgh.zgc.RTqu(Wgh.zgc.bTuF(history, (HistoryEntry entry) => entry.TabId == tab.Id));
        }

        private void OnNextTab(object sender, EventArgs e)
        {
            GoToNextTab();
        }

        /// <summary>
        /// Uses display order instead of history. From the first tab it wraps to the index given by
        /// Wgh.zgc.GT4L(tabs).
        /// </summary>
        private void OnPreviousVisibleTab(object sender, EventArgs e)
        {
            if (tabs.Count < 1)
            {
                return;
            }
            Tab tab;
            if (tabs.Count == 1)
            {
                tab = tabs[0];
            }
            else
            {
                int index = tabs.IndexOf(currentTab);
                if (index == 0)
                {
                    tab = tabs[Wgh.zgc.GT4L(tabs)];
                }
                else
                {
                    tab = tabs[index - 1];
                }
            }
            BringTabIntoView(tab);
            Log(wxDc.FxDB.bJku(57404), tab);
            Client.DCAH(tab.PackageId, tab.ObjectId, false);
        }

        /// <summary>
        /// The display-order counterpart of OnPreviousVisibleTab. It moves one tab right and wraps
        /// to index 0 when the current index equals Wgh.zgc.GT4L(tabs).
        /// </summary>
        private void OnNextVisibleTab(object sender, EventArgs e)
        {
            if (tabs.Count < 1)
            {
                return;
            }
            Tab tab;
            if (tabs.Count == 1)
            {
                tab = tabs[0];
            }
            else
            {
                int index = tabs.IndexOf(currentTab);
                if (index == Wgh.zgc.GT4L(tabs))
                {
                    tab = tabs[0];
                }
                else
                {
                    tab = tabs[index + 1];
                }
            }
            BringTabIntoView(tab);
            Log(wxDc.FxDB.bJku(57404), tab);
            Client.DCAH(tab.PackageId, tab.ObjectId, false);
        }

        /// <summary>
        /// The mirror of OnPreviousTab. It steps to the older history entry and wraps to the last.
        /// Example: with history [A,B,C] and current A, index -1 becomes 2, so C is chosen. Without
        /// a history entry it takes (index + 1) % count in display order, so current at 2 of 3
        /// gives 0 and no current tab gives 0. CloseTab calls this while the closed tab's history
        /// entry still exists, which is why that entry is removed only afterwards.
        /// </summary>
        private void GoToNextTab()
        {
            if (tabs.Count < 1)
            {
                return;
            }
            Tab tab;
            if (tabs.Count == 1)
            {
                tab = tabs[0];
            }
            else
            {
                HistoryEntry entry = FindHistoryEntry(currentTab);
                if (entry != null)
                {
                    int index = history.IndexOf(entry) - 1;
                    if (index < 0)
                    {
                        index = history.Count - 1;
                    }
                    tab = FindTab(history[index]);
                }
                else
                {
                    tab = tabs[(tabs.IndexOf(currentTab) + 1) % tabs.Count];
                }
            }
            BringTabIntoView(tab);
            Log(wxDc.FxDB.bJku(57432), tab);
            Client.DCAH(tab.PackageId, tab.ObjectId, false);
        }

        private void OnDocumentChanged(object sender, S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
        {
        }

        /// <summary>
        /// Moves the package-closed subscription to the client's current searcher. With keepTabs,
        /// each tab is checked again: it is closed when its package no longer resolves, or when it
        /// has a parent-bearing object that no longer resolves. Otherwise the tab is rebound to the
        /// new searcher. Without keepTabs, all tab, history and log state is discarded and rebuilt
        /// from the saved settings.
        /// </summary>
        public void ut3o(bool keepTabs)
        {
            if (packageSearcher != null)
            {
                packageSearcher.Omvq(OnPackageClosed);
            }
            packageSearcher = Client.rCA5();
            if (packageSearcher != null)
            {
                packageSearcher.Umvu(OnPackageClosed);
            }
            if (keepTabs)
            {
                // The current tab is appended after the others. If it has to be closed, that
                // happens last, after the other closures have been made.
                IEnumerable<Tab> tabsToCheck = Wgh.zgc.bTuF<Tab>(tabs, IsOtherThanCurrentTab);
                if (currentTab != null)
                {
                    tabsToCheck = Wgh.zgc.STqI(tabsToCheck, new Tab[] { currentTab });
                }
                foreach (Tab tab in Wgh.zgc.ITqD(tabsToCheck))
                {
                    vzf.wzO project = Client.PCAU().Q09P().Wm04(tab.PackageId);
                    if (project == null || (tab.HasParent && project.mmhi(tab.ObjectId) == null))
                    {
                        CloseTab(tab, false);
                    }
                    else
                    {
                        tab.SetPackageSearcher(Client.rCA5());
                    }
                }
                SaveTabs();
                return;
            }
            navigationLog.Clear();
            history.Clear();
            currentTab = null;
            tabs.Clear();
            visibleTabs.Clear();
            LoadTabs();
            LayoutTabs();
            Invalidate(false, false);
        }

        /// <summary>
        /// Closes every tab whose package id matches the closed package, using the same
        /// current-last ordering as CloseTabs.
        /// </summary>
        private void OnPackageClosed(object sender, Bxsq.vxs7 e)
        {
            CloseTabs(Wgh.zgc.bTuF(tabs, (Tab tab) => tab.PackageId == e.Info.PackageId));
        }

        /// <summary>
        /// Stores the editor's open diagram id as the current tab's object id, so the next load
        /// reopens that diagram.
        /// </summary>
        public void kt3d()
        {
            if (currentTab == null)
            {
                return;
            }
            currentTab.ObjectId = Client.Editor.GetOpenDiagramId();
            SaveTabs();
        }

        /// <summary>
        /// Returns a disposable that wraps ResumeNavigation. Intended use is a using block around
        /// work during which st3H must not react.
        /// </summary>
        public Disposables.DisposableAction yt39()
        {
            navigationSuspended = true;
            return new Disposables.DisposableAction(new Lg5.Ogg(ResumeNavigation), null);
        }

        /// <summary>
        /// Synchronizes the strip with the client's active document. All diagram objects are
        /// detached first and reattached at the end, so subscriptions always follow the diagram now
        /// shown. With no active document, the current tab and the history are cleared. When the
        /// active package differs from the current tab's, the tab for that package is found or
        /// created, selected and recorded as visited.
        /// </summary>
        public void st3H()
        {
            if (navigationSuspended)
            {
                return;
            }
            DetachDiagramObjects();
            if (Client.cCAx() == null)
            {
                currentTab = null;
                SaveTabs();
                history.Clear();
                return;
            }
            updating = true;
            using (BeginUpdateScope(true))
            {
                Guid packageId = Client.ux6();
                if (currentTab == null || currentTab.PackageId != packageId)
                {
                    if (currentTab != null)
                    {
                        // Moves the outgoing tab's entry to the end before the incoming tab is
                        // recorded, so the outgoing tab ends up second-to-last. Example: with
                        // history [A,B,C] and current A, switching to C gives [B,C,A] and then
                        // [B,A,C].
                        HistoryEntry entry = FindHistoryEntry(currentTab);
                        if (entry != null && history.IndexOf(entry) != history.Count - 1)
                        {
                            history.Remove(entry);
                            history.Add(entry);
                        }
                    }
                    // The match uses the package id only, so the first tab for a package is reused
                    // whatever its object id. A missing tab is created with an empty object id at
                    // the front of the strip.
                    Tab tab = Wgh.zgc.dTqq(tabs, (Tab t) => t.PackageId == packageId);
                    if (tab == null)
                    {
                        tab = CreateTab(packageId, Guid.Empty);
                        tabs.Insert(0, tab);
                        Log(wxDc.FxDB.bJku(57446), tab);
                        SelectTab(tab);
                    }
                    else
                    {
                        Log(wxDc.FxDB.bJku(57460), tab);
                        BringTabIntoView(tab);
                        SelectTab(tab);
                    }
                    RecordVisit(tab);
                }
            }
            AttachDiagramObjects();
            SaveTabs();
            updating = false;
        }

        /// <summary>
        /// Reorders only tabs that are not currently visible. It moves the tab to the front, where
        /// the next layout always places it first. It does not lay out by itself.
        /// </summary>
        private void BringTabIntoView(Tab tab)
        {
            if (visibleTabs.Contains(tab))
            {
                return;
            }
            tabs.Remove(tab);
            tabs.Insert(0, tab);
        }

        /// <summary>
        /// Moves the tab's entry to the end of history unless it is already last. A fresh entry
        /// with the same id replaces the old one.
        /// </summary>
        private void RecordVisit(Tab tab)
        {
            HistoryEntry entry = FindHistoryEntry(tab);
            if (entry != null)
            {
                if (history.IndexOf(entry) == history.Count - 1)
                {
                    return;
                }
                history.Remove(entry);
            }
            history.Add(new HistoryEntry(tab.Id));
        }

        /// <summary>
        /// First makes sure that the saved active pair names a package that still exists. The
        /// active pair is reset to empty, then set to the first saved pair whose package resolves.
        /// Only when both halves of the active pair remain empty does it navigate to nothing and
        /// close every tab. Then it builds one tab per saved pair, skipping missing packages,
        /// packages that already have a tab, and object ids that no longer resolve. History is
        /// seeded from the resulting tabs before layout and attachment.
        /// </summary>
        private void LoadTabs()
        {
            doj.UoC documentSettings = Client.PCAU().DocumentSettings;
            VJc.ProjectDocument searcher = Client.rCA5();
            ValueTypes.ValuePair<Guid, Guid> active = documentSettings.a0oJ();
            if (searcher.Wm04(active.First) == null)
            {
                // The active pair is emptied before the scan, so it stays empty when no saved pair
                // qualifies.
                documentSettings.Q0ou(new ValueTypes.ValuePair<Guid, Guid>(Guid.Empty, Guid.Empty));
                foreach (ValueTypes.ValuePair<Guid, Guid> pair in documentSettings.E0om())
                {
                    if (Client.rCA5().Wm04(pair.First) != null)
                    {
                        documentSettings.Q0ou(pair);
                        break;
                    }
                }
                active = documentSettings.a0oJ();
                if (active.First == Guid.Empty)
                {
                    active = documentSettings.a0oJ();
                    if (active.Second == Guid.Empty)
                    {
                        Client.DCAH(Guid.Empty, default(Guid), false);
                        CloseAllTabs();
                        return;
                    }
                }
            }
            foreach (ValueTypes.ValuePair<Guid, Guid> pair in Client.PCAU().DocumentSettings.E0om())
            {
                vzf.wzO project = Client.rCA5().Wm04(pair.First);
                if (project == null)
                {
                    continue;
                }
                if (Wgh.zgc.PTqx(Wgh.zgc.bTuF(tabs, (Tab tab) => tab.PackageId == pair.First)))
                {
                    continue;
                }
                if (pair.Second != Guid.Empty && project.mmhi(pair.Second) == null)
                {
                    continue;
                }
                Tab newTab = CreateTab(pair.First, pair.Second);
                tabs.Add(newTab);
            }
            foreach (Tab tab in Wgh.zgc.eT4D(tabs))
            {
                history.Add(new HistoryEntry(tab.Id));
            }
            LayoutTabs();
            AttachDiagramObjects();
        }

        /// <summary>
        /// Writes the tabs in display order, so LoadTabs restores the same left-to-right order. The
        /// active pair is the current tab's pair, or the default pair when there is none.
        /// </summary>
        private void SaveTabs()
        {
            IEnumerable<ValueTypes.ValuePair<Guid, Guid>> pairs = Wgh.zgc.Select(tabs, (Tab tab) => new ValueTypes.ValuePair<Guid, Guid>(tab.PackageId, tab.ObjectId));
            Client.PCAU().DocumentSettings.e0oW(pairs);
            doj.UoC documentSettings = Client.PCAU().DocumentSettings;
            documentSettings.Q0ou((currentTab != null) ? new ValueTypes.ValuePair<Guid, Guid>(currentTab.PackageId, currentTab.ObjectId) : default(ValueTypes.ValuePair<Guid, Guid>));
        }

        /// <summary>
        /// Only tabs of the shown diagram's package that have a non-empty object id get an object,
        /// looked up by that id in the diagram's objects. All other tabs stay detached.
        /// </summary>
        private void AttachDiagramObjects()
        {
            if (Client.cCAx() == null)
            {
                return;
            }
            gzw.qzn diagram = Client.cCAx().qCEh();
            foreach (Tab tab in tabs)
            {
                if (tab.PackageId == diagram.PackageId && tab.ObjectId != Guid.Empty)
                {
                    tab.SetDiagramObject(((yFn.SFf)diagram).Diagram.DiagramObjects.T0WV(tab.ObjectId));
                }
            }
        }

        private void DetachDiagramObjects()
        {
            foreach (Tab tab in tabs)
            {
                tab.SetDiagramObject(null);
            }
        }

        /// <summary>
        /// A greedy prefix. Tabs are added while the running width stays within the tab area, and
        /// the loop stops at the first overflow, so every later tab is hidden even if it is
        /// narrower. Example: an area of 300 with widths 120, 120, 100 and 50 gives running totals
        /// 120, 240 and 340, so two tabs are visible.
        /// </summary>
        private void UpdateVisibleTabs()
        {
            visibleTabs.Clear();
            double total = 0d;
            foreach (Tab tab in tabs)
            {
                total += tab.Width;
                if (total > et14().Width)
                {
                    break;
                }
                visibleTabs.Add(tab);
            }
        }

        /// <summary>
        /// Spreads the unused area width equally over the visible tabs and repacks them from the
        /// area's left edge. Example: an area of 300 with visible widths 120 and 120 leaves 60, so
        /// each tab grows by 30 and the two tabs start at 0 and 150.
        /// </summary>
        private void StretchVisibleTabs()
        {
            List<Tab> visible = visibleTabs;
            if (visible.Count == 0)
            {
                return;
            }
            int totalWidth = Wgh.zgc.dT4s(Wgh.zgc.Select(visible, (Tab tab) => tab.Width));
            double extra = (et14().Width - totalWidth) / visible.Count;
            double x = et14().Left;
            foreach (Tab tab in visible)
            {
                gxqi.Qxqy bounds = tabBounds[tab];
                bounds.X = x;
                bounds.Width = bounds.Width + extra;
                tabBounds[tab] = bounds;
                x = bounds.Right;
            }
        }

        /// <summary>
        /// Places the menu button at the right edge and gives the rest of the width to the tab
        /// area. It then picks the visible tabs, assigns their bounds left to right, and stretches
        /// them when some tabs are hidden. Example: a strip width of 500 with a button width of 24
        /// gives a button at x 477 and a tab area 476 wide. The open-tabs list is refreshed last,
        /// so it matches the new tab order.
        /// </summary>
        private void LayoutTabs()
        {
            int height = norratra.HtN.Current.qvnP();
            int top = 0;
            int buttonWidth = norratra.HtN.Current.Hvni();
            menuButtonBounds = new gxqi.Qxqy(Width - buttonWidth + 1d, top, buttonWidth, height);
            SetTabArea(new gxqi.Qxqy(0d, top, Width - buttonWidth, height));
            UpdateVisibleTabs();
            tabBounds.Clear();
            double x = et14().Left;
            foreach (Tab tab in tabs)
            {
                if (visibleTabs.Contains(tab))
                {
                    tabBounds[tab] = new gxqi.Qxqy(x, top, tab.Width, height);
                    x += tab.Width;
                }
                else
                {
                    tabBounds[tab] = gxqi.Qxqy.rWyH;
                }
            }
            if (tabs.Count != visibleTabs.Count)
            {
                StretchVisibleTabs();
            }
            UpdateOpenTabsList();
        }

        /// <summary>
        /// Owner is assigned before SetPackageSearcher, because that call refreshes and reaches
        /// Owner.LayoutTabs. When the client's current object is the requested one, it is attached
        /// directly. Otherwise the object and its parent are looked up in the package only to read
        /// their names, so that object must exist.
        /// </summary>
        private Tab CreateTab(Guid packageId, Guid objectId)
        {
            Tab tab = new Tab();
            tab.PackageId = packageId;
            tab.ObjectId = objectId;
            tab.Owner = this;
            tab.SetPackageSearcher(Client.rCA5());
            if (objectId != Guid.Empty)
            {
                if (Client.cCAx() is MmN.Em3 diagramObject && Client.cCAx().EmsJ() == objectId)
                {
                    tab.SetDiagramObject(diagramObject);
                    return tab;
                }
                QxsQ.uxsA documentObject = Client.rCA5().Wm04(packageId).mmhi(objectId);
                tab.SetObjectName(documentObject.Name);
                tab.SetParentName(documentObject.QmTK().DisplayName);
            }
            return tab;
        }

        /// <summary>
        /// Repaints only tabs that have layout bounds, using those bounds enlarged by one unit of
        /// height.
        /// </summary>
        private void InvalidateTab(Tab tab)
        {
            if (tabBounds == null || !tabBounds.ContainsKey(tab))
            {
                return;
            }
            Notify(tabBounds[tab] + new global::Quaratia.SizeD(0d, 1d));
        }

        /// <summary>
        /// Returns the first tab in display order whose bounds contain the point, or null. Hidden
        /// tabs carry the rWyH bounds from LayoutTabs.
        /// </summary>
        private Tab TabAt(global::Geometry.Vector2D location)
        {
            foreach (Tab tab in tabs)
            {
                if (tabBounds.ContainsKey(tab))
                {
                    gxqi.Qxqy bounds = tabBounds[tab];
                    if (bounds.Contains(location))
                    {
                        return tab;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Both the old and new current tabs recompute their widths before the relayout. The
        /// open-tabs list selection then follows the new current tab.
        /// </summary>
        private void SelectTab(Tab tab)
        {
            if (tab == currentTab)
            {
                return;
            }
            Tab previousTab = currentTab;
            currentTab = tab;
            if (previousTab != null)
            {
                previousTab.UpdateWidth();
            }
            if (currentTab != null)
            {
                currentTab.UpdateWidth();
            }
            LayoutTabs();
            Invalidate(false, false);
            SyncOpenTabsSelection();
        }

        /// <summary>
        /// Defers the current tab to the end, as CloseAllTabs does, and saves once for the whole
        /// batch.
        /// </summary>
        private void CloseTabs(IEnumerable<Tab> tabsToClose)
        {
            bool closeCurrent = false;
            foreach (Tab tab in Wgh.zgc.ITqD(tabsToClose))
            {
                if (tab == currentTab)
                {
                    closeCurrent = true;
                }
                else
                {
                    CloseTab(tab, false);
                }
            }
            if (closeCurrent)
            {
                CloseTab(currentTab, false);
            }
            SaveTabs();
        }

        /// <summary>
        /// The tab must be in tabs, since its index is removed directly. It is logged before Close
        /// while its name and package are still readable. Pointer state that references the tab is
        /// cleared so that later mouse events do not use it. When the last tab goes, the client is
        /// sent to an empty target and the history is emptied. A closed current tab triggers
        /// GoToNextTab before its history entry is removed.
        /// </summary>
        private void CloseTab(Tab tab, bool saveTabs = true)
        {
            Log(wxDc.FxDB.bJku(57200), tab);
            tab.Close();
            Host.qCEv();
            int index = tabs.IndexOf(tab);
            tabs.RemoveAt(index);
            if (tab == pressedTab)
            {
                pressedTab = null;
            }
            if (tab == hoverTab)
            {
                hoverTab = null;
            }
            if (tab == closeHoverTab)
            {
                closeHoverTab = null;
            }
            if (tabs.Count == 0)
            {
                Client.DCAH(Guid.Empty, Guid.Empty, false);
                LayoutTabs();
                Invalidate(false, false);
                history.Clear();
                if (saveTabs)
                {
                    SaveTabs();
                }
                return;
            }
            if (tab == currentTab)
            {
                GoToNextTab();
                odf.LdO.QOD(Pt1B());
            }
            else
            {
                LayoutTabs();
                Invalidate(false, false);
            }
            HistoryEntry entry = FindHistoryEntry(tab);
            if (entry != null)
            {
                history.Remove(entry);
            }
            if (saveTabs)
            {
                SaveTabs();
            }
        }

        /// <summary>
        /// Sets contextTab to the current tab, so "close tab" in this menu closes the current tab.
        /// </summary>
        private void ShowTabMenu()
        {
            contextTab = currentTab;
            Client.ShowContextMenu(tabMenu, PointToScreen(menuButtonBounds.LChf()));
        }

        /// <summary>
        /// Painting order is background, menu button, tabs and bottom line, so later layers draw
        /// over earlier ones.
        /// </summary>
        public override void OnPaint(rvy.pvb g)
        {
            PaintBackground(g);
            PaintMenuButton(g);
            PaintTabs(g);
            PaintBottomLine(g);
            base.OnPaint(g);
        }

        private void PaintBackground(rvy.pvb g)
        {
            norratra.HtN.Current.Mvcb(g.uvkq(), new gxqi.Qxqy(0d, 0d, Width, Height));
        }

        /// <summary>
        /// Draws a line of the theme's thickness starting at the bottom of the tab area, across the
        /// full width.
        /// </summary>
        private void PaintBottomLine(rvy.pvb g)
        {
            gxqi.Qxqy line = new gxqi.Qxqy(0d, et14().Bottom, Width, norratra.HtN.Current.Rvn3());
            norratra.HtN.Current.hvcC(g.uvkq(), line);
        }

        private void PaintMenuButton(rvy.pvb g)
        {
            Ix7j.jx7C context = g.uvkq();
            gxqi.Qxqy clip = g.HvkO();
            if (!clip.MChw(menuButtonBounds))
            {
                return;
            }
            norratra.HtN.Current.lvcI(context, menuButtonHovered, menuButtonBounds);
        }

        /// <summary>
        /// Only visible tabs are drawn, and each is skipped unless its bounds pass MChw against the
        /// clip. During a drag, the dragged tab takes the highlight from the hovered one.
        /// </summary>
        private void PaintTabs(rvy.pvb g)
        {
            Ix7j.jx7C context = g.uvkq();
            foreach (Tab tab in visibleTabs)
            {
                gxqi.Qxqy bounds = tabBounds[tab];
                if (!bounds.MChw(g.HvkO()))
                {
                    continue;
                }
                bool selected = tab == currentTab;
                bool highlighted = (draggedTab != null) ? tab == draggedTab : tab == hoverTab;
                norratra.HtN.Current.yvcl(context, tab.Name, selected, highlighted, bounds);
                gxqi.Qxqy closeBounds = GetCloseButtonBounds(tab);
                bool closeHovered = tab == closeHoverTab;
                norratra.HtN.Current.ovcZ(context, closeHovered, closeBounds);
            }
        }

        /// <summary>
        /// The close glyph sits 5 units in from the right edge. It is centred on the theme strip
        /// height measured up from the bottom, then raised by 1. Example: right 150, bottom 30,
        /// strip height 30 and a 10 by 10 glyph give x = 150 - 10 - 5 = 135 and y = 30 - 15 - 5 - 1
        /// = 9.
        /// </summary>
        private gxqi.Qxqy GetCloseButtonBounds(Tab tab)
        {
            gxqi.Qxqy bounds = tabBounds[tab];
            double x = bounds.Right - norratra.HtN.Current.lvnb().Width - 5d;
            double y = bounds.Bottom - norratra.HtN.Current.qvnP() / 2d - norratra.HtN.Current.lvnb().Height / 2d - 1d;
            return new gxqi.Qxqy(new global::Geometry.Vector2D(x, y), norratra.HtN.Current.lvnb());
        }

        protected override void OnResize(Uvp.DvW e)
        {
            LayoutTabs();
            base.OnResize(e);
        }

        /// <summary>
        /// Clears both hover states and repaints the previously hovered tab and the menu button.
        /// </summary>
        public override void jCMY(EventArgs e)
        {
            if (hoverTab != null)
            {
                InvalidateTab(hoverTab);
            }
            hoverTab = null;
            menuButtonHovered = false;
            Notify(menuButtonBounds);
            base.jCMY(e);
        }

        /// <summary>
        /// Records the press point and the pressed tab. A press on the close glyph, or any
        /// middle-button press on a tab, arms closing for that tab. The menu button state is
        /// recorded separately.
        /// </summary>
        public override void lCMn(QvZ.Sv4 e)
        {
            pressedTab = TabAt(e.Location);
            mouseDownLocation = e.Location;
            if (pressedTab != null)
            {
                gxqi.Qxqy closeBounds = GetCloseButtonBounds(pressedTab);
                if (closeBounds.Contains(e.Location) || e.HvP5() == Quaratia.Platform.AxMouseButtons.Middle)
                {
                    closePressedTab = pressedTab;
                    InvalidateTab(closePressedTab);
                }
            }
            menuButtonPressed = menuButtonBounds.Contains(e.Location);
            SetFocused(true);
            base.lCMn(e);
        }

        /// <summary>
        /// A release within 8 units of the press point counts as a click for both the tab and the
        /// menu button. The mouse state is reset in every case.
        /// </summary>
        public override void qC2J(QvZ.Sv4 e)
        {
            SetFocused(false);
            if (exQj.dxQC.xmrq(e.Location, mouseDownLocation) < 8d)
            {
                HandleTabClick(e);
                HandleMenuButtonClick(e);
            }
            ResetMouseState();
            base.qC2J(e);
        }

        private void ResetMouseState()
        {
            closePressedTab = null;
            pressedTab = null;
            mouseDownLocation = new global::Geometry.Vector2D(int.MinValue, int.MinValue);
            menuButtonPressed = false;
        }

        private void HandleMenuButtonClick(QvZ.Sv4 e)
        {
            if (menuButtonBounds.Contains(e.Location) && menuButtonPressed)
            {
                ShowTabMenu();
            }
        }

        /// <summary>
        /// Acts only when the release lands on the tab that was pressed. An armed close closes it.
        /// A right click opens the context menu for it, and any other button asks the client to
        /// open it.
        /// </summary>
        private void HandleTabClick(QvZ.Sv4 e)
        {
            Tab tab = TabAt(e.Location);
            if (tab == null || tab != pressedTab)
            {
                return;
            }
            gxqi.Qxqy closeBounds = GetCloseButtonBounds(tab);
            if (closePressedTab != null && closePressedTab == tab
                && (closeBounds.Contains(e.Location) || e.HvP5() == Quaratia.Platform.AxMouseButtons.Middle))
            {
                CloseTab(tab, true);
                return;
            }
            if (e.HvP5() != Quaratia.Platform.AxMouseButtons.Right)
            {
                Client.DCAH(tab.PackageId, tab.ObjectId, false);
            }
            else
            {
                contextTab = tab;
                global::Geometry.Vector2D location = PointToScreen(e.Location);
                Client.ShowContextMenu(tabContextMenu, location);
            }
        }

        /// <summary>
        /// Moving more than 8 units with a tab pressed starts a drag that carries that Tab object.
        /// Afterwards the client is asked to open the dragged tab and the press state is reset. A
        /// distance of exactly 8 is neither a click nor a drag. Otherwise the hover state of the
        /// tabs and the menu button is updated.
        /// </summary>
        public override void QCMc(QvZ.Sv4 e)
        {
            if (exQj.dxQC.xmrq(e.Location, mouseDownLocation) > 8d && pressedTab != null)
            {
                draggedTab = pressedTab;
                InvalidateTab(currentTab);
                InvalidateTab(draggedTab);
                Tab tab = draggedTab;
                I2Z.b24 data = new I2Z.b24(false);
                data.dvRq(draggedTab);
                Host.eCE6(data, Quaratia.Platform.AxDragDropEffects.Move);
                Client.DCAH(tab.PackageId, tab.ObjectId, false);
                draggedTab = null;
                ResetMouseState();
                e.evkM(true);
                return;
            }
            UpdateHover(e);
            UpdateMenuButtonHover(e);
            if (hoverTab == null && !menuButtonHovered)
            {
                Host.qCEv();
            }
            e.evkM(true);
            base.QCMc(e);
        }

        /// <summary>
        /// Repaints the old and new hovered tabs and the old and new close-glyph targets only when
        /// they change. A tooltip with the full name appears only when the hovered tab is at the
        /// theme's maximum width and the pointer is not over the close glyph.
        /// </summary>
        private void UpdateHover(QvZ.Sv4 e)
        {
            Tab tab = TabAt(e.Location);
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
            Tab closeHovered = null;
            if (hoverTab != null)
            {
                gxqi.Qxqy closeBounds = GetCloseButtonBounds(hoverTab);
                if (closeBounds.Contains(e.Location))
                {
                    closeHovered = hoverTab;
                }
            }
            if (closeHovered != closeHoverTab)
            {
                if (closeHoverTab != null)
                {
                    InvalidateTab(closeHoverTab);
                }
                closeHoverTab = closeHovered;
                if (closeHoverTab != null)
                {
                    InvalidateTab(closeHoverTab);
                }
            }
            if (closeHovered != null || tab == null)
            {
                return;
            }
            if (tab.Width == norratra.HtN.Current.zvnG())
            {
                ShowTabTooltip(tab.Name, tab, false);
            }
            else
            {
                Host.qCEv();
            }
        }

        protected override void mC2Q(EventArgs e)
        {
            if (!RsoB())
            {
                Host.qCEv();
            }
            base.mC2Q(e);
        }

        /// <summary>
        /// Repaints and shows the tooltip only on a change of hover state, and shows the tooltip
        /// only when the pointer enters the button.
        /// </summary>
        private void UpdateMenuButtonHover(QvZ.Sv4 e)
        {
            bool hovered = menuButtonBounds.Contains(e.Location);
            if (hovered == menuButtonHovered)
            {
                return;
            }
            menuButtonHovered = hovered;
            Notify(menuButtonBounds);
            if (hovered)
            {
                ShowTooltip(hVv.VV2.DT1g(wxDc.FxDB.bJku(57474)), menuButtonBounds.Location);
            }
        }

        protected internal override void yCRA(pvQ.DragDropEventArgs e)
        {
            SetFocused(false);
            e.DropEffect = Quaratia.Platform.AxDragDropEffects.All;
            base.yCRA(e);
        }

        /// <summary>
        /// Accepts only a Tab object that belongs to this strip. While the pointer is inside the
        /// tab area, the new index is the number of other visible tabs whose running width stays
        /// below the pointer's offset. Example: other widths 100, 100 and 100 with an offset of 150
        /// give index 1. The tab is moved and laid out only when that index differs from its
        /// current one.
        /// </summary>
        protected internal override void VCRD(pvQ.DragDropEventArgs e)
        {
            e.ShowIndicator = true;
            global::Geometry.Vector2D location = e.Location;
            Tab dragged = (Tab)e.Data.cvRW(typeof(Tab));
            if (dragged == null || !tabs.Contains(dragged))
            {
                e.DropEffect = Quaratia.Platform.AxDragDropEffects.None;
                return;
            }
            e.DropEffect = Quaratia.Platform.AxDragDropEffects.Move;
            if (!et14().Contains(location))
            {
                return;
            }
            double offset = location.X - et14().X;
            List<Tab> otherTabs = Wgh.zgc.ITqD(Wgh.zgc.bTuF(visibleTabs, (Tab tab) => tab != dragged));
            int newIndex = 0;
            double width = 0d;
            foreach (Tab tab in otherTabs)
            {
                width += tabBounds[tab].Width;
                if (width >= offset)
                {
                    break;
                }
                newIndex++;
            }
            int oldIndex = tabs.IndexOf(dragged);
            if (oldIndex != newIndex)
            {
                tabs.RemoveAt(oldIndex);
                tabs.Insert(newIndex, dragged);
                LayoutTabs();
                Invalidate(false, false);
            }
            base.VCRD(e);
        }

        /// <summary>
        /// The kind letter is 'S' for tabs with an object id. For other tabs it is the seventh
        /// character of the package type, so that string must be at least seven characters long.
        /// </summary>
        private void Log(string action, Tab tab)
        {
            char kind = (tab.ObjectId == Guid.Empty) ? tab.PackageType.Substring(6)[0] : 'S';
            navigationLog.Push(string.Format(wxDc.FxDB.bJku(57522), action, kind, tab.Name));
        }

        /// <summary>
        /// Used by CloseAllTabs to leave the current tab for last.
        /// </summary>
        private bool IsNotCurrentTab(Tab tab)
        {
            return tab != currentTab;
        }

        private bool IsNeitherCurrentNorContextTab(Tab tab)
        {
            if (tab == currentTab)
            {
                return false;
            }
            return tab != contextTab;
        }

        /// <summary>
        /// Used by ut3o to check the current tab after the others.
        /// </summary>
        private bool IsOtherThanCurrentTab(Tab tab)
        {
            return tab != currentTab;
        }

        private void ResumeNavigation()
        {
            navigationSuspended = false;
        }
    }
}
