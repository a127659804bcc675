using SharpDX.Direct3D;
using SharpDX.Direct3D11;

namespace MqM9
{
    public partial class mqMs
    {
        /// <summary>
        /// Makes the Direct3D 11 device on the hardware adapter, with BGRA support so Direct2D can
        /// draw on it; where no hardware device can be made, the WARP software rasterizer is used.
        /// </summary>
        private void KqMH()
        {
            try
            {
                SetDevice(new Device(DriverType.Hardware, DeviceCreationFlags.BgraSupport));
            }
            catch (SharpDX.SharpDXException)
            {
                SetDevice(new Device(DriverType.Warp, DeviceCreationFlags.BgraSupport));
            }
        }
    }
}
