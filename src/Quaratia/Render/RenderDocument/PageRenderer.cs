/*
 * Shows a table's cells as list rows and keeps that list in step with the editor and with the
 * referenced widgets. Assigning BodyItem first detaches the old table: it unhooks its handlers and
 * restores the saved state of each tracked page cell. It then rebuilds the header, column layout
 * and rows from the new table's cell descriptors, turning each cell into display text by its data
 * type. Selection changes in non-editable mode open the single selected row's target in the
 * editor. Edits are committed directly when editable and go through the client's change manager
 * otherwise. Pointer input records hover and press locations and toggles the pressed state.
 */
using Quaratia.Utils;
namespace Quaratia.Render.RenderDocument;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;

public partial class PageRenderer : PageRendererBase<RenderItem>
{
    /// <summary>
    /// Column indices whose text cells are swapped for literal cells when BodyItem is assigned, and
    /// whose cells are shown on the add row; only Contains is used, so a duplicate index has no
    /// extra effect.
    /// </summary>
    public readonly List<int> HiddenColumns = new();

    private TableItem _repeaterScope;
    private TableItem _bodyItem;
    private readonly bool _showsAddRow;
    private ToolTipWindow _toolTip;
    private ViewPoint _hoverLocation;
    private ViewPoint _pressLocation;

    private int _editedRow;
    private int _editedColumnIndex;
    private double _editStartscrollY;
    private double _editStartscrollX;
    private double _donextScrollDeltaY;
    private double _donextScrollDeltaX;

    private TextItem _editTextItem;
    private int _dropRow;
    private int _dropColumn;
    private double _dragStartX;
    private double _dragStartY;
    private double _dragOffsetX;
    private double _dragOffsetY;
    private EditModeClickArea _clickArea;
    private static readonly double AutoScrollMargin;
    private static readonly double AutoScrollStep;
    private bool _isAutoScrolling;
    private UiTimer _autoScrollTimer;

    private TextFormat _textFormat;
    private TextFormat _boldTextFormat;
    private TextFormat _placeholderTextFormat;

    private BrushColor _backgroundColor;
    private BrushColor _headerColor;
    private BrushColor _rowColor;
    private BrushColor _alternateRowColor;
    private BrushColor _hoverColor;
    private BrushColor _selectionColor;
    private BrushColor _inactiveSelectionColor;
    private BrushColor _textColor;
    private BrushColor _disabledTextColor;
    private BrushColor _gridLineColor;
    private BrushColor _borderColor;

    private DeviceBrush _backgroundBrush;
    private DeviceBrush _headerBrush;
    private DeviceBrush _rowBrush;
    private DeviceBrush _alternateRowBrush;
    private DeviceBrush _hoverBrush;
    private DeviceBrush _selectionBrush;
    private DeviceBrush _inactiveSelectionBrush;
    private DeviceBrush _textBrush;
    private DeviceBrush _disabledTextBrush;
    private DeviceBrush _gridLineBrush;
    private DeviceBrush _borderBrush;

    private readonly TrackedSet<ListEntry> _selectedEntries;
    /// <summary>
    /// Cells whose Row and Column are looked up in the outgoing table when BodyItem is reassigned,
    /// so their widgets get their saved state back; the list is cleared afterwards.
    /// </summary>
    private readonly List<PageCellState> _pageCells;
    private bool _layoutPending;
    private readonly TrackedSet<ValueRange<int>> _selectedRanges;
    private IDictionary<Guid, Guid> _refWidgetGuidToInstanceGuid;

    internal static PageRenderer ActiveRenderer;

    /// <summary>
    /// Builds a text item of fixed height 50 with auto-size and ellipsis turned off, the given
    /// width, CellPadding as padding and the skin's default font.
    /// </summary>
    protected override RenderItem CreateText(string text, double width, int zIndex, PageRendererBase<RenderItem> renderer, bool enabled)
    {
        var temp = new TextItem
        {
            AutoSize = false,
            AutoEllipsis = false,
            Text = text,
            ItemWidth = width,
            Renderer = renderer,
            ItemHeight = 50,
            Padding = CellPadding,
            Font = GetSkin().GetDefaultFont()
        };

        return temp;
    }

