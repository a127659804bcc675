/*
 * Holds a DXGI Factory2 created without the debug flag, only when kxj2.Sxj9.TBsb is true;
 * otherwise Factory stays null.
 */
using SharpDX.DXGI;

namespace Rendering
{
    public class GraphicsFactory
    {
        public Factory2 Factory { get; private set; }

        public GraphicsFactory()
        {
            _ = OxLM.RxLi.zBJU().GetDevice().FeatureLevel;
            if (kxj2.Sxj9.TBsb)
            {
                Factory2 factory = new Factory2(false);
                this.Factory = factory;
            }
        }
    }
}
