using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WxMW
{
    /// <summary>
    /// A WM_GESTURE message as the window framework hands it on (build C). lParam is the gesture
    /// info handle.
    /// </summary>
    public struct GxMD
    {
        internal Message m;

        internal GxMD(Message message)
        {
            m = message;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetGestureInfo(nint gestureInfo, ref IxKf.lxKO info);

        /// <summary>
        /// Fills the gesture info from the message's handle; the size field is set first, as
        /// GetGestureInfo requires.
        /// </summary>
        public bool mJMk(ref IxKf.lxKO info)
        {
            info.Size = Marshal.SizeOf(typeof(IxKf.lxKO));
            return GetGestureInfo(m.LParam, ref info);
        }
    }
}
