using System;
using System.Runtime.InteropServices;

namespace Quaratia.Win32Wrapper
{
    /// <summary>
    /// The program's thin wrapper over user32.dll: the Win32 constants it passes and receives as
    /// enums (values as in WinUser.h), the MSG structure and the message-loop calls. The imports
    /// only run on Windows.
    /// </summary>
    public static partial class User32
    {
        /// <summary>
        /// Window messages (WM_*), without the WM_ prefix.
        /// </summary>
        public enum WM : uint
        {
            CREATE = 0x0001,
            DESTROY = 0x0002,
            MOVE = 0x0003,
            SIZE = 0x0005,
            ACTIVATE = 0x0006,
            SETFOCUS = 0x0007,
            KILLFOCUS = 0x0008,
            PAINT = 0x000F,
            CLOSE = 0x0010,
            QUIT = 0x0012,
            ERASEBKGND = 0x0014,
            SHOWWINDOW = 0x0018,
            ACTIVATEAPP = 0x001C,
            TIMECHANGE = 0x001E,
            MOUSEACTIVATE = 0x0021,
            GETMINMAXINFO = 0x0024,
            WINDOWPOSCHANGING = 0x0046,
            WINDOWPOSCHANGED = 0x0047,
            INPUTLANGCHANGE = 0x0051,
            CONTEXTMENU = 0x007B,
            DISPLAYCHANGE = 0x007E,
            NCDESTROY = 0x0082,
            NCCALCSIZE = 0x0083,
            NCHITTEST = 0x0084,
            NCPAINT = 0x0085,
            NCACTIVATE = 0x0086,
            KEYDOWN = 0x0100,
            KEYUP = 0x0101,
            CHAR = 0x0102,
            DEADCHAR = 0x0103,
            SYSKEYDOWN = 0x0104,
            SYSKEYUP = 0x0105,
            SYSCHAR = 0x0106,
            SYSDEADCHAR = 0x0107,
            IME_STARTCOMPOSITION = 0x010D,
            IME_ENDCOMPOSITION = 0x010E,
            IME_COMPOSITION = 0x010F,
            COMMAND = 0x0111,
            SYSCOMMAND = 0x0112,
            GESTURE = 0x0119,
            MENUCOMMAND = 0x0126,
            MOUSEMOVE = 0x0200,
            LBUTTONDOWN = 0x0201,
            LBUTTONUP = 0x0202,
            LBUTTONDBLCLK = 0x0203,
            RBUTTONDOWN = 0x0204,
            RBUTTONUP = 0x0205,
            RBUTTONDBLCLK = 0x0206,
            MBUTTONDOWN = 0x0207,
            MBUTTONUP = 0x0208,
            MBUTTONDBLCLK = 0x0209,
            MOUSEWHEEL = 0x020A,
            XBUTTONDOWN = 0x020B,
            XBUTTONUP = 0x020C,
            XBUTTONDBLCLK = 0x020D,
            MOUSEHWHEEL = 0x020E,
            CAPTURECHANGED = 0x0215,
            IME_SETCONTEXT = 0x0281,
            MOUSEHOVER = 0x02A1,
            MOUSELEAVE = 0x02A3,
            DPICHANGED = 0x02E0,
            HOTKEY = 0x0312,
            APPCOMMAND = 0x0319,
            DWMCOLORIZATIONCOLORCHANGED = 0x0320
        }

        /// <summary>
        /// WM_NCHITTEST results (HT*).
        /// </summary>
        public enum HitTestResult
        {
            HTNOWHERE = 0,
            HTCLIENT = 1,
            HTCAPTION = 2,
            HTLEFT = 10,
            HTRIGHT = 11,
            HTTOP = 12,
            HTTOPLEFT = 13,
            HTTOPRIGHT = 14,
            HTBOTTOM = 15,
            HTBOTTOMLEFT = 16,
            HTBOTTOMRIGHT = 17
        }

