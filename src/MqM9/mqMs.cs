/*
 * Holds a Direct3D 11 device that can be read through rqMT but set only privately. The constructor
 * calls MTTr and then KqMH.
 */
using SharpDX.Direct3D11;

namespace MqM9
{
    public partial class mqMs
    {
        private Device D3DDevice { get; set; }

        public Device rqMT()
        {
            return this.D3DDevice;
        }

        private void SetDevice(Device value)
        {
            this.D3DDevice = value;
        }

        public mqMs()
        {
            dLvA.DLvO.MTTr();
            this.KqMH();
        }
    } // class mqMs
} // namespace MqM9
