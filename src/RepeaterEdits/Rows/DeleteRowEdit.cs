/*
 * Commit removes the row at Row and RollBack inserts a row at that same index, each before the
 * base step.
 */
using UJo;

namespace RepeaterEdits.Rows
{
    public class DeleteRowEdit : RowEdit
    {
        public DeleteRowEdit(BJY data, int rowIndex, int columnIndex, bool isEditable) : base(data, rowIndex, columnIndex, isEditable) { }

        public override void Commit()
        {
            DeleteRow();
            base.Commit();
        }

        public override void RollBack()
        {
            InsertRow();
            base.RollBack();
        }
    }
}
