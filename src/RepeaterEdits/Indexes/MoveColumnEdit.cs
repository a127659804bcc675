/*
 * Moves a column by calling bTjn from the base Column to the stored destination, with the base
 * flag passed as isMajor; rollback swaps the two indices. Titles are always included.
 */
using RepeaterColumnEdits;
using UJo;

namespace RepeaterEdits.Indexes
{
    public class MoveColumnEdit : RepeaterColumnEdit
    {
        /// <summary>
        /// Destination index; the source index is the base class's Column.
        /// </summary>
        private readonly int column;
        public int NewColumn => column;
        public int OldColumn => Column;

        public MoveColumnEdit(BJY data, int columnIndex, int column) : base(data, columnIndex, true)
        {
            this.column = column;
        }

        public override void Commit()
        {
            Data.bTjn(OldColumn, NewColumn, isMajor);
            base.Commit();
        }

        public override void RollBack()
        {
            Data.bTjn(NewColumn, OldColumn, isMajor);
            base.RollBack();
        }
    }
}
