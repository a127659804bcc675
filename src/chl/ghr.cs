using MelsaVanLib.Edits;

namespace chl
{
    /// <summary>
    /// Moves one row of a repeater data table to another index; rollback moves it back. The
    /// column is the grid's current column, kept so the grid can select the moved cell again.
    /// A row edit like build A's twin R1me.U1mn: the source row is its Row.
    /// </summary>
    public class ghr : RepeaterEdits.Rows.RowEdit
    {
        private readonly int toIndex;

        public ghr(UJo.BJY data, int fromIndex, int toIndex, int column) : base(data, fromIndex, column, true)
        {
            this.toIndex = toIndex;
        }

        /// <summary>The index the row is moved from.</summary>
        public int OvMh()
        {
            return Row;
        }

        /// <summary>The index the row is moved to.</summary>
        public int HvMw()
        {
            return toIndex;
        }

        public override void Commit()
        {
            Data.MoveRow(Row, toIndex, isMajor);
            base.Commit();
        }

        public override void RollBack()
        {
            Data.MoveRow(toIndex, Row, isMajor);
            base.RollBack();
        }
    }
}
