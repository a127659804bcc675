/*
 * Commit runs v1mw on the row and vLCy runs DeleteRow, with the base-class step following each
 * call.
 */
using Quaratia.Platform;
using FuXR;
using RIkh;
using yKSR;
using zdWo;

namespace m1mQ
{
    public class X1mo : O1mE.b1mG
    {
        public X1mo(WIkm data, int row, int column, bool refresh = true) : base(data, row, column, refresh)
        {
        }

        public override void Commit()
        {
            v1mw();

            base.Commit();
        }

        public override void vLCy()
        {
            DeleteRow();

            base.vLCy();
        }
    }
}
