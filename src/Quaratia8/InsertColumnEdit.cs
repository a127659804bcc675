/*
 * Undoable column insertion that mirrors the delete edit: commit inserts the stored column and
 * rollback deletes it, each before the base class runs.
 */
namespace Quaratia8
{
    public class InsertColumnEdit : RepeaterColumnEdit
    {
        public InsertColumnEdit(OR9.TRR data, int column, bool updateRepeater = true) : base(data, column, updateRepeater)
        {
        }

        #region public methods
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
        #endregion
    }
}
