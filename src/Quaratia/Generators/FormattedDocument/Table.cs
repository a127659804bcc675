/*
 * Stores a table block as a list of rows and a list of column widths; setters and the row
 * constructor copy their input, while getters return the internal lists.
 */
using System.Collections.Generic;

namespace Quaratia.Generators.FormattedDocument
{
    public class Table : Block
    {
        private List<TableRow> rows;
        private List<int> columnWidths;

        public IEnumerable<TableRow> Rows
        {
            get { return rows; }
            // Copies the sequence, so later changes to the caller's collection do not reach the
            // table.
            set { rows = new List<TableRow>(value); }
        }

        public int RowCount
        {
            get { return rows.Count; }
        }

        public IEnumerable<int> ColumnWidths
        {
            get { return columnWidths; }
            set { columnWidths = new List<int>(value); }
        }

        public Table()
        {
            rows = new List<TableRow>();
            columnWidths = new List<int>();
        }

        public Table(IEnumerable<TableRow> rows)
        {
            columnWidths = new List<int>();
            this.rows = new List<TableRow>(rows);
        }

        public void AddRow(TableRow row)
        {
            rows.Add(row);
        }

        public void AddRows(IEnumerable<TableRow> newRows)
        {
            rows.AddRange(newRows);
        }

        public TableRow GetRow(int index)
        {
            // Throws ArgumentOutOfRangeException unless index is from 0 to RowCount minus 1.
            return rows[index];
        }
    }
}
