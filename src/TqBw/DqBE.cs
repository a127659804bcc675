/*
 * Creates one WIC ImagingFactory at construction and returns that same instance through IqBt for
 * as long as the holder lives.
 */
namespace TqBw
{
    using dLvA;
    using SharpDX.WIC;
    
    public class DqBE
    {
        
        private readonly ImagingFactory imagingFactory;
        
        public ImagingFactory IqBt()
        {
            return imagingFactory;
        }
        
        public DqBE()
        {
            DLvO.MTTr();
            this.imagingFactory = new ImagingFactory();
        }
    }
}