    /// <summary>
    /// Returns the cell padding height negated and truncated by the int cast, so a height of 4.7
    /// gives -4, and 0 when cell padding is not used.
    /// </summary>
    protected override int PaddingHeightAdjustment => UsesCellPadding() ? -(int)CellPadding.Height : 0;

    protected override int PaddingWidthAdjustment => UsesCellPadding() ? -(int)CellPadding.Width : 0;

    protected override int PaddingLeft => UsesCellPadding() ? (int)CellPadding.Left : 0;

    protected override int PaddingTop => UsesCellPadding() ? (int)CellPadding.Top : 0;

    /// <summary>
    /// Runs the base handling first; only in non-editable mode does a selection change also load a
    /// page into the editor.
    /// </summary>
    protected override void OnSelectionChanged()
    {
        base.OnSelectionChanged();

        if (!IsEditable) OpenSelectedPage();
    }

    /// <summary>
    /// Does nothing while the editor is closed. With zero or several selected rows it clears the
    /// editor. With exactly one, it opens that row's resolved target, and a row without a target
    /// leaves the editor as it was.
    /// </summary>
    private void OpenSelectedPage()
    {
        if (!Editor.IsOpen()) return;

        var selectedRows = ListSelection.GetSelectedRows();

        if (selectedRows.Count != 1)
        {
            Editor.Clear(false, false);
            return;
        }

        var row = BodyItem.GetRow(selectedRows[0]);

        if (row.HasTarget())
            Editor.Open(row.GetTarget().Resolve(null), true, false);
    }

    public override double RowHeight => ListSettings.RowHeight;

    public override double HeaderHeight => RowHeight;

    /// <summary>
    /// Reserves 25 extra units of width while the scroll bar is visible.
    /// </summary>
    public override double PreferredWidth => base.PreferredWidth + (IsScrollBarVisible() ? 25 : 0);

    public override double BorderWidth => 1d;

    protected override bool FollowsSelection => !IsEditable;

    protected override string Title => StringResources.Get(116672);

    protected override string EmptyMessage => StringResources.Get(116734);

    protected override string AddRowToolTip => StringResources.Get(116790);

    protected override List<string> Suggestions => ListSettings.Current.Suggestions;

    /// <summary>
    /// Leaves out the add row in non-editable mode, so 10 rows with ShowsAddRow true give 9.
    /// </summary>
    public int SelectableRowCount => BodyItem.RowCount - (ShowsAddRow && !IsEditable ? 1 : 0);

    /// <summary>
    /// Is -1 when the table has no columns.
    /// </summary>
    public int LastColumnIndex => BodyItem.ColumnCount - 1;

    public bool IsEditable { get; set; }

    /// <summary>
    /// In editable mode the change is committed right away; otherwise the client's change manager
    /// executes it.
    /// </summary>
    private void ApplyChange(Change change)
    {
        if (IsEditable)
            change.Commit();
        else
            Client.ChangeManager().Execute(change, false);
    }

    /// <summary>
    /// Setting BodyItem to null runs the setter's teardown, which unhooks handlers and restores
    /// page-cell states before the base class is disposed.
    /// </summary>
    public override void Dispose()
    {
        _toolTip?.Dispose();
        _toolTip = null;

        BodyItem = null;

        base.Dispose();
    }

    public ListOptions Options { get; set; }

    public RowFilter Filter { get; set; }

    public TableItem TargetRepeaterScope { get; set; }

    /// <summary>
    /// Falls back to BodyItem while no explicit scope is set; assigning null brings the fallback
    /// back.
    /// </summary>
    public TableItem RepeaterScope
    {
        get => _repeaterScope ?? BodyItem;
        set => _repeaterScope = value;
    }

