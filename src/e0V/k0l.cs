using System;
using System.Collections;
using System.Collections.Generic;
using global::MelsaVan.Models.Grid;
using global::Quaratia.Platform.WindowlessControls;
using global::Quaratia.RP.Native.Grid;

namespace e0V
{
	/// <summary>
	/// Grid container: sizes its rows and columns, then places them, and keeps each child in the
	/// cell named by its row and column index properties (GridLayout.RowProperty and
	/// GridLayout.ColumnProperty).
	/// </summary>
	public class k0l<T> : GridLayout, IEnumerable<T> where T : GnV.JnP
	{
		/// <summary>
		/// A row or a column of the grid.
		/// </summary>
		[System.Diagnostics.DebuggerDisplay("{_Row ? \"Row\" : \"Col\"}: Visible:{visible} -- {gridSize}: {_Size}")]
		public class zxCr
		{
			/// <summary>
			/// Where the next child with only this band's index set is placed: a column index for
			/// a row, a row index for a column.
			/// </summary>
			private int nextIndex;

			private bool visible;

			private readonly global::Events.WeakEvent<EventArgs> visibleChanged;

			private readonly bool _Row;

			private GridTrackSize gridSize;

			private double position;

			private readonly global::Events.WeakEvent<EventArgs> sizeChanged;

			private double _Size;

			/// <summary>
			/// The children placed in this band, ordered by their index on the other axis.
			/// </summary>
			public readonly List<GnV.JnP> zWLw;

			internal int NextIndex
			{
				get { return nextIndex; }
				set { nextIndex = value; }
			}

			public bool XWjb()
			{
				return visible;
			}

			internal void SetVisible(bool value)
			{
				if (visible != value)
				{
					visible = value;
					visibleChanged.Raise(this, EventArgs.Empty);
				}
			}

			internal event EventHandler VisibleChanged
			{
				add { visibleChanged.Add(value, true); }
				remove { visibleChanged.Remove(value); }
			}

			private bool IsRow
			{
				get { return _Row; }
			}

			public GridTrackSize GridSize
			{
				get
				{
					return gridSize;
				}
				set
				{
					// Only a different object counts as a change. Fixed bands copy their size from
					// it; fit and proportional bands are sized by Fit() or by the layout.
					if (ReferenceEquals(gridSize, value)) return;

					gridSize = value;

					if (jWj8())
						Size = value.Size;
				}
			}

			internal bool IsProportional
			{
				get { return GridSize.Type == GridSizeType.Proportional; }
			}

			internal bool IsFit
			{
				get { return GridSize.Type == GridSizeType.Fit; }
			}

			public bool jWj8()
			{
				return GridSize.Type == GridSizeType.Fixed;
			}

			internal double Position
			{
				get { return position; }
				set
				{
					// Each child moves by the same offset as the band, keeping its leading margin.
					if (position != value)
					{
						position = value;
						if (IsRow)
						{
							foreach (GnV.JnP control in zWLw)
								control.Y = position + control.Margin.Top;
						}
						else
						{
							foreach (GnV.JnP control in zWLw)
								control.X = position + control.Margin.Left;
						}
					}
				}
			}

			public double mWjF()
			{
				return GridSize.GetMaxSize();
			}

			public double SWj2()
			{
				return GridSize.GetMinSize();
			}

			/// <summary>
			/// True when the size lies within the band's minimum and maximum, both included.
			/// </summary>
			public bool BWjg(double size)
			{
				return size >= SWj2() && size <= mWjF();
			}

			internal event EventHandler SizeChanged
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
					// Equal values are skipped, so SizeChanged (which lays the grid out again) is
					// not raised for nothing.
					if (_Size == value) return;

					_Size = value;

					// The event fires before the children are resized, so handlers see the new band
					// size and the old child sizes.
					sizeChanged.Raise(this, EventArgs.Empty);

