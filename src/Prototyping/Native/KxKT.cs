/*
 * Callback signature for a hook procedure that returns a pointer-sized value.
 */
using System;

using Quaratia.Win32Wrapper;
using static Quaratia.Win32Wrapper.User32;

namespace Prototyping.Native
{
	public delegate nint HookProc(int code, nint wParam, nint lParam);
}
