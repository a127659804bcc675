/*
 * Hook callback; when code is negative, the hook passes the call on without processing it.
 */
using System;

namespace Interop.Native
{
	public delegate int HookProc(int code, IntPtr wParam, IntPtr lParam);
}
