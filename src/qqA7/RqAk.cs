/*
 * Creates a single-threaded Direct2D factory without debug output when constructed. The factory is
 * exposed through OqAD, and its Factory1 interface, obtained by QueryInterface, through RqA6.
 */
using SharpDX.Direct2D1;

namespace qqA7
{
    public class RqAk
    {
        private Factory factory;
        public Factory OqAD()
        {
            return this.factory;
        }

        private void SetFactory(Factory value)
        {
            this.factory = value;
        }

        private readonly Factory1 factory1;
        public Factory1 RqA6()
        {
            return this.factory1;
        }

        public RqAk()
        {
            dLvA.DLvO.MTTr();
            this.factory = new Factory(FactoryType.SingleThreaded, DebugLevel.None);
            // IqA8 uses Factory1 to build a Direct2D device from a DXGI device. The plain factory
            // is used for window render targets.
            this.factory1 = this.OqAD().QueryInterface<Factory1>();
        }
    } // class RqAk
} // namespace qqA7
