using System;
using System.Collections;
using System.Collections.Generic;
namespace MC3
{
	///<summary>
	///
	///Grid container. It calculates the sizes and then the positions of its rows and columns, and keeps its controls in that formation.
	///</summary>
	public partial class WCq<OCG> : GridCells.GridCellArea, IEnumerable<OCG> where OCG : Qw3.kwG
	{
		///<summary>
		///
		///list of rows in this container.
		///</summary>
		public readonly List<WCq<OCG>.Trhu> IYjl;
		///<summary>
		///
		///list of columns in this container.
		///</summary>
		private readonly List<WCq<OCG>.Trhu> columns;
		///<summary>
		///
		///Spacing between rows.
		///</summary>
		private double rowSpacing;
		///<summary>
		///
		///Spacing between columns.
		///</summary>
		private double columnSpacing;
		///<summary>
		///
		///If we're calculating.
		///</summary>
		protected bool dYjF;
		///<summary>
		///
		///Row where the next control without a row goes.
		///</summary>
		protected int VYjS;
		///<summary>
		///
		///Column where the next control without a column goes.
		///</summary>
		protected int DYj5;
		///<summary>
		///
		///If control changes are also handled while calculating.
		///</summary>
		public bool gYjy;
		///<summary>
		///
		///If controls are sized to their cells.
		///</summary>
		private bool keepSizes;
		///<summary>
		///
		///If controls keep their own positions.
		///</summary>
		private bool keepPositions;
		///<summary>
		///
		///Stops listening to the controls and disposes this instance.
		///</summary>
		public override void Dispose()
		{
			// Handlers come off every control before the base disposes, so controls no longer call
			// into a disposed grid.
			foreach (Qw3.kwG control in FYQI())
			{
				DetachHandlers(control);
			}
			base.Dispose();
		}
		///<summary>
		///
		///Returns all the visible rows in the container.
		///</summary>
		[System.Runtime.CompilerServices.SpecialName]
		protected IEnumerable<WCq<OCG>.Trhu> gYrp()
		{
			return FHt.jHD.G2Em<WCq<OCG>.Trhu>(IYjl, (WCq<OCG>.Trhu row) => row.Visible);
		}
		///<summary>
		///
		///Returns all the visible columns in the container.
		///</summary>
		[System.Runtime.CompilerServices.SpecialName]
		private IEnumerable<WCq<OCG>.Trhu> VisibleColumns()
		{
			return FHt.jHD.G2Em<WCq<OCG>.Trhu>(Columns, (WCq<OCG>.Trhu col) => col.Visible);
		}
		///<summary>
		///
		///Returns all the columns in the container.
		///</summary>
		public List<WCq<OCG>.Trhu> Columns
		{
			get
			{
				return columns;
			}
		}
		///<summary>
		///
		///Gets the row for a control.
		///</summary>
		public WCq<OCG>.Trhu hYrk(Qw3.kwG control)
		{
			int index = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(control, GridCells.GridCellArea.Row);
			WCq<OCG>.Trhu result;
			// An index outside the rows, including the negative value of a control not yet placed,
			// gives null rather than throwing.
			if (!global::MathUtilities.MathExtensions.IsBetween(index, 0, FHt.jHD.R21p(IYjl), true))
			{
				result = null;
			}
			else
			{
				result = IYjl[index];
			}
			return result;
		}
		///<summary>
		///
		///Gets the column for a control.
		///</summary>
		public WCq<OCG>.Trhu CYrA(Qw3.kwG control)
		{
			int index = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(control, GridCells.GridCellArea.Column);
			WCq<OCG>.Trhu result;
			// An index outside the columns gives null, as for rows.
			if (!global::MathUtilities.MathExtensions.IsBetween(index, 0, FHt.jHD.R21p(Columns), true))
			{
				result = null;
			}
			else
			{
				result = Columns[index];
			}
			return result;
		}
		///<summary>
		///
		///Shows or hides a column.
		///</summary>
		public void yYr6(int index, bool visible)
		{
			Columns[index].Visible = visible;
		}
		///<summary>
		///
		///Sets row visibility (not layout).
		///</summary>
		public void mYrs(int index, bool visible)
		{
			IYjl[index].Visible = visible;
		}
		///<summary>
		///
		///Checks if a control is visible.
		///</summary>
		protected override bool GFS1(Qw3.kwG control)
		{
			if (!base.GFS1(control))
			{
				return false;
			}
			// A control counts as visible only when its row and column exist and are both visible.
			WCq<OCG>.Trhu row = hYrk(control);
			if (row == null)
			{
				return false;
			}
			if (!row.Visible)
			{
				return false;
			}
			WCq<OCG>.Trhu col = CYrA(control);
			if (col == null)
			{
				return false;
			}
			return col.Visible;
		}
		///<summary>
		///
		///Sets rows' sizes.
		///</summary>
		[System.Runtime.CompilerServices.SpecialName]
		public void qYrN(IEnumerable<GridSizing.GridSize> sizes)
		{
			using (cYUy(true))
			{
				foreach (GridSizing.GridSize size in sizes)
				{
					LYrm(size);
				}
			}
		}
		///<summary>
		///
		///Sets columns' sizes.
		///</summary>
		[System.Runtime.CompilerServices.SpecialName]
		public void CYrC(IEnumerable<GridSizing.GridSize> sizes)
		{
			using (cYUy(true))
			{
				foreach (GridSizing.GridSize size in sizes)
				{
					zYrU(size);
				}
			}
		}
		///<summary>
		///
		///Adds a number of rows with the same size.
		///</summary>
		protected void jYrx(GridSizing.GridSize size, double count)
		{
			// Count is a double, so a fraction adds one more row. For example, 2.5 adds three
			// rows.
			for (int i = 0; i < count; i++)
			{
				LYrm(size);
			}
		}
		///<summary>
		///
		///Adds a number of columns with the same size.
		///</summary>
		protected void KYr9(GridSizing.GridSize size, double count)
		{
			for (int i = 0; i < count; i++)
			{
				zYrU(size);
			}
		}
		///<summary>
		///
		///Adds a row.
		///</summary>
		protected void LYrm(GridSizing.GridSize size)
		{
			WCq<OCG>.Trhu row = new WCq<OCG>.Trhu(size, true);
			IYjl.Add(row);
			// A layout pass is requested before the new row listens, so its creation does not fire
			// the handlers.
			JYUA();
			row.OcC7(new EventHandler(vYro));
			row.Xc0z(new EventHandler(VYrK));
		}
		///<summary>
		///
		///Adds a column.
		///</summary>
		protected void zYrU(GridSizing.GridSize size)
		{
			WCq<OCG>.Trhu col = new WCq<OCG>.Trhu(size, false);
			Columns.Add(col);
			JYUA();
			col.OcC7(new EventHandler(vYro));
			col.Xc0z(new EventHandler(VYrK));
		}
		///<summary>
		///
		///Inserts a row (key GridCellArea.Row) or a column (key GridCellArea.Column) at the index, moves the controls at or after it one on, and adds the controls to the new one.
		///</summary>
		public void tYrP(int index, GridSizing.GridSize size, QwD.Pair<int> key, Qw3.kwG[] controls)
		{
			using (cYUy(true))
			{
				bool isRow = ReferenceEquals(key, GridCells.GridCellArea.Row);
				foreach (Qw3.kwG control in FYQI())
				{
					int current = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(control, key);
					if (current >= index)
					{
						Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(control, key, current + 1);
					}
				}
				WCq<OCG>.Trhu band = new WCq<OCG>.Trhu(size, isRow);
				(isRow ? IYjl : Columns).Insert(index, band);
				JYUA();
				band.OcC7(new EventHandler(vYro));
				band.Xc0z(new EventHandler(VYrK));
				foreach (Qw3.kwG control in controls)
				{
					Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(control, key, index);
					AddControl(control, true);
				}
			}
		}
		///<summary>
		///
		///Removes the row (key GridCellArea.Row) or column (key GridCellArea.Column) at the index with its controls, and moves the controls after it one back.
		///</summary>
		public void rYrZ(int index, QwD.Pair<int> key)
		{
			using (cYUy(true))
			{
				bool isRow = ReferenceEquals(key, GridCells.GridCellArea.Row);
				List<WCq<OCG>.Trhu> bands = isRow ? IYjl : Columns;
				WCq<OCG>.Trhu band = bands[index];
				foreach (Qw3.kwG control in new List<Qw3.kwG>(band.zcCe))
				{
					RemoveControl(control);
				}
				band.ccCG(new EventHandler(vYro));
				band.xcCr(new EventHandler(VYrK));
				bands.RemoveAt(index);
				foreach (Qw3.kwG control in FYQI())
				{
					int current = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(control, key);
					if (current > index)
					{
						Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(control, key, current - 1);
					}
				}
				// The next free cell may have been in the removed row or column; it is kept inside the grid.
				VYjS = Math.Max(0, Math.Min(VYjS, IYjl.Count - 1));
				DYj5 = Math.Max(0, Math.Min(DYj5, Columns.Count - 1));
				JYUA();
			}
		}
		///<summary>
		///
		///Resets the container and removes all rows and columns.
		///</summary>
		public void tYrQ()
		{
			// The next free cell is reset before the lists are cleared. Handlers are removed first
			// so the old rows stop calling back.
			oFSc();
			nYrL();
			QYrh();
			JYUA();
		}
		///<summary>
		///
		///Clears the rows.
		///</summary>
		protected void nYrL()
		{
			foreach (WCq<OCG>.Trhu row in IYjl)
			{
				row.ccCG(new EventHandler(vYro));
				row.xcCr(new EventHandler(VYrK));
			}
			IYjl.Clear();
		}
		///<summary>
		///
		///Clears the columns.
		///</summary>
		protected void QYrh()
		{
			foreach (WCq<OCG>.Trhu col in Columns)
			{
				col.ccCG(new EventHandler(vYro));
				col.xcCr(new EventHandler(VYrK));
			}
			Columns.Clear();
		}
		///<summary>
		///
		///Called when the size of a row or column changes.
		///</summary>
		protected void vYro(object sender, System.EventArgs e)
		{
			UpdateLayout();
		}
		///<summary>
		///
		///Called when the visibility of a row or column changes.
		///</summary>
		protected void VYrK(object sender, System.EventArgs e)
		{
			UpdateLayout();
			// Controls in the changed row or column are visited so they pick up its new
			// visibility. The matching ones are copied first, so the loop holds a snapshot.
			foreach (Qw3.kwG control in FHt.jHD.G2Em<Qw3.kwG>(((WCq<OCG>.Trhu)sender).zcCe, (Qw3.kwG control) => control.SYLQ()))
			{
				control.RYUS();
			}
		}
		///<summary>
		///
		///Updates the sizes and positions.
		///</summary>
		private void UpdateLayout()
		{
			// While the layout pass runs no new pass is queued, but the container size is still
			// recomputed.
			if (!dYjF)
			{
				JYUA();
			}
			xYrT();
		}
		///<summary>
		///
		///Gets the spacing between rows.
		///</summary>
		[System.Runtime.CompilerServices.SpecialName]
		public double jYrt()
		{
			return rowSpacing;
		}
		///<summary>
		///
		///Sets the spacing between rows.
		///</summary>
		[System.Runtime.CompilerServices.SpecialName]
		public void vYrz(double value)
		{
			rowSpacing = value;
		}
		///<summary>
		///
		///Gets the spacing between columns.
		///</summary>
		[System.Runtime.CompilerServices.SpecialName]
		public double OYjj()
		{
			return columnSpacing;
		}
		///<summary>
		///
		///Sets the spacing between columns.
		///</summary>
		[System.Runtime.CompilerServices.SpecialName]
		public void tYj7(double value)
		{
			columnSpacing = value;
		}
		///<summary>
		///
		///Sets the spacing.
		///</summary>
		[System.Runtime.CompilerServices.SpecialName]
		public void eYjO(double spacing)
		{
			tYj7(spacing);
			vYrz(spacing);
		}
		///<summary>
		///
		///Gets the total spacing between rows.
		///</summary>
		[System.Runtime.CompilerServices.SpecialName]
		protected double MYjg()
		{
			// Spacing count is one less than the visible rows that are proportional or have a
			// size. Example: three such rows at spacing 4 give 8. With none it goes negative,
			// giving minus one spacing.
			return (FHt.jHD.Count<WCq<OCG>.Trhu>(gYrp(), (WCq<OCG>.Trhu row) => row.Hc0a() || row.Size > 0.0) - 1) * jYrt();
		}
		///<summary>
		///
		///Gets the total spacing between columns.
		///</summary>
		[System.Runtime.CompilerServices.SpecialName]
		private double ColumnSpacingTotal()
		{
			// Same rule as the rows: three counted columns at spacing 5 give 10.
			return (FHt.jHD.Count<WCq<OCG>.Trhu>(VisibleColumns(), (WCq<OCG>.Trhu col) => col.Hc0a() || col.Size > 0.0) - 1) * OYjj();
		}
		///<summary>
		///
		///Updates size and position for all visible columns and rows.
		///</summary>
		protected override void OnLayoutUpdated()
		{
			// Marks the pass as running so that size changes from rows and columns do not request
			// another layout, and control handlers return early unless gYjy is set.
			dYjF = true;
			double remaining = Width - ColumnSpacingTotal();
			double proportions = 0.0;
			List<WCq<OCG>.Trhu> visibleColumns = FHt.jHD.c2ed<WCq<OCG>.Trhu>(VisibleColumns());
			foreach (WCq<OCG>.Trhu col in visibleColumns)
			{
				if (col.Hc0a())
				{
					proportions += col.GridSize.Size;
				}
				else
				{
					remaining -= col.Size;
				}
			}
			// Share of the leftover space for one proportion unit, truncated to whole pixels.
			// Example: width 300, spacing 10 over three visible sized columns (20 total), one
			// fixed column of 80, proportions 1 and 2 gives (300-20-80)/3 = 66. With no
			// proportional column the divisor is zero and unit is never used for sizing.
			int unit = (int)(remaining / proportions);
			double roundingError = 0.0;
			double position = 0.0;
			for (int index = 0; index < visibleColumns.Count; index++)
			{
				WCq<OCG>.Trhu col = visibleColumns[index];
				col.Position = position;
				double exact = unit * col.GridSize.Size;
				// The fractional part dropped here is carried in roundingError and handed to the
				// last visible column.
				double floored = global::MathUtilities.MathExtensions.Floor(exact);
				if (col.Hc0a())
				{
					// Only non-last proportional columns are clamped to their minimum and maximum;
					// the last one takes the floored share plus the carried remainder, unclamped,
					// so the columns add up to the space left over.
					if (index != visibleColumns.Count - 1)
					{
						col.Size = global::MathUtilities.MathExtensions.Clamp(floored, col.Kc00(), col.yc0b());
						roundingError += exact - floored;
					}
					else
					{
						// The remainder rounds away from zero, so a carried 0.5 adds one pixel.
						col.Size = floored + global::MathUtilities.MathExtensions.Round(roundingError, 0, MidpointRounding.AwayFromZero);
					}
				}
				// A column of zero size takes no spacing, which matches ColumnSpacingTotal
				// counting only proportional or non-zero columns.
				if (col.Size > 0.0)
				{
					position += col.Size + OYjj();
				}
			}
			// Rows repeat the column pass against Height and row spacing.
			remaining = Height - MYjg();
			proportions = 0.0;
			List<WCq<OCG>.Trhu> visibleRows = FHt.jHD.c2ed<WCq<OCG>.Trhu>(gYrp());
			foreach (WCq<OCG>.Trhu row in visibleRows)
			{
				if (row.Hc0a())
				{
					proportions += row.GridSize.Size;
				}
				else
				{
					remaining -= row.Size;
				}
			}
			position = 0.0;
			unit = (int)(remaining / proportions);
			roundingError = 0.0;
			for (int index = 0; index < visibleRows.Count; index++)
			{
				WCq<OCG>.Trhu row = visibleRows[index];
				row.Position = position;
				// Unlike columns, exact and floored are computed only for proportional rows; fixed
				// and fit rows keep their own Size.
				if (row.Hc0a())
				{
					double exact = unit * row.GridSize.Size;
					double floored = global::MathUtilities.MathExtensions.Floor(exact);
					if (index != visibleRows.Count - 1)
					{
						row.Size = global::MathUtilities.MathExtensions.Clamp(floored, row.Kc00(), row.yc0b());
						roundingError += exact - floored;
					}
					else
					{
						row.Size = floored + global::MathUtilities.MathExtensions.Round(roundingError, 0, MidpointRounding.AwayFromZero);
					}
				}
				if (row.Size > 0.0)
				{
					position += row.Size + jYrt();
				}
			}
			// Controls are placed only after every row and column has its final position and size.
			WYUT(false, false);
			dYjF = false;
		}
		///<summary>
		///
		///Calculates the size of the container where no column or row is proportional.
		///</summary>
		protected void xYrT()
		{
			// The width follows the columns only when none is proportional; otherwise the columns
			// share the given width and it is left alone.
			if (!FHt.jHD.b2eI<WCq<OCG>.Trhu>(VisibleColumns(), (WCq<OCG>.Trhu col) => col.Hc0a()))
			{
				eYL5(FHt.jHD.J217<WCq<OCG>.Trhu>(VisibleColumns(), (WCq<OCG>.Trhu col) => col.Size) + ColumnSpacingTotal());
			}
			if (!FHt.jHD.b2eI<WCq<OCG>.Trhu>(gYrp(), (WCq<OCG>.Trhu row) => row.Hc0a()))
			{
				uYL4(FHt.jHD.J217<WCq<OCG>.Trhu>(gYrp(), (WCq<OCG>.Trhu row) => row.Size) + MYjg());
			}
		}
		///<summary>
		///
		///Places an added control in its cell, choosing the next free cell where no row or column is set.
		///</summary>
		protected override void HF75(B5z.g5l item)
		{
			Qw3.kwG control = item.GqF3();
			int rowIndex = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(control, GridCells.GridCellArea.Row);
			int columnIndex = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(control, GridCells.GridCellArea.Column);
			int lastColumn = Columns.Count - 1;
			int lastRow = IYjl.Count - 1;
			WCq<OCG>.Trhu row;
			WCq<OCG>.Trhu col;
			// With neither index set, the control goes to the next free cell and both indices are
			// written back to the control.
			if (rowIndex < 0 && columnIndex < 0)
			{
				row = IYjl[VYjS];
				col = Columns[DYj5];
				rowIndex = VYjS;
				Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(control, GridCells.GridCellArea.Row, VYjS);
				columnIndex = DYj5;
				Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(control, GridCells.GridCellArea.Column, DYj5);
				row.uc0K(DYj5);
				// Row and column keep the next index to use when a control gives only one
				// coordinate.
				col.uc0K(Math.Min(VYjS, lastRow));
			}
			else if (rowIndex < 0)
			{
				col = Columns[columnIndex];
				rowIndex = col.Mc0o();
				row = IYjl[rowIndex];
				Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(control, GridCells.GridCellArea.Row, rowIndex);
				col.uc0K(Math.Min(rowIndex + 1, lastRow));
			}
			else if (columnIndex < 0)
			{
				row = IYjl[rowIndex];
				columnIndex = row.Mc0o();
				col = Columns[columnIndex];
				Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(control, GridCells.GridCellArea.Column, columnIndex);
				row.uc0K(Math.Min(columnIndex + 1, lastColumn));
			}
			else
			{
				row = IYjl[rowIndex];
				col = Columns[columnIndex];
				// The row's next index is capped by the last column but is built from rowIndex,
				// and the column's is capped by the last row but built from columnIndex.
				row.uc0K(Math.Min(rowIndex + 1, lastColumn));
				col.uc0K(Math.Min(columnIndex + 1, lastRow));
			}
			// After the last column the cursor wraps to column 0 of the next row and stays on the
			// last row once it is reached.
			if (columnIndex == lastColumn)
			{
				DYj5 = 0;
				VYjS = Math.Min(rowIndex + 1, lastRow);
			}
			else
			{
				DYj5 = columnIndex + 1;
			}
			// Any control already in the target cell is removed before the new one is placed. The
			// row's list is copied first because removal changes it.
			foreach (Qw3.kwG other in FHt.jHD.c2ed<Qw3.kwG>(row.zcCe))
			{
				if (Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(other, GridCells.GridCellArea.Column) == columnIndex)
				{
					nFrK(other);
				}
			}
			row.Lc0L(control);
			col.Lc0L(control);
			row.zc0Q();
			AttachHandlers(control);
			// The container size is recomputed before the base class handles the addition.
			xYrT();
			base.HF75(item);
		}
		///<summary>
		///
		///Listens.
		///</summary>
		private void AttachHandlers(Qw3.kwG control)
		{
			control.iYhF(new EventHandler<e7a.X7Z>(OnControlResized));
			control.eYhR(new EventHandler(OnControlMoved));
			control.tYhy(new EventHandler(OnControlPropertyChanged));
			control.XYoD(new EventHandler(OnControlStateChanged));
		}
		///<summary>
		///
		///Stops listening.
		///</summary>
		private void DetachHandlers(Qw3.kwG control)
		{
			control.GYhS(new EventHandler<e7a.X7Z>(OnControlResized));
			control.lYhi(new EventHandler(OnControlMoved));
			control.lYhJ(new EventHandler(OnControlPropertyChanged));
			control.aYop(new EventHandler(OnControlStateChanged));
		}
		///<summary>
		///
		///Resets the next free cell.
		///</summary>
		public override void oFSc()
		{
			base.oFSc();
			VYjS = 0;
			DYj5 = 0;
		}
		///<summary>
		///
		///Takes a removed control out of its row and column.
		///</summary>
		protected override void wF7Q(B5z.g5l item)
		{
			Qw3.kwG control = item.GqF3();
			DetachHandlers(control);
			int rowIndex = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(control, GridCells.GridCellArea.Row);
			int columnIndex = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(control, GridCells.GridCellArea.Column);
			// Both indices must still point at existing rows and columns, or indexing throws.
			WCq<OCG>.Trhu row = IYjl[rowIndex];
			WCq<OCG>.Trhu col = Columns[columnIndex];
			row.Fc0h(control);
			col.Fc0h(control);
			row.zc0Q();
			col.zc0Q();
			// The removed control's cell becomes the next free cell, so the next control without a
			// position fills the gap.
			VYjS = rowIndex;
			DYj5 = columnIndex;
			row.uc0K(DYj5);
			col.uc0K(VYjS);
			xYrT();
			base.wF7Q(item);
		}
		///<summary>
		///
		///Returns all controls in this container.
		///</summary>
		[System.Runtime.CompilerServices.SpecialName]
		public override IEnumerable<Qw3.kwG> EnumerateChildren()
		{
			// Controls are enumerated row by row, in each row's column order.
			return FHt.jHD.D2EN<WCq<OCG>.Trhu, Qw3.kwG>(IYjl, (WCq<OCG>.Trhu row) => row.zcCe, false);
		}
		///<summary>
		///
		///Layout.
		///</summary>
		protected override void OnResize(e7a.X7Z e)
		{
			JYUA();
			base.OnResize(e);
		}
		///<summary>
		///
		///Listens.
		///</summary>
		private void OnControlStateChanged(object sender, System.EventArgs e)
		{
			RefitCells((Qw3.kwG)sender);
		}
		///<summary>
		///
		///Listens.
		///</summary>
		private void OnControlPropertyChanged(object sender, System.EventArgs e)
		{
			RefitCells((Qw3.kwG)sender);
		}
		///<summary>
		///
		///Gets if controls are sized to their cells.
		///</summary>
		[System.Runtime.CompilerServices.SpecialName]
		public bool xYjc()
		{
			return keepSizes;
		}
		///<summary>
		///
		///Sets if controls are sized to their cells.
		///</summary>
		[System.Runtime.CompilerServices.SpecialName]
		public void vYjI(bool value)
		{
			keepSizes = value;
		}
		///<summary>
		///
		///Fits the column and row of a control to their content.
		///</summary>
		private void RefitCells(Qw3.kwG control)
		{
			// Changes raised during a layout pass are ignored unless gYjy allows them. Nothing
			// happens while this container is hidden.
			if (!gYjy && dYjF)
			{
				return;
			}
			if (!Visible)
			{
				return;
			}
			// Both lookups must find a row and column. A control outside the grid would throw
			// here.
			CYrA(control).zc0Q();
			hYrk(control).zc0Q();
		}
		///<summary>
		///
		///Sizes a resized control to its cell.
		///</summary>
		private void OnControlResized(object sender, System.EventArgs e)
		{
			if (!gYjy && dYjF)
			{
				return;
			}
			if (!Visible)
			{
				return;
			}
			Qw3.kwG control = (Qw3.kwG)sender;
			if (xYjc())
			{
				RefitCells(control);
			}
			NrVy.prKz padding = control.dYLO();
			// The control is forced back to its cell size less its padding, so its own resizing
			// does not last.
			control.Size = new xrnm.wrnp(CYrA(control).Size - padding.Width, hYrk(control).Size - padding.Height);
		}
		///<summary>
		///
		///Gets if controls keep their own positions.
		///</summary>
		[System.Runtime.CompilerServices.SpecialName]
		public bool wYje()
		{
			return keepPositions;
		}
		///<summary>
		///
		///Sets if controls keep their own positions.
		///</summary>
		[System.Runtime.CompilerServices.SpecialName]
		public void KYj1(bool value)
		{
			keepPositions = value;
		}
		///<summary>
		///
		///Moves a control back to its cell.
		///</summary>
		private void OnControlMoved(object sender, System.EventArgs e)
		{
			// With keepPositions set the control may move freely. Otherwise it is moved back to
			// its cell's position plus padding.
			if (wYje())
			{
				return;
			}
			if (!gYjy && dYjF)
			{
				return;
			}
			if (!Visible)
			{
				return;
			}
			Qw3.kwG control = (Qw3.kwG)sender;
			NrVy.prKz padding = control.dYLO();
			control.Location = new irxv.srxh(CYrA(control).Position + padding.Left, hYrk(control).Position + padding.Top);
		}
		///<summary>
		///
		///Enumerates the controls in this container.
		///</summary>
		public IEnumerator<OCG> GetEnumerator()
		{
			foreach (Qw3.kwG control in FYQI())
			{
				yield return (OCG)control;
			}
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		public override string ToString()
		{
			return string.Concat(base.ToString(), fraD.xraI.qESJ(35694), IYjl.Count.ToString(), fraD.xraI.qESJ(80440), Columns.Count.ToString());
		}
		public WCq()
		{
			IYjl = new List<WCq<OCG>.Trhu>();
			columns = new List<WCq<OCG>.Trhu>();
			// By default control changes are handled even during a layout pass.
			gYjy = true;
		}
	}
}
