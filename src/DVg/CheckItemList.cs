/*
 * Keeps a list control's rows paired by index with a list of SelectableObject entries, so row i
 * always stands for entries[i]. Setting Entries rebuilds every row: checkable lists get XOw rows
 * wired to HandleItemSelectedChanged, others get plain MCy rows showing the entry name. When an
 * XOw row changes selection, the handler copies its state onto the matching entry and raises
 * SelectionChanged through a WeakEvent. Insert, remove and move operations edit rows and entries
 * at the same index to keep the pairing. When AllowMultipleSelection is false, only one row stays
 * selected.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Constants;
using H29;
using jryD;
using EventHelpers;
using Qw3;
using LOj;
using eCr;
using P7V;

namespace DVg
{
	public class CheckItemList : T2R
	{
		/// <summary>
		/// Parallel to the rows of ListData; most members index one list with a position taken from
		/// the other.
		/// </summary>
		private List<SelectableObject> entries;

		/// <summary>
		/// Handlers are held by a WeakEvent, and each one is added with a true flag.
		/// </summary>
		private readonly WeakEvent selectionChangedHandlers;

		private bool checkable;

		private bool allowMultipleSelection;

		private ControlSize itemSize;

		public event EventHandler SelectionChanged
		{
			add
			{
				this.selectionChangedHandlers.Add(value, true);
			}
			remove
			{
				this.selectionChangedHandlers.Remove(value);
			}
		}

		private void OnSelectionChanged(EventArgs e)
		{
			this.selectionChangedHandlers.Raise(this, e);
		}

		public CheckItemList()
		{
			this.selectionChangedHandlers = new WeakEvent();
			this.Checkable = true;
			// The field starts false, so this setter sees a change and calls
			// EnforceSingleSelection, which returns at once because multiple selection is now on.
			this.AllowMultipleSelection = true;
			this.ListData.KeyDown += new EventHandler<y7K>(this.HandleKeyDown);
		}

		/// <summary>
		/// Space toggles the focused row, unless sqFt() or HFdY() returns true; only a handled
		/// toggle calls CqFz(true).
		/// </summary>
		private void HandleKeyDown(object sender, y7K e)
		{
			bool flag = e.sqFb() != AxKeys.Space;
			if (flag)
			{
				return;
			}
			bool flag2 = e.sqFt();
			if (flag2)
			{
				return;
			}
			bool flag3 = this.HFdY();
			if (flag3)
			{
				return;
			}
			this.ToggleSelection();
			e.CqFz(true);
		}

		public bool Checkable
		{
			get
			{
				return this.checkable;
			}
			set
			{
				this.checkable = value;
			}
		}

		public bool AllowMultipleSelection
		{
			get
			{
				return this.allowMultipleSelection;
			}
			set
			{
				// Acts only on a real change; switching to false clears every selected row but the
				// first.
				bool flag = this.allowMultipleSelection == value;
				if (!flag)
				{
					this.allowMultipleSelection = value;
					this.EnforceSingleSelection();
				}
			}
		}

		public List<SelectableObject> Entries
		{
			get
			{
				return this.entries;
			}
			set
			{
				this.ListData.BeginUpdate(true);
				// Each old XOw row gets eqvB with the same handler CreateItem gave to eqvX, before
				// the rows are cleared.
				foreach (kwG item in FHt.jHD.c2ed<kwG>(this.Items))
				{
					XOw checkItem = item as XOw;
					if (checkItem != null)
					{
						checkItem.eqvB(new EventHandler(this.HandleItemSelectedChanged));
					}
				}
				this.ListData.ClearItems();
				// A null list becomes an empty one, so later loops over entries never see null.
				bool flag2 = value != null;
				if (flag2)
				{
					bool flag3 = this.Checkable;
					if (flag3)
					{
						foreach (SelectableObject item2 in value)
						{
							this.ListData.AddItem(this.CreateItem(item2));
						}
					}
					else
					{
						foreach (SelectableObject item3 in value)
						{
							// These MCy rows get no handler, so ToggleSelection flips the entry's
							// flag directly in this mode.
							this.ListData.AddItem(new MCy(item3.GetName(), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
						}
					}
					this.entries = value;
				}
				else
				{
					this.entries = new List<SelectableObject>();
				}
				// An incoming list with several selected rows is cut down to one when single
				// selection is on.
				this.EnforceSingleSelection();
				this.ListData.EndUpdate();
			}
		}

		public ControlSize ItemSize
		{
			get
			{
				return this.itemSize;
			}
			set
			{
				this.itemSize = value;
			}
		}

		private XOw CreateItem(SelectableObject a)
		{
			XOw xOw = new XOw(a);
			xOw.fqvU(AxStringTrimming.EllipsisCharacter);
			xOw.NqvH(true);
			xOw.Aqvp(this.ItemSize);
			xOw.eqvX(new EventHandler(this.HandleItemSelectedChanged));
			return xOw;
		}

		/// <summary>
		/// Two passes: find the first selected row, then deselect all others. For example, with
		/// rows 1 and 3 selected, row 3 is cleared; with none selected, every row is set false.
		/// </summary>
		private void EnforceSingleSelection()
		{
			bool flag = this.AllowMultipleSelection;
			if (!flag)
			{
				XOw xOw = null;
				foreach (kwG item in this.Items)
				{
					XOw xOw2 = (XOw)item;
					bool selected = xOw2.Selected;
					if (selected)
					{
						xOw = xOw2;
						break;
					}
				}
				foreach (kwG item2 in this.Items)
				{
					XOw xOw3 = (XOw)item2;
					bool flag2 = xOw3 != xOw;
					if (flag2)
					{
						xOw3.Selected = false;
					}
				}
			}
		}

		public SelectableObject SelectedEntry
		{
			get
			{
				// -1 means no focused row; otherwise the row index is used directly as an entries
				// index.
				return (this.ListData.SelectedIndex != -1) ? this.entries[this.ListData.SelectedIndex] : null;
			}
		}

		private void HandleItemSelectedChanged(object sender, EventArgs e)
		{
			XOw xOw = (XOw)sender;
			bool flag = !this.AllowMultipleSelection && xOw.Selected;
			if (flag)
			{
				foreach (kwG item in this.Items)
				{
					XOw xOw2 = (XOw)item;
					bool flag2 = xOw2 == xOw;
					if (!flag2)
					{
						xOw2.Selected = false;
					}
				}
			}
			// The row's position gives its entry, so this relies on rows and entries staying
			// aligned.
			this.entries[this.ListData.IndexOf(xOw)].Selected = xOw.Selected;
			this.OnSelectionChanged(EventArgs.Empty);
		}

		public void AddEntry(SelectableObject a)
		{
			this.InsertEntry(this.ListData.GetItemCount(), a);
		}

		public void InsertEntry(int a, SelectableObject b)
		{
			XOw xOw = this.CreateItem(b);
			this.ListData.InsertItem(a, xOw);
			this.entries.Insert(a, b);
		}

		public static void Ignore(object a)
		{
		}

		public override void RemoveItem(kwG a)
		{
			// The index is read before the row is removed, while IndexOf can still find it.
			this.entries.RemoveAt(this.ListData.IndexOf(a));
			this.ListData.RemoveItem(a);
		}

		/// <summary>
		/// a is an offset; with the selection at 2 and a = -1 the row moves to 1. No selection, or
		/// a target out of range, does nothing. base.RemoveItem is used so this override does not
		/// also drop the entry.
		/// </summary>
		protected override void MoveSelectedItem(int a)
		{
			int num = this.ListData.SelectedIndex;
			bool flag = num < 0;
			if (!flag)
			{
				int num2 = num + a;
				bool flag2 = num2 < 0 || num2 >= this.ListData.GetItemCount();
				if (!flag2)
				{
					kwG item = this.ListData.SelectedItem;
					base.RemoveItem(item);
					this.ListData.InsertItem(num2, item);
					this.ListData.SelectedIndex = num2;
					SelectableObject item2 = this.entries[num];
					this.entries.RemoveAt(num);
					this.entries.Insert(num2, item2);
				}
			}
		}

		protected override void MoveSelectedItemsTo(int a)
		{
			int targetIndex = a;
			bool flag = FHt.jHD.IsEmpty(this.ListData);
			if (!flag)
			{
				using (this.cYUy(true))
				{
					List<int> list = FHt.jHD.N2eA<int>(this.ListData.selectedIndices);
					// Reversing the indices makes repeated insertion at num leave the moved rows
					// in their selectedIndices order.
					list.Reverse();
					// The target shifts up by one for each moved row above it: with rows 1 and 3
					// moved to 5, num = 5 - 2 = 3.
					int num = targetIndex - FHt.jHD.Count<int>(list, index => index < targetIndex);
					List<kwG> list2 = FHt.jHD.c2ed<kwG>(FHt.jHD.Select<int, kwG>(list, i => this.ListData.GetItem(i)));
					List<SelectableObject> list3 = FHt.jHD.c2ed<SelectableObject>(FHt.jHD.Select<int, SelectableObject>(list, i => this.entries[i]));
					foreach (kwG b in list2)
					{
						this.ListData.RemoveItem(b);
					}
					foreach (SelectableObject a2 in list3)
					{
						this.entries.Remove(a2);
					}
					foreach (kwG b2 in list2)
					{
						this.ListData.InsertItem(num, b2);
					}
					foreach (SelectableObject a3 in list3)
					{
						this.entries.Insert(num, a3);
					}
					// Selects the moved block, from num to num + count - 1.
					this.SelectItemRange(num, num + this.SelectedIndices.Count - 1);
					this.OnItemsMoved(EventArgs.Empty);
				}
			}
		}

		public void ToggleSelection()
		{
			// Without check rows the entry is flipped directly; with them the XOw row is flipped,
			// and its handler updates the entry.
			bool flag = !this.Checkable;
			if (flag)
			{
				int num = this.ListData.SelectedIndex;
				bool flag2 = num >= 0 && num < this.entries.Count;
				if (flag2)
				{
					SelectableObject vryI = this.entries[num];
					vryI.Selected = !vryI.Selected;
				}
			}
			else
			{
				XOw xOw = (XOw)this.ListData.SelectedItem;
				bool flag3 = xOw == null;
				if (flag3)
				{
					return;
				}
				xOw.Selected = !xOw.Selected;
			}
		}

		public void SelectAll()
		{
			foreach (kwG item in this.Items)
			{
				((XOw)item).Selected = true;
			}
		}

		public void DeselectAll()
		{
			foreach (kwG item in this.Items)
			{
				((XOw)item).Selected = false;
			}
		}

		/// <summary>
		/// Reads entries, not rows, and returns true for an empty list.
		/// </summary>
		public bool AreAllSelected()
		{
			foreach (SelectableObject vryI in this.entries)
			{
				bool flag = !vryI.Selected;
				if (flag)
				{
					return false;
				}
			}
			return true;
		}

		public IEnumerable<SelectableObject> SelectedEntries
		{
			// Evaluated lazily, so it reflects the selection at enumeration time.
			get
			{
				foreach (SelectableObject vryI in this.entries)
				{
					if (vryI.Selected)
					{
						yield return vryI;
					}
				}
			}
		}

		public void SetEntryText(SelectableObject a, string b)
		{
			// The entry's position in entries picks the row whose text is set.
			int num = this.entries.IndexOf(a);
			this.ListData.GetItem(num).FF7y(b);
		}
	}
}
