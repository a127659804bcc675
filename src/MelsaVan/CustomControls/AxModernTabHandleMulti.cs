/*
 * Hosts a tab strip (a scrollable wrapper around a tab control of type T) above a set of page
 * controls, where tab i and page i are paired by position in their lists. Selecting a tab, by code
 * or through a tab's activated handler, deselects the old tab, selects the new one, adds its page
 * as a child and raises SelectedTabChanged. Tabs can be built from texts, images or ready items,
 * and are found by name, meaning a match on either Text or ToolTip. Tooltips are kept in their own
 * list and applied to tabs by index. The Tabs setter must run before items are assigned so that
 * child added and removed events are hooked.
 */
using Quaratia.Platform;
using MelsaVan.Controls;
using MelsaVan.Drawing;
using MelsaVan.Extensions;
using MelsaVan.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using AxRect = global::Geometry.Rect;
using AxColor = global::XrKJ.WrKo;
using AxControl = global::Qw3.kwG;
using AxFont = global::orKY.DrKi;
using AxGraphics = global::lrbk.FrbA;
using AxPaintEventArgs = global::N7s.v7P;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;
using AxImage = global::BrbP.Jrb4;

namespace MelsaVan.CustomControls
{
    public class AxModernTabHandleMulti<T> : DrawControl where T : AxModernTabControl
	{
		/// <summary>
		/// Created once in the constructor and added as a child; Tabs becomes its content when
		/// TabItems is assigned.
		/// </summary>
		private readonly ScrollableControl<T> tabStrip;
		private T tabControl;
		private readonly double leftMargin;
		private readonly double rightMargin;
		private List<string> tooltips;
		private TabColorScheme tabColors;
		private List<AxControl> pages;
		private readonly global::pIyO.SimpleWeakEvent multicastDelegate;
		private int index;
		private bool showDividerLine;

		protected T Tabs
		{
			get
			{
				return tabControl;
			}
			set
			{
				// Handlers are removed from the old control before the swap, so an old control no
				// longer calls back here and a reassigned one is not subscribed twice.
				if (tabControl != null)
				{
					tabControl.RemoveChildAddedHandler(Tabs_ChildAdded);
					tabControl.RemoveChildRemovedHandler(Tabs_ChildRemoved);
				}
				tabControl = value;
				if (tabControl != null)
				{
					tabControl.SetContext(ControlContext.Tab);
					tabControl.AddChildAddedHandler(Tabs_ChildAdded);
					tabControl.AddChildRemovedHandler(Tabs_ChildRemoved);
				}
			}
		}

		public AxModernTabHandleMulti(bool autoWidth = false, LayoutAlignment alignment = LayoutAlignment.Center)
		{
			tabColors = AppSettings.Current.GetDefaultTabColors();
			pages = new List<AxControl>();
			multicastDelegate = new global::pIyO.SimpleWeakEvent();
			SetResizeDirections(new AxLayoutDirection[] { AxLayoutDirection.Horizontal, AxLayoutDirection.Vertical });
			SetStretchDirections(new AxLayoutDirection[] { AxLayoutDirection.Vertical });
			// With autoWidth the strip fills the width and the alignment argument is ignored; the
			// strip is always anchored to the top.
			LayoutAlignment horizontalAlignment = autoWidth ? LayoutAlignment.Fill : alignment;
			tabStrip = new ScrollableControl<T>(horizontalAlignment, LayoutAlignment.Top, default(AxSize));
			AddChild(tabStrip, true);
			tooltips = new List<string>();
			leftMargin = 0d;
			rightMargin = AppSettings.Current.GetTabStripRightMargin();
		}

		public override void Dispose()
		{
			base.Dispose();
			// The selected page is skipped here; only the other pages are disposed. The query is
			// lazy, so it must run before pages is cleared below.
			foreach (AxControl page in Pages.Where(IsNotSelectedPage))
			{
				page.Dispose();
			}
			pages.Clear();
			ControlRegistry.Release(this);
		}

		public void ResetScrollPosition()
		{
			tabStrip.UpdateLayout();
			tabStrip.SetScrollOffset(0d);
		}

		public ControlSize TabSize
		{
			set
			{
				Tabs.SetItemSize(value);
			}
		}

		public AxFont TabFont
		{
			set
			{
				foreach (AxTabItem tab in TabItems)
				{
					tab.Font = value;
				}
			}
		}

		public AxRect TabStripViewport
		{
			get
			{
				return tabStrip.GetViewport();
			}
		}

		public IEnumerable<string> TabTexts
		{
			get
			{
				return Tabs.Select(tab => tab.Text);
			}
			set
			{
				TabItems = value.Select(CreateTextTab);
			}
		}

