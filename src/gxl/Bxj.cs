/*
 * Shows a strip of tabs for open packages or diagram objects, and lets the user select, reorder by
 * dragging, and close them. It also offers overflow and context menus, keyboard navigation and a
 * saved tab list. `ujJg` must run first: it stores the client, hooks its navigation commands and
 * builds the menus. After that, `kjJl` and `WjJF` rebuild or sync the `_tabs` list from the
 * client's document and current item. `LayoutTabs` turns `_tabs` into `_visibleTabs` and
 * `_tabBounds`, which painting, hit testing and dragging all read. `_history` keeps tab ids with
 * the most recently left or entered tab last, and `SaveTabs` writes `_tabs` and the selection back
 * to the document settings.
 */
using System;
using System.Collections.Generic;

namespace gxl
{
	/// <summary>
	/// Displays the open document tabs and lets the user switch between, reorder and close them.
	/// </summary>
	public class Bxj : Qw3.kwG
	{
		/// <summary>
		/// Display order of all tabs; the visible tabs are always a prefix of this list, so moving
		/// a tab to index 0 guarantees it is laid out.
		/// </summary>
		private readonly List<TabItem> _tabs;
		private readonly List<TabItem> _visibleTabs;
		private TabItem _draggedTab;
		private TabItem _selectedTab;
		/// <summary>
		/// Bounds for every tab in `_tabs`, rebuilt by `LayoutTabs`; tabs that do not fit get
		/// `DrxM.prxs.Pc7C`.
		/// </summary>
		private readonly Dictionary<TabItem, DrxM.prxs> _tabBounds;
		/// <summary>
		/// Held at int.MinValue between presses, so a move or release can never be mistaken for a
		/// click near the previous press.
		/// </summary>
		private irxv.srxh _mouseDownLocation;
		private TabItem _mouseDownTab;
		private TabItem _closeButtonDownTab;
		private bool _overflowButtonDown;
		private TabItem _hoverTab;
		private TabItem _hoverCloseTab;
		private bool _overflowButtonHover;
		private TabItem _contextMenuTab;
		/// <summary>
		/// Ordering of recently used tabs, newest last, keyed by tab id; history-based navigation
		/// walks this list.
		/// </summary>
		private readonly List<HistoryItem> _history;
		/// <summary>
		/// Constructed with a capacity argument of 10 and fed by `Log`.
		/// </summary>
		private readonly C3h.z3A<string> _log;
		private DrxM.prxs _overflowButtonBounds;
		private Vrk8.mrka _overflowMenu;
		private Vrk8.mrka _tabMenu;
		private DrkD.irkI _tabListCommand;
		private DrxM.prxs _tabAreaBounds;
		private CRD.DesignDocument _document;
		/// <summary>
		/// True while `WjJF` is changing the selection, so `OnTabListValueChanged` ignores list
		/// changes that the sync itself causes.
		/// </summary>
		private bool _syncing;
		private bool _syncSuspended;

		public iej.eew Client { get; private set; }

		public System.Guid kjJv()
		{
			// Returns Guid.Empty when no tab is selected.
			return _selectedTab != null ? _selectedTab.Id : System.Guid.Empty;
		}

		public DrxM.prxs UjJN()
		{
			return _tabAreaBounds;
		}

		private void ShowTabTooltip(string text, TabItem tab, bool alignRight = false)
		{
			DrxM.prxs bounds = _tabBounds[tab];
			// With alignRight the tooltip is anchored 8 units left of the tab's right edge, at the
			// tab's top.
			irxv.srxh location = alignRight ? new irxv.srxh(bounds.Right - 8d, bounds.Y) : bounds.Location;
			ShowTooltip(text, location);
		}

		private void ShowTooltip(string text, irxv.srxh location)
		{
			Host.jFVI(this, location.ocrV(0d, 39d), text);
		}

		private static urkG.hrkq CreateMenuItem(DrkD.irkI command, string text)
		{
			urkG.hrkq item = new urkG.hrkq(null, null, null);
			item.ScQN(command);
			item.Text = text;
			return item;
		}

