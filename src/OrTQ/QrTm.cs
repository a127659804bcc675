/*
 * Creates the Direct2D factory pair: a single-threaded factory with no debug layer, plus its
 * Factory1 interface queried from it. qrT0 uses the first for window targets and the second for
 * swap-chain devices.
 */
namespace OrTQ
{
    public class QrTm
    {
        private SharpDX.Direct2D1.Factory factory;
        private readonly SharpDX.Direct2D1.Factory1 factory1;
        [System.Runtime.CompilerServices.SpecialName]
        public SharpDX.Direct2D1.Factory vIIS()
        {
            return factory;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private void SetFactory(SharpDX.Direct2D1.Factory value)
        {
            factory = value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public SharpDX.Direct2D1.Factory1 sIIJ()
        {
            return factory1;
        }
        public QrTm()
        {
            factory = new SharpDX.Direct2D1.Factory(SharpDX.Direct2D1.FactoryType.SingleThreaded,SharpDX.Direct2D1.DebugLevel.None);
            // Factory1 is the same factory object seen through another interface, so it can only
            // be queried after the factory line has run.
            factory1 = vIIS().QueryInterface<SharpDX.Direct2D1.Factory1>();
        }
    }
}
