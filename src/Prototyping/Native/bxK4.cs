/*
 * Hook callback signature with the same parameters as HookProc, but it returns a 32-bit int.
 */
using System;

using Quaratia.Win32Wrapper;
using static Quaratia.Win32Wrapper.User32;

namespace Prototyping.Native
{
	public delegate int Int32HookProc(int code, nint wParam, nint lParam);
}
