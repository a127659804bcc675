using MelsaVanLib.Edits;

namespace chl
{
    /// <summary>
    /// Moves one row of a repeater data table to another index; rollback moves it back. The
    /// column is the grid's current column, kept so the grid can select the moved cell again.
    /// </summary>
    public class ghr : CommandEditBase, VhG.ph8
    {
        private readonly UJo.BJY data;
        private readonly int fromIndex;
        private readonly int toIndex;
        private readonly int column;

        public ghr(UJo.BJY data, int fromIndex, int toIndex, int column)
        {
            this.data = data;
            this.fromIndex = fromIndex;
            this.toIndex = toIndex;
            this.column = column;
        }

        public UJo.BJY Data => data;

        public int Column => column;

        /// <summary>The index the row is moved from.</summary>
        public int OvMh()
        {
            return fromIndex;
        }

        /// <summary>The index the row is moved to.</summary>
        public int HvMw()
        {
            return toIndex;
        }

        public override void Commit()
        {
            Data.MoveRow(fromIndex, toIndex);
            base.Commit();
        }

        public override void RollBack()
        {
            Data.MoveRow(toIndex, fromIndex);
            base.RollBack();
        }
    }
}
