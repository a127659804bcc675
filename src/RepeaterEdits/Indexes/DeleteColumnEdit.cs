/*
 * Commit removes the column at the base class's index, then runs the base commit; rollback
 * reinserts it first, so it undoes InsertColumnEdit.
 */
using RepeaterColumnEdits;
using UJo;

namespace RepeaterEdits.Indexes
{
    public class DeleteColumnEdit : RepeaterColumnEdit
    {
        public DeleteColumnEdit(BJY data, int columnIndex, bool includeTitles) : base (data, columnIndex, includeTitles) { }

        public override void Commit()
        {
            DeleteColumn();
            base.Commit();
        }

        public override void RollBack()
        {
            InsertColumn();
            base.RollBack();
        }
    }
}
