/*
 * Commit deletes the column and vLCy runs P1mr, mirroring R1mc, with the base-class step following
 * each call.
 */
using Quaratia.Components.Rendering;
using FuXR;
using iygO;
using wORE;

namespace u1my
{
    public class q1mI : h1mx.b1dz
    {
        public q1mI(RIkh.WIkm data, int column, bool refresh) : base(data, column, refresh)
        {
        }

        public override void Commit()
        {
            DeleteColumn();

            base.Commit();
        }

        public override void vLCy()
        {
            P1mr();

            base.vLCy();
        }
    }
}
