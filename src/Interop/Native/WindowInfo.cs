/*
 * Window query record; Size must hold the struct's byte size. Window and Client receive the outer
 * and client areas, and WindowBordersX and WindowBordersY receive the border widths.
 */
using System.Runtime.InteropServices;
using static Quaratia.Win32Wrapper.User32;
using gLh9;

namespace Interop.Native
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct WindowInfo
	{
		public uint Size;

		public lLhs Window;

		public lLhs Client;

		public WindowStyles Style;

		public WindowExStyles ExStyle;

		public uint WindowStatus;

		public uint WindowBordersX;

		public uint WindowBordersY;

		public ushort WindowType;

		public ushort CreatorVersion;
	}
}
