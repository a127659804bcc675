namespace OxLM
{
    /// <summary>
    /// The shared graphics objects of build C, each made on first use and kept for the process:
    /// the DirectWrite font manager, the Direct2D factory, the WIC imaging factory, the Direct3D
    /// device and the DXGI factory.
    /// </summary>
    public static class RxLi
    {
        private static OxLJ.FontManager fontManager;

        private static Quaratia.Platform.D2D.D2DFactories direct2DFactory;

        private static Hx4M.WicFactory wicFactory;

        private static Quaratia.Platform.D2D.D3DDeviceHost device;

        private static Rendering.GraphicsFactory graphicsFactory;

        public static OxLJ.FontManager FBJz()
        {
            return fontManager ?? (fontManager = new OxLJ.FontManager());
        }

        public static Quaratia.Platform.D2D.D2DFactories TBJr()
        {
            return direct2DFactory ?? (direct2DFactory = new Quaratia.Platform.D2D.D2DFactories());
        }

        public static Hx4M.WicFactory aBuh()
        {
            return wicFactory ?? (wicFactory = new Hx4M.WicFactory());
        }

        /// <summary>
        /// The device comes before the DXGI factory, which reads the device when it is made.
        /// </summary>
        public static Quaratia.Platform.D2D.D3DDeviceHost zBJU()
        {
            return device ?? (device = new Quaratia.Platform.D2D.D3DDeviceHost());
        }

        public static Rendering.GraphicsFactory vBJA()
        {
            return graphicsFactory ?? (graphicsFactory = new Rendering.GraphicsFactory());
        }
    }
}
