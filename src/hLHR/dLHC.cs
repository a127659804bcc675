using System;
using System.Runtime.InteropServices;

using Quaratia.Win32Wrapper;

namespace hLHR
{
    /// <summary>
    /// Build A's imports from user32.dll: the message loop, window placement and rectangles,
    /// monitors, device contexts, key state, input and system parameters. The imports only run on
    /// Windows. The window and class "long pointer" calls pick the 64-bit entry points where the
    /// process is 64-bit, since 32-bit user32.dll has only the plain Get/SetWindowLong ones.
    /// </summary>
    public static class dLHC
    {
        /// <summary>
        /// GetMessage: blocks until a message arrives; 0 on WM_QUIT, -1 on error.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetMessage", SetLastError = true)]
        public static extern int sLbe(out global::Quaratia.Win32Wrapper.User32.MSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax);

        /// <summary>
        /// PeekMessage: true when a message was there (and, with PM_REMOVE, taken).
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PeekMessage")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool xLbf(out global::Quaratia.Win32Wrapper.User32.MSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg);

        /// <summary>
        /// TranslateMessage.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "TranslateMessage")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool RLbn(ref global::Quaratia.Win32Wrapper.User32.MSG lpMsg);

        /// <summary>
        /// DispatchMessage.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "DispatchMessage")]
        public static extern IntPtr yLbv(ref global::Quaratia.Win32Wrapper.User32.MSG lpMsg);

        /// <summary>
        /// PostQuitMessage: posts WM_QUIT with this exit code to the calling thread's queue.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostQuitMessage")]
        public static extern void wLb0(int nExitCode);

        /// <summary>
        /// SendMessage: returns the window procedure's result.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        public static extern IntPtr VLbS(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// PostMessage: queues the message and returns at once.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool KLbK(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// GetMessageTime: the time of the last message read, in milliseconds since start-up.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetMessageTime")]
        public static extern int zLb7();

        /// <summary>
        /// GetWindowRect: the window's bounds in screen coordinates.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowRect", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GLjD(IntPtr hWnd, out gLh9.lLhs lpRect);

        /// <summary>
        /// InvalidateRect: adds the rectangle to the window's update region.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "InvalidateRect")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool bLTq(IntPtr hWnd, ref gLh9.lLhs lpRect, [MarshalAs(UnmanagedType.Bool)] bool bErase);

        /// <summary>
        /// SetWindowPos.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowPos", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool hLbx(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, User32.WindowPositionFlags uFlags);

        /// <summary>
        /// GetWindowPlacement.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowPlacement", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool wLb1(IntPtr hWnd, out KLBE.YLBG lpwndpl);

        /// <summary>
        /// SetWindowPlacement.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowPlacement", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool zLby(IntPtr hWnd, ref KLBE.YLBG lpwndpl);

        /// <summary>
        /// AdjustWindowRectEx: grows the rectangle by the frame the styles give.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "AdjustWindowRectEx", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool hLTY(ref gLh9.lLhs lpRect, User32.WindowStyles dwStyle, [MarshalAs(UnmanagedType.Bool)] bool bMenu, User32.WindowExStyles dwExStyle);

        /// <summary>
        /// GetWindow: the window in the given relation (GW_*) to hWnd.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindow", SetLastError = true)]
        public static extern IntPtr yLj4(IntPtr hWnd, uint uCmd);

        /// <summary>
        /// GetWindow, for the related-window lookup (the same call under its second name).
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindow", SetLastError = true)]
        public static extern IntPtr OLj8(IntPtr hWnd, uint uCmd);

        /// <summary>
        /// MonitorFromWindow.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "MonitorFromWindow")]
        public static extern IntPtr ULTN(IntPtr hWnd, User32.MonitorFlag dwFlags);

        /// <summary>
        /// GetMonitorInfo: the caller sets the structure's size field first.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetMonitorInfo", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool pLjN(IntPtr hMonitor, ref DLYd.wLYt lpmi);

        /// <summary>
        /// GetDpiForWindow (Windows 10 1607 and later).
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetDpiForWindow")]
        public static extern int wLbp(IntPtr hWnd);

        /// <summary>
        /// GetDpiForSystem (Windows 10 1607 and later): the system DPI that window DPIs are
        /// scaled against.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetDpiForSystem")]
        public static extern uint uLbz();

        /// <summary>
        /// GetDC: the device context of the window's client area, or of the screen for a zero
        /// handle. It must be released with ReleaseDC.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetDC")]
        public static extern IntPtr aLTH(IntPtr hWnd);

