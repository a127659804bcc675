namespace fhI
{
    /// <summary>
    /// Row deletion (build C; build B's mc6.TcH): the mirror of the insert edit, so commit deletes
    /// and rollback reinserts an empty row at the same index. The grid clears the row's cells in
    /// the same group first, so undo restores their values too.
    /// </summary>
    public class Dh1 : RepeaterEdits.Rows.RowEdit
    {
        public Dh1(UJo.BJY data, int row, int column, bool notify) : base(data, row, column, notify)
        {
        }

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
