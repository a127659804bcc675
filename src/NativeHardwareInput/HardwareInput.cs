/*
 * Holds a message plus a parameter split into two 16-bit halves; GetParam rejoins them, e.g. high
 * 0x0002 and low 0x0001 give 0x00020001.
 */
namespace NativeHardwareInput
{
	public struct HardwareInput
	{
		public uint GetParam()
		{
			return (uint)this.ParamHigh << 16 | this.ParamLow;
		}

		public void SetParam(uint value)
		{
			this.ParamLow = (ushort)value;
			this.ParamHigh = (ushort)(value >> 16);
		}

		public uint Message;

		/// <summary>
		/// Low-order short
		/// </summary>
		public ushort ParamLow;

		/// <summary>
		/// High-order short
		/// </summary>
		public ushort ParamHigh;
	}
}
