/*
 * Same field order as WindowClassEx, but the procedure and both names are raw IntPtr values, so
 * the caller supplies the procedure address and allocates the strings.
 */
using System;

namespace Interop.Native
{
	public struct WindowClassExRaw
	{
		public uint Size;

		public Quaratia.Win32Wrapper.User32.WindowClassStyles Style;

		public IntPtr WindowProc;

		public int ClassExtra;

		public int WindowExtra;

		public IntPtr Instance;

		public IntPtr Icon;

		public IntPtr Cursor;

		public IntPtr Background;

		public IntPtr MenuName;

		public IntPtr ClassName;

		public IntPtr SmallIcon;
	}
}