        /// <summary>
        /// Virtual-key codes (VK_*), without the VK_ prefix; letters are their ASCII capitals.
        /// </summary>
        public enum VirtualKey : ushort
        {
            BACK = 0x08,
            TAB = 0x09,
            RETURN = 0x0D,
            SHIFT = 0x10,
            CONTROL = 0x11,
            MENU = 0x12,
            END = 0x23,
            HOME = 0x24,
            LEFT = 0x25,
            UP = 0x26,
            RIGHT = 0x27,
            DOWN = 0x28,
            INSERT = 0x2D,
            DELETE = 0x2E,
            A = 0x41,
            C = 0x43,
            V = 0x56,
            X = 0x58,
            Y = 0x59,
            Z = 0x5A
        }

        /// <summary>
        /// Key and button state that mouse messages carry in wParam (MK_*).
        /// </summary>
        [Flags]
        public enum MouseInputKeyStateFlags
        {
            MK_LBUTTON = 0x0001,
            MK_RBUTTON = 0x0002,
            MK_SHIFT = 0x0004,
            MK_CONTROL = 0x0008,
            MK_MBUTTON = 0x0010,
            MK_XBUTTON1 = 0x0020,
            MK_XBUTTON2 = 0x0040
        }

        /// <summary>
        /// ShowWindow commands (SW_*); Hide and Show are the same values under plain names.
        /// </summary>
        public enum ShowWindowCommands
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_MAXIMIZE = 3,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            Hide = SW_HIDE,
            Show = SW_SHOW
        }

        /// <summary>
        /// Window styles (WS_*); Popup is WS_POPUP.
        /// </summary>
        [Flags]
        public enum WindowStyles : uint
        {
            WS_OVERLAPPED = 0x00000000,
            WS_MAXIMIZEBOX = 0x00010000,
            WS_GROUP = 0x00020000,
            WS_SIZEBOX = 0x00040000,
            WS_SYSMENU = 0x00080000,
            WS_DLGFRAME = 0x00400000,
            WS_BORDER = 0x00800000,
            WS_CLIPCHILDREN = 0x02000000,
            WS_CLIPSIBLINGS = 0x04000000,
            WS_VISIBLE = 0x10000000,
            WS_CHILD = 0x40000000,
            Popup = 0x80000000
        }

        /// <summary>
        /// Extended window styles (WS_EX_*).
        /// </summary>
        [Flags]
        public enum WindowExStyles : uint
        {
            WS_EX_LEFT = 0x00000000,
            WS_EX_WINDOWEDGE = 0x00000100,
            WS_EX_APPWINDOW = 0x00040000,
            WS_EX_NOREDIRECTIONBITMAP = 0x00200000
        }

        /// <summary>
        /// Window class styles (CS_*); the named forms are the same bits.
        /// </summary>
        [Flags]
        public enum WindowClassStyles : uint
        {
            CS_VREDRAW = 0x0001,
            CS_HREDRAW = 0x0002,
            CS_DBLCLKS = 0x0008,
            VRedraw = CS_VREDRAW,
            HRedraw = CS_HREDRAW,
            VerticalRedraw = CS_VREDRAW,
            HorizontalRedraw = CS_HREDRAW
        }

        /// <summary>
        /// SetWindowPos flags (SWP_*).
        /// </summary>
        [Flags]
        public enum WindowPositionFlags : uint
        {
            SWP_NOSIZE = 0x0001,
            SWP_NOMOVE = 0x0002,
            SWP_NOZORDER = 0x0004,
            SWP_NOACTIVATE = 0x0010,
            SWP_DRAWFRAME = 0x0020
        }

        /// <summary>
        /// GetWindowLong / SetWindowLong indices (GWL_*, GWLP_*).
        /// </summary>
        public enum WindowLongFlags
        {
            GWLP_WNDPROC = -4,
            GWL_STYLE = -16,
            GWL_EXSTYLE = -20
        }

