using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Quaratia.Win32Wrapper;

namespace CxiR
{
    /// <summary>
    /// A native window that turns its messages into typed messages (build C). Each message goes
    /// first to the window's handlers, then, unless one handled it, to the matching virtual
    /// method. The base methods do the default processing, so an override that does not call
    /// base has handled the message. The window procedure runs through Windows Forms, so the
    /// dispatch also works under Mono.
    /// </summary>
    public class Nxi6 : Kxic.XxiB, IDisposable
    {
        private readonly Hook hook;
        private Qxik.VxiN classHandler;
        private readonly List<Qxik.VxiN> observers = new List<Qxik.VxiN>();

        public Nxi6()
        {
            hook = new Hook(this);
        }

        [DllImport("user32.dll")]
        private static extern nint SetFocus(nint window);

        /// <summary>
        /// An extra handler, asked before the one given at creation.
        /// </summary>
        public Qxik.VxiN MBL9 { get; set; }

        /// <summary>
        /// The added handlers, in the order they were added (the live list), as build B's
        /// HrmE.pICV and A's mLc2.rLVy give them.
        /// </summary>
        public IEnumerable<Qxik.VxiN> MBL8()
        {
            return observers;
        }

        /// <summary>
        /// The handlers in the order they are asked: the extra handler, the added ones from the
        /// last added to the first, so a later one can take a message before an earlier one, and
        /// the one given at creation.
        /// </summary>
        private IEnumerable<Qxik.VxiN> Handlers()
        {
            if (MBL9 != null)
                yield return MBL9;
            for (var i = observers.Count - 1; i >= 0; i--)
                yield return observers[i];
            if (classHandler != null)
                yield return classHandler;
        }

        /// <summary>
        /// Adds a handler (an element embedded in the window). With an index it is put at that
        /// place in the list, which throws outside the list; without one it is added last and so
        /// is asked first. Adding the same handler twice adds it twice.
        /// </summary>
        public void OBLb(Qxik.VxiN handler, int? index = null)
        {
            if (index.HasValue)
                observers.Insert(index.Value, handler);
            else
                observers.Add(handler);
        }

        /// <summary>
        /// Removes the first registration of the handler; one not added is ignored.
        /// </summary>
        public void BBLD(Qxik.VxiN handler)
        {
            observers.Remove(handler);
        }

        internal void CreateHandle(CreateParams createParams, Qxik.VxiN handler)
        {
            classHandler = handler;
            hook.CreateHandle(createParams);
            KBzQ(hook.Handle);
        }

        /// <summary>
        /// Gives the keyboard focus to this window.
        /// </summary>
        public void qBzg()
        {
            SetFocus(VBzK());
        }

        private bool Handled(Func<Qxik.VxiN, bool> handle)
        {
            foreach (var handler in Handlers())
            {
                if (handle(handler))
                    return true;
            }

            return false;
        }

