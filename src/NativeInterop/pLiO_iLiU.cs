/*
 * Defines the Win32 hook callback shape: a code plus wParam and lParam, returning a pointer-sized
 * result.
 */
using System;

namespace NativeInterop {
    public delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);
}
