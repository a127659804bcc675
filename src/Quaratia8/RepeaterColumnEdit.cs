/*
 * Shared base for column insert and delete edits. It keeps a fixed column index and forwards it,
 * with the UpdateRepeater flag, to the data's v2Cm call (null third argument) or its DeleteColumn
 * call.
 */
namespace Quaratia8
{
    public abstract class RepeaterColumnEdit : RepeaterDataEdit
    {
        private readonly int column;

        public int Column
        {
            get { return column; }
        }

        protected RepeaterColumnEdit(OR9.TRR data, int column, bool updateRepeater = true) : base(data, updateRepeater)
        {
            this.column = column;
        }

        #region protected methods
        protected void InsertColumn()
        {
            Data.v2Cm(Column, UpdateRepeater, null);
        }

        protected void DeleteColumn()
        {
            Data.DeleteColumn(Column, UpdateRepeater);
        }
        #endregion
    }
}