    public TableItem BodyItem
    {
        get => _bodyItem;
        set
        {
            // Computed before _bodyItem is overwritten; the old table is reset only when a
            // different table is assigned, so reassigning the same one keeps its state.
            var changed = value != BodyItem;

            if (BodyItem != null)
            {
                BodyItem.CellSelected -= OnCellSelected;
                BodyItem.CellDeselected -= OnCellDeselected;
                BodyItem.EditEnded -= OnEditEnded;
                // Unsubscribed here and subscribed again inside the update block, so the handler
                // is attached once per assignment.
                DocumentChanged -= OnDocumentChanged;

                // Uses the outgoing table's descriptors, so this must run before _bodyItem is
                // replaced.
                foreach (var pageCell in _pageCells)
                {
                    var refWidget = Client.ManagerFactory().GetInstance(BodyItem.GetCellDescriptor(pageCell.Row, pageCell.Column).Guid);

                    if (refWidget != null) refWidget.Restore(pageCell.GetSavedState());
                }

                _pageCells.Clear();

                if (changed) BodyItem.ResetState();
            }

            _bodyItem = value;

            // With null, the old table stays detached and nothing is rebuilt or re-subscribed.
            if (BodyItem == null) return;

            // Removing the handler before ResetSelection keeps the reset from reaching
            // OnListSelectionChanged; the handler is attached again at the end.
            ListSelection.SelectionChanged -= OnListSelectionChanged;
            ResetSelection();

            // The inner update scope is disposed before the outer guard, since nested using blocks
            // unwind from the inside out.
            using (new ScopeGuard(new ScopeCallback(RefreshLayout), null))
            {
                using (BeginUpdate())
                {
                    Header = BodyItem.GetHeader();
                    SetColumnLayout(CreateColumnLayout());
                    DocumentChanged += OnDocumentChanged;
                    ClearRows();

                    // Coordinates are collected here so the show calls below run only after every
                    // row has been added.
                    var hiddenCells = new List<Pair<int, int>>();
                    var pageReferenceCells = new List<Pair<int, int>>();
                    var imageReferenceCells = new List<Pair<int, int>>();

                    for (var rowIndex = 0; rowIndex < BodyItem.RowCount; ++rowIndex)
                    {
                        var rowCells = new List<string>(BodyItem.ColumnCount);

                        for (var colIndex = 0; colIndex < BodyItem.ColumnCount; ++colIndex)
                        {
                            var descriptor = BodyItem.GetCellDescriptor(rowIndex, colIndex);

                            // Stays empty for unknown types, page cells without a widget, images
                            // set to None and null literals.
                            var formattedText = "";

                            switch (descriptor.Type)
                            {
                                case DataType.Text:
                                {
                                    formattedText = descriptor.Text;

                                    // A text cell in a hidden column is replaced by a literal cell
                                    // with the same text, scoped to both repeater scopes, and
                                    // recorded for ShowCell.
                                    if (!HiddenColumns.Contains(colIndex)) break;

                                    BodyItem.SetRawCellDescriptor(rowIndex, colIndex, TableItem.CreateLiteralCell(new StringLiteral(BodyItem.GetExpressionContext(), formattedText, (LiteralOriginInfo)null, RepeaterScope, TargetRepeaterScope)), true, true);
                                    hiddenCells.Add(new Pair<int, int>(rowIndex, colIndex));
                                    break;
                                }
                                case DataType.Page:
                                {
                                    // The widget's current text becomes the cell text. The
                                    // widget's text is then set to the result of
                                    // GetFakePageTriggerItem for this cell.
                                    var refWidget = Client.ManagerFactory().GetInstance(BodyItem.GetCellDescriptor(rowIndex, colIndex).Guid);

                                    if (refWidget == null) break;

                                    formattedText = refWidget.GetText();
                                    refWidget.SetText(GetFakePageTriggerItem(rowIndex, colIndex));
                                    pageReferenceCells.Add(new Pair<int, int>(rowIndex, colIndex));
                                    break;
                                }
                                case DataType.Image:
                                {
                                    if (descriptor.Image != CellImage.None)
                                    {
                                        formattedText = descriptor.Text;
                                        imageReferenceCells.Add(new Pair<int, int>(rowIndex, colIndex));
                                    }
                                    break;
                                }
                                case DataType.Literal:
                                {
                                    // The scopes are assigned before LiteralTextValue is read.
                                    // Every literal cell is recorded as hidden, whatever its
                                    // column.
                                    var literal = descriptor.LiteralStringLiteral;

                                    if (literal == null) break;

                                    literal.RepeaterScope = RepeaterScope;
                                    literal.TargetRepeaterScope = TargetRepeaterScope;
                                    formattedText = literal.LiteralTextValue;
                                    hiddenCells.Add(new Pair<int, int>(rowIndex, colIndex));

                                    break;
                                }
                            }

                            rowCells.Add(formattedText);
                        }

                        AddRow(rowCells, false);
                    }

                    // The add row is appended only when it is enabled and the list is editable.
                    // With 3 columns it is [AddRowText, "", ""].
                    if (ShowsAddRow && IsEditable)
                    {
                        var emptyHeaderRow = new List<string> {AddRowText};

                        for (var i = 1; i < BodyItem.ColumnCount; ++i)
                            emptyHeaderRow.Add("");

                        AddRow(emptyHeaderRow, true);

                        // BodyItem.RowCount is the add row's index, right after the last body row.
                        foreach (var hiddenColumn in HiddenColumns) ShowCell(BodyItem.RowCount, hiddenColumn);
                    }

                    foreach (var cell in hiddenCells) ShowCell(cell.First, cell.Second);

                    foreach (var cell in pageReferenceCells) ShowReferencedPage(cell.First, cell.Second);

                    foreach (var cell in imageReferenceCells) ShowReferencedImage(cell.First, cell.Second);
                }
            }

            // Handlers are attached only after the rebuild, so cell events raised during it are
            // not handled here.
            BodyItem.CellSelected += OnCellSelected;
            BodyItem.CellDeselected += OnCellDeselected;
            BodyItem.EditEnded += OnEditEnded;
            ListSelection.SelectionChanged += OnListSelectionChanged;
        }
    }

