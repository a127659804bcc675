/*
 * Base for row edits on repeater data that stores a row and column index. Subclasses call
 * InsertRow or DeleteRow, both at Row and with the base isMajor flag.
 */
using RepeaterDataEdits;
using UJo;

namespace RepeaterEdits.Rows
{
    public abstract class RowEdit : RepeaterDataEdit
    {
        public int Row { get; }
        public int Column { get; }

        protected RowEdit(BJY data, int rowIndex, int columnIndex, bool isEditable = true) : base(data, isEditable)
        {
            Row = rowIndex;
            Column = columnIndex;
        }

        protected void InsertRow()
        {
            Data.STjj(Row, isMajor);
        }

        protected void DeleteRow()
        {
            Data.DeleteRow(Row, isMajor);
        }
    }
}
