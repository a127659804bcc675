/*
 * An abstract grid panel that lays out a scrollable list beside a narrow gutter and manages the
 * list's columns, compact styling and focus. The constructor builds the list and a 30-unit-wide
 * gutter stack, places both in the third row of a two-column, three-row layout, and subscribes
 * handlers to the list's scroll, selection, item, edit-state and height events. Replacing Columns,
 * or setting a width whose index is in range, calls JYUA afterwards. CompactGrid feeds the spacing
 * overrides and HeaderHeight. Focus requests from FocusTrigger reach GridList.Focus unless focus
 * is suppressed or HFdY returns true.
 */
using System;
using System.Collections.Generic;

namespace NC9
{
	public abstract partial class ACY<SCR> : GridDefinitions.GridDefinition where SCR : Ywq.Gwu, zCf.kCd
	{
		public static readonly string PrimaryCaption;
		public static readonly string SecondaryCaption;
		public static readonly NrVy.prKz DefaultPadding;

		/// <summary>
		/// The constructor registers OnFocusRequested through Xc8u, so firing this trigger routes
		/// to FocusGrid.
		/// </summary>
		public ACY<SCR>.arh9 FocusTrigger;
		public kHp.VHP<string, bool> StateMap;

		protected cwp.AwM LeadingStack;
		protected cwp.AwM TrailingStack;
		protected Qw3.kwG PrimaryElement;
		protected Qw3.kwG SecondaryElement;
		protected Qw3.kwG GutterHost;
		protected bool _columnsEnabled;
		protected ValueTypes.ValuePair<int, int> IndexMap;

		private Ywq.Gwu _activeRow;
		private readonly cwp.AwM _gutterStack;
		private readonly H29.T2R _gridList;
		private bool _compactHeader;
		private bool _compactColumns;
		private bool _compactRows;
		private bool _compactSelection;
		private List<ACY<SCR>.frhG> _columns;
		private bool _focusSuppressed;
		private int _lastIndex = -1;
		private bool _layoutPending;
		private bool _scrollPending;
		private bool _refreshPending;
		private readonly WeakEvents.WeakEvent<K7T.C7v> _rowEvent = new WeakEvents.WeakEvent<K7T.C7v>();
		private readonly WeakEvents.WeakEvent<P57.H55> _cellEvent = new WeakEvents.WeakEvent<P57.H55>();
		private bool _isMeasuring;
		private bool _isArranging;
		private bool _isSorting;
		private bool _isScrolling;
		private bool _isLoading;
		private readonly List<int> _selectedIndices = new List<int>();
		private int _focusedIndex;
		private bool _isRefreshing;
		private readonly EventHelpers.WeakEvent _columnsChanged = new EventHelpers.WeakEvent();
		private readonly EventHelpers.WeakEvent _selectionChanged = new EventHelpers.WeakEvent();
		private bool _isEditing;
		private bool _isDragging;
		private ACY<SCR>.arh9 _auxiliaryTrigger = new ACY<SCR>.arh9();
		private readonly EventHelpers.WeakEvent _scrollChanged = new EventHelpers.WeakEvent();
		private readonly WeakEvents.WeakEvent<M52.L5O<Qw3.kwG>> _elementEvent = new WeakEvents.WeakEvent<M52.L5O<Qw3.kwG>>();
		private readonly WeakEvents.WeakEvent<K7T.C7v> _rowActivated = new WeakEvents.WeakEvent<K7T.C7v>();
		private readonly EventHelpers.WeakEvent _sortChanged = new EventHelpers.WeakEvent();
		private readonly EventHelpers.WeakEvent _layoutChanged = new EventHelpers.WeakEvent();
		private readonly EventHelpers.WeakEvent _contentChanged = new EventHelpers.WeakEvent();
		private readonly EventHelpers.WeakEvent _focusChanged = new EventHelpers.WeakEvent();

		protected abstract Qw3.kwG CreateHeaderElement(double width, int index);
		protected abstract void OnElementClicked(object sender, N7s.v7P e);
		protected abstract SCR CreateRow(string text, double width, int index, ACY<SCR> owner, bool flag);
		protected abstract bool HasRowHeaders { get; }
		protected abstract Qw3.kwG CreateFooterElement(double width, int index);

