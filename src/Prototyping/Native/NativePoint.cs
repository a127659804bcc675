/*
 * Sequential pair of 32-bit integer coordinates for native calls.
 */
using System.Runtime.InteropServices;

using static Quaratia.Win32Wrapper.User32;

namespace Prototyping.Native
{
	[StructLayout(LayoutKind.Sequential)]
	public struct NativePoint
	{
		public int X;

		public int Y;
	}
}
