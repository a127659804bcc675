/*
 * Callback signature for a window procedure that receives a handle, a message and two
 * pointer-sized parameters.
 */
using System;

using Quaratia.Win32Wrapper;
using static Quaratia.Win32Wrapper.User32;

namespace Prototyping.Native
{
	public delegate nint WindowProc(nint hwnd, uint msg, nint wParam, nint lParam);
}
