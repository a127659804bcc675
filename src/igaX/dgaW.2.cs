/*
 * Moves tables of cells into and out of the grid. EgkH gathers the region reported by mUZQ into a
 * jagged CellValue array and stores it in a data object under the key from ULf1(116030). sgkj
 * reads an array back from that same key at the current position, and Tgkb loads one from a file
 * picked in a dialog. Both the paste and the load path end in KgkB, which wraps the table in an
 * h1mk change together with column, row and cell entries and hands it to GgaS. Every public entry
 * point except the bool accessors and NgkL first requires CO95 to return true.
 */
using System;
using System.IO;

namespace igaX
{
    public partial class dgaW : hUXG.TUXY<YUlT.KUlH>
    {
        /// <summary>
        /// When qgDL is false, ygky runs before either branch. egDX takes priority: when it holds,
        /// vgkM runs and WgDS is never checked.
        /// </summary>
        private void Fgkq(object sender, f1JK.i1Ju e)
        {
            xAkU.PAk1 item = e.a1Jl();
            if (!qgDL())
            {
                ygky(item, cUSV().cUzn());
            }
            if (egDX())
            {
                vgkM(item);
                return;
            }
            if (WgDS())
            {
                LgkA(item);
            }
        }

        public bool BgCF() => xgC2;

        public void MgCs(bool value) => xgC2 = value;

        #region Event

        public void NgkL(int column) => HgCd.Add(column);

        /// <summary>
        /// Only columns registered through NgkL get a value from ngDG (and from egDB in Egks); any
        /// other column yields null.
        /// </summary>
        private RIkh.WIkm agkF(int column) => HgCd.Contains(column) ? ngDG() : null;

        private RIkh.WIkm Egks(int column) => HgCd.Contains(column) ? egDB() : null;

        /// <summary>
        /// Any row from HUuV other than -1 is accepted outright. Otherwise the result comes from
        /// ColumnName, and its out value and any change it makes to name stay local.
        /// </summary>
        private bool Hgk9(string name)
        {
            if (HUuV() != -1)
                return true;
            return RIkh.WIkm.ColumnName(ref name, Array.Empty<string>(), out string _);
        }
        #endregion

        public void EgkH()
        {
            if (!CO95())
                return;

            var data = new G1Ch.m1Cm(false);
            // mUZQ yields a rowCount by columnCount mask plus the grid position of its top-left
            // entry. For example, offsets (3, 2) map mask entry [0, 0] to grid cell (3, 2).
            bool[,] selected = mUZQ(out int rowOffset, out int columnOffset, out int rowCount, out int columnCount);
            var table = new RepeaterValues.CellValue[rowCount][];
            for (int row = 0; row < rowCount; row++)
            {
                table[row] = new RepeaterValues.CellValue[columnCount];
                for (int column = 0; column < columnCount; column++)
                {
                    if (selected[row, column])
                    {
                        RepeaterValues.CellValue cell = tgDt().II7T(row + rowOffset, column + columnOffset);
                        // Image cells are rebuilt through zI7q from their GetImage and GetText parts, and
                        // that new cell is stored instead of the original.
                        if (cell.Type == Quaratia.DocumentModel.DataType.Image)
                        {
                            cell = RIkh.WIkm.zI7q(cell.GetImage(), cell.GetText());
                        }
                        table[row][column] = cell;
                    }
                    else
                    {
                        // Unselected places get mI75, so every row of the stored table has the
                        // full columnCount length.
                        table[row][column] = RIkh.WIkm.mI75;
                    }
                }
            }

            // sgkj reads from this same key, so a table stored here is what it pastes.
            data.Q1CZ(lLQ0.ELQe.ULf1(116030), table);
            B12G.C123.O127().uL2e().OLJ5(data);
        }

        public void QgkT()
        {
            if (CO95())
            {
                EgkH();
            }
        }

        public void sgkj()
        {
            if (!CO95())
                return;
            if (HUuA() == null)
                return;
            var table = B12G.C123.O127().uL2e().wLKc().H1Cf(lLQ0.ELQe.ULf1(116030)) as RepeaterValues.CellValue[][];
            // A missing table, an entry that is not a jagged CellValue array, or an empty one leaves
            // the grid as it is.
            if (table == null || table.Length == 0)
                return;

            // Pasting starts at column tUu1 and row HUuV. If LUS9 is false, a row of -1 stops the
            // paste; if LUS9 is true, -1 is passed on as the row offset.
            int columnOffset = tUu1();
            int rowOffset = HUuV();
            if (!LUS9() && rowOffset == -1)
                return;

            for (int row = 0; row < table.Length; row++)
            {
                var cells = table[row];
                for (int column = 0; column < cells.Length; column++)
                {
                    // GgDV sees each pasted cell with its target position. When it returns null,
                    // the grid's current value at that position is written into the array instead,
                    // so that place keeps its content.
                    cells[column] = GgDV(cells[column], row + rowOffset, column + columnOffset)
                        ?? tgDt().II7T(row + rowOffset, column + columnOffset);
                }
            }
            KgkB(table, rowOffset, columnOffset);
        }

        public void Tgkb()
        {
            if (!CO95())
                return;

            var dialog = new oM5h.rM5m();
            dialog.mM5x(new string[] { lLQ0.ELQe.ULf1(116044), lLQ0.ELQe.ULf1(116092) });
            if (!global::Quaratia.Platform.PlatformEnumExtensions.OK(B12G.C123.O127().KL2P(dialog)))
                return;

            string fileName = dialog.FileName;
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return;

            RepeaterValues.CellValue[][] table;
            try
            {
                // If loading throws, a message built from the looked-up text plus the exception
                // message is shown, and the grid is left unchanged.
                table = GISr.CsvReader.LoadDataFile(fileName);
            }
            catch (Exception ex)
            {
                B12G.C123.X12Z(AIVB.sIVi.UIVh(string.Concat(lLQ0.ELQe.ULf1(116106), ex.Message)), null);
                return;
            }

            if (!agki(table))
                return;
            // A loaded file always lands at row 0, column 0, and only after agki has returned
            // true.
            KgkB(table, 0, 0);
        }

