/*
 * Holds the shared Direct3D 11 device. The constructor's work is done entirely by DIIa, and YIIH
 * returns whatever device is stored.
 */
namespace urTa
{
    public partial class nrTZ
    {
        private SharpDX.Direct3D11.Device device;
        [System.Runtime.CompilerServices.SpecialName]
        public SharpDX.Direct3D11.Device YIIH()
        {
            return device;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private void SetDevice(SharpDX.Direct3D11.Device value)
        {
            device = value;
        }
        public nrTZ()
        {
            DIIa();
        }
    }
}
