/*
 * Called once per enumerated window; returning false stops the enumeration.
 */
using System;

namespace Interop.Native
{
	public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);
}
