/*
 * Drives a grid editor for a repeater's data set, kept in step with `Data`. It draws the header
 * and corner cells and builds numbered row handles that either select a row or insert one. Column
 * add, remove and move rebuild headers, optional secondary headers and per-row cells inside a
 * `GridUpdateScope` tied to `OnColumnsUpdated`, then reset the grid and body width to the headers'
 * total width. Typed text and page or expression values become a `CellEditorGroup`, after
 * `AdjustCellValue` has had the chance to resolve or cancel them. Row -1 stands for the
 * column-header row throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.IconInternals;
using Quaratia.Drawing;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Forms;
using Quaratia.VisualObjects;
using Quaratia.VisualObjects.Primitives;
using Quaratia.VisualObjects.Tools;
using Quaratia.Controls.Panels;
using Quaratia.UndoObjects;
using DomPath = Quaratia.DocumentModel.DocumentObjectPath;
using Quaratia.Data;
using Quaratia.Platform;
using Quaratia.VisualObjects.Widgets;
using Quaratia.IconInternals.Drawings;

using Quaratia.Data.Objects;
using Quaratia.Forms.TaskRunners;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Utils;
namespace Quaratia.Controls
{
    public partial class RepeaterGrid : DataGrid<RepeaterDataSet>
    {
        /// <summary>
        /// Both fields are computed once per type from `Drawer.HandleSize`, half of a dimension
        /// plus 2, so a handle 8 high gives `t7h0` = 6.
        /// </summary>
        static RepeaterGrid()
        {
            t7h0 = Drawer.HandleSize.Height / 2d + 2d;
            k7hC = Drawer.HandleSize.Width / 2d + 2d;
        }

        protected override void DrawHeader(object sender, DrawingEventArgs e)
        {
            var frame = (sender as DrawRingHandle).Frame;
            // Clamping keeps a zero or negative frame width drawable, so a width of 0 becomes 1.
            frame.Width = Math.Max(1d, frame.Width);
            ControlState state = ControlState.Normal;
            if (!IsEditable)
            {
                state = state | ControlState.Disabled;
            }
            var params1 = new ControlParameters();
            params1.Rect = frame.GetDrawRect(0);
            params1.Type = ControlType.GridHeader;
            params1.IsSymbol = false;
            params1.State = state;
            params1.Text = "";
            var params2 = params1;
            // Draws the full header control with empty text, while `DrawCornerHeader` paints only
            // the background.
            Drawer.Control(e.Graphics, params2, Font, false, false, default(TextRenderOptions));
        }

        /// <summary>
        /// Each row handle gets the standard font, the add-column tooltip and the shared mouse-down
        /// handler, so all rows behave alike.
        /// </summary>
        protected override DrawRingHandle CreateRingHandle(double height, int row)
        {
            var ringHandle = new CustomGridRingHandle(this, height, row);
            ringHandle.Font = GetStandardFont();
            ringHandle.ToolTip = L10N.T("AddRepeaterColumn", "Add Repeater Column");
            ringHandle.MouseDown += RingHandle_MouseDown;
            return ringHandle;
        }

        /// <summary>
        /// Right-click opens the context menu and marks the event handled. Left-click inserts a row
        /// when the handle currently shows the add-row caption (the hover state), and otherwise
        /// selects the row. Other buttons do nothing.
        /// </summary>
        void RingHandle_MouseDown(object sender, HandleMouseEventArgs e)
        {
            var ringHandle = sender as CustomGridRingHandle;
            if(ringHandle == null)
            {
                return;
            }
            if (MouseButtonTest.IsRight(e.Button))
            {
                e.Handled = true;
                ShowContextMenu(e.Location, ringHandle);
                return;
            }
            if (MouseButtonTest.IsLeft(e.Button))
            {
                if (ringHandle.ShowsAddText)
                {
                    // The vertical click position is passed on along with the handle.
                    InsertDataRow(ringHandle, e.Location.Y);
                }
                else
                {
                    SelectRow(ringHandle);
                }
            }
        }

        /// <summary>
        /// Anchoring at the row's first handle and extending to `LastColumnIndex` selects the whole
        /// row as one selection change. If the row has no handles, the anchor is null.
        /// </summary>
        private void SelectRow(CustomGridRingHandle ringHandle)
        {
            using (BeginSelectionChange())
            {
                SetSelectionAnchor(GetRowHandles(ringHandle.Row).FirstOrDefault());
                ExtendSelectionToCell(new Pair<int, int>(ringHandle.Row, LastColumnIndex));
            }
        }

        /// <summary>
        /// Inserts new column with header.
        /// </summary>
        private void InsertDataColumn(int index)
        {
            // Called before any handle or column is mutated.
            WillChangeCellValue();
            using (new GridUpdateScope(new GridUpdateCallback(OnColumnsUpdated), null))
            {
                // Columns at or after `index` are shifted up first so the new column can take
                // `index`. With columns 0..3 and an insert at 2, columns 2 and 3 become 3 and 4.
                foreach (var column in Columns.Where(c => c.Column >= index))
                {
                    column.Column = column.Column + 1;
                }
                var newColumn = new GridColumn()
                {
                    Width = DefaultColumnWidth,
                    Selected = false,
                    Column = index,
                    CellStyle = DefaultCellStyle
                };
                Columns.Insert(index, newColumn);

                // The name is read from `Data`, so the data set must already hold a column at
                // `index` when this runs.
                UpdateColumnHeader(index, Data.GetColumn(index).Name, false);
                foreach (var row in Items)
                {
                    // Every existing row gets an empty cell at the new position, keeping each
                    // row's cell count equal to the column count.
                    row.InsertCell(index, CreateCell(string.Empty, RowHeight, index, false), true);
                }
            }
            // Width is reset only after the update scope has closed, so it reflects the rebuilt
            // headers.
            Width = ColumnHeaders.TotalWidth;
            Body.Width = ColumnHeaders.TotalWidth;

            // The change handler is bound only after the column exists, outside the update scope.
            BindColumn(new EventHandler(ColumnData_Changed), index);
        }

        /// <summary>
        /// Mirrors `InsertDataColumn` in reverse order: it unbinds, disposes the header, the
        /// secondary header and every row's cell at `index`, then shifts later columns down.
        /// Removing column 1 of 0..3 turns 2 and 3 into 1 and 2, and `RemoveAt(1)` then drops the
        /// removed entry by list position.
        /// </summary>
        private void RemoveDataColumn(int index)
        {
            WillChangeCellValue();

            using (new GridUpdateScope(new GridUpdateCallback(OnColumnsUpdated), null))
            {
                UnbindColumn(new EventHandler(ColumnData_Changed), index);
                DrawRingHandle header = ColumnHeaders.GetHandle(index);
                ColumnHeaders.Remove(header);
                header.Dispose();
                // A secondary header handle exists only when `ShowSecondaryHeader` is true, so it
                // is only looked up then.
                if (ShowSecondaryHeader)
                {
                    DrawRingHandle secondaryHeader = SecondaryHeaders.GetHandle(index);
                    SecondaryHeaders.Remove(secondaryHeader);
                    secondaryHeader.Dispose();
                }
                foreach (var row in Items)
                {
                    DrawRingHandle cell = row.GetHandle(index);
                    row.Remove(cell);
                    cell.Dispose();
                }
                foreach (var column in Columns.Where(c => c.Column > index))
                {
                    column.Column = column.Column - 1;
                }
                Columns.RemoveAt(index);
            }
            Width = ColumnHeaders.TotalWidth;
            Body.Width = ColumnHeaders.TotalWidth;
        }

        private void ColumnEditor_Removed(object sender, EventArgs e)
        {
            var editor = (ColumnEditorBase)sender;
            // The anchor is cleared before `RemoveDataColumn` disposes the column's handles.
            SetSelectionAnchor(null);
            RemoveDataColumn(editor.Column);
            // Clamps the new selection to the last remaining column. If `Data` now has 2 columns
            // and the editor was on column 2, column 1 gets selected.
            int column = Math.Min(editor.Column, Data.ColumnCount - 1);
            using (BeginSelectionChange())
            {
                // Starting at header row -1 and extending to `LastRowIndex` selects the whole
                // column.
                SetSelectionAnchor(GetCellHandle(-1, column));
                ExtendSelection(GetCellHandle(LastRowIndex, column));
            }
        }

        /// <summary>
        /// After a move, the moved column at `ToColumn` is selected from header to last row.
        /// </summary>
        private void ColumnMove_Done(object sender, EventArgs e)
        {
            var move = (ColumnMoveAction)sender;
            SetSelectionAnchor(null);
            MoveDataColumn(move.FromColumn, move.ToColumn);
            using (BeginSelectionChange())
            {
                SetSelectionAnchor(GetCellHandle(-1, move.ToColumn));
                ExtendSelection(GetCellHandle(LastRowIndex, move.ToColumn));
            }
        }

        /// <summary>
        /// Undo swaps the move's arguments and selects the column back at `FromColumn`.
        /// </summary>
        private void ColumnMove_Undone(object sender, EventArgs e)
        {
            var move = (ColumnMoveAction)sender;
            SetSelectionAnchor(null);
            MoveDataColumn(move.ToColumn, move.FromColumn);
            using (BeginSelectionChange())
            {
                SetSelectionAnchor(GetCellHandle(-1, move.FromColumn));
                ExtendSelection(GetCellHandle(LastRowIndex, move.FromColumn));
            }
        }

        private CellEditor CreateTextEditor(string text, int row, int column)
        {
            // For columns listed in `L7h6`, the text is wrapped as a `StringLiteral` that reuses
            // the scope of the cell's current expression, or a null scope if it has none. Other
            // columns get plain text.
            if (L7h6.Contains(column))
            {
                CellValue current = DataSource.GetCell(row, column);
                StringLiteral literal = current.GetExpression();
                var scope = literal != null ? literal.Scope : null;
                return CreateEditor(CellValues.FromExpression(new StringLiteral(DataSource.Document, text, scope, DataSource, GetExpressionContext())), row, column, false, false, true);
            }
            return CreateEditor(CellValues.FromText(text), row, column, false, false, true);
        }

        private CellEditor CreatePageEditor(Guid pageId, int row, int column)
        {
            return CreateEditor(CellValues.FromPage(pageId), row, column, false, false, true);
        }

        private CellEditor CreateExpressionEditor(StringLiteral expression, int row, int column)
        {
            return CreateEditor(CellValues.FromExpression(expression), row, column, false, false, true);
        }

        /// <summary>
        /// Returns null when the value is cancelled or the header name is empty or invalid.
        /// Otherwise it returns a group that always ends with a `CellValueEditor`, optionally
        /// preceded by a column-header or new-row editor.
        /// </summary>
        private CellEditor CreateEditor(CellValue value, int row, int column, bool forceCellEditor = false, bool skipColumnEditor = false, bool validateName = true)
        {
            var editors = new CellEditorGroup();
            AddCommonEditors(editors);
            CellValue? adjusted = AdjustCellValue(value, row, column);
            if (!adjusted.HasValue)
            {
                return null;
            }
            value = adjusted.Value;
            // Header-row edits validate the column name, not a cell value.
            if (row == -1)
            {
                // The edited column's own name is removed from the list so keeping its current
                // name is not a conflict.
                var otherNames = new List<string>(Data.ColumnNames);
                if (column < Data.ColumnCount)
                {
                    otherNames.RemoveAt(column);
                }
                else if (CanAddColumns && !skipColumnEditor)
                {
                    var columnEditor = new ColumnHeaderEditor(Data, column, true);
                    columnEditor.Applied += new EventHandler(ColumnEditor_Applied);
                    columnEditor.Removed += new EventHandler(ColumnEditor_Removed);
                    editors.Add(columnEditor);
                }
                string name = value.Text;
                if (string.IsNullOrEmpty(name))
                {
                    // An empty name discards the whole group, including any column editor already
                    // added.
                    return null;
                }
                // `ColumnName` may rewrite `name` through `ref`. On failure, the error is shown
                // only if `ErrorMessages.ShouldShow` allows it, but the edit is rejected either
                // way.
                if (validateName && !CellValues.ColumnName(ref name, otherNames, out string error))
                {
                    if (ErrorMessages.ShouldShow(error))
                    {
                        ShowNameError(true);
                    }
                    return null;
                }
                value.Text = name;
            }
            else if (!forceCellEditor && row >= Data.RowCount)
            {
                var rowEditor = new NewRowEditor(Data, row, column, true);
                rowEditor.Applied += new EventHandler(NewRowEditor_Applied);
                rowEditor.Removed += new EventHandler(NewRowEditor_Removed);
                editors.Add(rowEditor);
            }
            var cellEditor = new CellValueEditor(Data, row, column, value, GetColumnOptions(column), GetColumnOptions(column), true);
            cellEditor.Applied += new EventHandler(CellEditor_Changed);
            cellEditor.Removed += new EventHandler(CellEditor_Changed);
            editors.Add(cellEditor);
            return editors;
        }

        /// <summary>
        /// Returns null to mean no change is needed. Otherwise it returns the value, possibly
        /// retyped.
        /// </summary>
        private CellValue? AdjustCellValue(CellValue value, int row, int column)
        {
            bool isText = value.Type == DataType.Text || value.Type == DataType.Literal;
            CellValue current = Data.GetCell(row, column);
            // Text typed over a page cell is matched against page names. Typing the current page's
            // own name returns null, and the first page with a matching name sets `PageId`. With
            // no match, the value falls through unchanged as text.
            if (current.Type == DataType.Page && isText)
            {
                var currentPage = hdw.Xdn.kxd().rCA5().Wm04(current.PageId);
                string pageName = value.Text;
                if (currentPage != null && currentPage.rmhH() == pageName)
                {
                    return null;
                }
                foreach (Guid pageId in hdw.Xdn.kxd().rCA5().Sitemap.GetPageIds())
                {
                    if (hdw.Xdn.kxd().rCA5().Wm04(pageId).rmhH() == pageName)
                    {
                        value.PageId = pageId;
                        return value;
                    }
                }
            }
            // Typing the current image's name returns null. A found image is attached, and an
            // unknown name leaves the value as plain text.
            if (current.Type == DataType.Image && isText)
            {
                string imageName = value.Text;
                if (imageName == current.Text)
                {
                    return null;
                }
                var image = Data.FindImage(imageName);
                if (!image.IsEmpty())
                {
                    value.SetImage(image, imageName);
                }
            }
            // A page value on the header row shows the page's name as its text, or empty text when
            // the page is not found.
            if (row == -1 && value.Type == DataType.Page)
            {
                var page = hdw.Xdn.kxd().rCA5().Wm04(value.PageId);
                value.Text = page != null ? page.rmhH() : string.Empty;
                return value;
            }
            return value;
        }

        /// <summary>
        /// The secondary header is hidden on read-only repeaters even when it is enabled.
        /// </summary>
        protected override bool ShowSecondaryHeader
        {
            get { return SecondaryHeaderEnabled && !IsReadOnlyRepeater; }
        }

        /// <summary>
        /// Each header is editable, and its `ValueChanged` renames the data column, so header edits
        /// flow straight into `Data`.
        /// </summary>
        protected override DrawRingHandle CreateColumnHeader(double width, int column)
        {
            var header = new ColumnHeaderCell(Client, (Data.Owner as Repeater).BaseDiagram);
            header.Height = RowHeight;
            header.Width = width;
            header.IsEditable = true;
            header.Font = GetStandardFont();
            header.Padding = HeaderPadding;
            header.SetTextColor(HeaderTextColor);
            header.ValueChanged += new EventHandler<ColumnHeaderChangedEventArgs>(ColumnHeader_ValueChanged);
            header.SetColumnInfo(Data.GetColumn(column).GetHeaderInfo());
            return header;
        }

        private void ColumnHeader_ValueChanged(object sender, ColumnHeaderChangedEventArgs e)
        {
            RenameDataColumn(e.Column, e.NewName);
        }

        /// <summary>
        /// Paints only the control background for the corner, with no width clamp.
        /// </summary>
        protected override void DrawCornerHeader(object sender, DrawingEventArgs e)
        {
            var frame = (sender as DrawRingHandle).Frame;
            ControlState state = ControlState.Normal;
            if (!IsEditable)
            {
                state = state | ControlState.Disabled;
            }
            var parameters = new ControlParameters();
            parameters.Rect = frame.GetDrawRect(0);
            parameters.Type = ControlType.GridHeader;
            parameters.IsSymbol = false;
            parameters.State = state;
            parameters.Text = "";
            Drawer.ControlBackground(e.Graphics, parameters);
        }

        /// <summary>
        /// Bundles a cell coordinate with a callback to run for it.
        /// </summary>
        private struct CellPosition
        {
            public int Row { get; set; }

            public int Column { get; set; }

            public EventHandler Callback { get; set; }
        }

        public partial class CustomGridRingHandle : TextRingHandle
        {
            private readonly RepeaterGrid _grid;
            private int _row;
            private bool _isHovered;

            private RepeaterGrid Grid
            {
                get { return _grid; }
            }

            public int Row
            {
                get { return _row; }
                set { _row = value; }
            }

            /// <summary>
            /// Setting the same value is a no-op. A change swaps the caption between `AddRowText`
            /// and `StringTable.Get(31036)` and redraws.
            /// </summary>
            public bool IsHovered
            {
                get { return _isHovered; }
                set
                {
                    if (_isHovered == value)
                    {
                        return;
                    }
                    _isHovered = value;
                    Caption = _isHovered ? Grid.AddRowText : StringTable.Get(31036);
                    Invalidate(false, false);
                }
            }

            /// <summary>
            /// Left-click behaviour in `RingHandle_MouseDown` depends on this caption comparison,
            /// so it follows the hover state.
            /// </summary>
            public bool ShowsAddText
            {
                get { return Caption == Grid.AddRowText; }
            }

            public CustomGridRingHandle(RepeaterGrid grid, double height, int row)
                : base("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                _grid = grid;
                IsSelectable = false;
                // Row indices are zero-based but shown one-based, so row 0 displays "1".
                int number = row + 1;
                Text = number.ToString();
                Height = height;
                Width = 30d;
                Trimming = AxStringTrimming.EllipsisCharacter;
                HorizontalAlignment = AxStringAlignment.Center;
                VerticalAlignment = AxStringAlignment.Center;
                Row = row;
            }
        }
    }
}
