/*
 * Replaces a native window's procedure with the managed WindowProc. WindowProc wraps each message
 * in a WindowMessage and runs it through the overridable WndProc, whose default DefWndProc
 * forwards to the saved previous procedure. A handle is attached through eFyw and then subclassed
 * through UFyj; InitialWindowProc does both and takes ownership. Handler exceptions become
 * WindowProcException events.
 */
using System;
using System.Runtime.InteropServices;
using Quaratia.Win32Wrapper;
using NativeErrors;
using NativeMessages;
using Nrm9;
using ur0g;
using wrmD;

namespace NativeWindows
{
    public class SubclassedWindow : WrmI, Tr0S, XrmR, IDisposable
    {
        private nint originalWndProc;

        /// <summary>
        /// Kept in a field so the delegate stays reachable while native code holds the function
        /// pointer made from it; a collected delegate would leave that pointer dangling.
        /// </summary>
        private crBx.xrBb wndProcDelegate;

        private Or0P.Rr04 host;

        private bool ownsHandle;

        private bool isDisposed;

        public event Action Destroyed;

        public event Action Created;

        public event wr0v.kr0h UnhandledException;

        public static event wr0v.kr0h GlobalUnhandledException;

        public Or0P.Rr04 Host
        {
            get => host;
            private set => host = value;
        }

        public bool OwnsHandle
        {
            get => ownsHandle;
            protected set => ownsHandle = value;
        }

        public bool IsDisposed
        {
            get => isDisposed;
            protected set => isDisposed = value;
        }

        public virtual void Dispose()
        {
            Dispose(disposing: true);
        }

        void XrmR.eFyw(nint handle)
        {
            ((Tr0S)this).eFyw(handle, false);
        }

        void Tr0S.eFyw(nint handle, bool owns)
        {
            ThrowIfDisposed();
            OI8o(handle);
            OwnsHandle = owns;
        }

        /// <summary>
        /// Calls cFy8 and takes the current handle from EI8h, then clears the stored handle and
        /// ownership before returning that handle.
        /// </summary>
        nint XrmR.BFyE()
        {
            ((Tr0S)this).cFy8();
            nint result = EI8h();
            OI8o(IntPtr.Zero);
            OwnsHandle = false;
            return result;
        }

        void Tr0S.UFyj(nint wndProc)
        {
            // A zero argument means the previous procedure is read back with GWLP_WNDPROC; either
            // way it is saved for DefWndProc to forward to.
            nint previous = ((wndProc != IntPtr.Zero) ? wndProc : hI8l(User32.WindowLongFlags.GWLP_WNDPROC));
            originalWndProc = previous;
            wndProcDelegate = WindowProc;
            pI8u(User32.WindowLongFlags.GWLP_WNDPROC, Marshal.GetFunctionPointerForDelegate(wndProcDelegate));
            OnSubclassed();
        }

        void Tr0S.UFyj()
        {
            ((Tr0S)this).UFyj(IntPtr.Zero);
        }

        void Tr0S.TFy6(Or0P.Rr04 value)
        {
            Host = value;
        }

        protected void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(fraD.xraI.qESJ(567840));
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (IsDisposed)
            {
                return;
            }
            // An owned handle goes to jEcg; otherwise the window is only detached through BFyE.
            if (OwnsHandle)
            {
                XrBV.erBK.jEcg(EI8h());
            }
            else
            {
                ((XrmR)this).BFyE();
            }
            IsDisposed = true;
            GC.SuppressFinalize(this);
        }

        protected virtual void OnSubclassed()
        {
        }

        /// <summary>
        /// Attaches hwnd with ownership and installs the subclass with wndProc as the procedure to
        /// forward to, then handles this first message itself.
        /// </summary>
        internal nint InitialWindowProc(nint hwnd, uint msg, nint wndProc, nint lParam)
        {
            ((Tr0S)this).eFyw(hwnd, true);
            ((Tr0S)this).UFyj(wndProc);
            return WindowProc(hwnd, msg, (IntPtr)0, lParam);
        }

        protected virtual void WndProc(ref WindowMessage message)
        {
            DefWndProc(ref message);
        }

        protected virtual void DefWndProc(ref WindowMessage message)
        {
            message.SetResult(XrBV.erBK.tEc6(originalWndProc, message.Handle, (uint)message.Msg, message.WParam, message.LParam));
        }

        protected internal virtual nint WindowProc(nint hwnd, uint msg, nint wParam, nint lParam)
        {
            WindowMessage message = new WindowMessage
            {
                Msg = (User32.WM)(int)msg,
                WParam = wParam,
                LParam = lParam,
                Result = IntPtr.Zero,
                Handle = hwnd
            };
            nint result;
            // The exception filter runs HandleException before the stack unwinds. If no listener
            // marks the error handled, the filter is false and the exception propagates; otherwise
            // the message returns zero.
            try
            {
                WndProc(ref message);
                result = message.Result;
            }
            catch (Exception ex) when (HandleException(ex, this))
            {
                result = (nint)0;
            }
            finally
            {
                // In finally so Created and Destroyed still fire when a handler throws; clearing
                // OwnsHandle on WM_NCDESTROY makes a later Dispose take the BFyE path instead of
                // jEcg.
                if (message.Msg == User32.WM.CREATE)
                {
                    Created?.Invoke();
                }
                else if (message.Msg == User32.WM.NCDESTROY)
                {
                    Destroyed?.Invoke();
                    OwnsHandle = false;
                }
            }
            return result;
        }

        /// <summary>
        /// The window's own listeners run first, and the global event runs only if none of them set
        /// Handled; a null window reports only globally. A non-null argument of the wrong type
        /// throws InvalidCastException.
        /// </summary>
        public static bool HandleException(object exception, object window)
        {
            WindowProcException error = new WindowProcException((Exception)exception, (SubclassedWindow)window);
            if (window != null)
            {
                ((SubclassedWindow)window).UnhandledException?.Invoke(error);
            }
            if (!error.Handled)
            {
                GlobalUnhandledException?.Invoke(error);
            }
            return error.Handled;
        }
    }
}
