/*
 * Table row holding cells in insertion order, with Count giving how many there are; AddCell and
 * AddCells append without setting a cell's Parent and accept duplicates, so a cell's
 * GetEffectiveStyle sees only its own style unless its Parent is set elsewhere.
 */
using System.Collections.Generic;

namespace DocumentModel
{
    public class TableRow : DocumentNode
    {
        private readonly List<TableCell> cells;
        
        public IEnumerable<TableCell> Cells
        {
            get
            {
                return cells;
            }
        }
        
        public int Count
        {
            get
            {
                return cells.Count;
            }
        }
        
        public void AddCell(TableCell cell)
        {
            cells.Add(cell);
        }
        
        public void AddCells(IEnumerable<TableCell> tableCells)
        {
            cells.AddRange(tableCells);
        }
        
        public TableRow()
        {
            cells = new List<TableCell>();
        }
    }
}