        /// <summary>
        /// GetWindowDC: the device context of the whole window, or of the screen for a zero
        /// handle. It must be released with ReleaseDC.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowDC")]
        public static extern IntPtr qLTF(IntPtr hWnd);

        /// <summary>
        /// ReleaseDC.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        public static extern int rLTj(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// DrawText.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "DrawText", CharSet = CharSet.Auto)]
        public static extern int bLTc(IntPtr hDC, string lpchText, int cchText, ref gLh9.lLhs lprc, uint format);

        /// <summary>
        /// GetKeyState: the state of the key when the current message was sent.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetKeyState")]
        public static extern sLHn.RLHv OLjw(User32.VirtualKey nVirtKey);

        /// <summary>
        /// GetKeyboardLayout: the input locale of the thread (0 for the calling thread).
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetKeyboardLayout")]
        public static extern IntPtr iLjc(uint idThread);

        /// <summary>
        /// GetCaretBlinkTime: milliseconds between caret flashes; INFINITE when it does not blink.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetCaretBlinkTime")]
        public static extern uint uLju();

        /// <summary>
        /// GetCursorPos: the cursor position in screen coordinates.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetCursorPos", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool VLjQ(out dLmz.oLmp lpPoint);

        /// <summary>
        /// SendInput, with the inputs as an array.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendInput", SetLastError = true)]
        public static extern uint ALT1(uint nInputs, [MarshalAs(UnmanagedType.LPArray), In] NativeInput.Input[] pInputs, int cbSize);

        /// <summary>
        /// SendInput, with the inputs as a pinned buffer.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendInput", SetLastError = true)]
        public static extern uint MLTy(uint nInputs, IntPtr pInputs, int cbSize);

        /// <summary>
        /// SystemParametersInfo.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ULT9(uint uiAction, uint uiParam, IntPtr pvParam, User32.SystemParamtersInfoFlags fWinIni);

        /// <summary>
        /// MessageBox.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "MessageBox", CharSet = CharSet.Auto)]
        public static extern User32.MessageBoxResult dLTp(IntPtr hWnd, string text, string caption, uint type);

        /// <summary>
        /// LoadIcon, with the icon given as a resource ordinal handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "LoadIcon", CharSet = CharSet.Auto)]
        public static extern IntPtr kLHP(IntPtr hInstance, IntPtr lpIconName);

        /// <summary>
        /// LoadCursor, with the cursor given as a resource ordinal handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "LoadCursor", CharSet = CharSet.Auto)]
        public static extern IntPtr uLH4(IntPtr hInstance, IntPtr lpCursorName);

        /// <summary>
        /// GetClassInfoEx: false when no class of that name is registered for the instance.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetClassInfoEx", CharSet = CharSet.Auto, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool MLbY(IntPtr hInstance, string lpszClass, out eLi7.aLik lpwcx);

        /// <summary>
        /// GetWindowLongPtr (GetWindowLong in a 32-bit process).
        /// </summary>
        public static IntPtr CLbH(IntPtr hWnd, int nIndex)
        {
            return IntPtr.Size == 8 ? GetWindowLongPtr64(hWnd, nIndex) : new IntPtr(GetWindowLong32(hWnd, nIndex));
        }

        /// <summary>
        /// SetWindowLongPtr (SetWindowLong in a 32-bit process); returns the previous value.
        /// </summary>
        public static IntPtr cLbb(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            return IntPtr.Size == 8 ? SetWindowLongPtr64(hWnd, nIndex, dwNewLong) : new IntPtr(SetWindowLong32(hWnd, nIndex, dwNewLong.ToInt32()));
        }

        /// <summary>
        /// GetClassLongPtr (GetClassLong in a 32-bit process).
        /// </summary>
        public static IntPtr wLbG(IntPtr hWnd, int nIndex)
        {
            return IntPtr.Size == 8 ? GetClassLongPtr64(hWnd, nIndex) : new IntPtr(unchecked((int)GetClassLong32(hWnd, nIndex)));
        }

        /// <summary>
        /// SetClassLongPtr (SetClassLong in a 32-bit process); returns the previous value.
        /// </summary>
        public static IntPtr xLbt(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            return IntPtr.Size == 8 ? SetClassLongPtr64(hWnd, nIndex, dwNewLong) : new IntPtr(unchecked((int)SetClassLong32(hWnd, nIndex, dwNewLong.ToInt32())));
        }

        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr GetWindowLongPtr64(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "GetWindowLong", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetWindowLong32(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int SetWindowLong32(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", EntryPoint = "GetClassLongPtr", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr GetClassLongPtr64(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "GetClassLong", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint GetClassLong32(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetClassLongPtr", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr SetClassLongPtr64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetClassLong", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint SetClassLong32(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
