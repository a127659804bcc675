/*
 * Manages the set of editing handles for one table and routes keyboard and paste actions to it.
 * The constructor subscribes to the table's change, resize and update-request events and to editor
 * revalidation, all of which call Update, and Clear undoes each of these subscriptions and removes
 * every handle. Handles live both in kOuE and in the host, always added and removed together;
 * border handles are rebuilt to one per row plus one per column. DOu2 maps keys to cell
 * navigation, editing and selection, and the Paste overloads turn clipboard objects into table
 * edits submitted through Editor.SGpA.
 */
namespace H0E
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Constants;
    using Quaratia.Platform;

    public partial class Q0T : LQX.cQf
    {
        /// <summary>
        /// Cursor for the column selector strip, returned by SelectorHandle.RFjd.
        /// </summary>
        private static readonly srkn.frkx columnSelectorCursor;

        /// <summary>
        /// Cursor for the row selector strip.
        /// </summary>
        private static readonly srkn.frkx rowSelectorCursor;

        /// <summary>
        /// Cursor set by the CellSelectionHandle constructor.
        /// </summary>
        private static readonly srkn.frkx cellSelectionCursor;

        private readonly Quaratia.DocumentModel.Objects.Table table;

        /// <summary>
        /// Every handle added through AddHandle, kept in the same order as it was added;
        /// BorderHandles and RFjx filter it.
        /// </summary>
        public readonly List<BQY.HQi> kOuE;

        /// <summary>
        /// With cellSelectionOnly only the whole-table cell selection handle is created; otherwise
        /// the corner handle and both selector strips are added as well.
        /// </summary>
        public Q0T(Quaratia.DocumentModel.Objects.Table table, PQD.GQI host, bool cellSelectionOnly = false) : base(table, host)
        {
            Lraj.eraw.uYtZJ6();
            this.kOuE = new List<BQY.HQi>();
            this.table = table;
            this.table.DataChanged += new EventHandler<C5a.j5B<object>>(this.OnTableChanged);
            this.table.Resized += new EventHandler(this.OnTableChanged);
            this.table.UpdateRequested += new EventHandler(this.OnUpdateRequested);
            Editor.cGzE(new EventHandler(this.OnRevalidate));
            this.AddHandle(new CellSelectionHandle(this, this.table, this.hOgf()));
            if (!cellSelectionOnly)
            {
                this.AddHandle(new CornerHandle(this));
                this.AddHandle(new SelectorHandle(this, Orientation.Vertical));
                this.AddHandle(new SelectorHandle(this, Orientation.Horizontal));
            }
            // The initial Update places the handles before any table event arrives.
            this.Update();
        }

        private IEnumerable<BorderHandle> BorderHandles
        {
            get { return FHt.jHD.S2Eh<BorderHandle>(this.kOuE); }
        }

        /// <summary>
        /// Adds to kOuE and registers with the host, so the two stay in step; RemoveHandle reverses
        /// both steps.
        /// </summary>
        private void AddHandle(BQY.HQi handle)
        {
            this.kOuE.Add(handle);
            this.hOgf().dO3m(handle);
        }

        private void RemoveHandle(BQY.HQi handle)
        {
            this.kOuE.Remove(handle);
            this.hOgf().kOqx(handle);
        }

        public override void Clear()
        {
            base.Clear();
            // Removal uses new delegates with the same target and method, which in C# matches the
            // handlers added in the constructor.
            this.table.DataChanged -= new EventHandler<C5a.j5B<object>>(this.OnTableChanged);
            this.table.Resized -= new EventHandler(this.OnTableChanged);
            this.table.UpdateRequested -= new EventHandler(this.OnUpdateRequested);
            Editor.fGze(new EventHandler(this.OnRevalidate));
            // The loop runs once per handle and always removes the first entry, so the list
            // empties from the front.
            for (int i = this.kOuE.Count - 1; i >= 0; i--)
            {
                this.RemoveHandle(this.kOuE[0]);
            }
        }

        private void OnTableChanged(object sender, EventArgs e)
        {
            this.Update();
        }

        private void OnRevalidate(object sender, EventArgs e)
        {
            this.Update();
        }

        /// <summary>
        /// Moves the selected rows so they start at target, using the same no-op range as the drag
        /// preview. Example: rows 1..2 selected, target 4 submits a move of 2 rows starting at row
        /// 1, while targets 1 to 3 do nothing.
        /// </summary>
        private void MoveRowsTo(int target)
        {
            p9K.U9N selection = Editor.Selection;
            // Needs a selection whose first object is a table cell, since NOnP reads the row and
            // column bounds from it.
            if (selection.Count == 0 || !(selection[0] is Quaratia.DocumentModel.Objects.TableCell))
            {
                return;
            }

            int firstRow;
            int firstColumn;
            int lastRow;
            int lastColumn;
            LQ5.rQF.NOnP(selection, out firstRow, out firstColumn, out lastRow, out lastColumn);
            if (target < firstRow || target > lastRow + 1)
            {
                Editor.SGpA(new Quaratia.DocumentModel.Objects.Table.RowColumnEdit(this.table, target, firstRow, lastRow - firstRow + 1, Quaratia.DocumentModel.Objects.Table.RowColumnEditAction.MoveRows, null), true);
            }
        }

        /// <summary>
        /// Column counterpart of MoveRowsTo, using the selection's column bounds.
        /// </summary>
        private void MoveColumnsTo(int target)
        {
            p9K.U9N selection = Editor.Selection;
            if (selection.Count == 0 || !(selection[0] is Quaratia.DocumentModel.Objects.TableCell))
            {
                return;
            }

            int firstRow;
            int firstColumn;
            int lastRow;
            int lastColumn;
            LQ5.rQF.NOnP(selection, out firstRow, out firstColumn, out lastRow, out lastColumn);
            if (target < firstColumn || target > lastColumn + 1)
            {
                Editor.SGpA(new Quaratia.DocumentModel.Objects.Table.RowColumnEdit(this.table, target, firstColumn, lastColumn - firstColumn + 1, Quaratia.DocumentModel.Objects.Table.RowColumnEditAction.MoveColumns, null), true);
            }
        }

        /// <summary>
        /// After repositioning the handles, the table is passed to Editor.mGVU and Editor.qGVy()
        /// runs.
        /// </summary>
        private void OnUpdateRequested(object sender, EventArgs e)
        {
            this.Update();
            Editor.mGVU(this.table, null);
            Editor.qGVy();
        }

        public override void RFjx()
        {
            // Updates every handle that Y2Eo yields from kOuE for typeof(BorderHandle), then
            // rebuilds the border handles to match the current row and column count.
            foreach (BQY.HQi handle in FHt.jHD.Y2Eo<BQY.HQi>(this.kOuE, typeof(BorderHandle)))
            {
                handle.Update();
            }

            this.UpdateBorderHandles();
        }

        /// <summary>
        /// Keeps exactly Rows + Columns border handles, adding new ones or removing from the end,
        /// then gives the first Rows handles the row edges and the rest the column edges. Example:
        /// a 3x4 table has 7 handles, with handles 0..2 on rows 0..2 and handles 3..6 on columns
        /// 0..3.
        /// </summary>
        private void UpdateBorderHandles()
        {
            int count = FHt.jHD.Count(this.BorderHandles);
            int needed = this.table.Rows + this.table.Columns;
            if (count < needed)
            {
                for (int i = count; i < needed; i++)
                {
                    this.AddHandle(new BorderHandle(this));
                }
            }
            else
            {
                for (int i = count; i > needed; i--)
                {
                    this.RemoveHandle(FHt.jHD.Last<BorderHandle>(this.BorderHandles));
                }
            }

            List<BorderHandle> handles = FHt.jHD.c2ed<BorderHandle>(this.BorderHandles);
            int index = 0;
            for (int row = 0; row < this.table.Rows; row++)
            {
                handles[index].SetPosition(row, Orientation.Horizontal);
                index++;
            }

            for (int column = 0; column < this.table.Columns; column++)
            {
                handles[index].SetPosition(column, Orientation.Vertical);
                index++;
            }
        }

        /// <summary>
        /// Finds where a copied table should land. A single selected cell gives its row and column;
        /// when the source would run past the table from there (5 rows, start row 3, 3 source rows
        /// gives 2 &lt; 3), the user is asked. With no single cell, OOnW may supply the target,
        /// otherwise the user is asked. A true result means the paste goes ahead; only a No answer
        /// stops it.
        /// </summary>
        private bool TryGetPasteTarget(Quaratia.DocumentModel.Objects.Table source, out int row, out int column)
        {
            p9K.U9N selection = Editor.Selection;
            Quaratia.DocumentModel.Objects.TableCell cell = null;
            if (selection.Count == 1)
            {
                cell = selection[0] as Quaratia.DocumentModel.Objects.TableCell;
            }

            if ((object)cell == null)
            {
                if (LQ5.rQF.OOnW(source, out row, out column))
                {
                    return true;
                }

                return B7o.O78.jq5V().kFRq(DfF.nf1.i2JE(fraD.xraI.qESJ(195830)), DfF.nf1.i2JE(fraD.xraI.qESJ(20994)), AxMessageBoxButtons.YesNo, AxMessageBoxIcon.Question) != AxDialogResult.No;
            }

            this.table.GetRowColumnIndex(cell, out row, out column);
            if (this.table.Rows - row < source.Rows || this.table.Columns - column < source.Columns)
            {
                return B7o.O78.jq5V().kFRq(DfF.nf1.i2JE(fraD.xraI.qESJ(195674)), DfF.nf1.i2JE(fraD.xraI.qESJ(20994)), AxMessageBoxButtons.YesNo, AxMessageBoxIcon.Question) != AxDialogResult.No;
            }

            return true;
        }

        private void Paste(Quaratia.DocumentModel.Objects.Table table, int targetRow, int targetCol)
        {
            Editor.SGpA(Quaratia.DocumentModel.Objects.Table.PasteEdit.GetTableEdit(this.table, table, targetRow, targetCol), true);
        }

        /// <summary>
        /// Pasting works only when Editor.tG06() is a table cell. A single object with text is
        /// pasted as text, a single table as a table at the chosen target, and anything else
        /// (several objects, or an unsupported object) shows an error box.
        /// </summary>
        public void Paste(List<FRF.sR1> objects)
        {
            if (!(Editor.tG06() is Quaratia.DocumentModel.Objects.TableCell))
            {
                return;
            }

            if (objects.Count == 1)
            {
                Quaratia.DocumentModel.Objects.IHasText hasText = objects[0] as Quaratia.DocumentModel.Objects.IHasText;
                if (hasText != null)
                {
                    this.Paste(null, hasText.AttributedString);
                    return;
                }
            }

            if (objects.Count == 1)
            {
                Quaratia.DocumentModel.Objects.Table source = objects[0] as Quaratia.DocumentModel.Objects.Table;
                if ((object)source != null)
                {
                    int row;
                    int column;
                    if (this.TryGetPasteTarget(source, out row, out column))
                    {
                        this.Paste(source, row, column);
                    }

                    return;
                }
            }

            B7o.O78.jq5V().kFRq(DfF.nf1.i2JE(fraD.xraI.qESJ(196020)), DfF.nf1.i2JE(fraD.xraI.qESJ(13144)), AxMessageBoxButtons.OK, AxMessageBoxIcon.Error);
        }

        /// <summary>
        /// Builds one text paste edit for the table cells j2EX yields from the current selection.
        /// </summary>
        public void Paste(string text, P5x.t5b attrString)
        {
            Editor.SGpA(Quaratia.DocumentModel.Objects.Table.PasteEdit.GetTextEdit(this.table, text, attrString, FHt.jHD.j2EX<Quaratia.DocumentModel.Objects.TableCell>(Editor.Selection)), true);
        }

        /// <summary>
        /// Returns the last selected object if it is a cell. Otherwise it walks up from the first
        /// selected object's parents and returns the nearest enclosing cell, stopping at an mRL.NRt
        /// container or at the top; it returns null when no cell is found.
        /// </summary>
        private Quaratia.DocumentModel.Objects.TableCell GetCurrentCell()
        {
            Quaratia.DocumentModel.Objects.TableCell cell = FHt.jHD.Last<FRF.sR1>(Editor.Selection) as Quaratia.DocumentModel.Objects.TableCell;
            if (cell != null)
            {
                return cell;
            }

            Quaratia.DocumentModel.Objects.IDiagramObjectContainer container = Editor.Selection[0].GetParent();
            while (container != null && !(container is mRL.NRt))
            {
                Quaratia.DocumentModel.Objects.TableCell parentCell = container as Quaratia.DocumentModel.Objects.TableCell;
                if ((object)parentCell != null)
                {
                    return parentCell;
                }

                container = ((FRF.sR1)container).GetParent();
            }

            return cell;
        }

        private bool MoveSelection(Direction direction, bool extend)
        {
            // While text is being edited, left and right keys and up or down in text with more
            // than one paragraph return false, so the text editor handles them.
            if (Editor.SG89() != null)
            {
                if (l50.i5Q.Horizontal(direction))
                {
                    return false;
                }

                if (Editor.TG8Q().AttributedString.Paragraphs.Count > 1)
                {
                    return false;
                }
            }

            Quaratia.DocumentModel.Objects.TableCell cell = this.GetCurrentCell();
            if (cell == null)
            {
                return false;
            }

            int row;
            int column;
            this.table.GetRowColumnIndex(cell, out row, out column);
            switch (direction)
            {
                case Direction.Left:
                    column--;
                    break;
                case Direction.Up:
                    row--;
                    break;
                case Direction.Right:
                    column++;
                    break;
                case Direction.Down:
                    row++;
                    break;
            }

            // A move past the table edge changes nothing but the key still counts as handled.
            if (row >= 0 && row < this.table.Rows && column >= 0 && column < this.table.Columns)
            {
                if (extend)
                {
                    Quaratia.DocumentModel.Objects.TableCell target = this.table.GetCell(row, column);
                    // When extending, target goes to XGvE if KGDP accepts it, and then to qGvu in
                    // either case; without extend it replaces the selection.
                    if (Editor.KGDP(target, false, false))
                    {
                        Editor.XGvE(target, false);
                    }

                    Editor.qGvu(target);
                }
                else
                {
                    Editor.PGv3(this.table.GetCell(row, column), false, true);
                }
            }

            Editor.Focus();
            return true;
        }

        /// <summary>
        /// Steps through the cells in row order and wraps at both ends. Adding count keeps the
        /// dividend non-negative, since C# % keeps the dividend's sign. Example: 2x3 table, cell 5
        /// with step 1 gives (5 + 1 + 6) % 6 = 0, cell (0, 0); cell 0 with step -1 gives 5, cell
        /// (1, 2).
        /// </summary>
        private bool MoveToNextCell(int step = 1, bool extend = false)
        {
            Quaratia.DocumentModel.Objects.TableCell cell = this.GetCurrentCell();
            if (cell == null)
            {
                return false;
            }

            Editor.xGX5(true);
            int columns = this.table.Columns;
            int count = this.table.Rows * columns;
            int index = (this.table.IndexOf(cell) + step + count) % count;
            Quaratia.DocumentModel.Objects.TableCell target = this.table.GetCell(index / columns, index % columns);
            if (extend)
            {
                Editor.qGvu(target);
            }
            else
            {
                Editor.PGv3(target, false, true);
            }

            Editor.Focus();
            return true;
        }

        /// <summary>
        /// Works only while a text editor is active; it inserts a fixed string into that editor
        /// through HFSy.
        /// </summary>
        private bool InsertIntoEditedText()
        {
            if (Editor.SG89() == null)
            {
                return false;
            }

            v2g.k2S textEditor = Editor.TG8Q();
            if (textEditor == null)
            {
                return false;
            }

            textEditor.HFSy(fraD.xraI.qESJ(2700));
            return true;
        }

        /// <summary>
        /// Needs Editor.wFjP() and exactly one selected object. A selected cell goes to UGXl;
        /// otherwise the table itself is selected, so the first cell is selected and focused.
        /// </summary>
        private bool BeginEditing()
        {
            if (!Editor.wFjP() || Editor.Selection.Count != 1)
            {
                return false;
            }

            if (this.GetCurrentCell() != null)
            {
                Editor.UGXl(false, false);
                return true;
            }

            Editor.PGv3(FHt.jHD.First<Quaratia.DocumentModel.Objects.TableCell>(this.table.AllTableCells), false, true);
            Editor.Focus();
            return true;
        }

        /// <summary>
        /// Escape steps out one level: from text editing through xGX5, or from a selected cell to
        /// selecting the table. Returns false when neither applies, so the key is not consumed.
        /// </summary>
        private bool EndEditing()
        {
            if (Editor.SG89() != null)
            {
                Editor.xGX5(true);
                Editor.Focus();
                return true;
            }

            if (this.GetCurrentCell() != null)
            {
                Editor.PGv3(this.table, false, true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when the key was handled here. Tab and Shift+Tab step forward and back
        /// through cells, and Control or Alt+Enter extend the selection while stepping.
        /// </summary>
        public bool DOu2(AxKeys key)
        {
            switch (key)
            {
                case AxKeys.Tab:
                    return this.MoveToNextCell(1, false);
                case AxKeys.Tab | AxKeys.Shift:
                    return this.MoveToNextCell(-1, false);
                case AxKeys.Tab | AxKeys.Control:
                case AxKeys.Enter | AxKeys.Alt:
                    return this.MoveToNextCell(1, true);
                case AxKeys.Tab | AxKeys.Shift | AxKeys.Control:
                    return this.MoveToNextCell(-1, true);
                // Enter first tries to begin editing when no text editor is open; otherwise it
                // runs xGX5(true) and moves down one cell. It is always reported as handled,
                // whatever MoveSelection returns.
                case AxKeys.Enter:
                    if (Editor.SG89() == null && this.BeginEditing())
                    {
                        return true;
                    }

                    Editor.xGX5(true);
                    this.MoveSelection(Direction.Down, false);
                    Editor.Focus();
                    return true;
                // Shift+Enter and Control+Enter begin editing when no text editor is open;
                // otherwise they insert into the edited text.
                case AxKeys.Enter | AxKeys.Shift:
                case AxKeys.Enter | AxKeys.Control:
                    if (Editor.SG89() == null && this.BeginEditing())
                    {
                        return true;
                    }

                    return this.InsertIntoEditedText();
                case AxKeys.Escape:
                    return this.EndEditing();
                case AxKeys.Left:
                    return this.MoveSelection(Direction.Left, false);
                case AxKeys.Up:
                    return this.MoveSelection(Direction.Up, false);
                case AxKeys.Right:
                    return this.MoveSelection(Direction.Right, false);
                case AxKeys.Down:
                    return this.MoveSelection(Direction.Down, false);
                // Shift or Control with an arrow extends the selection instead of replacing it.
                case AxKeys.Left | AxKeys.Shift:
                case AxKeys.Left | AxKeys.Control:
                    return this.MoveSelection(Direction.Left, true);
                case AxKeys.Up | AxKeys.Shift:
                case AxKeys.Up | AxKeys.Control:
                    return this.MoveSelection(Direction.Up, true);
                case AxKeys.Right | AxKeys.Shift:
                case AxKeys.Right | AxKeys.Control:
                    return this.MoveSelection(Direction.Right, true);
                case AxKeys.Down | AxKeys.Shift:
                case AxKeys.Down | AxKeys.Control:
                    return this.MoveSelection(Direction.Down, true);
                default:
                    return false;
            }
        }
    }
}