        private void WndProc(ref Message m)
        {
            var raw = new zxSj.SxSC { mJvy = m.HWnd, kJvT = (User32.WM) m.Msg, GJv0 = m.WParam, wJvv = m.LParam };
            if (Handled(h => h.LCHH(this, ref raw)))
            {
                m.Result = raw.qJvs;
                return;
            }

            switch ((User32.WM) m.Msg)
            {
            case User32.WM.SIZE:
            {
                var a = new ExiO.fxi0(m);
                if (!Handled(h => h.ACdy(this, ref a)))
                    ACdy(ref a);
                m.Result = a.m.Result;
                return;
            }
            case User32.WM.PAINT:
            {
                var a = new Pxim.bxiw(m);
                if (!Handled(h => h.OnPaint(this, ref a)))
                    OnPaint(ref a);
                m.Result = a.m.Result;
                return;
            }
            case User32.WM.LBUTTONDBLCLK:
            case User32.WM.RBUTTONDBLCLK:
            case User32.WM.MBUTTONDBLCLK:
            case User32.WM.XBUTTONDBLCLK:
            {
                var a = new CxMS.gxMM(m);
                if (!Handled(h => h.DCdh(this, ref a)))
                    DCdh(ref a);
                m.Result = a.m.Result;
                return;
            }
            case User32.WM.LBUTTONDOWN:
            case User32.WM.LBUTTONUP:
            case User32.WM.RBUTTONDOWN:
            case User32.WM.RBUTTONUP:
            case User32.WM.MBUTTONDOWN:
            case User32.WM.MBUTTONUP:
            case User32.WM.XBUTTONDOWN:
            case User32.WM.XBUTTONUP:
            {
                var a = new pxMi.cxMy(m);
                if (!Handled(h => h.eCSz(this, ref a)))
                    eCSz(ref a);
                m.Result = a.m.Result;
                return;
            }
            case User32.WM.MOUSEMOVE:
            {
                var a = new wxMb.gxMR(m);
                if (!Handled(h => h.QCMc(this, ref a)))
                    QCMc(ref a);
                m.Result = a.m.Result;
                return;
            }
            case User32.WM.MOUSEWHEEL:
            case User32.WM.MOUSEHWHEEL:
            {
                var a = new JxMe.lxMK(m);
                if (!Handled(h => h.pCGH(this, ref a)))
                    pCGH(ref a);
                m.Result = a.m.Result;
                return;
            }
            case User32.WM.MOUSELEAVE:
            {
                var a = new Kxit.Qxiv(m);
                if (!Handled(h => h.jCMY(this, ref a)))
                    jCMY(ref a);
                m.Result = a.m.Result;
                return;
            }
            case User32.WM.GESTURE:
            {
                var a = new WxMW.GxMD(m);
                if (!Handled(h => h.gCdb(this, ref a)))
                    gCdb(ref a);
                m.Result = a.m.Result;
                return;
            }
            case User32.WM.KEYDOWN:
            case User32.WM.KEYUP:
            case User32.WM.SYSKEYDOWN:
            case User32.WM.SYSKEYUP:
            {
                var a = new uxM6.UxMZ(m);
                if (!Handled(h => h.uCdk(this, ref a)))
                    uCdk(ref a);
                m.Result = a.m.Result;
                return;
            }
            case User32.WM.CHAR:
            case User32.WM.DEADCHAR:
            case User32.WM.SYSCHAR:
            case User32.WM.SYSDEADCHAR:
            {
                var a = new SxM4.ixML(m);
                if (!Handled(h => h.GCdz(this, ref a)))
                    GCdz(ref a);
                m.Result = a.m.Result;
                return;
            }
            case User32.WM.DPICHANGED:
            {
                var a = new cxMO.KxM0(m);
                if (!Handled(h => h.OnDpiChanged(this, ref a)))
                    OnDpiChanged(ref a);
                m.Result = a.m.Result;
                return;
            }
            case User32.WM.NCDESTROY:
                hook.DefWndProc(ref m);
                KBzQ(IntPtr.Zero);
                return;
            default:
                hook.DefWndProc(ref m);
                return;
            }
        }

        protected internal virtual void ACdy(ref ExiO.fxi0 a)
        {
            hook.DefWndProc(ref a.m);
        }

        protected internal virtual void OnPaint(ref Pxim.bxiw a)
        {
            hook.DefWndProc(ref a.m);
        }

        protected internal virtual void DCdh(ref CxMS.gxMM a)
        {
            hook.DefWndProc(ref a.m);
        }

        protected internal virtual void eCSz(ref pxMi.cxMy a)
        {
            hook.DefWndProc(ref a.m);
        }

        protected internal virtual void QCMc(ref wxMb.gxMR a)
        {
            hook.DefWndProc(ref a.m);
        }

        protected internal virtual void pCGH(ref JxMe.lxMK a)
        {
            hook.DefWndProc(ref a.m);
        }

        protected internal virtual void jCMY(ref Kxit.Qxiv a)
        {
            hook.DefWndProc(ref a.m);
        }

        /// <summary>
        /// The default processing also frees the gesture info handle.
        /// </summary>
        protected internal virtual void gCdb(ref WxMW.GxMD a)
        {
            hook.DefWndProc(ref a.m);
        }

        protected internal virtual void uCdk(ref uxM6.UxMZ a)
        {
            hook.DefWndProc(ref a.m);
        }

        protected internal virtual void GCdz(ref SxM4.ixML a)
        {
            hook.DefWndProc(ref a.m);
        }

        protected internal virtual void OnDpiChanged(ref cxMO.KxM0 a)
        {
            hook.DefWndProc(ref a.m);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destroys the native window if it still exists.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (hook.Handle != IntPtr.Zero)
                hook.DestroyHandle();
            KBzQ(IntPtr.Zero);
        }

        /// <summary>
        /// The Windows Forms window that receives the messages and passes them to the owner.
        /// </summary>
        private sealed class Hook : NativeWindow
        {
            private readonly Nxi6 owner;

            public Hook(Nxi6 owner)
            {
                this.owner = owner;
            }

            protected override void WndProc(ref Message m)
            {
                // Messages sent while the window is being created arrive before CreateHandle
                // returns, so the owner learns the handle from the first one.
                if (owner.VBzK() == IntPtr.Zero && Handle != IntPtr.Zero)
                    owner.KBzQ(Handle);
                owner.WndProc(ref m);
            }
        }
    }
}
