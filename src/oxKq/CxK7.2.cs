using System;
using System.Runtime.InteropServices;
using Quaratia.Win32Wrapper;

namespace oxKq
{
    /// <summary>
    /// The user32.dll imports of CxK7 that pass build C's own structures: rectangles (NxDD.OxDe),
    /// window placements, monitor information, messages, key state, the cursor point and window
    /// class information.
    /// </summary>
    public static partial class CxK7
    {
        /// <summary>GetWindowRect: the window's bounds in screen coordinates.</summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowRect", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool eJBb(IntPtr hWnd, out NxDD.OxDe rect);

        /// <summary>GetClientRect: the client area, with its top left at 0,0.</summary>
        [DllImport("user32.dll", EntryPoint = "GetClientRect", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool WJBD(IntPtr hWnd, out NxDD.OxDe rect);

        /// <summary>ValidateRect for one rectangle.</summary>
        [DllImport("user32.dll", EntryPoint = "ValidateRect")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool MJmX(IntPtr hWnd, ref NxDD.OxDe rect);

        /// <summary>InvalidateRect for one rectangle.</summary>
        [DllImport("user32.dll", EntryPoint = "InvalidateRect")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool yJmj(IntPtr hWnd, ref NxDD.OxDe rect, [MarshalAs(UnmanagedType.Bool)] bool erase);

        /// <summary>GetUpdateRect: false when there is nothing to paint.</summary>
        [DllImport("user32.dll", EntryPoint = "GetUpdateRect")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool dJW1(IntPtr hWnd, out NxDD.OxDe rect, [MarshalAs(UnmanagedType.Bool)] bool erase);

        /// <summary>AdjustWindowRectEx: grows the rectangle by the frame of the given styles.</summary>
        [DllImport("user32.dll", EntryPoint = "AdjustWindowRectEx", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool zJWs(ref NxDD.OxDe rect, User32.WindowStyles style, [MarshalAs(UnmanagedType.Bool)] bool menu, User32.WindowExStyles exStyle);

        /// <summary>DrawText: the height of the text drawn.</summary>
        [DllImport("user32.dll", EntryPoint = "DrawTextW", CharSet = CharSet.Unicode)]
        public static extern int eJmS(IntPtr hDC, string text, int count, ref NxDD.OxDe rect, uint format);

        /// <summary>GetWindowPlacement.</summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowPlacement", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool eJB6(IntPtr hWnd, out KxKU.lxKX placement);

        /// <summary>SetWindowPlacement.</summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowPlacement", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CJBY(IntPtr hWnd, ref KxKU.lxKX placement);

        /// <summary>GetWindowPlacement into the window wrapper's placement structure; nonzero on success.</summary>
        public static IntPtr gJmf(IntPtr hWnd, out oxKy.nxKb placement)
        {
            return GetPlacement(hWnd, out placement) ? new IntPtr(1) : IntPtr.Zero;
        }

        /// <summary>SetWindowPlacement from the window wrapper's placement structure.</summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowPlacement", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool oJm5(IntPtr hWnd, ref oxKy.nxKb placement);

        [DllImport("user32.dll", EntryPoint = "GetWindowPlacement", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetPlacement(IntPtr hWnd, out oxKy.nxKb placement);

        /// <summary>GetMonitorInfo: the size field of the structure must be set first.</summary>
        [DllImport("user32.dll", EntryPoint = "GetMonitorInfoW", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool zJWN(IntPtr hMonitor, ref KxKv.MxK2 info);

        /// <summary>GetKeyState: the state of the key when the current message was sent.</summary>
        [DllImport("user32.dll", EntryPoint = "GetKeyState")]
        public static extern hxKH.uxKd zJBJ(User32.VirtualKey key);

        /// <summary>GetCursorPos: the cursor in screen coordinates.</summary>
        [DllImport("user32.dll", EntryPoint = "GetCursorPos", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool FJBx(out cxDy.rxDb point);

        /// <summary>PeekMessage: true when a message was there (and, with PM_REMOVE, taken).</summary>
        [DllImport("user32.dll", EntryPoint = "PeekMessageW")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool xJJa(out UxKR.qxK6 message, IntPtr hWnd, uint filterMin, uint filterMax, uint remove);

        /// <summary>TranslateMessage.</summary>
        [DllImport("user32.dll", EntryPoint = "TranslateMessage")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool hJJg(ref UxKR.qxK6 message);

        /// <summary>DispatchMessage.</summary>
        [DllImport("user32.dll", EntryPoint = "DispatchMessageW")]
        public static extern IntPtr OJJi(ref UxKR.qxK6 message);

        /// <summary>GetClassInfoEx.</summary>
        [DllImport("user32.dll", EntryPoint = "GetClassInfoExW", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool wJJs(IntPtr hInstance, string className, out yxKK.ExKS info);
    }
}
