/*
 * Fixes four yUir values at 1, 1, 12 and 15. On construction it hands a value from the host to the
 * shared OqLY service, so NqA3.QqAE must already have run.
 */
using gUig;

namespace vqAY
{
    public class HqAB : yUir
    {
        public override double aLpn() { return 1.0; }
        public override double ALpX() { return 1.0; }
        public override double CLp0() { return 12.0; }
        public override double PLpW() { return 15.0; }
        public HqAB(lUbR.LUbC host) : base(host)
        {
            dLvA.DLvO.MTTr();
            cqAG.NqA3.tqAn().XqLf(host.HL2Q().EL5X());
        }
    }
} // namespace vqAY
