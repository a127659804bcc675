/*
 * Keeps a table as a grid of TableCell objects with one height per row and one width per column,
 * and places and sizes every cell from those lists. Row and column edits, drags on column and row
 * edges, and resizes of the whole table all change the lists first. They then call RedrawCells,
 * which positions the cells and runs AutoResizeRows, and push the summed size back to the table
 * through G0hG inside an ApplyUpdateFromCell scope. The nested RowColumnEdit records the grid,
 * lists and size before and after a row or column edit, so it can be replayed or rolled back. The
 * two lists must stay as long as the grid has rows and columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform.Controls;
using Shared.Numerics;
using Size = global::Quaratia.SizeD;
using Point = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Tables are containers that manage a grid of cells.
    /// </summary>
    public partial class Table : DiagramObjectContainer
    {
        /// <summary>
        /// The same four event types serve as both the primary and the supported interaction
        /// events.
        /// </summary>
        private static readonly IxEventType[] PrimaryEventTypes = { IxEventType.OnMove, IxEventType.OnShow, IxEventType.OnHide, IxEventType.OnLoad };

        /// <summary>
        /// One entry per grid row, top to bottom; the sum is the table height that
        /// UpdateTableFromCells uses.
        /// </summary>
        private List<double> _rowHeights;
        /// <summary>
        /// One entry per grid column, left to right; RedrawCells rounds each entry to a whole
        /// number before using it.
        /// </summary>
        private List<double> _columnWidths;
        /// <summary>
        /// The table size as of the end of the last OnResized, used there as the base for spreading
        /// a width change over the columns.
        /// </summary>
        private Size _actualSize;

        /// <summary>
        /// Builds a 1x1 table whose single cell, row height and column width all take the table's
        /// current Size.
        /// </summary>
        public Table(gzw.qzn doc)
            : base(doc, Guid.NewGuid())
        {
            _rowHeights = new List<double>();
            _columnWidths = new List<double>();
            _updateRequestedActions = new rVz.qVm();

            _cells = new YJa.Grid<TableCell>(1, 1);
            var cell = new TableCell(Vmsi());
            _cells[0, 0] = cell;
            DiagramObjects.Add(cell);

            _actualSize = Size;
            _rowHeights.Add(_actualSize.Height);
            _columnWidths.Add(_actualSize.Width);
        }

        /// <summary>
        /// Leaves _cells null, which RedrawCells and AutoResizeRows test for; any grid access needs
        /// _cells to be assigned first.
        /// </summary>
        public Table(gzw.qzn doc, Guid id) : base(doc, id)
        {
            _rowHeights = new List<double>();
            _columnWidths = new List<double>();
            _updateRequestedActions = new rVz.qVm();
        }

        public override string TypeName => "Table";
        protected override bool AllowAdaptive => false;

        protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes => PrimaryEventTypes;
        public override IEnumerable<IxEventType> SupportedIxEventTypes => PrimaryEventTypes;

        private readonly rVz.qVm _updateRequestedActions;
        /// <summary>
        /// Handlers are kept in _updateRequestedActions, and RequestUpdate raises them with this
        /// table as sender.
        /// </summary>
        public event EventHandler UpdateRequested
        {
            add => _updateRequestedActions.Add(value, true);
            remove => _updateRequestedActions.Remove(value);
        }

        /// <summary>
        /// Invokes <see cref="UpdateRequested"/>.
        /// </summary>
        public void RequestUpdate()
        {
            _updateRequestedActions.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// While this scope is open, OnResized skips its width spread, so size changes the table
        /// makes on itself don't re-split the columns.
        /// </summary>
        private IDisposable ApplyUpdateFromCell() => FlagScope.Set(SetUpdateFromCell, _updateFromCell);

        /// <summary>
        /// While this scope is open, AutoResizeRows and UpdateRowHeightsToMinimum return at once;
        /// both open it around their own RedrawCells call, which ends the
        /// RedrawCells-AutoResizeRows recursion after one nested pass.
        /// </summary>
        private IDisposable ApplyDisableAutoResize() => FlagScope.Set(SetDisableAutoResize, _disableAutoResize);

        /// <summary>
        /// While set, RedrawCells skips placing the cells; batches of row and column inserts and
        /// deletes run under it and place the cells once when done.
        /// </summary>
        private IDisposable SuspendLayout() => FlagScope.Set(SetLayoutSuspended, _layoutSuspended);

        private bool IsLayoutSuspended() => _layoutSuspended;

        private void SetLayoutSuspended(bool value)
        {
            _layoutSuspended = value;
        }

        private void SetUpdateFromCell(bool value)
        {
            _updateFromCell = value;
        }

        private void SetDisableAutoResize(bool value)
        {
            _disableAutoResize = value;
        }

        private bool _updateFromCell;
        private bool _disableAutoResize;
        private bool _layoutSuspended;
        /// <summary>
        /// Row-major cell grid; null only after the constructor that takes an id.
        /// </summary>
        private YJa.Grid<TableCell> _cells;

        /// <summary>
        /// Gets a cell with a specific row and column index.
        /// </summary>
        /// <param name="row">The row index from the top to the bottom of the table.</param>
        /// <param name="column">The column index from the left to the right of the table.</param>
        /// <returns>The TableCell as a specific row and column.  Null if not found.</returns>
        public TableCell GetCell(int row, int column)
        {
            // Indexes past the last row or column give null rather than throwing.
            if (row > Rows - 1) return null;
            return column > Columns - 1 ? null : _cells[row, column];
        }

        /// <summary>
        /// Gets an enumerable collection of the cells of a given row index.
        /// </summary>
        /// <param name="row">The row index from the top to the bottom of the table.</param>
        public IEnumerable<TableCell> GetCellsWithRow(int row)
        {
            // Out-of-range indexes are clamped: on a 3-row table, row 10 returns row 2 and row -1
            // returns row 0.
            return _cells.GetRow(row.Clamp(0, Rows - 1));
        }

        /// <summary>
        /// Gets an enumerable collection of the cells of a given column index.
        /// </summary>
        /// <param name="column">The column index from the left to the right of the table.</param>
        public IEnumerable<TableCell> GetCellsWithColumn(int column)
        {
            return _cells.GetColumn(column.Clamp(0, Columns - 1));
        }

        /// <summary>
        /// Gets enumerable collection of all the cells of the table.
        /// </summary>
        public IEnumerable<TableCell> AllTableCells => _cells;

        /// <summary>
        /// Recalculates the size and position of the cells.
        /// </summary>
        private void RedrawCells()
        {
            // Total width from the unrounded column widths, rounded half away from zero, so the
            // last column absorbs rounding leftovers.
            double width = 0;
            foreach (var colWidth in ColumnWidths)
            {
                width += colWidth;
            }

            width = (int)width.Round(0, MidpointRounding.AwayFromZero);

            // Under SuspendLayout the cell placement is skipped, but AutoResizeRows below still
            // runs.
            if (_cells != null && !IsLayoutSuspended())
            {
                double top = 0;
                for (int row = 0; row < Rows; ++row)
                {
                    double left = 0;
                    for (int column = 0; column < Columns; ++column)
                    {
                        var cell = _cells[row, column];
                        cell.q0h3(new Point(left, top), true, true);

                        // Every column but the last gets its rounded width; the last gets the
                        // rounded total minus the running left edge. For widths 33.4, 33.4, 33.4
                        // the total is 100, the first two get 33 each, and the last gets 34.
                        var cellSize = column >= Columns - 1
                            ? new Size((int)(width - left), _rowHeights[row])
                            : new Size(_columnWidths[column].Round(0, MidpointRounding.AwayFromZero), _rowHeights[row]);
                        cell.G0hG(cellSize, true, true);

                        left += _columnWidths[column].Round(0, MidpointRounding.AwayFromZero);
                    }

                    top += _rowHeights[row];
                }
            }

            // Grows any row whose content no longer fits, then places the cells again with
            // auto-resize off.
            AutoResizeRows();
        }

        /// <summary>
        /// Spreads a change in table width over the columns in proportion to their old share. Any
        /// leftover height goes to the last row.
        /// </summary>
        protected internal override void OnResized(EventArgs e)
        {
            if (!_updateFromCell)
            {
                if (Rows > 0 && Columns > 0)
                {
                    var size = Size;
                    // Example: widths [100, 100], old width 200, new width 260 gives widthAdded
                    // 60. Column 0 becomes 100 + 60*100/200 = 130, and the last column takes 260 -
                    // 130 = 130.
                    var widthAdded = size.Width - _actualSize.Width;
                    double sumOfColumnWidths = 0;

                    for (var column = 0; column < _columnWidths.Count; ++column)
                    {
                        var columnWidth = _columnWidths[column];
                        // The last column takes whatever is left, so the widths sum exactly to the
                        // new width.
                        if (column >= _columnWidths.Count - 1)
                            _columnWidths[column] = size.Width - sumOfColumnWidths;
                        else
                            _columnWidths[column] = columnWidth + widthAdded * columnWidth / _actualSize.Width;

                        sumOfColumnWidths += _columnWidths[column];
                    }

                    RedrawCells();

                    // Re-applies the current size with the flag set, so the call does not run this
                    // redistribution again.
                    using (ApplyUpdateFromCell())
                    {
                        G0hG(size, true, true);
                    }

                    double sumOfCurrentRowHeights = 0;
                    foreach (var rowHeight in RowHeights)
                    {
                        sumOfCurrentRowHeights += rowHeight;
                    }

                    // Heights are compared within 0.00001, so float noise does not trigger a
                    // redraw; the whole difference, up or down, goes to the last row.
                    if (!size.Height.IsNear(sumOfCurrentRowHeights, 0.00001))
                    {
                        var heightAdded = size.Height - sumOfCurrentRowHeights;
                        _rowHeights[Rows - 1] = _rowHeights[Rows - 1] + heightAdded;
                        RedrawCells();
                    }
                }
                else
                {
                    RedrawCells();
                }
            }

            // Recorded even when the body was skipped, so the next proportional spread starts from
            // the current size.
            _actualSize = Size;
            base.OnResized(e);
        }

        internal override void InternalClearCache(bool layout = true, bool states = true)
        {
            // Clears every cell's cache with the same flags before the table's own cache.
            foreach (var cell in AllTableCells)
                cell.InternalClearCache(layout, states);

            base.InternalClearCache(layout, states);
        }

        /// <summary>
        /// Gets an enumerable collection of all the cells, including blank ones, with strings in them.
        /// </summary>
        public override IEnumerable<string> GetTranslationStrings()
        {
            // Gathers the strings of every cell in grid order, row by row.
            return AllTableCells.SelectMany(cell => cell.GetTranslationStrings());
        }

        /// <summary>
        /// Gets or sets an enumerable collection of row heights.  The number of items in the collection must be the same as the number of rows.
        /// </summary>
        public IEnumerable<double> RowHeights
        {
            get => _rowHeights;
            private set
            {
                // Copies the given sequence; the table height is then set to its sum before the
                // cells are placed.
                _rowHeights = value.ToList();
                using (ApplyUpdateFromCell())
                {
                    G0hG(new Size(Size.Width, _rowHeights.Sum()), true, true);
                }

                RedrawCells();
            }
        }

        /// <summary>
        /// Gets an enumerable collection of column widths. The number of items in the collection is the same as the number of columns.
        /// </summary>
        public IEnumerable<double> ColumnWidths => _columnWidths;

        /// <summary>
        /// Gets the minimum height that the current content of the row would be able to fit within.
        /// </summary>
        public double GetRowMinimumHeight(int row)
        {
            // Tallest of the row's cells by syJN.
            var cells = _cells.GetRow(row);
            return cells.Select(cell => cell.syJN()).Max();
        }

        /// <summary>
        /// Gets the minimum width that the current content of the column would be able to fit within.
        /// </summary>
        private double GetColumnMinimumWidth(int column)
        {
            // Widest of the column's cells by zyJg, starting at 0.
            var maxWidth = 0.0;

            for (var row = 0; row < Rows; ++row)
            {
                maxWidth = Math.Max(_cells[row, column].zyJg(), maxWidth);
            }
            return maxWidth;
        }

        /// <summary>
        /// Gets or sets the number or rows in this table.
        /// </summary>
        public int Rows
        {
            get => _cells.Rows;
            set
            {
                if (Rows == value)
                {
                    return;
                }

                // Deletes from the last row down to the new count, then appends empty rows, for
                // example 5 to 3 deletes rows 4 and 3. Cells are placed once at the end rather
                // than after each step.
                using (SuspendLayout())
                {
                    // Only one of the two loops does any work, depending on whether the count
                    // shrinks or grows.
                    for (var i = _cells.Rows - 1; i >= value; --i)
                    {
                        DeleteRow(i);
                    }

                    for (var i = Rows; i < value; ++i)
                    {
                        InsertRow(i, -1);
                    }
                }

                RedrawCells();
            }
        }

        /// <summary>
        /// Gets or sets the number or columns in this table.
        /// </summary>
        public int Columns
        {
            get => _cells.Columns;
            set
            {
                if (Columns == value)
                {
                    return;
                }

                // Same shape as the Rows setter: trailing columns are removed from the end, and
                // new columns are appended without a reference.
                using (SuspendLayout())
                {
                    for (var i = _cells.Columns - 1; i >= value; --i)
                    {
                        DeleteColumn(i);
                    }

                    for (var i = Columns; i < value; ++i)
                    {
                        InsertColumn(i, -1);
                    }
                }

                RedrawCells();
            }
        }

        /// <summary>
        /// Gets the row and column index of a given cell.
        /// </summary>
        /// <param name="cell">The cell to get the row and column index for.</param>
        /// <param name="row">The output row index.  -1 if no index is found.</param>
        /// <param name="column">The output column index.  -1 if no index is found.</param>
        public void GetRowColumnIndex(TableCell cell, out int row, out int column)
        {
            // Scans row by row and stops at the first cell for which SameObject is true; a cell
            // not in the grid gives -1 for both indexes.
            for (var index = 0; index < Rows; ++index)
            {
                for (var index2 = 0; index2 < Columns; ++index2)
                {
                    if (!_cells[index, index2].SameObject(cell)) continue;

                    column = index2;
                    row = index;
                    return;
                }
            }

            row = -1;
            column = -1;
        }

        public int IndexOf(TableCell cell)
        {
            this.GetRowColumnIndex(cell, out var row, out var col);
            // Row-major linear index: row 2, column 1 in a 3-column table gives 2*3 + 1 = 7.
            return row < 0 ? -1 : row * Columns + col;
        }

        /// <summary>
        /// Adds a row at index, taking the height of the row above, or 0 at the top. With
        /// refCellIndex 0 or more, each new cell is copied from the same column of that reference
        /// row.
        /// </summary>
        private void InsertRow(int index, int refCellIndex = -1)
        {
            var height = index <= 0 ? 0 : _rowHeights[index - 1];
            // The reference row is read before the grid insert, because refCellIndex means its
            // position before the new row exists.
            List<TableCell> referenceRow = refCellIndex < 0
                ? null
                : new List<TableCell>(_cells.GetRow(refCellIndex));

            _cells.InsertRow(index);
            // Maps each reference cell to its copy, so Yy8p is called only after every new cell is
            // already in the grid and in DiagramObjects.
            var mapping = new Hashtable();
            for (var column = 0; column < Columns; ++column)
            {
                var cell = new TableCell(Vmsi());
                if (referenceRow != null)
                {
                    var reference = referenceRow[column];
                    cell.k0MV(reference, false);
                    mapping[reference] = cell;
                }

                _cells[index, column] = cell;

                DiagramObjects.Add(cell);
            }

            foreach (TableCell key in mapping.Keys)
                ((TableCell)mapping[key]).Yy8p(key);

            _rowHeights.Insert(index, height);

            RedrawCells();

            // Table size becomes the sum of widths and heights, with OnResized's spread
            // suppressed.
            using (ApplyUpdateFromCell())
                UpdateTableFromCells();
        }

        /// <summary>
        /// Removes the row at a given index and its associated cells.
        /// </summary>
        /// <param name="index">The target row index to remove.</param>
        public void DeleteRow(int index)
        {
            // Captured before RemoveRow, because the grid no longer holds these cells afterwards.
            var removedCells = _cells.GetRow(index).ToList();

            _cells.RemoveRow(index);
            _rowHeights.RemoveAt(index);

            RedrawCells();

            using (ApplyUpdateFromCell())
            {
                UpdateTableFromCells();
            }

            // The removed cells are passed to DiagramObjects.T0Wy only after the table has been
            // resized.
            DiagramObjects.T0Wy(removedCells);
        }

        /// <summary>
        /// A new column's width is the table width divided by the column count before the insert,
        /// so a 300-wide, 3-column table gets a 100-wide fourth column.
        /// </summary>
        private void InsertColumn(int index, int refCellIndex = -1)
        {
            var rect = Rect;
            var width = rect.Width / Columns;

            // Read before the grid insert, like the reference row in InsertRow.
            List<TableCell> referenceColumn = refCellIndex < 0 ? null : new List<TableCell>(_cells.GetColumn(refCellIndex));

            _cells.InsertColumn(index);
            var mapping = new Hashtable();
            for (var row = 0; row < Rows; ++row)
            {
                var cell = new TableCell(Vmsi());
                if (referenceColumn != null)
                {
                    var reference = referenceColumn[row];
                    cell.k0MV(reference, false);
                    mapping[reference] = cell;
                }

                _cells[row, index] = cell;
                DiagramObjects.Add(cell);
            }

            foreach (TableCell key in mapping.Keys)
                ((TableCell)mapping[key]).Yy8p(key);

            _columnWidths.Insert(index, width);

            RedrawCells();

            using (ApplyUpdateFromCell())
            {
                UpdateTableFromCells();
            }
        }

        /// <summary>
        /// Removes the column at a given index and its associated cells.
        /// </summary>
        /// <param name="index">The target column index to remove.</param>
        public void DeleteColumn(int index)
        {
            // Captured before RemoveColumn, because the grid no longer holds these cells
            // afterwards.
            var removedCells = _cells.GetColumn(index).ToList();

            RedrawCells();

            _cells.RemoveColumn(index);
            _columnWidths.RemoveAt(index);

            using (ApplyUpdateFromCell())
            {
                UpdateTableFromCells();
            }

            DiagramObjects.T0Wy(removedCells);
        }

        /// <summary>
        /// Moves rows from one index to another.  The rows can not overlap.
        /// </summary>
        /// <param name="start">The beginning target row index to move.</param>
        /// <param name="count">The number of rows inclued in the move.</param>
        /// <param name="target">The target row index where the move is placed.</param>
        public void MoveRows(int start, int count, int target)
        {
            // Cells and heights are moved with the same start, count and target.
            _cells.MoveRows(start, count, target);

            // Example: heights [a,b,c,d,e], start 1, count 2, target 4. The code takes [b,c],
            // leaving [a,d,e]. Because target is past start it becomes 2, giving [a,d,b,c,e].
            var heightsToMove = _rowHeights.GetRange(start, count);

            _rowHeights.RemoveRange(start, count);
            // Removing the moved block shifts later indexes down by count, so a target after start
            // is corrected.
            if (target > start)
            {
                target -= count;
            }

            _rowHeights.InsertRange(target, heightsToMove);
        }

        /// <summary>
        /// Moves columns from one index to another.  The columns can not overlap.
        /// </summary>
        /// <param name="start">The beginning target column index to move.</param>
        /// <param name="count">The number of columns inclued in the move.</param>
        /// <param name="target">The target column index where the move is placed.</param>
        public void MoveColumns(int start, int count, int target)
        {
            // Same index arithmetic as MoveRows, applied to the width list.
            _cells.MoveColumns(start, count, target);

            var widthsToMove = _columnWidths.GetRange(start, count);
            _columnWidths.RemoveRange(start, count);

            if (target > start)
            {
                target -= count;
            }

            _columnWidths.InsertRange(target, widthsToMove);
        }

        /// <summary>
        /// Updates the table size based off of the sizes of the rows and columns.
        /// </summary>
        private void UpdateTableFromCells()
        {
            // The table size is the unrounded sum of widths by the sum of heights.
            G0hG(new Size(_columnWidths.Sum(), _rowHeights.Sum()), true, true);
        }

        /// <summary>
        /// Only grows rows: a row shorter than its tallest cell minimum is raised, and the table
        /// height grows by the total added. Heights [20,20] with minimums [30,10] become [30,20], a
        /// gain of 10.
        /// </summary>
        public void AutoResizeRows()
        {
            if (_disableAutoResize || _cells == null) return;

            var heightAdded = 0.0;
            for (var row = 0; row < Rows; ++row)
            {
                var newHeight = GetRowMinimumHeight(row);
                var rowHeight = _rowHeights[row];
                if (rowHeight < newHeight)
                {
                    _rowHeights[row] = newHeight;
                    heightAdded += newHeight - rowHeight;
                }
            }

            using (ApplyUpdateFromCell())
            {
                var size = Size;
                size.Height = size.Height + heightAdded;
                G0hG(size, true, true);
            }

            using (ApplyDisableAutoResize())
            {
                RedrawCells();
            }
        }

        /// <summary>
        /// Like AutoResizeRows, but each row is set to its minimum height, so rows taller than
        /// their content shrink as well (after a style change to a smaller font, say).
        /// </summary>
        public void UpdateRowHeightsToMinimum()
        {
            // Every row takes its minimum, so heightAdded may be negative. Heights [30,20] with
            // minimums [25,10] give -15.
            if (_disableAutoResize || _cells == null) return;

            var heightAdded = 0.0;
            for (var row = 0; row < Rows; ++row)
            {
                var newHeight = GetRowMinimumHeight(row);
                heightAdded += newHeight - _rowHeights[row];
                _rowHeights[row] = newHeight;
            }

            using (ApplyUpdateFromCell())
            {
                var size = Size;
                size.Height = size.Height + heightAdded;
                G0hG(size, true, true);
            }

            using (ApplyDisableAutoResize())
            {
                RedrawCells();
            }
        }

        /// <summary>
        /// Drags the table's left edge: the first column is sized to reach from its left edge to
        /// cellPoint.X, but no smaller than its content minimum. The table then moves right by the
        /// shrink and narrows by the same amount. Going from 100 to 80 wide moves it 20 right and
        /// makes it 20 narrower.
        /// </summary>
        private void ResizeFirstColumn(Point cellPoint)
        {
            var oldWidth = _columnWidths[0];
            var cellWidth = Math.Max(cellPoint.X - GetCellsWithColumn(0).First().Location.X, GetColumnMinimumWidth(0));
            var delta = oldWidth - cellWidth;

            var location = Location;
            q0h3(new Point(location.X + delta, location.Y), false, true);

            var size = Size;
            size.Width = size.Width - delta;

            _columnWidths[0] = cellWidth;

            using (ApplyUpdateFromCell())
            {
                G0hG(size, true, true);
            }

            RedrawCells();
        }

        /// <summary>
        /// Column is the edge index: a value of n drags the right edge of column n-1. Edge 0 is the
        /// table's left edge, and an edge equal to Columns is the right border, which always
        /// resizes the table.
        /// </summary>
        public void RelocateColumn(int column, Point cellPoint, bool resizeTable)
        {
            if (column == Columns)
            {
                resizeTable = true;
            }

            if (column == 0)
            {
                ResizeFirstColumn(cellPoint);
                return;
            }

            var width = 0.0;

            for (var row = 0; row < Rows; row++)
            {
                width = Math.Max(width, _cells[row, column - 1].zyJg());
            }

            // The new width runs from the left edge of the column's top cell to the pointer, but
            // is never below the column's widest zyJg.
            var newCellWidth = Math.Max(cellPoint.X - GetCellsWithColumn(column - 1).First().Location.X, width);

            SetColumnWidth(column - 1, newCellWidth, resizeTable);
        }

        /// <summary>
        /// Without resizeTable, the next column absorbs the change so the total stays the same. Its
        /// width cannot go below its content minimum, and any shortfall is taken back from this
        /// column.
        /// </summary>
        public void SetColumnWidth(int column, double columnWidth, bool resizeTable)
        {
            var oldWidth = _columnWidths[column];

            if (oldWidth == columnWidth)
            {
                return;
            }

            if (!resizeTable && column < _columnWidths.Count - 1)
            {
                var nextMinWidth = 0.0;
                for (var row = 0; row < Rows; ++row)
                {
                    nextMinWidth = Math.Max(nextMinWidth, _cells[row, column + 1].zyJg());
                }

                // Example: widths [100, 100], next minimum 30, setting 200. Delta is -100, so the
                // next column becomes max(0, 30) = 30, and the requested width drops by 30 to 170.
                // The total stays 200.
                var delta = oldWidth - columnWidth;
                var nextWidth = _columnWidths[column + 1];
                var newNextWidth = Math.Max(nextWidth + delta, nextMinWidth);
                _columnWidths[column + 1] = newNextWidth;

                if (!newNextWidth.IsNear(nextWidth + delta, 0.00001))
                {
                    columnWidth += nextWidth + delta - nextMinWidth;
                }
            }

            _columnWidths[column] = columnWidth;
            // Size is captured before RedrawCells, so the new width is derived from the size
            // before any auto-resize of rows.
            var size = Size;
            RedrawCells();

            // When the table keeps its size, the change is reported through UpdateRequested
            // instead of a resize.
            if (!resizeTable)
            {
                RequestUpdate();
                return;
            }

            using (ApplyUpdateFromCell())
            {
                G0hG(new Size(size.Width + columnWidth - oldWidth, size.Height), true, true);
            }
        }

        /// <summary>
        /// Row is the edge index: a value of n drags the bottom of row n-1. Zero is rejected
        /// because the top edge has no row above it.
        /// </summary>
        public void RelocateRow(int row, Point cellPoint)
        {
            if (row <= 0)
            {
                throw new Exception("The row index must be greater than zero.");
            }

            var height = 0.0;

            for (int column = 0; column < Columns; ++column)
            {
                height = Math.Max(height, _cells[row - 1, column].syJN());
            }

            // The new height runs from the top of the row's first cell to the pointer, but is
            // never below the row's tallest syJN.
            var newRowHeight = Math.Max(cellPoint.Y - GetCellsWithRow(row - 1).First().Location.Y, height);

            SetRowHeight(row - 1, newRowHeight);
        }

        /// <summary>
        /// The table height changes by the same amount as the row, so the other rows keep their
        /// heights.
        /// </summary>
        public void SetRowHeight(int row, double rowHeight)
        {
            var oldHeight = _rowHeights[row];

            if (oldHeight != rowHeight)
            {
                _rowHeights[row] = rowHeight;

                var size = Size;
                RedrawCells();

                using (ApplyUpdateFromCell())
                {
                    G0hG(new Size(size.Width, size.Height + rowHeight - oldHeight), true, true);
                }
            }
        }

        /// <summary>
        /// Every row except the last counts at its current height; only the last row may shrink to
        /// its content minimum.
        /// </summary>
        public override double MinHeight
        {
            get
            {
                if (Rows == 0)
                    return 0;

                var cellHeight = 0.0;
                for (var row = 0; row < Rows - 1; ++row)
                {
                    cellHeight += _rowHeights[row];
                }

                cellHeight += GetRowMinimumHeight(Rows - 1);

                return cellHeight;
            }
        }

        /// <summary>
        /// Sum of every column's content minimum; 0 for a table with no columns.
        /// </summary>
        public override double MinWidth
        {
            get
            {
                var cellWidth = 0.0;
                for (var column = 0; column < Columns; ++column)
                {
                    cellWidth += GetColumnMinimumWidth(column);
                }

                return cellWidth;
            }
        }

        public override Capabilities Capabilities => (Capabilities.AllFont
            | Capabilities.AllHorizontalAlign
            | Capabilities.AllVerticalAlign
            | Capabilities.BorderFill
            | Capabilities.BorderWidth
            | Capabilities.StyleName
            | Capabilities.AllFill
            | Capabilities.BorderFillWithAlpha
            | Capabilities.Pin
            | Capabilities.FixedWidth
            | Capabilities.FixedHeight
            | Capabilities.PaddingAll
            | Capabilities.StatesNoDisabled
            | Capabilities.Links
            | Capabilities.Visible
            | Capabilities.TextShadow
            | Capabilities.CharacterSpacing
            | Capabilities.TextBaseline
            | Capabilities.LetterCase
            | Capabilities.Strikethrough
        );

        public override IEnumerable<InlineLink> InlineLinks => AllTableCells.SelectMany(cell => cell.InlineLinks);

        protected override bool DelayRender => true;

        private bool _initialized;

        #region Debugging Helpers

        public override string ToString()
        {
            return TypeName + " " + DebugString;
        }

        /// <summary>
        /// Shows the text of the first cell whose Text is not empty, or the word null if there is
        /// none.
        /// </summary>
        public string DebugString => string.Format("[Rows={0}, Columns={1}, Text={2}]", Rows, Columns, _cells.FirstOrDefault(cell => global::MelsaVan.StringExtensions.IsNotEmpty(cell.Text))?.Text ?? "null");
        #endregion

        public void InitializeTable()
        {
            Initialized = true;
        }

        public bool Initialized { get => _initialized; private set => _initialized = value;}
        /// <summary>
        /// The explicit numbers give each action a fixed integer value.
        /// </summary>
        public enum RowColumnEditAction
        {
            InsertRow = 0,
            InsertColumn = 1,
            DeleteRow = 2,
            DeleteColumn = 3,
            MoveRows = 4,
            MoveColumns = 5,
        }

        #region Row Column Edit
        /// <summary>
        /// An edit for inserting, deleting, or moving rows and columns after a certain row or column index.
        /// </summary>
        public partial class RowColumnEdit : MelsaVanLib.Edits.CommandEditBase
        {
            private readonly Table _editedTable;
            private readonly MenuObject _contextMenu;
            private readonly RowColumnEditAction _editAction;
            /// <summary>
            /// For inserts, the first new index; for moves, the target index.
            /// </summary>
            private readonly int _columnOrRowIndex;
            /// <summary>
            /// For inserts, the row or column the new cells copy, or -1 for blank cells; for moves,
            /// the start index.
            /// </summary>
            private readonly int _referenceRowOrColIndex;
            /// <summary>
            /// Set only by the second constructor; the delete actions walk this list and remove
            /// each index in the order given.
            /// </summary>
            private readonly List<int> _selectedItems;
            private readonly int _numRowsOrCols;
            private YJa.Grid<TableCell> _oldCells;
            private YJa.Grid<TableCell> _newCells;
            private List<double> _oldRowHeights;
            private List<double> _newRowHeights;
            private List<double> _oldColWidths;
            private List<double> _newColWidths;
            private Size _oldSize;
            private Size _newSize;

            protected Table EditedTable => _editedTable;

            private MenuObject _MenuObject => _contextMenu;

            /// <summary>
            /// Constructor for insert and move actions; the selected-items list stays null.
            /// </summary>
            public RowColumnEdit(Table editedTable, int columnOrRowIndex, int referenceRowOrColIndex, int numRowsOrCols, RowColumnEditAction action, MenuObject contextMenu = null) : base(true)
            {
                _editedTable = editedTable;
                _editAction = action;
                _columnOrRowIndex = columnOrRowIndex;
                _referenceRowOrColIndex = referenceRowOrColIndex;
                _numRowsOrCols = numRowsOrCols;
                _contextMenu = contextMenu;
            }

            /// <summary>
            /// Constructor for delete actions; the index, reference and count stay 0.
            /// </summary>
            public RowColumnEdit(Table editedTable, List<int> selectedItems, RowColumnEditAction action, MenuObject contextMenu = null) : base(true)
            {
                _editedTable = editedTable;
                _editAction = action;
                _selectedItems = selectedItems;
                _contextMenu = contextMenu;
            }

            /// <summary>
            /// Passes every cell of the snapshot grid, row by row, to DiagramObjects.n0WT.
            /// </summary>
            private void Flip(YJa.Grid<TableCell> tempGrid)
            {
                var tempList = new List<YJv.oJ2>();

                for (int i = 0; i < tempGrid.Rows; i++)
                {
                    for (int j = 0; j < tempGrid.Columns; j++)
                    {
                        tempList.Add(tempGrid[i, j]);
                    }
                }

                EditedTable.DiagramObjects.n0WT(tempList);
            }

            public override void Commit()
            {
                EditedTable.Vmsi().tCaO(true);

                // A null _newCells marks the first Commit, which runs the action itself; any later
                // Commit is a redo from the snapshots.
                if (_newCells == null)
                {
                    _oldCells = (YJa.Grid<TableCell>)EditedTable._cells.Clone();
                    _oldRowHeights = new List<double>(EditedTable._rowHeights);
                    _oldColWidths = new List<double>(EditedTable._columnWidths);
                    _oldSize = EditedTable.Size;

                    RowColumnEditAction action = _editAction;
                    switch (action)
                    {
                        case RowColumnEditAction.InsertRow:
                            // New rows go at consecutive indexes starting at _columnOrRowIndex,
                            // each copying the same reference row.
                            for (int i = 0; i < _numRowsOrCols; i = i + 1)
                            {
                                EditedTable.InsertRow(_columnOrRowIndex + i, _referenceRowOrColIndex);
                            }
                            break;

                        case RowColumnEditAction.InsertColumn:
                            for (int i = 0; i < _numRowsOrCols; i = i + 1)
                            {
                                EditedTable.InsertColumn(_columnOrRowIndex + i, _referenceRowOrColIndex);
                            }
                            break;

                        case RowColumnEditAction.DeleteRow:
                            foreach (var row in _selectedItems)
                            {
                                EditedTable.DeleteRow(row);
                            }
                            break;

                        case RowColumnEditAction.DeleteColumn:
                            foreach (var column in _selectedItems)
                            {
                                EditedTable.DeleteColumn(column);
                            }
                            break;

                        case RowColumnEditAction.MoveRows:
                            EditedTable.MoveRows(_referenceRowOrColIndex, _numRowsOrCols, _columnOrRowIndex);
                            break;

                        case RowColumnEditAction.MoveColumns:
                            EditedTable.MoveColumns(_referenceRowOrColIndex, _numRowsOrCols, _columnOrRowIndex);
                            break;
                    }

                    _newSize = EditedTable.Size;
                    _newCells = (YJa.Grid<TableCell>)EditedTable._cells.Clone();
                    _newRowHeights = new List<double>(EditedTable._rowHeights);
                    _newColWidths = new List<double>(EditedTable._columnWidths);
                }
                else
                {
                    // Redo copies the snapshot again, so later edits to the table leave the stored
                    // after-state as it was.
                    EditedTable._cells = (YJa.Grid<TableCell>)_newCells.Clone();
                    EditedTable._rowHeights = new List<double>(_newRowHeights);
                    EditedTable._columnWidths = new List<double>(_newColWidths);

                    Flip(_newCells);

                    using (EditedTable.ApplyUpdateFromCell())
                    {
                        EditedTable.G0hG(_newSize, true, true);
                    }
                }

                // Both paths end by placing the cells and raising UpdateRequested; when a menu
                // object was given, its menus are rebuilt afterwards.
                EditedTable.RedrawCells();
                EditedTable.RequestUpdate();
                base.Commit();

                if (_MenuObject == null) return;

                _MenuObject.CreateMenusForCellsWithContents();
            }

            /// <summary>
            /// Assumes Commit has run once, because the old-state snapshots are only filled there.
            /// </summary>
            public override void RollBack()
            {
                EditedTable.Vmsi().tCaO(true);

                // Restores copies of the before-state, then applies the stored old size with the
                // OnResized spread suppressed.
                EditedTable._cells = (YJa.Grid<TableCell>)_oldCells.Clone();
                EditedTable._rowHeights = new List<double>(_oldRowHeights);
                EditedTable._columnWidths = new List<double>(_oldColWidths);

                Flip(_oldCells);

                using (EditedTable.ApplyUpdateFromCell())
                {
                    EditedTable.G0hG(_oldSize, true, true);
                }

                EditedTable.RedrawCells();
                EditedTable.RequestUpdate();
                base.RollBack();

                if (_MenuObject == null) return;

                _MenuObject.CreateMenusForCellsWithContents();
            }

        }

        #endregion

    }
}
