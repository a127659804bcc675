/*
 * Sequential pair of uints, First then Second.
 */
using System.Runtime.InteropServices;

namespace Interop.Native
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct UIntPair
	{
		public uint First;

		public uint Second;
	}
}
