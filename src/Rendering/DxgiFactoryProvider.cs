/*
 * Holds a DXGI Factory2 that the constructor creates only when nrv1.Rrvc.UIga is true, and
 * otherwise GetFactory returns null.
 */
#pragma warning disable 1591

namespace Rendering
{
    using SharpDX.DXGI;

    public class DxgiFactoryProvider
    {
        private SharpDX.DXGI.Factory2 factory;
        [System.Runtime.CompilerServices.SpecialName]
        public SharpDX.DXGI.Factory2 GetFactory() { return factory; }
        [System.Runtime.CompilerServices.SpecialName]
        private void SetFactory(SharpDX.DXGI.Factory2 value) { factory = value; }

        public DxgiFactoryProvider()
        {
            _ = urTp.SrTM.wIIj().YIIH().FeatureLevel;
            if (nrv1.Rrvc.UIga)
            {
                // Passing false creates the factory without the debug flag.
                SetFactory(new SharpDX.DXGI.Factory2(false));
            }
        }
    }
}
