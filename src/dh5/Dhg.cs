namespace dh5
{
    /// <summary>
    /// Row insertion (build C; build B's xcU.hcJ): commit inserts the row, rollback deletes it
    /// again.
    /// </summary>
    public class Dhg : RepeaterEdits.Rows.RowEdit
    {
        public Dhg(UJo.BJY data, int row, int column, bool notify = true) : base(data, row, column, notify)
        {
        }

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
