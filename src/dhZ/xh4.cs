namespace dhZ
{
    /// <summary>
    /// Sets the value of one cell of a repeater data table (build C; build B's GcT.ocv, build A's
    /// L1d7.E1dk); row -1 is the column header, whose value is the column's name. The value held
    /// before is read when the edit is made, so rollback restores it.
    /// </summary>
    public class xh4 : RepeaterEdits.Rows.RowEdit
    {
        private readonly NJk.BJN newValue;
        private readonly NJk.BJN oldValue;

        public xh4(UJo.BJY data, int row, int column, NJk.BJN value, UJo.BJY repeaterScope, UJo.BJY targetRepeaterScope, bool notify = true) : base(data, row, column, notify)
        {
            newValue = value;
            oldValue = Data.eTLs(row, column);
            // An empty old cell is replaced with an empty string literal bound to the repeater scope,
            // so undo restores a typed value rather than nothing; a null scope falls back to CTjm.
            if (row != -1 && oldValue.IsEmpty())
            {
                oldValue = repeaterScope == null ? NJk.BJN.CTjm : UJo.BJY.OTLM(new Quaratia.DocumentModel.Expressions.StringLiteral(data.Vmsi(), "", null, repeaterScope, null));
            }
        }

        /// <summary>A plain-text value, as the grid clears cells with an empty string.</summary>
        public xh4(UJo.BJY data, int row, int column, string text, UJo.BJY repeaterScope, UJo.BJY targetRepeaterScope, bool notify = true) : this(data, row, column, UJo.BJY.mTLw(text), repeaterScope, targetRepeaterScope, notify)
        {
        }

        public override void Commit()
        {
            // Value is written before base.Commit runs, so any refresh there sees the new content.
            SetItem(newValue, oldValue, Row, Column);
            base.Commit();
        }

        public override void RollBack()
        {
            SetItem(oldValue, newValue, Row, Column);
            base.RollBack();
        }
    }
}
