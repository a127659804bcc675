namespace Ihy
{
    /// <summary>Column insertion: commit inserts the column, rollback deletes it again.</summary>
    public class Thb : RepeaterColumnEdits.RepeaterColumnEdit
    {
        public Thb(UJo.BJY data, int column, bool notify = true) : base(data, column, notify)
        {
        }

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
