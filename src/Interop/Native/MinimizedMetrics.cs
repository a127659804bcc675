/*
 * Sequential minimized-window metrics; Size must hold the byte size of this struct before the
 * system call.
 */
using System.Runtime.InteropServices;
using static Quaratia.Win32Wrapper.User32;

namespace Interop.Native
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct MinimizedMetrics
	{
		public uint Size;

		public int Width;

		public int HorizontalGap;

		public int VerticalGap;

		public ArrangeFlags Arrange;
	}
}
