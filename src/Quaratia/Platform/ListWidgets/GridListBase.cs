/*
 * Provides an abstract grid-style list widget with a header element in layout row 0 and a
 * scrollable ListBodyBase in row 1, both spanning the first two of three layout columns. Row
 * count, scroll position and focus are passed straight to the body, and column width, visibility
 * and sorting act on a private list of Column objects. Subclasses supply header, footer and cell
 * widgets and pointer handling through the abstract members. The constructor builds the body and
 * header, then wires body events and the workspace theme-change event to handlers. Compact and
 * headerless states change the offsets, style indices and header height reported to the base
 * class.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.WindowlessControls;
using S2p;
using Seq = global::Wgh.zgc;

namespace Quaratia.Platform.ListWidgets
{
    public abstract partial class GridListBase<TWidget> : WidgetListBase where TWidget : Widget, IGraphicsWidget
    {
        #region Fields

        /// <summary>
        /// Created in the constructor and subscribed to OnFocusRequested, so raising it ends in
        /// HandleFocusRequest, which by default calls Focus.
        /// </summary>
        public EventEmitter FocusRequest;
        protected ListRow topRow;
        protected ListRow bottomRow;
        protected Element topElement;
        protected Element bottomElement;
        private Widget currentWidget;
        protected Element headerElement;
        private readonly ListRow headerRow;
        private readonly ListBodyBase body;
        protected bool cellsEnabled;
        private bool compactHeader;
        private bool compactSelection;
        private bool compactScrollbars;
        private bool compactColumns;
        public static readonly string DefaultName;
        public static readonly string DefaultStyleName;
        public static readonly Margin DefaultPadding;
        private List<Column> columnList;
        private bool focusSuppressed;
        /// <summary>
        /// -1 means no column has been sorted through SortByColumn yet.
        /// </summary>
        private int sortedColumnIndex = -1;
        public ValueMap<string, bool> ColumnFlags;
        private bool isMouseOver;
        private bool hasFocus;
        private bool isUpdating;
        private readonly EventRelay<CellEventArgs> cellClickedEvents = new EventRelay<CellEventArgs>();
        private readonly EventRelay<RowEventArgs> rowEvents = new EventRelay<RowEventArgs>();
        private bool isReadOnly;
        private bool isSorting;
        private bool needsReflow;
        private bool isLoaded;
        private bool isDisposed;
        private readonly List<int> selectedIndices = new List<int>();
        /// <summary>
        /// -1 means no row is hovered; the constructor also sets it to -1.
        /// </summary>
        private int hoverIndex;
        private bool isRefreshing;
        private readonly RequestFlag selectionRequest = new RequestFlag();
        private readonly RequestFlag scrollRequest = new RequestFlag();
        protected RangeMap<int, int> rowIndexMap;
        private bool isPressed;
        private bool isInitialized;
        private EventEmitter changeEmitter = new EventEmitter();
        private readonly RequestFlag updateRequest = new RequestFlag();
        private readonly EventRelay<ValueEventArgs<Element>> cellCreatedEvents = new EventRelay<ValueEventArgs<Element>>();
        private readonly EventRelay<CellEventArgs> cellDoubleClickedEvents = new EventRelay<CellEventArgs>();
        private readonly RequestFlag refreshRequest = new RequestFlag();
        private readonly RequestFlag reflowRequest = new RequestFlag();
        private readonly RequestFlag measureRequest = new RequestFlag();
        private readonly RequestFlag renderRequest = new RequestFlag();

        #endregion

        #region Init

        /// <summary>
        /// Subclass factory for one header cell of the given width and column index.
        /// </summary>
        protected abstract Element CreateHeaderCell(double width, int columnIndex);

        protected abstract void HandlePointerPressed(object sender, PointerEventArgs e);

        protected abstract TWidget CreateCellWidget(string text, double width, int columnIndex, GridListBase<TWidget> owner, bool cache);

        protected abstract bool HasSelectionColumn { get; }

        protected abstract Element CreateFooterCell(double width, int columnIndex);

        #endregion

        #region Properties

        /// <summary>
        /// Row count lives in the body; nothing is cached here, so reads always reflect Body.
        /// </summary>
        public int Rows
        {
            get
            {
                return Body.GetRowCount();
            }
            set
            {
                Body.SetRowCount(value);
            }
        }

        protected ListBodyBase Body
        {
            get { return body; }
        }

        /// <summary>
        /// Write-only. Columns are only touched when the value actually changes; if there are no
        /// columns yet, the flag is stored but applied to none.
        /// </summary>
        public bool CellsEnabled
        {
            set
            {
                if (cellsEnabled != value)
                {
                    cellsEnabled = value;
                    if (Columns == null)
                    {
                        return;
                    }
                    foreach (Column column in Columns)
                    {
                        column.SetEnabled(cellsEnabled);
                    }
                }
            }
        }

        /// <summary>
        /// Write-only. IsCompact is set first because only it changes the body: a true value turns
        /// off auto padding and zeroes the body padding, while the other four setters just store
        /// flags. A false value leaves the padding as it is.
        /// </summary>
        public bool UseCompactStyle
        {
            set
            {
                IsCompact = value;
                CompactHeader = value;
                CompactColumns = value;
                CompactSelection = value;
                CompactScrollbars = value;
            }
        }

        /// <summary>
        /// The getter tolerates a missing body and reports false, but the setter dereferences Body
        /// without a check, so it needs the body the constructor creates.
        /// </summary>
        public bool IsCompact
        {
            get
            {
                if (Body == null)
                {
                    return false;
                }
                return Body.Presenter.IsCompact();
            }
            set
            {
                if (value)
                {
                    Body.Presenter.AutoPadding = false;
                    Body.SetPadding(Margin.Zero);
                }
                Body.Presenter.SetCompact(value);
            }
        }

        /// <summary>
        /// Reads and writes base.Columns, not the ColumnList-backed Columns declared below.
        /// </summary>
        public bool FirstColumnVisible
        {
            get
            {
                return Seq.First(base.Columns).Visible;
            }
            set
            {
                Seq.First(base.Columns).Visible = value;
            }
        }

        public bool CompactHeader
        {
            get { return compactHeader; }
            set { compactHeader = value; }
        }

        public bool CompactSelection
        {
            get { return compactSelection; }
            set { compactSelection = value; }
        }

        public bool CompactScrollbars
        {
            get { return compactScrollbars; }
            set { compactScrollbars = value; }
        }

        public bool CompactColumns
        {
            get { return compactColumns; }
            set
            {
                if (compactColumns != value)
                {
                    compactColumns = value;
                }
            }
        }

        /// <summary>
        /// In compact mode the header is shifted by -3 instead of the base offset.
        /// </summary>
        protected override int HeaderTopOffset
        {
            get
            {
                if (IsCompact)
                {
                    return -3;
                }
                return base.HeaderTopOffset;
            }
        }

        /// <summary>
        /// A headerless grid moves the content up by 6 instead of using the base offset.
        /// </summary>
        protected override int ContentTopOffset
        {
            get
            {
                if (IsHeaderless())
                {
                    return -6;
                }
                return base.ContentTopOffset;
            }
        }

        /// <summary>
        /// Headerless takes precedence over compact: headerless gives 2, compact gives 1, otherwise
        /// the base index.
        /// </summary>
        protected override int HeaderStyleIndex
        {
            get
            {
                if (IsHeaderless())
                {
                    return 2;
                }
                if (IsCompact)
                {
                    return 1;
                }
                return base.HeaderStyleIndex;
            }
        }

        /// <summary>
        /// Same precedence as HeaderStyleIndex, but compact rows use index 0.
        /// </summary>
        protected override int RowStyleIndex
        {
            get
            {
                if (IsHeaderless())
                {
                    return 2;
                }
                if (IsCompact)
                {
                    return 0;
                }
                return base.RowStyleIndex;
            }
        }

        /// <summary>
        /// Measured, not fixed: the height of a table string in the workspace default font with a
        /// 10000 width limit, so it follows font changes.
        /// </summary>
        public virtual double RowHeight
        {
            get
            {
                Size2D size = Element.MeasureText(StringTable.Get(33518), TextFont, 10000d, true);
                return size.Height;
            }
        }

        /// <summary>
        /// Used by OnBodyHeightChanged to size the whole grid above the body.
        /// </summary>
        public virtual double HeaderHeight
        {
            get
            {
                if (IsCompact)
                {
                    return 21d;
                }
                return 26d;
            }
        }

        public virtual double DefaultColumnWidth
        {
            get { return 100d; }
        }

        public virtual double FooterHeight
        {
            get { return 0d; }
        }

        /// <summary>
        /// Header and footer rows share DefaultRowName unless a subclass overrides them.
        /// </summary>
        protected virtual string HeaderRowName
        {
            get { return DefaultRowName; }
        }

        protected virtual string FooterRowName
        {
            get { return DefaultRowName; }
        }

        protected virtual string DefaultRowName
        {
            get { return StringTable.Get(32850); }
        }

        protected virtual List<string> SampleValues
        {
            get
            {
                return Workspace.Current.SampleTexts;
            }
        }

        public FontInfo TextFont
        {
            get
            {
                return Workspace.Current.GetDefaultFont();
            }
        }

        protected List<Column> ColumnList
        {
            get { return columnList; }
            private set { columnList = value; }
        }

        /// <summary>
        /// Hides the base Columns member. The setter copies the sequence into a new list, so later
        /// changes to the caller's collection do not alter the grid, then calls Invalidate; the
        /// getter returns the live list.
        /// </summary>
        public new IEnumerable<Column> Columns
        {
            get { return ColumnList; }
            set
            {
                ColumnList = new List<Column>(value);
                Invalidate();
            }
        }

        /// <summary>
        /// Lazily yields each width in column order, read at enumeration time rather than when the
        /// property is accessed.
        /// </summary>
        public IEnumerable<double> ColumnsWidth
        {
            get
            {
                foreach (Column column in ColumnList)
                {
                    yield return column.Width;
                }
            }
        }

        public ScrollPoint ScrollPosition
        {
            get
            {
                return Body.GetScrollPosition();
            }
            set
            {
                Body.SetScrollPosition(value);
            }
        }

        #endregion

        #region Column definitions

        /// <summary>
        /// Splits the body's inner width evenly and gives any remainder to the last column.
        /// Example: width 410 with padding width 10 gives 400; three columns get floor(133.33) =
        /// 133, 133 and 400 - 2 * 133 = 134. If the share is 30 or less, widths stay unchanged, but
        /// Invalidate still runs.
        /// </summary>
        public void AutoFitColumns()
        {
            Size2D size = Body.GetSize();
            double availableWidth = size.Width - Body.GetPadding().Width;
            double columnWidth = Math.Floor(availableWidth / ColumnList.Count);
            if (columnWidth > 30d)
            {
                List<Column> columns = Seq.ITqD(Columns);
                int lastIndex = columns.Count - 1;
                for (int index = 0; index < Seq.Count(columns); index++)
                {
                    columns[index].Width = index == lastIndex ? availableWidth - lastIndex * columnWidth : columnWidth;
                }
            }
            Invalidate();
        }

        // Widths of each of the columns in the grid in pixels.
        public void SetColumnWidth(int column, double width)
        {
            // An out-of-range index is ignored without invalidating.
            if (column <= -1 || column >= ColumnList.Count)
                return;
            ColumnList[column].Width = width;
            Invalidate();
        }

        // Whether or not each column is visible
        public void SetColumnVisible(int column, bool flag)
        {
            // Goes through the Columns setter so the list is replaced and Invalidate runs.
            List<Column> cols = Seq.ITqD(Columns);
            cols[column].SetVisible(flag);
            Columns = cols;
        }

        // Specifies the type that each of the columns is sorted by
        public void SetColumnSortType(int column, SortTypes? sortType)
        {
            // A null sortType or any value other than the three listed leaves the comparison null,
            // and it is still passed to SortColumnBy.
            CompareFunc<object, object, int> comparison = null;
            if (sortType.HasValue)
            {
                switch (sortType.GetValueOrDefault())
                {
                    case SortTypes.Text:
                        comparison = CompareAsText;
                        break;
                    case SortTypes.DateAsString:
                        comparison = CompareAsDate;
                        break;
                    case SortTypes.Number:
                        comparison = CompareAsNumber;
                        break;
                }
            }
            SortColumnBy(column, comparison);
        }

        public void SortColumnBy(int column, CompareFunc<object, object, int> comparison)
        {
            // Indexes ColumnList directly; the column raises its own sort request with the index
            // and comparison.
            ColumnList[column].SortBy(new SortByEventArgs(column, comparison));
        }

        #endregion

        #region Constructor

        public GridListBase(string name = "[grid list panel]")
        {
            // Runtime setup runs before any element is created.
            AppRuntime.EnsureInitialized();
            SetItemVisible(true);
            FocusRequest = new EventEmitter();
            FocusRequest.Subscribe(OnFocusRequested);
            hoverIndex = -1;

            // Create body control
            ListBodyBase listBody = new ListBodyBase(name);
            listBody.SetStyleName(StringTable.Get(31478));
            listBody.SetMargin(new Margin(0d, -1d, 0d, 0d));
            listBody.SetPadding(new Margin(0d, 5d, 0d, 5d));
            body = listBody;

            // The pre-select hook is registered only in player mode, so HandlePreSelect is never
            // reached otherwise.
            if (PlayerMode.IsPlaying())
            {
                Body.AddPreSelectHandler(OnBodyPreSelect);
            }

            // Columns are initialized before layout tracks are defined and before
            // FirstColumnVisible reads the first column.
            InitializeColumns();
            // Layout: a fixed 30 header row over an auto-sized body row; two fill columns, spanned
            // by header and body, plus an auto column.
            SetRowDefinitions(new TrackSize[] { TrackSize.Fixed(30d, double.MinValue), TrackSize.Auto });
            SetColumnDefinitions(new TrackSize[] { TrackSize.Fill, TrackSize.Fill, TrackSize.Auto });

            // Add header structure
            Element header = new Element();
            header.SetClipToBounds(true);
            header.SetMargin(Margin.Zero);
            headerElement = header;

            ListRow row = new ListRow(true, 0d, true, null);
            row.SetMargin(Margin.Zero);
            row.Width = 30d;
            headerRow = row;
            // Pointer presses on both the header row and the body content go to the same
            // OnPointerPressed handler.
            headerRow.AddPointerPressedHandler(OnPointerPressed);
            headerElement.AddChildElement(headerRow, true);

            LayoutProperties.Set<int>(headerElement, LayoutProperty.Row, 0);
            LayoutProperties.Set<int>(headerElement, LayoutProperty.ColumnSpan, 2);
            AddChildElement(headerElement, true);

            // Add body structure
            LayoutProperties.Set<int>(Body, LayoutProperty.Row, 1);
            LayoutProperties.Set<int>(Body, LayoutProperty.ColumnSpan, 2);
            AddChildElement(Body, true);

            Body.AddHeightChangedHandler(OnBodyHeightChanged);
            Body.Content.AddPointerPressedHandler(OnPointerPressed);
            Body.Scrolled += OnBodyScrolled;
            Body.AddSelectionChangedHandler(OnBodySelectionChanged);
            Body.AddCellCreatedHandler(OnBodyCellCreated);
            Body.AddGotFocusHandler(OnBodyGotFocus);
            Body.AddLostFocusHandler(OnBodyLostFocus);
            Body.AddMouseEnterHandler(OnBodyMouseEnter);
            Body.AddMouseLeaveHandler(OnBodyMouseLeave);
            Body.AddCellClickedHandler(OnBodyCellClicked);

            AddPropertyChangedHandler(OnGridListPanelPropertyChanged);

            // Set only after InitializeColumns, since it reads the first column.
            FirstColumnVisible = false;

            SetName(StringTable.Get(145828));

            // Theme changes of the current workspace trigger a refresh of the body content.
            Workspace.Current.AddThemeChangedHandler(OnWorkspaceChanged);
            UpdateLayout();
        }

        #endregion

        #region Events

        /// <summary>
        /// Refreshes the body content when it exists; with no content the event is ignored.
        /// </summary>
        private void OnWorkspaceChanged(object sender, EventArgs e)
        {
            Element content = Body.Content;
            if (content != null)
            {
                content.Refresh(false, false);
            }
        }

        private void OnBodyPreSelect(object sender, PreSelectEventArgs e)
        {
            HandlePreSelect(e);
        }

        /// <summary>
        /// The grid height follows the body plus HeaderHeight. Example: a 200 body in compact mode
        /// gives 221, otherwise 226.
        /// </summary>
        private void OnBodyHeightChanged(object sender, EventArgs e)
        {
            SetHeight(Body.GetHeight() + HeaderHeight);
            headerElement.SetHeight(Body.GetHeight());
        }

        #endregion

        #region Focus

        public IDisposable SuppressFocus()
        {
            // Scopes.Set receives a setter for FocusSuppressed together with the current
            // focusSuppressed value; while the flag is true, Focus does nothing.
            return Scopes.Set(new Setter<bool>(value => FocusSuppressed = value), focusSuppressed);
        }

        protected virtual void HandleFocusRequest()
        {
            Focus();
        }

        protected void OnFocusRequested(object sender, EventArgs e)
        {
            HandleFocusRequest();
        }

        //Set the focus to the body unless focus is suppressed or already held
        public void Focus()
        {
            // Suppression wins over any focus request, including those raised through
            // FocusRequest.
            if (focusSuppressed)
            {
                return;
            }
            // Body.Focus is skipped when the grid already reports focus.
            if (!IsFocused())
            {
                Body.Focus();
            }
        }

        #endregion

        #region Sorting

        public void Sort(int column)
        {
            // Passes the column's current IsSortAscending flag, which SortByColumn stores negated,
            // so the flag flips on every call: true is stored as false, then false as true.
            SortByColumn(column, Seq.uT4I(Columns, column).IsSortAscending());
        }

        public void SortByColumn(int column, bool ascending)
        {
            Column sortColumn = Seq.uT4I(Columns, column);
            // Every column is reset first, so only the sorted column keeps a true ascending flag.
            foreach (Column col in Columns)
            {
                col.SetSortAscending(false);
            }
            sortColumn.SetSortAscending(!ascending);
            // The column's comparer is cast to a row comparer before the rows are sorted.
            SortRows((IComparer<ListRow>)sortColumn.GetComparer());
            // The index is recorded only after SortRows returns.
            sortedColumnIndex = column;
        }

        #endregion
    }
}
