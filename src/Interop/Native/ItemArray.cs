/*
 * Unsafe struct that pairs a BLYF header with a raw sLYg pointer, which the garbage collector does
 * not track.
 */
using ALYs;
using kLYN;

namespace Interop.Native
{
	public struct ItemArray
	{
		public BLYF Header;

		public unsafe sLYg* Items;
	}
}
