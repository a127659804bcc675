/*
 * Commit inserts a column at the base class's index before the base commit, and rollback deletes
 * it again; includeTitles defaults to true only here.
 */
using RepeaterColumnEdits;
using UJo;

namespace RepeaterEdits.Indexes
{
    public class InsertColumnEdit : RepeaterColumnEdit
    {
        public InsertColumnEdit(BJY data, int columnIndex, bool includeTitles = true) : base(data, columnIndex, includeTitles) { }

        public override void Commit()
        {
            InsertColumn();
            base.Commit();
        }

        public override void RollBack()
        {
            DeleteColumn();
            base.RollBack();
        }
    }
}