		public IEnumerable<AxImage> TabImages
		{
			get
			{
				return Tabs.Select(tab => tab.Image);
			}
			set
			{
				TabItems = value.Select(image => new AxTabItem(image, AppSettings.Current.GetDefaultTabFont(), false, false, (Func<AxTextStyle, AxTextStyle>)null));
			}
		}

		public IEnumerable<AxTabItem> TabItems
		{
			get
			{
				return Tabs.GetItems();
			}
			set
			{
				// Setting items, initializing each one, reselecting the tab at the stored index
				// and assigning the content all happen inside one update scope.
				using (Tabs.BeginUpdate(true))
				{
					Tabs.SetItems(value);
					foreach (AxTabItem tab in value)
					{
						InitializeTab(tab);
					}
					// Reapplies the selection flag because the item set was replaced; index must
					// be within the new item count.
					Tabs[index].SetSelected(true);
					tabStrip.Content = Tabs;
				}
			}
		}

		private void Tabs_ChildAdded(object sender, ItemEventArgs e)
		{
			object item = e.GetItem();
			AxTabItem tab = (AxTabItem)item;
			tab.SetContext(ControlContext.Tab);
			tab.AddActivatedHandler(Tab_Activated);
		}

		private void Tabs_ChildRemoved(object sender, ItemEventArgs e)
		{
			object item = e.GetItem();
			((AxTabItem)item).RemoveActivatedHandler(Tab_Activated);
		}

		/// <summary>
		/// Returns early when the tab is not a child (-1) or has no tooltip at its position, so
		/// padding is applied only to tabs with a tooltip. With 3 tooltips, the tab at index 4 gets
		/// neither a tooltip nor padding.
		/// </summary>
		private void InitializeTab(AxTabItem tab)
		{
			int tabIndex = Tabs.IndexOfChild(tab);
			if (tooltips.Count <= tabIndex || tabIndex == -1)
			{
				return;
			}
			tab.ToolTip = tooltips[tabIndex];
			tab.SetLeftPadding(LeftMargin);
			tab.SetRightPadding(RightMargin);
		}

		private double LeftMargin
		{
			get
			{
				return leftMargin;
			}
		}

		private double RightMargin
		{
			get
			{
				return rightMargin;
			}
		}

		public IEnumerable<string> ToolTips
		{
			get
			{
				// Yields items one by one, so callers cannot change the stored list through this
				// getter.
				foreach (string tooltip in tooltips)
				{
					yield return tooltip;
				}
			}
			set
			{
				// Null only clears the stored list; tooltips already on tabs are left as they are.
				if (value == null)
				{
					tooltips = new List<string>();
					return;
				}
				tooltips = value.ToList();
				// Applies only up to the shorter count. With 5 tabs and 3 tooltips, tabs 0 to 2
				// are updated.
				for (int i = 0; i < Tabs.GetChildCount() && i < tooltips.Count; i++)
				{
					Tabs.GetChild(i).ToolTip = tooltips[i];
				}
			}
		}

		public TabColorScheme TabColors
		{
			get
			{
				return tabColors;
			}
			set
			{
				tabColors = value;
			}
		}

		public void SetTabText(int tabIndex, string text)
		{
			Tabs[tabIndex].Text = text;
		}

		public void SetTabText(AxControl page, string text)
		{
			// The page's position in pages gives the tab index, relying on the positional pairing
			// of pages and tabs.
			SetTabText(pages.IndexOf(page), text);
		}

		public void SetTabVisible(string name, bool visible)
		{
			// The first tab whose Text or ToolTip equals name is used; its index selects the
			// column.
			int tabIndex = Tabs.ToList().FindIndex(tab => tab.Text == name || tab.ToolTip == name);
			Tabs.Columns[tabIndex].Visible = visible;
		}

		public void SetTabVisible(AxControl page, bool visible)
		{
			Tabs.Columns[pages.IndexOf(page)].Visible = visible;
		}

		public bool IsTabVisible(int tabIndex)
		{
			return Tabs.Columns[tabIndex].Visible;
		}

		public int GetVisibleTabCount()
		{
			return Tabs.Columns.Count(column => column.Visible);
		}

		private void Tab_Activated(object sender, TabEventArgs e)
		{
			// The sender is the activated tab, and its child index becomes the new selection.
			SelectedIndex = Tabs.IndexOfChild((AxControl)sender);
		}

