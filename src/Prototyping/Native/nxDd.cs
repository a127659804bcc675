/*
 * Two native-shaped records: a bitmap description, whose WidthBytes gives bytes per scan line and
 * Bits points to the pixels, and a window position with an insert-after handle, bounds and flags.
 */
using System;
using static Quaratia.Win32Wrapper.User32;

namespace Prototyping.Native
{
	public struct NativeBitmap
	{
		public int Type;

		public int Width;

		public int Height;

		public int WidthBytes;

		public ushort Planes;

		public ushort BitsPerPixel;

		public IntPtr Bits;
	}

	public struct WindowPosition
	{
		public IntPtr Hwnd;

		public IntPtr HwndInsertAfter;

		public int X;

		public int Y;

		public int Width;

		public int Height;

		public WindowPositionFlags Flags;
	}
}
