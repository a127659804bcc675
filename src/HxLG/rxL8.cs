/*
 * Builds WinForms menus from trees of view items and keeps them in sync afterwards: a MenuStrip
 * and a ContextMenuStrip are created once and assigned to Dal. InitMenu adds one top-level entry
 * per root item, and ShowContextMenu rebuilds the context strip only when its captions no longer
 * match the tree. Each forms item keeps its view item in Tag. Two lookup tables, one keyed by view
 * item and one by command, let event handlers find every forms item to update when visibility,
 * text, children, enabled state, check value or list contents change. Release methods detach those
 * handlers and table entries before items are discarded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaratia.Platform.Component.Commands;

namespace HxLG
{
    public class rxL8 : KxTS.IxTM, IDisposable
    {
        /// <summary>
        /// Target control; the constructor hands both strips to it, and context-menu placement and
        /// padding scale are read from it.
        /// </summary>
        private sxLR.dxL6 m_dal;
        /// <summary>
        /// Command to every forms item created for it; the hook enabled, visible, value and
        /// shortcut updates iterate these lists.
        /// </summary>
        private readonly sPO.LPv<MelsaVan.Commands.Command, List<ToolStripMenuItem>> m_formsItemToItemMaps;
        /// <summary>
        /// View item to every forms item created for it; visibility, text and child add or remove
        /// events are routed through these lists.
        /// </summary>
        private readonly sPO.LPv<mxTP.VxTl, List<ToolStripMenuItem>> m_itemToFormsItemMaps;
        /// <summary>
        /// Set by the context strip's Opened event and cleared by Closed, so the hide timer does
        /// not clear a menu that is showing again.
        /// </summary>
        private bool m_contextMenuIsOpen;
        /// <summary>
        /// Clears the context strip's items some time after it closes, so that reopening it soon
        /// afterwards can reuse the items already built.
        /// </summary>
        private System.Windows.Forms.Timer m_hideContextMenuTimer;
        private MenuStrip m_mainMenuBar;
        private ContextMenuStrip m_globalContextMenu;

        public sxLR.dxL6 Dal
        {
            get { return m_dal; }
            set { m_dal = value; }
        }

        public MenuStrip MainMenuBar
        {
            get { return m_mainMenuBar; }
            private set { m_mainMenuBar = value; }
        }

        public ContextMenuStrip GlobalContextMenuStrip
        {
            get { return m_globalContextMenu; }
            private set { m_globalContextMenu = value; }
        }

        public bool IsContextMenuOpen
        {
            get { return m_contextMenuIsOpen; }
        }

        /// <summary>
        /// Read on every call of applyShortcut, so a change takes effect on the next
        /// RefreshShortcuts.
        /// </summary>
        private static bool UseShortcutDisplayOnly
        {
            get { return pdN.Yd3.FW9; }
        }

        /// <summary>
        /// Dal is assigned before either strip is built, because both blocks write to it. The main
        /// bar starts hidden until ShowMainMenuStrip is called.
        /// </summary>
        public rxL8(sxLR.dxL6 dal)
        {
            m_formsItemToItemMaps = new sPO.LPv<MelsaVan.Commands.Command, List<ToolStripMenuItem>>();
            m_itemToFormsItemMaps = new sPO.LPv<mxTP.VxTl, List<ToolStripMenuItem>>();
            m_hideContextMenuTimer = new System.Windows.Forms.Timer();
            Dal = dal;

            {
                MainMenuBar = new MenuStrip();
                Dal.MainMenuStrip = MainMenuBar;
                MainMenuBar.Renderer = new DxLa.NxLu(this);
            }

            {
                GlobalContextMenuStrip = new ContextMenuStrip();
                GlobalContextMenuStrip.Renderer = new DxLa.NxLu(this);
                Dal.ContextMenuStrip = GlobalContextMenuStrip;
                // On close, the timer starts unless it is already running, so repeated closes do
                // not restart the wait.
                GlobalContextMenuStrip.Closed += (object sender, ToolStripDropDownClosedEventArgs e) =>
                {
                    m_contextMenuIsOpen = false;
                    if (m_hideContextMenuTimer.Enabled)
                    {
                        return;
                    }

                    m_hideContextMenuTimer.Start();
                };
                GlobalContextMenuStrip.Opened += (object sender, EventArgs e) =>
                    {
                        m_contextMenuIsOpen = true;
                    };

                // With a 5000 ms interval, a strip closed and reopened within five seconds keeps
                // its items. If it is still closed when the tick comes, the items are cleared and
                // the timer stops; if it is open, the tick is ignored and the timer keeps running.
                m_hideContextMenuTimer.Interval = 5000;
                m_hideContextMenuTimer.Tick += (object sender, EventArgs e) =>
                {
                    if (m_contextMenuIsOpen)
                    {
                        return;
                    }
                    resetContextMenu();
                    m_hideContextMenuTimer.Stop();
                };
            }

            MainMenuBar.Visible = false;
        }

        /// <summary>
        /// 显示MainMenu
        /// </summary>
        public void ShowMainMenuStrip()
        {
            MainMenuBar.Visible = true;
        }

        /// <summary>
        /// 初始化菜单
        /// </summary>
        public void InitMenu(SxTg.ExTU rootItem)
        {
            // Nothing is added when dWot() is false. When nWoL() is false, only the top-level
            // entry is added, with no drop-down.
            if (!rootItem.dWot())
            {
                return;
            }

            // qWoy() supplies the sort key used by insertMainMenuItem.
            var formMenuParent = createMainMenuItem(rootItem);
            insertMainMenuItem(formMenuParent, rootItem.qWoy());
            if (!rootItem.nWoL())
            {
                return;
            }

            addSubItems(rootItem.UWoc(), formMenuParent);
        }

        public void ShowContextMenu(mxTP.VxTl treeRoot, gxqi.Qxqy p)
        {
            bool lastIsSeparator = true;
            ToolStripSeparator lastSeparator = null;

            // When the captions and nesting already match the tree, the existing items are shown
            // unchanged and lastSeparator stays null.
            if (!isContextMenuSame(treeRoot, Dal.ContextMenuStrip))
            {
                resetContextMenu();

                mxTP.VxTl[] subNodes = treeRoot.UWoc();
                for (int index = 0; index < subNodes.Length; index++)
                {
                    var subNode = subNodes[index];
                    // Any entry whose text equals this marker becomes a ToolStripSeparator rather
                    // than a menu item.
                    if (subNode.Text == wxDc.FxDB.bJku(19750))
                    {
                        if (lastIsSeparator)
                        {
                            continue;
                        }

                        lastIsSeparator = true;
                        var separator = new ToolStripSeparator();
                        Dal.ContextMenuStrip.Items.Add(separator);
                        lastSeparator = separator;
                        continue;
                    }

                    var command = subNode.SWoF();
                    // Only a command whose Info is a ValueListControl expands into one item per
                    // sorted caption. Any other command, or no command, gives a single item.
                    var listHook = command != null ? (object)command.Info as ValueListControls.ValueListControl : null;
                    if (listHook != null)
                    {
                        foreach (string caption in listHook.SortedItems)
                        {
                            var listItem = createCommandMenuItem(true, subNode, caption, false);
                            Dal.ContextMenuStrip.Items.Add(listItem);
                        }
                    }
                    else
                    {
                        ToolStripMenuItem formsItem;
                        if (subNode.SWoF() == null)
                        {
                            formsItem = createMenuItem(subNode);
                        }
                        else
                        {
                            formsItem = createCommandMenuItem(true, subNode, subNode.Text, false);
                            mapHookToFormsItem(subNode.SWoF().Info, formsItem);
                        }

                        registerFormsItem(subNode, formsItem);
                        Dal.ContextMenuStrip.Items.Add(formsItem);
                        addSubItems(subNode.UWoc(), formsItem);
                        formsItem.Visible = subNode.Visible;
                    }

                    if (subNode.Visible)
                    {
                        lastIsSeparator = false;
                    }
                }
            }

            if (lastIsSeparator && lastSeparator != null)
            {
                Dal.ContextMenuStrip.Items.Remove(lastSeparator);
            }

            // origin is the control's top-left corner in screen coordinates, and Show expects
            // control-relative coordinates. For example, origin (100, 50) and p (300, 200) give
            // (200, 150).
            Point origin = Dal.PointToScreen(new Point(0, 0));
            Dal.ContextMenuStrip.Show(Dal, new Point((int)p.X - origin.X, (int)p.Y - origin.Y));
        }

        public void RefreshShortcuts()
        {
            // Reapplies shortcuts to every forms item registered for each command.
            foreach (var pair in m_formsItemToItemMaps)
            {
                var hook = pair.Key;
                foreach (var formsItem in pair.Value)
                {
                    applyShortcut(hook, formsItem);
                }
            }
        }

        void KxTS.IxTM.CChm(SxTg.ExTU rootItem)
        {
            InitMenu(rootItem);
        }

        void KxTS.IxTM.bChk()
        {
            ShowMainMenuStrip();
        }

        void KxTS.IxTM.BCh8()
        {
            RefreshShortcuts();
        }

        /// <summary>
        /// Runs under a lock on this instance. Main-bar items are released with the menu handlers
        /// and context items with the context handlers, matching how each was subscribed, before
        /// both strips are disposed.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            lock (this)
            {
                m_hideContextMenuTimer.Dispose();

                foreach (ToolStripMenuItem formsItem in MainMenuBar.Items)
                {
                    releaseFormsItem(formsItem, false);
                }

                foreach (object item in GlobalContextMenuStrip.Items)
                {
                    var formsItem = item as ToolStripMenuItem;
                    if (formsItem != null)
                    {
                        releaseFormsItem(formsItem, true);
                    }
                }

                MainMenuBar.Dispose();
                GlobalContextMenuStrip.Dispose();
            }
        }

        /// <summary>
        /// Inserts before the first existing item whose Tag order is greater, so equal orders keep
        /// the order they arrived in. For example, existing orders 1, 3, 5 and a new 3 give index
        /// 2, before the 5.
        /// </summary>
        private void insertMainMenuItem(ToolStripMenuItem formsItem, int order)
        {
            for (int index = 0; index < MainMenuBar.Items.Count; index++)
            {
                if (((SxTg.ExTU)MainMenuBar.Items[index].Tag).qWoy() > order)
                {
                    MainMenuBar.Items.Insert(index, formsItem);
                    return;
                }
            }

            MainMenuBar.Items.Add(formsItem);
        }

        /// <summary>
        /// Compares the tree with the strip by count, then item by item. Any entry that is not a
        /// ToolStripMenuItem, such as a separator, counts as a mismatch.
        /// </summary>
        private bool isContextMenuSame(mxTP.VxTl treeRoot, ContextMenuStrip contextMenu)
        {
            var viewItems = treeRoot.UWoc();
            if (viewItems.Length != contextMenu.Items.Count)
            {
                return false;
            }

            for (int index = 0; index < viewItems.Length; ++index)
            {
                if (!isMenuItemSame(viewItems[index], contextMenu.Items[index] as ToolStripMenuItem))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Two items match when their captions are equal and, recursively, their drop-downs match.
        /// A view item with no children (nWoL() false) matches an empty drop-down at once.
        /// </summary>
        private bool isMenuItemSame(mxTP.VxTl viewItem, ToolStripMenuItem formsItem)
        {
            if (formsItem == null)
            {
                return false;
            }

            if (!string.Equals(viewItem.Caption, formsItem.Text))
            {
                return false;
            }

            if (!viewItem.nWoL() && formsItem.DropDownItems.Count <= 0)
            {
                return true;
            }

            var viewItems = viewItem.UWoc();
            if (viewItems.Length != formsItem.DropDownItems.Count)
            {
                return false;
            }

            for (int index = 0; index < viewItems.Length; ++index)
            {
                var formItem = formsItem.DropDownItems[index] as ToolStripMenuItem;
                if (formItem == null)
                {
                    return false;
                }

                if (!isMenuItemSame(viewItems[index], formItem))
                {
                    return false;
                }
            }

            return true;
        }

        private ToolStripMenuItem createMainMenuItem(mxTP.VxTl model)
        {
            // Padding scales with ContentScale: a scale of 1.5 gives floor(4.5) = 4 horizontally
            // and 3 vertically, and a scale of 1 gives 3 and 2.
            int horizontalPadding = (int)Math.Floor(3d * Dal.ContentScale);
            int verticalPadding = (int)Math.Floor(3d * Dal.ContentScale) - 1;

            var item = new ToolStripMenuItem(model.Text)
            {
                Tag = model,
                Padding = new Padding(horizontalPadding, verticalPadding, horizontalPadding, verticalPadding)
            };

            attachViewItem(model);
            registerFormsItem(model, item);
            return item;
        }

        private ToolStripMenuItem createMenuItem(mxTP.VxTl model)
        {
            var item = new ToolStripMenuItem(model.Text)
            {
                Tag = model,
                Padding = new Padding(0, 3, 0, 3)
            };

            attachViewItem(model);
            registerFormsItem(model, item);
            return item;
        }

        /// <summary>
        /// An empty text falls back to model.Text. A model with no SWoF() command yields a disabled
        /// item with only the view-item handlers attached. The isContextMenu flag picks which pair
        /// of hook handlers is subscribed, so that the matching release method can remove them.
        /// </summary>
        private ToolStripMenuItem createCommandMenuItem(bool isContextMenu, mxTP.VxTl model, string text = "", bool isChecked = false)
        {
            string caption = string.IsNullOrEmpty(text) ? model.Text : text;
            var item = new ToolStripMenuItem(caption)
            {
                Tag = model,
                Enabled = model.SWoF() != null ? model.SWoF().gWdE() : false,
                Visible = model.Visible,
                Padding = new Padding(0, 3, 0, 3)
            };
            item.Click += onFormsItemClick;

            model.UW80(onViewItemVisibleChanged);
            model.uW8m(onViewItemTextChanged);

            if (model.SWoF() == null)
            {
                return item;
            }

            if (isContextMenu)
            {
                model.SWoF().oWdD(onContextHookEnabledChanged);
                model.SWoF().kWdZ(onContextHookVisibleChanged);
            }
            else
            {
                model.SWoF().oWdD(onMenuHookEnabledChanged);
                model.SWoF().kWdZ(onMenuHookVisibleChanged);
            }

            // Visibility is narrowed here to the model and its command both being visible, the
            // same rule as isItemVisible.
            applyShortcut(model.SWoF().Info, item);
            item.Visible = model.Visible ? model.SWoF().Visible : false;

            // The non-short-circuit | evaluates both sides. isChecked forces a check mark on any
            // type; a Check command otherwise takes its boxed bool Value.
            if (model.SWoF().Info.Type == CommandType.Check | isChecked)
            {
                item.Checked = isChecked ? true : (bool)model.SWoF().Info.Value;
            }

            return item;
        }

        /// <summary>
        /// Sets visibility and enabled state (enabled when there is no command), then appends to
        /// the view item's list. The table's indexer returning null for a missing key is what
        /// selects Add.
        /// </summary>
        private void registerFormsItem(mxTP.VxTl viewItem, ToolStripMenuItem formsItem)
        {
            formsItem.Visible = isItemVisible(viewItem);
            formsItem.Enabled = viewItem.SWoF() != null ? viewItem.SWoF().gWdE() : true;

            if (m_itemToFormsItemMaps[viewItem] != null)
            {
                m_itemToFormsItemMaps[viewItem].Add(formsItem);
            }
            else
            {
                m_itemToFormsItemMaps.Add(viewItem, new List<ToolStripMenuItem>() { formsItem });
            }
        }

        /// <summary>
        /// Same null-means-missing pattern as registerFormsItem, keyed by command.
        /// </summary>
        private void mapHookToFormsItem(MelsaVan.Commands.Command hook, ToolStripMenuItem formsItem)
        {
            if (m_formsItemToItemMaps[hook] == null)
            {
                m_formsItemToItemMaps.Add(hook, new List<ToolStripMenuItem>() { formsItem });
            }
            else
            {
                m_formsItemToItemMaps[hook].Add(formsItem);
            }
        }

        /// <summary>
        /// A child is handled by the first rule that fits: with nWoL() true it becomes a sub-menu
        /// and recurses; otherwise, with a command it becomes command items; otherwise, with the
        /// marker text it becomes a separator. Any child matching none of these is skipped.
        /// </summary>
        private void addSubItems(mxTP.VxTl[] viewItems, ToolStripMenuItem parentMenu)
        {
            for (int index = 0; index < viewItems.Length; index++)
            {
                var child = viewItems[index];
                if (child.nWoL())
                {
                    var subMenu = addSubMenu(parentMenu, child);
                    addSubItems(child.UWoc(), subMenu);
                }
                else if (child.SWoF() != null)
                {
                    addCommandSubItems(parentMenu, child);
                }
                else if (string.Equals(child.Text, wxDc.FxDB.bJku(19750)))
                {
                    addSeparator(parentMenu, child);
                }
            }
        }

        private ToolStripMenuItem addSubMenu(ToolStripMenuItem parentMenu, mxTP.VxTl viewItem)
        {
            var subMenu = createMenuItem(viewItem);
            parentMenu.DropDownItems.Add(subMenu);
            return subMenu;
        }

        private void addSeparator(ToolStripMenuItem parent, mxTP.VxTl model)
        {
            var separator = new ToolStripSeparator()
            {
                Tag = model,
            };
            parent.DropDownItems.Add(separator);

            // Searches the model's siblings for a visible separator entry whose position lies
            // below the GT4L value of the parent's drop-down items.
            int indexOfSeparator = Wgh.zgc.BT4z<mxTP.VxTl>(model.TWof().UWoc(), item =>
            {
                if (!item.Visible)
                {
                    return false;
                }

                if (!(item.Text == wxDc.FxDB.bJku(19750)))
                {
                    return false;
                }

                return Wgh.zgc.GT4Z<mxTP.VxTl>(model.TWof().UWoc(), item) < Wgh.zgc.GT4L(parent.DropDownItems);
            });

            // The separator is visible when no such sibling exists, or when the found index
            // differs from GT4L of the drop-down items. The result is also written back to
            // model.Visible.
            bool visible = indexOfSeparator != -1 ? !(indexOfSeparator == Wgh.zgc.GT4L(parent.DropDownItems)) : true;
            model.Visible = visible;
            separator.Visible = visible;
        }

        /// <summary>
        /// Walks TWof() up until it returns null, and reports whether the topmost item is a
        /// yxTX.GxTp.
        /// </summary>
        private bool isContextMenuModel(mxTP.VxTl model)
        {
            mxTP.VxTl root = model;
            mxTP.VxTl parent = root.TWof();
            while (parent != null)
            {
                root = parent;
                parent = root.TWof();
            }

            return root is yxTX.GxTp;
        }

        /// <summary>
        /// Button and Check commands add one item; Check also subscribes to value changes. List and
        /// ValueList commands subscribe to Changed and add one item per caption. DropDownButton
        /// adds nothing, and any other type throws NotSupportedException.
        /// </summary>
        private void addCommandSubItems(ToolStripMenuItem formsItem, mxTP.VxTl viewItem)
        {
            bool isContextMenu = isContextMenuModel(viewItem);

            switch (viewItem.SWoF().Info.Type)
            {
                case CommandType.Button:
                    addCommandSubItem(viewItem, formsItem, "", -1, false);
                    return;
                case CommandType.Check:
                    {
                        var checkHook = (ixT2.vxT9)(object)viewItem.SWoF().Info;
                        checkHook.oW9I(isContextMenu ? new EventHandler(onContextHookValueChanged) : new EventHandler(onMenuHookValueChanged));
                        addCommandSubItem(viewItem, formsItem, "", -1, false);
                        return;
                    }
                case CommandType.List:
                case CommandType.ValueList:
                    {
                        var listHook = (ListControls.ListControl)(object)viewItem.SWoF().Info;
                        listHook.Changed += isContextMenu ? new EventHandler(onContextHookItemsChanged) : new EventHandler(onMenuHookItemsChanged);

                        int index = 0;
                        foreach (string caption in getItemCaptions(listHook))
                        {
                            bool isChecked = false;
                            // Check marks come from SWpe(index) only for a ValueListControl with
                            // HasDataType. An empty list shows only the placeholder caption,
                            // unchecked.
                            if (!Wgh.zgc.IsEmpty((object)listHook.SortedItems))
                            {
                                var selectableHook = (object)listHook as ValueListControls.ValueListControl;
                                isChecked = selectableHook != null && selectableHook.HasDataType && selectableHook.SWpe(index);
                            }

                            addCommandSubItem(viewItem, formsItem, caption, -1, isChecked);
                            index++;
                        }
                        return;
                    }
                case CommandType.DropDownButton:
                    return;
                default:
                    throw new NotSupportedException(wxDc.FxDB.bJku(561154) + viewItem.SWoF().Info.Type.ToString());
            }
        }

        /// <summary>
        /// An index of -1 or less appends the item; any other index inserts it at that position.
        /// </summary>
        private void addCommandSubItem(mxTP.VxTl viewItem, ToolStripMenuItem formsItem, string caption = "", int index = -1, bool isChecked = false)
        {
            bool isContextMenu = isContextMenuModel(viewItem);
            var item = createCommandMenuItem(isContextMenu, viewItem, caption, isChecked);
            mapHookToFormsItem(viewItem.SWoF().Info, item);
            registerFormsItem(viewItem, item);

            if (index >= 0)
            {
                formsItem.DropDownItems.Insert(index, item);
            }
            else
            {
                formsItem.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Unlike addCommandSubItem, the handler kind is chosen by whether the owner strip is a
        /// ContextMenuStrip, not by walking the model tree.
        /// </summary>
        private void insertCommandItem(mxTP.VxTl viewItem, ToolStrip owner, string caption = "", int index = -1)
        {
            var isContextMenu = owner is ContextMenuStrip;

            var formsItem = createCommandMenuItem(isContextMenu, viewItem, caption, false);
            mapHookToFormsItem(viewItem.SWoF().Info, formsItem);
            registerFormsItem(viewItem, formsItem);

            if (index >= 0)
            {
                owner.Items.Insert(index, formsItem);
            }
            else
            {
                owner.Items.Add(formsItem);
            }
        }

        /// <summary>
        /// An empty list still yields one placeholder caption, so the menu never loses its entry
        /// for the command.
        /// </summary>
        private static IEnumerable<string> getItemCaptions(ListControls.ListControl hook)
        {
            if (Wgh.zgc.IsEmpty((object)hook.SortedItems))
            {
                return new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(16122)) };
            }

            return hook.SortedItems;
        }

        /// <summary>
        /// Only runs when hook.Style is 0. All current items for the hook are removed from their
        /// owners, keeping the smallest index seen. For example, items at 4, 5 and 6 give 4, and
        /// two new captions are inserted at 4 and 5. The owner and view item used for reinsertion
        /// come from the last item that had an owner.
        /// </summary>
        private void rebuildHookItems(ListControls.ListControl hook, EventHandler itemsChangedHandler)
        {
            mxTP.VxTl viewItem = null;
            ToolStrip owner = null;
            int index = int.MaxValue;

            if (hook.Style != 0)
            {
                return;
            }

            foreach (var item in m_formsItemToItemMaps[hook])
            {
                owner = item.Owner;
                if (owner == null)
                {
                    continue;
                }

                var itemIndex = owner.Items.IndexOf(item);
                index = itemIndex < index ? itemIndex : index;
                owner.Items.Remove(item);
                viewItem = (mxTP.VxTl)item.Tag;
            }

            // releaseViewItem drops the table entries and menu handlers for this item, so the
            // passed handler is added back before new items are created.
            releaseViewItem(viewItem);
            hook.Changed += itemsChangedHandler;

            string[] captions = Wgh.zgc.vTqL<string>(getItemCaptions(hook));
            for (int i = 0; i < captions.Length; i++)
            {
                insertCommandItem(viewItem, owner, captions[i], index + i);
            }
        }

        /// <summary>
        /// Without a command, the model's own Visible decides. With one, both the model and the
        /// command must be visible.
        /// </summary>
        private static bool isItemVisible(mxTP.VxTl model)
        {
            if (model.SWoF() == null)
            {
                return model.Visible;
            }

            if (!model.Visible)
            {
                return false;
            }

            return model.SWoF().Visible;
        }

        /// <summary>
        /// In display-only mode with an RW9W() setting present, only the key text is shown.
        /// Otherwise real ShortcutKeys are assigned, so the menu handles the key itself.
        /// </summary>
        private static void applyShortcut(MelsaVan.Commands.Command hook, ToolStripMenuItem formsItem)
        {
            if (UseShortcutDisplayOnly && hook.RW9W() != null)
            {
                applyShortcutDisplay(hook.RW9W(), formsItem);
            }
            else
            {
                applyShortcutKeys(hook.Shortcut, formsItem);
            }
        }

        private static void applyShortcutKeys(object shortcutSetting, ToolStripMenuItem formsItem)
        {
            // A null setting leaves any existing shortcut on the item in place.
            if (shortcutSetting == null)
            {
                return;
            }

            var shortcut = (MelsaVan.Commands.Shortcuts.CommandShortcut)shortcutSetting;
            Keys combKey = (Keys)shortcut.nW92();
            // WinForms Keys carries modifiers in high bits and the key code in low bits, so OR-ing
            // the mapped key with nW92() forms the full combination.
            Keys key = (Keys)(DNa.wNu.UTD3(shortcut.Key) | (int)combKey);

            formsItem.ShortcutKeys = key;
            formsItem.ShortcutKeyDisplayString = AppRuntime.AppHost.SitePageFileLookup.nCn0(shortcut);
        }

        private static void applyShortcutDisplay(object shortcutSetting, ToolStripMenuItem formsItem)
        {
            // Clearing ShortcutKeys keeps the menu from handling the key, while the text still
            // shows it.
            formsItem.ShortcutKeys = Keys.None;
            formsItem.ShortcutKeyDisplayString = AppRuntime.AppHost.SitePageFileLookup.nCn0((MelsaVan.Commands.Shortcuts.CommandShortcut)shortcutSetting);
        }

        /// <summary>
        /// attachViewItem and detachViewItem must stay paired: each of the four subscriptions has a
        /// matching removal.
        /// </summary>
        private void attachViewItem(mxTP.VxTl model)
        {
            model.UW80(onViewItemVisibleChanged);
            model.jW8w(onViewItemChildAdded);
            model.NW8M(onViewItemChildRemoved);
            model.uW8m(onViewItemTextChanged);
        }

        private void detachViewItem(mxTP.VxTl model)
        {
            model.VW8v(onViewItemVisibleChanged);
            model.aW8t(onViewItemChildAdded);
            model.cW8y(onViewItemChildRemoved);
            model.aW8W(onViewItemTextChanged);
        }

        /// <summary>
        /// Undoes what creation did for one forms item and, recursively, for its drop-down menu
        /// items: the click handler, the view-item handlers, both table entries and the hook
        /// handlers of the given kind. Separators are skipped.
        /// </summary>
        private void releaseFormsItem(ToolStripMenuItem formsItem, bool isContextMenu)
        {
            formsItem.Click -= onFormsItemClick;
            var viewItem = (mxTP.VxTl)formsItem.Tag;
            detachViewItem(viewItem);

            var savedFormsItems = m_itemToFormsItemMaps[viewItem];
            if (savedFormsItems != null)
            {
                savedFormsItems.Remove(formsItem);
            }

            if (viewItem.SWoF() != null)
            {
                var savedHookItems = m_formsItemToItemMaps[viewItem.SWoF().Info];
                if (savedHookItems != null)
                {
                    savedHookItems.Remove(formsItem);
                }

                if (isContextMenu)
                {
                    releaseContextHook(viewItem.SWoF());
                }
                else
                {
                    releaseMenuHook(viewItem.SWoF());
                }
            }

            foreach (object item in formsItem.DropDownItems)
            {
                var subMenuItem = item as ToolStripMenuItem;
                if (subMenuItem != null)
                {
                    releaseFormsItem(subMenuItem, isContextMenu);
                }
            }
        }

        /// <summary>
        /// Unlike releaseFormsItem, this removes the whole table entries for the view item and its
        /// command, and only releases the menu-kind hook handlers. It recurses through UWoc()
        /// children when nWoL() is true.
        /// </summary>
        private void releaseViewItem(mxTP.VxTl viewItem)
        {
            foreach (var formsItem in m_itemToFormsItemMaps[viewItem])
            {
                formsItem.Click -= onFormsItemClick;
            }

            detachViewItem(viewItem);
            m_itemToFormsItemMaps.Remove(viewItem);

            if (viewItem.SWoF() != null)
            {
                releaseMenuHook(viewItem.SWoF());
                m_formsItemToItemMaps.Remove(viewItem.SWoF().Info);
            }

            if (viewItem.nWoL())
            {
                var subNodes = viewItem.UWoc();
                for (int index = 0; index < subNodes.Length; index++)
                {
                    releaseViewItem(subNodes[index]);
                }
            }
        }

        private void releaseContextHook(jxTc.fxTB command)
        {
            command.PWd7(onContextHookEnabledChanged);
            command.sWdC(onContextHookVisibleChanged);

            var type = command.Info.Type;
            if (type == CommandType.Check)
            {
                command.Info.SW9l(onContextHookValueChanged);
            }
            else if (type == CommandType.List || type == CommandType.ValueList)
            {
                ((ListControls.ListControl)(object)command.Info).Changed -= onContextHookItemsChanged;
            }
        }

        private void releaseMenuHook(jxTc.fxTB command)
        {
            command.PWd7(onMenuHookEnabledChanged);
            command.sWdC(onMenuHookVisibleChanged);

            var type = command.Info.Type;
            if (type == CommandType.Check)
            {
                command.Info.SW9l(onMenuHookValueChanged);
            }
            else if (type == CommandType.List || type == CommandType.ValueList)
            {
                ((ListControls.ListControl)(object)command.Info).Changed -= onMenuHookItemsChanged;
            }
        }

        /// <summary>
        /// Every menu item is released before Clear, so the removed items stop receiving hook and
        /// view-item events.
        /// </summary>
        private void resetContextMenu()
        {
            if (Dal.ContextMenuStrip.Items.Count <= 0)
            {
                return;
            }

            foreach (object current in Dal.ContextMenuStrip.Items)
            {
                var formsItem = current as ToolStripMenuItem;
                if (formsItem != null)
                {
                    releaseFormsItem(formsItem, true);
                }
            }

            Dal.ContextMenuStrip.Items.Clear();
        }

        #region Event Handler

        /// <summary>
        /// Button fires the command, and Check toggles the item and writes the new state to Value.
        /// For lists, a ValueListControl is set through eWp5 of the clicked index; any other
        /// ListControl with items gets the clicked caption as Value. Other types do nothing.
        /// </summary>
        private void onFormsItemClick(object sender, EventArgs e)
        {
            var formsItem = (ToolStripMenuItem)sender;
            var viewItem = (mxTP.VxTl)formsItem.Tag;

            switch (viewItem.SWoF().Info.Type)
            {
                case CommandType.Button:
                    viewItem.SWoF().Fire();
                    break;
                case CommandType.Check:
                    {
                        bool isCheckItem = !formsItem.Checked;
                        formsItem.Checked = isCheckItem;
                        viewItem.SWoF().Info.Value = isCheckItem;
                        break;
                    }
                case CommandType.List:
                case CommandType.ValueList:
                    {
                        var selectableHook = (object)viewItem.SWoF().Info as ValueListControls.ValueListControl;
                        if (selectableHook != null && Wgh.zgc.PTqx<string>(selectableHook.Items))
                        {
                            int selIndex = Wgh.zgc.GT4Z<string>(selectableHook.Items, formsItem.Text);
                            // With HasDataType, the index is the item's position in its parent
                            // strip, not the position of its text in Items, because the menu is
                            // built from SortedItems.
                            if (selectableHook.HasDataType)
                            {
                                ToolStrip fromParent = formsItem.GetCurrentParent();
                                if (fromParent != null)
                                {
                                    selIndex = fromParent.Items.IndexOf(formsItem);
                                }
                            }
                            selectableHook.Value = selectableHook.eWp5(selIndex);
                            break;
                        }

                        var hostHook = (object)viewItem.SWoF().Info as ListControls.ListControl;
                        if (hostHook != null && Wgh.zgc.PTqx<string>(hostHook.Items))
                        {
                            viewItem.SWoF().Info.Value = formsItem.Text;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Each forms item recomputes visibility from both the view item and its command.
        /// </summary>
        private void onViewItemVisibleChanged(object sender, EventArgs e)
        {
            var viewItem = (mxTP.VxTl)sender;
            foreach (var item in m_itemToFormsItemMaps[viewItem])
            {
                item.Visible = isItemVisible(viewItem);
            }
        }

        /// <summary>
        /// Updates only the first registered forms item whose Tag is this view item; both text and
        /// tooltip are replaced.
        /// </summary>
        private void onViewItemTextChanged(object sender, EventArgs e)
        {
            var viewItem = (mxTP.VxTl)sender;
            var formsItem = Wgh.zgc.dTqq<ToolStripMenuItem>(m_itemToFormsItemMaps[viewItem], item => ReferenceEquals(item.Tag, viewItem));
            if (formsItem == null)
            {
                return;
            }

            formsItem.Text = viewItem.Text;
            formsItem.ToolTipText = viewItem.Hint;
        }

        /// <summary>
        /// The new child is built under whichever forms item RTqu returns from the sender's list.
        /// </summary>
        private void onViewItemChildAdded(object sender, PxTr.JxTI e)
        {
            addSubItems(new mxTP.VxTl[] { e.lWom() }, Wgh.zgc.RTqu<ToolStripMenuItem>(m_itemToFormsItemMaps[(mxTP.VxTl)sender]));
        }

        private void onViewItemChildRemoved(object sender, PxTr.JxTI e)
        {
            removeChildFormsItems((mxTP.VxTl)sender, e.lWom());
        }

        /// <summary>
        /// Both lists are read before releaseViewItem, because that call removes the child's table
        /// entry.
        /// </summary>
        private void removeChildFormsItems(mxTP.VxTl parent, mxTP.VxTl child)
        {
            var parentItems = m_itemToFormsItemMaps[parent];
            var childItems = m_itemToFormsItemMaps[child];
            releaseViewItem(child);

            foreach (var parentItem in parentItems)
            {
                foreach (var childItem in childItems)
                {
                    if (parentItem.DropDownItems.Contains(childItem))
                    {
                        parentItem.DropDownItems.Remove(childItem);
                    }
                }
            }
        }

        /// <summary>
        /// The menu and context variants have the same body. They are separate delegates so each
        /// kind can be unsubscribed by its own release method.
        /// </summary>
        private void onMenuHookEnabledChanged(object sender, EventArgs e)
        {
            var hook = (jxTc.fxTB)sender;
            foreach (var item in m_formsItemToItemMaps[hook.Info])
            {
                item.Enabled = hook.gWdE();
            }
        }

        private void onContextHookEnabledChanged(object sender, EventArgs e)
        {
            var hook = (jxTc.fxTB)sender;
            foreach (var item in m_formsItemToItemMaps[hook.Info])
            {
                item.Enabled = hook.gWdE();
            }
        }

        private void onMenuHookVisibleChanged(object sender, EventArgs e)
        {
            var hook = (jxTc.fxTB)sender;
            foreach (var item in m_formsItemToItemMaps[hook.Info])
            {
                var viewItem = (mxTP.VxTl)item.Tag;
                item.Visible = isItemVisible(viewItem);
            }
        }

        private void onContextHookVisibleChanged(object sender, EventArgs e)
        {
            var hook = (jxTc.fxTB)sender;
            foreach (var item in m_formsItemToItemMaps[hook.Info])
            {
                var viewItem = (mxTP.VxTl)item.Tag;
                item.Visible = isItemVisible(viewItem);
            }
        }

        /// <summary>
        /// Assumes the hook's Value is a boxed bool, as for Check commands.
        /// </summary>
        private void onMenuHookValueChanged(object sender, EventArgs e)
        {
            var hook = (MelsaVan.Commands.Command)sender;
            foreach (var uiItem in m_formsItemToItemMaps[hook])
            {
                uiItem.Checked = (bool)hook.Value;
            }
        }

        private void onContextHookValueChanged(object sender, EventArgs e)
        {
            var hook = (MelsaVan.Commands.Command)sender;
            foreach (var uiItem in m_formsItemToItemMaps[hook])
            {
                uiItem.Checked = (bool)hook.Value;
            }
        }

        /// <summary>
        /// The handler passes itself, so rebuildHookItems can resubscribe the same kind after
        /// releasing the old items.
        /// </summary>
        private void onMenuHookItemsChanged(object sender, EventArgs e)
        {
            rebuildHookItems((ListControls.ListControl)sender, onMenuHookItemsChanged);
        }

        private void onContextHookItemsChanged(object sender, EventArgs e)
        {
            rebuildHookItems((ListControls.ListControl)sender, onContextHookItemsChanged);
        }

        #endregion
    }
}
