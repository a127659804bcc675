using System;
using System.Runtime.InteropServices;

namespace jxeJ
{
    /// <summary>
    /// Input method (IME) helpers for a window handle.
    /// </summary>
    public static class ixek
    {
        [DllImport("imm32", EntryPoint = "ImmAssociateContext")]
        private static extern IntPtr AssociateContext(IntPtr window, IntPtr context);

        [DllImport("imm32", EntryPoint = "ImmGetOpenStatus")]
        private static extern bool GetOpenStatus(IntPtr context);

        [DllImport("imm32", EntryPoint = "ImmSetOpenStatus")]
        private static extern bool SetOpenStatus(IntPtr context, bool open);

        /// <summary>
        /// Detaches the window's input context until the returned scope is disposed; disposing
        /// opens that context if it is closed and gives it back to the window. A window with no
        /// context gets nothing back.
        /// </summary>
        public static IDisposable mJRK(IntPtr window)
        {
            IntPtr context = AssociateContext(window, IntPtr.Zero);
            return new RUk.lUN(() =>
            {
                if (context == IntPtr.Zero)
                {
                    return;
                }
                if (!GetOpenStatus(context))
                {
                    SetOpenStatus(context, true);
                }
                AssociateContext(window, context);
            });
        }
    }
}