					if (IsRow)
					{
						foreach (GnV.JnP control in zWLw)
							control.Height = _Size - control.Margin.Height;
					}
					else
					{
						foreach (GnV.JnP control in zWLw)
							control.Width = _Size - control.Margin.Width;
					}
				}
			}

			/// <summary>
			/// Sizes a fit band to its largest visible child plus that child's margin, or 0 when no
			/// child is visible. Other bands are left unchanged.
			/// </summary>
			internal void Fit()
			{
				if (!IsFit) return;

				double size = 0d;
				foreach (GnV.JnP control in zWLw)
				{
					if (!control.Visible)
						continue;
					double needed = IsRow ? control.MinimumHeight + control.Margin.Height : control.MinimumWidth + control.Margin.Width;
					size = Math.Max(size, needed);
				}

				Size = size;
			}

			internal void Add(GnV.JnP control)
			{
				global::Quaratia.RectD margin = control.Margin;

				// Children are kept ordered by their index on the other axis; a new child goes
				// after any with an equal index, so ties keep insertion order.
				if (IsRow)
				{
					int columnIndex = fnN.xn3.AsF1<int>(control, GridLayout.ColumnProperty);
					int index = 0;
					while (index < zWLw.Count && fnN.xn3.AsF1<int>(zWLw[index], GridLayout.ColumnProperty) <= columnIndex)
						index++;

					zWLw.Insert(index, control);
					control.Y = Position + margin.Top;

					double marginHeight = margin.Height;
					// A hidden child needs no room, so it never grows a fit band.
					double needed = control.Visible ? control.MinimumHeight + marginHeight : 0d;

					if (IsFit && needed > Size)
						Size = needed;

					control.Height = Size - marginHeight;
				}
				else
				{
					int rowIndex = fnN.xn3.AsF1<int>(control, GridLayout.RowProperty);
					int index = 0;
					while (index < zWLw.Count && fnN.xn3.AsF1<int>(zWLw[index], GridLayout.RowProperty) <= rowIndex)
						index++;

					zWLw.Insert(index, control);
					control.X = Position + margin.Left;

					double marginWidth = margin.Width;
					double needed = control.Visible ? control.MinimumWidth + marginWidth : 0d;

					if (IsFit && needed > Size)
						Size = needed;

					control.Width = Size - marginWidth;
				}
			}

			internal void Remove(GnV.JnP control)
			{
				zWLw.Remove(control);
			}

