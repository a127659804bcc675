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

        private static OrTQ.QrTm direct2DFactory;

        private static Hx4M.WicFactory wicFactory;

        private static urTa.nrTZ device;

        private static Rendering.GraphicsFactory graphicsFactory;

        public static OxLJ.FontManager FBJz()
        {
            return fontManager ?? (fontManager = new OxLJ.FontManager());
        }

        public static OrTQ.QrTm TBJr()
        {
            return direct2DFactory ?? (direct2DFactory = new OrTQ.QrTm());
        }

        public static Hx4M.WicFactory aBuh()
        {
            return wicFactory ?? (wicFactory = new Hx4M.WicFactory());
        }

        /// <summary>
        /// The device comes before the DXGI factory, which reads the device when it is made.
        /// </summary>
        public static urTa.nrTZ zBJU()
        {
            return device ?? (device = new urTa.nrTZ());
        }

        public static Rendering.GraphicsFactory vBJA()
        {
            return graphicsFactory ?? (graphicsFactory = new Rendering.GraphicsFactory());
        }
    }
}
