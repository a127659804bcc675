/*
 * Mirrors the field order of the Win32 WNDCLASSEX structure, laid out sequentially with Unicode
 * strings.
 */
using System;
using System.Runtime.InteropServices;

namespace Interop.Native
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct WindowClassEx
	{
		/// <summary>
		/// Native code reads this as the structure's byte size, so it must be set first.
		/// </summary>
		public uint Size;

		public Quaratia.Win32Wrapper.User32.WindowClassStyles Style;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		public Prototyping.Native.WindowProc WindowProc;

		public int ClassExtra;

		public int WindowExtra;

		public IntPtr Instance;

		public IntPtr Icon;

		public IntPtr Cursor;

		public IntPtr Background;

		public string MenuName;

		public string ClassName;

		public IntPtr SmallIcon;
	}
}
