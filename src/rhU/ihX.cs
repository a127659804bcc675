using System;
using MelsaVanLib.Edits;

namespace rhU
{
    /// <summary>
    /// Base of the data grid's edits on one row of a repeater data table (build C; build B's
    /// Bco.Cc8): the row and column are fixed at construction, and the flag given to the
    /// constructor says whether the table tells its listeners about the change.
    /// </summary>
    public abstract class ihX : CommandEditBase, VhG.ph8
    {
        private readonly UJo.BJY data;
        private readonly int row;
        private readonly int column;
        private readonly bool notify;
        /// <summary>Whether the grid selects the row again once the edit has run (Svhm).</summary>
        private bool selectAfter;

        protected ihX(UJo.BJY data, int row, int column, bool notify = true)
        {
            this.data = data;
            this.row = row;
            this.column = column;
            this.notify = notify;
        }

        public UJo.BJY Data => data;

        public int Row => row;

        public int Column => column;

        protected bool Notify => notify;

        public bool Svhm()
        {
            return selectAfter;
        }

        public void cvhW(bool value)
        {
            selectAfter = value;
        }

        protected void InsertRow()
        {
            Data.STjj(Row, notify);
        }

        protected void DeleteRow()
        {
            Data.DeleteRow(Row, notify);
        }
    }
}
