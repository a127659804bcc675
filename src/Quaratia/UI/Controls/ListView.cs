/*
 * Shows a list of ListItem data objects and keeps the base control's Items aligned with _listItems
 * index for index. Setting ListItems rebuilds the rows: in checkable mode each row is a
 * TaskListViewItem with a checkbox, otherwise a plain SimpleListViewItem showing the name. When a
 * task row's Selected flag changes, taskItem_SelectedChanged copies it to the matching ListItem,
 * enforces single selection when MultiSelectable is false, and raises SelectedChanged. Insert,
 * remove and move operations change both lists at the same index so that positions keep matching.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Quaratia.Collection;
using Quaratia.Constants;
using Quaratia.Hypers;
using Quaratia.Managers;
using Quaratia.Platform;
using Quaratia.Skins;
using Control = Quaratia.Hypers.Control;

namespace Quaratia.UI.Controls
{
	public class ListView : BaseListView
	{
		/// <summary>
		/// Parallel to Items: entry i holds the data for row i, so every change below edits both
		/// lists at the same index.
		/// </summary>
		private List<ListItem> _listItems;
		private readonly EventHandlerList _events;
		private bool _checkable;
		private bool _multiSelectable;
		private ControlSize _itemSize;

		public event EventHandler SelectedChanged
		{
			add => _events.Add(value, true);
			remove => _events.Remove(value);
		}

		private void RaiseSelectedChanged(EventArgs e)
		{
			_events.OnEvent(this, e);
		}

		public ListView()
		{
			_events = new EventHandlerList();
			Checkable = true;
			MultiSelectable = true;

			// Space toggles the check state of the highlighted row.
			KeyEvents.KeyDown += ListView_KeyDown;
		}

		private void ListView_KeyDown(object sender, KeyEventArgs args)
		{
			if (args.KeyData != AxKeys.Space)
			{
				return;
			}

			// Keys already handled elsewhere, or pressed while editing, are left alone.
			if (args.Handled || IsEditing())
			{
				return;
			}

			ToggleSelectedItems();
			// Marking the key handled stops later handlers from acting on the same Space press.
			args.Handled = true;
		}

		public bool Checkable
		{
			get { return _checkable; }
			set { _checkable = value; }
		}

		public bool MultiSelectable
		{
			get { return _multiSelectable; }
			set
			{
				if (_multiSelectable != value)
				{
					_multiSelectable = value;
					// Turning multi-select off trims the existing selection down to a single item.
					MarkSelectedItem();
				}
			}
		}

		public List<ListItem> ListItems
		{
			get { return _listItems; }
			set
			{
				SuspendLayout(true);
				foreach (GuiListViewItem item in Items.ToList())
				{
					TaskListViewItem taskItem = item as TaskListViewItem;
					if (taskItem != null)
					{
						// Detaches the old rows before they are cleared, so discarded rows no
						// longer call back into this control.
						taskItem.SelectedChanged -= taskItem_SelectedChanged;
					}
				}

				ClearItems();

				if (value != null)
				{
					if (Checkable)
					{
						foreach (ListItem item in value)
						{
							TaskListViewItem uiTaskItem = CreateUiTaskItem(item);
							Items.Add(uiTaskItem);
						}
					}
					else
					{
						foreach (ListItem item in value)
						{
							// These rows have no checkbox and no SelectedChanged subscription, so
							// their selection is not copied into the ListItem.
							Items.Add(new SimpleListViewItem(item.Name, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
						}
					}

					_listItems = value;
				}
				else
				{
					// A null value becomes an empty list, so the members that index or iterate it
					// need no null check.
					_listItems = new List<ListItem>();
				}

				MarkSelectedItem();
				ResumeLayout();
			}
		}

		public ControlSize ItemSize
		{
			get { return _itemSize; }
			set
			{
				if (_itemSize != value)
				{
					_itemSize = value;
				}
			}
		}

		private TaskListViewItem CreateUiTaskItem(ListItem item)
		{
			var uiItem = new TaskListViewItem(item);
			uiItem.StringTrimming = AxStringTrimming.EllipsisCharacter;
			uiItem.ShowCheckBox = true;
			// ItemSize is read only when a row is created; changing it later does not resize
			// existing rows.
			uiItem.ControlSize =  ItemSize;
			uiItem.SelectedChanged += taskItem_SelectedChanged;
			return uiItem;
		}

		private void MarkSelectedItem()
		{
			// Keeps only the first selected row in list order. For example, if rows 1 and 3 are
			// selected, row 3 is cleared.
			if (!MultiSelectable)
			{
				// Find the first selected item...unselect the items after it
				TaskListViewItem found = null;
				foreach (TaskListViewItem uiItem in Items)
				{
					if (uiItem.Selected)
					{
						found = uiItem;
						break;
					}
				}

				foreach (TaskListViewItem uiItem in Items)
				{
					if (uiItem != found)
					{
						uiItem.Selected = false;
					}
				}
			}
		}

		public ListItem SelectedItem
		{
			get
			{
				if (SelectedIndex != -1)
				{
					// SelectedIndex is the highlighted row, mapped through the parallel list; the
					// item is returned whether or not it is checked.
					return _listItems[SelectedIndex];
				}

				return null;
			}
		}

		private void taskItem_SelectedChanged(object sender, EventArgs e)
		{
			TaskListViewItem uiItem = (TaskListViewItem)sender;
			// In single-select mode, checking a row clears every other row; unchecking one leaves
			// the others as they are.
			if (!MultiSelectable && uiItem.Selected)
			{
				// Only one item can be selected at a time, unselect other items
				foreach (TaskListViewItem uiTaskItem in Items)
				{
					if (uiTaskItem != uiItem)
					{
						uiTaskItem.Selected = false;
					}
				}
			}

			// Mark the selected item
			_listItems[IndexOf(uiItem)].Selected = uiItem.Selected;

			RaiseSelectedChanged(EventArgs.Empty);
		}

		public void InsertItem(ListItem listItem)
		{
			// Appends at the end.
			InsertItem(ListItems.Count, listItem);
		}

		public void InsertItem(int index, ListItem listItem)
		{
			TaskListViewItem item = CreateUiTaskItem(listItem);
			// Inserts the row first and then the data at the same index.
			base.InsertItem(index, item);
			_listItems.Insert(index, listItem);
		}

		public static void PreSelectedItemChanged(object sender)
		{
		}

		public override void RemoveItem(GuiListViewItem uiItem)
		{
			// The index must be read before the base removal, because afterwards the row is no
			// longer in Items.
			_listItems.RemoveAt(IndexOf(uiItem));
			base.RemoveItem(uiItem);
		}

		protected override void MoveSelectedItem(int offset)
		{
			int previousPosition = SelectedIndex;
			if (previousPosition < 0)
			{
				return;
			}

			var moveMore = previousPosition + offset;
			// A move that would go past either end is ignored. For example, selected index 0 with
			// offset -1 gives -1 and returns.
			if (moveMore <= -1 || moveMore >= Items.Count)
			{
				return;
			}

			GuiListViewItem uiTaskItem = base.SelectedItem;
			base.RemoveItem(uiTaskItem);
			base.InsertItem(moveMore, uiTaskItem);
			// Keeps the highlight on the moved row.
			SelectedIndex = moveMore;

			ListItem task = _listItems[previousPosition];
			_listItems.RemoveAt(previousPosition);
			_listItems.Insert(moveMore, task);
		}

		protected override void MoveSelectedItemsTo(int targetIndex)
		{
			if (Selected.IsEmpty())
			{
				return;
			}

			using (SuspendPublishingEvent(true))
			{
				List<int> selectedIndices = Selected.ToList();
				// Descending order matters: each item is inserted at the same position, in front
				// of the previous one, so they end up in ascending original order.
				selectedIndices.Reverse();

				// Removing the selected items that lie before the target shifts the target left.
				// For example, selection {1,4} with target 3: one index is below 3, so position is
				// 2, and the result is item1 then item4 at indices 2 and 3.
				var position = targetIndex - selectedIndices.Count(index => index < targetIndex);

				var uiItems = selectedIndices.Select(i => Items[i]).ToList();
				var taskItems = selectedIndices.Select(i => _listItems[i]).ToList();
				foreach (var uiItem in uiItems)
				{
					base.RemoveItem(uiItem);
				}

				foreach (var taskItem in taskItems)
				{
					_listItems.Remove(taskItem);
				}

				foreach (var uiItem in uiItems)
				{
					base.InsertItem(position, uiItem);
				}

				foreach (var taskItem in taskItems)
				{
					_listItems.Insert(position, taskItem);
				}

				// Marks the moved block as dirty; this relies on the selection count being
				// unchanged by the move.
				MarkItemStateDirty(position, position + Selected.Count - 1);
				OnSelectedChanged(EventArgs.Empty);
			}
		}

		/// <summary>Toggles the selection state of the highlighted item.</summary>
		public void ToggleSelectedItems()
		{
			// A checkable row is toggled through its UI item, and the handler then updates the
			// data and raises the event. Otherwise only the ListItem flag flips, with no event.
			if (Checkable)
			{
				var uiItem = (TaskListViewItem)base.SelectedItem;
				if (uiItem != null)
				{
					uiItem.Selected = !uiItem.Selected;
				}

				return;
			}

			int listIndex = SelectedIndex;
			if (listIndex > -1 && listIndex < _listItems.Count)
			{
				var item = _listItems[listIndex];
				item.Selected = !item.Selected;
			}
		}

		public void SelectAllItems()
		{
			// Each assignment goes through taskItem_SelectedChanged, so SelectedChanged is raised
			// once per row.
			foreach (TaskListViewItem item in Items)
			{
				item.Selected = true;
			}
		}

		public void DeselectAllItems()
		{
			foreach (TaskListViewItem item in Items)
			{
				item.Selected = false;
			}
		}

		public bool IsAllItemsSelected()
		{
			// Reads the data flags; an empty list gives true.
			foreach (ListItem item in ListItems)
			{
				if (!item.Selected)
				{
					return false;
				}
			}


			return true;
		}

		/// <summary>Gets all the selected item(s).</summary>
		public IEnumerable<ListItem> SelectedItems
		{
			get
			{
				// Lazy: the flags are read when the result is enumerated, not when the property is
				// accessed.
				foreach (ListItem item in ListItems)
				{
					if (item.Selected)
					{
						yield return item;
					}
				}
			}
		}

		public void RenameItemAt(ListItem item, string text)
		{
			// Finds the row by the item's position in the parallel list; only the row text
			// changes, not the ListItem.
			var index = ListItems.IndexOf(item);
			Items[index].Text = text;
		}
	}
}