        /// <summary>
        /// Scans the grid over the table's shape from (0, 0) and prompts once, at the first cell
        /// that is neither IsEmpty nor cIkU. A rejected prompt returns false. An accepted one ends
        /// both loops, through confirmed and break. For example, if a 2×3 table finds its first
        /// occupied cell at (1, 0), the prompt comes there and nothing after it is checked. Returns
        /// true when no cell qualifies.
        /// </summary>
        private bool agki(RepeaterValues.CellValue[][] table)
        {
            bool confirmed = false;
            for (int row = 0; row < table.Length && !confirmed; row++)
            {
                var cells = table[row];
                for (int column = 0; column < cells.Length; column++)
                {
                    RepeaterValues.CellValue existing = tgDt().II7T(row, column);
                    if (!existing.IsEmpty() && !existing.cIkU())
                    {
                        if (!global::Quaratia.Platform.PlatformEnumExtensions.OK(Xg5Y.og5B.ShowMessage(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92830)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(116206)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92830)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67902)), new global::Geometry.Size2D(400.0, 80.0))))
                        {
                            return false;
                        }
                        confirmed = true;
                        break;
                    }
                }
            }
            return true;
        }

        private void KgkB(RepeaterValues.CellValue[][] items, int rowOffset, int columnOffset)
        {
            // The constructor takes the column offset before the row offset.
            var change = new F1m7.h1mk(tgDt(), items, columnOffset, rowOffset, LUS9());
            // tg7S receives the change before its handlers are attached. If W1mC then returns
            // true, the method stops with no entries added and GgaS never called.
            tg7S(change);
            change.A1wG(new EventHandler(CgkG));
            change.h1wt(new EventHandler(CgkG));
            if (change.W1mC())
                return;

            var headers = new v1mK.M1mu();
            int firstColumn = tgDt().GIk7();
            int firstRow = tgDt().pI7c();

            // Adds I1h1 column entries starting at GIk7 and F1hU row entries starting at pI7c,
            // then the Y1hy columns at row -1. It ends with one cell entry per table item, placed
            // relative to P1m8 and h1m2.
            for (int i = 0; i < change.I1h1; i++)
            {
                var columnHeader = new G1mV.R1mc(tgDt(), firstColumn + i, false);
                columnHeader.A1wG(new EventHandler(qgkd));
                columnHeader.h1wt(new EventHandler(kgkt));
                headers.Add(columnHeader);
            }

            for (int i = 0; i < change.F1hU; i++)
            {
                var rowHeader = new m1mQ.X1mo(tgDt(), firstRow + i, -1, false);
                rowHeader.A1wG(new EventHandler(Igkw));
                rowHeader.h1wt(new EventHandler(KgkE));
                headers.Add(rowHeader);
            }

            foreach (int column in change.Y1hy.Keys)
            {
                headers.Add(new L1d7.E1dk(tgDt(), -1, column, change.Y1hy[column], agkF(column), Egks(column), false));
            }

            for (int row = 0; row < items.Length; row++)
            {
                var cells = items[row];
                for (int column = 0; column < cells.Length; column++)
                {
                    // agkF and Egks are given the table-relative column index, not the grid
                    // column.
                    headers.Add(new L1d7.E1dk(tgDt(), change.P1m8() + row, change.h1m2() + column, cells[column], agkF(column), Egks(column), false));
                }
            }

            change.X1m5(headers);
            GgaS(change);
        }

        private void WgkY(object sender, EventArgs e)
        {
            var cell = sender as M1dF.M1dL;
            fg7u(cell);
        }

        private void Ugk3(object sender, EventArgs e)
        {
            var cell = sender as M1dF.M1dL;
            // Unlike WgkY, this handler skips fg7u when iL5i is true.
            if (cell.iL5i())
            {
                return;
            }
            fg7u(cell);
        }

        private void CgkG(object sender, EventArgs e)
        {
            var change = sender as F1m7.h1mk;
            // Both position updates happen inside the scope returned by mUZB, which is disposed
            // after the second.
            using (mUZB())
            {
                IUuM(eUZw(change.P1m8(), change.h1m2()));
                qUui(eUZw(change.H1hN(), change.n1hV()));
            }
        }

        private void KgkE(object sender, EventArgs e)
        {
            // Each header handler clears IUuM with null before acting on the header's row or
            // column.
            IUuM(null);
            var rowHeader = sender as m1mQ.X1mo;
            EUX5(rowHeader.Row);
        }

        private void Igkw(object sender, EventArgs e)
        {
            IUuM(null);
            var rowHeader = sender as m1mQ.X1mo;
            rg7l(rowHeader, false, true);
        }

        private void kgkt(object sender, EventArgs e)
        {
            IUuM(null);
            var columnHeader = sender as G1mV.R1mc;
            kg7p(columnHeader.Column);
        }

        private void qgkd(object sender, EventArgs e)
        {
            IUuM(null);
            var columnHeader = sender as G1mV.R1mc;
            ag72(columnHeader.Column);
        }

        #region Event Handler

        private XOFN.YOFg bgCH() => WgCp;

        private void xgCT(XOFN.YOFg value)
        {
            WgCp = value;
            // qgkn runs after the field is assigned, so it sees the new value.
            qgkn();
        }
        #endregion
    }
}
