/*
 * Sequential rectangle of four int edges in left, top, right, bottom order; NativeEntry embeds it.
 */
using System.Runtime.InteropServices;

namespace Interop.Native
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct IntRect
	{
		public int Left;

		public int Top;

		public int Right;

		public int Bottom;
	}
}
