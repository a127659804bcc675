/*
 * Exposes a public list-style API over an inner control returned by cUSV(), which is re-fetched on
 * each call. Item access, count, selection, shortcut keys, the primary and secondary actions and
 * the layout flags all pass straight through to that control or its DU5J part. The four public
 * events keep their subscribers in handler collections, and private forwarding handlers raise
 * them. Text passed to gLp4 is pushed down to the inner control and to two child parts. The nested
 * ColumnInfo type keeps per-column state and keeps its header in step with whether a sorter is
 * set.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;

namespace hUXG
{
	public abstract partial class TUXY<kUX3> : WUWq.GridDefinition where kUX3 : YOL6.TOLR, qUXb.EUXj
	{
		/// <summary>
		/// Sets up the shared static values once, before first use of this generic type. nUK7 is a
		/// fixed 10 by 6 box.
		/// </summary>
		static TUXY()
		{
			rUKa = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(404316));
			dUKk = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(87706));
			nUK7 = new BAW8.BoundingBox(10.0, 6.0);
		}

		public bool IsLocked
		{
			get
			{
				// Returns true when zOHg() holds; only otherwise does it ask the inner control.
				if (this.zOHg())
				{
					return true;
				}
				return this.cUSV().nUPX();
			}
		}

		public IEnumerable<hOM0.wOMe> Items
		{
			get
			{
				// This is lazy, so each enumeration reads the inner collection as it is at that
				// moment.
				foreach (XOFN.YOFg item in this.cUSV().DU5J.hUCQ())
				{
					yield return (hOM0.wOMe)item;
				}
			}
		}

		public void Clear()
		{
			// dUlA and VUKo are reset on every call. The inner clear, tUKW.jLpp() and sUZc() run
			// only when the count is nonzero, so clearing an empty list skips them.
			this.dUlA = new KMJB();
			this.VUKo.iMJE();
			if (this.cUSV().gU6K() != 0)
			{
				this.cUSV().gU6a();
				this.tUKW.jLpp();
				this.sUZc();
			}
		}

		public int GetCount()
		{
			return this.cUSV().gU6K();
		}

		public hOM0.wOMe GetItem(int index)
		{
			return (hOM0.wOMe)eVaz.mVap.yVRs<XOFN.YOFg>(this.cUSV(), index);
		}

		public int IndexOf(XOFN.YOFg item)
		{
			return this.cUSV().DU5J.CUDf(item);
		}

		public hOM0.wOMe SelectedItem
		{
			get
			{
				return (hOM0.wOMe)this.cUSV().FUPi();
			}
			set
			{
				this.cUSV().kUPB(value);
			}
		}

		public IEnumerable<hOM0.wOMe> ItemsSnapshot
		{
			get
			{
				// Copies the items into a new list, so the caller gets a fixed copy that later
				// changes to the inner collection do not reach.
				List<hOM0.wOMe> list = new List<hOM0.wOMe>();
				using (IEnumerator<XOFN.YOFg> enumerator = this.cUSV().DU5J.hUCQ().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						XOFN.YOFg yofg = enumerator.Current;
						list.Add((hOM0.wOMe)yofg);
					}
				}
				return list;
			}
		}

		public void RefreshItems()
		{
			this.cUSV().AU6l(false, false);
		}

		public void ApplySelection()
		{
			// When CUSA() holds, a non-null HUuA() item is passed to KOsx, unless zLXd() holds.
			// Its XObJ string is then copied onto the first element of item.mOsB(). In every other
			// case, the inner control's QU6P gets null.
			if (this.CUSA())
			{
				XOFN.YOFg item = this.HUuA();
				if (item != null && !this.zLXd())
				{
					this.KOsx(item, null);
					global::Prototype.Library.Core.ControlExtensions.SetValue<string>(eVaz.mVap.First<XOFN.YOFg>(item.mOsB()), XOFN.YOFg.XObJ, global::Prototype.Library.Core.ControlExtensions.GetValue<string>(item, XOFN.YOFg.XObJ));
				}
			}
			else
			{
				this.cUSV().QU6P(null);
			}
		}

		public IEnumerable<AxKeys> ShortcutKeys
		{
			get
			{
				return this.cUSV().DU5J.vUCU();
			}
			set
			{
				this.cUSV().DU5J.OUCO(value);
			}
		}

		public IEnumerable<AxKeys> AlternateShortcutKeys
		{
			get
			{
				return this.cUSV().DU5J.qUCM();
			}
			set
			{
				this.cUSV().DU5J.qUCq(value);
			}
		}

		public void PerformPrimaryAction()
		{
			this.cUSV().qUPc();
		}

		public void PerformSecondaryAction()
		{
			this.cUSV().oUPV();
		}

		/// <summary>
		/// These private handlers only forward to the matching On* method, which raises the public
		/// event.
		/// </summary>
		private void HandleSelectionChanged(object sender, EventArgs e)
		{
			this.OnSelectionChanged(e);
		}

		private void HandleItemActivated(object sender, EventArgs e)
		{
			this.OnItemActivated(e);
		}

		private void HandleItemsReordered(object sender, EventArgs e)
		{
			this.OnItemsReordered(e);
		}

		private void HandleColumnsChanged(object sender, EventArgs e)
		{
			this.OnColumnsChanged(e);
		}

		public event EventHandler SelectionChanged
		{
			add
			{
				// The same pattern is used for all four events: subscribers go into a handler
				// collection with a true flag, and Raise calls them with this object as the
				// sender.
				this.IUlL.Add(value, true);
			}
			remove
			{
				this.IUlL.Remove(value);
			}
		}

		private void OnSelectionChanged(EventArgs e)
		{
			this.IUlL.Raise(this, e);
		}

		public event EventHandler ItemActivated
		{
			add
			{
				this.zUlF.Add(value, true);
			}
			remove
			{
				this.zUlF.Remove(value);
			}
		}

		private void OnItemActivated(EventArgs e)
		{
			this.zUlF.Raise(this, e);
		}

		public event EventHandler ItemsReordered
		{
			add
			{
				this.iUls.Add(value, true);
			}
			remove
			{
				this.iUls.Remove(value);
			}
		}

		private void OnItemsReordered(EventArgs e)
		{
			this.iUls.Raise(this, e);
		}

		public event EventHandler ColumnsChanged
		{
			add
			{
				this.LUl9.Add(value, true);
			}
			remove
			{
				this.LUl9.Remove(value);
			}
		}

		private void OnColumnsChanged(EventArgs e)
		{
			this.LUl9.Raise(this, e);
		}

		public bool MultiSelect
		{
			get
			{
				return this.cUSV().iU5O();
			}
			set
			{
				this.cUSV().UU5A(value);
			}
		}

		public bool ShowHeader
		{
			get
			{
				return this.cUSV().GU5q();
			}
			set
			{
				this.cUSV().lU5L(value);
			}
		}

		public bool AllowReorder
		{
			get
			{
				return this.cUSV().TU5s();
			}
			set
			{
				this.cUSV().xU59(value);
			}
		}

		public bool AllowResize
		{
			get
			{
				return this.cUSV().kU5T();
			}
			set
			{
				this.cUSV().iU5j(value);
			}
		}

		public bool KeepSelectionVisible
		{
			get
			{
				return this.cUSV().cU5i();
			}
			set
			{
				this.cUSV().WU5B(value);
			}
		}

		protected override void WLXH(EventArgs a)
		{
			base.WLXH(a);
			string text;
			// Picks one of two texts based on CO95() after the base handling, then applies it
			// through gLp4 so the children get it too.
			if (this.CO95())
			{
				text = lLQ0.ELQe.ULf1(143888);
			}
			else
			{
				text = lLQ0.ELQe.ULf1(30990);
			}
			this.gLp4(text);
		}

		public override void gLp4(string text)
		{
			// The base is updated first, then the inner control and the two children, each only if
			// it is non-null.
			base.gLp4(text);
			if (this.cUSV() != null)
			{
				this.cUSV().gLp4(text);
			}
			if (this.lUKQ != null)
			{
				this.lUKQ.gLp4(text);
			}
			if (this.wUKv != null)
			{
				this.wUKv.gLp4(text);
			}
		}

		public double BodyHeight
		{
			get
			{
				double ao = this.lUKQ.AO9o();
				// Adds 30 when aUSL() holds. For example, an AO9o() of 200 gives 230.
				return ao + ((!this.aUSL()) ? 0.0 : 30.0);
			}
		}

		public double TotalHeight
		{
			get
			{
				// Sums iLlx(), KUKn's height only when hLlA() holds, the inner WUz0 height and the
				// SUzF box height. For example, 20 + 25 + 100 + 6 gives 151.
				double num = this.iLlx();
				double num2 = num + (this.hLlA() ? this.KUKn.yO9v() : 0.0);
				global::Geometry.Size2D xmn = this.cUSV().WUz0();
				double num3 = num2 + xmn.Height;
				BAW8.BoundingBox oaw = this.cUSV().SUzF();
				return num3 + oaw.Height;
			}
		}

		private void SetUpdating(bool value)
		{
			this.eUKC = value;
		}

		private void RefreshAfterChange()
		{
			// xUSK(false) always runs first. sUZc() follows only when tUSa() holds.
			this.xUSK(false);
			if (this.tUSa())
			{
				this.sUZc();
			}
		}

		private void ApplyPendingState()
		{
			// fUuw(false) always runs first. UUZY() follows only when iUuY() holds.
			this.fUuw(false);
			if (this.iUuY())
			{
				this.UUZY();
			}
		}

		/// <summary>
		/// Holds one column's position, header, width, visibility and optional sorter. The header's
		/// sorted indicator follows whether a sorter is set.
		/// </summary>
		public class ColumnInfo
		{
			private int index;

			private kUX3 header;

			private double width;

			private bool visible;

			private SUl7.IUlk sorter;

			public int Index
			{
				get
				{
					return this.index;
				}
				set
				{
					this.index = value;
				}
			}

			public kUX3 Header
			{
				get
				{
					return this.header;
				}
				set
				{
					this.header = value;
					// Tells the new header whether the column is sorted right now.
					this.header.jLpz(this.IsSorted);
				}
			}

			public double Width
			{
				get
				{
					return this.width;
				}
				set
				{
					this.width = value;
				}
			}

			public bool Visible
			{
				get
				{
					return this.visible;
				}
				set
				{
					this.visible = value;
				}
			}

			public SUl7.IUlk Sorter
			{
				get
				{
					return this.sorter;
				}
				set
				{
					// The header is refreshed only when the sorter really changes and a header
					// exists.
					if (this.sorter != value)
					{
						this.sorter = value;
						if (this.Header != null)
						{
							this.Header.jLpz(this.IsSorted);
						}
					}
				}
			}

			public bool SortAscending
			{
				get
				{
					// With no sorter the getter reports false, and the setter does nothing.
					if (this.Sorter == null)
					{
						return false;
					}
					return this.Sorter.CUlD();
				}
				set
				{
					if (this.Sorter != null)
					{
						this.Sorter.lUlC(value);
					}
				}
			}

			public bool IsSorted
			{
				get
				{
					return this.Sorter != null;
				}
				set
				{
					SUl7.IUlk newSorter;
					// False clears the sorter. True always builds a new one, so a direction set
					// earlier through SortAscending is not carried over.
					if (!value)
					{
						newSorter = null;
					}
					else
					{
						// The sorter gets the Index value at this moment, so changing Index later
						// does not update it. Values are compared by their ToString() text under
						// the current culture.
						newSorter = new SUl7.IUlk(this.Index, (x, y) => string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture));
					}
					this.Sorter = newSorter;
				}
			}
		}

		private partial struct UM82
		{
			private int first;

			private int second;

			private int third;

			private int fourth;
		}
	}
}
