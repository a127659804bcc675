/*
 * Holds one Direct3D 11 device behind a public getter and private setter; the constructor ends by
 * calling VBu7.
 */
using SharpDX.Direct3D11;

namespace Quaratia.Platform.D2D
{
	public partial class D3DDeviceHost
	{
		private Device device;
		public Device GetDevice()
		{
			return device;
		}
		private void SetDevice(Device value)
		{
			device = value;
		}
		public D3DDeviceHost()
		{
			VxDz.txDm.oWct5B();
			VBu7();
		}
	}
}
