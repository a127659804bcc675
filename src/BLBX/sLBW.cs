/*
 * A plain value type that pairs an unsigned code with a signed integer value.
 */
namespace BLBX
{
	using gLYl;
	using QL3m;
	
	public struct sLBW
	{
		public uint Code;
	
		public int Value;
	}
	
}
