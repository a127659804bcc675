/*
 * Builds and maintains the desktop form's Windows Forms main menu bar and context menu from a tree
 * of menu item models and commands. Each control is tagged with its model, and two lookup tables
 * map each model and each command info to the controls that show it. Model events (visibility,
 * add, remove, change) and command events (enabled, visible, check value, list items) are routed
 * back through those tables to update the controls in place. Context menus are rebuilt only when
 * the model's structure differs. After a context menu closes, a timer clears it and detaches its
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaratia.Client.Common;
using Quaratia.Client.Common.UI;
using Quaratia.Client.Properties;
using Quaratia.Platform.Common.Shortcuts;
using Quaratia.Platform.Component;
using Quaratia.Platform.Component.Commands;
using Quaratia.Platform.Desktop.Render;
using Quaratia.Localization;

namespace Quaratia.Client.Desktop
{
	public class DesktopMenu : IDesktopMenu, IDisposable
	{
		private DesktopForm desktop;
		/// <summary>
		/// Maps each command info to every menu control that shows it; list commands have one
		/// control per display text. The enabled, visible, check and list handlers all look up
		/// their controls here.
		/// </summary>
		private readonly SafeDictionary<CommandInfo, List<ToolStripMenuItem>> commandMapping = new SafeDictionary<CommandInfo, List<ToolStripMenuItem>>();
		/// <summary>
		/// Maps each menu model to its controls. Lookups for an absent key are checked against null
		/// here rather than guarded by a contains test.
		/// </summary>
		private readonly SafeDictionary<MenuItemModel, List<ToolStripMenuItem>>
			commandStates = new SafeDictionary<MenuItemModel, List<ToolStripMenuItem>>();
		/// <summary>
		/// Set by the strip's Opened event and cleared by its Closed event; the clearing timer
		/// reads it to avoid emptying a menu that has been reopened.
		/// </summary>
		private bool   ContextMenuIsVisible;
		/// <summary>
		/// This is the Windows Forms timer, so its Tick runs on the UI thread alongside the menu
		/// events.
		/// </summary>
		private Timer  ContextMenuTimer = new Timer();
		private MenuStrip MainMenu;

		private ContextMenuStrip ContextMenu;

		public DesktopForm Desktop
		{
			get{
				
				return desktop;
			}

			set{

				desktop = value;
			}
		}

		public MenuStrip MainMenuStrip
		{
			get{
				
				return MainMenu;
			}

			private set{
				
				
				MainMenu = value;
			}
		}

		public ContextMenuStrip ContextMenuStrip
		{
			get{
				
				return ContextMenu;
			}

			private set{
				
				
				ContextMenu = value;
			}
		}

		public bool IsContextMenuVisible
		{
			get{

				return ContextMenuIsVisible;
			}
		}

		/// <summary>
		/// The form receives both strips, and both share one renderer type bound to this instance.
		/// The menu bar starts hidden until ShowMenuBar is called.
		/// </summary>
		public DesktopMenu(DesktopForm Desktop)
		{
			this.Desktop = Desktop;
			MainMenuStrip = new MenuStrip();

			Desktop.MainMenuStrip = MainMenuStrip;
			MainMenuStrip.Renderer = new QuaratiaMenuRenderer(this);

			ContextMenuStrip = new ContextMenuStrip();
			ContextMenuStrip.Renderer = new QuaratiaMenuRenderer(this);
			Desktop.ContextMenuStrip = ContextMenuStrip;
			ContextMenuStrip.Closed += ContextMenuStripOnClosed;
			ContextMenuStrip.Opened += ContextMenuStripOnOpened;

			// Cleanup runs about five seconds after a close; see ContextMenuStripOnClosed.
			ContextMenuTimer.Interval = 5000;
			ContextMenuTimer.Tick += ContextMenuTimerOnTick;

			MainMenuStrip.Visible = false;
		}

		public void ShowMenuBar()
		{
			MainMenuStrip.Visible = true;
		}

		/// <summary>
		/// Only the top-level items are rescaled; drop-down items keep their padding.
		/// </summary>
		public void Scale(float scale)
		{
			if (MainMenuStrip == null) return;
			foreach (var item in MainMenuStrip.Items)
			{
				if (item is ToolStripItem toolStripItem) Scale(toolStripItem, scale);
			}
		}

        void Scale(ToolStripItem item, float scale)
        {
            item.Padding = Scale(item.Padding, scale);
        }

        /// <summary>
        /// Each side is multiplied and floored on its own. For example, padding 3 at scale 1.5
        /// gives 4.5, which floors to 4.
        /// </summary>
        static Padding Scale(Padding padding, float scale)
        {
            var left = (int)Math.Floor(padding.Left * scale);
            var top = (int)Math.Floor(padding.Top * scale);
            var right = (int)Math.Floor(padding.Right * scale);
            var bottom = (int) Math.Floor(padding.Bottom * scale);
            return new Padding(left, top, right, bottom);
        }

		/// <summary>
		/// Unavailable menus are skipped entirely. A menu with no items still gets its top-level
		/// entry.
		/// </summary>
		public void PopulateMainMenu(TopMenuModel Model)
		{
			if (!Model.IsAvailable) return;

			ToolStripMenuItem menuItem = CreateTopMenuItem(Model);
			InsertTopMenuItem(menuItem, Model.Order);
			if (!Model.HasItems) return;

			AddItems(Model.Items, menuItem);
		}

		/// <summary>
		/// If the strip already matches the model, it is shown again without rebuilding. Otherwise
		/// it is cleared and refilled, with separators collapsed so none appears first, two never
		/// appear in a row, and none is left last.
		/// </summary>
		public void ShowContextMenu(MenuItemModel model, ScreenPoint location)
		{
			// Starting as true suppresses a leading separator. The flag is reset only after a
			// visible item, so separators next to hidden items also collapse.
			bool separatorPending = true;
			ToolStripSeparator lastSeparator = null;

			if (!IsSameMenu(model, Desktop.ContextMenuStrip))
			{
				ClearContextMenu();
				foreach (var child in model.Items)
				{
					// Children whose text equals this string-table entry are treated as
					// separators, not as commands.
					if (child.Text == StringTable.Get(18804))
					{
						if (!separatorPending)
						{
							separatorPending = true;
							var separator = new ToolStripSeparator();
							Desktop.ContextMenuStrip.Items.Add(separator);
							lastSeparator = separator;
						}
						continue;
					}

					// A value-list child expands into one item per display text. These items are
					// added to the strip but are not entered in either lookup table.
					var valueList = child.Command?.Info as ValueListCommandInfo;
					if (valueList != null)
					{
						foreach (var text in valueList.DisplayItems)
						{
							ToolStripMenuItem valueItem = CreateCommandMenuItem(true, child, text, false);
							Desktop.ContextMenuStrip.Items.Add(valueItem);
						}
						if (child.Visible) separatorPending = false;
						continue;
					}

					ToolStripMenuItem menuItem;
					if (child.Command != null)
					{
						menuItem = CreateCommandMenuItem(true, child, child.Text, false);
						RegisterCommandItem(child.Command.Info, menuItem);
					}
					else
					{
						menuItem = CreateMenuItem(child);
					}

					RegisterItem(child, menuItem);
					Desktop.ContextMenuStrip.Items.Add(menuItem);
					AddItems(child.Items, menuItem);
					menuItem.Visible = child.Visible;
					if (child.Visible) separatorPending = false;
				}
			}

			// The last separator added is dropped if no visible item followed it.
			if (separatorPending && lastSeparator != null)
			{
				Desktop.ContextMenuStrip.Items.Remove(lastSeparator);
			}

			// The location is in screen coordinates, while Show expects coordinates relative to
			// the form, so the form's screen origin is subtracted.
			Point origin = Desktop.PointToScreen(new Point(0, 0));
			Desktop.ContextMenuStrip.Show(Desktop, new Point((int)location.X - origin.X, (int)location.Y - origin.Y));
		}

		/// <summary>
		/// Keeps top-level items sorted by their model's Order. A new item goes before the first
		/// item with a larger Order, so equal orders keep their arrival order. For example, with
		/// orders 1 and 3 present, order 2 is inserted at index 1, and order 3 goes after the
		/// existing 3. Every existing item's Tag must be a TopMenuModel.
		/// </summary>
		private void InsertTopMenuItem(ToolStripMenuItem menuItem, int order)
		{
			for (int i = 0; i < MainMenuStrip.Items.Count; i++)
			{
				if (((TopMenuModel)MainMenuStrip.Items[i].Tag).Order <= order) continue;

				MainMenuStrip.Items.Insert(i, menuItem);
				return;
			}
			MainMenuStrip.Items.Add(menuItem);
		}

		private ToolStripMenuItem CreateTopMenuItem(MenuItemModel item)
		{
			// Padding scales with the form's content scale. At a scale of 1.5, left and right
			// become 4 and top and bottom become 3.
			int left = (int)Math.Floor(3d * Desktop.ContentScale);
			int bottom = (int)Math.Floor(3d * Desktop.ContentScale) - 1;
			ToolStripMenuItem formsItem = new ToolStripMenuItem(item.Text);
			formsItem.Tag = item;
			formsItem.Padding = new Padding(left, bottom, left, bottom);

			item.VisibilityChanged += ModelVisibilityChanged;
			item.ItemAdded += ModelItemAdded;
			item.ItemRemoved += ModelItemRemoved;
			item.Changed += ModelChanged;

			RegisterItem(item, formsItem);

			return formsItem;
		}

		/// <summary>
		/// The control's initial visibility and enabled state are taken from the model and its
		/// command; an item without a command is enabled. A model shown by several controls gets
		/// each control appended to its list.
		/// </summary>
		private void RegisterItem(MenuItemModel item, ToolStripMenuItem formsMenuItem)
		{
			formsMenuItem.Visible = IsVisible(item);
			formsMenuItem.Enabled = item.Command != null ? item.Command.Enabled : true;

			if (commandStates[item] != null)
			{
				commandStates[item].Add(formsMenuItem);
				return;
			}

			var items = new List<ToolStripMenuItem>();
			items.Add(formsMenuItem);
			commandStates.Add(item, items);
		}

		/// <summary>
		/// Mirrors UnsubscribeCommand but removes the context-menu variants of the handlers. The
		/// two must stay paired with whichever variant AddCommandItems or CreateCommandMenuItem
		/// subscribed.
		/// </summary>
		private void UnsubscribeContextCommand(Command command)
		{
			command.EnabledChanged -= ContextCommandEnabledChanged;
			command.VisibleChanged -= ContextCommandVisibleChanged;

			CommandType type = command.Info.Type;
			if (type == CommandType.Check)
			{
				command.Info.ValueChanged -= ContextCheckValueChanged;
			}
			else if (type == CommandType.List || type == CommandType.ValueList)
			{
				((ListCommandInfo)command.Info).ItemsChanged -= ContextListItemsChanged;
			}
		}

		private void UnsubscribeCommand(Command command)
		{
			command.EnabledChanged -= CommandEnabledChanged;
			command.VisibleChanged -= CommandVisibleChanged;

			CommandType type = command.Info.Type;
			if (type == CommandType.Check)
			{
				command.Info.ValueChanged -= CheckValueChanged;
			}
			else if (type == CommandType.List || type == CommandType.ValueList)
			{
				((ListCommandInfo)command.Info).ItemsChanged -= ListItemsChanged;
			}
		}

		/// <summary>
		/// The sender's Tag must be a model with a command; plain submenu items are never given
		/// this Click handler.
		/// </summary>
		private void MenuItemClick(object sender, EventArgs e)
		{
			var item = (ToolStripMenuItem)sender;
			var model = (MenuItemModel)item.Tag;

			switch (model.Command.Info.Type)
			{
				case CommandType.Button:
					model.Command.Fire();
					return;
				case CommandType.Check:
					// The control's check state is flipped first, and the new state is then
					// written to the command value.
					bool isChecked = !item.Checked;
					item.Checked = isChecked;
					model.Command.Info.Value = isChecked;
					return;
				case CommandType.List:
				case CommandType.ValueList:
					// A value list is resolved by finding the clicked text among its items. For
					// indexed lists, the control's position in its parent strip is used instead,
					// so duplicate texts still map to distinct values.
					var valueList = model.Command.Info as ValueListCommandInfo;
					if (valueList != null && CollectionUtil.Any(valueList.Items))
					{
						int index = CollectionUtil.IndexOf(valueList.Items, item.Text);
						if (valueList.IsIndexed)
						{
							ToolStrip parent = item.GetCurrentParent();
							if (parent != null)
							{
								index = parent.Items.IndexOf(item);
							}
						}
						valueList.Value = valueList.ValueAt(index);
						return;
					}

					// A plain list stores the clicked text itself as the command value.
					var list = model.Command.Info as ListCommandInfo;
					if (list != null && CollectionUtil.Any(list.Items))
					{
						model.Command.Info.Value = item.Text;
					}
					return;
			}
		}

		private ToolStripMenuItem CreateMenuItem(MenuItemModel item)
		{
			var formsItem = new DesktopMenuItem(item.Text);
			formsItem.Tag = item;

			item.VisibilityChanged += ModelVisibilityChanged;
			item.ItemAdded += ModelItemAdded;
			item.ItemRemoved += ModelItemRemoved;
			item.Changed += ModelChanged;

			RegisterItem(item, formsItem);
			return formsItem;
		}

		/// <summary>
		/// Each model becomes a submenu if it has children (recursing into them), command items if
		/// it has a command, or a separator if its text matches the separator entry. Any other
		/// model adds nothing.
		/// </summary>
		private void AddItems(MenuItemModel[] items, ToolStripMenuItem parent)
		{
			foreach (var item in items)
			{
				if (item.HasItems)
				{
					ToolStripMenuItem subMenu = AddSubMenu(parent, item);
					AddItems(item.Items, subMenu);
				}
				else if (item.Command != null)
				{
					AddCommandItems(parent, item);
				}
				else if (string.Equals(item.Text, StringTable.Get(18804)))
				{
					AddSeparator(parent, item);
				}
			}
		}

		private ToolStripMenuItem AddSubMenu(ToolStripMenuItem parent, MenuItemModel item)
		{
			ToolStripMenuItem formsItem = CreateMenuItem(item);
			parent.DropDownItems.Add(formsItem);
			return formsItem;
		}

		/// <summary>
		/// The separator is tagged with its model so it can be found from the model. The computed
		/// visibility is written to both the model and the control to keep them in step.
		/// </summary>
		private void AddSeparator(ToolStripMenuItem parent, MenuItemModel model)
		{
			var separator = new ToolStripSeparator();
			separator.Tag = model;
			parent.DropDownItems.Add(separator);

			int index = CollectionUtil.FindLastIndex(model.Parent.Items, item =>
				item.Visible
				&& item.Text == StringTable.Get(18804)
				&& CollectionUtil.IndexOf(model.Parent.Items, item) < CollectionUtil.Count(parent.DropDownItems));

			bool visible = index == -1 || index != CollectionUtil.Count(parent.DropDownItems);
			model.Visible = visible;
			separator.Visible = visible;
		}

		private void ModelVisibilityChanged(object sender, EventArgs e)
		{
			var model = (MenuItemModel)sender;
			foreach (var item in commandStates[model])
			{
				item.Visible = IsVisible(model);
			}
		}

		/// <summary>
		/// An item without a command follows only its model's flag. Otherwise both the model and
		/// the command must be visible.
		/// </summary>
		private static bool IsVisible(MenuItemModel model)
		{
			if (model.Command == null) return model.Visible;
			if (!model.Visible) return false;
			return model.Command.Visible;
		}

		private void ModelItemRemoved(object sender, MenuItemEventArgs e)
		{
			RemoveItem((MenuItemModel)sender, e.Item);
		}

		/// <summary>
		/// Only the first control whose Tag is this model is renamed and given the new hint text.
		/// </summary>
		private void ModelChanged(object sender, EventArgs e)
		{
			var model = (MenuItemModel)sender;
			ToolStripMenuItem formsItem = CollectionUtil.FirstOrDefault(commandStates[model], x => x.Tag == (object)model);
			if (formsItem == null) return;

			formsItem.Text = model.Text;
			formsItem.ToolTipText = model.Hint;
		}

		/// <summary>
		/// The removed model is detached before its controls are taken out, so no model or command
		/// event reaches them during removal. Controls are removed only from drop-downs of the
		/// parent's controls that actually contain them.
		/// </summary>
		private void RemoveItem(MenuItemModel parent, MenuItemModel removed)
		{
			List<ToolStripMenuItem> parentItems = commandStates[parent];
			List<ToolStripMenuItem> removedItems = commandStates[removed];
			DetachModel(removed);

			foreach (var parentItem in parentItems)
			{
				foreach (var item in removedItems)
				{
					if (parentItem.DropDownItems.Contains(item))
					{
						parentItem.DropDownItems.Remove(item);
					}
				}
			}
		}

		/// <summary>
		/// Walks up the Parent chain to the root. Command handlers are chosen by whether that root
		/// is a context menu model.
		/// </summary>
		private bool IsInContextMenu(MenuItemModel model)
		{
			MenuItemModel root = model;
			MenuItemModel parent = root.Parent;
			while (parent != null)
			{
				root = parent;
				parent = root.Parent;
			}
			return root is ContextMenuModel;
		}

		/// <summary>
		/// Reverses the subscriptions and table entries made for one context-menu control and its
		/// descendant controls. It removes only this control from the lists and leaves other
		/// controls of the same model or command registered.
		/// </summary>
		private void DetachContextMenuItem(ToolStripMenuItem item)
		{
			item.Click -= MenuItemClick;
			var model = (MenuItemModel)item.Tag;
			model.VisibilityChanged -= ModelVisibilityChanged;
			model.ItemAdded -= ModelItemAdded;
			model.ItemRemoved -= ModelItemRemoved;
			model.Changed -= ModelChanged;

			List<ToolStripMenuItem> items = commandStates[model];
			if (items != null)
			{
				items.Remove(item);
			}

			if (model.Command != null)
			{
				List<ToolStripMenuItem> commandItems = commandMapping[model.Command.Info];
				if (commandItems != null)
				{
					commandItems.Remove(item);
				}
				UnsubscribeContextCommand(model.Command);
			}

			foreach (object child in item.DropDownItems)
			{
				var childItem = child as ToolStripMenuItem;
				if (childItem != null)
				{
					DetachContextMenuItem(childItem);
				}
			}
		}

		/// <summary>
		/// Same as DetachContextMenuItem, but removes the main-menu command handlers.
		/// </summary>
		private void DetachMenuItem(ToolStripMenuItem item)
		{
			item.Click -= MenuItemClick;
			var model = (MenuItemModel)item.Tag;
			model.VisibilityChanged -= ModelVisibilityChanged;
			model.ItemAdded -= ModelItemAdded;
			model.ItemRemoved -= ModelItemRemoved;
			model.Changed -= ModelChanged;

			List<ToolStripMenuItem> items = commandStates[model];
			if (items != null)
			{
				items.Remove(item);
			}

			if (model.Command != null)
			{
				List<ToolStripMenuItem> commandItems = commandMapping[model.Command.Info];
				if (commandItems != null)
				{
					commandItems.Remove(item);
				}
				UnsubscribeCommand(model.Command);
			}

			foreach (object child in item.DropDownItems)
			{
				var childItem = child as ToolStripMenuItem;
				if (childItem != null)
				{
					DetachMenuItem(childItem);
				}
			}
		}

		/// <summary>
		/// Unlike the per-control detach methods, this drops the model's whole entry in
		/// commandStates and the command's whole entry in commandMapping, then recurses into every
		/// child model.
		/// </summary>
		private void DetachModel(MenuItemModel model)
		{
			foreach (var item in commandStates[model])
			{
				item.Click -= MenuItemClick;
			}

			model.VisibilityChanged -= ModelVisibilityChanged;
			model.ItemAdded -= ModelItemAdded;
			model.ItemRemoved -= ModelItemRemoved;
			model.Changed -= ModelChanged;
			commandStates.Remove(model);

			if (model.Command != null)
			{
				UnsubscribeCommand(model.Command);
				commandMapping.Remove(model.Command.Info);
			}

			if (!model.HasItems) return;

			MenuItemModel[] children = model.Items;
			for (int i = 0; i < children.Length; i++)
			{
				DetachModel(children[i]);
			}
		}

		/// <summary>
		/// New children are built under the first control registered for the sender model.
		/// </summary>
		private void ModelItemAdded(object sender, MenuItemEventArgs e)
		{
			AddItems(new MenuItemModel[] { e.Item }, CollectionUtil.First(commandStates[(MenuItemModel)sender]));
		}

		/// <summary>
		/// Text falls back to the model's text when empty. An item without a command is disabled
		/// and gets no command subscriptions or shortcut.
		/// </summary>
		private ToolStripMenuItem CreateCommandMenuItem(bool contextMenu, MenuItemModel model, string text = "", bool isChecked = false)
		{
			var formsItem = new DesktopMenuItem(string.IsNullOrEmpty(text) ? model.Text : text);
			formsItem.Tag = model;
			formsItem.Enabled = model.Command != null ? model.Command.Enabled : false;
			formsItem.Visible = model.Visible;

			formsItem.Click += MenuItemClick;
			model.VisibilityChanged += ModelVisibilityChanged;
			model.Changed += ModelChanged;

			if (model.Command == null) return formsItem;

			if (contextMenu)
			{
				model.Command.EnabledChanged += ContextCommandEnabledChanged;
				model.Command.VisibleChanged += ContextCommandVisibleChanged;
			}
			else
			{
				model.Command.EnabledChanged += CommandEnabledChanged;
				model.Command.VisibleChanged += CommandVisibleChanged;
			}

			ApplyShortcut(model.Command.Info, formsItem);
			formsItem.Visible = model.Visible ? model.Command.Visible : false;

			// The non-short-circuit OR marks an item as checkable when it is a Check command or
			// was requested as checked. A requested check forces true; otherwise the command
			// value, which must be a bool, is used.
			if (model.Command.Info.Type == CommandType.Check | isChecked)
			{
				formsItem.Checked = !isChecked ? (bool)model.Command.Info.Value : true;
			}

			return formsItem;
		}

		/// <summary>
		/// Re-applies shortcuts to every registered control, for example after the single-key
		/// setting changes.
		/// </summary>
		public void UpdateShortcuts()
		{
			foreach (var pair in commandMapping)
			{
				CommandInfo info = pair.Key;
				foreach (var item in pair.Value)
				{
					ApplyShortcut(info, item);
				}
			}
		}

		private static bool AllowSingleKeyShortcuts
		{
			get { return ClientSettings.AllowSingleKeyShortcuts; }
		}

		/// <summary>
		/// When single-key shortcuts are allowed and defined, they take precedence over the regular
		/// shortcut.
		/// </summary>
		private static void ApplyShortcut(CommandInfo info, ToolStripMenuItem menu)
		{
			if (AllowSingleKeyShortcuts && info.SingleKeyShortcut != null)
			{
				SetSingleKeyShortcut(info.SingleKeyShortcut, menu);
				return;
			}
			SetShortcut(info.Shortcut, menu);
		}

        private static void SetShortcut(object shortcut, ToolStripMenuItem menu)
        {
            if (shortcut == null) return;

            var keyShortcut = (KeyShortcut)shortcut;
            Keys modifiers = keyShortcut.Modifiers;
            // The mapped key code is combined with the modifier flags into one Keys value.
            menu.ShortcutKeys = (Keys)(KeyMapping.ToKeys(keyShortcut.Key) | (int)modifiers);
            menu.ShortcutKeyDisplayString = ShortcutFormatter.Instance.Format(keyShortcut);
        }

        private static void SetSingleKeyShortcut(object shortcut, ToolStripMenuItem menu)
        {
            // The single key is only displayed as text; clearing ShortcutKeys keeps the menu from
            // binding it as an accelerator.
            menu.ShortcutKeys = Keys.None;
            menu.ShortcutKeyDisplayString = ShortcutFormatter.Instance.Format((KeyShortcut)shortcut);
        }

		/// <summary>
		/// Whether to use context-menu handlers is decided by the strip type, since list rebuilds
		/// insert directly into a ToolStrip.
		/// </summary>
		private void AddListItem(MenuItemModel model, ToolStrip toolStrip, string text = "", int index = -1)
		{
			bool contextMenu = toolStrip is ContextMenuStrip;
			ToolStripMenuItem formsItem = CreateCommandMenuItem(contextMenu, model, text, false);
			RegisterCommandItem(model.Command.Info, formsItem);
			RegisterItem(model, formsItem);

			if (index >= 0)
			{
				toolStrip.Items.Insert(index, formsItem);
				return;
			}
			toolStrip.Items.Add(formsItem);
		}

		/// <summary>
		/// A negative index appends the item; any other value inserts it at that position among the
		/// parent's drop-down items.
		/// </summary>
		private void AddCommandItem(MenuItemModel model, ToolStripMenuItem parent, string text = "", int index = -1, bool isChecked = false)
		{
			bool contextMenu = IsInContextMenu(model);
			ToolStripMenuItem formsItem = CreateCommandMenuItem(contextMenu, model, text, isChecked);
			RegisterCommandItem(model.Command.Info, formsItem);
			RegisterItem(model, formsItem);

			if (index >= 0)
			{
				parent.DropDownItems.Insert(index, formsItem);
				return;
			}
			parent.DropDownItems.Add(formsItem);
		}

		private void AddCommandItems(ToolStripMenuItem parent, MenuItemModel model)
		{
			bool contextMenu = IsInContextMenu(model);

			// Check and list commands also subscribe their value or item handlers, choosing the
			// context or main variant.
			switch (model.Command.Info.Type)
			{
				case CommandType.Button:
					AddCommandItem(model, parent, "", -1, false);
					return;
				case CommandType.Check:
					((CheckCommandInfo)model.Command.Info).ValueChanged += contextMenu
						? new EventHandler(ContextCheckValueChanged)
						: new EventHandler(CheckValueChanged);
					AddCommandItem(model, parent, "", -1, false);
					return;
				case CommandType.SplitButton:
				// Split buttons and spin commands fall through to the exception below. Drop-down
				// buttons add nothing.
				case CommandType.Spin:
					break;
				case CommandType.List:
				case CommandType.ValueList:
					var list = (ListCommandInfo)model.Command.Info;
					list.ItemsChanged += contextMenu
						? new EventHandler(ContextListItemsChanged)
						: new EventHandler(ListItemsChanged);

					// An empty list still shows one item, with text from a translated string-table
					// entry.
					IEnumerable<string> texts = CollectionUtil.IsEmpty(list.DisplayItems)
						? new string[] { Localizer.Translate(StringTable.Get(15176)) }
						: list.DisplayItems;

					int index = 0;
					foreach (var text in texts)
					{
						bool selected = false;
						if (!CollectionUtil.IsEmpty(list.DisplayItems))
						{
							var valueList = list as ValueListCommandInfo;
							// An item is pre-checked only for indexed value lists whose entry at
							// this position is selected. For example, if entry 2 is selected, the
							// third text's item is checked.
							selected = valueList != null && valueList.IsIndexed && valueList.IsSelected(index);
						}
						AddCommandItem(model, parent, text, -1, selected);
						index++;
					}
					return;
				case CommandType.DropDownButton:
					return;
			}

			throw new NotSupportedException(StringTable.Get(549546) + model.Command.Info.Type.ToString());
		}

		/// <summary>
		/// Appends to the existing list for this command, or starts a new one-element list.
		/// </summary>
		private void RegisterCommandItem(CommandInfo info, ToolStripMenuItem formsItem)
		{
			if (commandMapping[info] != null)
			{
				commandMapping[info].Add(formsItem);
				return;
			}

			var items = new List<ToolStripMenuItem>();
			items.Add(formsItem);
			commandMapping.Add(info, items);
		}

		private void CommandEnabledChanged(object sender, EventArgs e)
		{
			var command = (Command)sender;
			foreach (var item in commandMapping[command.Info])
			{
				item.Enabled = command.Enabled;
			}
		}

		private void ContextCommandEnabledChanged(object sender, EventArgs e)
		{
			var command = (Command)sender;
			foreach (var item in commandMapping[command.Info])
			{
				item.Enabled = command.Enabled;
			}
		}

		private void CommandVisibleChanged(object sender, EventArgs e)
		{
			var command = (Command)sender;
			foreach (var item in commandMapping[command.Info])
			{
				var model = (MenuItemModel)item.Tag;
				item.Visible = IsVisible(model);
			}
		}

		private void ContextCommandVisibleChanged(object sender, EventArgs e)
		{
			var command = (Command)sender;
			foreach (var item in commandMapping[command.Info])
			{
				var model = (MenuItemModel)item.Tag;
				item.Visible = IsVisible(model);
			}
		}

		private void CheckValueChanged(object sender, EventArgs e)
		{
			var info = (CommandInfo)sender;
			foreach (var item in commandMapping[info])
			{
				item.Checked = (bool)info.Value;
			}
		}

		private void ContextCheckValueChanged(object sender, EventArgs e)
		{
			var info = (CommandInfo)sender;
			foreach (var item in commandMapping[info])
			{
				item.Checked = (bool)info.Value;
			}
		}

		/// <summary>
		/// Only inline-style lists are rebuilt. Every control for the list is taken out of its
		/// strip, the last owner and model seen are remembered, and one item per current display
		/// text is inserted starting at the recorded index. For example, three texts with index 0
		/// go to positions 0, 1 and 2.
		/// </summary>
		private void ListItemsChanged(object sender, EventArgs e)
		{
			var list = (ListCommandInfo)sender;
			ToolStrip owner = null;
			MenuItemModel model = null;
			int index = 0;

			if (list.Style != ListCommandStyle.Inline) return;

			foreach (var item in commandMapping[list])
			{
				owner = item.Owner;
				if (owner == null) continue;

				int itemIndex = owner.Items.IndexOf(item);
				index = itemIndex < index ? itemIndex : index;
				owner.Items.Remove(item);
				model = (MenuItemModel)item.Tag;
			}

			DetachModel(model);
			// DetachModel removed this handler through UnsubscribeCommand, so it is added back to
			// keep receiving later changes.
			list.ItemsChanged += ListItemsChanged;

			IEnumerable<string> source = CollectionUtil.IsEmpty(list.DisplayItems)
				? new string[] { Localizer.Translate(StringTable.Get(15176)) }
				: list.DisplayItems;
			string[] texts = CollectionUtil.ToArray(source);

			for (int i = 0; i < texts.Length; i++)
			{
				AddListItem(model, owner, texts[i], index + i);
			}
		}

		/// <summary>
		/// Same rebuild as ListItemsChanged, for lists shown in a context menu.
		/// </summary>
		private void ContextListItemsChanged(object sender, EventArgs e)
		{
			var list = (ListCommandInfo)sender;
			ToolStrip owner = null;
			MenuItemModel model = null;
			int index = 0;

			if (list.Style != ListCommandStyle.Inline) return;

			foreach (var item in commandMapping[list])
			{
				owner = item.Owner;
				if (owner == null) continue;

				int itemIndex = owner.Items.IndexOf(item);
				index = itemIndex < index ? itemIndex : index;
				owner.Items.Remove(item);
				model = (MenuItemModel)item.Tag;
			}

			DetachModel(model);
			list.ItemsChanged += ContextListItemsChanged;

			IEnumerable<string> source = CollectionUtil.IsEmpty(list.DisplayItems)
				? new string[] { Localizer.Translate(StringTable.Get(15176)) }
				: list.DisplayItems;
			string[] texts = CollectionUtil.ToArray(source);

			for (int i = 0; i < texts.Length; i++)
			{
				AddListItem(model, owner, texts[i], index + i);
			}
		}

		/// <summary>
		/// Compares the counts at each level and each model's Caption against the control's Text,
		/// recursing into children. Any entry in the strip that is not a ToolStripMenuItem makes
		/// the comparison fail.
		/// </summary>
		private bool IsSameMenu(MenuItemModel model, ContextMenuStrip menu)
		{
			if (model.Items.Length != menu.Items.Count) return false;

			for (int i = 0; i < model.Items.Length; i++)
			{
				if (!IsSameItem(model.Items[i], menu.Items[i] as ToolStripMenuItem)) return false;
			}
			return true;
		}

		private bool IsSameItem(MenuItemModel model, ToolStripMenuItem item)
		{
			if (item == null) return false;
			if (!string.Equals(model.Caption, item.Text)) return false;
			// A leaf model matches a control with no drop-down items once the captions are equal.
			if (!model.HasItems && item.DropDownItems.Count <= 0) return true;
			if (model.Items.Length != item.DropDownItems.Count) return false;

			for (int i = 0; i < model.Items.Length; i++)
			{
				var child = item.DropDownItems[i] as ToolStripMenuItem;
				if (child == null) return false;
				if (!IsSameItem(model.Items[i], child)) return false;
			}
			return true;
		}

		private void ContextMenuStripOnOpened(object sender, EventArgs e)
		{
			ContextMenuIsVisible = true;
		}

		/// <summary>
		/// Closing starts the cleanup countdown unless it is already running.
		/// </summary>
		private void ContextMenuStripOnClosed(object sender, EventArgs e)
		{
			ContextMenuIsVisible = false;
			if (ContextMenuTimer.Enabled) return;

			ContextMenuTimer.Start();
		}

		/// <summary>
		/// If the menu was reopened, the timer keeps running and checks again on the next tick.
		/// </summary>
		private void ContextMenuTimerOnTick(object sender, EventArgs e)
		{
			if (ContextMenuIsVisible) return;

			ClearContextMenu();
			ContextMenuTimer.Stop();
		}

		/// <summary>
		/// Handlers are detached from every menu control before the strip is emptied, so no model
		/// or command events keep referring to the removed controls.
		/// </summary>
		private void ClearContextMenu()
		{
			if (Desktop.ContextMenuStrip.Items.Count <= 0) return;

			foreach (object item in Desktop.ContextMenuStrip.Items)
			{
				var menuItem = item as ToolStripMenuItem;
				if (menuItem != null)
				{
					DetachContextMenuItem(menuItem);
				}
			}
			Desktop.ContextMenuStrip.Items.Clear();
		}

		/// <summary>
		/// The timer is disposed first so a tick cannot clear the context menu during teardown.
		/// Handlers are detached before the strips themselves are disposed.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			lock (this)
			{
				ContextMenuTimer.Dispose();

				// This cast relies on every top-level item being a ToolStripMenuItem, which
				// CreateTopMenuItem always produces.
				foreach (ToolStripMenuItem item in MainMenuStrip.Items)
				{
					DetachMenuItem(item);
				}

				foreach (object item in ContextMenuStrip.Items)
				{
					var menuItem = item as ToolStripMenuItem;
					if (menuItem != null)
					{
						DetachContextMenuItem(menuItem);
					}
				}

				MainMenuStrip.Dispose();
				ContextMenuStrip.Dispose();
			}
		}
    }
}