			/// <summary>
			/// GridSize is assigned before _Row is set, so a Size set made by the GridSize setter
			/// sees a column.
			/// </summary>
			public zxCr(GridTrackSize gridSize, bool row)
			{
				visible = true;
				visibleChanged = new global::Events.WeakEvent<EventArgs>();
				sizeChanged = new global::Events.WeakEvent<EventArgs>();
				zWLw = new List<GnV.JnP>();
				GridSize = gridSize;
				_Row = row;
			}
		}

		/// <summary>
		/// The rows of this grid.
		/// </summary>
		public readonly List<zxCr> gshb;

		private readonly List<zxCr> columns;

		private double rowSpacing;

		private double columnSpacing;

		/// <summary>
		/// Set while the grid lays itself out.
		/// </summary>
		protected bool LayingOut;

		/// <summary>
		/// Row where the next child without indexes goes.
		/// </summary>
		protected int NextRow;

		/// <summary>
		/// Column where the next child without indexes goes.
		/// </summary>
		protected int NextColumn;

		/// <summary>
		/// If child changes are also handled while laying out.
		/// </summary>
		protected bool AlwaysFit;

		public override void Dispose()
		{
			base.Dispose();

			foreach (GnV.JnP control in rs7e())
				DetachControl(control);
		}

		private List<zxCr> VisibleBands(List<zxCr> bands)
		{
			List<zxCr> visibleBands = new List<zxCr>();
			foreach (zxCr band in bands)
				if (band.XWjb())
					visibleBands.Add(band);
			return visibleBands;
		}

		public List<zxCr> Columns
		{
			get { return columns; }
		}

		public zxCr GetRow(GnV.JnP control)
		{
			int index = fnN.xn3.AsF1<int>(control, GridLayout.RowProperty);
			return index >= 0 && index < gshb.Count ? gshb[index] : null;
		}

		private zxCr GetColumn(GnV.JnP control)
		{
			int index = fnN.xn3.AsF1<int>(control, GridLayout.ColumnProperty);
			return index >= 0 && index < Columns.Count ? Columns[index] : null;
		}

		/// <summary>
		/// Shows or hides the row at the index.
		/// </summary>
		public void Cstc(int index, bool visible)
		{
			gshb[index].SetVisible(visible);
		}

		/// <summary>
		/// A child is shown only if the base test passes and both its row and column exist and are
		/// visible.
		/// </summary>
		protected override bool IsChildVisible(GnV.JnP child)
		{
			if (!base.IsChildVisible(child))
				return false;

			zxCr row = GetRow(child);
			if (row == null || !row.XWjb())
				return false;

			zxCr column = GetColumn(child);
			return column != null && column.XWjb();
		}

		/// <summary>
		/// Adds one row for each size, in one update batch.
		/// </summary>
		public void nshJ(IEnumerable<GridTrackSize> sizes)
		{
			using (BeginUpdateScope(true))
			{
				foreach (GridTrackSize size in sizes)
					zstn(size);
			}
		}

		/// <summary>
		/// Adds one column for each size, in one update batch.
		/// </summary>
		public void Oshq(IEnumerable<GridTrackSize> sizes)
		{
			using (BeginUpdateScope(true))
			{
				foreach (GridTrackSize size in sizes)
					AddColumn(size);
			}
		}

		/// <summary>
		/// Adds a row at the end.
		/// </summary>
		protected void zstn(GridTrackSize size)
		{
			InsertBand(gshb, gshb.Count, size, true);
		}

		private void AddColumn(GridTrackSize size)
		{
			InsertBand(Columns, Columns.Count, size, false);
		}

		private zxCr InsertBand(List<zxCr> bands, int index, GridTrackSize size, bool row)
		{
			zxCr band = new zxCr(size, row);

			// The band subscribes after the layout request, so its own size changes during that
			// call are not caught.
			bands.Insert(index, band);
			ys7h();

			band.SizeChanged += OnBandSizeChanged;
			band.VisibleChanged += OnBandVisibleChanged;
			return band;
		}

		/// <summary>
		/// Inserts a row (key GridLayout.RowProperty) or a column (key GridLayout.ColumnProperty) at
		/// the index, moves the children at or after it one band on, and adds the controls to the
		/// new band in order, one to each band of the other axis.
		/// </summary>
		public void Astz(int index, GridTrackSize size, pnc.hno<int> key, GnV.JnP[] controls)
		{
			using (BeginUpdateScope(true))
			{
				bool row = ReferenceEquals(key, GridLayout.RowProperty);
				pnc.hno<int> across = row ? GridLayout.ColumnProperty : GridLayout.RowProperty;
				List<zxCr> bands = row ? gshb : Columns;

				foreach (GnV.JnP control in rs7e())
				{
					int current = fnN.xn3.AsF1<int>(control, key);
					if (current >= index)
						fnN.xn3.TsF3<int>(control, key, current + 1);
				}

				InsertBand(bands, index, size, row);

				for (int position = 0; position < controls.Length; position++)
				{
					fnN.xn3.TsF3<int>(controls[position], key, index);
					fnN.xn3.TsF3<int>(controls[position], across, position);
					AddControl(controls[position], true);
				}
			}
		}

		/// <summary>
		/// Removes the row (key GridLayout.RowProperty) or column (key GridLayout.ColumnProperty) at
		/// the index with its children, and moves the children after it one band back.
		/// </summary>
		public void VstL(int index, pnc.hno<int> key)
		{
			using (BeginUpdateScope(true))
			{
				bool row = ReferenceEquals(key, GridLayout.RowProperty);
				List<zxCr> bands = row ? gshb : Columns;
				zxCr band = bands[index];

				foreach (GnV.JnP control in new List<GnV.JnP>(band.zWLw))
					RemoveControl(control);

				band.SizeChanged -= OnBandSizeChanged;
				band.VisibleChanged -= OnBandVisibleChanged;
				bands.RemoveAt(index);

				foreach (GnV.JnP control in rs7e())
				{
					int current = fnN.xn3.AsF1<int>(control, key);
					if (current > index)
						fnN.xn3.TsF3<int>(control, key, current - 1);
				}

				ys7h();
			}
		}

		/// <summary>
		/// Removes every child, row and column.
		/// </summary>
		public void RstY()
		{
			ClearControls();
			ClearBands(gshb);
			ClearBands(Columns);
			ys7h();
		}

		private void ClearBands(List<zxCr> bands)
		{
			foreach (zxCr band in bands)
			{
				band.SizeChanged -= OnBandSizeChanged;
				band.VisibleChanged -= OnBandVisibleChanged;
			}

			bands.Clear();
		}

		private void OnBandSizeChanged(object sender, EventArgs e)
		{
			RefreshLayout();
		}

		private void OnBandVisibleChanged(object sender, EventArgs e)
		{
			RefreshLayout();

			// After a band's visibility changes, its shown children are told that their own
			// visibility may have changed.
			foreach (GnV.JnP control in ((zxCr)sender).zWLw)
				if (control.IsShown())
					control.PropagateVisibleChanged();
		}

		private void RefreshLayout()
		{
			// Changes made during the layout pass do not start a new one, but the grid size is
			// still refreshed.
			if (!LayingOut)
				ys7h();

			UpdateSize();
		}

		/// <summary>
		/// Sets the spacing between columns.
		/// </summary>
		public void cshi(double value)
		{
			columnSpacing = value;
		}

		/// <summary>
		/// Sets the spacing between rows.
		/// </summary>
		public void NshR(double value)
		{
			rowSpacing = value;
		}

		/// <summary>
		/// Sets the spacing between rows and between columns.
		/// </summary>
		public void eshP(double value)
		{
			NshR(value);
			cshi(value);
		}

		/// <summary>
		/// N counted bands leave N - 1 gaps; with no counted band the result is minus the spacing.
		/// </summary>
		private static double TotalSpacing(List<zxCr> visibleBands, double spacing)
		{
			int count = 0;
			foreach (zxCr band in visibleBands)
				if (band.IsProportional || band.Size > 0d)
					count++;
			return (count - 1) * spacing;
		}

		protected override void iCQb()
		{
			// Set during the pass so its size and position changes are not fed back through
			// RefreshLayout or the child handlers.
			LayingOut = true;

			LayOutBands(VisibleBands(Columns), Width, columnSpacing);
			LayOutBands(VisibleBands(gshb), Height, rowSpacing);

			// LayingOut is cleared only after the children are updated, so their change events
			// in this call are still ignored.
			Invalidate(false, false);
			LayingOut = false;
		}

		private static void LayOutBands(List<zxCr> visibleBands, double length, double spacing)
		{
			double available = length - TotalSpacing(visibleBands, spacing);
			double proportion = 0d;

			foreach (zxCr band in visibleBands)
			{
				if (band.IsProportional)
					proportion += band.GridSize.Size;
				else
					available -= band.Size;
			}

			// Only the integer part of each unit is kept, so proportional bands get whole-pixel
			// sizes. Example: 300 px left over and weights 1 and 2 give sizes 100 and 200.
			int unit = (int)(available / proportion);
			double remainder = 0d;
			double position = 0d;

			for (int index = 0; index < visibleBands.Count; index++)
			{
				zxCr band = visibleBands[index];
				band.Position = position;

				if (band.IsProportional)
				{
					double exact = unit * band.GridSize.Size;
					double whole = Math.Floor(exact);

					// The last visible band takes the rounded sum of the fractional parts dropped
					// by the earlier ones, without clamping; earlier bands are clamped.
					if (index == visibleBands.Count - 1)
					{
						band.Size = whole + Math.Round(remainder, 0, MidpointRounding.AwayFromZero);
					}
					else
					{
						band.Size = Math.Min(Math.Max(whole, band.SWj2()), band.mWjF());
						remainder += exact - whole;
					}
				}

				// Empty bands take no spacing, matching TotalSpacing.
				if (band.Size > 0d)
					position += band.Size + spacing;
			}
		}

		private void UpdateSize()
		{
			// Only when no visible band is proportional does the grid take its size from the
			// bands; otherwise its size drives the bands.
			List<zxCr> visibleColumns = VisibleBands(Columns);
			if (!AnyProportional(visibleColumns))
				MinimumWidth = SumSizes(visibleColumns) + TotalSpacing(visibleColumns, columnSpacing);

			List<zxCr> visibleRows = VisibleBands(gshb);
			if (!AnyProportional(visibleRows))
				MinimumHeight = SumSizes(visibleRows) + TotalSpacing(visibleRows, rowSpacing);
		}

		private static bool AnyProportional(List<zxCr> bands)
		{
			foreach (zxCr band in bands)
				if (band.IsProportional)
					return true;
			return false;
		}

		private static double SumSizes(List<zxCr> bands)
		{
			double sum = 0d;
			foreach (zxCr band in bands)
				sum += band.Size;
			return sum;
		}

		protected override void rCla(tvx.evs e)
		{
			GnV.JnP control = e.nvgd();

			int rowIndex = fnN.xn3.AsF1<int>(control, GridLayout.RowProperty);
			int columnIndex = fnN.xn3.AsF1<int>(control, GridLayout.ColumnProperty);
			int lastColumn = Columns.Count - 1;
			int lastRow = gshb.Count - 1;

			zxCr row, column;

			// With neither index set the child goes into the next free cell and both indexes are
			// written back to it; with one set, the other comes from the band's next index.
			if (rowIndex < 0 && columnIndex < 0)
			{
				row = gshb[NextRow];
				column = Columns[NextColumn];

				rowIndex = NextRow;
				fnN.xn3.TsF3<int>(control, GridLayout.RowProperty, rowIndex);
				columnIndex = NextColumn;
				fnN.xn3.TsF3<int>(control, GridLayout.ColumnProperty, columnIndex);

				row.NextIndex = NextColumn;
				column.NextIndex = Math.Min(NextRow, lastRow);
			}
			else if (rowIndex < 0)
			{
				column = Columns[columnIndex];
				rowIndex = column.NextIndex;
				row = gshb[rowIndex];

				fnN.xn3.TsF3<int>(control, GridLayout.RowProperty, rowIndex);
				column.NextIndex = Math.Min(rowIndex + 1, lastRow);
			}
			else if (columnIndex < 0)
			{
				row = gshb[rowIndex];
				columnIndex = row.NextIndex;
				column = Columns[columnIndex];

				fnN.xn3.TsF3<int>(control, GridLayout.ColumnProperty, columnIndex);
				row.NextIndex = Math.Min(columnIndex + 1, lastColumn);
			}
			else
			{
				row = gshb[rowIndex];
				column = Columns[columnIndex];

				row.NextIndex = Math.Min(rowIndex + 1, lastColumn);
				column.NextIndex = Math.Min(columnIndex + 1, lastRow);
			}

			// Filling runs left to right; after the last column it wraps to the next row and
			// stays on the last row once it is reached.
			if (columnIndex != lastColumn)
			{
				NextColumn = columnIndex + 1;
			}
			else
			{
				NextColumn = 0;
				NextRow = Math.Min(rowIndex + 1, lastRow);
			}

			// A cell holds one child, so any child already in the target cell is removed first.
			foreach (GnV.JnP existing in new List<GnV.JnP>(row.zWLw))
				if (fnN.xn3.AsF1<int>(existing, GridLayout.ColumnProperty) == columnIndex)
					cC2p(existing);

			row.Add(control);
			column.Add(control);
			row.Fit();

			AttachControl(control);
			UpdateSize();

			base.rCla(e);
		}

		private void AttachControl(GnV.JnP control)
		{
			control.Resize += new EventHandler<Uvp.DvW>(OnControlResized);
			control.LocationChanged += OnControlMoved;
			control.VisibleChanged += new EventHandler(OnControlLayoutChanged);
			control.ps8j(new EventHandler(OnControlStateChanged));
		}

		private void DetachControl(GnV.JnP control)
		{
			control.Resize -= new EventHandler<Uvp.DvW>(OnControlResized);
			control.LocationChanged -= OnControlMoved;
			control.VisibleChanged -= new EventHandler(OnControlLayoutChanged);
			control.Es8L(new EventHandler(OnControlStateChanged));
		}

		public override void ClearControls()
		{
			base.ClearControls();

			NextRow = 0;
			NextColumn = 0;
		}

		protected override void MClY(tvx.evs e)
		{
			GnV.JnP control = e.nvgd();

			DetachControl(control);

			int rowIndex = fnN.xn3.AsF1<int>(control, GridLayout.RowProperty);
			int columnIndex = fnN.xn3.AsF1<int>(control, GridLayout.ColumnProperty);

			zxCr row = gshb[rowIndex];
			zxCr column = Columns[columnIndex];

			row.Remove(control);
			column.Remove(control);

			row.Fit();
			column.Fit();

			// The cell just emptied becomes the next place to fill.
			NextRow = rowIndex;
			NextColumn = columnIndex;

			row.NextIndex = NextColumn;
			column.NextIndex = NextRow;

			UpdateSize();

			base.MClY(e);
		}

		/// <summary>
		/// Children in row order, each row's children by column.
		/// </summary>
		public override IEnumerable<GnV.JnP> nC4T()
		{
			foreach (zxCr row in gshb)
				foreach (GnV.JnP control in row.zWLw)
					yield return control;
		}

		protected override void OnResize(Uvp.DvW e)
		{
			ys7h();
			base.OnResize(e);
		}

		private void OnControlStateChanged(object sender, EventArgs e)
		{
			FitBandsOf((GnV.JnP)sender);
		}

		private void OnControlLayoutChanged(object sender, EventArgs e)
		{
			FitBandsOf((GnV.JnP)sender);
		}

		private void FitBandsOf(GnV.JnP control)
		{
			if (!AlwaysFit && LayingOut)
				return;

			if (!Visible)
				return;

			GetColumn(control).Fit();
			GetRow(control).Fit();
		}

		private void OnControlResized(object sender, Uvp.DvW e)
		{
			if (!AlwaysFit && LayingOut)
				return;

			if (!Visible)
				return;

			GnV.JnP control = (GnV.JnP)sender;
			global::Quaratia.RectD margin = control.Margin;

			// A resize from outside is undone: the child is sized back to its cell less its
			// margin.
			control.Size = new global::Quaratia.SizeD(GetColumn(control).Size - margin.Width, GetRow(control).Size - margin.Height);
		}

		private void OnControlMoved(object sender, EventArgs e)
		{
			if (!AlwaysFit && LayingOut)
				return;

			if (!Visible)
				return;

			GnV.JnP control = (GnV.JnP)sender;
			global::Quaratia.RectD margin = control.Margin;

			// A move from outside is undone by snapping the child back to its cell origin plus its
			// margin.
			control.Location = new global::Geometry.Vector2D(GetColumn(control).Position + margin.Left, GetRow(control).Position + margin.Top);
		}

		public IEnumerator<T> GetEnumerator()
		{
			// The cast throws if a child is not a T.
			foreach (GnV.JnP control in rs7e())
				yield return (T)control;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public k0l()
		{
			VxDz.txDm.oWct5B();
			gshb = new List<zxCr>();
			columns = new List<zxCr>();
			AlwaysFit = true;
		}
	}
}
