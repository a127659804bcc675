/*
 * Wraps a Table, exposing its size and its row heights and column widths, and returns cells as
 * Dx8.ixa after bounds checks. The constructor visits every cell once so that each receives its
 * own row and column through Hyf.
 */
using System;
using System.Collections.Generic;

using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;

namespace kxu
{
    public class Yxq : pX.Lp
    {
        internal Yxq(Table table) : base(table)
        {
            // Cells are visited row by row, so a 2x3 table calls Hyf for (0,0), (0,1), (0,2),
            // (1,0), (1,1), (1,2). A table with zero rows or zero columns makes no calls.
            for (int i = 0; i < table.Rows; i++)
            {
                for (int j = 0; j < table.Columns; j++)
                {
                    var tableCellRP = this.GetCell(i, j);
                    tableCellRP.Hyf(i, j);
                }
            }
        }
        
        public int Rows
        {
            get
            {
                return this.q0F<global::Quaratia.DocumentModel.Objects.Table>().Rows;
            }
        }
        
        public int Columns
        {
            get
            {
                return this.q0F<global::Quaratia.DocumentModel.Objects.Table>().Columns;
            }
        }

        public IEnumerable<double> RowHeights
        {
            get
            {
                return this.q0F<global::Quaratia.DocumentModel.Objects.Table>().RowHeights;
            }
        }

        public IEnumerable<double> ColumnWidths
        {
            get
            {
                return this.q0F<global::Quaratia.DocumentModel.Objects.Table>().ColumnWidths;
            }
        }

        public Dx8.ixa GetCell(int row, int column)
        {
            // Both indices are zero-based and are checked against the current Rows and Columns, so
            // row 3 in a 3-row table throws IndexOutOfRangeException before the table is read.
            if (row < 0 || row >= this.Rows)
            {
                throw new IndexOutOfRangeException();
            }

            if (column < 0 || column >= this.Columns)
            {
                throw new IndexOutOfRangeException();
            }

            var tableCell = this.q0F<global::Quaratia.DocumentModel.Objects.Table>().GetCell(row, column);
            
            return (Dx8.ixa)(this.jhy(tableCell.EmsJ()));
        }
    }
}
