/*
 * Builds and maintains WinForms menus, meaning the form's main MenuStrip and a ContextMenuStrip,
 * from a tree of menu models, each of which may carry a command. Two maps link each model and each
 * command to the ToolStripMenuItems created for it, and the model and command event handlers use
 * these maps to push visibility, enabled state, check state, text and shortcuts into those items.
 * Items are built by CreateMainMenuItem, CreateMenuItem or CreateToolStripMenuItem and entered in
 * the maps by RegisterMenuItem and AddCommandMenuItemMap, while the Remove methods undo both the
 * subscriptions and the map entries. Command handlers come in main-menu and context-menu pairs, so
 * each release method detaches only the set it attached. ShowContextMenu rebuilds the context menu
 * on demand, and a timer clears it some seconds after it closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaratia.Platform.Component.Commands;

namespace KrTS
{
	public class wrTn : Brkm.qrkp, IDisposable
	{
		// Menu items by command
		private readonly hdO.ydF<Quaratia.Commands.Command, List<ToolStripMenuItem>> commandMenuItem = new hdO.ydF<Quaratia.Commands.Command, List<ToolStripMenuItem>>();

		// Menu items by menu model
		private readonly hdO.ydF<urkG.hrkq, List<ToolStripMenuItem>> sectionMenuItem = new hdO.ydF<urkG.hrkq, List<ToolStripMenuItem>>();

		/// <summary>
		/// Set by the Opened and Closed handlers of ContextMenu. The clearing timer reads it so it
		/// never clears a menu that was reopened in the meantime.
		/// </summary>
		private bool isContextMenuOpen;
		/// <summary>
		/// Delays clearing of a closed context menu. Until it fires, ShowContextMenu can reuse the
		/// items if the same section is shown again.
		/// </summary>
		private readonly Timer timerForHandleMouseEvent = new Timer();

		public HrT4.frTE MainForm { get; set; }

		public MenuStrip MainMenu { get; private set; }

		public ContextMenuStrip ContextMenu { get; private set; }

		public bool IsContextMenuOpen => isContextMenuOpen;

		/// <summary>
		/// Both strips start out with the theme renderer and are attached to the form. The main
		/// menu stays hidden until VFH1 is called, so menus can be added first without showing a
		/// partly built strip.
		/// </summary>
		public wrTn(HrT4.frTE mainForm)
		{
			Lraj.eraw.uYtZJ6();
			MainForm = mainForm;
			MainMenu = new MenuStrip();
			MainForm.MainMenuStrip = MainMenu;
			MainMenu.Renderer = new rrTx.ThemeMenuRenderer(this);
			ContextMenu = new ContextMenuStrip();
			ContextMenu.Renderer = new rrTx.ThemeMenuRenderer(this);
			MainForm.ContextMenuStrip = ContextMenu;
			ContextMenu.Closed += OnContextMenuClosed;
			ContextMenu.Opened += OnContextMenuOpened;

			// 5000 ms means a closed context menu keeps its items, and their subscriptions, for
			// about five seconds before SupportHandleMouseEvent clears them.
			timerForHandleMouseEvent.Interval = 5000;
			timerForHandleMouseEvent.Tick += SupportHandleMouseEvent;
			MainMenu.Visible = false;
		}

		#region Interface for Program
		/// <summary>
		/// Makes the main menu visible. The constructor hides it, so nothing shows until this is
		/// called.
		/// </summary>
		public void VFH1()
		{
			MainMenu.Visible = true;
		}

		// Add a top level menu and its children to the main menu
		public void BFHD(erkJ.MenuItem menu)
		{
			// When UcQ1 returns false the menu is skipped completely: no item is created and no
			// model events are subscribed.
			if (!menu.UcQ1())
			{
				return;
			}
			ToolStripMenuItem formsItem = CreateMainMenuItem(menu);
			// The item's position comes from the menu's ZIndex, not from the order in which BFHD
			// is called.
			InsertMainMenuItem(formsItem, menu.ZIndex);
			if (menu.BcLI())
			{
				AddChildMenuItems(menu.WcQz(), formsItem);
			}
		}

		/// <summary>
		/// Rebuilds the context menu from the section's children unless the strip already shows the
		/// same tree, and then opens it at the given screen point. While the old items are still
		/// present (see the timer), a repeat call with the same section skips the rebuild.
		/// </summary>
		public void ShowContextMenu(urkG.hrkq section, DrxM.prxs screenPoint)
		{
			// Leading and repeated separators are skipped, a trailing one is removed
			bool lastIsSeparator = true;
			ToolStripSeparator lastSeparator = null;

			// The rebuild and the separator bookkeeping run only when the contents differ. For a
			// reused menu lastSeparator stays null, so nothing is removed below.
			if (!IsContextMenuUnchanged(section, MainForm.ContextMenuStrip))
			{
				ClearContextMenu();
				foreach (urkG.hrkq item in section.WcQz())
				{
					// A child whose text equals this marker becomes a ToolStripSeparator. Because
					// lastIsSeparator starts true, a marker at the top or straight after another
					// marker is dropped.
					if (item.Text == fraD.xraI.qESJ(19750))
					{
						if (lastIsSeparator)
						{
							continue;
						}
						lastIsSeparator = true;
						ToolStripSeparator separator = new ToolStripSeparator();
						MainForm.ContextMenuStrip.Items.Add(separator);
						lastSeparator = separator;
						continue;
					}

					DrkD.irkI command = item.acQb();
					Quaratia.Commands.Command info = command != null ? command.Info : null;
					// A command that is a Wrhg.urhS gets one top-level item per text from XcBM.
					// These items go neither into sectionMenuItem nor into commandMenuItem, so the
					// map-driven state handlers do not reach them.
					Wrhg.urhS listCommand = (object)info as Wrhg.urhS;
					if (listCommand != null)
					{
						foreach (string text in listCommand.XcBM())
						{
							ToolStripMenuItem listItem = CreateToolStripMenuItem(true, item, text, false);
							MainForm.ContextMenuStrip.Items.Add(listItem);
						}
						// Only a visible entry counts as real content, so a separator after a
						// hidden entry is still treated as a repeat.
						if (item.Visible)
						{
							lastIsSeparator = false;
						}
						continue;
					}

					ToolStripMenuItem formsItem;
					if (item.acQb() != null)
					{
						formsItem = CreateToolStripMenuItem(true, item, item.Text, false);
						// Command items are recorded by command so that exec-state, visibility and
						// check handlers can find them later. Items without a command come from
						// CreateMenuItem and stay enabled.
						AddCommandMenuItemMap(item.acQb().Info, formsItem);
					}
					else
					{
						formsItem = CreateMenuItem(item);
					}
					RegisterMenuItem(item, formsItem);
					MainForm.ContextMenuStrip.Items.Add(formsItem);
					AddChildMenuItems(item.WcQz(), formsItem);
					// The model's own Visible flag is applied last and replaces the combined value
					// RegisterMenuItem set. The separator tracking below uses the same flag.
					formsItem.Visible = item.Visible;
					if (item.Visible)
					{
						lastIsSeparator = false;
					}
				}
			}

			// Drops a separator that ended up last, so the menu never ends with a divider.
			if (lastIsSeparator && lastSeparator != null)
			{
				MainForm.ContextMenuStrip.Items.Remove(lastSeparator);
			}
			// Show takes client coordinates, so the form's screen origin is subtracted. For
			// example, screen point (500, 300) on a form whose client origin is at (100, 50) opens
			// the menu at (400, 250).
			Point origin = MainForm.PointToScreen(new Point(0, 0));
			MainForm.ContextMenuStrip.Show(MainForm, new Point((int)screenPoint.X - origin.X, (int)screenPoint.Y - origin.Y));
		}

		// Refresh the shortcut of every command menu item
		public void OFHL()
		{
			// Reapplies the shortcut to every command item recorded in commandMenuItem, for
			// example after the shortcut mode read by IsAlternateShortcutMode has changed.
			foreach (KeyValuePair<Quaratia.Commands.Command, List<ToolStripMenuItem>> pair in commandMenuItem)
			{
				foreach (ToolStripMenuItem formsItem in pair.Value)
				{
					UpdateShortcut(pair.Key, formsItem);
				}
			}
		}
		#endregion

		#region Create Menu Item
		// Insert before the first top level menu with a greater order
		private void InsertMainMenuItem(ToolStripMenuItem formsItem, int order)
		{
			// Relies on every main menu item's Tag being an erkJ.MenuItem, which holds because
			// only BFHD adds items here. For example, with existing orders 10, 20 and 30 a new
			// item of order 20 goes before 30, so equal orders keep the order in which they were
			// added.
			for (int index = 0; index < MainMenu.Items.Count; index++)
			{
				if (((erkJ.MenuItem)MainMenu.Items[index].Tag).ZIndex > order)
				{
					MainMenu.Items.Insert(index, formsItem);
					return;
				}
			}
			MainMenu.Items.Add(formsItem);
		}

		private ToolStripMenuItem CreateMainMenuItem(urkG.hrkq itemStore)
		{
			// Padding grows with the form's content scale. At scale 1.0 this gives 3 horizontal
			// and 2 vertical pixels, and at 1.5 it gives floor(4.5) = 4 and 3.
			int horizontal = (int)Math.Floor(3d * MainForm.ContentScale);
			int vertical = (int)Math.Floor(3d * MainForm.ContentScale) - 1;
			ToolStripMenuItem formsItem = new ToolStripMenuItem(itemStore.Text)
			{
				Tag = itemStore,
				Padding = new Padding(horizontal, vertical, horizontal, vertical)
			};
			// The top-level item follows four kinds of model change: visibility, added children,
			// type change and hint or text change. The Remove methods detach the same four.
			itemStore.mcL3(OnMenuItemVisibleChanged);
			itemStore.zcLe(OnMenuItemsChanged);
			itemStore.YcLl(OnMenuTypeChanged);
			itemStore.kcL5(OnHintChanged);
			RegisterMenuItem(itemStore, formsItem);
			return formsItem;
		}

		private ToolStripMenuItem CreateMenuItem(urkG.hrkq itemStore)
		{
			// Used for submenus and for context items without a command. The padding is fixed here
			// and does not follow ContentScale.
			ToolStripMenuItem formsItem = new ToolStripMenuItem(itemStore.Text)
			{
				Tag = itemStore,
				Padding = new Padding(0, 3, 0, 3)
			};
			itemStore.mcL3(OnMenuItemVisibleChanged);
			itemStore.zcLe(OnMenuItemsChanged);
			itemStore.YcLl(OnMenuTypeChanged);
			itemStore.kcL5(OnHintChanged);
			RegisterMenuItem(itemStore, formsItem);
			return formsItem;
		}

		// Set state of the FormsItem and add it to sectionMenuItem
		private void RegisterMenuItem(urkG.hrkq itemStore, ToolStripMenuItem formsItem)
		{
			// Visibility follows IsMenuVisible. The item is enabled when the model has no command,
			// otherwise it follows echZ. These values replace whatever the creating method set, so
			// RegisterMenuItem must run after creation.
			formsItem.Visible = IsMenuVisible(itemStore);
			formsItem.Enabled = itemStore.acQb() != null ? itemStore.acQb().echZ() : true;
			// The code treats a null from the map's indexer as no entry yet. One model can own
			// several items, for example one per list text.
			if (sectionMenuItem[itemStore] != null)
			{
				sectionMenuItem[itemStore].Add(formsItem);
			}
			else
			{
				sectionMenuItem.Add(itemStore, new List<ToolStripMenuItem> { formsItem });
			}
		}

		/// <summary>
		/// Walks the model children in order: children with children of their own become submenus,
		/// children with a command become command items, and separator markers become separators.
		/// Any other child produces no item.
		/// </summary>
		private void AddChildMenuItems(urkG.hrkq[] items, ToolStripMenuItem parent)
		{
			foreach (urkG.hrkq item in items)
			{
				if (item.BcLI())
				{
					ToolStripMenuItem subMenu = AddSubMenuItem(parent, item);
					AddChildMenuItems(item.WcQz(), subMenu);
				}
				else if (item.acQb() != null)
				{
					AddCommandMenuItems(parent, item);
				}
				else if (string.Equals(item.Text, fraD.xraI.qESJ(19750)))
				{
					AddSeparator(parent, item);
				}
			}
		}

		private ToolStripMenuItem AddSubMenuItem(ToolStripMenuItem parent, urkG.hrkq itemStore)
		{
			ToolStripMenuItem formsItem = CreateMenuItem(itemStore);
			parent.DropDownItems.Add(formsItem);
			return formsItem;
		}

		private void AddSeparator(ToolStripMenuItem parent, urkG.hrkq model)
		{
			// The separator's visibility is worked out from its position among the parent model's
			// children and the current drop-down count. The result is written to both the model
			// and the separator so the two agree.
			ToolStripSeparator separator = new ToolStripSeparator { Tag = model };
			parent.DropDownItems.Add(separator);
			int index = FHt.jHD.o21v<urkG.hrkq>(model.ycQC().WcQz(), new rHg.wHn<urkG.hrkq>(item =>
				item.Visible
				&& item.Text == fraD.xraI.qESJ(19750)
				&& FHt.jHD.O21y<urkG.hrkq>(model.ycQC().WcQz(), item) < FHt.jHD.R21p(parent.DropDownItems)));
			bool visible = index == -1 || index != FHt.jHD.R21p(parent.DropDownItems);
			model.Visible = visible;
			separator.Visible = visible;
		}

		private void AddCommandMenuItems(ToolStripMenuItem parent, urkG.hrkq itemStore)
		{
			// Whether the model's tree root is a context menu model decides which handler set is
			// attached. The release methods must then use the matching set.
			bool isContextMenu = IsContextMenu(itemStore);
			switch (itemStore.acQb().Info.Type)
			{
				case CommandType.Button:
					AddCommandMenuItem(itemStore, parent, "", -1, false);
					return;
				case CommandType.Check:
					((Prk1.Srkc)(object)itemStore.acQb().Info).YcoP(isContextMenu
						? new EventHandler(OnContextCheckedChanged)
						: new EventHandler(OnMenuCheckedItemStoreChanged));
					AddCommandMenuItem(itemStore, parent, "", -1, false);
					return;
				case CommandType.List:
				case CommandType.ValueList:
				{
					drhn.Xrhx listCommand = (drhn.Xrhx)(object)itemStore.acQb().Info;
					// A list command subscribes the handler that rebuilds its items when the list
					// changes. After a rebuild that handler subscribes itself again.
					listCommand.BcBD(isContextMenu
						? new EventHandler(OnContextListItemsChanged)
						: new EventHandler(OnListCommandStoreItemsChanged));
					// An empty list still gets one placeholder entry, with text taken from i2JE.
					// The placeholder is never checked because isChecked requires a non-empty
					// list.
					IEnumerable<string> itemTexts = !FHt.jHD.IsEmpty(listCommand.XcBM())
						? listCommand.XcBM()
						: new string[] { DfF.nf1.i2JE(fraD.xraI.qESJ(16122)) };
					int index = 0;
					foreach (string text in itemTexts)
					{
						Wrhg.urhS checkable = (object)listCommand as Wrhg.urhS;
						bool isChecked = !FHt.jHD.IsEmpty(listCommand.XcBM())
							&& checkable != null && checkable.Ocb7() && checkable.jcBt(index);
						AddCommandMenuItem(itemStore, parent, text, -1, isChecked);
						index++;
					}
					return;
				}
				case CommandType.DropDownButton:
					// Drop-down button commands add nothing to a menu.
					return;
				default:
					// Any other command type stops the build with NotSupportedException.
					throw new NotSupportedException(fraD.xraI.qESJ(561076) + itemStore.acQb().Info.Type);
			}
		}

		private void AddCommandMenuItem(urkG.hrkq itemStore, ToolStripMenuItem parent, string text = "", int index = -1, bool isChecked = false)
		{
			bool isContextMenu = IsContextMenu(itemStore);
			ToolStripMenuItem formsItem = CreateToolStripMenuItem(isContextMenu, itemStore, text, isChecked);
			AddCommandMenuItemMap(itemStore.acQb().Info, formsItem);
			RegisterMenuItem(itemStore, formsItem);
			// A negative index appends, and a non-negative index inserts at that position in the
			// drop-down.
			if (index >= 0)
			{
				parent.DropDownItems.Insert(index, formsItem);
				return;
			}
			parent.DropDownItems.Add(formsItem);
		}

		/// <summary>
		/// Does the same as AddCommandMenuItem for any ToolStrip, such as a rebuilt list's owner.
		/// Here the context-menu case is decided by the strip's type instead of by walking the
		/// model tree.
		/// </summary>
		private void CommandMenuItemCreater(urkG.hrkq itemStore, ToolStrip parent, string text = "", int index = -1)
		{
			bool isContextMenu = parent is ContextMenuStrip;
			ToolStripMenuItem toolStripMenuItem = CreateToolStripMenuItem(isContextMenu, itemStore, text, false);
			AddCommandMenuItemMap(itemStore.acQb().Info, toolStripMenuItem);
			RegisterMenuItem(itemStore, toolStripMenuItem);
			if (index < 0)
			{
				parent.Items.Add(toolStripMenuItem);
				return;
			}
			parent.Items.Insert(index, toolStripMenuItem);
		}

		private void AddCommandMenuItemMap(Quaratia.Commands.Command command, ToolStripMenuItem formsItem)
		{
			if (commandMenuItem[command] != null)
			{
				commandMenuItem[command].Add(formsItem);
				return;
			}
			commandMenuItem.Add(command, new List<ToolStripMenuItem> { formsItem });
		}

		// Create the FormsItem and bind the events of its command
		private ToolStripMenuItem CreateToolStripMenuItem(bool isContextMenu, urkG.hrkq itemStore, string text = "", bool isChecked = false)
		{
			// An empty text falls back to the model's text, so list entries pass their own text
			// while other command items pass "".
			ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem((string.IsNullOrEmpty(text) ? itemStore.Text : text))
			{
				Tag = itemStore,
				Enabled = (itemStore.acQb() != null && itemStore.acQb().echZ()),
				Visible = itemStore.Visible,
				Padding = new Padding(0, 3, 0, 3)
			};
			toolStripMenuItem.Click += OnMenuItemClick;
			itemStore.mcL3(OnMenuItemVisibleChanged);
			itemStore.kcL5(OnHintChanged);

			// Without a command the item has only the click and model handlers. Shortcuts, command
			// handlers and check state are skipped.
			if (itemStore.acQb() == null)
			{
				return toolStripMenuItem;
			}
			if (isContextMenu)
			{
				itemStore.acQb().qchH(OnContextCommandExecChanged);
				itemStore.acQb().fchw(OnContextCommandStateChanged);
			}
			else
			{
				itemStore.acQb().qchH(OnCommandMenuItemExecChanged);
				itemStore.acQb().fchw(OnCommandMenuItemStateChanged);
			}
			UpdateShortcut(itemStore.acQb().Info, toolStripMenuItem);
			// A command item is shown only when both the model and its command are visible.
			toolStripMenuItem.Visible = itemStore.Visible && itemStore.acQb().Visible;

			// A check command takes its state from its boolean Value. A list entry marked
			// isChecked is checked even though its command is not a check type.
			if (itemStore.acQb().Info.Type == CommandType.Check || isChecked)
			{
				toolStripMenuItem.Checked = isChecked || (bool)itemStore.acQb().Info.Value;
			}
			return toolStripMenuItem;
		}
		#endregion

		#region Shortcut
		private static bool IsAlternateShortcutMode => Gei.deX.Bcf;

		private static void UpdateShortcut(object command, object formsItem)
		{
			Quaratia.Commands.Command commandStore = (Quaratia.Commands.Command)command;
			// In alternate mode, when dcoy returns a shortcut, only its text is shown and no key
			// is bound. Otherwise the command's own Shortcut is bound as a real key.
			if (IsAlternateShortcutMode && commandStore.dcoy() != null)
			{
				ApplyShortcutText(commandStore.dcoy(), formsItem);
				return;
			}
			ApplyShortcut(commandStore.Shortcut, formsItem);
		}

		// Update shortcut key and text
		private static void ApplyShortcut(object s, object t)
		{
			// A command without a shortcut leaves the item's keys and text as they are.
			if (s == null)
			{
				return;
			}
			Quaratia.Commands.Shortcuts.CommandShortcut shortcut = (Quaratia.Commands.Shortcuts.CommandShortcut)s;
			Keys keys2 = (Keys)Dix.KeyExtensions.ToVirtualKey(shortcut.Key);
			// The virtual key from the shortcut is OR-ed with the flags from Bco0 to form the
			// menu's key combination.
			Keys keys = (keys2 | shortcut.Bco0());
			((ToolStripMenuItem)t).ShortcutKeys = keys;
			((ToolStripMenuItem)t).ShortcutKeyDisplayString = B7o.O78.tqy7().StringForEventKeys(shortcut);
		}

		// Show shortcut text only
		private static void ApplyShortcutText(object a, object b)
		{
			((ToolStripMenuItem)b).ShortcutKeys = 0;
			((ToolStripMenuItem)b).ShortcutKeyDisplayString = B7o.O78.tqy7().StringForEventKeys((Quaratia.Commands.Shortcuts.CommandShortcut)a);
		}
		#endregion

		#region Remove Item
		/// <summary>
		/// Detaches the context-menu handler set that CreateToolStripMenuItem and
		/// AddCommandMenuItems attach when building context items.
		/// </summary>
		private void ReleaseContextCommandEvents(DrkD.irkI command)
		{
			command.WchV(OnContextCommandExecChanged);
			command.AchM(OnContextCommandStateChanged);
			CommandType type = command.Info.Type;
			if (type == CommandType.Check)
			{
				command.Info.XcoW(OnContextCheckedChanged);
				return;
			}
			if (type == CommandType.List || type == CommandType.ValueList)
			{
				((drhn.Xrhx)(object)command.Info).WcBp(OnContextListItemsChanged);
			}
		}

		/// <summary>
		/// Detaches the main-menu handler set. Besides Dispose, RemoveMenu uses it, and therefore
		/// so do the list rebuild handlers.
		/// </summary>
		private void ReleaseMenuItemStateChangedEventInCommandStore(DrkD.irkI command)
		{
			command.WchV(OnCommandMenuItemExecChanged);
			command.AchM(OnCommandMenuItemStateChanged);
			CommandType type = command.Info.Type;
			if (type == CommandType.Check)
			{
				command.Info.XcoW(OnMenuCheckedItemStoreChanged);
				return;
			}
			if (type == CommandType.List || type == CommandType.ValueList)
			{
				((drhn.Xrhx)(object)command.Info).WcBp(OnListCommandStoreItemsChanged);
			}
		}

		/// <summary>
		/// Unhooks one context item and its drop-down items recursively, and removes each of them
		/// from both maps while keeping the map entries of other items.
		/// </summary>
		private void RemoveContextMenuItem(ToolStripMenuItem toolStripMenuItem)
		{
			toolStripMenuItem.Click -= OnMenuItemClick;
			urkG.hrkq itemStore = (urkG.hrkq)toolStripMenuItem.Tag;
			itemStore.fcLF(OnMenuItemVisibleChanged);
			itemStore.FcL1(OnMenuItemsChanged);
			itemStore.QcLR(OnMenuTypeChanged);
			itemStore.acLy(OnHintChanged);

			List<ToolStripMenuItem> itemList = sectionMenuItem[itemStore];
			if (itemList != null)
			{
				itemList.Remove(toolStripMenuItem);
			}
			if (itemStore.acQb() != null)
			{
				List<ToolStripMenuItem> commandMenuItemList = commandMenuItem[itemStore.acQb().Info];
				if (commandMenuItemList != null)
				{
					commandMenuItemList.Remove(toolStripMenuItem);
				}
				ReleaseContextCommandEvents(itemStore.acQb());
			}
			foreach (object child in toolStripMenuItem.DropDownItems)
			{
				ToolStripMenuItem childItem = child as ToolStripMenuItem;
				if (childItem != null)
				{
					RemoveContextMenuItem(childItem);
				}
			}
		}

		/// <summary>
		/// Same as RemoveContextMenuItem, but releases the main-menu command handlers. Dispose
		/// calls it for each top-level item of the main menu.
		/// </summary>
		private void RemoveMenuItem(ToolStripMenuItem toolStripMenuItem)
		{
			toolStripMenuItem.Click -= OnMenuItemClick;
			urkG.hrkq itemStore = (urkG.hrkq)toolStripMenuItem.Tag;
			itemStore.fcLF(OnMenuItemVisibleChanged);
			itemStore.FcL1(OnMenuItemsChanged);
			itemStore.QcLR(OnMenuTypeChanged);
			itemStore.acLy(OnHintChanged);

			List<ToolStripMenuItem> itemList = sectionMenuItem[itemStore];
			if (itemList != null)
			{
				itemList.Remove(toolStripMenuItem);
			}
			if (itemStore.acQb() != null)
			{
				List<ToolStripMenuItem> list2 = commandMenuItem[itemStore.acQb().Info];
				if (list2 != null)
				{
					list2.Remove(toolStripMenuItem);
				}
				ReleaseMenuItemStateChangedEventInCommandStore(itemStore.acQb());
			}
			foreach (object child in toolStripMenuItem.DropDownItems)
			{
				ToolStripMenuItem toolStripMenuItem2 = child as ToolStripMenuItem;
				if (toolStripMenuItem2 != null)
				{
					RemoveMenuItem(toolStripMenuItem2);
				}
			}
		}

		// Remove item and its children
		private void RemoveMenu(urkG.hrkq itemStore)
		{
			// Unlike the two methods above, this removes the model's whole sectionMenuItem entry
			// and the command's whole commandMenuItem entry, and then recurses into the model's
			// children rather than into the item's drop-downs.
			foreach (ToolStripMenuItem formsItem in sectionMenuItem[itemStore])
			{
				formsItem.Click -= OnMenuItemClick;
			}
			itemStore.fcLF(OnMenuItemVisibleChanged);
			itemStore.FcL1(OnMenuItemsChanged);
			itemStore.QcLR(OnMenuTypeChanged);
			itemStore.acLy(OnHintChanged);

			sectionMenuItem.Remove(itemStore);
			if (itemStore.acQb() != null)
			{
				ReleaseMenuItemStateChangedEventInCommandStore(itemStore.acQb());
				commandMenuItem.Remove(itemStore.acQb().Info);
			}
			if (!itemStore.BcLI())
			{
				return;
			}
			foreach (urkG.hrkq itemStore2 in itemStore.WcQz())
			{
				RemoveMenu(itemStore2);
			}
		}

		private void ClearContextMenu()
		{
			// The items are unhooked before Clear, because once cleared the strip no longer lists
			// them and their subscriptions could not be found.
			if (MainForm.ContextMenuStrip.Items.Count <= 0)
			{
				return;
			}
			foreach (object item in MainForm.ContextMenuStrip.Items)
			{
				ToolStripMenuItem formsItem = item as ToolStripMenuItem;
				if (formsItem != null)
				{
					RemoveContextMenuItem(formsItem);
				}
			}
			MainForm.ContextMenuStrip.Items.Clear();
		}
		#endregion

		#region Event for Menu Model
		private void OnMenuItemVisibleChanged(object sender, EventArgs e)
		{
			urkG.hrkq itemStore = (urkG.hrkq)sender;
			// Recomputes visibility for every item created from the model, including each entry of
			// a list command.
			foreach (ToolStripMenuItem formsItem in sectionMenuItem[itemStore])
			{
				formsItem.Visible = IsMenuVisible(itemStore);
			}
		}

		private static bool IsMenuVisible(object model)
		{
			urkG.hrkq itemStore = (urkG.hrkq)model;
			// Without a command, the model's flag alone decides. With a command, the model and the
			// command must both be visible.
			if (itemStore.acQb() == null)
			{
				return itemStore.Visible;
			}
			if (!itemStore.Visible)
			{
				return false;
			}
			return itemStore.acQb().Visible;
		}

		private void OnMenuTypeChanged(object sender, Trku.MenuItemClickedEventArgs e)
		{
			MergeItemTypeRecursive((urkG.hrkq)sender, e.MenuItem());
		}

		// Remove the merged item's FormsItems from the source's drop downs
		private void MergeItemTypeRecursive(urkG.hrkq sourceItemStore, urkG.hrkq mergedItemStore)
		{
			// Both lists are read before RemoveMenu, because RemoveMenu deletes the merged model's
			// map entry. The captured list still holds the items to detach.
			List<ToolStripMenuItem> list = sectionMenuItem[sourceItemStore];
			List<ToolStripMenuItem> items = sectionMenuItem[mergedItemStore];
			RemoveMenu(mergedItemStore);

			foreach (ToolStripMenuItem toolStripMenuItem in list)
			{
				foreach (ToolStripMenuItem mergedItem in items)
				{
					if (toolStripMenuItem.DropDownItems.Contains(mergedItem))
					{
						toolStripMenuItem.DropDownItems.Remove(mergedItem);
					}
				}
			}
		}

		private void OnHintChanged(object sender, EventArgs e)
		{
			urkG.hrkq itemStore = (urkG.hrkq)sender;
			// Only the first item whose Tag is this model gets the new text and tooltip. If none
			// is found, nothing changes.
			ToolStripMenuItem formsItem = FHt.jHD.i2e2<ToolStripMenuItem>(sectionMenuItem[itemStore],
				new rHg.wHn<ToolStripMenuItem>(item => item.Tag == (object)itemStore));
			if (formsItem == null)
			{
				return;
			}
			formsItem.Text = itemStore.Text;
			formsItem.ToolTipText = itemStore.Hint;
		}

		private void OnMenuItemsChanged(object sender, Trku.MenuItemClickedEventArgs e)
		{
			// The new child from the event args is built under the item that FHt.jHD.Q2eO selects
			// from the sender model's items.
			AddChildMenuItems(new urkG.hrkq[] { e.MenuItem() }, FHt.jHD.Q2eO<ToolStripMenuItem>(sectionMenuItem[(urkG.hrkq)sender]));
		}

		// A menu model belongs to a context menu when its root is one
		private bool IsContextMenu(urkG.hrkq itemStore)
		{
			// Follows ycQC until it returns null. The model at the top of the chain decides the
			// result.
			urkG.hrkq root = itemStore;
			urkG.hrkq parent = root.ycQC();
			while (parent != null)
			{
				root = parent;
				parent = root.ycQC();
			}
			return root is Vrk8.mrka;
		}
		#endregion

		#region Event For FormsItem
		private void OnMenuItemClick(object sender, EventArgs e)
		{
			ToolStripMenuItem formsItem = (ToolStripMenuItem)sender;
			urkG.hrkq itemStore = (urkG.hrkq)formsItem.Tag;

			// This reads acQb().Info, so it is valid only for items whose model has a command,
			// which holds for the items CreateToolStripMenuItem hooks up.
			switch (itemStore.acQb().Info.Type)
			{
				case CommandType.Button:
					itemStore.acQb().Fire();
					break;
				case CommandType.Check:
				{
					// A check item flips its own Checked state and writes the new value to the
					// command.
					bool isChecked = !formsItem.Checked;
					formsItem.Checked = isChecked;
					itemStore.acQb().Info.Value = isChecked;
					break;
				}
				case CommandType.List:
				case CommandType.ValueList:
				{
					Wrhg.urhS listCommand = (object)itemStore.acQb().Info as Wrhg.urhS;
					if (listCommand != null && FHt.jHD.F2en<string>(listCommand.Items))
					{
						// The entry is found by its text among the command's items. When Ocb7
						// returns true, its position in the strip it currently sits in is used
						// instead. The index is then turned into the value by wcB8.
						int selectedIndex = FHt.jHD.O21y<string>(listCommand.Items, formsItem.Text);
						if (listCommand.Ocb7())
						{
							ToolStrip parent = formsItem.GetCurrentParent();
							if (parent != null)
							{
								selectedIndex = parent.Items.IndexOf(formsItem);
							}
						}
						listCommand.Value = listCommand.wcB8(selectedIndex);
						break;
					}
					// A value-list command that is not a Wrhg.urhS stores the clicked text itself
					// as its value.
					drhn.Xrhx valueCommand = (object)itemStore.acQb().Info as drhn.Xrhx;
					if (valueCommand != null && FHt.jHD.F2en<string>(valueCommand.Items))
					{
						itemStore.acQb().Info.Value = formsItem.Text;
					}
					break;
				}
			}
		}
		#endregion

		#region State changed
		/// <summary>
		/// The main-menu and context handlers below have the same bodies. They are separate methods
		/// so that each release method removes only the delegate its menu kind attached.
		/// </summary>
		private void OnCommandMenuItemExecChanged(object sender, EventArgs e)
		{
			DrkD.irkI command = (DrkD.irkI)sender;
			foreach (ToolStripMenuItem item in commandMenuItem[command.Info])
			{
				item.Enabled = command.echZ();
			}
		}

		private void OnContextCommandExecChanged(object sender, EventArgs e)
		{
			DrkD.irkI command = (DrkD.irkI)sender;
			foreach (ToolStripMenuItem item in commandMenuItem[command.Info])
			{
				item.Enabled = command.echZ();
			}
		}

		private void OnCommandMenuItemStateChanged(object sender, EventArgs e)
		{
			DrkD.irkI command = (DrkD.irkI)sender;
			foreach (ToolStripMenuItem item in commandMenuItem[command.Info])
			{
				item.Visible = IsMenuVisible((urkG.hrkq)item.Tag);
			}
		}

		private void OnContextCommandStateChanged(object sender, EventArgs e)
		{
			DrkD.irkI command = (DrkD.irkI)sender;
			foreach (ToolStripMenuItem item in commandMenuItem[command.Info])
			{
				item.Visible = IsMenuVisible((urkG.hrkq)item.Tag);
			}
		}

		private void OnMenuCheckedItemStoreChanged(object sender, EventArgs e)
		{
			Quaratia.Commands.Command commandStore = (Quaratia.Commands.Command)sender;
			foreach (ToolStripMenuItem toolStripMenuItem in commandMenuItem[commandStore])
			{
				toolStripMenuItem.Checked = (bool)commandStore.Value;
			}
		}

		private void OnContextCheckedChanged(object sender, EventArgs e)
		{
			Quaratia.Commands.Command commandStore = (Quaratia.Commands.Command)sender;
			foreach (ToolStripMenuItem toolStripMenuItem in commandMenuItem[commandStore])
			{
				toolStripMenuItem.Checked = (bool)commandStore.Value;
			}
		}

		// Rebuild the FormsItems of a list command when its items change
		private void OnListCommandStoreItemsChanged(object sender, EventArgs e)
		{
			drhn.Xrhx commandStore = (drhn.Xrhx)sender;
			ToolStrip owner = null;
			urkG.hrkq section = null;
			int index = 0;

			// Only Style 0 lists are rebuilt here. Other styles keep their current items.
			if (commandStore.Style != 0)
			{
				return;
			}
			// Every item of this command is taken out of its owner strip. The owner, the model
			// from its Tag and the lowest position seen are kept for the rebuild.
			foreach (ToolStripMenuItem formsItem in commandMenuItem[commandStore])
			{
				owner = formsItem.Owner;
				if (owner != null)
				{
					int itemIndex = owner.Items.IndexOf(formsItem);
					index = itemIndex >= index ? index : itemIndex;
					owner.Items.Remove(formsItem);
					section = (urkG.hrkq)formsItem.Tag;
				}
			}
			// RemoveMenu also releases this handler through
			// ReleaseMenuItemStateChangedEventInCommandStore, so the handler is subscribed again
			// on the next line. Otherwise later list changes would go unnoticed.
			RemoveMenu(section);
			commandStore.BcBD(OnListCommandStoreItemsChanged);
			IEnumerable<string> itemTexts = !FHt.jHD.IsEmpty(commandStore.XcBM())
				? commandStore.XcBM()
				: new string[] { DfF.nf1.i2JE(fraD.xraI.qESJ(16122)) };
			string[] array = FHt.jHD.T2ep<string>(itemTexts);
			for (int i = 0; i < array.Length; i++)
			{
				// The new entries take consecutive positions starting at index, in the order of
				// the command's item texts, or as a single placeholder if the list is empty.
				CommandMenuItemCreater(section, owner, array[i], index + i);
			}
		}

		private void OnContextListItemsChanged(object sender, EventArgs e)
		{
			drhn.Xrhx commandStore = (drhn.Xrhx)sender;
			ToolStrip owner = null;
			urkG.hrkq section = null;
			int index = 0;

			if (commandStore.Style != 0)
			{
				return;
			}
			// Context-menu version of the rebuild above. The steps are the same, but this handler
			// re-subscribes itself and CommandMenuItemCreater picks the handler set by the owner's
			// type.
			foreach (ToolStripMenuItem formsItem in commandMenuItem[commandStore])
			{
				owner = formsItem.Owner;
				if (owner != null)
				{
					int itemIndex = owner.Items.IndexOf(formsItem);
					index = itemIndex < index ? itemIndex : index;
					owner.Items.Remove(formsItem);
					section = (urkG.hrkq)formsItem.Tag;
				}
			}
			RemoveMenu(section);
			commandStore.BcBD(OnContextListItemsChanged);
			IEnumerable<string> itemTexts = !FHt.jHD.IsEmpty(commandStore.XcBM())
				? commandStore.XcBM()
				: new string[] { DfF.nf1.i2JE(fraD.xraI.qESJ(16122)) };
			string[] array = FHt.jHD.T2ep<string>(itemTexts);
			for (int i = 0; i < array.Length; i++)
			{
				CommandMenuItemCreater(section, owner, array[i], index + i);
			}
		}
		#endregion

		#region Context Menu
		// The context menu is kept when it already shows the section
		private bool IsContextMenuUnchanged(urkG.hrkq section, ContextMenuStrip menu)
		{
			// A count mismatch at the top level already means the section differs, so no item is
			// compared.
			if (section.WcQz().Length != menu.Items.Count)
			{
				return false;
			}
			for (int i = 0; i < section.WcQz().Length; i++)
			{
				if (!IsSameMenuItem(section.WcQz()[i], menu.Items[i] as ToolStripMenuItem))
				{
					return false;
				}
			}
			return true;
		}

		private bool IsSameMenuItem(urkG.hrkq itemStore, ToolStripMenuItem formsItem)
		{
			if (formsItem == null)
			{
				return false;
			}
			// Items are matched by the model's Caption against the item's Text, then recursively
			// by their children.
			if (!string.Equals(itemStore.Caption, formsItem.Text))
			{
				return false;
			}
			// A model without children matches an item with no drop-down items. Otherwise the
			// children must match one to one, and a separator in the drop-down makes the match
			// fail.
			if (!itemStore.BcLI() && formsItem.DropDownItems.Count <= 0)
			{
				return true;
			}
			if (itemStore.WcQz().Length != formsItem.DropDownItems.Count)
			{
				return false;
			}
			for (int i = 0; i < itemStore.WcQz().Length; i++)
			{
				ToolStripMenuItem child = formsItem.DropDownItems[i] as ToolStripMenuItem;
				if (child == null)
				{
					return false;
				}
				if (!IsSameMenuItem(itemStore.WcQz()[i], child))
				{
					return false;
				}
			}
			return true;
		}

		private void OnContextMenuOpened(object sender, EventArgs e)
		{
			isContextMenuOpen = true;
		}

		// The closed context menu is cleared by the timer
		private void OnContextMenuClosed(object sender, EventArgs e)
		{
			isContextMenuOpen = false;
			// Starting the timer only when it is stopped means repeated closes do not reset the
			// five-second delay.
			if (!timerForHandleMouseEvent.Enabled)
			{
				timerForHandleMouseEvent.Start();
			}
		}

		private void SupportHandleMouseEvent(object sender, EventArgs e)
		{
			// A menu reopened before the tick is left alone, and the timer keeps running until a
			// tick finds it closed.
			if (isContextMenuOpen)
			{
				return;
			}
			ClearContextMenu();
			timerForHandleMouseEvent.Stop();
		}
		#endregion

		#region Dispose
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			// The timer is disposed first so no tick can clear the context menu while its items
			// are being unhooked.
			lock (this)
			{
				timerForHandleMouseEvent.Dispose();
				// Main menu items release the main-menu handler set and context items release the
				// context set, matching how each was created.
				foreach (ToolStripMenuItem item in MainMenu.Items)
				{
					RemoveMenuItem(item);
				}
				foreach (object item in ContextMenu.Items)
				{
					ToolStripMenuItem formsItem = item as ToolStripMenuItem;
					if (formsItem != null)
					{
						RemoveContextMenuItem(formsItem);
					}
				}
				MainMenu.Dispose();
				ContextMenu.Dispose();
			}
		}
		#endregion
	}
}
