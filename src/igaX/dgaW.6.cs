/*
 * Handles row, column and selection events for a grid whose cells are backed by the table returned
 * by tgDt(). Most event handlers cast sender to their argument type, clear the selection with
 * IUuM(null), and apply the change. Then, when J1dB() is true, they reselect the affected cell,
 * row or column. A selection is set with IUuM for the anchor and qUui for the far corner, inside
 * an mUZB() scope when more than one cell is involved. ag72 inserts and kg7p removes a column,
 * keeping the ColumnInfo indexes from OUSm() in step. Columns in HgCd hold StringLiteral values,
 * which the CompositeEdit builders respect.
 */
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using h1mx;
using hOM0;
using M1dF;
using MV8j;
using O1mE;
using R1me;
using rVaK;
using s1mU;
using System;
using System.Collections.Generic;
using System.Linq;
using v1Gq;
using XOFN;
using YUlT;
using YVS5;

namespace igaX
{
    public partial class dgaW : hUXG.TUXY<KUlH>
    {
        /// <summary>
        /// Calls NgDd only when the selected data's bORZ() id differs from the table's, or when
        /// tgDt() returns no table and there is nothing to compare. Selecting the same id again
        /// does nothing.
        /// </summary>
        private void fg7u(M1dL selection)
        {
            Guid? currentId = null;
            RIkh.WIkm table = tgDt();
            if (table != null)
            {
                currentId = table.bORZ();
            }
            Guid selectedId = selection.Data.bORZ();
            if (!currentId.HasValue || currentId.GetValueOrDefault() != selectedId)
            {
                NgDd(selection.Data);
            }
        }
        /// <summary>
        /// Clears the selection first and blanks the affected row through rg7l. Only then does it
        /// reselect the row via tg7R, and only if J1dB() allows.
        /// </summary>
        private void gg7K(object sender, EventArgs e)
        {
            b1mG args = (b1mG) sender;
            IUuM(null);
            rg7l(args, true, true);
            if (!args.J1dB()) return;
            tg7R(args);
        }
        /// <summary>
        /// Blanks every cell of args.Row: GUXp receives one empty string per column reported by
        /// GIk7(). Then each column in HgCd gets an empty StringLiteral in the table, followed by
        /// dg7v for that cell. Both flags are passed through to pI7b.
        /// </summary>
        private void rg7l(b1mG args, bool firstOption = true, bool secondOption = true)
        {
            List<string> list = new List<string>();
            for (int i = 0; i < tgDt().GIk7(); i++)
            {
                list.Add(string.Empty);
            }
            GUXp(list, args.Row, false);
            for (int column = 0; column < tgDt().GIk7(); column++)
            {
                if (!HgCd.Contains(column))
                {
                    continue;
                }
                // The literal is built with a null scope, unlike jgDr, which reuses the scope of
                // the cell's existing literal.
                tgDt().pI7b(args.Row, column, RIkh.WIkm.PI7L(new StringLiteral(tgDt().FORD(), "", null, ngDG(), egDB())), firstOption, secondOption);
                dg7v(args.Row, column);
            }
        }
        /// <summary>
        /// Re-applies the sender's selection with no shift.
        /// </summary>
        private void Vg7a(object sender, EventArgs e)
        {
            ug77((M1dL)sender);
        }
        /// <summary>
        /// Same shape as gg7K, but hands the row to EUX5 instead of blanking it.
        /// </summary>
        private void kg7k(object sender, EventArgs e)
        {
            b1mG args = (b1mG) sender;
            IUuM(null);
            EUX5(args.Row);
            if (!args.J1dB()) return;
            tg7R(args);
        }
        private void ug77(M1dL selection)
        {
            og7D(selection, Direction.None, 0);
        }
        /// <summary>
        /// Returns early when GL5m() is false. Otherwise it unwraps the pairs from sL5t() (start)
        /// and xL5d() (end), where First is the row and Second the column.
        /// </summary>
        private void og7D(M1dL selection, Direction direction, int offset)
        {
            if (!selection.GL5m())
            {
                return;
            }
            ValueTypes.ValuePair<int, int> start = selection.sL5t().Value;
            int startRow = start.First;
            ValueTypes.ValuePair<int, int> start2 = selection.sL5t().Value;
            int startColumn = start2.Second;
            ValueTypes.ValuePair<int, int> end = selection.xL5d().Value;
            int endRow = end.First;
            ValueTypes.ValuePair<int, int> end2 = selection.xL5d().Value;
            Og7C(startRow, startColumn, endRow, end2.Second, direction, offset);
        }
        /// <summary>
        /// Moves both corners by offset in the given direction, then clamps them only from above,
        /// to the last row (pI7c() - 1) and last column (GIk7() - 1). Example: Right by 1 on
        /// (2,3)-(2,5) with 6 columns gives (2,4)-(2,6), and the end column is clamped to 5,
        /// leaving (2,4)-(2,5).
        /// </summary>
        private void Og7C(int startRow, int startColumn, int endRow, int endColumn, Direction direction, int offset)
        {
            if (direction == (Direction.Left))
            {
                startColumn -= offset;
                endColumn -= offset;
            }
            else if (direction == (Direction.Right))
            {
                startColumn += offset;
                endColumn += offset;
            }
            else if (direction == (Direction.Up))
            {
                startRow -= offset;
                endRow -= offset;
            }
            else if (direction == (Direction.Down))
            {
                startRow += offset;
                endRow += offset;
            }
            int lastRow = tgDt().pI7c() - 1;
            int lastColumn = tgDt().GIk7() - 1;
            startRow = Math.Min(startRow, lastRow);
            startColumn = Math.Min(startColumn, lastColumn);
            endRow = Math.Min(endRow, lastRow);
            endColumn = Math.Min(endColumn, lastColumn);
            // A single cell is set through IUuM alone. A range also sets the far corner with qUui,
            // and the mUZB() scope is disposed in finally even if either call throws.
            bool isRange = startRow != endRow || startColumn != endColumn;
            IDisposable disposable = isRange ? mUZB() : null;
            try
            {
                IUuM(eUZw(startRow, startColumn));
                if (isRange)
                {
					qUui(eUZw(endRow, endColumn));
                }
            }
            finally
            {
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
        /// <summary>
        /// Caps the row at cUS2() before delegating to jg76. The column passes through unchanged,
        /// so -1 still means the whole row.
        /// </summary>
        private void tg7R(b1mG args)
        {
            if (!args.J1dB())
            {
                return;
            }
            int row = Math.Min(args.Row, cUS2());
            int column = args.Column;
            jg76(row, column);
        }
        /// <summary>
        /// A column of -1 selects the whole row, from column 0 to qgDM(), inside one mUZB() scope.
        /// Any other column selects just that cell.
        /// </summary>
        private void jg76(int row, int column)
        {
            if (-1 == column)
            {
                IDisposable disposable = mUZB();
                try
                {
					IUuM(eUZw(row, 0));
					qUui(eUZw(row, qgDM()));
                }
                finally
                {
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            else
            {
                IUuM(eUZw(row, column));
            }
        }
        /// <summary>
        /// If the sender already carries a selection (GL5m()), fg7J restores it unshifted and the
        /// row reselection is skipped. Otherwise, when J1dB() is true, row M1m0() is reselected.
        /// </summary>
        private void pg7P(object sender, EventArgs e) {
            U1mn args = (U1mn) sender;
            IUuM(null);
            NUX8(args.a1mX(), args.M1m0());
            if (fg7J(args, Direction.None)) return;
            if (!args.J1dB()) return;
            jg76(args.M1m0(), args.Column);
        }
        /// <summary>
        /// Mirrors pg7P with the NUX8 arguments swapped and reselects a1mX(). An existing selection
        /// moves one row Up when M1m0() is greater than a1mX(), otherwise Down. Example: M1m0() = 5
        /// and a1mX() = 3 gives Up.
        /// </summary>
        private void zg75(object sender, EventArgs e) {
            U1mn args = (U1mn) sender;
            IUuM(null);
            NUX8(args.M1m0(), args.a1mX());
            if (fg7J(args, args.M1m0() > args.a1mX() ? Direction.Up : Direction.Down)) return;
            if (!args.J1dB()) return;
            jg76(args.a1mX(), args.Column);
        }
        /// <summary>
        /// Runs ag72 at args.Column. Then, if J1dB() is true, it selects that column from row -1 to
        /// bgDO() within one mUZB() scope.
        /// </summary>
        private void fg74(object sender, EventArgs e) {
            h1mx.b1dz args = (h1mx.b1dz)sender;
            IUuM(null);
            ag72(args.Column);
            if (!args.J1dB())
            {
                return;
            }
            IDisposable disposable = mUZB();
            try
            {
                IUuM(eUZw(-1, args.Column));
                qUui(eUZw(bgDO(), args.Column));
            }
            finally {
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
        /// <summary>
        /// Runs kg7p first. The reselected column is capped at GIk7() - 1 in case args.Column lies
        /// past the table's last column.
        /// </summary>
        private void lg78(object sender, EventArgs e)
        {
            h1mx.b1dz args = (h1mx.b1dz)sender;
            IUuM(null);
            kg7p(args.Column);
            if (!args.J1dB())
            {
                return;
            }
            int val = Math.Min(args.Column, tgDt().GIk7() - 1);
            IDisposable disposable = mUZB();
            try
            {
                IUuM(eUZw(-1, val));
                qUui(eUZw(bgDO(), val));
            }
            finally
            {
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
        /// <summary>
        /// When GL5m() reports a selection, shifts it by one step in direction (Direction.None
        /// leaves it in place) and returns true. False tells the caller to fall back to its own
        /// reselection.
        /// </summary>
        private bool fg7J(M1dL selection, Direction direction)
        {
            if (selection.GL5m())
            {
                og7D(selection, direction, 1);
                return true;
            }
            return false;
        }
        /// <summary>
        /// qUZS() runs first, and the body runs inside a dVSP built around LUZu, disposed in
        /// finally even when a step throws. ColumnInfo entries whose Index exceeds columnIndex are
        /// incremented before the new entry goes in at list position columnIndex. Example:
        /// inserting at 2 turns indexes 3 and 4 into 4 and 5. Every entry of Items then receives
        /// jOFu at that index with an NUZx value built from an empty string.
        /// </summary>
        private void ag72(int columnIndex)
        {
            qUZS();
            dVSP batch = new dVSP(new dVau(LUZu), null);
            try
            {
                List<hUXG.TUXY<KUlH>.ColumnInfo> list = OUSm();
                foreach (hUXG.TUXY<KUlH>.ColumnInfo current in list.Where(column => column.Index - columnIndex > 0))
                {
                    int num = current.Index + 1;
                    current.Index = num;
                }
                hUXG.TUXY<KUlH>.ColumnInfo inserted = new hUXG.TUXY<KUlH>.ColumnInfo();
                inserted.Width = gLlr();
                inserted.uM8S(false);
                inserted.Index = columnIndex;
                inserted.tM8R(sUKZ);
                OUSm().Insert(columnIndex, inserted);
                NUXS(columnIndex, tgDt().AIkC(columnIndex).Name, false);
                foreach (wOMe current2 in Items)
                {
                    current2.jOFu(columnIndex, NUZx(string.Empty, OLKz(), columnIndex, false), true);
                }
            }
            finally
            {
                if (batch != null)
                {
                    batch.Dispose();
                }
            }
            // RO9Q on this grid and on cUSV() runs after the batch is disposed. bUXl then attaches
            // wg7X for the new column, which kg7p detaches with fUXk.
            RO9Q(lUKQ.AO9o());
            cUSV().RO9Q(lUKQ.AO9o());
            bUXl(new EventHandler(wg7X), columnIndex);
        }
        /// <summary>
        /// Reverses ag72: it detaches wg7X first. Then, for lUKQ, for qUKf when hLlA() is true, and
        /// for every entry of Items, it takes the element at columnIndex with mOFa, removes it with
        /// ALWB and disposes it. ColumnInfo entries with Index above columnIndex are decremented,
        /// and the entry at list position columnIndex is removed.
        /// </summary>
        private void kg7p(int columnIndex)
        {
            qUZS();
            dVSP batch = new dVSP(new dVau(LUZu), null);
            try
            {
                fUXk(new EventHandler(wg7X), columnIndex);
                YOFg header = lUKQ.mOFa(columnIndex);
                lUKQ.ALWB(header);
                header.Dispose();
                if (hLlA())
                {
                    YOFg other = qUKf.mOFa(columnIndex);
                    qUKf.ALWB(other);
                    other.Dispose();
                }
                foreach (wOMe current in Items)
                {
                    YOFg cell = current.mOFa(columnIndex);
                    current.ALWB(cell);
                    cell.Dispose();
                }
                List<hUXG.TUXY<KUlH>.ColumnInfo> list = OUSm();
                foreach (hUXG.TUXY<KUlH>.ColumnInfo current2 in list.Where(column => column.Index - columnIndex > 0))
                {
                    int num = current2.Index - 1;
                    current2.Index = num;
                }
                OUSm().RemoveAt(columnIndex);
            }
            finally
            {
                if (batch != null)
                {
                    batch.Dispose();
                }
            }
            RO9Q(lUKQ.AO9o());
            cUSV().RO9Q(lUKQ.AO9o());
        }
        /// <summary>
        /// Column counterpart of pg7P: after TUX4, an existing selection is restored unshifted.
        /// Otherwise, if J1dB() is true, column g1mO() is selected from row -1 to bgDO().
        /// </summary>
        private void zg7z(object sender, EventArgs e)
        {
            x1m1 args = (x1m1) sender;
            IUuM(null);
            TUX4(args.w1mM(), args.g1mO());
            if (fg7J(args, Direction.None))
            {
                return;
            }
            if (!args.J1dB())
            {
                return;
            }
            IDisposable disposable = mUZB();
            try
            {
                IUuM(eUZw(-1, args.g1mO()));
                qUui(eUZw(bgDO(), args.g1mO()));
            }
            finally
            {
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
        /// <summary>
        /// Mirrors zg7z with TUX4's arguments swapped and reselects w1mM(). An existing selection
        /// moves one column Left when g1mO() exceeds w1mM(), otherwise Right.
        /// </summary>
        private void qgDx(object sender, EventArgs e)
        {
            x1m1 args = (x1m1) sender;
            IUuM(null);
            TUX4(args.g1mO(), args.w1mM());
            if (fg7J(args, args.g1mO() > args.w1mM() ? Direction.Left : Direction.Right))
            {
                return;
            }
            if (!args.J1dB())
            {
                return;
            }
            IDisposable disposable = mUZB();
            try
            {
                IUuM(eUZw(-1, args.w1mM()));
                qUui(eUZw(bgDO(), args.w1mM()));
            }
            finally
            {
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
        /// <summary>
        /// Outside HgCd the text goes to sgDc as-is via II7A. Inside HgCd it is wrapped in a new
        /// StringLiteral that keeps the Scope of the literal already at (row, column), or null when
        /// that cell has none. This way, editing the text does not drop its scope.
        /// </summary>
        private CompositeEdit jgDr(string text, int row, int column)
        {
            if (!HgCd.Contains(column))
            {
                return sgDc(RIkh.WIkm.II7A(text), row, column, false, false, true);
            }
            RepeaterValues.CellValue cell = ngDG().II7T(row, column);
            StringLiteral stringLiteral = cell.GetLiteral();
            lyIT.IyIH scope = (stringLiteral != null) ? stringLiteral.Scope : null;
            return sgDc(RIkh.WIkm.PI7L(new StringLiteral(ngDG().FORD(), text, scope, ngDG(), egDB())), row, column, false, false, true);
        }
        /// <summary>
        /// Uses the same sgDc call and flags (false, false, true) as jgDr and PgDN, but wraps a
        /// Guid via BI7M.
        /// </summary>
        private CompositeEdit VgDg(Guid id, int row, int column)
        {
            return sgDc(RIkh.WIkm.BI7M(id), row, column, false, false, true);
        }
        /// <summary>
        /// Stores a ready-made literal unchanged, without the scope lookup that jgDr performs.
        /// </summary>
        private CompositeEdit PgDN(StringLiteral literal, int row, int column)
        {
            return sgDc(RIkh.WIkm.PI7L(literal), row, column, false, false, true);
        }
    }
}
