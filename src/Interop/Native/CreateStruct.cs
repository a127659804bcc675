/*
 * Sequential window-creation record. Fields are marshaled in declared order, so Height precedes
 * Width and Y precedes X, and Name and ClassName stay raw pointers for the caller to read.
 */
using System;
using System.Runtime.InteropServices;

namespace Interop.Native
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct CreateStruct
	{
		public IntPtr CreateParams;

		public IntPtr Instance;

		public IntPtr Menu;

		public IntPtr Parent;

		public int Height;

		public int Width;

		public int Y;

		public int X;

		public Quaratia.Win32Wrapper.User32.WindowStyles Style;

		public IntPtr Name;

		public IntPtr ClassName;

		public Quaratia.Win32Wrapper.User32.WindowExStyles ExStyle;
	}
}
