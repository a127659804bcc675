/*
 * Attaches interactive handles to a table in the diagram editor and routes keyboard commands for
 * moving between, editing and pasting into its cells. The constructor subscribes to table and
 * editor events that refresh the handles, and registers every handle through AddHandle so that
 * Oy4A and the container's hot zones stay paired; Clear undoes both. pCUc refreshes the handles
 * and keeps exactly one BorderHandle per row and one per column. The nested handles share state
 * through OWJ: header strips select and reorder whole rows or columns with a live preview edit,
 * border strips resize, a table-sized handle rubber-band selects cells, and a small handle drags
 * the table. Lasting table changes are submitted to Editor.mMUh as edit objects.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using AxKeys = Quaratia.Constants.AxKeys;
using Table = Quaratia.DocumentModel.Objects.Table;
using TableCell = Quaratia.DocumentModel.Objects.TableCell;

namespace dS4
{
    public partial class SSL : fM3.UMV
    {
        /// <summary>
        /// Created once for all instances from bJku lookups: HeaderHandle.GetStyle returns the row
        /// or column cursor, and CellSelectionHandle always uses the cell cursor.
        /// </summary>
        private static readonly bxT8.rxTa ColumnSelectCursor = new bxT8.rxTa(wxDc.FxDB.bJku(196498));
        private static readonly bxT8.rxTa RowSelectCursor = new bxT8.rxTa(wxDc.FxDB.bJku(196602));
        private static readonly bxT8.rxTa CellSelectCursor = new bxT8.rxTa(wxDc.FxDB.bJku(196708));
        /// <summary>
        /// The table every handle edits; its three events are subscribed in the constructor and
        /// must be removed in Clear, or the table keeps calling Update on this object.
        /// </summary>
        private readonly Table tableModel;
        /// <summary>
        /// Every handle added through AddHandle, in insertion order; BorderHandles are appended
        /// after the fixed handles and trimmed from the end.
        /// </summary>
        public readonly List<tMk.YMN> Oy4A;

        /// <summary>
        /// With cellsOnly true only the cell-selection handle is added, so there are no move or
        /// header handles. Border handles are still created later by UpdateBorderHandles. Update
        /// runs last, after all subscriptions and handles are in place.
        /// </summary>
        public SSL(Table table, lMo.IMY container, bool cellsOnly = false) : base(table, container)
        {
            Oy4A = new List<tMk.YMN>();
            tableModel = table;
            // Data changes and resizes only need a refresh, because handle rectangles are computed
            // from the table's current cell geometry.
            tableModel.DataChanged += new EventHandler<S2p.ValueEventArgs<object>>(OnTableChanged);
            tableModel.Resized += new EventHandler(OnTableChanged);
            tableModel.UpdateRequested += new EventHandler(OnUpdateRequested);
            Editor.AddHandlerThree(new EventHandler(OnEditorChanged));
            // Always added, and with order 1 it has the lowest order set among this file's handles
            // (border 2, header 4, move 8).
            AddHandle(new CellSelectionHandle(this, tableModel, Wyv3()));
            if (!cellsOnly)
            {
                AddHandle(new MoveHandle(this));
                AddHandle(new HeaderHandle(this, Orientation.Vertical));
                AddHandle(new HeaderHandle(this, Orientation.Horizontal));
            }
            Update();
        }

        /// <summary>
        /// Every handle must enter through here so that Oy4A and the hot-zone registration match;
        /// RemoveHandle undoes both halves.
        /// </summary>
        private void AddHandle(tMk.YMN handle)
        {
            Oy4A.Add(handle);
            Wyv3().AddHotZone(handle);
        }

        private void RemoveHandle(tMk.YMN handle)
        {
            Oy4A.Remove(handle);
            Wyv3().RemoveHandler(handle);
        }

        /// <summary>
        /// Unsubscribing with new delegate instances works because C# removes the subscribed
        /// delegate that has the same target and method. The loop runs the original Count times and
        /// always removes the front entry, so the list ends empty even though it shrinks while the
        /// loop runs.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            tableModel.DataChanged -= new EventHandler<S2p.ValueEventArgs<object>>(OnTableChanged);
            tableModel.Resized -= new EventHandler(OnTableChanged);
            tableModel.UpdateRequested -= new EventHandler(OnUpdateRequested);
            Editor.RemoveHandlerThree(new EventHandler(OnEditorChanged));
            for (int i = Oy4A.Count - 1; i >= 0; i--)
            {
                RemoveHandle(Oy4A[0]);
            }
        }

        /// <summary>
        /// One handler serves both the DataChanged and Resized event signatures, since either
        /// change only needs a refresh.
        /// </summary>
        private void OnTableChanged(object sender, EventArgs e)
        {
            Update();
        }

        private void OnEditorChanged(object sender, EventArgs e)
        {
            Update();
        }

        /// <summary>
        /// Unlike the other handlers, this one also calls into the editor after the handles have
        /// been refreshed: nMSv with the table and null, then XMNA.
        /// </summary>
        private void OnUpdateRequested(object sender, EventArgs e)
        {
            Update();
            Editor.nMSv(tableModel, null);
            Editor.XMNA();
        }

        /// <summary>
        /// Moves the block of selected rows so that it is inserted before targetRow. A target
        /// inside the block, or directly after it, would leave the order unchanged and is ignored.
        /// Example: with rows 2–3 selected the count is 2; targets 2, 3 and 4 do nothing, while 1
        /// or 5 submits a MoveRows edit. A selection that is empty or does not start with a cell
        /// also does nothing.
        /// </summary>
        private void MoveSelectedRows(int targetRow)
        {
            hF7.SameContainerObjectList selection = Editor.Selection;
            if (selection.Count == 0 || !(selection[0] is TableCell))
            {
                return;
            }
            gM2.bM9.zyWQ(selection, out int firstRow, out int firstColumn, out int lastRow, out int lastColumn);
            if (targetRow < firstRow || targetRow > lastRow + 1)
            {
                Editor.mMUh(new Table.RowColumnEdit(tableModel, targetRow, firstRow, lastRow - firstRow + 1, Table.RowColumnEditAction.MoveRows, null), true);
            }
        }

        /// <summary>
        /// The column counterpart of MoveSelectedRows, with the same rule: targets from firstColumn
        /// to lastColumn + 1 are no-ops.
        /// </summary>
        private void MoveSelectedColumns(int targetColumn)
        {
            hF7.SameContainerObjectList selection = Editor.Selection;
            if (selection.Count == 0 || !(selection[0] is TableCell))
            {
                return;
            }
            gM2.bM9.zyWQ(selection, out int firstRow, out int firstColumn, out int lastRow, out int lastColumn);
            if (targetColumn < firstColumn || targetColumn > lastColumn + 1)
            {
                Editor.mMUh(new Table.RowColumnEdit(tableModel, targetColumn, firstColumn, lastColumn - firstColumn + 1, Table.RowColumnEditAction.MoveColumns, null), true);
            }
        }

        /// <summary>
        /// Refreshes each handle returned by STue for Oy4A and the BorderHandle type, then resizes
        /// and repositions the border handles separately through UpdateBorderHandles.
        /// </summary>
        public override void pCUc()
        {
            foreach (tMk.YMN handle in Wgh.zgc.STue<tMk.YMN>(Oy4A, typeof(BorderHandle)))
            {
                handle.Update();
            }
            UpdateBorderHandles();
        }

        /// <summary>
        /// Returns the BorderHandle entries of Oy4A, as selected by ATu5; it is re-queried after
        /// each add or remove so that counts and the last element are current.
        /// </summary>
        private IEnumerable<BorderHandle> BorderHandles()
        {
            return Wgh.zgc.ATu5<BorderHandle>(Oy4A);
        }

        /// <summary>
        /// Keeps Rows + Columns border handles, adding or trimming as needed, then assigns
        /// positions. The first Rows handles mark row borders and the rest mark column borders.
        /// Example: a table with 3 rows and 2 columns needs 5 handles; handles 0–2 get rows 0–2 as
        /// Horizontal, and handles 3–4 get columns 0–1 as Vertical.
        /// </summary>
        private void UpdateBorderHandles()
        {
            int count = Wgh.zgc.Count(BorderHandles());
            int needed = tableModel.Rows + tableModel.Columns;
            if (count < needed)
            {
                for (int i = count; i < needed; i++)
                {
                    AddHandle(new BorderHandle(this));
                }
            }
            else
            {
                // Removes from the end one at a time, so the handles that remain keep their place
                // in Oy4A.
                for (int i = count; i > needed; i--)
                {
                    RemoveHandle(Wgh.zgc.Last<BorderHandle>(BorderHandles()));
                }
            }
            // Taken after the count has been corrected, so the list holds exactly Rows + Columns
            // handles and the two loops below fill every slot.
            List<BorderHandle> handles = Wgh.zgc.ITqD<BorderHandle>(BorderHandles());
            int index = 0;
            for (int row = 0; row < tableModel.Rows; row++)
            {
                handles[index].SetPosition(row, Orientation.Horizontal);
                index++;
            }
            for (int column = 0; column < tableModel.Columns; column++)
            {
                handles[index].SetPosition(column, Orientation.Vertical);
                index++;
            }
        }

        /// <summary>
        /// Picks where a copied table goes. When exactly one cell is selected, the paste is
        /// anchored there if the source fits; otherwise the user is asked Yes/No, and any answer
        /// except No goes ahead at that cell. Without a single selected cell, DyWG supplies the row
        /// and column, and the user is asked when it returns false.
        /// </summary>
        private bool TryGetPastePosition(Table source, out int row, out int column)
        {
            hF7.SameContainerObjectList selection = Editor.Selection;
            TableCell cell = selection.Count == 1 ? selection[0] as TableCell : null;
            if (cell != null)
            {
                tableModel.GetRowColumnIndex(cell, out row, out column);
                // Fit test using the remaining space. Example: in a 5×4 table with the anchor at
                // row 3, column 1, there are 2 rows and 3 columns left, so a 3×2 source fails on
                // rows and triggers the prompt.
                if (tableModel.Rows - row >= source.Rows && tableModel.Columns - column >= source.Columns)
                {
                    return true;
                }
                return AppRuntime.AppHost.Services.dCth(hVv.VV2.DT1g(wxDc.FxDB.bJku(196024)), hVv.VV2.DT1g(wxDc.FxDB.bJku(20994)), AxMessageBoxButtons.YesNo, AxMessageBoxIcon.Question) != AxDialogResult.No;
            }
            // In this branch the row and column come from DyWG's out parameters, including when
            // the user confirms after DyWG returns false.
            if (gM2.bM9.DyWG(source, out row, out column))
            {
                return true;
            }
            return AppRuntime.AppHost.Services.dCth(hVv.VV2.DT1g(wxDc.FxDB.bJku(196180)), hVv.VV2.DT1g(wxDc.FxDB.bJku(20994)), AxMessageBoxButtons.YesNo, AxMessageBoxIcon.Question) != AxDialogResult.No;
        }

        /// <summary>
        /// Submits a single cell-paste edit built from the source table at the chosen anchor, so
        /// the whole paste is one edit passed to mMUh.
        /// </summary>
        private void Paste(Table table, int targetRow, int targetCol)
        {
            Editor.mMUh(Table.PasteEdit.CreateTableCellEdit(tableModel, table, targetRow, targetCol), true);
        }

        /// <summary>
        /// Works only while the first selected object is a table cell. A single text object has its
        /// attributed string pasted into the selected cells. A single table is pasted as cells
        /// after TryGetPastePosition agrees. Anything else shows an error and pastes nothing; this
        /// includes an empty list, several objects, or one object of another kind.
        /// </summary>
        public void Paste(List<YJv.oJ2> objects)
        {
            if (!(Editor.FirstSelected() is TableCell))
            {
                return;
            }
            if (objects.Count == 1 && objects[0] is Quaratia.DocumentModel.Objects.IHasText textObject)
            {
                // Passes null text and only the attributed string, so the text edit receives its
                // content solely from attrString.
                Paste(null, textObject.AttributedString);
                return;
            }
            if (objects.Count == 1 && objects[0] is Table table)
            {
                if (TryGetPastePosition(table, out int row, out int column))
                {
                    Paste(table, row, column);
                }
                return;
            }
            AppRuntime.AppHost.Services.dCth(hVv.VV2.DT1g(wxDc.FxDB.bJku(196370)), hVv.VV2.DT1g(wxDc.FxDB.bJku(13144)), AxMessageBoxButtons.OK, AxMessageBoxIcon.Error);
        }

        /// <summary>
        /// Applies the text to every TableCell that dTqw takes from the selection, as one edit.
        /// Selected objects that are not cells receive nothing.
        /// </summary>
        public void Paste(string text, Y2a.I2u attrString)
        {
            Editor.mMUh(Table.PasteEdit.CreateTextEdit(tableModel, text, attrString, Wgh.zgc.dTqw<TableCell>(Editor.Selection)), true);
        }

        /// <summary>
        /// Finds the cell the user is working in. If the last selected object is a cell, that cell
        /// is returned. Otherwise the search climbs the R0Tc parent chain of the first selected
        /// object, so an object placed inside a cell resolves to that cell.
        /// </summary>
        private TableCell CurrentCell()
        {
            TableCell cell = Wgh.zgc.Last<YJv.oJ2>(Editor.Selection) as TableCell;
            if (cell != null)
            {
                return cell;
            }
            // The climb stops with null at a pJE.tJh container or at the top of the chain, so
            // objects outside any cell give no current cell.
            Quaratia.DocumentModel.Objects.IDiagramObjectContainer parent = Editor.Selection[0].R0Tc();
            while (parent != null && !(parent is pJE.tJh))
            {
                if (parent is TableCell parentCell)
                {
                    return parentCell;
                }
                parent = ((YJv.oJ2)parent).R0Tc();
            }
            return null;
        }

        /// <summary>
        /// Moves or extends the selection by one cell. It returns false to leave the key to text
        /// editing, or when there is no current cell. Otherwise it returns true even when the move
        /// would leave the table.
        /// </summary>
        private bool MoveToCell(Direction direction, bool extend)
        {
            // While eMLs is non-null, left and right, and also up and down in text with more than
            // one paragraph, are left to the text editor by returning false.
            if (Editor.eMLs() != null && (G2e.a2K.Horizontal(direction) || Editor.vMLB().AttributedString.Paragraphs.Count > 1))
            {
                return false;
            }
            TableCell cell = CurrentCell();
            if (cell == null)
            {
                return false;
            }
            tableModel.GetRowColumnIndex(cell, out int row, out int column);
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
            // A step past an edge changes nothing but still returns true, so the key is consumed.
            // Example: Up from row 0 gives row −1 and the selection stays as it is.
            if (row >= 0 && row < tableModel.Rows && column >= 0 && column < tableModel.Columns)
            {
                // Extending adds the neighbour to the existing selection. A neighbour that is
                // already selected is first passed to SelectObject, then added again.
                if (extend)
                {
                    TableCell target = tableModel.GetCell(row, column);
                    if (Editor.IsSelected(target, false, false))
                    {
                        Editor.SelectObject(target, false);
                    }
                    Editor.AddObjectToSelection(target);
                }
                else
                {
                    Editor.SelectOnlyObject(tableModel.GetCell(row, column), false, true);
                }
            }
            Editor.Focus();
            return true;
        }

        /// <summary>
        /// Steps through cells in row-major order and wraps around the table in both directions;
        /// any text edit is ended before the selection moves.
        /// </summary>
        private bool MoveToNextCell(int step = 1, bool extend = false)
        {
            TableCell cell = CurrentCell();
            if (cell == null)
            {
                return false;
            }
            Editor.EndEdit(true);
            int columns = tableModel.Columns;
            int count = tableModel.Rows * columns;
            // Adding count before the modulo keeps a step of −1 from going negative. Example: in a
            // 3×4 table (count 12), index 11 with step 1 gives (11+1+12)%12 = 0, which is row 0,
            // column 0; index 0 with step −1 gives 11, which is row 2, column 3.
            int index = (tableModel.IndexOf(cell) + step + count) % count;
            TableCell target = tableModel.GetCell(index / columns, index % columns);
            if (extend)
            {
                Editor.AddObjectToSelection(target);
            }
            else
            {
                Editor.SelectOnlyObject(target, false, true);
            }
            Editor.Focus();
            return true;
        }

        /// <summary>
        /// Returns false, leaving the key unhandled, unless both eMLs and vMLB are non-null; it
        /// then passes the bJku(2700) string to the text editor's nC1t.
        /// </summary>
        private bool InsertLineBreak()
        {
            if (Editor.eMLs() == null)
            {
                return false;
            }
            JOT.cOG textEditor = Editor.vMLB();
            if (textEditor == null)
            {
                return false;
            }
            textEditor.nC1t(wxDc.FxDB.bJku(2700));
            return true;
        }

        /// <summary>
        /// Requires OCUj and exactly one selected object. If that object resolves to a cell, pMYU
        /// opens editing on it. Otherwise the first cell from AllTableCells is selected and no
        /// editor is opened.
        /// </summary>
        private bool BeginEditing()
        {
            if (!Editor.OCUj() || Editor.Selection.Count != 1)
            {
                return false;
            }
            if (CurrentCell() != null)
            {
                Editor.pMYU(false, false);
                return true;
            }
            Editor.SelectOnlyObject(Wgh.zgc.First<TableCell>(tableModel.AllTableCells), false, true);
            Editor.Focus();
            return true;
        }

        /// <summary>
        /// Escape steps outward one level: an active edit is ended and the cell stays selected;
        /// with a cell selected but no edit, the whole table becomes the selection. It returns
        /// false when neither applies.
        /// </summary>
        private bool EndEditing()
        {
            if (Editor.eMLs() != null)
            {
                Editor.EndEdit(true);
                Editor.Focus();
                return true;
            }
            if (CurrentCell() == null)
            {
                return false;
            }
            Editor.SelectOnlyObject(tableModel, false, true);
            return true;
        }

        /// <summary>
        /// Keyboard dispatch for the table; returns true when the key was handled. Shift or Control
        /// with an arrow key extends the selection instead of moving it.
        /// </summary>
        public bool vy4n(AxKeys key)
        {
            switch (key)
            {
                case AxKeys.Tab:
                    return MoveToNextCell(1, false);
                // Enter opens editing when possible. If an edit is already active, or BeginEditing
                // refuses, any edit is ended and the selection moves down one cell. Either way the
                // key counts as handled.
                case AxKeys.Enter:
                    if (Editor.eMLs() != null || !BeginEditing())
                    {
                        Editor.EndEdit(true);
                        MoveToCell(Direction.Down, false);
                        Editor.Focus();
                    }
                    return true;
                case AxKeys.Escape:
                    return EndEditing();
                case AxKeys.Left:
                    return MoveToCell(Direction.Left, false);
                case AxKeys.Up:
                    return MoveToCell(Direction.Up, false);
                case AxKeys.Right:
                    return MoveToCell(Direction.Right, false);
                case AxKeys.Down:
                    return MoveToCell(Direction.Down, false);
                case AxKeys.Shift | AxKeys.Left:
                case AxKeys.Control | AxKeys.Left:
                    return MoveToCell(Direction.Left, true);
                case AxKeys.Shift | AxKeys.Up:
                case AxKeys.Control | AxKeys.Up:
                    return MoveToCell(Direction.Up, true);
                case AxKeys.Shift | AxKeys.Right:
                case AxKeys.Control | AxKeys.Right:
                    return MoveToCell(Direction.Right, true);
                case AxKeys.Shift | AxKeys.Down:
                case AxKeys.Control | AxKeys.Down:
                    return MoveToCell(Direction.Down, true);
                // These combined key values step backward one cell, and the next ones step forward
                // or backward while extending the selection.
                case AxKeys.Cancel | AxKeys.Back | AxKeys.Shift:
                    return MoveToNextCell(-1, false);
                case AxKeys.Cancel | AxKeys.Back | AxKeys.Control:
                case AxKeys.Back | AxKeys.LineFeed | AxKeys.Alt:
                    return MoveToNextCell(1, true);
                case AxKeys.Cancel | AxKeys.Back | AxKeys.Shift | AxKeys.Control:
                    return MoveToNextCell(-1, true);
                // These two combined values begin editing when no edit is active; otherwise, or if
                // BeginEditing refuses, they fall through to InsertLineBreak.
                case AxKeys.Back | AxKeys.LineFeed | AxKeys.Shift:
                case AxKeys.Back | AxKeys.LineFeed | AxKeys.Control:
                    if (Editor.eMLs() == null && BeginEditing())
                    {
                        return true;
                    }
                    return InsertLineBreak();
                default:
                    return false;
            }
        }

        public abstract partial class OWJ : tMk.YMN
        {
            /// <summary>
            /// The owning SSL, used to call MoveSelectedRows, MoveSelectedColumns and Update. The
            /// table/container constructor leaves it null, so CellSelectionHandle assigns it
            /// itself.
            /// </summary>
            public SSL Oyp9;
            /// <summary>
            /// The same table the owner keeps in tableModel, fixed for the handle's lifetime.
            /// </summary>
            public readonly Table typH;

            protected OWJ(Table table, lMo.IMY container) : base(table, container)
            {
                typH = table;
            }

            /// <summary>
            /// The usual constructor: it reuses the owner's table and its Wyv3 container so that
            /// all handles of one SSL share the same context.
            /// </summary>
            protected OWJ(SSL owner) : this(owner.tableModel, owner.Wyv3())
            {
                Oyp9 = owner;
            }

            /// <summary>
            /// The object used for the relation tests below: JCa9's result when it is non-null,
            /// otherwise the table itself.
            /// </summary>
            public YJv.oJ2 dypI()
            {
                return typH.JCa9() ?? typH;
            }

            /// <summary>
            /// Applies WTqi to the editor's selected objects with IsRelatedToTable as the
            /// predicate; hCSm does the same with the negated test.
            /// </summary>
            public bool kypZ()
            {
                return Wgh.zgc.WTqi<YJv.oJ2>(Editor.GetSelectedObjects(true), new YgM.igb<YJv.oJ2, bool>(IsRelatedToTable));
            }

            public virtual bool hCSm()
            {
                return Wgh.zgc.WTqi<YJv.oJ2>(Editor.GetSelectedObjects(true), new YgM.igb<YJv.oJ2, bool>(IsUnrelatedToTable));
            }

            /// <summary>
            /// The table's rectangle in diagram coordinates: the origin from Qyp7 with the table's
            /// size.
            /// </summary>
            protected gxqi.Qxqy Xypb()
            {
                return new gxqi.Qxqy(Qyp7(), typH.Size);
            }

            /// <summary>
            /// The table's diagram location shifted by pyve(); positions of every handle and cell
            /// border are measured from this point.
            /// </summary>
            protected global::Geometry.Vector2D Qyp7()
            {
                return typH.LocationInDiagram + pyve();
            }

            /// <summary>
            /// A handle is active only when m0yf holds, the table is on the active diagram, kypZ
            /// holds and hCSm does not. The checks run left to right and stop at the first failure.
            /// </summary>
            public override bool SCUa()
            {
                return typH.m0yf() && IsOnActivePage() && kypZ() && !hCSm();
            }

            private bool IsOnActivePage()
            {
                return typH.M0TD() == Editor.GetActiveDiagram();
            }

            private bool IsRelatedToTable(YJv.oJ2 item)
            {
                return rJw.PJn.n0mw(dypI(), item);
            }

            private bool IsUnrelatedToTable(YJv.oJ2 item)
            {
                return !rJw.PJn.n0mw(dypI(), item);
            }
        }

        private partial class HeaderHandle : OWJ
        {
            /// <summary>
            /// Horizontal means a row header (drags vertically, acts on GetCellsWithRow); Vertical
            /// means a column header.
            /// </summary>
            private Orientation orientation;
            /// <summary>
            /// Set when the press lands on a row or column that is already fully selected. A drag
            /// then tries to move the selection rather than rubber-band a new one.
            /// </summary>
            private bool wasSelected;
            /// <summary>
            /// Decided once per drag by CanMoveSelection and cleared in Moved, so the check does
            /// not change while the pointer is moving.
            /// </summary>
            private bool isMovingSelection;
            /// <summary>
            /// The last press or fCUq point. CurrentIndex uses it to find which row or column the
            /// header gesture concerns.
            /// </summary>
            private global::Geometry.Vector2D pressPoint;
            /// <summary>
            /// The move edit currently committed as a live preview. Each drag step rolls it back
            /// before committing a new one, so previews never stack.
            /// </summary>
            private Table.RowColumnEdit previewEdit;

            public HeaderHandle(SSL owner, Orientation orientation) : base(owner)
            {
                pressPoint = new global::Geometry.Vector2D(-10.0, -10.0);
                SetOrder(4);
                SetActive(true);
                SetOrientation(orientation);
            }

            /// <summary>
            /// Hands the table and the current row or column index to UyWK before returning the
            /// base tag.
            /// </summary>
            public override yxTX.GxTp GetTag()
            {
                gM2.bM9.UyWK(typH, CurrentIndex());
                return base.GetTag();
            }

            public override void SetTag(yxTX.GxTp value)
            {
                base.SetTag(value);
            }

            private int CurrentIndex()
            {
                return IndexAt(pressPoint);
            }

            /// <summary>
            /// Finds the row or column next to a header point. A 1×1 box at the point is stretched
            /// past the table by 50 units, so from the header strip it reaches into column 0 (for
            /// rows) or row 0 (for columns). The first intersecting cell gives the index, or −1 if
            /// none.
            /// </summary>
            private int IndexAt(global::Geometry.Vector2D point)
            {
                gxqi.Qxqy rect = new gxqi.Qxqy(point, new global::Quaratia.SizeD(1.0, 1.0));
                if (G2e.a2K.Horizontal(orientation))
                {
                    rect.Width = typH.Width + 50.0;
                    TableCell rowCell = Wgh.zgc.dTqq<TableCell>(typH.GetCellsWithColumn(0), cell => cell.IntersectsHitRects(rect));
                    return rowCell != null ? rowCell.Row : -1;
                }
                rect.Height = typH.Height + 50.0;
                TableCell columnCell = Wgh.zgc.dTqq<TableCell>(typH.GetCellsWithRow(0), cell => cell.IntersectsHitRects(rect));
                return columnCell != null ? columnCell.Column : -1;
            }

            /// <summary>
            /// Places the header strip outside the table: to its left for rows, above it for
            /// columns. The thickness is the width of a 28×28 box passed through Editor.lMnA.
            /// </summary>
            protected override void pCUc()
            {
                gxqi.Qxqy bounds = Xypb();
                double size = Editor.lMnA(new gxqi.Qxqy(0.0, 0.0, 28.0, 28.0)).Width;
                SetRectangle(G2e.a2K.Horizontal(orientation)
                    ? new gxqi.Qxqy(bounds.X - size, bounds.Y, size, bounds.Height)
                    : new gxqi.Qxqy(bounds.X, bounds.Y - size, bounds.Width, size));
            }

            /// <summary>
            /// The header moves only along its own axis and gets the matching tag: Gyu9 for rows,
            /// uyuD for columns.
            /// </summary>
            private void SetOrientation(Orientation value)
            {
                orientation = value;
                if (G2e.a2K.Horizontal(value))
                {
                    SetMovementFreedom(MovementFreedom.Vertical);
                    SetTag(gM2.bM9.Gyu9);
                }
                else
                {
                    SetMovementFreedom(MovementFreedom.Horizontal);
                    SetTag(gM2.bM9.uyuD);
                }
            }

            /// <summary>
            /// Returns the hWby cursor when a drag would move the current selection; otherwise it
            /// returns the row or column select cursor.
            /// </summary>
            public override bxT8.rxTa GetStyle()
            {
                if (CanMoveSelection())
                {
                    return bxT8.rxTa.hWby();
                }
                return G2e.a2K.Horizontal(orientation) ? RowSelectCursor : ColumnSelectCursor;
            }

            /// <summary>
            /// Returns the cells of the given index, or of the index under pressPoint when none is
            /// passed.
            /// </summary>
            private IEnumerable<TableCell> Cells(int? index = null)
            {
                int value = index ?? CurrentIndex();
                if (!G2e.a2K.Horizontal(orientation))
                {
                    return typH.GetCellsWithColumn(value);
                }
                return typH.GetCellsWithRow(value);
            }

            /// <summary>
            /// True when j0Wm reports every given cell as selected; the default is the row or
            /// column under pressPoint.
            /// </summary>
            private bool AllSelected(IEnumerable<TableCell> cells = null)
            {
                return Wgh.zgc.All<TableCell>(cells ?? Cells(), new YgM.igb<TableCell, bool>(Editor.Selection.j0Wm));
            }

            /// <summary>
            /// A right click keeps an existing full selection of this row or column, so a multi-row
            /// selection survives for the context menu; otherwise it selects only this row or
            /// column. For the left button, a press that found the row or column already selected
            /// now narrows to it, or sets it as the selection with Ctrl or Shift. Moved clears
            /// wasSelected after a move drag.
            /// </summary>
            public override bool HandlesButton(AxMouseButtons button = AxMouseButtons.Left)
            {
                if (G2e.a2K.Right(button))
                {
                    hF7.SameContainerObjectList selection = Editor.Selection;
                    bool allSelected = true;
                    if (G2e.a2K.Horizontal(orientation))
                    {
                        for (int column = 0; column < typH.Columns; column++)
                        {
                            if (!selection.j0Wm(typH.GetCell(CurrentIndex(), column)))
                            {
                                allSelected = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int row = 0; row < typH.Rows; row++)
                        {
                            if (!selection.j0Wm(typH.GetCell(row, CurrentIndex())))
                            {
                                allSelected = false;
                                break;
                            }
                        }
                    }
                    if (!allSelected)
                    {
                        Editor.SelectOnly(Cells(), false, true);
                    }
                    return base.HandlesButton(button);
                }
                if (wasSelected)
                {
                    if (AppRuntime.AppHost.IsControlOrShiftKeyDown)
                    {
                        Editor.SetSelection(Cells(), false);
                    }
                    else
                    {
                        Editor.SelectOnly(Cells(), false, true);
                    }
                }
                return true;
            }

            /// <summary>
            /// On press, a fully selected row or column is left as it is and marked with
            /// wasSelected so that a drag can move it. Otherwise Ctrl or Shift adds its cells to
            /// the selection and a plain press selects only them.
            /// </summary>
            public override bool xCUT(global::Geometry.Vector2D point)
            {
                pressPoint = point;
                wasSelected = false;
                if (AllSelected())
                {
                    wasSelected = true;
                    return true;
                }
                if (AppRuntime.AppHost.IsControlKeyDown || AppRuntime.AppHost.IsShiftKeyDown)
                {
                    Editor.AddToSelection(Cells());
                }
                else
                {
                    Editor.SelectOnly(Cells(), false, true);
                }
                return true;
            }

            public override bool fCUq(global::Geometry.Vector2D point)
            {
                pressPoint = point;
                return base.fCUq(point);
            }

            /// <summary>
            /// A move drag is allowed only when the pointer (mMzT) is over a fully selected row or
            /// column, and nothing else is selected. The selected rows or columns must also be
            /// contiguous. Example: in a 4-column table with rows 1 and 2 selected, the selection
            /// count must be 8; one extra object makes it 9 and the drag selects instead.
            /// </summary>
            private bool CanMoveSelection()
            {
                int index = IndexAt(Editor.mMzT());
                if (index == -1)
                {
                    return false;
                }
                if (G2e.a2K.Horizontal(orientation))
                {
                    List<int> rows = SelectedRows();
                    if (!rows.Contains(index))
                    {
                        return false;
                    }
                    if (rows.Count * typH.Columns != Editor.SelectionCount())
                    {
                        return false;
                    }
                    return IsContiguous(rows);
                }
                List<int> columns = SelectedColumns();
                if (!columns.Contains(index))
                {
                    return false;
                }
                if (columns.Count * typH.Rows != Editor.SelectionCount())
                {
                    return false;
                }
                return IsContiguous(columns);
            }

            /// <summary>
            /// Expects the ascending, non-empty list that SelectedRows or SelectedColumns builds
            /// (CanMoveSelection ensures at least one entry). For example, [2,3,4] passes and [2,4]
            /// fails at i = 1.
            /// </summary>
            private static bool IsContiguous(List<int> indices)
            {
                int first = indices[0];
                for (int i = 1; i < indices.Count; i++)
                {
                    if (first + i != indices[i])
                    {
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// During a drag, a press on an unselected header rubber-band selects whole rows or
            /// columns. The box runs from the press to the pointer, is at least 1×1, and is
            /// stretched across the table. A press on a selected header instead previews the move
            /// live.
            /// </summary>
            public override void Scaled(double dx, double dy, global::Geometry.Vector2D point)
            {
                if (!wasSelected)
                {
                    gxqi.Qxqy rect = pressPoint.RectTo(point);
                    rect.Size = rect.Size.Max(global::Quaratia.SizeD.One);
                    if (G2e.a2K.Horizontal(orientation))
                    {
                        rect.Width = typH.Width + 50.0;
                    }
                    else
                    {
                        rect.Height = typH.Height + 50.0;
                    }
                    Editor.SelectOnly(Wgh.zgc.bTuF<TableCell>(typH.AllTableCells, cell => cell.IntersectsHitRects(rect)), false, false);
                    return;
                }
                if (!isMovingSelection)
                {
                    isMovingSelection = CanMoveSelection();
                }
                if (!isMovingSelection)
                {
                    return;
                }
                // The previous preview is undone first, so the table is back in its original order
                // before the target is measured and a new preview is committed.
                previewEdit?.RollBack();
                hF7.SameContainerObjectList selection = Editor.Selection;
                if (selection.Count == 0 || !(selection[0] is TableCell))
                {
                    return;
                }
                gM2.bM9.zyWQ(selection, out int firstRow, out int firstColumn, out int lastRow, out int lastColumn);
                int target = InsertionIndex(point);
                if (target >= 0)
                {
                    if (G2e.a2K.Horizontal(orientation))
                    {
                        if (target < firstRow || target > lastRow + 1)
                        {
                            previewEdit = new Table.RowColumnEdit(typH, target, firstRow, lastRow - firstRow + 1, Table.RowColumnEditAction.MoveRows, null);
                            previewEdit.Commit();
                            return;
                        }
                    }
                    else if (G2e.a2K.Vertical(orientation))
                    {
                        if (target < firstColumn || target > lastColumn + 1)
                        {
                            previewEdit = new Table.RowColumnEdit(typH, target, firstColumn, lastColumn - firstColumn + 1, Table.RowColumnEditAction.MoveColumns, null);
                            previewEdit.Commit();
                            return;
                        }
                    }
                }
                // Reached when the target is invalid or would be a no-op, using the same rule as
                // MoveSelectedRows; the rolled-back preview is dropped and the table stays
                // unchanged.
                previewEdit = null;
            }

            /// <summary>
            /// Ends a move drag: resets the drag state, takes the target from dMLn and submits the
            /// move through the owner as an editor edit, then calls XMNA. Non-move drags go
            /// straight to the base.
            /// </summary>
            public override void Moved(double dx, double dy)
            {
                if (isMovingSelection)
                {
                    wasSelected = false;
                    isMovingSelection = false;
                    previewEdit = null;
                    int target = InsertionIndex(Editor.dMLn());
                    if (target >= 0)
                    {
                        if (G2e.a2K.Horizontal(orientation))
                        {
                            Oyp9.MoveSelectedRows(target);
                        }
                        else
                        {
                            Oyp9.MoveSelectedColumns(target);
                        }
                    }
                    Editor.XMNA();
                }
                base.Moved(dx, dy);
            }

            /// <summary>
            /// Maps a pointer offset to an insertion index. The top or left half of a row or column
            /// gives its own index, and the other half gives the next index; offsets outside the
            /// table give −1. Example: with row heights 20 and 30, offset 5 → 0, 15 → 1, 25 → 1, 40
            /// → 2 and 60 → −1.
            /// </summary>
            private int InsertionIndex(global::Geometry.Vector2D point)
            {
                int result = -1;
                if (G2e.a2K.Horizontal(orientation))
                {
                    double offset = point.Y - typH.W0Tq().Y;
                    List<double> heights = Wgh.zgc.ITqD<double>(typH.RowHeights);
                    double top = 0.0;
                    for (int row = 0; row < typH.Rows; row++)
                    {
                        double height = heights[row];
                        if (global::Shared.Numerics.NumberExtensions.IsBetween(offset, top, top + height / 2.0, true))
                        {
                            result = row;
                            break;
                        }
                        if (global::Shared.Numerics.NumberExtensions.IsBetween(offset, top + height / 2.0, top + height, true))
                        {
                            result = row + 1;
                            break;
                        }
                        top += height;
                    }
                }
                else
                {
                    double offset = point.X - typH.W0Tq().X;
                    List<double> widths = Wgh.zgc.ITqD<double>(typH.ColumnWidths);
                    double left = 0.0;
                    for (int column = 0; column < typH.Columns; column++)
                    {
                        double width = widths[column];
                        if (global::Shared.Numerics.NumberExtensions.IsBetween(offset, left, left + width / 2.0, true))
                        {
                            result = column;
                            break;
                        }
                        if (global::Shared.Numerics.NumberExtensions.IsBetween(offset, left + width / 2.0, left + width, true))
                        {
                            result = column + 1;
                            break;
                        }
                        left += width;
                    }
                }
                return result;
            }

            /// <summary>
            /// Indices of rows whose every cell is selected, in ascending order, which IsContiguous
            /// relies on.
            /// </summary>
            private List<int> SelectedRows()
            {
                List<int> rows = new List<int>();
                for (int row = 0; row < typH.Rows; row++)
                {
                    if (AllSelected(typH.GetCellsWithRow(row)))
                    {
                        rows.Add(row);
                    }
                }
                return rows;
            }

            private List<int> SelectedColumns()
            {
                List<int> columns = new List<int>();
                for (int column = 0; column < typH.Columns; column++)
                {
                    if (AllSelected(typH.GetCellsWithColumn(column)))
                    {
                        columns.Add(column);
                    }
                }
                return columns;
            }

            /// <summary>
            /// Draws one rounded tab per row or column, filled with the selection brush when that
            /// row or column is fully selected. Tabs are separated by a gap of one converted unit,
            /// and the corner radius is three gaps.
            /// </summary>
            public override void Render(Ix7j.jx7C context)
            {
                gxqi.Qxqy bounds = GetBounds().pWTJ();
                double offset = Editor.lMnA(new gxqi.Qxqy(0.0, 0.0, 10.0, 10.0)).Width;
                bounds = G2e.a2K.Horizontal(orientation)
                    ? bounds - new global::Quaratia.SizeD(offset, 0.0)
                    : bounds - new global::Quaratia.SizeD(0.0, offset);
                nxAg.NxAU color = norratra.HtN.avcn().SoftContrastUiColor;
                yxAb.GxAR normalBrush = color.Pm7S();
                bxAi.MxAy selectedBrush = new bxAi.MxAy(norratra.HtN.avcn().pvE2());
                double gap = Editor.lMnA(new gxqi.Qxqy(0.0, 0.0, 1.0, 1.0)).Width;
                double radius = 3.0 * gap;
                if (G2e.a2K.Horizontal(orientation))
                {
                    List<double> heights = Wgh.zgc.ITqD<double>(typH.RowHeights);
                    List<int> selectedRows = SelectedRows();
                    double y = bounds.Y;
                    for (int row = 0; row < typH.Rows; row++)
                    {
                        double height = heights[row];
                        // Every row after the first starts one gap lower, and rows other than the
                        // first and last are also one gap shorter.
                        rxAc.PathData shape = rxAc.PathData.FromRoundedCorners(new gxqi.Qxqy(bounds.X, y + (row != 0 ? gap : 0.0), bounds.Width, height - (row != 0 && row != typH.Rows - 1 ? gap : 0.0)), radius, new global::Quaratia.RectD(0.0), BoxModel.BorderBox, Position.All);
                        context.gCy3(selectedRows.Contains(row) ? selectedBrush : normalBrush, shape);
                        y += height;
                    }
                    return;
                }
                List<double> widths = Wgh.zgc.ITqD<double>(typH.ColumnWidths);
                List<int> selectedColumns = SelectedColumns();
                double x = bounds.X;
                for (int column = 0; column < typH.Columns; column++)
                {
                    double width = widths[column];
                    rxAc.PathData shape = rxAc.PathData.FromRoundedCorners(new gxqi.Qxqy(x + (column != 0 ? gap : 0.0), bounds.Y, width - (column != 0 && column != typH.Columns - 1 ? gap : 0.0), bounds.Height), radius, new global::Quaratia.RectD(0.0), BoxModel.BorderBox, Position.All);
                    context.gCy3(selectedColumns.Contains(column) ? selectedBrush : normalBrush, shape);
                    x += width;
                }
            }
        }

        /// <summary>
        /// An invisible 6-unit strip on the bottom edge of a row or the right edge of a column;
        /// dragging it resizes the row or column. SSL.UpdateBorderHandles assigns its index and
        /// orientation, and several instances are reused as the table changes size.
        /// </summary>
        [System.Diagnostics.DebuggerDisplay("{GetType().Name} {_Orientation}: {_Index} - Visible:{Visible}")]
        private class BorderHandle : OWJ
        {
            private int _Index;
            private Orientation _Orientation;

            public BorderHandle(SSL owner) : base(owner)
            {
                SetOrder(2);
            }

            public override bool gCU1()
            {
                return true;
            }

            protected override void pCUc()
            {
                UpdateBounds();
            }

            /// <summary>
            /// Called by the owner whenever rows or columns change, so a handle may switch between
            /// row and column duties.
            /// </summary>
            internal void SetPosition(int index, Orientation orientation)
            {
                _Orientation = orientation;
                _Index = index;
                UpdateBounds();
            }

            /// <summary>
            /// Centres the strip on the border. Example: with the origin at Y 100 and a row bottom
            /// of 40, the row strip spans Y 137–143 across the full table width. The cursor and
            /// movement axis follow the orientation.
            /// </summary>
            private void UpdateBounds()
            {
                global::Geometry.Vector2D origin = Qyp7();
                if (G2e.a2K.Horizontal(_Orientation))
                {
                    SetStyle(bxT8.rxTa.DWb0());
                    SetMovementFreedom(MovementFreedom.Vertical);
                    double bottom = Wgh.zgc.First<TableCell>(typH.GetCellsWithRow(_Index)).Bottom + origin.Y;
                    SetRectangle(new gxqi.Qxqy(origin.X, bottom - 3.0, typH.Width, 6.0));
                }
                else
                {
                    SetStyle(bxT8.rxTa.gWbs());
                    SetMovementFreedom(MovementFreedom.Horizontal);
                    double right = Wgh.zgc.First<TableCell>(typH.GetCellsWithColumn(_Index)).Right + origin.X;
                    SetRectangle(new gxqi.Qxqy(right - 3.0, origin.Y, 6.0, typH.Height));
                }
            }

            /// <summary>
            /// A drag is recorded as a cell-resize edit of the table.
            /// </summary>
            public override global::MelsaVanLib.Edits.CommandEditBase fCUt()
            {
                return new Table.ResizeCellsEdit(typH, null);
            }

            /// <summary>
            /// Dragging a row border relocates the start of the next row, which is the boundary
            /// below row _Index. Column relocation also receives whether Control is held.
            /// </summary>
            public override void Scaled(double dx, double dy, global::Geometry.Vector2D point)
            {
                gyvd();
                if (G2e.a2K.Horizontal(_Orientation))
                {
                    typH.RelocateRow(_Index + 1, point - Qyp7());
                }
                else
                {
                    typH.RelocateColumn(_Index + 1, point - Qyp7(), AppRuntime.AppHost.IsControlKeyDown);
                }
                base.Scaled(dx, dy, point);
            }

            /// <summary>
            /// After the drag, ECUl(true) runs and the owner refreshes, so every handle follows the
            /// new sizes.
            /// </summary>
            public override void Moved(double dx, double dy)
            {
                ECUl(true);
                Oyp9.Update();
                base.Moved(dx, dy);
            }

            /// <summary>
            /// For row borders only: if the row's height differs from its minimum by more than
            /// 1E-05, the row is set to the minimum inside a Vyv9(true) scope, and true is
            /// returned. Column borders and rows already at their minimum fall through to the base.
            /// </summary>
            public override bool BCSX()
            {
                if (G2e.a2K.Horizontal(_Orientation))
                {
                    double height = typH.GetRowMinimumHeight(_Index);
                    if (!global::Shared.Numerics.NumberExtensions.IsNear(height, Wgh.zgc.uT4I<double>(typH.RowHeights, _Index), 1E-05))
                    {
                        using (Vyv9(true))
                        {
                            typH.SetRowHeight(_Index, height);
                        }
                        return true;
                    }
                }
                return base.BCSX();
            }

            public override bool HandlesButton(AxMouseButtons button = AxMouseButtons.Left)
            {
                return true;
            }

            /// <summary>
            /// Nothing is drawn; only the cursor shows the border.
            /// </summary>
            public override void Render(Ix7j.jx7C context)
            {
            }
        }

        /// <summary>
        /// Covers the whole table and turns a press-and-drag into a rubber-band selection of the
        /// cells it touches.
        /// </summary>
        internal class CellSelectionHandle : OWJ
        {
            private global::Geometry.Vector2D pressPoint;

            public CellSelectionHandle(SSL owner, Table table, lMo.IMY container) : base(table, container)
            {
                pressPoint = new global::Geometry.Vector2D(-10.0, -10.0);
                Oyp9 = owner;
                SetOrder(1);
                SetStyle(CellSelectCursor);
                SetMovementFreedom(MovementFreedom.All);
            }

            public override bool gCU1()
            {
                return true;
            }

            protected override void pCUc()
            {
                SetRectangle(Xypb());
            }

            /// <summary>
            /// Records where the drag starts and calls gCSu on the drawing mode's first tool before
            /// the base press handling.
            /// </summary>
            public override bool xCUT(global::Geometry.Vector2D point)
            {
                pressPoint = point;
                Mode.DrawingMode.FirstTool.gCSu(AxMouseButtons.Left, false, false, false);
                return base.xCUT(point);
            }

            /// <summary>
            /// Selects exactly the cells that intersect the box from the press to the pointer. The
            /// box is at least 1×1, so a click without movement still hits one cell.
            /// </summary>
            public override void Scaled(double dx, double dy, global::Geometry.Vector2D point)
            {
                gxqi.Qxqy rect = pressPoint.RectTo(point);
                rect.Size = rect.Size.Max(global::Quaratia.SizeD.One);
                Editor.SelectOnly(Wgh.zgc.bTuF<TableCell>(typH.AllTableCells, cell => cell.IntersectsHitRects(rect)), false, false);
                base.Scaled(dx, dy, point);
            }

            public override void Render(Ix7j.jx7C context)
            {
            }
        }

        /// <summary>
        /// A small handle that starts hidden and drags the table itself unless the table is locked.
        /// </summary>
        private class MoveHandle : OWJ
        {
            public MoveHandle(SSL owner) : base(owner)
            {
                SetOrder(8);
                SetMovementFreedom(MovementFreedom.All);
                SetActive(true);
                Visible = false;
            }

            /// <summary>
            /// A locked table shows the sWCc cursor; otherwise the hWby drag cursor is shown.
            /// </summary>
            public override bxT8.rxTa GetStyle()
            {
                if (typH.IsLocked)
                {
                    return bxT8.rxTa.sWCc();
                }
                return bxT8.rxTa.hWby();
            }

            /// <summary>
            /// A square the width of a 34×34 box passed through lMnA, placed by SquareAt at the
            /// table origin with Position.BottomRight.
            /// </summary>
            protected override void pCUc()
            {
                gxqi.Qxqy c = Editor.lMnA(new gxqi.Qxqy(0.0, 0.0, 34.0, 34.0));
                double width = c.Width;
                SetRectangle(Qyp7().SquareAt(width, Position.BottomRight));
            }

            /// <summary>
            /// Locked tables still pass the drag to the base, but fM6k is not called for them.
            /// </summary>
            public override void Scaled(double dx, double dy, global::Geometry.Vector2D point)
            {
                if (!typH.IsLocked)
                {
                    Editor.fM6k(typH);
                }
                base.Scaled(dx, dy, point);
            }

            /// <summary>
            /// Both buttons call WMSn with the table, passing true for a right click, which then
            /// also calls IM6q; both report the button as handled.
            /// </summary>
            public override bool HandlesButton(AxMouseButtons button = AxMouseButtons.Left)
            {
                if (G2e.a2K.Right(button))
                {
                    Editor.WMSn(typH, true);
                    Editor.IM6q(typH);
                    return true;
                }
                Editor.WMSn(typH, false);
                return true;
            }

            /// <summary>
            /// Fills a rounded shape using the soft-contrast UI colour. Its corner radius is a
            /// 3-unit box converted by lMnA, and the bounds are shifted by a converted 10-unit
            /// size.
            /// </summary>
            public override void Render(Ix7j.jx7C context)
            {
                nxAg.NxAU softContrastUiColor = norratra.HtN.avcn().SoftContrastUiColor;
                yxAb.GxAR brush = softContrastUiColor.Pm7S();
                gxqi.Qxqy radiusBox = Editor.lMnA(new gxqi.Qxqy(0.0, 0.0, 3.0, 3.0));
                double width = radiusBox.Width;
                gxqi.Qxqy offsetBox = Editor.lMnA(new gxqi.Qxqy(0.0, 0.0, 10.0, 10.0));
                global::Quaratia.SizeD size = offsetBox.Size;
                rxAc.PathData shape = rxAc.PathData.FromRoundedCorners(GetBounds().pWTJ() - size, width, new global::Quaratia.RectD(0.0), BoxModel.BorderBox, Position.All);
                context.gCy3(brush, shape);
            }
        }
    }
}
