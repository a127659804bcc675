using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Quaratia.Win32Wrapper.Windows;
using static Quaratia.Win32Wrapper.User32;

namespace bpp
{
    /// <summary>
    /// Build C's message handler of a frameless window's content: a left-button press on the
    /// window's non-client area (title bar, borders) is handed to the window, and the cursor shape
    /// follows that area. Build A's twin is UVmF.hVmL.
    /// </summary>
    public class tpW : IxiF.RxiJ
    {
        private const uint WM_SETCURSOR = 0x0020;
        private const uint WM_NCHITTEST = 0x0084;
        private const uint WM_NCLBUTTONDOWN = 0x00A1;
        private const int WM_MOUSEMOVE = 0x0200;

        [DllImport("user32.dll", EntryPoint = "SendMessageW")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        private readonly sxLR.dxL6 window;
        private bool overNonClientArea;

        public tpW(sxLR.dxL6 window)
        {
            this.window = window;
        }

        /// <summary>Only left-button presses are handed on; any other button is left unhandled.</summary>
        public override bool eCSz(CxiR.Nxi6 source, ref pxMi.cxMy message)
        {
            if (message.NJh8() == MouseButton.Left && message.RJhH())
            {
                return ForwardNonClientClick(Cursor.Position);
            }
            return base.eCSz(source, ref message);
        }

        public override bool QCMc(CxiR.Nxi6 source, ref wxMb.gxMR message)
        {
            UpdateCursor(Cursor.Position);
            return base.QCMc(source, ref message);
        }

        /// <summary>
        /// The window's hit test is asked with the screen position; a press on the frame or title bar
        /// is sent to the window as a non-client press, and a press in the client area or outside
        /// stays unhandled.
        /// </summary>
        private bool ForwardNonClientClick(Point screenPos)
        {
            IntPtr handle = window.Handle;
            IntPtr lParam = new IntPtr(MakeLParam(screenPos.X, screenPos.Y));
            HitTestResult hitTestResult = (HitTestResult)(int)SendMessage(handle, WM_NCHITTEST, IntPtr.Zero, lParam);
            if (hitTestResult == HitTestResult.HTNOWHERE || hitTestResult == HitTestResult.HTCLIENT)
            {
                return false;
            }
            oxKq.CxK7.JJJQ(handle, WM_NCLBUTTONDOWN, new IntPtr((int)hitTestResult), lParam);
            return true;
        }

        /// <summary>
        /// Over the frame the window is asked for the cursor of that area (WM_SETCURSOR with the
        /// hit-test code in the low word and the mouse message in the high word); over the client
        /// area only the first move after leaving the frame is sent, so the client cursor comes back.
        /// </summary>
        private void UpdateCursor(Point screenPos)
        {
            IntPtr handle = window.Handle;
            IntPtr lParam = new IntPtr(MakeLParam(screenPos.X, screenPos.Y));
            HitTestResult hitTestResult = (HitTestResult)(int)SendMessage(handle, WM_NCHITTEST, IntPtr.Zero, lParam);
            if (hitTestResult == HitTestResult.HTCLIENT && !overNonClientArea)
            {
                return;
            }
            SendMessage(handle, WM_SETCURSOR, handle, new IntPtr(MakeLParam((int)hitTestResult, WM_MOUSEMOVE)));
            overNonClientArea = hitTestResult != HitTestResult.HTCLIENT;
        }

        private static int MakeLParam(int low, int high)
        {
            return (high << 16) | (low & 0xFFFF);
        }
    }
}
