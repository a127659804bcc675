namespace dhZ
{
    /// <summary>
    /// Sets the value of one cell of a repeater data table (build C; build B's GcT.ocv); row -1 is
    /// the column header, whose value is the column's name. The value held before is read at
    /// commit, so rollback restores it. A string literal value gets the two repeater scopes passed
    /// in (null where the column holds no expressions).
    /// </summary>
    public class xh4 : RepeaterEdits.Rows.RowEdit
    {
        private readonly NJk.BJN newValue;
        private readonly UJo.BJY repeaterScope;
        private readonly UJo.BJY targetRepeaterScope;
        private NJk.BJN oldValue;

        public xh4(UJo.BJY data, int row, int column, NJk.BJN value, UJo.BJY repeaterScope, UJo.BJY targetRepeaterScope, bool notify = true) : base(data, row, column, notify)
        {
            newValue = value;
            this.repeaterScope = repeaterScope;
            this.targetRepeaterScope = targetRepeaterScope;
        }

        /// <summary>A plain-text value, as the grid clears cells with an empty string.</summary>
        public xh4(UJo.BJY data, int row, int column, string text, UJo.BJY repeaterScope, UJo.BJY targetRepeaterScope, bool notify = true) : this(data, row, column, UJo.BJY.mTLw(text), repeaterScope, targetRepeaterScope, notify)
        {
        }

        public override void Commit()
        {
            oldValue = Data.eTLs(Row, Column);
            SetValue(newValue);
            base.Commit();
        }

        public override void RollBack()
        {
            SetValue(oldValue);
            base.RollBack();
        }

        private void SetValue(NJk.BJN value)
        {
            if (Row == -1)
            {
                Data.xTLm(Column, value.PTAL(), isMajor);
                return;
            }
            Quaratia.DocumentModel.Expressions.StringLiteral literal = value.gTjt();
            if (value.Type == Quaratia.DocumentModel.DataType.Literal && literal != null)
            {
                literal.RepeaterScope = repeaterScope;
                literal.TargetRepeaterScope = targetRepeaterScope;
            }
            Data.yTLW(Row, Column, value, isMajor, isMajor);
        }
    }
}
