/*
 * Sequential record of an int, an XLNi payload and IntRect bounds, in that order.
 */
using System.Runtime.InteropServices;
using BLNB;

namespace Interop.Native
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct NativeEntry
	{
		public int Value;

		public XLNi Data;

		public IntRect Bounds;
	}
}
