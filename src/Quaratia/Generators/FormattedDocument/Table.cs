/*
 * Table block holding rows of type Aki.tky and a list of column widths; both constructors start
 * with empty widths, and the sequence-taking constructor and the Rows setter copy their input into
 * a new list.
 */
using System.Collections.Generic;

namespace Quaratia.Generators.FormattedDocument
{
    public class Table : Block
    {
        private List<Aki.tky> rows;
        private List<int> columnWidths;

        public IEnumerable<Aki.tky> Rows
        {
            get { return rows; }
            set { rows = new List<Aki.tky>(value); }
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
            rows = new List<Aki.tky>();
            columnWidths = new List<int>();
        }

        public Table(IEnumerable<Aki.tky> rows)
        {
            columnWidths = new List<int>();
            this.rows = new List<Aki.tky>(rows);
        }

        public void AddRow(Aki.tky row)
        {
            rows.Add(row);
        }

        public void AddRows(IEnumerable<Aki.tky> newRows)
        {
            rows.AddRange(newRows);
        }

        public Aki.tky GetRow(int index)
        {
            // Index must be between 0 and RowCount - 1; otherwise the list indexer throws
            // ArgumentOutOfRangeException.
            return rows[index];
        }
    }
}
