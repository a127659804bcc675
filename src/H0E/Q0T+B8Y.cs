/*
 * Supplies the interactive handles that sit over a table in the diagram editor. G8i holds the
 * shared table reference and geometry and decides when a handle applies. SelectorHandle is the row
 * or column strip beside the table: a press selects lines, a drag either selects a range or
 * previews a move, and release submits the move through the owning Q0T. BorderHandle resizes the
 * row or column ending at a cell edge, CellSelectionHandle rubber-band selects cells over the
 * whole table, and CornerHandle acts on the table as a whole. Every handle keeps mouse state
 * between press (qFjv), drag (EFjY) and release (Moved or MFjQ).
 */
namespace H0E
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using Quaratia.Platform;

    public partial class Q0T
    {
        public abstract partial class G8i : BQY.HQi
        {
            /// <summary>
            /// Owning Q0T. SelectorHandle.Moved uses it for MoveRowsTo or MoveColumnsTo and
            /// BorderHandle.Moved calls its Update; of the constructors shown, only
            /// CellSelectionHandle's assigns it.
            /// </summary>
            public Q0T FObU;

            /// <summary>
            /// Table this handle works on, assigned once in the constructor and used for all
            /// geometry and cell lookups.
            /// </summary>
            public readonly Quaratia.DocumentModel.Objects.Table fObQ;

            /// <summary>
            /// Returns the object that selection relations are tested against: GetParentObject of the table
            /// when it is non-null, otherwise the table itself.
            /// </summary>
            public FRF.sR1 GObJ()
            {
                return this.fObQ.GetParentObject() ?? this.fObQ;
            }

            protected G8i(Quaratia.DocumentModel.Objects.Table table, PQD.GQI host) : base(table, host)
            {
                Lraj.eraw.uYtZJ6();
                this.fObQ = table;
            }

            /// <summary>
            /// Passes the items from Editor.rGDT(true) and IsRelatedTo to FHt.jHD.b2eI; CFjV
            /// requires the result to be true.
            /// </summary>
            public bool mObd()
            {
                return FHt.jHD.b2eI<FRF.sR1>(Editor.rGDT(true), new kHp.VHP<FRF.sR1, bool>(this.IsRelatedTo));
            }

            /// <summary>
            /// Same call with the negated predicate; it is virtual, so subclasses can change the
            /// second condition in CFjV.
            /// </summary>
            public virtual bool pF6L()
            {
                return FHt.jHD.b2eI<FRF.sR1>(Editor.rGDT(true), new kHp.VHP<FRF.sR1, bool>(this.IsUnrelatedTo));
            }

            /// <summary>
            /// Rectangle covering the table: the XObs origin plus the table's Size.
            /// </summary>
            protected DrxM.prxs FObA()
            {
                return new DrxM.prxs(this.XObs(), this.fObQ.Size);
            }

            /// <summary>
            /// Table origin used by all handle geometry: LocationInDiagram offset by SOqj().
            /// </summary>
            protected irxv.srxh XObs()
            {
                return this.fObQ.LocationInDiagram + this.SOqj();
            }

            /// <summary>
            /// The &amp;&amp; chain stops at the first false test, so the selection tests run only
            /// for a table that passes rgGm and lies in the design returned by Editor.BG8H().
            /// </summary>
            public override bool CFjV()
            {
                return this.fObQ.rgGm() && this.IsInCurrentDiagram() && this.mObd() && !this.pF6L();
            }

            private bool IsInCurrentDiagram()
            {
                return this.fObQ.GetContainingDesign() == Editor.BG8H();
            }

            private bool IsRelatedTo(FRF.sR1 item)
            {
                return dRW.BR2.cgqD(this.GObJ(), item);
            }

            private bool IsUnrelatedTo(FRF.sR1 item)
            {
                return !dRW.BR2.cgqD(this.GObJ(), item);
            }
        }

        /// <summary>
        /// Strip beside the table. The Horizontal orientation picks rows and sits to the left of
        /// the table; the other picks columns and sits above it.
        /// </summary>
        private class SelectorHandle : G8i
        {
            /// <summary>
            /// Set only through SetOrientation, which also fixes the movement axis and the value
            /// passed to kFjH.
            /// </summary>
            private Orientation orientation;

            /// <summary>
            /// True when the press landed on a line that was already fully selected; EFjY then
            /// treats a drag as a move instead of a range selection, and MFjQ changes the selection
            /// on release.
            /// </summary>
            private bool pressedOnSelection;

            /// <summary>
            /// Set during a drag once the whole selection is under the pointer, and stays set until
            /// Moved clears it, even if the pointer later leaves the selection.
            /// </summary>
            private bool moving;

            /// <summary>
            /// Last press or pointer position; CurrentIndex reads the line index from it. It starts
            /// at (-10, -10) before any press.
            /// </summary>
            private irxv.srxh lastPoint;

            /// <summary>
            /// Preview move committed during a drag. It is rolled back before each new preview so
            /// at most one preview is applied at a time.
            /// </summary>
            private Quaratia.DocumentModel.Objects.Table.RowColumnEdit pendingMove;

            public SelectorHandle(Q0T owner, Orientation orientation) : base(owner)
            {
                Lraj.eraw.uYtZJ6();
                this.lastPoint = new irxv.srxh(-10d, -10d);
                this.vOSX(4);
                this.COSD(true);
                this.SetOrientation(orientation);
            }

            public override Vrk8.mrka eFjW()
            {
                // Passes the table and the line under the last pointer position to LQ5.rQF.HOnZ
                // before the base result is built.
                LQ5.rQF.HOnZ(this.fObQ, this.CurrentIndex);
                return base.eFjW();
            }

            public override void kFjH(Vrk8.mrka a)
            {
                base.kFjH(a);
            }

            /// <summary>
            /// Line index at lastPoint, or -1 when no line is found there.
            /// </summary>
            private int CurrentIndex
            {
                get { return this.IndexAt(this.lastPoint); }
            }

            /// <summary>
            /// Builds a 1x1 probe at the point and stretches it along the line direction by the
            /// table size plus 50, so a probe that starts in the strip beside the table still
            /// reaches the cells of the first column (for rows) or first row (for columns). The
            /// index of the cell that i2e2 finds with JgjL(rect) is returned, or -1 when none is
            /// found.
            /// </summary>
            private int IndexAt(irxv.srxh point)
            {
                DrxM.prxs rect = new DrxM.prxs(point, new xrnm.wrnp(1d, 1d));
                if (this.orientation == Orientation.Horizontal)
                {
                    rect.Width = this.fObQ.Width + 50d;
                    Quaratia.DocumentModel.Objects.TableCell rowCell = FHt.jHD.i2e2<Quaratia.DocumentModel.Objects.TableCell>(this.fObQ.GetCellsWithColumn(0), cell => cell.JgjL(rect));
                    if (rowCell != null)
                    {
                        return rowCell.Row;
                    }

                    return -1;
                }

                rect.Height = this.fObQ.Height + 50d;
                Quaratia.DocumentModel.Objects.TableCell columnCell = FHt.jHD.i2e2<Quaratia.DocumentModel.Objects.TableCell>(this.fObQ.GetCellsWithRow(0), cell => cell.JgjL(rect));
                if (columnCell != null)
                {
                    return columnCell.Column;
                }

                return -1;
            }

            protected override void RFjx()
            {
                // The strip thickness is 28 units passed through Editor.hGp5, so it follows the
                // editor's scale; only the scaled width is used.
                DrxM.prxs bounds = this.FObA();
                DrxM.prxs scaled = Editor.hGp5(new DrxM.prxs(0d, 0d, 28d, 28d));
                double size = scaled.Width;
                DrxM.prxs rect;
                if (!l50.i5Q.Horizontal(this.orientation))
                {
                    // Column selector: a strip of that thickness directly above the table, as wide
                    // as the table.
                    rect = new DrxM.prxs(bounds.X, bounds.Y - size, bounds.Width, size);
                }
                else
                {
                    // Row selector: a strip directly left of the table, as tall as the table.
                    rect = new DrxM.prxs(bounds.X - size, bounds.Y, size, bounds.Height);
                }

                this.LOSZ(rect);
            }

            /// <summary>
            /// A row selector may only move vertically and a column selector only horizontally,
            /// which matches the axis along which lines are reordered.
            /// </summary>
            private void SetOrientation(Orientation value)
            {
                this.orientation = value;
                if (l50.i5Q.Horizontal(value))
                {
                    this.SF8B(MovementFreedom.Vertical);
                    this.kFjH(LQ5.rQF.cOEN);
                }
                else
                {
                    this.SF8B(MovementFreedom.Horizontal);
                    this.kFjH(LQ5.rQF.cOEp);
                }
            }

            /// <summary>
            /// Shows the Sc9S cursor when a drag from here would move the current selection,
            /// otherwise the row or column cursor.
            /// </summary>
            public override srkn.frkx RFjd()
            {
                if (this.IsWholeSelectionUnderPointer)
                {
                    return srkn.frkx.Sc9S();
                }

                if (l50.i5Q.Horizontal(this.orientation))
                {
                    return Q0T.rowSelectorCursor;
                }

                return Q0T.columnSelectorCursor;
            }

            private IEnumerable<Quaratia.DocumentModel.Objects.TableCell> GetLineCells(int? index = null)
            {
                // Uses the line under lastPoint unless an index is given; a row selector returns
                // the row's cells, a column selector the column's cells.
                int line = index ?? this.CurrentIndex;
                if (!l50.i5Q.Horizontal(this.orientation))
                {
                    return this.fObQ.GetCellsWithColumn(line);
                }

                return this.fObQ.GetCellsWithRow(line);
            }

            private bool IsFullySelected(IEnumerable<Quaratia.DocumentModel.Objects.TableCell> cells = null)
            {
                IEnumerable<Quaratia.DocumentModel.Objects.TableCell> lineCells = cells ?? this.GetLineCells();
                // True when every cell of the line passes Editor.Selection.HgY8; with no argument
                // it checks the line under lastPoint.
                return FHt.jHD.All<Quaratia.DocumentModel.Objects.TableCell>(lineCells, new kHp.VHP<Quaratia.DocumentModel.Objects.TableCell, bool>(Editor.Selection.HgY8));
            }

            public override bool MFjQ(AxMouseButtons a = AxMouseButtons.Left)
            {
                // Right button: if any cell of the current line fails HgY8, the line replaces the
                // selection before the base handling runs, so that handling always sees the whole
                // line selected.
                if (l50.i5Q.Right(a))
                {
                    p9K.U9N selection = Editor.Selection;
                    bool allSelected = true;
                    if (l50.i5Q.Horizontal(this.orientation))
                    {
                        for (int column = 0; column < this.fObQ.Columns; column++)
                        {
                            if (!selection.HgY8(this.fObQ.GetCell(this.CurrentIndex, column)))
                            {
                                allSelected = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int row = 0; row < this.fObQ.Rows; row++)
                        {
                            if (!selection.HgY8(this.fObQ.GetCell(row, this.CurrentIndex)))
                            {
                                allSelected = false;
                                break;
                            }
                        }
                    }

                    if (!allSelected)
                    {
                        Editor.TGvF(this.GetLineCells(), false, true);
                    }

                    return base.MFjQ(a);
                }

                // Left button release after a press on an already selected line, since qFjv left
                // the selection unchanged then. Depending on B7o.O78.Yqyc() the line goes to JGve
                // or replaces the selection through TGvF.
                if (this.pressedOnSelection)
                {
                    if (B7o.O78.Yqyc())
                    {
                        Editor.JGve(this.GetLineCells(), false);
                    }
                    else
                    {
                        Editor.TGvF(this.GetLineCells(), false, true);
                    }
                }

                // The left button is always reported as handled.
                return true;
            }

            public override bool qFjv(irxv.srxh a)
            {
                // Records the press point so CurrentIndex and the drag anchor refer to the pressed
                // line.
                this.lastPoint = a;
                this.pressedOnSelection = false;
                // An already selected line is left as it is so a following drag can move the
                // selection.
                if (this.IsFullySelected(null))
                {
                    this.pressedOnSelection = true;
                    return true;
                }

                // With either modifier from bqyO or cqyg the line is passed to GGvl; otherwise it
                // replaces the selection.
                if (B7o.O78.bqyO() || B7o.O78.cqyg())
                {
                    Editor.GGvl(this.GetLineCells());
                }
                else
                {
                    Editor.TGvF(this.GetLineCells(), false, true);
                }

                return true;
            }

            public override bool BFjr(irxv.srxh a)
            {
                // Keeps lastPoint current so CurrentIndex and eFjW follow the pointer.
                this.lastPoint = a;
                return base.BFjr(a);
            }

            /// <summary>
            /// True when the line under Editor.eGtk() is one of the fully selected lines, those
            /// lines account for exactly Editor.dG0k() cells, and they form one run with no gaps.
            /// Example: rows 2, 3 and 4 selected in a 5-column table need 3 * 5 = 15; rows 2 and 4
            /// fail because 2 + 1 is not 4.
            /// </summary>
            private bool IsWholeSelectionUnderPointer
            {
                get
                {
                    int index = this.IndexAt(Editor.eGtk());
                    if (index == -1)
                    {
                        return false;
                    }

                    List<int> indices;
                    int cellsPerLine;
                    if (l50.i5Q.Horizontal(this.orientation))
                    {
                        indices = this.SelectedRows;
                        cellsPerLine = this.fObQ.Columns;
                    }
                    else
                    {
                        indices = this.SelectedColumns;
                        cellsPerLine = this.fObQ.Rows;
                    }

                    // The Contains check also ensures the list is not empty before First is called
                    // below.
                    if (!indices.Contains(index))
                    {
                        return false;
                    }

                    if (FHt.jHD.Count<int>(indices) * cellsPerLine != Editor.dG0k())
                    {
                        return false;
                    }

                    int first = FHt.jHD.First<int>(indices);
                    // SelectedRows and SelectedColumns build their lists in ascending order, so
                    // lines with no gaps must match first, first + 1, and so on.
                    for (int i = 1; i < indices.Count; i++)
                    {
                        if (first + i != indices[i])
                        {
                            return false;
                        }
                    }

                    return true;
                }
            }

            public override void EFjY(double dx, double dy, irxv.srxh location)
            {
                // Drag that began on an unselected line selects a range: the rectangle from the
                // press point to the pointer is stretched across the whole table, so every line it
                // crosses is selected completely, replacing the previous selection.
                if (!this.pressedOnSelection)
                {
                    DrxM.prxs rect = this.lastPoint.LcjO(location);
                    rect.Size = rect.Size.EcIn(xrnm.wrnp.qcIZ);
                    if (this.orientation == Orientation.Horizontal)
                    {
                        rect.Width = this.fObQ.Width + 50d;
                    }
                    else
                    {
                        rect.Height = this.fObQ.Height + 50d;
                    }

                    Editor.TGvF(FHt.jHD.G2Em<Quaratia.DocumentModel.Objects.TableCell>(this.fObQ.AllTableCells, cell => cell.JgjL(rect)), false, false);
                    return;
                }

                // The move decision is made once per drag: the first drag step that sees the whole
                // selection under the pointer latches it.
                if (!this.moving)
                {
                    this.moving = this.IsWholeSelectionUnderPointer;
                }

                if (!this.moving)
                {
                    return;
                }

                // Undo the previous preview so the selection bounds and the new target are
                // computed on the unmoved table.
                if (this.pendingMove != null)
                {
                    this.pendingMove.RollBack();
                }

                p9K.U9N selection = Editor.Selection;
                if (selection.Count == 0 || !(selection[0] is Quaratia.DocumentModel.Objects.TableCell))
                {
                    return;
                }

                int firstRow;
                int firstColumn;
                int lastRow;
                int lastColumn;
                // NOnP gives the first and last row and column covered by the selection.
                LQ5.rQF.NOnP(selection, out firstRow, out firstColumn, out lastRow, out lastColumn);
                // Insertion index between lines; a negative value means the pointer is outside the
                // table's lines, so no preview is shown.
                int target = this.InsertionIndexAt(location);
                if (target < 0)
                {
                    this.pendingMove = null;
                    return;
                }

                // Targets from the first selected line up to one past the last leave the lines
                // where they are. Example: rows 2..4 selected, targets 2 to 5 are no-ops, target 0
                // moves 3 rows starting at row 2 to index 0.
                bool outside;
                if (l50.i5Q.Horizontal(this.orientation))
                {
                    outside = target < firstRow || target > lastRow + 1;
                }
                else
                {
                    outside = l50.i5Q.Vertical(this.orientation) && (target < firstColumn || target > lastColumn + 1);
                }

                if (!outside)
                {
                    this.pendingMove = null;
                    return;
                }

                if (l50.i5Q.Horizontal(this.orientation))
                {
                    this.pendingMove = new Quaratia.DocumentModel.Objects.Table.RowColumnEdit(this.fObQ, target, firstRow, lastRow - firstRow + 1, Quaratia.DocumentModel.Objects.Table.RowColumnEditAction.MoveRows, null);
                }
                else
                {
                    this.pendingMove = new Quaratia.DocumentModel.Objects.Table.RowColumnEdit(this.fObQ, target, firstColumn, lastColumn - firstColumn + 1, Quaratia.DocumentModel.Objects.Table.RowColumnEditAction.MoveColumns, null);
                }

                // Apply the preview now; the next drag step or the release decides what happens to
                // it.
                this.pendingMove.Commit();
            }

            public override void Moved(double dx, double dy)
            {
                // Release after a move drag: the state is reset and the move is submitted by the
                // owner using the insertion index under Editor.pGtI().
                if (this.moving)
                {
                    this.pressedOnSelection = false;
                    this.moving = false;
                    this.pendingMove = null;
                    int target = this.InsertionIndexAt(Editor.pGtI());
                    if (target >= 0)
                    {
                        if (l50.i5Q.Horizontal(this.orientation))
                        {
                            this.FObU.MoveRowsTo(target);
                        }
                        else
                        {
                            this.FObU.MoveColumnsTo(target);
                        }
                    }

                    // Editor.qGVy() runs after every release of a move drag, whether or not a
                    // target was found.
                    Editor.qGVy();
                }

                base.Moved(dx, dy);
            }

            /// <summary>
            /// Maps a point to an insertion index along the line axis, measured from qgO7(). Each
            /// line is split at its middle: the first half gives the line's own index, the second
            /// half gives the next index. Example: row heights 20 and 30, offset 5 gives 0, 15
            /// gives 1, 40 gives 2 and 60 gives -1.
            /// </summary>
            private int InsertionIndexAt(irxv.srxh point)
            {
                if (l50.i5Q.Horizontal(this.orientation))
                {
                    double offset = point.Y - this.fObQ.qgO7().Y;
                    List<double> heights = FHt.jHD.c2ed<double>(this.fObQ.RowHeights);
                    double top = 0d;
                    for (int row = 0; row < this.fObQ.Rows; row++)
                    {
                        double height = heights[row];
                        if (global::MathUtilities.MathExtensions.IsBetween(offset, top, top + height / 2d, true))
                        {
                            return row;
                        }

                        if (global::MathUtilities.MathExtensions.IsBetween(offset, top + height / 2d, top + height, true))
                        {
                            return row + 1;
                        }

                        top += height;
                    }

                    return -1;
                }

                double offsetX = point.X - this.fObQ.qgO7().X;
                List<double> widths = FHt.jHD.c2ed<double>(this.fObQ.ColumnWidths);
                double left = 0d;
                for (int column = 0; column < this.fObQ.Columns; column++)
                {
                    double width = widths[column];
                    if (global::MathUtilities.MathExtensions.IsBetween(offsetX, left, left + width / 2d, true))
                    {
                        return column;
                    }

                    if (global::MathUtilities.MathExtensions.IsBetween(offsetX, left + width / 2d, left + width, true))
                    {
                        return column + 1;
                    }

                    left += width;
                }

                return -1;
            }

            /// <summary>
            /// Ascending indices of rows whose every cell is selected; it scans every row on each
            /// read.
            /// </summary>
            private List<int> SelectedRows
            {
                get
                {
                    List<int> list = new List<int>();
                    for (int i = 0; i < this.fObQ.Rows; i++)
                    {
                        if (this.IsFullySelected(this.fObQ.GetCellsWithRow(i)))
                        {
                            list.Add(i);
                        }
                    }

                    return list;
                }
            }

            /// <summary>
            /// Ascending indices of columns whose every cell is selected, built like SelectedRows.
            /// </summary>
            private List<int> SelectedColumns
            {
                get
                {
                    List<int> list = new List<int>();
                    for (int i = 0; i < this.fObQ.Columns; i++)
                    {
                        if (this.IsFullySelected(this.fObQ.GetCellsWithColumn(i)))
                        {
                            list.Add(i);
                        }
                    }

                    return list;
                }
            }

            public override void Render(lrbk.FrbA a)
            {
                // Pieces are drawn offset from the handle bounds by 10 scaled units, to the left
                // for the row strip and upward for the column strip.
                DrxM.prxs bounds = this.fOSb().pcG6();
                DrxM.prxs scaled = Editor.hGp5(new DrxM.prxs(0d, 0d, 10d, 10d));
                double shift = scaled.Width;
                if (l50.i5Q.Horizontal(this.orientation))
                {
                    bounds = bounds - new xrnm.wrnp(shift, 0d);
                }
                else
                {
                    bounds = bounds - new xrnm.wrnp(0d, shift);
                }

                XrKJ.WrKo color = hOX.TOf.Uqam().SoftContrastUiColor;
                PrKP.xrK4 normalBrush = color.mnQn();
                PrKP.xrK4 selectedBrush = new FrKM.ErKs(hOX.TOf.Uqam().SelectionBorderColor);
                // One scaled unit gives the gap between pieces, and the corner radius is three
                // such gaps.
                scaled = Editor.hGp5(new DrxM.prxs(0d, 0d, 1d, 1d));
                double gap = scaled.Width;
                double radius = 3d * gap;
                if (l50.i5Q.Horizontal(this.orientation))
                {
                    List<double> heights = FHt.jHD.c2ed<double>(this.fObQ.RowHeights);
                    List<int> selectedRows = this.SelectedRows;
                    double top = bounds.Y;
                    for (int row = 0; row < this.fObQ.Rows; row++)
                    {
                        double height = heights[row];
                        // Each row after the first starts one gap lower, which separates it from
                        // the previous piece; the first and last rows keep their full height and
                        // the rows between lose one gap.
                        double startGap = row != 0 ? gap : 0d;
                        double endGap = row == 0 || row == this.fObQ.Rows - 1 ? 0d : gap;
                        ShapeGeometry.ShapePath shape = ShapeGeometry.ShapePath.Rectangle(new DrxM.prxs(bounds.X, top + startGap, bounds.Width, height - endGap), radius, new NrVy.prKz(0d), BoxModel.BorderBox, Position.All);
                        // Fully selected rows use the selection border color and the others the
                        // soft contrast color.
                        a.kFQ9(selectedRows.Contains(row) ? selectedBrush : normalBrush, shape);
                        top += height;
                    }

                    return;
                }

                List<double> widths = FHt.jHD.c2ed<double>(this.fObQ.ColumnWidths);
                List<int> selectedColumns = this.SelectedColumns;
                double left = bounds.X;
                for (int column = 0; column < this.fObQ.Columns; column++)
                {
                    double width = widths[column];
                    // Columns use the same spacing rule along X.
                    double startGap = column != 0 ? gap : 0d;
                    double endGap = column == 0 || column == this.fObQ.Columns - 1 ? 0d : gap;
                    ShapeGeometry.ShapePath shape = ShapeGeometry.ShapePath.Rectangle(new DrxM.prxs(left + startGap, bounds.Y, width - endGap, bounds.Height), radius, new NrVy.prKz(0d), BoxModel.BorderBox, Position.All);
                    a.kFQ9(selectedColumns.Contains(column) ? selectedBrush : normalBrush, shape);
                    left += width;
                }
            }
        }

        [DebuggerDisplay("{GetType().Name} {_Orientation}: {_Index} - Visible:{Visible}")]
        private partial class BorderHandle : G8i
        {
            /// <summary>
            /// Row or column whose far edge (bottom or right) this handle sits on.
            /// </summary>
            private int _Index;

            private Orientation _Orientation;

            public override bool cFja()
            {
                return true;
            }

            protected override void RFjx()
            {
                this.UpdateBounds();
            }

            /// <summary>
            /// Sets orientation and index together and recomputes bounds at once, so the handle
            /// does not keep its old geometry until the next RFjx.
            /// </summary>
            internal void SetPosition(int index, Orientation orientation)
            {
                this._Orientation = orientation;
                this._Index = index;
                this.UpdateBounds();
            }

            /// <summary>
            /// Puts the handle on the edge of the first cell of its line, 6 units thick and
            /// centered there. Example: a first cell whose Right is 100 with origin.X 10 gives a
            /// strip from x 107 to 113 that spans the table's height. Cursor and movement axis are
            /// set to match the orientation.
            /// </summary>
            private void UpdateBounds()
            {
                irxv.srxh origin = this.XObs();
                if (!l50.i5Q.Horizontal(this._Orientation))
                {
                    this.qFj5(srkn.frkx.dc94());
                    this.SF8B(MovementFreedom.Horizontal);
                    double x = FHt.jHD.First<Quaratia.DocumentModel.Objects.TableCell>(this.fObQ.GetCellsWithColumn(this._Index)).Right + origin.X;
                    this.LOSZ(new DrxM.prxs(x - 3d, origin.Y, 6d, this.fObQ.Height));
                    return;
                }

                this.qFj5(srkn.frkx.Pc9y());
                this.SF8B(MovementFreedom.Vertical);
                double y = FHt.jHD.First<Quaratia.DocumentModel.Objects.TableCell>(this.fObQ.GetCellsWithRow(this._Index)).Bottom + origin.Y;
                this.LOSZ(new DrxM.prxs(origin.X, y - 3d, this.fObQ.Width, 6d));
            }

            public override CL3.EditBase aFjX()
            {
                // Supplies a ResizeCellsEdit for the table.
                return new Quaratia.DocumentModel.Objects.Table.ResizeCellsEdit(this.fObQ, null);
            }

            public override void EFjY(double dx, double dy, irxv.srxh location)
            {
                // VOgb() runs before the line boundary is moved.
                this.VOgb();
                if (l50.i5Q.Horizontal(this._Orientation))
                {
                    // Relocating the line after the border (_Index + 1) to the pointer, measured
                    // from the table origin, is what resizes line _Index.
                    this.fObQ.RelocateRow(this._Index + 1, location - this.XObs());
                }
                else
                {
                    // Column borders also pass the bqyO modifier state to RelocateColumn.
                    this.fObQ.RelocateColumn(this._Index + 1, location - this.XObs(), B7o.O78.bqyO());
                }

                base.EFjY(dx, dy, location);
            }

            public override void Moved(double dx, double dy)
            {
                this.uFjy(true);
                // Sizes have changed, so the owner repositions all handles.
                this.FObU.Update();
                base.Moved(dx, dy);
            }

            /// <summary>
            /// Only row borders differ from the base: if the row is taller than its minimum
            /// (checked within 1e-05), it is set to that minimum inside a jOgN(true) scope and the
            /// call reports true. Rows already at the minimum and all column borders defer to the
            /// base.
            /// </summary>
            public override bool CF83()
            {
                if (!l50.i5Q.Horizontal(this._Orientation))
                {
                    return base.CF83();
                }

                double minimumHeight = this.fObQ.GetRowMinimumHeight(this._Index);
                if (global::MathUtilities.MathExtensions.IsClose(minimumHeight, FHt.jHD.S21S<double>(this.fObQ.RowHeights, this._Index), 1e-05))
                {
                    return base.CF83();
                }

                using (this.jOgN(true))
                {
                    this.fObQ.SetRowHeight(this._Index, minimumHeight);
                }

                return true;
            }

            public override bool MFjQ(AxMouseButtons a = AxMouseButtons.Left)
            {
                // Reports the button as handled without touching the selection.
                return true;
            }

            /// <summary>
            /// Draws nothing; the handle only provides a hit area, a cursor and resizing.
            /// </summary>
            public override void Render(lrbk.FrbA a)
            {
            }
        }

        /// <summary>
        /// Covers the whole table and rubber-band selects cells from the press point.
        /// </summary>
        internal class CellSelectionHandle : G8i
        {
            /// <summary>
            /// Anchor of the rubber band, assigned on each press.
            /// </summary>
            private irxv.srxh startPoint;

            public CellSelectionHandle(Q0T owner, Quaratia.DocumentModel.Objects.Table table, PQD.GQI host) : base(table, host)
            {
                Lraj.eraw.uYtZJ6();
                this.startPoint = new irxv.srxh(-10d, -10d);
                this.FObU = owner;
                this.vOSX(1);
                this.qFj5(Q0T.cellSelectionCursor);
                this.SF8B(MovementFreedom.All);
            }

            public override bool cFja()
            {
                return true;
            }

            /// <summary>
            /// The hit area is the whole table rectangle.
            /// </summary>
            protected override void RFjx()
            {
                this.LOSZ(this.FObA());
            }

            public override bool qFjv(irxv.srxh a)
            {
                this.startPoint = a;
                // Before the base press handling, AF8g is called on nOFO().aO3w().aOSy with the
                // left button and three false values.
                this.nOFO().aO3w().aOSy.AF8g(AxMouseButtons.Left, false, false, false);
                return base.qFjv(a);
            }

            public override void EFjY(double dx, double dy, irxv.srxh location)
            {
                // Every cell that JgjL reports for the rectangle from the anchor to the pointer
                // replaces the selection. Unlike the selector strip, the rectangle is not
                // stretched, so only the cells it covers are selected.
                DrxM.prxs rect = this.startPoint.LcjO(location);
                rect.Size = rect.Size.EcIn(xrnm.wrnp.qcIZ);
                Editor.TGvF(FHt.jHD.G2Em<Quaratia.DocumentModel.Objects.TableCell>(this.fObQ.AllTableCells, cell => cell.JgjL(rect)), false, false);
                base.EFjY(dx, dy, location);
            }

            /// <summary>
            /// Draws nothing; the cells' own selection drawing shows the result.
            /// </summary>
            public override void Render(lrbk.FrbA a)
            {
            }
        }

        /// <summary>
        /// Square at the table's top-left corner that acts on the whole table; it starts hidden.
        /// </summary>
        private class CornerHandle : G8i
        {
            public CornerHandle(Q0T owner) : base(owner)
            {
                Lraj.eraw.uYtZJ6();
                this.vOSX(8);
                this.SF8B(MovementFreedom.All);
                this.COSD(true);
                this.Visible = false;
            }

            public override srkn.frkx RFjd()
            {
                // Shows the Sc9S cursor for an unlocked table and ac9G for a locked one.
                if (!this.fObQ.IsLocked)
                {
                    return srkn.frkx.Sc9S();
                }

                return srkn.frkx.ac9G();
            }

            protected override void RFjx()
            {
                // Side length of 34 units scaled by Editor.hGp5, placed against the table origin
                // with Position.BottomRight.
                DrxM.prxs scaled = Editor.hGp5(new DrxM.prxs(0d, 0d, 34d, 34d));
                double size = scaled.Width;
                this.LOSZ(this.XObs().Qcj2(size, Position.BottomRight));
            }

            public override void EFjY(double dx, double dy, irxv.srxh location)
            {
                // Dragging calls Editor.NGXV on the table only when it is unlocked; the base drag
                // handling runs in either case.
                if (!this.fObQ.IsLocked)
                {
                    Editor.NGXV(this.fObQ);
                }

                base.EFjY(dx, dy, location);
            }

            public override bool MFjQ(AxMouseButtons a = AxMouseButtons.Left)
            {
                // Right button: PGDu with true, then YGXf on the table; any other button calls
                // PGDu with false. Both cases report the button as handled.
                if (l50.i5Q.Right(a))
                {
                    Editor.PGDu(this.fObQ, true);
                    Editor.YGXf(this.fObQ);
                    return true;
                }

                Editor.PGDu(this.fObQ, false);
                return true;
            }

            public override void Render(lrbk.FrbA a)
            {
                XrKJ.WrKo color = hOX.TOf.Uqam().SoftContrastUiColor;
                PrKP.xrK4 brush = color.mnQn();
                DrxM.prxs scaled = Editor.hGp5(new DrxM.prxs(0d, 0d, 10d, 10d));
                // The drawn shape is shifted up and left by 10 scaled units and rounded with a
                // 3-unit scaled radius.
                xrnm.wrnp offset = scaled.Size;
                scaled = Editor.hGp5(new DrxM.prxs(0d, 0d, 3d, 3d));
                double radius = scaled.Width;
                ShapeGeometry.ShapePath shape = ShapeGeometry.ShapePath.Rectangle(this.fOSb().pcG6() - offset, radius, new NrVy.prKz(0d), BoxModel.BorderBox, Position.All);
                a.kFQ9(brush, shape);
            }
        }
    }
}