		/// <summary>
		/// The three close commands are shared by the overflow menu and the tab context menu, so
		/// both menus run the same handlers. Those handlers act on `_contextMenuTab`, which the
		/// caller sets before showing either menu.
		/// </summary>
		private void CreateMenus()
		{
			Vrk8.mrka overflowMenu = new Vrk8.mrka(null);
			_overflowMenu = overflowMenu;
			Vrk8.mrka tabMenu = new Vrk8.mrka(null);
			_tabMenu = tabMenu;

			DrkD.irkI closeTab = new DrkD.irkI(fraD.xraI.qESJ(56812), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			closeTab.Info.ncof(new EventHandler(OnCloseTabClick));
			overflowMenu.lcQQ(CreateMenuItem(closeTab, DfF.nf1.i2JE(fraD.xraI.qESJ(56826))));

			DrkD.irkI closeAll = new DrkD.irkI(fraD.xraI.qESJ(56848), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			closeAll.Info.ncof(new EventHandler(OnCloseAllTabsClick));
			overflowMenu.lcQQ(CreateMenuItem(closeAll, DfF.nf1.i2JE(fraD.xraI.qESJ(56868))));

			DrkD.irkI closeOthers = new DrkD.irkI(fraD.xraI.qESJ(56900), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			closeOthers.Info.ncof(new EventHandler(OnCloseOtherTabsClick));
			overflowMenu.lcQQ(CreateMenuItem(closeOthers, DfF.nf1.i2JE(fraD.xraI.qESJ(56924))));

			urkG.hrkq separator = new urkG.hrkq(null, null, null);
			separator.Text = fraD.xraI.qESJ(19750);
			overflowMenu.lcQQ(separator);

			// The overflow menu's tab list, built empty and filled later by `UpdateTabList` with
			// one entry per tab.
			Wrhg.urhS list = new Wrhg.urhS(Quaratia.Platform.Component.Commands.ListStyle.List, new string[0], new object[0], 0, false, false);
			list.PcBW(true);
			list.ccbr(4);
			list.ncof(new EventHandler(OnTabListValueChanged));
			DrkD.irkI tabList = new DrkD.irkI(fraD.xraI.qESJ(56960), list, null, null, null, null);
			_tabListCommand = tabList;
			overflowMenu.lcQQ(CreateMenuItem(tabList, fraD.xraI.qESJ(56980)));

			tabMenu.lcQQ(CreateMenuItem(closeTab, DfF.nf1.i2JE(fraD.xraI.qESJ(56826))));
			tabMenu.lcQQ(CreateMenuItem(closeAll, DfF.nf1.i2JE(fraD.xraI.qESJ(56868))));
			tabMenu.lcQQ(CreateMenuItem(closeOthers, DfF.nf1.i2JE(fraD.xraI.qESJ(56924))));
		}

		private void UpdateTabList()
		{
			// Layout can run before `ujJg` has built the menus; in that case there is no list to
			// fill yet.
			if (_overflowMenu == null)
			{
				return;
			}
			Wrhg.urhS list = (Wrhg.urhS)_tabListCommand.Info;
			// Each entry pairs the `TabItem` itself, as the value, with its name, in `_tabs`
			// order, so list indexes match `_tabs` indexes.
			list.GcbY(FHt.jHD.T2ep<KeyValuePair<object, string>>(FHt.jHD.Select<TabItem, KeyValuePair<object, string>>(_tabs, new kHp.VHP<TabItem, KeyValuePair<object, string>>(tab => new KeyValuePair<object, string>(tab, tab.Name)))));
			UpdateTabListSelection();
		}

		private void UpdateTabListSelection()
		{
			Wrhg.urhS list = (Wrhg.urhS)_tabListCommand.Info;
			// The index is -1 when nothing is selected; the list is only updated when its index
			// differs.
			int index = _tabs.IndexOf(_selectedTab);
			if (list.iFHc() != index)
			{
				list.eFHp(index);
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
		/// The selected tab is closed last, after all others are gone, so its `CloseTab` call takes
		/// the empty-strip path instead of navigating to a neighbour. Saving happens once at the
		/// end rather than per tab.
		/// </summary>
		private void CloseAllTabs()
		{
			// The filter is gathered into a `List` first because `CloseTab` removes entries from
			// `_tabs` during the loop.
			foreach (TabItem tab in FHt.jHD.c2ed<TabItem>(FHt.jHD.G2Em<TabItem>(_tabs, new kHp.VHP<TabItem, bool>(t => t != _selectedTab))))
			{
				CloseTab(tab, false);
			}
			if (_selectedTab != null)
			{
				CloseTab(_selectedTab, false);
			}
			SaveTabs();
		}

		private void OnCloseOtherTabsClick(object sender, EventArgs e)
		{
			// The tab the menu was opened on is kept, and the selected tab is closed last so its
			// `CloseTab` navigates among the tabs that remain.
			foreach (TabItem tab in FHt.jHD.c2ed<TabItem>(FHt.jHD.G2Em<TabItem>(_tabs, new kHp.VHP<TabItem, bool>(t => t != _selectedTab && t != _contextMenuTab))))
			{
				CloseTab(tab, false);
			}
			if (_selectedTab != null && _selectedTab != _contextMenuTab)
			{
				CloseTab(_selectedTab, false);
			}
			SaveTabs();
		}

		private void OnCloseTabClick(object sender, EventArgs e)
		{
			if (_contextMenuTab != null)
			{
				CloseTab(_contextMenuTab, true);
			}
		}

		private void OnTabListValueChanged(object sender, EventArgs e)
		{
			if (_syncing)
			{
				return;
			}
			// The list's values are the `TabItem` objects placed there by `UpdateTabList`.
			TabItem tab = (TabItem)((Wrhg.urhS)sender).Value;
			if (tab != null)
			{
				Client.uFYD(tab.PackageId, tab.ObjectId, false);
			}
		}

		/// <summary>
		/// Must be called before any other use: every other member reaches through `Client`, and
		/// the menus are created here.
		/// </summary>
		public void ujJg(iej.eew a)
		{
			Client = a;
			Client.MF3x().DocumentChanged += new EventHandler<C5a.j5B<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(OnDocumentChanged);
			CreateMenus();
			Client.KF3R().NextOuterObject.Info.ncof(new EventHandler(OnNextOuterObject));
			Client.KF3R().PreviousOuterObject.Info.ncof(new EventHandler(OnPreviousOuterObject));
			Client.KF3R().NextOuterObjectVisibleOrder.Info.ncof(new EventHandler(OnNextOuterObjectVisibleOrder));
			Client.KF3R().PreviousOuterObjectVisibleOrder.Info.ncof(new EventHandler(OnPreviousOuterObjectVisibleOrder));
			Client.KF3R().CloseOuterObject.Info.ncof(new EventHandler(OnCloseOuterObject));
			Client.KF3R().CloseAllTabs.Info.ncof(new EventHandler(OnCloseAllTabsCommand));
		}

		private void OnCloseOuterObject(object sender, EventArgs e)
		{
			if (_tabs.Count != 0)
			{
				CloseTab(_selectedTab, true);
			}
		}

		/// <summary>
		/// With history, moves one entry toward the end of `_history`, wrapping to the start. For
		/// example, with history [A,B,C] and C selected, the index becomes 3, which wraps to 0 and
		/// picks A. Without a history entry, it steps one tab left in `_tabs`, wrapping to the last
		/// tab.
		/// </summary>
		private void OnPreviousOuterObject(object sender, EventArgs e)
		{
			if (_tabs.Count < 1)
			{
				return;
			}
			TabItem target;
			if (_tabs.Count == 1)
			{
				target = _tabs[0];
			}
			else
			{
				HistoryItem entry = FindHistoryItem(_selectedTab);
				if (entry != null)
				{
					int index = _history.IndexOf(entry) + 1;
					index = index < _history.Count ? index : 0;
					target = FindTab(_history[index]);
				}
				else
				{
					int index = _tabs.IndexOf(_selectedTab);
					target = _tabs[index > 0 ? index - 1 : _tabs.Count - 1];
				}
			}
			// A hidden target is moved to the front of `_tabs` so the following layout shows it.
			MakeTabVisible(target);
			Log(fraD.xraI.qESJ(57002), target);
			Client.uFYD(target.PackageId, target.ObjectId, false);
		}

		private TabItem FindTab(HistoryItem historyItem)
		{
			// Returns the first tab with the given id, or null, which callers must allow for.
			return FHt.jHD.Q2eO<TabItem>(FHt.jHD.G2Em<TabItem>(_tabs, new kHp.VHP<TabItem, bool>(t => t.Id == historyItem.TabId)));
		}

		private HistoryItem FindHistoryItem(TabItem tab)
		{
			return FHt.jHD.Q2eO<HistoryItem>(FHt.jHD.G2Em<HistoryItem>(_history, new kHp.VHP<HistoryItem, bool>(h => h.TabId == tab.Id)));
		}

		private void OnNextOuterObject(object sender, EventArgs e)
		{
			GoToNextTab();
		}

		/// <summary>
		/// Steps by position in `_tabs` rather than by history; from the first tab it wraps to the
		/// index `R21p` gives.
		/// </summary>
		private void OnPreviousOuterObjectVisibleOrder(object sender, EventArgs e)
		{
			if (_tabs.Count < 1)
			{
				return;
			}
			TabItem target;
			if (_tabs.Count == 1)
			{
				target = _tabs[0];
			}
			else
			{
				int index = _tabs.IndexOf(_selectedTab);
				target = index != 0 ? _tabs[index - 1] : _tabs[FHt.jHD.R21p(_tabs)];
			}
			MakeTabVisible(target);
			Log(fraD.xraI.qESJ(57016), target);
			Client.uFYD(target.PackageId, target.ObjectId, false);
		}

		private void OnNextOuterObjectVisibleOrder(object sender, EventArgs e)
		{
			if (_tabs.Count < 1)
			{
				return;
			}
			TabItem target;
			if (_tabs.Count == 1)
			{
				target = _tabs[0];
			}
			else
			{
				int index = _tabs.IndexOf(_selectedTab);
				// At the index `R21p` reports, the step wraps back to the first tab.
				target = index == FHt.jHD.R21p(_tabs) ? _tabs[0] : _tabs[index + 1];
			}
			MakeTabVisible(target);
			Log(fraD.xraI.qESJ(57016), target);
			Client.uFYD(target.PackageId, target.ObjectId, false);
		}

		/// <summary>
		/// The history counterpart of `OnPreviousOuterObject`: it moves one entry toward the start
		/// of `_history`, wrapping to the last. With [A,B,C] and C selected, index 1 picks B.
		/// Without a history entry, it takes the next tab in `_tabs`; an index of -1 becomes 0,
		/// which picks the first tab.
		/// </summary>
		private void GoToNextTab()
		{
			if (_tabs.Count < 1)
			{
				return;
			}
			TabItem target;
			if (_tabs.Count == 1)
			{
				target = _tabs[0];
			}
			else
			{
				HistoryItem entry = FindHistoryItem(_selectedTab);
				if (entry != null)
				{
					int index = _history.IndexOf(entry) - 1;
					index = index >= 0 ? index : _history.Count - 1;
					target = FindTab(_history[index]);
				}
				else
				{
					int index = (_tabs.IndexOf(_selectedTab) + 1) % _tabs.Count;
					target = _tabs[index];
				}
			}
			MakeTabVisible(target);
			Log(fraD.xraI.qESJ(57044), target);
			Client.uFYD(target.PackageId, target.ObjectId, false);
		}

		private void OnDocumentChanged(object sender, C5a.j5B<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
		{
		}

		/// <summary>
		/// Rebinds the package-removal handler to the client's current document. When `a` is true,
		/// it keeps the existing tabs, closing those whose package, or whose attached object
		/// diagram object, no longer exists. Otherwise it clears all state and rebuilds the tabs
		/// from the saved settings.
		/// </summary>
		public void kjJl(bool a)
		{
			if (_document != null)
			{
				_document.Kn2L(new EventHandler<dryV.VryK>(OnPackagesRemoved));
			}
			_document = Client.bF35();
			if (_document != null)
			{
				_document.dn2Q(new EventHandler<dryV.VryK>(OnPackagesRemoved));
			}
			if (a)
			{
				// The selected tab is handled after the others, so it is checked and, if needed,
				// closed last.
				IEnumerable<TabItem> others = FHt.jHD.G2Em<TabItem>(_tabs, new kHp.VHP<TabItem, bool>(t => t != _selectedTab));
				IEnumerable<TabItem> tabs = others;
				if (_selectedTab != null)
				{
					tabs = FHt.jHD.h2eS<TabItem>(others, new TabItem[] { _selectedTab });
				}
				foreach (TabItem tab in FHt.jHD.c2ed<TabItem>(tabs))
				{
					MzC.xzO package = Client.MF3x().agK7().UnOh(tab.PackageId);
					if (package == null)
					{
						CloseTab(tab, false);
						continue;
					}
					// Only tabs whose attached diagram is an `E9l.U9j` are checked for their
					// object; other tabs survive as long as their package exists.
					if (tab.IsObjectDiagram && package.YnrZ(tab.ObjectId) == null)
					{
						CloseTab(tab, false);
						continue;
					}
					tab.AttachDocument(Client.bF35());
				}
				SaveTabs();
				return;
			}
			_log.Clear();
			_history.Clear();
			_selectedTab = null;
			_tabs.Clear();
			_visibleTabs.Clear();
			RestoreTabs();
			LayoutTabs();
			WYUT(false, false);
		}

		private void OnPackagesRemoved(object sender, dryV.VryK e)
		{
			// `CloseTabs` defers the selected tab, so navigation after closing lands on a tab from
			// another package.
			CloseTabs(FHt.jHD.G2Em<TabItem>(_tabs, new kHp.VHP<TabItem, bool>(tab => tab.PackageId == e.Info.PackageId)));
		}

		public void tjJi()
		{
			if (_selectedTab == null)
			{
				return;
			}
			// Stores the editor's current object id in the selected tab so it is saved and
			// restored with the tab.
			_selectedTab.ObjectId = Client.Editor.EG8M();
			SaveTabs();
		}

		/// <summary>
		/// Sets `_syncSuspended`, so `WjJF` does nothing, and returns a `DisposableAction` built
		/// with `ResumeSync` to clear the flag again.
		/// </summary>
		public Disposal.DisposableAction njJ3()
		{
			_syncSuspended = true;
			return new Disposal.DisposableAction(new gHU.FHJ(ResumeSync), null);
		}

		private void ResumeSync()
		{
			_syncSuspended = false;
		}

		/// <summary>
		/// Syncs the strip to the client's current item. Diagrams are detached first and reattached
		/// at the end, so only tabs for the current page's package hold diagrams. Nothing changes
		/// when the selected tab already shows the current package.
		/// </summary>
		public void WjJF()
		{
			if (_syncSuspended)
			{
				return;
			}
			DetachDiagrams();
			// With no current item, the selection and history are cleared but the tabs stay.
			if (Client.sFYo() == null)
			{
				_selectedTab = null;
				SaveTabs();
				_history.Clear();
				return;
			}
			_syncing = true;
			using (cYUy(true))
			{
				Guid packageId = Client.viB();
				if (_selectedTab == null || _selectedTab.PackageId != packageId)
				{
					if (_selectedTab != null)
					{
						// Before switching, the tab being left is moved to the end of `_history`;
						// `PushHistory` then puts the new tab after it, so history ends with the
						// previous and then the current tab.
						HistoryItem entry = FindHistoryItem(_selectedTab);
						if (entry != null && _history.IndexOf(entry) != _history.Count - 1)
						{
							_history.Remove(entry);
							_history.Add(entry);
						}
					}
					TabItem tab = FHt.jHD.i2e2<TabItem>(_tabs, new rHg.wHn<TabItem>(t => t.PackageId == packageId));
					if (tab == null)
					{
						// A new tab is inserted at index 0, so it always falls inside the visible
						// prefix.
						tab = CreateTab(packageId, Guid.Empty);
						_tabs.Insert(0, tab);
						Log(fraD.xraI.qESJ(57058), tab);
						SelectTab(tab);
					}
					else
					{
						Log(fraD.xraI.qESJ(57072), tab);
						MakeTabVisible(tab);
						SelectTab(tab);
					}
					PushHistory(tab);
				}
			}
			AttachDiagrams();
			SaveTabs();
			_syncing = false;
		}

		private void MakeTabVisible(TabItem tab)
		{
			// Only reorders `_tabs`; the caller must lay out afterwards, which `SelectTab` or
			// `LayoutTabs` does.
			if (!_visibleTabs.Contains(tab))
			{
				_tabs.Remove(tab);
				_tabs.Insert(0, tab);
			}
		}

		/// <summary>
		/// Makes the tab's entry the last one in `_history`, replacing an existing entry rather
		/// than adding a duplicate. When the entry is already last, nothing changes.
		/// </summary>
		private void PushHistory(TabItem tab)
		{
			HistoryItem entry = FindHistoryItem(tab);
			if (entry != null)
			{
				if (_history.IndexOf(entry) == _history.Count - 1)
				{
					return;
				}
				_history.Remove(entry);
			}
			_history.Add(new HistoryItem(tab.Id));
		}

		private void RestoreTabs()
		{
			Quaratia.Core.Document settings = Client.MF3x().DocumentSettings;
			CRD.DesignDocument document = Client.bF35();
			ValueTypes.ValuePair<Guid, Guid> current = settings.GetCurrentPair();
			// If the saved current package is gone, the first saved pair whose package still
			// exists becomes current. If none qualifies and both ids are empty, the client is
			// given empty ids and every tab is closed.
			if (document.UnOh(current.First) == null)
			{
				settings.SetCurrentPair(new ValueTypes.ValuePair<Guid, Guid>(Guid.Empty, Guid.Empty));
				foreach (ValueTypes.ValuePair<Guid, Guid> pair in settings.GetItemPairs())
				{
					if (Client.bF35().UnOh(pair.First) != null)
					{
						settings.SetCurrentPair(pair);
						break;
					}
				}
				current = settings.GetCurrentPair();
				if (current.First == Guid.Empty)
				{
					current = settings.GetCurrentPair();
					if (current.Second == Guid.Empty)
					{
						Client.uFYD(Guid.Empty, Guid.Empty, false);
						CloseAllTabs();
						return;
					}
				}
			}
			foreach (ValueTypes.ValuePair<Guid, Guid> pair in Client.MF3x().DocumentSettings.GetItemPairs())
			{
				MzC.xzO package = Client.bF35().UnOh(pair.First);
				if (package == null)
				{
					continue;
				}
				// Only one tab per package is created, even if the settings hold several pairs for
				// it.
				if (FHt.jHD.F2en<TabItem>(FHt.jHD.G2Em<TabItem>(_tabs, new kHp.VHP<TabItem, bool>(t => t.PackageId == pair.First))))
				{
					continue;
				}
				// A pair is dropped when it names an object that the package no longer contains.
				if (pair.Second == Guid.Empty || package.YnrZ(pair.Second) != null)
				{
					TabItem tab = CreateTab(pair.First, pair.Second);
					_tabs.Add(tab);
				}
			}
			// History gets one entry per tab, in the order `T21d` yields the tabs.
			foreach (TabItem tab in FHt.jHD.T21d<TabItem>(_tabs))
			{
				_history.Add(new HistoryItem(tab.Id));
			}
			LayoutTabs();
			AttachDiagrams();
		}

		private void SaveTabs()
		{
			IEnumerable<ValueTypes.ValuePair<Guid, Guid>> pairs = FHt.jHD.Select<TabItem, ValueTypes.ValuePair<Guid, Guid>>(_tabs, new kHp.VHP<TabItem, ValueTypes.ValuePair<Guid, Guid>>(t => new ValueTypes.ValuePair<Guid, Guid>(t.PackageId, t.ObjectId)));
			Client.MF3x().DocumentSettings.SetItemPairs(pairs);
			Quaratia.Core.Document settings = Client.MF3x().DocumentSettings;
			// With no selection, the default pair is stored as current.
			settings.SetCurrentPair(_selectedTab == null ? default(ValueTypes.ValuePair<Guid, Guid>) : new ValueTypes.ValuePair<Guid, Guid>(_selectedTab.PackageId, _selectedTab.ObjectId));
		}

		private void AttachDiagrams()
		{
			if (Client.sFYo() == null)
			{
				return;
			}
			SzW.rz2 page = Client.sFYo().FFVG();
			foreach (TabItem tab in _tabs)
			{
				if (tab.PackageId == page.PackageId && tab.ObjectId != Guid.Empty)
				{
					// The page is cast to `E92.f9C` to look up each tab's object among the page
					// diagram's objects.
					tab.SetDiagram(((E92.f9C)page).Diagram.DiagramObjects.Ugnx(tab.ObjectId));
				}
			}
		}

		private void DetachDiagrams()
		{
			foreach (TabItem tab in _tabs)
			{
				tab.SetDiagram(null);
			}
		}

		/// <summary>
		/// Takes tabs in order while their running width fits the tab area; a tab that lands
		/// exactly on the edge is kept. For example, with an area of 300 and tabs of 120, 120 and
		/// 120, the third tab's total of 360 exceeds 300, so two tabs are visible.
		/// </summary>
		private void UpdateVisibleTabs()
		{
			_visibleTabs.Clear();
			double total = 0d;
			foreach (TabItem tab in _tabs)
			{
				total = total + tab.Width;
				if (total > UjJN().Width)
				{
					break;
				}
				_visibleTabs.Add(tab);
			}
		}

		/// <summary>
		/// Spreads the leftover width evenly over the visible tabs and re-places them from the left
		/// edge. In the 300-wide example with two 120 tabs, each tab gets 30 more and becomes 150
		/// wide.
		/// </summary>
		private void StretchVisibleTabs()
		{
			List<TabItem> visibleTabs = _visibleTabs;
			if (visibleTabs.Count == 0)
			{
				return;
			}
			int totalWidth = FHt.jHD.P2ez(FHt.jHD.Select<TabItem, int>(visibleTabs, new kHp.VHP<TabItem, int>(t => t.Width)));
			DrxM.prxs area = UjJN();
			double extra = (area.Width - totalWidth) / visibleTabs.Count;
			area = UjJN();
			double x = area.Left;
			foreach (TabItem tab in visibleTabs)
			{
				DrxM.prxs bounds = _tabBounds[tab];
				bounds.X = x;
				bounds.Width = bounds.Width + extra;
				_tabBounds[tab] = bounds;
				x = bounds.Right;
			}
		}

		/// <summary>
		/// The overflow button takes the right end and the tab area takes the rest. Visible tabs
		/// are placed side by side from the left; they are stretched only when some tabs are
		/// hidden, so a strip where every tab fits keeps natural widths.
		/// </summary>
		private void LayoutTabs()
		{
			int height = hOX.TOf.Current.xqDO();
			int top = 0;
			int overflowWidth = hOX.TOf.Current.EqD7();
			_overflowButtonBounds = new DrxM.prxs(Width - overflowWidth + 1d, top, overflowWidth, height);
			_tabAreaBounds = new DrxM.prxs(0d, top, Width - overflowWidth, height);
			UpdateVisibleTabs();
			// `_visibleTabs` must be recomputed before bounds are assigned, because membership
			// decides which tabs get real bounds.
			_tabBounds.Clear();
			DrxM.prxs area = UjJN();
			double x = area.Left;
			foreach (TabItem tab in _tabs)
			{
				if (_visibleTabs.Contains(tab))
				{
					_tabBounds[tab] = new DrxM.prxs(x, top, tab.Width, height);
					x = x + tab.Width;
				}
				else
				{
					_tabBounds[tab] = DrxM.prxs.Pc7C;
				}
			}
			if (_tabs.Count != _visibleTabs.Count)
			{
				StretchVisibleTabs();
			}
			UpdateTabList();
		}

		/// <summary>
		/// `Owner` must be set before `AttachDocument`, because `Refresh` calls back into the
		/// owner's layout.
		/// </summary>
		private TabItem CreateTab(Guid packageId, Guid objectId)
		{
			TabItem tab = new TabItem();
			tab.PackageId = packageId;
			tab.ObjectId = objectId;
			tab.Owner = this;
			tab.AttachDocument(Client.bF35());
			// When the client's current item is a `Glf.old` for this very object, the tab follows
			// its name live. Otherwise the name and type are read once from the stored object.
			if (objectId != Guid.Empty && Client.sFYo() is Glf.old && Client.sFYo().vngU() == objectId)
			{
				tab.SetDiagram((Glf.old)Client.sFYo());
			}
			else if (objectId != Guid.Empty)
			{
				KryN.Jrye diagramObject = Client.bF35().UnOh(packageId).YnrZ(objectId);
				tab.SetObjectName(diagramObject.Name);
				tab.SetTypeName(diagramObject.lnGH().xYNb());
			}
			return tab;
		}

		private void InvalidateTab(TabItem tab)
		{
			if (_tabBounds != null && _tabBounds.ContainsKey(tab))
			{
				// Does nothing for a tab without bounds, such as one already closed.
				BYUZ(_tabBounds[tab] + new xrnm.wrnp(0d, 1d));
			}
		}

		private TabItem HitTest(irxv.srxh point)
		{
			foreach (TabItem tab in _tabs)
			{
				if (_tabBounds.ContainsKey(tab) && _tabBounds[tab].Contains(point))
				{
					return tab;
				}
			}
			return null;
		}

		/// <summary>
		/// Both the old and the new tab re-measure, and the strip is laid out again so the widths,
		/// visibility and list selection all match the new selection.
		/// </summary>
		private void SelectTab(TabItem tab)
		{
			if (tab == _selectedTab)
			{
				return;
			}
			TabItem previous = _selectedTab;
			_selectedTab = tab;
			if (previous != null)
			{
				previous.UpdateWidth();
			}
			if (_selectedTab != null)
			{
				_selectedTab.UpdateWidth();
			}
			LayoutTabs();
			WYUT(false, false);
			UpdateTabListSelection();
		}

		/// <summary>
		/// Defers the selected tab, so that when it closes, navigation picks from the tabs that
		/// survive this call.
		/// </summary>
		private void CloseTabs(IEnumerable<TabItem> tabs)
		{
			bool closeSelected = false;
			foreach (TabItem tab in FHt.jHD.c2ed<TabItem>(tabs))
			{
				if (tab == _selectedTab)
				{
					closeSelected = true;
				}
				else
				{
					CloseTab(tab, false);
				}
			}
			if (closeSelected)
			{
				CloseTab(_selectedTab, false);
			}
			SaveTabs();
		}

		/// <summary>
		/// Clears every hover and press reference to the tab, so later mouse handling never touches
		/// a closed tab. When the last tab closes, the client is given empty ids and history is
		/// cleared. When the selected tab closes, `GoToNextTab` runs while the tab's history entry
		/// still exists, so history navigation starts from the closed tab's position; the entry is
		/// removed only afterwards.
		/// </summary>
		private void CloseTab(TabItem tab, bool save = true)
		{
			Log(fraD.xraI.qESJ(56812), tab);
			tab.Close();
			Host.OFVw();
			int index = _tabs.IndexOf(tab);
			_tabs.RemoveAt(index);
			if (tab == _mouseDownTab)
			{
				_mouseDownTab = null;
			}
			if (tab == _hoverTab)
			{
				_hoverTab = null;
			}
			if (tab == _hoverCloseTab)
			{
				_hoverCloseTab = null;
			}
			if (_tabs.Count == 0)
			{
				Client.uFYD(Guid.Empty, Guid.Empty, false);
				LayoutTabs();
				WYUT(false, false);
				_history.Clear();
				if (save)
				{
					SaveTabs();
				}
				return;
			}
			if (tab == _selectedTab)
			{
				GoToNextTab();
				ceW.be2.rlQ(kjJv());
			}
			else
			{
				LayoutTabs();
				WYUT(false, false);
			}
			HistoryItem entry = FindHistoryItem(tab);
			if (entry != null)
			{
				_history.Remove(entry);
			}
			if (save)
			{
				SaveTabs();
			}
		}

		private void ShowOverflowMenu()
		{
			// The overflow menu's close commands act on the selected tab.
			_contextMenuTab = _selectedTab;
			Client.ShowContextMenu(_overflowMenu, HYUR(_overflowButtonBounds.GFWh()));
		}

		public override void OnPaint(N7s.v7P a)
		{
			PaintBackground(a);
			PaintOverflowButton(a);
			PaintTabs(a);
			PaintBottomLine(a);
			base.OnPaint(a);
		}

		private void PaintBackground(N7s.v7P e)
		{
			hOX.TOf.Current.NqaR(e.OqSN(), new DrxM.prxs(0d, 0d, Width, Height));
		}

		private void PaintBottomLine(N7s.v7P e)
		{
			DrxM.prxs bounds = new DrxM.prxs(0d, UjJN().Bottom, Width, hOX.TOf.Current.BqDg());
			hOX.TOf.Current.Qqal(e.OqSN(), bounds);
		}

		private void PaintOverflowButton(N7s.v7P e)
		{
			lrbk.FrbA graphics = e.OqSN();
			DrxM.prxs clip = e.SqSC();
			if (clip.EFWK(_overflowButtonBounds))
			{
				hOX.TOf.Current.rqae(graphics, _overflowButtonHover, _overflowButtonBounds);
			}
		}

		private void PaintTabs(N7s.v7P e)
		{
			lrbk.FrbA graphics = e.OqSN();
			// Only visible tabs are painted, and only those that intersect the clip bounds.
			foreach (TabItem tab in _visibleTabs)
			{
				DrxM.prxs bounds = _tabBounds[tab];
				if (!bounds.EFWK(e.SqSC()))
				{
					continue;
				}
				bool selected = tab == _selectedTab;
				// During a drag, the dragged tab is highlighted instead of the hovered one.
				bool highlighted = _draggedTab != null ? tab == _draggedTab : tab == _hoverTab;
				hOX.TOf.Current.Iqa1(graphics, tab.Name, selected, highlighted, bounds);
				DrxM.prxs closeBounds = GetCloseButtonBounds(tab);
				bool closeHover = tab == _hoverCloseTab;
				hOX.TOf.Current.fqau(graphics, closeHover, closeBounds);
			}
		}

		/// <summary>
		/// Places the close button 5 units inside the tab's right edge and centres it around half
		/// the configured tab height above the bottom, raised by 1. For example, with a bottom of
		/// 24, a tab height of 24 and a 10×10 glyph, y = 24 − 12 − 5 − 1 = 6.
		/// </summary>
		private DrxM.prxs GetCloseButtonBounds(TabItem tab)
		{
			DrxM.prxs bounds = _tabBounds[tab];
			xrnm.wrnp size = hOX.TOf.Current.OqDl();
			double x = bounds.Right - size.Width - 5d;
			double y = bounds.Bottom - hOX.TOf.Current.xqDO() / 2d - size.Height / 2d - 1d;
			return new DrxM.prxs(new irxv.srxh(x, y), hOX.TOf.Current.OqDl());
		}

		protected override void OnResize(e7a.X7Z a)
		{
			LayoutTabs();
			base.OnResize(a);
		}

		public override void zFvX(System.EventArgs a)
		{
			if (_hoverTab != null)
			{
				InvalidateTab(_hoverTab);
			}
			_hoverTab = null;
			_overflowButtonHover = false;
			BYUZ(_overflowButtonBounds);
			base.zFvX(a);
		}

		/// <summary>
		/// Records the pressed tab and position. A press on the close glyph, or any middle-button
		/// press on a tab, arms closing; `HandleTabClick` confirms it on release.
		/// </summary>
		public override void GFvf(K7T.C7v a)
		{
			_mouseDownTab = HitTest(a.Location);
			_mouseDownLocation = a.Location;
			if (_mouseDownTab != null)
			{
				DrxM.prxs closeBounds = GetCloseButtonBounds(_mouseDownTab);
				if (closeBounds.Contains(a.Location) || a.CqSd() == Quaratia.Platform.AxMouseButtons.Middle)
				{
					_closeButtonDownTab = _mouseDownTab;
					InvalidateTab(_closeButtonDownTab);
				}
			}
			_overflowButtonDown = _overflowButtonBounds.Contains(a.Location);
			jYQP(true);
			base.GFvf(a);
		}

		/// <summary>
		/// A release within 8 units of the press counts as a click on the tab or on the overflow
		/// button; mouse state is then reset either way.
		/// </summary>
		public override void bFrM(K7T.C7v a)
		{
			jYQP(false);
			if (lrVk.hrVA.snXx(a.Location, _mouseDownLocation) < 8d)
			{
				HandleTabClick(a);
				HandleOverflowButtonClick(a);
			}
			ResetMouseState();
			base.bFrM(a);
		}

		private void ResetMouseState()
		{
			_closeButtonDownTab = null;
			_mouseDownTab = null;
			_mouseDownLocation = new irxv.srxh(int.MinValue, int.MinValue);
			_overflowButtonDown = false;
		}

		private void HandleOverflowButtonClick(K7T.C7v e)
		{
			if (_overflowButtonBounds.Contains(e.Location) && _overflowButtonDown)
			{
				ShowOverflowMenu();
			}
		}

		/// <summary>
		/// Acts only when the release is over the same tab that was pressed. An armed close wins,
		/// then a right-button press opens the tab menu for that tab, and any other click passes
		/// the tab's ids to `Client.uFYD`.
		/// </summary>
		private void HandleTabClick(K7T.C7v e)
		{
			TabItem tab = HitTest(e.Location);
			if (tab == null || tab != _mouseDownTab)
			{
				return;
			}
			DrxM.prxs closeBounds = GetCloseButtonBounds(tab);
			if (_closeButtonDownTab != null && _closeButtonDownTab == tab && (closeBounds.Contains(e.Location) || e.CqSd() == Quaratia.Platform.AxMouseButtons.Middle))
			{
				CloseTab(tab, true);
				return;
			}
			if (e.CqSd() == Quaratia.Platform.AxMouseButtons.Right)
			{
				_contextMenuTab = tab;
				irxv.srxh location = HYUR(e.Location);
				Client.ShowContextMenu(_tabMenu, location);
				return;
			}
			Client.uFYD(tab.PackageId, tab.ObjectId, false);
		}

		/// <summary>
		/// Moving more than 8 units from a press on a tab starts a move drag carrying the
		/// `TabItem`. When `Host.DFVs` returns, the dragged tab's ids go to `Client.uFYD` and the
		/// mouse state is reset.
		/// </summary>
		public override void PFvW(K7T.C7v a)
		{
			if (lrVk.hrVA.snXx(a.Location, _mouseDownLocation) > 8d && _mouseDownTab != null)
			{
				_draggedTab = _mouseDownTab;
				InvalidateTab(_selectedTab);
				InvalidateTab(_draggedTab);
				TabItem tab = _draggedTab;
				b5T.p5v data = new b5T.p5v(false);
				data.hquN(_draggedTab);
				Host.DFVs(data, Quaratia.Platform.AxDragDropEffects.Move);
				Client.uFYD(tab.PackageId, tab.ObjectId, false);
				_draggedTab = null;
				ResetMouseState();
				a.fqSw(true);
				return;
			}
			UpdateHover(a);
			UpdateOverflowButtonHover(a);
			if (_hoverTab == null && !_overflowButtonHover)
			{
				Host.OFVw();
			}
			a.fqSw(true);
			base.PFvW(a);
		}

		private void UpdateHover(K7T.C7v e)
		{
			TabItem tab = HitTest(e.Location);
			if (tab != _hoverTab)
			{
				if (_hoverTab != null)
				{
					InvalidateTab(_hoverTab);
				}
				_hoverTab = tab;
				if (_hoverTab != null)
				{
					InvalidateTab(_hoverTab);
				}
			}
			TabItem closeTab = null;
			if (_hoverTab != null && GetCloseButtonBounds(_hoverTab).Contains(e.Location))
			{
				closeTab = _hoverTab;
			}
			if (closeTab != _hoverCloseTab)
			{
				if (_hoverCloseTab != null)
				{
					InvalidateTab(_hoverCloseTab);
				}
				_hoverCloseTab = closeTab;
				if (_hoverCloseTab != null)
				{
					InvalidateTab(_hoverCloseTab);
				}
			}
			// No tooltip while over the close glyph. Otherwise the full name is shown only for
			// tabs at the maximum width that `UpdateWidth` clamps to.
			if (closeTab != null || tab == null)
			{
				return;
			}
			if (tab.Width == hOX.TOf.Current.kqDc())
			{
				ShowTabTooltip(tab.Name, tab, false);
			}
			else
			{
				Host.OFVw();
			}
		}

		protected override void NFd4(System.EventArgs a)
		{
			if (!FYQh())
			{
				Host.OFVw();
			}
			base.NFd4(a);
		}

		private void UpdateOverflowButtonHover(K7T.C7v e)
		{
			// Repaints and shows the tooltip only when the hover state changes, not on every move.
			bool hover = _overflowButtonBounds.Contains(e.Location);
			if (hover == _overflowButtonHover)
			{
				return;
			}
			_overflowButtonHover = hover;
			BYUZ(_overflowButtonBounds);
			if (hover)
			{
				ShowTooltip(DfF.nf1.i2JE(fraD.xraI.qESJ(57086)), _overflowButtonBounds.Location);
			}
		}

		protected internal override void yFdj(G7N.I7e a)
		{
			jYQP(false);
			a.UqFf(Quaratia.Platform.AxDragDropEffects.All);
			base.yFdj(a);
		}

		/// <summary>
		/// Accepts only a `TabItem` from this strip, and reorders only while the pointer is inside
		/// the tab area. The new index counts the visible tabs other than the dragged one whose
		/// accumulated width stays below the pointer offset. For example, with widths 100 and 100
		/// and an offset of 150, the first tab gives 100 &lt; 150, so the index becomes 1; the
		/// second reaches 200 and stops, so the index is 1. Visible tabs are a prefix of `_tabs`,
		/// so the index also applies to `_tabs`.
		/// </summary>
		protected internal override void xFds(G7N.I7e a)
		{
			a.aqFQ(true);
			irxv.srxh location = a.Location;
			TabItem dragTab = (TabItem)a.Data.Aquv(typeof(TabItem));
			if (dragTab == null || !_tabs.Contains(dragTab))
			{
				a.UqFf(Quaratia.Platform.AxDragDropEffects.None);
				return;
			}
			a.UqFf(Quaratia.Platform.AxDragDropEffects.Move);
			DrxM.prxs area = UjJN();
			if (!area.Contains(location))
			{
				return;
			}
			area = UjJN();
			double offset = location.X - area.X;
			List<TabItem> others = FHt.jHD.c2ed<TabItem>(FHt.jHD.G2Em<TabItem>(_visibleTabs, new kHp.VHP<TabItem, bool>(t => t != dragTab)));
			int newIndex = 0;
			double x = 0d;
			foreach (TabItem tab in others)
			{
				x = x + _tabBounds[tab].Width;
				if (x >= offset)
				{
					break;
				}
				newIndex = newIndex + 1;
			}
			int oldIndex = _tabs.IndexOf(dragTab);
			if (oldIndex != newIndex)
			{
				_tabs.RemoveAt(oldIndex);
				_tabs.Insert(newIndex, dragTab);
				LayoutTabs();
				WYUT(false, false);
			}
			base.xFds(a);
		}

		private void Log(string action, TabItem tab)
		{
			// A tab without an object id is tagged with the character at index 6 of its package
			// kind string; a tab with an object id is tagged 'S'.
			char kind = tab.ObjectId == Guid.Empty ? tab.PackageKind.Substring(6)[0] : 'S';
			_log.G2uS(string.Format(fraD.xraI.qESJ(57134), action, kind, tab.Name));
		}

		public Bxj()
		{
			_tabs = new List<TabItem>();
			_visibleTabs = new List<TabItem>();
			_tabBounds = new Dictionary<TabItem, DrxM.prxs>();
			_mouseDownLocation = new irxv.srxh(int.MinValue, int.MinValue);
			_history = new List<HistoryItem>();
			_log = new C3h.z3A<string>(10);
		}

		private class HistoryItem
		{
			public HistoryItem(Guid tabId)
			{
				TabId = tabId;
			}

			public Guid TabId { get; }
		}

		/// <summary>
		/// One tab, bound to a package by `PackageId` and optionally to an object by `ObjectId`.
		/// Its `Name` and `Width` are recomputed from the package whenever the package, the diagram
		/// name or the display name changes, and each recompute re-lays out the owner strip.
		/// </summary>
		private class TabItem : IDisposable
		{
			private Glf.old _diagram;
			private string _objectName;
			private string _typeName;
			private MzC.xzO _package;
			private CRD.DesignDocument _document;
			private bool _closed;

			public TabItem()
			{
				_objectName = "";
				_typeName = "";
				Name = "";
				// A fresh id per instance; history entries refer to tabs only by this id.
				Id = Guid.NewGuid();
			}

			public Guid Id { get; private set; }

			public Bxj Owner { private get; set; }

			public Guid PackageId { get; set; }

			public Guid ObjectId { get; set; }

			public bool IsObjectDiagram
			{
				get { return _diagram is E9l.U9j; }
			}

			public int Width { get; private set; }

			public string Name { get; private set; }

			public string PackageKind
			{
				get { return _package.fnrt(); }
			}

			public void Dispose()
			{
				GC.SuppressFinalize(this);
				Close();
				_package = null;
				_document = null;
			}

			/// <summary>
			/// Moves the package-changed subscription to the package that the new document gives
			/// for `PackageId`, then refreshes the name and width.
			/// </summary>
			public void AttachDocument(CRD.DesignDocument document)
			{
				if (_document != null)
				{
					_package.nnjS(new EventHandler(OnPackageChanged));
				}
				_document = document;
				_package = _document.UnOh(PackageId);
				Refresh();
				if (_document != null)
				{
					_package.BnjF(new EventHandler(OnPackageChanged));
				}
			}

			public void SetObjectName(string name)
			{
				_objectName = name;
				Refresh();
			}

			public void SetTypeName(string typeName)
			{
				_typeName = typeName;
				Refresh();
			}

			/// <summary>
			/// Swaps the name-change subscriptions from the old diagram to the new one. Passing
			/// null only unhooks and keeps the last known name.
			/// </summary>
			public void SetDiagram(Glf.old diagram)
			{
				if (_diagram != null)
				{
					_diagram.rFsL(new EventHandler(OnDiagramNameChanged));
					UnhookDisplayName();
				}
				_diagram = diagram;
				if (_diagram != null)
				{
					_diagram.WFsD(new EventHandler(OnDiagramNameChanged));
					HookDisplayName();
					_objectName = _diagram.Name;
					Refresh();
				}
			}

			private void OnDiagramNameChanged(object sender, EventArgs e)
			{
				_objectName = _diagram.Name;
				Refresh();
			}

			/// <summary>
			/// Guarded by `_closed`, so repeated calls, for example from `CloseTab` and then
			/// `Dispose`, unhook only once.
			/// </summary>
			public void Close()
			{
				if (_closed)
				{
					return;
				}
				_closed = true;
				if (_diagram != null)
				{
					_diagram.rFsL(new EventHandler(OnDiagramNameChanged));
					UnhookDisplayName();
					_diagram = null;
				}
				_package.nnjS(new EventHandler(OnPackageChanged));
			}

			private void HookDisplayName()
			{
				E9l.U9j diagram = _diagram as E9l.U9j;
				if (diagram != null)
				{
					diagram.EFsg().AddNameChanged(new EventHandler(OnDisplayNameChanged));
					_typeName = diagram.EFsg().DisplayName;
				}
			}

			private void OnDisplayNameChanged(object sender, EventArgs e)
			{
				E9l.U9j diagram = _diagram as E9l.U9j;
				if (diagram != null)
				{
					_typeName = diagram.EFsg().DisplayName;
				}
				Refresh();
			}

			private void UnhookDisplayName()
			{
				E9l.U9j diagram = _diagram as E9l.U9j;
				if (diagram != null)
				{
					diagram.EFsg().RemoveNameChanged(new EventHandler(OnDisplayNameChanged));
				}
			}

			private void OnPackageChanged(object sender, EventArgs e)
			{
				Refresh();
			}

			/// <summary>
			/// Requires `_package` and `Owner` to be set; the name comes from the package.
			/// </summary>
			private void Refresh()
			{
				Name = _package.jnjj();
				UpdateWidth();
				Owner.LayoutTabs();
				Owner.WYUT(false, false);
			}

			/// <summary>
			/// The measured text width plus two padding metrics plus 2, clamped between the minimum
			/// and maximum tab widths. For example, text 80 with paddings 20 and 16 gives 118,
			/// which is then clamped.
			/// </summary>
			public void UpdateWidth()
			{
				xrnm.wrnp size = Qw3.kwG.cYUn(Name, hOX.TOf.Current.vqDi(), 10000d, true);
				int width = (int)(size.Width + hOX.TOf.Current.OqD1() + hOX.TOf.Current.BqDE()) + 2;
				Width = global::MathUtilities.MathExtensions.Clamp(width, hOX.TOf.Current.sqDY(), hOX.TOf.Current.kqDc());
			}
		}
	}
}
