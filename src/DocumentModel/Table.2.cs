/*
 * Block node holding a list of rows and a separate list of column widths; nothing ties the number
 * of widths to the number of cells in any row. The Rows and ColumnWidths setters and the sequence
 * constructor take copies, and neither AddRow nor AddRows sets a row's Parent.
 */
using System.Collections.Generic;

namespace DocumentModel
{
    public class Table : BlockElement
    {
        private List<TableRow> rows;
        
        private List<int> columnWidths;
        
        public IEnumerable<TableRow> Rows
        {
            get
            {
                return rows;
            }
            
            set
            {
                rows = new List<TableRow>(value);
            }
        }
        
        public int RowCount
        {
            get
            {
                return rows.Count;
            }
        }
        
        public IEnumerable<int> ColumnWidths
        {
            get
            {
                return columnWidths;
            }
            
            set
            {
                columnWidths = new List<int>(value);
            }
        }
        
        public Table()
        {
            rows = new List<TableRow>();
            columnWidths = new List<int>();
        }
        
        public Table(IEnumerable<TableRow> tableRows)
        {
            rows = new List<TableRow>();
            columnWidths = new List<int>();
            rows = new List<TableRow>(tableRows);
        }
        
        /// <summary>
        /// Duplicate and null rows are accepted as given.
        /// </summary>
        public void AddRow(TableRow row)
        {
            rows.Add(row);
        }
        
        public void AddRows(IEnumerable<TableRow> tableRows)
        {
            rows.AddRange(tableRows);
        }
        
        /// <summary>
        /// Indexes the live list, so an index outside 0 to RowCount-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public TableRow GetRow(int index)
        {
            return rows[index];
        }
    }
}