		public IEnumerable<AxControl> Pages
		{
			get
			{
				return pages;
			}
			set
			{
				pages = new List<AxControl>();
				foreach (AxControl page in value)
				{
					// Every page gets ZIndex 1 before it is stored.
					AttachedProperties.SetValue<int>(page, LayoutProperties.ZIndex, 1);
					pages.Add(page);
				}
				// Only the page at the current selection is added as a child, so value must hold
				// at least SelectedIndex + 1 pages.
				AddChild(pages[SelectedIndex], true);
			}
		}

		public double PreferredContentHeight
		{
			get
			{
				// Uses the tallest page plus the strip's inset and this control's margin. Pages of
				// 100+4 and 80+4 give 104; with a strip inset of 30 and a margin of 6 the result
				// is 140.
				return Pages.MaxOrDefault(page => page.GetVerticalInset() + page.GetPreferredSize().Height) + tabStrip.GetVerticalInset() + GetVerticalMargin();
			}
		}

		public event EventHandler SelectedTabChanged
		{
			add
			{
				multicastDelegate.Add(value, true);
			}
			remove
			{
				multicastDelegate.Remove(value);
			}
		}

		protected virtual void OnSelectedTabChanged(EventArgs e)
		{
			multicastDelegate.Invoke(this, e);
		}

		public int SelectedIndex
		{
			get
			{
				return index;
			}
			set
			{
				// Reassigning the same index does nothing and raises no event.
				if (index == value)
				{
					return;
				}
				// Deselects using the old index before index changes; after the assignment,
				// SelectedIndex would point at the new tab.
				Tabs[SelectedIndex].SetSelected(false);
				index = value;
				Tabs[index].SetSelected(true);
				AddChild(pages[value], true);
				OnSelectedTabChanged(EventArgs.Empty);
			}
		}

		public AxControl SelectedPage
		{
			get
			{
				return pages[SelectedIndex];
			}
			set
			{
				// Maps the page to an index by its position in pages.
				SelectedIndex = pages.IndexOf(value);
			}
		}

		public string SelectedTabName
		{
			get
			{
				AxTabItem tab = Tabs[SelectedIndex];
				if (!string.IsNullOrEmpty(tab.Text))
				{
					return tab.Text;
				}
				// Falls back to the tooltip when the tab has no text, as with image-only tabs.
				return tab.ToolTip;
			}
			set
			{
				foreach (AxTabItem tab in Tabs)
				{
					if (tab.Text == value || tab.ToolTip == value)
					{
						// The first matching tab wins; if nothing matches, the selection is left
						// unchanged.
						SelectedIndex = Tabs.IndexOfChild(tab);
						return;
					}
				}
			}
		}

		public void AddPage(AxControl page)
		{
			// Only appends to the list; the page becomes a child when its index is selected.
			pages.Add(page);
		}

		public void SetTabEnabled(string name, bool enabled)
		{
			foreach (AxTabItem tab in Tabs)
			{
				if (tab.Text == name || tab.ToolTip == name)
				{
					tab.SetEnabled(enabled);
					// Only the first tab matching by Text or ToolTip is changed.
					return;
				}
			}
		}

		public bool ShowDividerLine
		{
			get
			{
				return showDividerLine;
			}
			set
			{
				showDividerLine = value;
			}
		}

		public override void OnPaint(AxPaintEventArgs e)
		{
			// The base content is painted first, so the divider is drawn over it.
			base.OnPaint(e);
			if (!ShowDividerLine)
			{
				return;
			}
			AxRect tabBounds = Tabs.GetBounds();
			// Moved up by 1 so the segment lies on the strip's last row; it runs to this control's
			// right edge at the same Y.
			AxPoint start = tabBounds.GetBottomLeft().Offset(0d, -1d);
			AxRect bounds = GetBounds();
			AxPoint end = new AxPoint(bounds.Right, start.Y);
			AxGraphics graphics = e.OqSN();
			AxColor color = UiTheme.Instance.GetColors().MediumUiColor;
			graphics.dF52(color.cnQc(1d), start, end);
		}

		public bool TabWidthsLocked
		{
			set
			{
				tabControl.SetWidthsLocked(value);
			}
		}

		public bool ActiveTabHighlight
		{
			set
			{
				tabControl.SetActiveHighlight(value);
			}
		}

		private bool IsNotSelectedPage(AxControl page)
		{
			return page != SelectedPage;
		}

		private AxTabItem CreateTextTab(string text)
		{
			// New text tabs use the tab control's item font and the current TabColors, so
			// TabColors must be set before TabTexts to affect them. Image tabs use the default tab
			// font from settings instead.
			AxTabItem tab = new AxTabItem(text, Tabs.GetItemFont(), false, true, ControlContext.Tab);
			tab.SetColors(TabColors);
			return tab;
		}
	}
}
