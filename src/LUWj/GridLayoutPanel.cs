/*
 * Arranges child controls in a grid of row and column bands, sizing each band as fixed,
 * fit-to-content or a share of the space left over. Each control carries its row and column index
 * as property values (gUWs and bUW9). When a control is added, SLpZ fills in missing indices from
 * an advancing cursor and enters the control in both its row Band and its column Band. A Band
 * moves and resizes its own controls whenever its Position or Size is set, and a size or
 * visibility change calls back into the panel, which asks for a relayout through bOFW unless hL0V
 * is already running and then recomputes the panel's own extent. hL0V shares out the width among
 * visible columns and then the height among visible rows, while handlers on each control refit its
 * bands or put it back into its cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Prototype.Library.Core;
using dAPE = global::Quaratia.Geometry.Vector2D;
using Size2D = global::Geometry.Size2D;
using XOFN;
using eUWF;
using Utilities.Numerics;
using eVaz;
using m12L;
using Quaratia.Platform.WindowlessControls;
using iU02;
using pIyO;

namespace LUWj
{
	/// <summary>
	/// TControl only affects enumeration: the panel stores YOFg controls and casts each one to
	/// TControl when it is enumerated.
	/// </summary>
	public class GridLayoutPanel<TControl> : ConnectionSettings, IEnumerable<TControl>
		where TControl : YOFg
	{
		/// <summary>
		/// One row or one column of the grid; _Row decides whether Position and Size drive each
		/// control's Y and Height or its X and Width.
		/// </summary>
		[DebuggerDisplay("{_Row ? \"Row\" : \"Col\"}: Visible:{Visible} -- {GridSize}: {_Size}")]
		public class Band
		{
			/// <summary>
			/// Index across this band where a control given only this band's index will land next;
			/// SLpZ and rLpS keep it up to date.
			/// </summary>
			private int nextIndex;

			private bool visible;

			private readonly SimpleWeakEvent visibleChanged;

			private readonly bool _Row;

			private iU02.GridSize gridSize;

			private double position;

			private readonly SimpleWeakEvent sizeChanged;

			private double _Size;

			public readonly List<YOFg> Controls;

			public int NextIndex
			{
				get { return nextIndex; }
				set { nextIndex = value; }
			}

			public bool Visible
			{
				get
				{
					return visible;
				}
				set
				{
					// The event fires only on a real change, so setting the same value does not
					// trigger a relayout.
					if (visible != value)
					{
						visible = value;
						visibleChanged.Raise(this, EventArgs.Empty);
					}
				}
			}

			public event EventHandler VisibleChanged
			{
				add { visibleChanged.Add(value, true); }
				remove { visibleChanged.Remove(value); }
			}

			private bool IsRow
			{
				get { return _Row; }
			}

			public iU02.GridSize GridSize
			{
				get
				{
					return gridSize;
				}
				set
				{
					if (ReferenceEquals(gridSize, value)) return;

					gridSize = value;

					// Only a fixed band takes its Size from the GridSize; fit bands are sized by
					// Fit and proportional bands by the panel's hL0V.
					if (IsFixed)
						Size = value.Size;
				}
			}

			public bool IsProportional
			{
				get { return GridSize.Type == GridSizeType.Proportional; }
			}

			public bool IsFit
			{
				get { return GridSize.Type == GridSizeType.Fit; }
			}

			public bool IsFixed
			{
				get { return GridSize.Type == GridSizeType.Fixed; }
			}

			public double Position
			{
				get { return position; }
				set
				{
					// Each control sits at the band position plus its WO9s() Top (rows) or Left
					// (columns); for example, position 50 with Top 4 puts Y at 54.
					if (position != value)
					{
						position = value;
						if (IsRow)
						{
							foreach (var control in Controls)
								control.Y = position + control.WO9s().Top;
						}
						else
						{
							foreach (var control in Controls)
								control.X = position + control.WO9s().Left;
						}
					}
				}
			}

			public double MaxSize
			{
				get { return GridSize.GetMaximum(); }
			}

			public double MinSize
			{
				get { return GridSize.GetMinimum(); }
			}

			/// <summary>
			/// Tests size against MinSize and MaxSize, both read from the current GridSize.
			/// </summary>
			public bool Accepts(double size)
			{
				return NumericExtensions.IsBetween(size, MinSize, MaxSize, true);
			}

			public event EventHandler SizeChanged
			{
				add { sizeChanged.Add(value, true); }
				remove { sizeChanged.Remove(value); }
			}

			public double Size
			{
				get
				{
					return _Size;
				}
				set
				{
					if (_Size == value) return;

					_Size = value;

					// The event is raised before the controls are resized, so the panel's handler
					// can start a relayout at this point.
					sizeChanged.Raise(this, EventArgs.Empty);

					// Each control gets the band size minus its WO9s() extent; for example, a row
					// of 40 and a Height of 6 give a control height of 34.
					if (IsRow)
					{
						foreach (var control in Controls)
							control.Height = _Size - control.WO9s().Height;
					}
					else
					{
						foreach (var control in Controls)
							control.Width = _Size - control.WO9s().Width;
					}
				}
			}

			/// <summary>
			/// Does nothing for fixed or proportional bands; a fit band takes the value mVap.aVRr
			/// folds from its visible controls, seeded with 0, so a band with no visible controls
			/// gets size 0.
			/// </summary>
			public void Fit()
			{
				if (!IsFit) return;

				double size;
				if (!IsRow)
					size = mVap.aVRr<YOFg, double>(ControlExtensions.Visible(Controls), control => control.AO9o() + control.WO9s().Width, 0d);
				else
					size = mVap.aVRr<YOFg, double>(ControlExtensions.Visible(Controls), control => control.yO9v() + control.WO9s().Height, 0d);

				Size = size;
			}

			public void Add(YOFg control)
			{
				var margin = control.WO9s();
				var preferredSize = control.PO9q();

				// Keeps Controls ordered by the cross index, placing the new control after those
				// with an equal index; with columns 0, 2, 2 already present, a control in column 2
				// goes in at position 3.
				if (IsRow)
				{
					var columnIndex = ControlExtensions.GetValue<int>(control, ConnectionSettings.bUW9);
					var index = 0;
					while (index < Controls.Count && ControlExtensions.GetValue<int>(Controls[index], ConnectionSettings.bUW9) <= columnIndex)
						index++;

					Controls.Insert(index, control);
					control.Y = Position + margin.Top;

					double marginHeight = margin.Height;
					// An invisible control needs 0, so it never makes a fit band grow.
					double needed = control.Visible ? preferredSize.Height + marginHeight : 0d;

					if (IsFit && needed > Size)
						Size = needed;

					// The control is sized to the band even when the band is not fit, which can
					// make it smaller than its PO9q() size.
					control.Height = Size - marginHeight;
				}
				else
				{
					var rowIndex = ControlExtensions.GetValue<int>(control, ConnectionSettings.gUWs);
					var index = 0;
					while (index < Controls.Count && ControlExtensions.GetValue<int>(Controls[index], ConnectionSettings.gUWs) <= rowIndex)
						index++;

					Controls.Insert(index, control);
					control.X = Position + margin.Left;

					double marginWidth = margin.Width;
					double needed = control.Visible ? preferredSize.Width + marginWidth : 0d;

					if (IsFit && needed > Size)
						Size = needed;

					control.Width = Size - marginWidth;
				}
			}

			/// <summary>
			/// Only removes the control from this band's list; the panel's rLpS refits the band and
			/// moves the cursor.
			/// </summary>
			public void Remove(YOFg control)
			{
				Controls.Remove(control);
			}

			public Band(iU02.GridSize gridSize, bool row)
			{
				visible = true;
				visibleChanged = new SimpleWeakEvent();
				sizeChanged = new SimpleWeakEvent();
				// Controls must exist before GridSize is set, because a fixed GridSize goes
				// through Size, which walks Controls.
				Controls = new List<YOFg>();
				GridSize = gridSize;
				_Row = row;
			}
		}

		/// <summary>
		/// Rows is exposed directly as a field, while columns is reached through the Columns
		/// property.
		/// </summary>
		public readonly List<Band> Rows;

		private readonly List<Band> columns;

		private double rowSpacing;

		private double columnSpacing;

		/// <summary>
		/// True while hL0V runs; RefreshLayout checks it to avoid nested relayouts, and the control
		/// handlers check it unless AlwaysFit is set.
		/// </summary>
		protected bool LayingOut;

		/// <summary>
		/// NextRow and NextColumn form the cursor that SLpZ uses for controls that have neither
		/// index set.
		/// </summary>
		protected int NextRow;

		protected int NextColumn;

		/// <summary>
		/// When true (the default), the control handlers still act during a layout pass.
		/// </summary>
		public bool AlwaysFit;

		private bool fitOnControlResize;

		private bool ignoreControlMoves;

		public override void Dispose()
		{
			base.Dispose();

			// Removes this panel's handlers from every control that mOsB() returns.
			foreach (var control in mOsB())
				DetachControl(control);
		}

		protected IEnumerable<Band> VisibleRows
		{
			get { return mVap.CVkx<Band>(Rows, row => row.Visible); }
		}

		private IEnumerable<Band> VisibleColumns
		{
			get { return mVap.CVkx<Band>(Columns, column => column.Visible); }
		}

		public List<Band> Columns
		{
			get { return columns; }
		}

		public Band GetRow(YOFg control)
		{
			var index = ControlExtensions.GetValue<int>(control, ConnectionSettings.gUWs);
			// Returns null when the control's row index lies outside the range tested against
			// mVap.CV6u(Rows).
			return NumericExtensions.IsBetween(index, 0, mVap.CV6u(Rows), true) ? Rows[index] : null;
		}

		public Band GetColumn(YOFg control)
		{
			var index = ControlExtensions.GetValue<int>(control, ConnectionSettings.bUW9);
			return NumericExtensions.IsBetween(index, 0, mVap.CV6u(Columns), true) ? Columns[index] : null;
		}

		public void SetColumnVisible(int index, bool visible)
		{
			Columns[index].Visible = visible;
		}

		public void SetRowVisible(int index, bool visible)
		{
			Rows[index].Visible = visible;
		}

		/// <summary>
		/// A control also fails this check when its row or column is missing or hidden.
		/// </summary>
		protected override bool dLp2(YOFg control)
		{
			if (!base.dLp2(control))
				return false;

			var row = GetRow(control);
			if (row == null || !row.Visible)
				return false;

			var column = GetColumn(control);
			return column != null && column.Visible;
		}

		public IEnumerable<iU02.GridSize> RowSizes
		{
			// Setting appends one row per size and keeps the existing rows, all inside one
			// VOFf(true) scope.
			set
			{
				using (VOFf(true))
				{
					foreach (var size in value)
						AddRow(size);
				}
			}
		}

		public IEnumerable<iU02.GridSize> ColumnSizes
		{
			set
			{
				using (VOFf(true))
				{
					foreach (var size in value)
						AddColumn(size);
				}
			}
		}

		/// <summary>
		/// Adds a row for each size, in order.
		/// </summary>
		public void bUWD(IEnumerable<iU02.GridSize> sizes)
		{
			RowSizes = sizes;
		}

		public void bUWD(params iU02.GridSize[] sizes)
		{
			RowSizes = sizes;
		}

		/// <summary>
		/// Adds a column for each size, in order.
		/// </summary>
		public void iUWR(IEnumerable<iU02.GridSize> sizes)
		{
			ColumnSizes = sizes;
		}

		public void iUWR(params iU02.GridSize[] sizes)
		{
			ColumnSizes = sizes;
		}

		/// <summary>
		/// Sets the spacing between columns.
		/// </summary>
		public void PUWJ(double value)
		{
			ColumnSpacing = value;
		}

		/// <summary>
		/// Sets the spacing between rows.
		/// </summary>
		public void EUW5(double value)
		{
			RowSpacing = value;
		}

		/// <summary>
		/// Sets the spacing between rows and between columns.
		/// </summary>
		public void pUWp(double value)
		{
			Spacing = value;
		}

		protected void AddRows(iU02.GridSize size, double count)
		{
			// count is a double, so a fractional value rounds up; for example, 2.5 adds three
			// rows.
			for (int index = 0; index < count; index++)
				AddRow(size);
		}

		protected void AddColumns(iU02.GridSize size, double count)
		{
			for (int index = 0; index < count; index++)
				AddColumn(size);
		}

		protected void AddRow(iU02.GridSize size)
		{
			var row = new Band(size, true);

			Rows.Add(row);
			// bOFW runs before the handlers are attached, so the new row's events cannot trigger a
			// layout during this call.
			bOFW();

			row.SizeChanged += OnBandSizeChanged;
			row.VisibleChanged += OnBandVisibleChanged;
		}

		protected void AddColumn(iU02.GridSize size)
		{
			var column = new Band(size, false);

			Columns.Add(column);
			bOFW();

			column.SizeChanged += OnBandSizeChanged;
			column.VisibleChanged += OnBandVisibleChanged;
		}

		/// <summary>
		/// Inserts a band at index, a row when property is the row index and a column otherwise.
		/// Controls already at or after that index move one band on; the given controls fill the
		/// new band in order.
		/// </summary>
		public void bUWn(int index, iU02.GridSize size, global::Prototype.Library.PropertyKey<int> property, params YOFg[] controls)
		{
			// Any key other than gUWs is treated as the column index.
			bool isRow = property.Equals(ConnectionSettings.gUWs);
			var across = isRow ? ConnectionSettings.bUW9 : ConnectionSettings.gUWs;
			var band = new Band(size, isRow);

			using (VOFf(true))
			{
				// Controls are shifted before the band is inserted; for example, inserting at 1
				// moves rows 0, 1, 2 to 0, 2, 3.
				foreach (var control in mOsB())
				{
					var current = ControlExtensions.GetValue<int>(control, property);
					if (current >= index)
						ControlExtensions.SetValue<int>(control, property, current + 1);
				}

				(isRow ? Rows : Columns).Insert(index, band);
				band.SizeChanged += OnBandSizeChanged;
				band.VisibleChanged += OnBandVisibleChanged;

				// The given controls get the new band's index and take cross positions 0, 1, 2 in
				// argument order before WOFX adds each one.
				for (int position = 0; position < controls.Length; position++)
				{
					ControlExtensions.SetValue<int>(controls[position], property, index);
					ControlExtensions.SetValue<int>(controls[position], across, position);
					WOFX(controls[position]);
				}
			}
			// bOFW is called after the VOFf scope closes so that one layout covers all the
			// changes.
			bOFW();
		}

		/// <summary>
		/// Removes the band at index with the controls in it, a row when property is the row index
		/// and a column otherwise (the reverse of bUWn). Controls after it move one band back.
		/// </summary>
		public void YUWv(int index, global::Prototype.Library.PropertyKey<int> property)
		{
			var bands = property.Equals(ConnectionSettings.gUWs) ? Rows : Columns;
			var band = bands[index];

			using (VOFf(true))
			{
				// The loop runs over a copy, so changes to band.Controls during ALWB do not
				// disturb it.
				foreach (var control in new List<YOFg>(band.Controls))
					base.ALWB(control);

				bands.RemoveAt(index);
				band.SizeChanged -= OnBandSizeChanged;
				band.VisibleChanged -= OnBandVisibleChanged;

				// The removed controls are already gone, so only controls in later bands move
				// back; for example, rows 0, 2, 3 become 0, 1, 2.
				foreach (var control in mOsB())
				{
					var current = ControlExtensions.GetValue<int>(control, property);
					if (current > index)
						ControlExtensions.SetValue<int>(control, property, current - 1);
				}
			}
			bOFW();
		}

		public void Clear()
		{
			// jLpp runs first and resets the NextRow and NextColumn cursor along with the base
			// state.
			jLpp();
			ClearRows();
			ClearColumns();
			bOFW();
		}

		protected void ClearRows()
		{
			foreach (var row in Rows)
			{
				// Handlers are detached so that discarded bands can no longer trigger layouts.
				row.SizeChanged -= OnBandSizeChanged;
				row.VisibleChanged -= OnBandVisibleChanged;
			}

			Rows.Clear();
		}

		protected void ClearColumns()
		{
			foreach (var column in Columns)
			{
				column.SizeChanged -= OnBandSizeChanged;
				column.VisibleChanged -= OnBandVisibleChanged;
			}

			Columns.Clear();
		}

		protected void OnBandSizeChanged(object sender, EventArgs e)
		{
			RefreshLayout();
		}

		protected void OnBandVisibleChanged(object sender, EventArgs e)
		{
			RefreshLayout();

			// After the relayout, each of the band's controls that passes lO9a() gets bOFo()
			// called on it.
			foreach (var control in mVap.CVkx<YOFg>(((Band)sender).Controls, control => control.lO9a()))
				control.bOFo();
		}

		private void RefreshLayout()
		{
			// Layout requests are skipped while hL0V runs, but UpdateSize always runs.
			if (!LayingOut)
				bOFW();

			UpdateSize();
		}

		public double RowSpacing
		{
			get { return rowSpacing; }
			set { rowSpacing = value; }
		}

		public double ColumnSpacing
		{
			get { return columnSpacing; }
			set { columnSpacing = value; }
		}

		public double Spacing
		{
			set
			{
				ColumnSpacing = value;
				RowSpacing = value;
			}
		}

		protected double TotalRowSpacing
		{
			// Counts one gap fewer than the visible rows that are proportional or nonzero; for
			// example, four visible rows with one empty fit row give 2 × RowSpacing.
			get { return (mVap.Count<Band>(VisibleRows, row => row.IsProportional || row.Size > 0d) - 1) * RowSpacing; }
		}

		private double TotalColumnSpacing
		{
			get { return (mVap.Count<Band>(VisibleColumns, column => column.IsProportional || column.Size > 0d) - 1) * ColumnSpacing; }
		}

		protected override void hL0V()
		{
			LayingOut = true;

			// Example: Width 310, ColumnSpacing 5, columns fixed 100, proportional 1.25 and
			// proportional 1.75 leave available 310 − 10 − 100 = 200, with proportion 3.
			var available = Width - TotalColumnSpacing;
			double proportion = 0d;
			var visibleColumns = mVap.lVD1<Band>(VisibleColumns);

			foreach (var column in visibleColumns)
			{
				if (column.IsProportional)
					proportion += column.GridSize.Size;
				else
					available -= column.Size;
			}

			// The unit is truncated to a whole number, (int)(200 / 3) = 66 in the example.
			var unit = (int)(available / proportion);
			double remainder = 0d;
			double position = 0d;

			for (int index = 0; index < visibleColumns.Count; index++)
			{
				var column = visibleColumns[index];
				// The position is assigned before the size, so controls move first and are resized
				// afterwards.
				column.Position = position;

				if (column.IsProportional)
				{
					double exact = unit * column.GridSize.Size;
					var whole = NumericExtensions.Floor(exact);

					// The last proportional band takes the carried fractions and is not clamped:
					// 1.25 × 66 = 82.5 gives 82 with a remainder of 0.5, then 115.5 gives 115 + 1
					// = 116.
					if (index == visibleColumns.Count - 1)
					{
						column.Size = whole + NumericExtensions.Round(remainder, 0, MidpointRounding.AwayFromZero);
					}
					else
					{
						column.Size = NumericExtensions.Clamp(whole, column.MinSize, column.MaxSize);
						remainder += exact - whole;
					}
				}

				// A band of size 0 adds no spacing, so the band after it starts at the same
				// position.
				if (column.Size > 0d)
					position += column.Size + ColumnSpacing;
			}

			available = Height - TotalRowSpacing;
			proportion = 0d;
			var visibleRows = mVap.lVD1<Band>(VisibleRows);

			foreach (var row in visibleRows)
			{
				if (row.IsProportional)
					proportion += row.GridSize.Size;
				else
					available -= row.Size;
			}

			position = 0d;
			unit = (int)(available / proportion);
			remainder = 0d;

			for (int index = 0; index < visibleRows.Count; index++)
			{
				var row = visibleRows[index];
				row.Position = position;

				if (row.IsProportional)
				{
					double exact = unit * row.GridSize.Size;
					var whole = NumericExtensions.Floor(exact);

					if (index == visibleRows.Count - 1)
					{
						row.Size = whole + NumericExtensions.Round(remainder, 0, MidpointRounding.AwayFromZero);
					}
					else
					{
						row.Size = NumericExtensions.Clamp(whole, row.MinSize, row.MaxSize);
						remainder += exact - whole;
					}
				}

				if (row.Size > 0d)
					position += row.Size + RowSpacing;
			}

			// LayingOut is cleared only after COF6 returns, so handlers triggered by COF6 still
			// see a layout in progress.
			COF6(false, false);
			LayingOut = false;
		}

		protected void UpdateSize()
		{
			// When AV7e does not report a proportional visible column, the panel width is set to
			// the sum of the column sizes plus spacing; rows are handled the same way for height.
			if (!mVap.AV7e<Band>(VisibleColumns, column => column.IsProportional))
				RO9Q(mVap.XVCn<Band>(VisibleColumns, column => column.Size) + TotalColumnSpacing);

			if (!mVap.AV7e<Band>(VisibleRows, row => row.IsProportional))
				EO9n(mVap.XVCn<Band>(VisibleRows, row => row.Size) + TotalRowSpacing);
		}

		protected override void SLpZ(B148.r144 args)
		{
			var control = args.o147();

			var rowIndex = ControlExtensions.GetValue<int>(control, ConnectionSettings.gUWs);
			var columnIndex = ControlExtensions.GetValue<int>(control, ConnectionSettings.bUW9);
			var lastColumn = Columns.Count - 1;
			var lastRow = Rows.Count - 1;

			Band row, column;

			// A negative index means this method picks the cell: both negative uses the panel
			// cursor, and one negative uses the other band's NextIndex.
			if (rowIndex < 0 && columnIndex < 0)
			{
				row = Rows[NextRow];
				column = Columns[NextColumn];

				rowIndex = NextRow;
				ControlExtensions.SetValue<int>(control, ConnectionSettings.gUWs, rowIndex);
				columnIndex = NextColumn;
				ControlExtensions.SetValue<int>(control, ConnectionSettings.bUW9, columnIndex);

				row.NextIndex = NextColumn;
				column.NextIndex = Math.Min(NextRow, lastRow);
			}
			else if (rowIndex < 0)
			{
				column = Columns[columnIndex];
				rowIndex = column.NextIndex;
				row = Rows[rowIndex];

				ControlExtensions.SetValue<int>(control, ConnectionSettings.gUWs, rowIndex);
				column.NextIndex = Math.Min(rowIndex + 1, lastRow);
			}
			else if (columnIndex < 0)
			{
				row = Rows[rowIndex];
				columnIndex = row.NextIndex;
				column = Columns[columnIndex];

				ControlExtensions.SetValue<int>(control, ConnectionSettings.bUW9, columnIndex);
				row.NextIndex = Math.Min(columnIndex + 1, lastColumn);
			}
			else
			{
				row = Rows[rowIndex];
				column = Columns[columnIndex];

				row.NextIndex = Math.Min(rowIndex + 1, lastColumn);
				column.NextIndex = Math.Min(columnIndex + 1, lastRow);
			}

			// Moves the cursor along the row and wraps at the last column; with 3 columns, a
			// control at column 2 of row 0 leaves NextColumn 0 and NextRow 1, and NextRow stops at
			// the last row.
			if (columnIndex != lastColumn)
			{
				NextColumn = columnIndex + 1;
			}
			else
			{
				NextColumn = 0;
				NextRow = Math.Min(rowIndex + 1, lastRow);
			}

			// Any control already in the target cell is passed to ALWB, so the new control
			// replaces it; the loop walks the list that lVD1 builds from row.Controls.
			foreach (var existing in mVap.lVD1<YOFg>(row.Controls))
				if (ControlExtensions.GetValue<int>(existing, ConnectionSettings.bUW9) == columnIndex)
					ALWB(existing);

			row.Add(control);
			column.Add(control);
			// Only the row is fitted here; the column grows in Column.Add if the control needs
			// more space.
			row.Fit();

			AttachControl(control);
			UpdateSize();

			base.SLpZ(args);
		}

		private void AttachControl(YOFg control)
		{
			control.QOHh(new EventHandler<X12q>(OnControlResized));
			control.hOHt(OnControlMoved);
			control.rOHf(OnControlLayoutChanged);
			control.mOjx(OnControlStateChanged);
		}

		private void DetachControl(YOFg control)
		{
			control.jOHo(new EventHandler<X12q>(OnControlResized));
			control.FOHd(OnControlMoved);
			control.zOHv(OnControlLayoutChanged);
			control.ROjr(OnControlStateChanged);
		}

		public override void jLpp()
		{
			base.jLpp();

			NextRow = 0;
			NextColumn = 0;
		}

		protected override void rLpS(B148.r144 args)
		{
			var control = args.o147();

			DetachControl(control);

			var rowIndex = ControlExtensions.GetValue<int>(control, ConnectionSettings.gUWs);
			var columnIndex = ControlExtensions.GetValue<int>(control, ConnectionSettings.bUW9);

			var row = Rows[rowIndex];
			var column = Columns[columnIndex];

			row.Remove(control);
			column.Remove(control);

			row.Fit();
			column.Fit();

			// The cursor goes back to the freed cell so that the next automatically placed control
			// fills it.
			NextRow = rowIndex;
			NextColumn = columnIndex;

			row.NextIndex = NextColumn;
			column.NextIndex = NextRow;

			UpdateSize();

			base.rLpS(args);
		}

		public override IEnumerable<YOFg> NLKQ()
		{
			// Controls are listed row by row and, within a row, in the column order that Band.Add
			// keeps.
			return mVap.mVkR<Band, YOFg>(Rows, row => row.Controls, false);
		}

		protected override void OnResize(X12q e)
		{
			// A resize requests a relayout before the base handling runs.
			bOFW();
			base.OnResize(e);
		}

		private void OnControlStateChanged(object sender, EventArgs e)
		{
			FitBandsOf((YOFg)sender);
		}

		private void OnControlLayoutChanged(object sender, EventArgs e)
		{
			FitBandsOf((YOFg)sender);
		}

		public bool FitOnControlResize
		{
			get { return fitOnControlResize; }
			set { fitOnControlResize = value; }
		}

		private void FitBandsOf(YOFg control)
		{
			// Skipped during a layout pass unless AlwaysFit is set, and while the panel is not
			// visible; the column is refitted before the row.
			if (!AlwaysFit && LayingOut)
				return;

			if (!Visible)
				return;

			GetColumn(control).Fit();
			GetRow(control).Fit();
		}

		private void OnControlResized(object sender, EventArgs e)
		{
			if (!AlwaysFit && LayingOut)
				return;

			if (!Visible)
				return;

			var control = (YOFg)sender;

			if (FitOnControlResize)
				FitBandsOf(control);

			var margin = control.WO9s();
			// The control is forced back to its cell size minus its WO9s() extent; for example,
			// column 120, row 40 and an extent of 10 by 4 give 110 by 36.
			control.Size = new Size2D(GetColumn(control).Size - margin.Width, GetRow(control).Size - margin.Height);
		}

		public bool IgnoreControlMoves
		{
			get { return ignoreControlMoves; }
			set { ignoreControlMoves = value; }
		}

		private void OnControlMoved(object sender, EventArgs e)
		{
			if (IgnoreControlMoves)
				return;

			if (!AlwaysFit && LayingOut)
				return;

			if (!Visible)
				return;

			var control = (YOFg)sender;
			var margin = control.WO9s();

			// A moved control is put back at its band positions plus its WO9s() Left and Top.
			control.Location = new dAPE(GetColumn(control).Position + margin.Left, GetRow(control).Position + margin.Top);
		}

		public IEnumerator<TControl> GetEnumerator()
		{
			// The cast throws InvalidCastException for any control that is not a TControl.
			foreach (var control in mOsB())
				yield return (TControl)control;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override string ToString()
		{
			return string.Concat(base.ToString(), ": RowCount: ", Rows.Count.ToString(), ", ColCount: ", Columns.Count.ToString());
		}

		public GridLayoutPanel()
		{
			Rows = new List<Band>();
			columns = new List<Band>();
			// AlwaysFit starts as true, so control handlers act even during a layout pass.
			AlwaysFit = true;
		}
	}
}
