/*
 * Sets one cell to a new value and can put back what it held before. The constructor captures the
 * old value up front. Commit passes the new value with the old one to X1dT, and vLCy passes the
 * old value with the new one, each before the base call.
 */
using RepeaterValues;
using RIkh;

namespace L1d7
{
    public class E1dk : t1dH.n1d9
    {
        private readonly int row;
        private readonly int column;
        private readonly CellValue oldValue;
        private readonly CellValue newValue;

        public int Row => row;
        public int Column => column;

        public CellValue c1d6()
        {
            return oldValue;
        }

        public CellValue x1d5()
        {
            return newValue;
        }

        public E1dk(WIkm data, int row, int column, CellValue value, WIkm context, WIkm owner, bool refresh = true) : base(data, refresh)
        {
            this.row = row;
            this.column = column;
            newValue = value;

            // Row -1 takes the old value from the Name of Data.AIkC(column), or WIkm.mI75 when
            // that is null, and returns before the empty-value substitution below.
            if (row == -1)
            {
                var cc = Data.AIkC(column);
                CellValue np;
                if (cc == null)
                {
                    np = WIkm.mI75;
                }
                else
                {
                    np = WIkm.II7A(cc.Name);
                }
                oldValue = np;
                return;
            }

            oldValue = Data.II7T(row, column);

            // An empty old value is replaced with WIkm.mI75, or with a PI7L-wrapped empty
            // StringLiteral when a context is given, so vLCy restores that replacement instead.
            if (c1d6().IsEmpty())
            {
                CellValue nq;
                if (context == null)
                {
                    nq = WIkm.mI75;
                }
                else
                {
                    nq = WIkm.PI7L(new Quaratia.DocumentModel.Expressions.StringLiteral(data.FORD(), "", null, context, null));
                }
                oldValue = nq;
            }
        }

        public override void Commit()
        {
            SetValue(x1d5(), c1d6());

            base.Commit();
        }

        public override void vLCy()
        {
            SetValue(c1d6(), x1d5());

            base.vLCy();
        }

        private void SetValue(CellValue value, CellValue previous)
        {
            X1dT(value, previous, Row, Column, true);
        }
    }
}
