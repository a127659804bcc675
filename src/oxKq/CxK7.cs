using System;
using System.Runtime.InteropServices;
using System.Text;
using Quaratia.Win32Wrapper;

namespace oxKq
{
    /// <summary>
    /// Build C's imports from user32.dll (build A's are hLHR.dLHC): window text, position, show
    /// state, window and class values, device contexts, painting, mouse capture, monitors, input,
    /// messages and system parameters. They only run on Windows. The imports that pass build C's
    /// own structures (rectangles, placements, messages, key state) are in CxK7.2.cs.
    /// </summary>
    public static partial class CxK7
    {
        /// <summary>SetWindowText.</summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowTextW", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool pJBN(IntPtr hWnd, string text);

        /// <summary>GetWindowTextLength: the length in characters, without the terminator.</summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowTextLengthW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int iJBc(IntPtr hWnd);

        /// <summary>GetWindowText: the number of characters copied, 0 on failure.</summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowTextW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int AJBe(IntPtr hWnd, StringBuilder text, int maxCount);

        /// <summary>SetWindowPos: size, position and Z order in one call.</summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowPos", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SJB5(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, User32.WindowPositionFlags flags);

        /// <summary>IsWindowVisible.</summary>
        [DllImport("user32.dll", EntryPoint = "IsWindowVisible")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool TJWb(IntPtr hWnd);

        /// <summary>IsWindowEnabled.</summary>
        [DllImport("user32.dll", EntryPoint = "IsWindowEnabled")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool HJWn(IntPtr hWnd);

        /// <summary>ShowWindow: true when the window was visible before.</summary>
        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool FJBl(IntPtr hWnd, User32.ShowWindowCommands command);

        /// <summary>DestroyWindow.</summary>
        [DllImport("user32.dll", EntryPoint = "DestroyWindow", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool XJBX(IntPtr hWnd);

        /// <summary>GetWindow (the window in the given relation to hWnd).</summary>
        [DllImport("user32.dll", EntryPoint = "GetWindow", SetLastError = true)]
        public static extern IntPtr NJB9(IntPtr hWnd, uint relation);

        /// <summary>GetWindow, the second import of the same call.</summary>
        [DllImport("user32.dll", EntryPoint = "GetWindow", SetLastError = true)]
        public static extern IntPtr RJBH(IntPtr hWnd, uint relation);

        /// <summary>GetDC: the client-area device context; for a null window, the screen's.</summary>
        [DllImport("user32.dll", EntryPoint = "GetDC")]
        public static extern IntPtr lJmz(IntPtr hWnd);

        /// <summary>GetWindowDC: the whole-window device context; for a null window, the screen's.</summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowDC")]
        public static extern IntPtr iJWh(IntPtr hWnd);

        /// <summary>ReleaseDC: true when the device context was released.</summary>
        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool kJWy(IntPtr hWnd, IntPtr hDC);

        /// <summary>ValidateRect with no rectangle: the whole client area is validated.</summary>
        [DllImport("user32.dll", EntryPoint = "ValidateRect")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool xJmA(IntPtr hWnd, IntPtr rect);

        /// <summary>InvalidateRect with no rectangle: the whole client area is invalidated.</summary>
        [DllImport("user32.dll", EntryPoint = "InvalidateRect")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool QJmL(IntPtr hWnd, IntPtr rect, [MarshalAs(UnmanagedType.Bool)] bool erase);

        /// <summary>GetUpdateRgn: copies the update region into the given region; returns its kind.</summary>
        [DllImport("user32.dll", EntryPoint = "GetUpdateRgn")]
        public static extern int uJJS(IntPtr hWnd, IntPtr hRgn, [MarshalAs(UnmanagedType.Bool)] bool erase);

        /// <summary>GetCapture: the window that has the mouse capture, or zero.</summary>
        [DllImport("user32.dll", EntryPoint = "GetCapture")]
        public static extern IntPtr VJW6();

        /// <summary>SetCapture: returns the window that had the capture before.</summary>
        [DllImport("user32.dll", EntryPoint = "SetCapture")]
        public static extern IntPtr hJWY(IntPtr hWnd);

        /// <summary>ReleaseCapture.</summary>
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool cJWU();

        /// <summary>MonitorFromWindow.</summary>
        [DllImport("user32.dll", EntryPoint = "MonitorFromWindow")]
        public static extern IntPtr AJmN(IntPtr hWnd, User32.MonitorFlag flags);

        /// <summary>GetDpiForWindow: 0 when the window is not valid.</summary>
        [DllImport("user32.dll", EntryPoint = "GetDpiForWindow")]
        public static extern int fJJ2(IntPtr hWnd);

        /// <summary>GetDpiForSystem.</summary>
        [DllImport("user32.dll", EntryPoint = "GetDpiForSystem")]
        public static extern uint sJJf();

        /// <summary>LoadIcon (the name may be a resource ordinal in an IntPtr).</summary>
        [DllImport("user32.dll", EntryPoint = "LoadIconW", CharSet = CharSet.Unicode)]
        public static extern IntPtr XJm8(IntPtr hInstance, IntPtr iconName);

        /// <summary>LoadCursor (the name may be a resource ordinal in an IntPtr).</summary>
        [DllImport("user32.dll", EntryPoint = "LoadCursorW", CharSet = CharSet.Unicode)]
        public static extern IntPtr oJm9(IntPtr hInstance, IntPtr cursorName);

        /// <summary>SystemParametersInfo.</summary>
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfoW", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool rJWt(uint action, uint param, IntPtr pvParam, User32.SystemParamtersInfoFlags winIni);

        /// <summary>MessageBox.</summary>
        [DllImport("user32.dll", EntryPoint = "MessageBoxW", CharSet = CharSet.Unicode)]
        public static extern User32.MessageBoxResult EJW2(IntPtr hWnd, string text, string caption, uint type);

        /// <summary>SendInput: the number of inputs inserted.</summary>
        [DllImport("user32.dll", EntryPoint = "SendInput", SetLastError = true)]
        public static extern uint fJmY(uint count, IntPtr inputs, int size);

        /// <summary>TrackMouseEvent: asks for WM_MOUSELEAVE (or hover) for the target window.</summary>
        [DllImport("user32.dll", EntryPoint = "TrackMouseEvent")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PJBM(ref vxKV.TrackMouseEventData track);

        /// <summary>PostMessage: queues the message and returns at once.</summary>
        [DllImport("user32.dll", EntryPoint = "PostMessageW")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool JJJQ(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>PostQuitMessage: posts WM_QUIT with this exit code.</summary>
        [DllImport("user32.dll", EntryPoint = "PostQuitMessage")]
        public static extern void JJJk(int exitCode);

        /// <summary>GetMessageTime: the time of the last message read, in milliseconds.</summary>
        [DllImport("user32.dll", EntryPoint = "GetMessageTime")]
        public static extern int sJJC();

        /// <summary>GetWindowLongPtr (GetWindowLong in a 32-bit process).</summary>
        public static IntPtr KJJh(IntPtr hWnd, int index)
        {
            return IntPtr.Size == 8 ? GetWindowLongPtr64(hWnd, index) : new IntPtr(GetWindowLong32(hWnd, index));
        }

        /// <summary>SetWindowLongPtr (SetWindowLong in a 32-bit process); returns the previous value.</summary>
        public static IntPtr JJJT(IntPtr hWnd, int index, IntPtr value)
        {
            return IntPtr.Size == 8 ? SetWindowLongPtr64(hWnd, index, value) : new IntPtr(SetWindowLong32(hWnd, index, value.ToInt32()));
        }

        /// <summary>GetClassLongPtr (GetClassLong in a 32-bit process).</summary>
        public static IntPtr WJJW(IntPtr hWnd, int index)
        {
            return IntPtr.Size == 8 ? GetClassLongPtr64(hWnd, index) : new IntPtr(unchecked((int)GetClassLong32(hWnd, index)));
        }

        /// <summary>SetClassLongPtr (SetClassLong in a 32-bit process); returns the previous value.</summary>
        public static IntPtr QJJu(IntPtr hWnd, int index, IntPtr value)
        {
            return IntPtr.Size == 8 ? SetClassLongPtr64(hWnd, index, value) : new IntPtr(unchecked((int)SetClassLong32(hWnd, index, value.ToInt32())));
        }

        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtrW", SetLastError = true)]
        private static extern IntPtr GetWindowLongPtr64(IntPtr hWnd, int index);

        [DllImport("user32.dll", EntryPoint = "GetWindowLongW", SetLastError = true)]
        private static extern int GetWindowLong32(IntPtr hWnd, int index);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtrW", SetLastError = true)]
        private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int index, IntPtr value);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongW", SetLastError = true)]
        private static extern int SetWindowLong32(IntPtr hWnd, int index, int value);

        [DllImport("user32.dll", EntryPoint = "GetClassLongPtrW", SetLastError = true)]
        private static extern IntPtr GetClassLongPtr64(IntPtr hWnd, int index);

        [DllImport("user32.dll", EntryPoint = "GetClassLongW", SetLastError = true)]
        private static extern uint GetClassLong32(IntPtr hWnd, int index);

        [DllImport("user32.dll", EntryPoint = "SetClassLongPtrW", SetLastError = true)]
        private static extern IntPtr SetClassLongPtr64(IntPtr hWnd, int index, IntPtr value);

        [DllImport("user32.dll", EntryPoint = "SetClassLongW", SetLastError = true)]
        private static extern uint SetClassLong32(IntPtr hWnd, int index, int value);
    }
}
