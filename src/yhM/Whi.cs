namespace yhM
{
    /// <summary>
    /// Column deletion, the mirror of the insert edit. The grid clears the column's header and
    /// cells and resets its setting in the same group first, so undo restores them.
    /// </summary>
    public class Whi : RepeaterColumnEdits.RepeaterColumnEdit
    {
        public Whi(UJo.BJY data, int column, bool notify = true) : base(data, column, notify)
        {
        }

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
