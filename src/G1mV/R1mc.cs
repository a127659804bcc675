/*
 * Commit runs P1mr for the column and vLCy runs DeleteColumn, mirroring q1mI, with the base-class
 * step following each call.
 */
using Quaratia.Platform;
using FuXR;
using hUXG;
using iygO;
using wORE;

namespace G1mV
{
    public class R1mc : h1mx.b1dz
    {
        public R1mc(RIkh.WIkm data, int column, bool refresh = true) : base(data, column, refresh)
        {
        }

        public override void Commit()
        {
            P1mr();

            base.Commit();
        }

        public override void vLCy()
        {
            DeleteColumn();

            base.vLCy();
        }
    }
}
