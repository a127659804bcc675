/*
 * Undoable column deletion: commit deletes the stored column and then runs the base commit, and
 * rollback reinserts that column and then runs the base rollback.
 */
namespace Quaratia8
{
    public class DeleteColumnEdit : RepeaterColumnEdit
    {
        public DeleteColumnEdit(OR9.TRR data, int column, bool updateRepeater) : base(data, column, updateRepeater)
        {
        }

        #region public methods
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
        #endregion
    }
}
