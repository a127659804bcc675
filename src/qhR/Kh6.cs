using MelsaVanLib.Edits;

namespace qhR
{
    /// <summary>
    /// Base of the data grid's edits on one column of a repeater data table (build C): the column
    /// is fixed at construction, and the flag says whether the table tells its listeners.
    /// </summary>
    public abstract class Kh6 : CommandEditBase, VhG.ph8
    {
        private readonly UJo.BJY data;
        private readonly int column;
        private readonly bool notify;

        protected Kh6(UJo.BJY data, int column, bool notify = true)
        {
            this.data = data;
            this.column = column;
            this.notify = notify;
        }

        public UJo.BJY Data => data;

        public int Column => column;

        /// <summary>Inserts an unnamed column; the grid names it with a header edit.</summary>
        protected void InsertColumn()
        {
            Data.DTj5(Column, notify);
        }

        protected void DeleteColumn()
        {
            Data.DeleteColumn(Column, notify);
        }
    }
}
