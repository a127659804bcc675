/*
 * Abstract base for edits that target one row. It keeps the row and column and gives subclasses
 * v1mw and DeleteRow, both of which act on Row with g1dt.
 */
using hUXG;
using RIkh;

namespace O1mE
{
    public abstract class b1mG : t1dH.n1d9
    {
        private readonly int row;
        private readonly int column;

        public int Row => row;
        public int Column => column;

        protected b1mG(WIkm data, int row, int column, bool refresh = true) : base(data, refresh)
        {
            this.row = row;
            this.column = column;
        }

        protected void v1mw()
        {
            Data.fI71(Row, g1dt);
        }

        protected void DeleteRow()
        {
            Data.DeleteRow(Row, g1dt);
        }
    }
}
