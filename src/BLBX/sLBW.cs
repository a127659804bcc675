/*
 * Plain data pair of an unsigned code and a signed integer value.
 */
namespace BLBX
{
	using IxKf;
	using QL3m;
	
	public struct sLBW
	{
		public uint Code;
	
		public int Value;
	}
	
}
