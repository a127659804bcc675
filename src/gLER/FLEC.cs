/*
 * Joins two 32-bit halves into one 64-bit value, with the high half shifted up 32 bits.
 */
namespace gLER
{
	public struct FLEC
	{
		public uint LowPart;
	
		public uint HighPart;
	
		public ulong Value
		{
			get
			{
				return ((ulong)HighPart << 32) | LowPart;
			}
		}
	}
}