		/// <summary>
		/// The list must be built and stored in _gridList before anything reads GridList, because
		/// that property only returns the field.
		/// </summary>
		public ACY(string name = "[grid list panel]")
		{
			QYG8(true);
			FocusTrigger = new ACY<SCR>.arh9();
			FocusTrigger.Xc8u(new EventHandler(OnFocusRequested));
			_focusedIndex = -1;
			H29.T2R grid = new H29.T2R(name);
			grid.xFEv(fraD.xraI.qESJ(31478));
			grid.PYL2(new NrVy.prKz(0d, -1d, 0d, 0d));
			grid.Padding = new NrVy.prKz(0d, 5d, 0d, 5d);
			_gridList = grid;
			// Key presses are forwarded to PYjp only when B7o.O78.HqyR() is true at construction
			// time.
			if (B7o.O78.HqyR())
			{
				GridList.KeyPress += new EventHandler<c7p.z7M>(OnGridInput);
			}
			dY7Z();
			// Two columns: a fixed 30-unit gutter column and a star column for the list. Rows: two
			// fitted rows and a star row, which holds both the gutter and the list.
			CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(30d, double.MinValue), GridSizing.GridSize.Star });
			qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
			Qw3.kwG gutter = new Qw3.kwG();
			gutter.zYQj(true);
			gutter.PYL2(NrVy.prKz.Enpm());
			GutterHost = gutter;
			cwp.AwM stack = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
			stack.PYL2(NrVy.prKz.Enpm());
			stack.Width = 30d;
			_gutterStack = stack;
			_gutterStack.SYhT(new EventHandler<N7s.v7P>(kYjf));
			GutterHost.lYUx(_gutterStack, true);
			Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(GutterHost, GridCells.GridCellArea.Column, 0);
			Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(GutterHost, GridCells.GridCellArea.Row, 2);
			lYUx(GutterHost, true);
			Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(GridList, GridCells.GridCellArea.Column, 1);
			Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(GridList, GridCells.GridCellArea.Row, 2);
			lYUx(GridList, true);
			GridList.tYhy(new EventHandler(OnGridHeightChanged));
			// The gutter stack and the list content both send their v7P events to the same kYjf
			// handler.
			GridList.Content.SYhT(new EventHandler<N7s.v7P>(kYjf));
			GridList.Scrolled += new EventHandler(vYjK);
			GridList.SelectionChanged += new EventHandler(XY7K);
			GridList.ItemChanged += new EventHandler<M52.L5O<Qw3.kwG>>(OY7T);
			GridList.CanMoveUpChanged += new EventHandler(cY7N);
			GridList.CanMoveDownChanged += new EventHandler(FY7b);
			GridList.CanRemoveSelectionChanged += new EventHandler(cY7X);
			GridList.CanEditSelectionChanged += new EventHandler(MY7B);
			GridList.ItemClick += new EventHandler<K7T.C7v>(uY7v);
			Changed += new EventHandler<B5z.g5l>(aY7f);
			// Hides the first entry of the base grid's own column collection, not one of the frhG
			// columns.
			FirstColumnVisible = false;
			MFS9(fraD.xraI.qESJ(145478));
			hOX.TOf.Current.WqDA(new EventHandler(OnEnvironmentChanged));
			mY7P();
		}

		/// <summary>
		/// Has no field of its own; it reads and writes the list's MinimumItemCount directly.
		/// </summary>
		public int CurrentIndex
		{
			get { return GridList.MinimumItemCount; }
			set { GridList.MinimumItemCount = value; }
		}

		protected H29.T2R GridList
		{
			get { return _gridList; }
		}

		public bool ColumnsEnabled
		{
			get { return _columnsEnabled; }
			// Unchanged values return at once. If Columns is still null, the new value is only
			// stored; otherwise every column receives it through bcCx.
			set
			{
				if (_columnsEnabled == value)
				{
					return;
				}
				_columnsEnabled = value;
				if (Columns == null)
				{
					return;
				}
				foreach (ACY<SCR>.frhG column in Columns)
				{
					column.bcCx(_columnsEnabled);
				}
			}
		}

		public bool Compact
		{
			// Write-only shortcut that sets all five compact flags to the same value, starting
			// with CompactGrid.
			set
			{
				CompactGrid = value;
				CompactHeader = value;
				CompactSelection = value;
				CompactColumns = value;
				CompactRows = value;
			}
		}

		public bool CompactGrid
		{
			get
			{
				// Returns false instead of touching qY1P when the list is absent.
				if (GridList == null)
				{
					return false;
				}
				return GridList.qY1P.CYcf();
			}
			set
			{
				// Turning compact on also clears selectionEnabled and zeroes the padding. Turning it off only
				// calls MYcT, so that padding and flag stay as they were.
				if (value)
				{
					GridList.ListData.selectionEnabled = false;
					GridList.Padding = NrVy.prKz.Enpm();
				}
				GridList.qY1P.MYcT(value);
			}
		}

		public bool FirstColumnVisible
		{
			get { return FHt.jHD.First<MC3.WCq<Qw3.kwG>.Trhu>(base.Columns).Visible; }
			set { FHt.jHD.First<MC3.WCq<Qw3.kwG>.Trhu>(base.Columns).Visible = value; }
		}

		public bool CompactHeader
		{
			get { return _compactHeader; }
			set { _compactHeader = value; }
		}

		public bool CompactColumns
		{
			get { return _compactColumns; }
			set { _compactColumns = value; }
		}

		public bool CompactRows
		{
			get { return _compactRows; }
			set { _compactRows = value; }
		}

		public bool CompactSelection
		{
			get { return _compactSelection; }
			set
			{
				if (_compactSelection != value)
				{
					_compactSelection = value;
				}
			}
		}

		/// <summary>
		/// The spacing overrides check xYOe before CompactGrid. For example, with both true, aFwH
		/// returns 2 and TFwX returns 2, not the compact values 1 and 0. When neither is true, the
		/// base values apply.
		/// </summary>
		protected override int iFwW()
		{
			if (CompactGrid)
			{
				return -3;
			}
			return base.iFwW();
		}

		protected override int eFwQ()
		{
			if (xYOe())
			{
				return -6;
			}
			return base.eFwQ();
		}

		protected override int aFwH()
		{
			if (xYOe())
			{
				return 2;
			}
			if (CompactGrid)
			{
				return 1;
			}
			return base.aFwH();
		}

		protected override int TFwX()
		{
			if (xYOe())
			{
				return 2;
			}
			if (CompactGrid)
			{
				return 0;
			}
			return base.TFwX();
		}

		public virtual double MeasuredTextHeight
		{
			get
			{
				// Measures a fixed string in the current font with a 10000-unit width limit and
				// keeps only the height.
				xrnm.wrnp size = Qw3.kwG.cYUn(fraD.xraI.qESJ(33154), CurrentFont, 10000d, true);
				return size.Height;
			}
		}

		/// <summary>
		/// OnGridHeightChanged adds this to the list height, so the panel grows 21 units when
		/// compact and 26 units otherwise.
		/// </summary>
		public virtual double HeaderHeight
		{
			get
			{
				if (CompactGrid)
				{
					return 21d;
				}
				return 26d;
			}
		}

		public virtual double DefaultWidth
		{
			get { return 100d; }
		}

		public virtual double DefaultOffset
		{
			get { return 0d; }
		}

		/// <summary>
		/// Both the primary and the secondary message fall back to DefaultMessage unless a subclass
		/// overrides them.
		/// </summary>
		protected virtual string PrimaryMessage
		{
			get { return DefaultMessage; }
		}

		protected virtual string SecondaryMessage
		{
			get { return DefaultMessage; }
		}

		protected virtual string DefaultMessage
		{
			get { return fraD.xraI.qESJ(32486); }
		}

		protected virtual List<string> SourceNames
		{
			get { return hOX.TOf.Current.VqD8; }
		}

		public orKY.DrKi CurrentFont
		{
			get { return hOX.TOf.Current.uqHr(); }
		}

		protected List<ACY<SCR>.frhG> ColumnList
		{
			get { return _columns; }
			private set { _columns = value; }
		}

		/// <summary>
		/// Hides the base Columns. The getter returns the stored list itself. The setter copies the
		/// given sequence, so later changes to the caller's collection are not seen, then calls
		/// JYUA.
		/// </summary>
		public new IEnumerable<ACY<SCR>.frhG> Columns
		{
			get
			{
				return ColumnList;
			}
			set
			{
				ColumnList = new List<ACY<SCR>.frhG>(value);
				JYUA();
			}
		}

		/// <summary>
		/// Splits the list's inner width evenly and gives the remainder to the last column. For
		/// example, a width of 400 with a padding width of 10 leaves 390; with 4 columns,
		/// floor(97.5) = 97, so the first three get 97 and the last gets 390 - 3*97 = 99. If the
		/// share is 30 or less, no widths change, but JYUA still runs.
		/// </summary>
		public void DistributeColumnWidths()
		{
			xrnm.wrnp size = GridList.wYFn();
			NrVy.prKz padding = GridList.Padding;
			double available = size.Width - padding.Width;
			double width = Math.Floor(available / ColumnList.Count);
			if (width > 30d)
			{
				List<ACY<SCR>.frhG> columns = FHt.jHD.c2ed<ACY<SCR>.frhG>(Columns);
				int last = columns.Count - 1;
				for (int i = 0; i < columns.Count; i++)
				{
					columns[i].Width = i == last ? available - last * width : width;
				}
			}
			JYUA();
		}

		/// <summary>
		/// An index outside 0..Count-1 is ignored, and then JYUA is not called.
		/// </summary>
		public void SetColumnWidth(int index, double width)
		{
			if (index > -1 && index < ColumnList.Count)
			{
				ColumnList[index].Width = width;
				JYUA();
			}
		}

		/// <summary>
		/// Works on a copy and assigns it back through Columns, so the setter's JYUA runs after the
		/// change.
		/// </summary>
		public void SetColumnOption(int index, bool value)
		{
			List<ACY<SCR>.frhG> columns = FHt.jHD.c2ed<ACY<SCR>.frhG>(Columns);
			columns[index].VcC5(value);
			Columns = columns;
		}

		/// <summary>
		/// The comparer is wrapped together with the column index in a kCL.BCt. No JYUA call
		/// follows here.
		/// </summary>
		public void SetColumnSorter(int index, lHZ.KHm<object, object, int> comparer)
		{
			ColumnList[index].QcC4(new kCL.BCt(index, comparer));
		}

		/// <summary>
		/// Subscribed in the constructor. When the list currently has content, it passes false,
		/// false to WYUT on that content.
		/// </summary>
		private void OnEnvironmentChanged(object sender, EventArgs e)
		{
			Qw3.kwG content = GridList.Content;
			if (content != null)
			{
				content.WYUT(false, false);
			}
		}

		private void OnGridInput(object sender, c7p.z7M e)
		{
			PYjp(e);
		}

		/// <summary>
		/// Passes the cY7z setter and the current value of _focusSuppressed to
		/// DisposableAction.Set. While _focusSuppressed is true, FocusGrid returns without
		/// focusing.
		/// </summary>
		public IDisposable SuppressFocus()
		{
			return Disposal.DisposableAction.Set(new sHu.JHH<bool>(cY7z), _focusSuppressed);
		}

		private void OnFocusRequested(object sender, EventArgs e)
		{
			FocusGrid();
		}

		/// <summary>
		/// Checks the suppression flag first and then HFdY; GridList.Focus runs only if both are
		/// false.
		/// </summary>
		public void FocusGrid()
		{
			if (_focusSuppressed)
			{
				return;
			}
			if (HFdY())
			{
				return;
			}
			GridList.Focus();
		}

		/// <summary>
		/// Opens the context menu for cell at location. The grid itself has none; subclasses that
		/// offer one override this.
		/// </summary>
		public virtual void ShowContextMenu(irxv.srxh location, Qw3.kwG cell)
		{
		}

		/// <summary>
		/// Reads and writes the list's scroll state through uYFg and IYFq; nothing is cached here.
		/// </summary>
		public irxv.srxh ScrollState
		{
			get { return GridList.uYFg(); }
			set { GridList.IYFq(value); }
		}

		/// <summary>
		/// The panel height is the list height plus the header, while the gutter takes the list
		/// height alone. For example, a 200-unit list gives 226 when not compact and 221 when
		/// compact.
		/// </summary>
		private void OnGridHeightChanged(object sender, EventArgs e)
		{
			uYL4(GridList.fYLJ() + HeaderHeight);
			GutterHost.uYL4(GridList.fYLJ());
		}
	}
}
