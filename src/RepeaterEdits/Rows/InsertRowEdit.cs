/*
 * The inverse of DeleteRowEdit: Commit inserts at Row and RollBack deletes there; isEditable
 * defaults to true.
 */
using UJo;

namespace RepeaterEdits.Rows
{
    public class InsertRowEdit : RowEdit
    {
        public InsertRowEdit(BJY data, int rowIndex, int columnIndex, bool isEditable = true) : base(data, rowIndex, columnIndex, isEditable) { }

        public override void Commit()
        {
            InsertRow();
            base.Commit();
        }

        public override void RollBack()
        {
            DeleteRow();
            base.RollBack();
        }
    }
}
