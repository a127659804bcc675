/*
 * Block holding an ordered list of rows and a list of column widths, both starting empty.
 */
using System.Collections.Generic;

namespace DocumentModel
{
    public class Table : Block
    {
        private List<TableRow> rows;
        public IEnumerable<TableRow> Rows
        {
            get
            {
                return rows;
            }
            set
            {
                // The setter replaces the rows with a copy of the input.
                rows = new List<TableRow>(value);
            }
        }
        public int GetRowCount()
        {
            return rows.Count;
        }
        private List<int> columnWidths;

        public Table()
        {
            rows = new List<TableRow>();
            columnWidths = new List<int>();
        }
        /// <summary>
        /// Copies the given rows, while column widths stay empty.
        /// </summary>
        public Table(IEnumerable<TableRow> value)
        {
            rows = new List<TableRow>();
            columnWidths = new List<int>();
            rows = new List<TableRow>(value);
        }
        public void AddRow(TableRow row)
        {
            rows.Add(row);
        }
        public void AddRows(IEnumerable<TableRow> value)
        {
            rows.AddRange(value);
        }
        /// <summary>
        /// Index is zero-based, and out-of-range values throw from the underlying list.
        /// </summary>
        public TableRow GetRow(int index)
        {
            return rows[index];
        }

        /// <summary>
        /// Returns the stored list itself, with widths in the order they were set.
        /// </summary>
        public IEnumerable<int> GetColumnWidths()
        {
            return columnWidths;
        }
        public void SetColumnWidths(IEnumerable<int> value)
        {
            columnWidths = new List<int>(value);
        }
    }
}