        /// <summary>
        /// GetClassLong / SetClassLong indices (GCL_*).
        /// </summary>
        public enum ClassLongFlags
        {
            GCL_HBRBACKGROUND = -10
        }

        /// <summary>
        /// Special window handles for the z-order argument of SetWindowPos (HWND_*).
        /// </summary>
        public enum HwndZOrder
        {
        }

        /// <summary>
        /// GetWindow relationships (GW_*).
        /// </summary>
        public enum GetWindowFlag : uint
        {
        }

        /// <summary>
        /// MonitorFromWindow / MonitorFromPoint fallbacks (MONITOR_*).
        /// </summary>
        public enum MonitorFlag : uint
        {
            MONITOR_DEFAULTTONEAREST = 0x00000002
        }

        /// <summary>
        /// MONITORINFO flags.
        /// </summary>
        [Flags]
        public enum MonitorInfoFlag : uint
        {
        }

        /// <summary>
        /// PeekMessage removal options (PM_*).
        /// </summary>
        [Flags]
        public enum PeekMessageFlags : uint
        {
            PM_REMOVE = 0x0001
        }

        /// <summary>
        /// TrackMouseEvent requests (TME_*).
        /// </summary>
        [Flags]
        public enum TrackMouseEventFlags : uint
        {
            TME_LEAVE = 0x00000002
        }

        /// <summary>
        /// Kind of an INPUT record for SendInput (INPUT_*).
        /// </summary>
        public enum InputType : uint
        {
            INPUT_MOUSE = 0,
            INPUT_KEYBOARD = 1,
            INPUT_HARDWARE = 2
        }

        /// <summary>
        /// MOUSEINPUT flags (MOUSEEVENTF_*).
        /// </summary>
        [Flags]
        public enum MouseInputFlags : uint
        {
            MOUSEEVENTF_LEFTDOWN = 0x0002
        }

        /// <summary>
        /// KEYBDINPUT flags (KEYEVENTF_*).
        /// </summary>
        [Flags]
        public enum KeyboardInputFlags : uint
        {
            KEYEVENTF_EXTENDEDKEY = 0x0001,
            KEYEVENTF_KEYUP = 0x0002,
            KEYEVENTF_UNICODE = 0x0004,
            KEYEVENTF_SCANCODE = 0x0008
        }

        /// <summary>
        /// MessageBox options (MB_*).
        /// </summary>
        [Flags]
        public enum MessageBoxFlags : uint
        {
            MB_OK = 0x00000000,
            MB_ICONSTOP = 0x00000010,
            MB_ICONINFORMATION = 0x00000040,
            MB_SYSTEMMODAL = 0x00001000
        }

        /// <summary>
        /// The button a MessageBox was closed with (ID*).
        /// </summary>
        public enum MessageBoxResult
        {
        }

        /// <summary>
        /// Gesture identifiers of GESTUREINFO (GID_*).
        /// </summary>
        public enum GestureId : uint
        {
            GID_BEGIN = 1,
            GID_END = 2,
            GID_ZOOM = 3
        }

        /// <summary>
        /// GESTUREINFO flags (GF_*).
        /// </summary>
        [Flags]
        public enum GestureFlags : uint
        {
        }

        /// <summary>
        /// CURSORINFO flags (CURSOR_*).
        /// </summary>
        [Flags]
        public enum CursorInfoFlags : uint
        {
        }

        /// <summary>
        /// WINDOWPLACEMENT flags (WPF_*).
        /// </summary>
        [Flags]
        public enum WindowPlacementFlags : uint
        {
        }

        /// <summary>
        /// MINIMIZEDMETRICS arrangement (ARW_*).
        /// </summary>
        [Flags]
        public enum ArrangeFlags
        {
        }

        /// <summary>
        /// BLENDFUNCTION alpha format (AC_SRC_*), one byte.
        /// </summary>
        [Flags]
        public enum AlphaFormat : byte
        {
        }

