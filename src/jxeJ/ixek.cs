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

        [DllImport("imm32", EntryPoint = "ImmGetContext")]
        private static extern IntPtr GetContext(IntPtr window);

        [DllImport("imm32", EntryPoint = "ImmReleaseContext")]
        private static extern bool ReleaseContext(IntPtr window, IntPtr context);

        /// <summary>
        /// Whether the input method of the window is open; the window's input context is given
        /// out (zero when it has none, and then the result is false). With close set, an open
        /// input method is closed, so the caller can open it again with bJRE.
        /// </summary>
        public static bool SJRG(IntPtr window, out IntPtr context, bool close)
        {
            context = GetContext(window);
            if (context == IntPtr.Zero)
            {
                return false;
            }
            bool open = GetOpenStatus(context);
            if (open && close)
            {
                SetOpenStatus(context, false);
            }
            ReleaseContext(window, context);
            return open;
        }

        /// <summary>Opens or closes the input method of the window; a window with no input context is left alone.</summary>
        public static void bJRE(IntPtr window, bool open)
        {
            IntPtr context = GetContext(window);
            if (context == IntPtr.Zero)
            {
                return;
            }
            SetOpenStatus(context, open);
            ReleaseContext(window, context);
        }

        /// <summary>
        /// Detaches the window's input context until the returned scope is disposed; disposing
        /// opens that context if it is closed and gives it back to the window. A window with no
        /// context gets nothing back.
        /// </summary>
        public static IDisposable mJRK(IntPtr window)
        {
            IntPtr context = AssociateContext(window, IntPtr.Zero);
            return new Disposables.DisposableAction(() =>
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