    /// <summary>
    /// Passes the end of an edit on to every registered WikiItem.
    /// </summary>
    private void OnEditEnded(object sender, EventArgs e)
    {
        foreach (var instance in WidgetRegistry.GetAll().OfType<WikiItem>())
            instance.OnEditEnded();
    }

    private void OnCellSelected(object sender, PointerActionEventArgs e)
    {
        // Clicks are ignored while the repeater scope is loading.
        if (RepeaterScope.Loading) return;

        HandleClickedCell(e);
    }

    private void OnCellDeselected(object sender, PointerActionEventArgs e)
    {
        if (RepeaterScope.Loading) return;

        HandleDeselectedCell(e);
    }

    public Client Client { get; set; }

    public PageEditor Editor => Client.Editor;

    private DocumentSettings DocumentSettings => Client.ConnectorPanel().DocumentSettings;

    public bool ShowsAddRow => _showsAddRow;

    public bool IsBusy { get; set; }

    internal bool IsPressed { get; private set; }

    /// <summary>
    /// A non-left button while pressed releases the press. When the renderer is inactive, not hover
    /// tracking and without capture, only the hover location is recorded.
    /// </summary>
    internal void HandlePointer(PointerEventInfo e)
    {
        if (e.Button != AxMouseButtons.Left && IsPressed)
        {
            ReleasePress(false);
            return;
        }

        if (!IsActive() && !IsHoverTracking() && !HasCapture())
        {
            _hoverLocation = e.Location;
            return;
        }

        _pressLocation = e.Location;

        // Bounds and point are mapped through the same view transform, which is disposed
        // afterwards.
        using (var transform = CreateViewTransform())
        {
            var bounds = Geometry.TransformBounds(GetView().GetBounds(), transform);
            var isInside = bounds.Contains(Geometry.TransformPoint(_pressLocation, transform));

            // Inside while pressed releases the press, and any point while not pressed begins one.
            // Outside while pressed changes nothing.
            if (isInside && IsPressed)
                ReleasePress(false);
            else if (!IsPressed)
                BeginPress();
        }
    }
}