        /// <summary>
        /// Accessibility states of title-bar and scroll-bar elements (STATE_SYSTEM_*).
        /// </summary>
        [Flags]
        public enum ElementSystemStates : uint
        {
        }

        /// <summary>
        /// Stock icons for LoadIcon (IDI_*).
        /// </summary>
        public enum SystemIcon
        {
        }

        /// <summary>
        /// Stock cursors for LoadCursor (IDC_*).
        /// </summary>
        public enum SystemCursor
        {
        }

        /// <summary>
        /// DrawText formats (DT_*).
        /// </summary>
        [Flags]
        public enum DrawTextFormatFlags : uint
        {
        }

        /// <summary>
        /// How SystemParametersInfo stores a change (SPIF_*).
        /// </summary>
        [Flags]
        public enum SystemParamtersInfoFlags : uint
        {
        }

        /// <summary>SystemParametersInfo actions on accessibility settings.</summary>
        public enum SystemParametersAccessibilityInfo : uint
        {
        }

        /// <summary>SystemParametersInfo actions on desktop settings.</summary>
        public enum SystemParametersDesktopInfo : uint
        {
        }

        /// <summary>SystemParametersInfo actions on icon settings.</summary>
        public enum SystemParametersIconInfo : uint
        {
        }

        /// <summary>SystemParametersInfo actions on input settings.</summary>
        public enum SystemParametersInputInfo : uint
        {
        }

        /// <summary>SystemParametersInfo actions on menu settings.</summary>
        public enum SystemParametersMenuInfo : uint
        {
        }

        /// <summary>SystemParametersInfo actions on power settings.</summary>
        public enum SystemParametersPowerInfo : uint
        {
        }

        /// <summary>SystemParametersInfo actions on screen-saver settings.</summary>
        public enum SystemParametersScreenSaverInfo : uint
        {
        }

        /// <summary>SystemParametersInfo actions on time-out settings.</summary>
        public enum SystemParametersTimeoutInfo : uint
        {
        }

        /// <summary>SystemParametersInfo actions on UI effects.</summary>
        public enum SystemParametersUiEffectsInfo : uint
        {
        }

        /// <summary>SystemParametersInfo actions on window settings.</summary>
        public enum SystemParametersWindowInfo : uint
        {
        }

        /// <summary>
        /// A queued message as GetMessage and PeekMessage return it (the Win32 MSG layout).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MSG
        {
            public IntPtr hwnd;
            public uint message;
            public IntPtr wParam;
            public IntPtr lParam;
            public uint time;
            public int ptX;
            public int ptY;
        }

        /// <summary>
        /// Blocks until a message arrives; returns 0 on WM_QUIT and -1 on error.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int GetMessage(out MSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax);

        /// <summary>
        /// Returns at once; true when a message was there (and, with PM_REMOVE, taken).
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PeekMessage(out MSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, PeekMessageFlags wRemoveMsg);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool TranslateMessage(ref MSG lpMsg);

        [DllImport("user32.dll")]
        public static extern IntPtr DispatchMessage(ref MSG lpMsg);

        /// <summary>
        /// Posts WM_QUIT with this exit code to the calling thread's queue.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern void PostQuitMessage(int nExitCode);

        /// <summary>
        /// Undocumented window-composition calls (blur behind and the like).
        /// </summary>
        public static class Experimental
        {
            /// <summary>
            /// ACCENT_POLICY states.
            /// </summary>
            public enum AccentState
            {
                ACCENT_ENABLE_BLURBEHIND = 3
            }

            /// <summary>
            /// ACCENT_POLICY flags.
            /// </summary>
            [Flags]
            public enum AccentFlags
            {
            }

            /// <summary>
            /// Attributes of SetWindowCompositionAttribute (WCA_*).
            /// </summary>
            public enum WindowCompositionAttributeType
            {
                WCA_ACCENT_POLICY = 19
            }
        }
    }
}
