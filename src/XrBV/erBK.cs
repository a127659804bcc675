using System;
using System.Runtime.InteropServices;
using Quaratia.Win32Wrapper;

namespace XrBV
{
    /// <summary>
    /// Build B's user32.dll imports, passing build B's own structures: rectangles (XraB.ura0),
    /// messages (lrB4.TrBE), window placements (irB8), the cursor point (Wras.kraP), mouse
    /// tracking (erB3.HrBG) and input records (the readable NativeInput.Input). Build C's twin is oxKq.CxK7.
    /// </summary>
    public static class erBK
    {
        /// <summary>The state of one key as GetKeyState returns it: the high bit is set while the key is down.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct KeyState
        {
            private readonly short state;

            /// <summary>Whether the key is down.</summary>
            public bool DEqh()
            {
                return (state & 0x8000) != 0;
            }
        }

        /// <summary>ShowWindow.</summary>
        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool sEnZ(IntPtr hWnd, User32.ShowWindowCommands command);

        /// <summary>GetDpiForWindow: 0 when the window is not valid.</summary>
        [DllImport("user32.dll", EntryPoint = "GetDpiForWindow")]
        public static extern int MEcb(IntPtr hWnd);

        /// <summary>GetDpiForSystem.</summary>
        [DllImport("user32.dll", EntryPoint = "GetDpiForSystem")]
        public static extern int WEcN();

        /// <summary>GetUpdateRgn: copies the update region into the given region; returns its kind.</summary>
        [DllImport("user32.dll", EntryPoint = "GetUpdateRgn")]
        public static extern int lEcz(IntPtr hWnd, IntPtr region, [MarshalAs(UnmanagedType.Bool)] bool erase);

        /// <summary>GetUpdateRect: false when there is nothing to paint.</summary>
        [DllImport("user32.dll", EntryPoint = "GetUpdateRect")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool zEYL(IntPtr hWnd, out XraB.ura0 rect, [MarshalAs(UnmanagedType.Bool)] bool erase);

        /// <summary>InvalidateRect for one rectangle.</summary>
        [DllImport("user32.dll", EntryPoint = "InvalidateRect")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool kEYY(IntPtr hWnd, ref XraB.ura0 rect, [MarshalAs(UnmanagedType.Bool)] bool erase);

        /// <summary>GetWindowRect: the window's bounds in screen coordinates.</summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowRect", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool REnw(IntPtr hWnd, out XraB.ura0 rect);

        /// <summary>SetWindowPos.</summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowPos", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool BEn0(IntPtr hWnd, IntPtr insertAfter, int x, int y, int width, int height, User32.WindowPositionFlags flags);

        /// <summary>TrackMouseEvent: asks for WM_MOUSELEAVE (or hover) for the target window.</summary>
        [DllImport("user32.dll", EntryPoint = "TrackMouseEvent")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool oEn1(ref erB3.HrBG track);

        /// <summary>PeekMessage: true when a message was there (and, with PM_REMOVE, taken).</summary>
        [DllImport("user32.dll", EntryPoint = "PeekMessageW")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool uEcs(out lrB4.TrBE message, IntPtr hWnd, uint filterMin, uint filterMax, uint remove);

        /// <summary>GetMessage: above zero for a message, zero for WM_QUIT, below zero on error.</summary>
        [DllImport("user32.dll", EntryPoint = "GetMessageW")]
        public static extern int eEcm(out lrB4.TrBE message, IntPtr hWnd, uint filterMin, uint filterMax);

        /// <summary>TranslateMessage.</summary>
        [DllImport("user32.dll", EntryPoint = "TranslateMessage")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool QEc9(ref lrB4.TrBE message);

        /// <summary>DispatchMessage.</summary>
        [DllImport("user32.dll", EntryPoint = "DispatchMessageW")]
        public static extern IntPtr oEcx(ref lrB4.TrBE message);

        /// <summary>PostMessage: queues the message and returns at once.</summary>
        [DllImport("user32.dll", EntryPoint = "PostMessageW")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool YEco(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>CallWindowProc: hands the message to the window procedure given.</summary>
        [DllImport("user32.dll", EntryPoint = "CallWindowProcW")]
        public static extern IntPtr tEc6(IntPtr windowProc, IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>DestroyWindow.</summary>
        [DllImport("user32.dll", EntryPoint = "DestroyWindow", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool jEcg(IntPtr hWnd);

        /// <summary>GetDC; IntPtr.Zero gives the screen's device context.</summary>
        [DllImport("user32.dll", EntryPoint = "GetDC")]
        public static extern IntPtr oEYe(IntPtr hWnd);

        /// <summary>ReleaseDC.</summary>
        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        public static extern int VEYu(IntPtr hWnd, IntPtr hDC);

        /// <summary>SendInput: the number of inputs inserted.</summary>
        [DllImport("user32.dll", EntryPoint = "SendInput", SetLastError = true)]
        public static extern uint NEYG(uint count, NativeInput.Input[] inputs, int size);

        /// <summary>GetCaretBlinkTime, in milliseconds.</summary>
        [DllImport("user32.dll", EntryPoint = "GetCaretBlinkTime")]
        public static extern uint MEnK();

        /// <summary>GetKeyState: the state of the key when the current message was sent.</summary>
        [DllImport("user32.dll", EntryPoint = "GetKeyState")]
        public static extern KeyState fEny(User32.VirtualKey key);

        /// <summary>GetKeyboardLayout of the thread given (0: the calling thread).</summary>
        [DllImport("user32.dll", EntryPoint = "GetKeyboardLayout")]
        public static extern IntPtr nEYz(uint threadId);

        /// <summary>GetMessageTime: the time of the last message read, in milliseconds.</summary>
        [DllImport("user32.dll", EntryPoint = "GetMessageTime")]
        public static extern int uEcW();

        /// <summary>GetCursorPos: the cursor in screen coordinates.</summary>
        [DllImport("user32.dll", EntryPoint = "GetCursorPos", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IEn6(out Wras.kraP point);

        /// <summary>GetWindowPlacement; the length the call needs is filled in first.</summary>
        public static bool PEcG(IntPtr hWnd, out HrT4.irB8 placement)
        {
            placement = new HrT4.irB8 { Length = Marshal.SizeOf(typeof(HrT4.irB8)) };
            return GetPlacement(hWnd, ref placement);
        }

        [DllImport("user32.dll", EntryPoint = "GetWindowPlacement", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetPlacement(IntPtr hWnd, ref HrT4.irB8 placement);

        /// <summary>SetWindowPlacement.</summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowPlacement", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool UEc7(IntPtr hWnd, ref HrT4.irB8 placement);

        /// <summary>MonitorFromWindow.</summary>
        [DllImport("user32.dll", EntryPoint = "MonitorFromWindow")]
        public static extern IntPtr lEqt(IntPtr hWnd, User32.MonitorFlag flags);
    }
}
