using System.Buffers;
using System.Collections.Concurrent;
using SharpDX;
using SharpDX.WIC;

namespace AxEngine.Design.Modules.Views
{
    /// <summary>
    /// Holds the imaging factory shared by graphics export.
    /// </summary>
    public class WpfGraphicsBundle
    {
        /// <summary>
        /// Parameterless constructor.
        /// Initializes Imaging Factory.
        /// </summary>
        public WpfGraphicsBundle()
        {
            // The factory is created once per bundle, so every export that shares this bundle
            // reuses the same imaging factory instead of building its own.
            imagingFactory = new ImagingFactory();
        }

        private readonly ImagingFactory imagingFactory;

        /// <summary>
        /// Imaging Factory.
        /// </summary>
        public ImagingFactory ImagingFactory
        {
            get
            {
                return imagingFactory;
            }
        }

        /// <summary>
        /// Build B's name for ImagingFactory (its callers reach the bundle through urTp.SrTM.lIIe()).
        /// </summary>
        public ImagingFactory DISt()
        {
            return imagingFactory;
        }
    }
}
