/*
 * Turns grid edits into undoable commands and keeps cell views in step with changes to the cell
 * model. Each edit method builds a command or command list, calls PrepareCommand, attaches
 * Executed and Undone handlers that update header widths, cells or selection, and then hands it to
 * Show. When a cell's value changes, OnCellChanging detaches the page-rename handler recorded in
 * l7o4 for that cell. OnCellChanged then rewires the cell view's events, records a new rename
 * handler for a linked page, sets the shown text and raises CellChanged. The list l7o4 pairs each
 * rename handler with its row and column so it can be found and removed again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using Quaratia.Utils;

namespace Quaratia.Core
{
    public partial class AxPrototypeTreeView : AxFlowTreeView<AxFlowCell>
    {
        /// <summary>
        /// Handlers are kept in u7oJ, which OnCellChanged raises after the cell's text has been
        /// set.
        /// </summary>
        public event EventHandler<CellChangedEventArgs> CellChanged
        {
            add { u7oJ.Add(value, true); }
            remove { u7oJ.Remove(value); }
        }

        #region Commands

        /// <summary>
        /// Rows are handled from highest to lowest so that deleting one row does not shift the rows
        /// still waiting. For rows {2, 5}, row 5 goes first; if row 2 went first, old row 5 would
        /// sit at index 4. Everything goes into one command list passed to a single Show call.
        /// </summary>
        private void DeleteRows(IEnumerable<int> rows)
        {
            AxCommandList commands = new AxCommandList();
            PrepareCommand(commands);
            foreach (var row in rows.OrderByDescending(a => a))
            {
                for (int column = 0; column < DataModel.ColumnCount; column++)
                {
                    // Only cells that show text get a clearing command, so an empty row adds just
                    // its delete command.
                    if (!string.IsNullOrEmpty(LabelAtCoordinates(row, column)))
                    {
                        AxCellTextCommand command = new AxCellTextCommand(DataModel, row, column, "", SelectedHasLeftBorder(column), SelectedHasRightBorder(column), false);
                        commands.Add(command);
                    }
                }
                AxDeleteRowCommand deleteCommand = new AxDeleteRowCommand(DataModel, row, PageID, false);
                deleteCommand.Executed += OnRowDeleted;
                deleteCommand.Undone += OnRowDeleteUndone;
                commands.Add(deleteCommand);
            }
            Show(commands);
            // The event gets the rows as the caller passed them, not in the sorted order used
            // above.
            B7ok.Raise(this, new IndexEventArgs<int>(rows));
        }

        private void InsertRows(int index, int count)
        {
            AxInsertRowsCommand command = new AxInsertRowsCommand(DataModel, index, count, PageID);
            PrepareCommand(command);
            command.Executed += OnRowsInserted;
            command.Undone += OnRowsInsertUndone;
            Show(command);
        }

        private void InsertColumn(int column)
        {
            AxInsertColumnCommand command = new AxInsertColumnCommand(DataModel, column, true);
            PrepareCommand(command);
            command.Executed += OnColumnAdded;
            command.Undone += OnColumnRemoved;
            Show(command);
        }

        /// <summary>
        /// Forwards the indices to RemoveColumns, so a single column and a set of columns follow
        /// the same path.
        /// </summary>
        private void DeleteColumns(params int[] indices)
        {
            RemoveColumns(indices);
        }

        private void RemoveColumns(IEnumerable<int> columns)
        {
            AxCommandList commands = new AxCommandList();
            PrepareCommand(commands);
            // Descending order for the same reason as in DeleteRows: a removed column must not
            // shift the indices of columns that come after it in the loop.
            foreach (var column in columns.OrderByDescending(a => a))
            {
                // A custom width is reset first, and undoing that reset goes through
                // OnColumnWidthUndone.
                if (DataModel.ColumnAt(column).HasCustomWidth)
                {
                    AxResetColumnWidthCommand resetCommand = new AxResetColumnWidthCommand(DataModel, column);
                    resetCommand.Undone += OnColumnWidthUndone;
                    commands.Add(resetCommand);
                }
                // Starting at -1 also checks the label at row index -1, as well as every data row.
                for (int row = -1; row < DataModel.RowCount; row++)
                {
                    if (!string.IsNullOrEmpty(LabelAtCoordinates(row, column)))
                    {
                        AxCellTextCommand command = new AxCellTextCommand(DataModel, row, column, "", SelectedHasLeftBorder(row), SelectedHasRightBorder(column), false);
                        commands.Add(command);
                    }
                }
                AxDeleteColumnCommand deleteCommand = new AxDeleteColumnCommand(DataModel, column, false);
                // Executed and Undone are wired the opposite way from InsertColumn: running this
                // command removes a column, and undoing it adds the column back.
                deleteCommand.Executed += OnColumnRemoved;
                deleteCommand.Undone += OnColumnAdded;
                commands.Add(deleteCommand);
            }
            Show(commands);
        }

        private void MoveColumn(int from, int to)
        {
            AxMoveColumnCommand command = new AxMoveColumnCommand(DataModel, from, to);
            PrepareCommand(command);
            command.Executed += OnColumnMoved;
            command.Undone += OnColumnMoveUndone;
            Show(command);
        }

        /// <summary>
        /// Both handlers push a width onto the column's header view, so it matches the model after
        /// a run and after an undo.
        /// </summary>
        public void SetColumnWidth(int column, ColumnWidth width)
        {
            AxColumnWidthCommand command = new AxColumnWidthCommand(DataModel, column, width);
            PrepareCommand(command);
            command.Executed += OnColumnWidthExecuted;
            command.Undone += OnColumnWidthUndone;
            Show(command);
        }

        /// <summary>
        /// The dialog opens with the cell's current page preselected. On cancel the cell is left as
        /// it is. If the chosen id is Guid.Empty, the cell's text is cleared instead of being
        /// linked.
        /// </summary>
        private void LinkToPage(int row, int column)
        {
            CellData cell = DataModel.CellAt(row, column);
            Guid pageId = cell.PageId;
            AxSelectPageDialog dialog = new AxSelectPageDialog(hdw.Xdn.kxd().rCA5(), pageId, false);
            if (dialog.ShowDialog() != AxDialogResult.OK)
                return;
            Guid selectedPageId = dialog.SelectedPageId;
            if (selectedPageId != Guid.Empty)
            {
                AxCellCommand pageCommand = CreateSetPageCommand(selectedPageId, row, column);
                Show(pageCommand);
            }
            else
            {
                AxCellCommand textCommand = CreateSetTextCommand("", row, column);
                Show(textCommand);
            }
        }

        private void InsertImage(int row, int column)
        {
            // Returns without any command if the prompt gives no path or the import gives no id.
            string path = ImageImport.PromptForImage(true);
            if (path == null)
                return;
            ImageId? imageId = ImageImport.Import(path, true, false, 0, true);
            if (!imageId.HasValue)
                return;
            // The text after the last directory separator is used, so "pics/a.png" with '/' as
            // separator gives "a.png".
            string fileName = path.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.None).Last();
            Pair<ImageId, string> image = DataModel.AddImage(imageId.Value, fileName);
            AxCellCommand command = CreateSetCellCommand(CellContentFactory.Default.FromImage(image.First, image.Second), row, column, false, false, true);
            Show(command);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Sets the header view back to the command's OldWidth. The executed handler below applies
        /// NewWidth.
        /// </summary>
        private void OnColumnWidthUndone(object sender, EventArgs e)
        {
            AxColumnWidthCommand command = sender as AxColumnWidthCommand;
            (HeaderViews.GetView(command.Column) as AxColumnHeaderView).SetWidth(command.OldWidth);
        }

        private void OnColumnWidthExecuted(object sender, EventArgs e)
        {
            AxColumnWidthCommand command = sender as AxColumnWidthCommand;
            (HeaderViews.GetView(command.Column) as AxColumnHeaderView).SetWidth(command.NewWidth);
        }

        private void OnCellTextChanged(object sender, EventArgs e)
        {
            AxCellTextCommand command = sender as AxCellTextCommand;
            // Only the changed cell's bounds are redrawn, not the whole view.
            InvalidateCell(GetCellBounds(command.Row, command.Column));
        }

        protected internal override void HandleKeyDown(AxKeyEventArgs e)
        {
            AxKeys key = e.KeyCode;
            // Only Back and Delete are handled here; every other key goes to the base class.
            if (key != AxKeys.Back && key != AxKeys.Delete)
            {
                base.HandleKeyDown(e);
                return;
            }
            // While a cell is being edited, the key is left unhandled here.
            if (IsEditing)
                return;

            IEnumerable<Pair<Pair<int, int>, Pair<int, int>>> ranges = selection.Ranges();
            bool containsHeader = ranges.Any(ContainsHeaderCell);
            // A clear runs only if something is selected and no range touches a header cell. The
            // key is marked handled in either case.
            if (ranges.Any() && !containsHeader)
            {
                AxClearCellsCommand command = new AxClearCellsCommand(DataModel, selection, Caret.Position, true);
                PrepareCommand(command);
                command.Executed += OnClearCellsCompleted;
                // One handler serves run and undo, because both take the selection and caret
                // stored in the command.
                command.Undone += OnClearCellsCompleted;
                Show(command);
            }
            e.Handled = true;
        }

        private void OnClearCellsCompleted(object sender, EventArgs e)
        {
            AxClearCellsCommand command = sender as AxClearCellsCommand;
            // If clearing changed nothing, the current selection and caret are kept.
            if (command.IsUnchanged)
                return;
            selection = command.Selection;
            Caret.Position = command.CaretPosition;
            RefreshSelection();
        }

        private void RefreshPageCell(Pair<Guid, Guid> ids)
        {
            Pair<int, int> coordinates = DataModel.IndexOf(ids.First, ids.Second);
            CellData cell = DataModel.CellAt(coordinates.First, coordinates.Second);
            vzf.wzO page = hdw.Xdn.kxd().rCA5().Wm04(cell.PageId);
            // The text is updated only while the cell is still a page cell and its page can be
            // looked up.
            if (cell.Type != DataType.Page || page == null)
                return;
            SetCellText(coordinates.First, coordinates.Second, page.rmhH());
        }

        private void OnCellChanging(CellValueEventArgs e)
        {
            CellData cell = e.OldValue;
            vzf.wzO page = hdw.Xdn.kxd().rCA5().Wm04(cell.PageId);
            if (cell.Type != DataType.Page)
                return;
            if (page == null)
                return;
            // At most one entry is removed: the first one matching the cell's row and column. Its
            // handler is passed to page.Jmhz before the entry is dropped.
            for (int i = 0; i < l7o4.Count; i++)
            {
                LinkedPageHandler entry = l7o4[i];
                if (e.Row != entry.Row || e.Column != entry.Column)
                    continue;
                page.Jmhz(entry.Handler);
                l7o4.RemoveAt(i);
                return;
            }
        }

        private void OnCellChanged(CellValueEventArgs e)
        {
            CellData newCell = e.NewValue;
            CellData oldCell = e.OldValue;
            vzf.wzO page = hdw.Xdn.kxd().rCA5().Wm04(newCell.PageId);
            bool isPage = newCell.Type == DataType.Page && page != null;
            ImageId imageId = newCell.ImageId;
            bool isImage = newCell.Type == DataType.Image && imageId != ImageId.Empty;
            StringLiteral literal = newCell.Literal;
            bool isLiteral = newCell.Type == DataType.Literal && literal != null;

            // View events are removed only when the old type was Page, Image or Literal and the
            // new value no longer forms a valid cell of that kind.
            if ((oldCell.Type == DataType.Page && !isPage)
                || (oldCell.Type == DataType.Image && !isImage)
                || (oldCell.Type == DataType.Literal && !isLiteral))
            {
                AxCellView view = GetCellView(e.Row, e.Column) as AxCellView;
                if (view != null)
                {
                    DataType oldType = oldCell.Type;
                    if (oldType == DataType.Page)
                    {
                        view.Clicked -= OnPageCellClicked;
                    }
                    else if (oldType == DataType.Literal)
                    {
                        view.Clicked -= OnTextCellClicked;
                    }
                    else
                    {
                        view.Clicked -= OnImageCellClicked;
                        view.ImageLoaded -= OnImageLoaded;
                        view.ImageChanged -= OnImageChanged;
                    }
                }
            }

            if (isPage)
            {
                // Each valid page value records a new rename handler. OnCellChanging removes the
                // old one before the next change.
                page.AmhL(CreatePageRenamedHandler(e.Row, e.Column));
                UpdatePageCell(e.Row, e.Column);
                InvalidateCell(GetCellBounds(e.Row, e.Column));
            }
            else if (isImage)
            {
                UpdateImageCell(e.Row, e.Column);
                InvalidateCell(GetCellBounds(e.Row, e.Column));
            }
            else if (isLiteral)
            {
                InvalidateCell(GetCellBounds(e.Row, e.Column));
            }
            else if (newCell.Type == DataType.Page)
            {
                // A page cell whose page cannot be found becomes an empty text cell, so the page
                // lookup below is skipped and CellChanged reports the replacement.
                newCell = new CellData(string.Empty);
            }

            string text;
            // The page is looked up again here, and its rmhH result becomes the cell's text.
            if (newCell.Type == DataType.Page)
                text = hdw.Xdn.kxd().rCA5().Wm04(newCell.PageId).rmhH();
            else
                text = newCell.Text;
            SetCellText(e.Row, e.Column, text);
            u7oJ.Raise(this, new CellChangedEventArgs(e.Row, e.Column, newCell));
        }

        private EventHandler CreatePageRenamedHandler(int row, int column)
        {
            // The lambda captures the row and column as they are at creation. Storing it in l7o4
            // lets OnCellChanging find it by those coordinates later.
            EventHandler handler = (sender, e) => OnLinkedPageRenamed(row, column);
            LinkedPageHandler entry = default(LinkedPageHandler);
            entry.Handler = handler;
            entry.Row = row;
            entry.Column = column;
            l7o4.Add(entry);
            return handler;
        }

        #endregion
    }
}
