/*
 * Maps grid elements to (row, column) positions, where row -1 means the column-header row, and
 * reads, writes and restyles cells by those positions. Header cells are kUX3 items in lUKQ, and
 * data cells are containers in the rows of cUSV() whose first child is a label or a horizontal
 * panel wrapping one. UUZY paints the selection held in VUKo onto cells and headers. It first
 * repaints the previous snapshot in dUlA, then paints the current selection, then stores a new
 * snapshot. Between mUZB and disposing its result, UUZY calls only set a pending flag. The event
 * add/remove pairs and forwarding handlers pass events on to subscribers of AUlM and CUlq.
 */
using B148;
using eVaz;
using hOM0;
using lLQ0;
using MU4H;
using MV8j;
using nUd5;
using P14K;
using qUXb;
using rVaK;
using vUEa;
using WUWq;
using XOFN;
using YOL6;
using YVS5;
using zVPW;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace hUXG
{
	public abstract partial class TUXY<kUX3> : GridDefinition where kUX3 : TOLR, EUXj
	{
		/// <summary>
		/// Returns (-1, -1) for null. A header gives (-1, its index in lUKQ). Any other element is
		/// located through its parent: the parent's position in the rows gives the row, and the
		/// element's index within the parent gives the column.
		/// </summary>
		public ValueTypes.ValuePair<int, int> GUZi(YOFg a)
		{
			ValueTypes.ValuePair<int, int> position = new ValueTypes.ValuePair<int, int>(-1, -1);
			kUX3 header = a as kUX3;
			if (header != null)
			{
				position.First = -1;
				position.Second = lUKQ.vOFK(header);
			}
			else if (a != null)
			{
				// When CUSA() holds, a label sits one level deeper, so it steps up once to reach
				// the cell before taking the parent.
				if (a is yUdP && CUSA())
				{
					a = a.vO9I();
				}
				YOFg parent = a.vO9I();
				position.First = UUZk(parent);
				position.Second = parent.vOFK(a);
			}
			return position;
		}

		/// <summary>
		/// dUlU is set when a repaint was asked for while painting was suspended.
		/// </summary>
		[SpecialName]
		private bool iUuY()
		{
			return dUlU;
		}

		[SpecialName]
		private void bUu3(bool a)
		{
			dUlU = a;
		}

		/// <summary>
		/// gUlO is true while painting is suspended by mUZB.
		/// </summary>
		[SpecialName]
		private bool sUuE()
		{
			return gUlO;
		}

		[SpecialName]
		private void fUuw(bool a)
		{
			gUlO = a;
		}

		/// <summary>
		/// Returns null if painting is already suspended, so only the outermost caller gets a
		/// disposable. That disposable is tied to a callback on yUSr.
		/// </summary>
		public IDisposable mUZB()
		{
			if (sUuE())
			{
				return null;
			}
			fUuw(true);
			bUu3(false);
			dVSP result = new dVSP(new dVau(yUSr), null);
			return result;
		}

		[SpecialName]
		private static string eUud()
		{
			return ELQe.ULf1(29872);
		}

		/// <summary>
		/// Clearing the old snapshot before painting the current selection keeps the reset style
		/// from overwriting cells that are still selected.
		/// </summary>
		protected void UUZY()
		{
			if (sUuE())
			{
				bUu3(true);
				return;
			}
			this.JUZ3(this.dUlA, TUXY<kUX3>.eUud(), TUXY<kUX3>.eUud(), TUXY<kUX3>.eUud());
			this.JUZ3(VUKo, this.hLlI(), this.uLlc(), this.nLlV());
			this.dUlA = this.VUKo.dMJG();
		}

		[SpecialName]
		protected virtual bool jLlN()
		{
			return false;
		}

		/// <summary>
		/// Applies style b to selected cells. When jLlN() is true, it also gives row and column
		/// headers style d if their whole line is selected, or c if only part of it is. The count
		/// excludes the trailing extra column when aUSG() holds.
		/// </summary>
		private void JUZ3(KMJB a, string b, string c, string d)
		{
			int columnCount = mVap.Count(this.Columns) - (this.aUSG() ? 1 : 0);
			PVPe<int> selectedColumns = new PVPe<int>(columnCount);
			PVPe<int> unselectedColumns = new PVPe<int>(columnCount);
			PVPe<int> headerColumns = new PVPe<int>(columnCount);
			int rowStart;
			int columnStart;
			int rowCount;
			int columnSpan;
			var selection = a.OMJm(out rowStart, out columnStart, out rowCount, out columnSpan);
			bool allColumns = (columnStart == 0) && (columnSpan == columnCount);
			// Counts all rows only when the range starts at the header row (-1) and covers it plus
			// every data row. For example, with 4 data rows, rowStart -1 and rowCount 5 qualify.
			bool allRows = (rowStart == -1) && (rowCount == (this.cUSV().gU6K() + 1));
			for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
			{
				bool rowFullySelected = true;
				bool rowHasSelection = false;
				int row = rowIndex + rowStart;
				bool isHeaderRow = row == -1;
				YOFg rowItem = !isHeaderRow ? this.cUSV().DU5J.mOFa(row).mOFa(0) : null;
				for (int columnIndex = 0; columnIndex < columnSpan; columnIndex++)
				{
					int column = columnIndex + columnStart;
					if (selection[rowIndex, columnIndex])
					{
						selectedColumns.Add(columnIndex);
						if (isHeaderRow)
						{
							if (!this.jLlN())
							{
								this.zUZE(column, b, true);
							}
							else
							{
								headerColumns.Add(columnIndex);
							}
						}
						else
						{
							rowHasSelection = true;
							YOFg cell = rowItem.mOFa(column);
							cell.DLlo(b);
							cell.COF6(false, false);
						}
					}
					else
					{
						// Gathers unselected columns across all rows, so one gap in any row keeps
						// that column's header from style d.
						unselectedColumns.Add(columnIndex);
						rowFullySelected = false;
					}
				}
				if (this.jLlN())
				{
					if (rowFullySelected && allColumns)
					{
						this.UUZG(row, d);
					}
					else if (rowHasSelection)
					{
						this.UUZG(row, c);
					}
				}
			}
			// Without jLlN(), the header cells were already styled inside the loop and there are
			// no row or column header states.
			if (!this.jLlN())
			{
				return;
			}
			for (int columnIndex = 0; columnIndex < columnSpan; columnIndex++)
			{
				int column = columnIndex + columnStart;
				if (allRows && !unselectedColumns.Contains(columnIndex))
				{
					this.zUZE(column, d, true);
				}
				else if (headerColumns.Contains(columnIndex))
				{
					this.zUZE(column, b, true);
				}
				else if (selectedColumns.Contains(columnIndex))
				{
					this.zUZE(column, c, false);
				}
			}
		}

		/// <summary>
		/// Skips the header row (-1) and rows past the end of tUKW.
		/// </summary>
		private void UUZG(int a, string b)
		{
			if (a < 0)
			{
				return;
			}
			if (a < this.tUKW.SOFl())
			{
				YOFg rowHeader = this.tUKW.mOFa(a);
				rowHeader.DLlo(b);
				rowHeader.COF6(false, false);
			}
		}

		/// <summary>
		/// The secondary header row qUKf is restyled only when hLlA() and c are both true. Partly
		/// selected columns pass false.
		/// </summary>
		private void zUZE(int a, string b, bool c)
		{
			YOFg header = this.lUKQ.mOFa(a);
			header.DLlo(b);
			header.COF6(false, false);
			if (this.hLlA() && c)
			{
				YOFg secondHeader = this.qUKf.mOFa(a);
				secondHeader.DLlo(b);
				secondHeader.COF6(false, false);
			}
		}

		/// <summary>
		/// Row -1 addresses the header row. Any index out of range yields null rather than
		/// throwing.
		/// </summary>
		public YOFg eUZw(int a, int b)
		{
			if (a == -1)
			{
				if (b < 0)
				{
					return null;
				}
				if (b >= this.lUKQ.SOFl())
				{
					return null;
				}
				return this.lUKQ.mOFa(b);
			}
			if (a < 0)
			{
				return null;
			}
			if (a >= this.cUSV().gU6K())
			{
				return null;
			}
			YOFg row = eVaz.mVap.yVRs<YOFg>(this.cUSV(), a);
			if (b < 0)
			{
				return null;
			}
			if (b >= row.SOFl())
			{
				return null;
			}
			return row.mOFa(b);
		}

		/// <summary>
		/// Returns "" for a missing cell, for a cell with no label, and, when zUSB() holds, for
		/// italic text. The label is looked for at child 0 or inside a panel at child 0.
		/// </summary>
		public string sUZt(int a, int b)
		{
			YOFg cell = this.eUZw(a, b);
			if (cell == null)
			{
				return "";
			}
			kUX3 header = cell as kUX3;
			if (header != null)
			{
				if (this.zUSB() && ((YOFg)header).Font.Italic)
				{
					return "";
				}
				return ((YOFg)header).Text;
			}
			vUEa.oUEl container = (vUEa.oUEl)cell;
			yUdP label = container.mOFa(0) as yUdP;
			if (label == null)
			{
				hOM0.wOMe panel = container.mOFa(0) as hOM0.wOMe;
				if (panel != null)
				{
					label = panel.mOFa(0) as yUdP;
				}
			}
			if (label == null)
			{
				return "";
			}
			if (this.zUSB() && label.Font.Italic)
			{
				return "";
			}
			return label.Text;
		}

		public void eUZd(int a, int b, string c)
		{
			YOFg cell = this.eUZw(a, b);
			if (cell == null)
			{
				return;
			}
			kUX3 header = cell as kUX3;
			if (header != null)
			{
				((YOFg)header).Text = c;
				return;
			}
			vUEa.oUEl container = (vUEa.oUEl)cell;
			// Skips a leading IU49 child, so the label or panel is taken from index 1.
			int index = (container.mOFa(0) is MU4H.IU49) ? 1 : 0;
			yUdP label = container.mOFa(index) as yUdP;
			if (label != null)
			{
				label.Text = c;
				return;
			}
			hOM0.wOMe panel = container.mOFa(index) as hOM0.wOMe;
			if (panel == null)
			{
				return;
			}
			label = panel.mOFa(0) as yUdP;
			if (label == null)
			{
				return;
			}
			label.Text = c;
		}

		/// <summary>
		/// Wraps the cell's label in a horizontal panel and appends c after it. The label shrinks
		/// by c's width, but not below 0; for example, 120 - 30 gives 90. Any earlier wrapping is
		/// undone first.
		/// </summary>
		protected void GUZm(int a, int b, YOFg c)
		{
			int columnCount = this.lUKQ.SOFl();
			if (this.aUSG())
			{
				columnCount--;
			}
			if (a < 0)
			{
				return;
			}
			if (b < 0)
			{
				return;
			}
			if (a >= cUSV().gU6K())
			{
				return;
			}
			if (b >= columnCount)
			{
				return;
			}
			vUEa.oUEl cell = eVaz.mVap.yVRs<YOFg>(cUSV(), a).mOFa(b) as vUEa.oUEl;
			if (cell.mOFa(0) is hOM0.wOMe)
			{
				yUZh(a, b);
			}
			yUdP label = cell.mOFa(0) as yUdP;
			hOM0.wOMe panel = new hOM0.wOMe(true, 0.0, true, null);
			panel.Vertical = false;
			label.RO9Q(System.Math.Max(label.AO9o() - c.AO9o(), 0.0));
			cell.ALWB(label);
			panel.vOFS(label, true);
			cell.jOFu(0, panel, true);
			c.EO9n(panel.yO9v());
			panel.vOFS(c, true);
		}

		/// <summary>
		/// Reverses GUZm. The label goes back to the cell at full cell width, less nUK7.Width when
		/// CUSA() holds. The panel is disposed only after the label has been moved out.
		/// </summary>
		protected void yUZh(int a, int b)
		{
			int columnCount = this.lUKQ.SOFl();
			if (this.aUSG())
			{
				columnCount--;
			}
			if (a < 0)
			{
				return;
			}
			if (b < 0)
			{
				return;
			}
			if (a >= this.cUSV().gU6K())
			{
				return;
			}
			if (b >= columnCount)
			{
				return;
			}
			YOFg cell = eVaz.mVap.yVRs<YOFg>(this.cUSV(), a).mOFa(b);
			hOM0.wOMe panel = cell.mOFa(0) as hOM0.wOMe;
			if (panel == null)
			{
				return;
			}
			YOFg label = panel.mOFa(0);
			cell.ALWB(panel);
			label.RO9Q(cell.AO9o() - (this.CUSA() ? TUXY<kUX3>.nUK7.Width : 0.0));
			cell.jOFu(0, label, true);
			panel.Dispose();
		}

		/// <summary>
		/// Returns the element GUZm appended (panel child 1), or null if the cell is not wrapped.
		/// </summary>
		public YOFg SUZo(int a, int b)
		{
			int columnCount = this.lUKQ.SOFl();
			if (this.aUSG())
			{
				columnCount--;
			}
			if (a < 0)
			{
				return null;
			}
			if (b < 0)
			{
				return null;
			}
			if (a >= this.cUSV().gU6K())
			{
				return null;
			}
			if (b >= columnCount)
			{
				return null;
			}
			hOM0.wOMe panel = eVaz.mVap.yVRs<YOFg>(this.cUSV(), a).mOFa(b).mOFa(0) as hOM0.wOMe;
			if (panel == null)
			{
				return null;
			}
			if (panel.SOFl() > 1)
			{
				return panel.mOFa(1);
			}
			return null;
		}

		public bool[,] mUZQ(out int a, out int b, out int c, out int d)
		{
			return this.VUKo.OMJm(out a, out b, out c, out d);
		}

		public List<int> CUZf()
		{
			return this.VUKo.fMJo();
		}

		public List<int> vUZv()
		{
			return this.VUKo.DMJQ();
		}

		/// <summary>
		/// Converts grid coordinates into offsets within the selection rectangle. For example, with
		/// rowStart -1, row 2 becomes index 3. Anything outside the rectangle is false.
		/// </summary>
		public bool AUZn(int a, int b)
		{
			int rowStart;
			int columnStart;
			int rowCount;
			int columnSpan;
			var selection = this.VUKo.OMJm(out rowStart, out columnStart, out rowCount, out columnSpan);
			if (a < rowStart)
			{
				return false;
			}
			if (a >= rowStart + rowCount)
			{
				return false;
			}
			if (b < columnStart)
			{
				return false;
			}
			if (b >= columnStart + columnSpan)
			{
				return false;
			}
			a -= rowStart;
			b -= columnStart;
			return selection[a, b];
		}

		[SpecialName]
		public void YUKF(EventHandler a)
		{
			this.AUlM.Add(a, true);
		}

		[SpecialName]
		public void EUKs(EventHandler a)
		{
			this.AUlM.Remove(a);
		}

		[SpecialName]
		public void vUKH(EventHandler<o14S<YOFg>> a)
		{
			this.CUlq.Add(a, true);
		}

		[SpecialName]
		public void bUKT(EventHandler<o14S<YOFg>> a)
		{
			this.CUlq.Remove(a);
		}

		private void eUZe(EventArgs a)
		{
			this.AUlM.Raise(this, a);
		}

		private void mUZ0(o14S<YOFg> a)
		{
			this.CUlq.Raise(this, a);
		}

		private void kUZW(object a, EventArgs b)
		{
			this.eUZe(b);
		}

		/// <summary>
		/// Reacts only when CUSA() holds.
		/// </summary>
		private void XUZX(object a, r144 b)
		{
			if (this.CUSA())
			{
				this.DUXP();
			}
		}

		private void GUZZ(object a, o14S<YOFg> b)
		{
			this.mUZ0(b);
		}

		/// <summary>
		/// Each call runs a step on the row source, then one on this control.
		/// </summary>
		public void qUZS()
		{
			this.cUSV().dU6k();
			this.cOFv(true);
		}

		public void LUZu()
		{
			this.cUSV().dU67();
			this.rOFn();
		}
	}
}
