using System.Collections.Generic;

namespace Quaratia.Generators.FormattedDocument
{
    public class TableRow : Element
    {
        private readonly List<TableCell> cells;

        public IEnumerable<TableCell> Cells
        {
            get { return cells; }
        }

        public int Count
        {
            get { return cells.Count; }
        }

        public TableRow()
        {
            cells = new List<TableCell>();
        }

        public void AddCells(IEnumerable<TableCell> tableCells)
        {
            // Like TableCell.Add, this leaves the cells' parent unchanged.
            cells.AddRange(tableCells);
        }
    }
}
