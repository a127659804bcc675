/*
 * Keeps a rectangular selection over a grid whose plain cells are of type SCR and whose other
 * cells hold labels inside containers; it repaints header and cell styles when the selection
 * changes, and reads, writes and attaches extra items to cells by row and column. A kwG item
 * becomes a (row, column) pair in AY7S, and HY7F then stores that pair in mYgq, moves the
 * selection object kY2m, restyles through iY7y and raises the nYgg event. iY7y runs FY7J twice:
 * first on the older selection object yYgc with the MYOk value for every style, then on kY2m with
 * the current styles, and then replaces yYgc with kY2m.jcCz(). tY75 suspends restyling until its
 * returned disposable runs PYGj; while it is suspended, iY7y only records that a restyle was asked
 * for.
 */
using BGc;
using cwp;
using eCr;
using FHt;
using fraD;
using gHU;
using k2w;
using Kdn;
using M52;
using OUX;
using Qw3;
using sO9;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GridDefinitions;

namespace NC9
{
    public abstract partial class ACY<SCR> : GridDefinitions.GridDefinition where SCR : Ywq.Gwu, zCf.kCd
    {
        /// <summary>
        /// Selects whatever value maps to; when xYOe() holds, the row part is replaced by EYGN()
        /// before HY7F applies the pair.
        /// </summary>
        [SpecialName]
        public void CYO3(kwG value)
        {
            ValueTypes.ValuePair<int, int> range = this.AY7S(value);
            if (this.xYOe())
            {
                range.First = this.EYGN();
            }
            this.HY7F(range);
        }

        /// <summary>
        /// Handlers added here are called by sY73 after each selection change that HY7F applies.
        /// </summary>
        [SpecialName]
        public void PY2n(EventHandler value)
        {
            this.nYgg.Add(value, true);
        }

        [SpecialName]
        public void FY2c(EventHandler value)
        {
            this.nYgg.Remove(value);
        }

        private void sY73()
        {
            this.nYgg.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// The event fires last, so handlers see mYgq, kY2m and the restyled cells already updated.
        /// </summary>
        protected void HY7F(ValueTypes.ValuePair<int, int> range)
        {
            // Index of the final LY2U element; with 5 headers this is 4.
            int lastColumn = this.LY2U.SYUU() - 1;
            // With SYGd() on, a change is dropped whole (nothing stored, restyled or raised) when
            // the current JYO2() or the requested column is that final index; e.g. with 5 headers,
            // a pair (2, 4) is ignored.
            if (this.SYGd() && (this.JYO2() == lastColumn || range.Second == lastColumn))
            {
                return;
            }
            this.mYgq = range;
            this.kY2m.Oc87(range.First, range.Second);
            this.iY7y();
            this.sY73();
        }

        /// <summary>
        /// First is the row and Second the column; a null item gives (-1, -1).
        /// </summary>
        public ValueTypes.ValuePair<int, int> AY7S(kwG item)
        {
            ValueTypes.ValuePair<int, int> result = new ValueTypes.ValuePair<int, int>(-1, -1);
            SCR cell = item as SCR;
            // An SCR item maps to row -1, the header row as read by pY7k, with its index among the
            // LY2U elements as the column.
            if (cell != null)
            {
                result.First = -1;
                result.Second = this.LY2U.RYUm(cell);
                return result;
            }
            if (item != null)
            {
                // For an MCy item while UYGI() holds, the lookup starts one level up, so the
                // column comes from the grandparent of the original item.
                if (item is MCy && this.UYGI())
                {
                    item = item.xYQN();
                }
                kwG parent = item.xYQN();
                result.First = this.QY7a(parent);
                result.Second = parent.RYUm(item);
            }
            return result;
        }

        /// <summary>
        /// vYgY is set when iY7y is called during a suspension from tY75.
        /// </summary>
        [SpecialName]
        private bool zYOS()
        {
            return this.vYgY;
        }

        [SpecialName]
        private void bYO5(bool value)
        {
            this.vYgY = value;
        }

        /// <summary>
        /// zYgn is set by tY75, and while it is true iY7y does no painting.
        /// </summary>
        [SpecialName]
        private bool LYOJ()
        {
            return this.zYgn;
        }

        [SpecialName]
        private void MYO4(bool value)
        {
            this.zYgn = value;
        }

        /// <summary>
        /// Returns null when a suspension is already active, so only the outermost caller gets a
        /// disposable; a using block accepts the null.
        /// </summary>
        public IDisposable tY75()
        {
            if (this.LYOJ())
            {
                return null;
            }
            this.MYO4(value: true);
            // The pending flag starts cleared, so only restyle requests made during this
            // suspension are recorded.
            this.bYO5(value: false);
            return new Disposal.DisposableAction(new FHJ(this.PYGj), null);
        }

        /// <summary>
        /// Fetched through xraI.qESJ; iY7y passes it as all three styles when painting the older
        /// selection.
        /// </summary>
        [SpecialName]
        private static string MYOk()
        {
            return xraI.qESJ(31036);
        }

        protected void iY7y()
        {
            if (this.LYOJ())
            {
                this.bYO5(value: true);
                return;
            }
            // The older selection is painted before the current one, so cells in both end up with
            // the current styles.
            this.FY7J(this.yYgc, MYOk(), MYOk(), MYOk());
            this.FY7J(this.kY2m, this.aFwq(), this.DFwt(), this.SFwG());
            // PYjU is passed to nc8l on the outgoing yYgc and to Xc8u on its replacement.
            this.yYgc.nc8l(new EventHandler(this.PYjU));
            this.yYgc = this.kY2m.jcCz();
            this.yYgc.Xc8u(new EventHandler(this.PYjU));
        }

        /// <summary>
        /// False here; a subclass that returns true gets row-header styling in RY2f, and FY7J then
        /// styles header columns only after its row loop.
        /// </summary>
        [SpecialName]
        protected virtual bool TFw2()
        {
            return false;
        }

        private void FY7J(arh9 selection, string selectedStyle, string partStyle, string fullStyle)
        {
            int columns = jHD.Count(this.Columns);
            int extraColumns;
            // With SYGd() on, the final column is left out of the count.
            if (!this.SYGd())
            {
                extraColumns = 0;
            }
            else
            {
                extraColumns = 1;
            }
            int columnCount = columns - extraColumns;
            // Entries in these lists are offsets j from firstColumn, not absolute column indices.
            IGt<int> selectedColumns = new IGt<int>(columnCount);
            IGt<int> unselectedColumns = new IGt<int>(columnCount);
            IGt<int> headerColumns = new IGt<int>(columnCount);
            // The mask has rowSpan by columnSpan entries, with cells[0, 0] at (firstRow,
            // firstColumn); row -1 is the header row.
            bool[,] cells = selection.Tc8G(out int firstRow, out int firstColumn, out int rowSpan, out int columnSpan);
            bool allColumns = firstColumn == 0 && columnSpan == columnCount;
            // Every row counts as selected only when the span starts at header row -1 and covers
            // it and every list item; with 10 items this needs firstRow -1 and rowSpan 11.
            bool allRows = firstRow == -1 && rowSpan == this.GridList.GetItemCount() + 1;
            for (int i = 0; i < rowSpan; i++)
            {
                bool wholeRow = true;
                bool anyCell = false;
                int rowIndex = i + firstRow;
                // Row -1 has no list control, so rowItem is null there and only headers are
                // styled.
                kwG rowItem = (rowIndex != -1) ? this.GridList.ListData.GetControl(rowIndex).YYUQ(0) : null;
                for (int j = 0; j < columnSpan; j++)
                {
                    int columnIndex = j + firstColumn;
                    if (cells[i, j])
                    {
                        selectedColumns.Add(j);
                        if (rowIndex == -1)
                        {
                            // Without TFw2 the header is styled at once; with it, the offset is
                            // kept so the loop after the rows can choose between full and selected
                            // styles.
                            if (!this.TFw2())
                            {
                                this.lY7d(columnIndex, selectedStyle, headerRow: true);
                            }
                            else
                            {
                                headerColumns.Add(j);
                            }
                        }
                        else
                        {
                            anyCell = true;
                            kwG cell = rowItem.YYUQ(columnIndex);
                            cell.xFEv(selectedStyle);
                            cell.WYUT(false, false);
                        }
                    }
                    else
                    {
                        unselectedColumns.Add(j);
                        wholeRow = false;
                    }
                }
                if (this.TFw2())
                {
                    // A row header gets the full style only when every cell in the span is
                    // selected and the span covers all columns; otherwise any selected cell gives
                    // it the partial style.
                    if (wholeRow && allColumns)
                    {
                        this.LY74(rowIndex, fullStyle);
                    }
                    else if (anyCell)
                    {
                        this.LY74(rowIndex, partStyle);
                    }
                }
            }
            if (!this.TFw2())
            {
                return;
            }
            // Column headers use this priority: full style when all rows are selected and no cell
            // in the column is unselected, then the selected style for a selected header cell,
            // then the partial style for any other selected cell.
            for (int k = 0; k < columnSpan; k++)
            {
                int columnIndex = k + firstColumn;
                if (allRows && !unselectedColumns.Contains(k))
                {
                    this.lY7d(columnIndex, fullStyle, headerRow: true);
                }
                else if (headerColumns.Contains(k))
                {
                    this.lY7d(columnIndex, selectedStyle, headerRow: true);
                }
                else if (selectedColumns.Contains(k))
                {
                    this.lY7d(columnIndex, partStyle, headerRow: false);
                }
            }
        }

        /// <summary>
        /// Rows outside the range of RY2f are skipped, including header row -1.
        /// </summary>
        private void LY74(int row, string style)
        {
            if (row >= 0 && row < this.RY2f.SYUU())
            {
                kwG rowHeader = this.RY2f.YYUQ(row);
                rowHeader.xFEv(style);
                rowHeader.WYUT(false, false);
            }
        }

        /// <summary>
        /// Always styles the LY2U header; the matching eY2Q header is styled as well only when
        /// TFED() holds and headerRow is true.
        /// </summary>
        private void lY7d(int column, string style, bool headerRow)
        {
            kwG header = this.LY2U.YYUQ(column);
            header.xFEv(style);
            header.WYUT(false, false);
            if (!this.TFED())
            {
                return;
            }
            if (!headerRow)
            {
                return;
            }
            kwG secondHeader = this.eY2Q.YYUQ(column);
            secondHeader.xFEv(style);
            secondHeader.WYUT(false, false);
        }

        /// <summary>
        /// Row -1 addresses LY2U; rows from 0 upward address list items through jHD.S21S, with the
        /// column checked against that row's own element count. Any index that is negative or too
        /// large gives null.
        /// </summary>
        public kwG pY7k(int row, int column)
        {
            if (row == -1)
            {
                if (column < 0)
                {
                    return null;
                }
                if (column < this.LY2U.SYUU())
                {
                    return this.LY2U.YYUQ(column);
                }
            }
            else
            {
                if (row < 0)
                {
                    return null;
                }
                if (row < this.GridList.GetItemCount())
                {
                    kwG rowItem = jHD.S21S<kwG>(this.GridList, row);
                    if (column < 0)
                    {
                        return null;
                    }
                    if (column < rowItem.SYUU())
                    {
                        return rowItem.YYUQ(column);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns an empty string, never null, when the cell is missing, has no MCy label at index
        /// 0 either directly or inside an AwM, or when YYGy() holds and the text is italic.
        /// </summary>
        public string TY7A(int row, int column)
        {
            kwG item = this.pY7k(row, column);
            if (item != null)
            {
                SCR cell = item as SCR;
                if (cell != null)
                {
                    if (this.YYGy() && ((kwG)cell).Font.Italic)
                    {
                        return "";
                    }
                    return ((kwG)cell).Text;
                }
                UIBase container = (UIBase)item;
                MCy label = container.YYUQ(0) as MCy;
                if (label == null)
                {
                    AwM stack = container.YYUQ(0) as AwM;
                    if (stack != null)
                    {
                        label = stack.YYUQ(0) as MCy;
                    }
                }
                if (label == null)
                {
                    return "";
                }
                if (this.YYGy() && label.Font.Italic)
                {
                    return "";
                }
                return label.Text;
            }
            return "";
        }

        /// <summary>
        /// Unlike TY7A, this skips a leading T2W child and looks at index 1; when no label is found
        /// it does nothing.
        /// </summary>
        public void GY76(int row, int column, string text)
        {
            kwG item = this.pY7k(row, column);
            if (item == null)
            {
                return;
            }
            SCR cell = item as SCR;
            MCy label;
            if (cell != null)
            {
                ((kwG)cell).Text = text;
                return;
            }
            UIBase container = (UIBase)item;
            int index = (container.YYUQ(0) is T2W) ? 1 : 0;
            label = container.YYUQ(index) as MCy;
            if (label == null)
            {
                AwM stack = container.YYUQ(index) as AwM;
                if (stack != null)
                {
                    label = stack.YYUQ(0) as MCy;
                }
            }
            if (label == null)
            {
                return;
            }
            label.Text = text;
        }

        public void oY7s(int row, int column, kwG item)
        {
            // With SYGd() on, the final column cannot take an item.
            int count = this.LY2U.SYUU();
            if (this.SYGd())
            {
                count--;
            }
            if (row < 0)
            {
                return;
            }
            if (column < 0)
            {
                return;
            }
            if (row >= this.GridList.GetItemCount())
            {
                return;
            }
            if (column >= count)
            {
                return;
            }
            kwG cell = jHD.S21S<kwG>(this.GridList, row).YYUQ(column);
            kwG last = cell.YYUQ(cell.SYUU() - 1);
            // An AwM that already holds more than one element means an item is attached, so the
            // call returns without adding another.
            if (last is AwM)
            {
                if (last.SYUU() != 1)
                {
                    return;
                }
            }
            else
            {
                // The cell's last child is moved into a new horizontal AwM; its OYLS is reduced by
                // the item's OYLS, never below zero, so 120 and 20 give 100 and 10 and 20 give 0.
                kwG content = last;
                AwM stack = new AwM(true, 0.0, true, null);
                stack.Vertical = false;
                last = stack;
                content.eYL5(Math.Max(content.OYLS() - item.OYLS(), 0.0));
                last.lYUx(content, true);
                cell.nFrK(content);
                cell.lYUx(last, true);
            }
            // The item gets the container's fYLJ() value before it is added beside the content.
            item.uYL4(last.fYLJ());
            last.lYUx(item, true);
        }

        /// <summary>
        /// Works on the cell's first child: null is returned when that child is not an AwM.
        /// </summary>
        public kwG FY7x(int row, int column)
        {
            int count = this.LY2U.SYUU();
            if (this.SYGd())
            {
                count--;
            }
            if (row < 0)
            {
                return null;
            }
            if (column < 0)
            {
                return null;
            }
            if (row >= this.GridList.GetItemCount())
            {
                return null;
            }
            if (column >= count)
            {
                return null;
            }
            kwG cell = jHD.S21S<kwG>(this.GridList, row).YYUQ(column);
            AwM stack = cell.YYUQ(0) as AwM;
            if (stack == null)
            {
                return null;
            }
            // The second element of the stack, if any, is what gets returned; the first is put
            // back into the cell.
            kwG removed = (stack.SYUU() > 1) ? stack.YYUQ(1) : null;
            kwG content = stack.YYUQ(0);
            cell.nFrK(stack);
            // The restored content gets the cell's OYLS, less uY2V.Width when UYGI() holds.
            content.eYL5(cell.OYLS() - (this.UYGI() ? uY2V.Width : 0.0));
            cell.lYUx(content, true);
            return removed;
        }

        /// <summary>
        /// Returns the same item FY7x would return, but leaves the cell unchanged.
        /// </summary>
        public kwG QY79(int row, int column)
        {
            int count = this.LY2U.SYUU();
            if (this.SYGd())
            {
                count--;
            }
            if (row < 0)
            {
                return null;
            }
            if (column < 0)
            {
                return null;
            }
            if (row < this.GridList.GetItemCount() && column < count)
            {
                AwM stack = jHD.S21S<kwG>(this.GridList, row).YYUQ(column).YYUQ(0) as AwM;
                if (stack == null)
                {
                    return null;
                }
                if (stack.SYUU() <= 1)
                {
                    return null;
                }
                return stack.YYUQ(1);
            }
            return null;
        }

        /// <summary>
        /// Gives the raw mask and origin from kY2m; callers must add firstRow and firstColumn to
        /// the mask indices themselves.
        /// </summary>
        public bool[,] pY7m(out int firstRow, out int firstColumn, out int rowSpan, out int columnSpan)
        {
            return kY2m.Tc8G(out firstRow, out firstColumn, out rowSpan, out columnSpan);
        }

        public List<int> EY7U()
        {
            return kY2m.oc82();
        }

        public List<int> wY7Q()
        {
            return kY2m.yc8g();
        }

        /// <summary>
        /// Converts absolute indices into mask offsets; e.g. with firstRow -1 and rowSpan 3 the
        /// rows -1 to 1 are covered, and row 1 reads cells[2, column - firstColumn].
        /// </summary>
        public bool lY7L(int row, int column)
        {
            bool[,] cells = kY2m.Tc8G(out int firstRow, out int firstColumn, out int rowSpan, out int columnSpan);
            if (row < firstRow || row >= firstRow + rowSpan)
            {
                return false;
            }
            if (column < firstColumn || column >= firstColumn + columnSpan)
            {
                return false;
            }
            row -= firstRow;
            column -= firstColumn;
            return cells[row, column];
        }

        /// <summary>
        /// Handlers added here are raised through lY7h with the caller's EventArgs.
        /// </summary>
        [SpecialName]
        public void LY2E(EventHandler value)
        {
            this.pYgI.Add(value, true);
        }

        [SpecialName]
        public void mY2e(EventHandler value)
        {
            this.pYgI.Remove(value);
        }

        /// <summary>
        /// Handlers added here receive an L5O&lt;kwG&gt; through tY7o.
        /// </summary>
        [SpecialName]
        public void zY2u(EventHandler<L5O<kwG>> value)
        {
            this.kYgE.Add(value, true);
        }

        [SpecialName]
        public void HY2l(EventHandler<L5O<kwG>> value)
        {
            this.kYgE.Remove(value);
        }

        private void lY7h(EventArgs e)
        {
            this.pYgI.Raise(this, e);
        }

        private void tY7o(L5O<kwG> e)
        {
            this.kYgE.Raise(this, e);
        }
    }
}
