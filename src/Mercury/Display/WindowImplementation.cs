/*
 * Routes each packet from the window procedure through observers first and then, if none claims
 * it, to a per-message virtual handler. NotifyObserver tries TailObserver, then the subscriber
 * list from newest to oldest, stopping at the first that returns true; that true makes
 * HandlePacket return before the switch. Unclaimed messages are matched by their WM code, with
 * related codes such as button, key, character and wheel variants sharing one handler, and
 * unmatched codes going to OnUndefined.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Win32Wrapper;
using Mercury.Common.Composite.ObserverImplementation;
using Mercury.Common.Operation;
using Mercury.Common.Structure;
using Mercury.Display.TransportElement;

namespace Mercury.Display
{
    /// <inheritdoc />
    /// <summary>
    /// Mercury's window implementation, combining packet dispatching
    /// and the observer pattern
    /// </summary>
    public abstract partial class WindowImplementation : FuncPacketAbhor
    {
        /// <summary>
        /// The tail of the window message subscriber queue, will be asked first to
        /// handler a packet received by the dispatcher
        /// </summary>
        public WindowMessageObserver TailObserver;

        #region Observer Implementation

        /// <summary>
        /// Kept in registration order; NotifyObserver walks it backwards, so index 0 is asked last.
        /// </summary>
        private readonly List<WindowMessageObserver> _subscribers = new List<WindowMessageObserver>();

        /// <summary>
        /// The subscribers list in observer pattern
        /// </summary>
        /// <value>The subscribers list in observer pattern</value>
        public IEnumerable<WindowMessageObserver> Observers => _subscribers;

        /// <summary>
        /// Example: TailObserver T and subscribers [A, B, C] are asked in the order T, C, B, A; if
        /// C returns true, B and A are never called and the result is true. TailObserver is outside
        /// the list, so it is tried even when the list is empty, and if it is also subscribed it is
        /// asked again after returning false. A null TailObserver is skipped; false means no
        /// observer claimed the packet.
        /// </summary>
        internal bool NotifyObserver<TT>(TT packet, Func<WindowMessageObserver, TT, bool> action)
        {
            return (TailObserver != null && action(TailObserver, packet))
                   || Observers.Reverse().Any(observer => action(observer, packet));
        }

        /// <summary>
        /// Add new observer to the tail of subscribers list in observer pattern
        /// </summary>
        /// <param name="observer">The tail observer</param>
        public void AddObserver(WindowMessageObserver observer, int? index = null)
        {
            // Insert needs 0 <= index <= count or throws ArgumentOutOfRangeException; index 0
            // makes the observer the last one asked, while omitting index appends it so it is
            // asked right after TailObserver. Duplicates are not rejected.
            if (index != null)
                _subscribers.Insert(index.Value, observer);
            else
                _subscribers.Add(observer);
        }

        /// <summary>
        /// Remove an observer from the subscribers list in observer pattern
        /// </summary>
        /// <param name="observer">The observer to be removed</param>
        public void RemoveObserver(WindowMessageObserver observer)
        {
            // Removes only the first matching entry and does nothing if the observer is absent.
            _subscribers.Remove(observer);
        }

        /// <summary>
        /// The index is in registration order, not notification order; RemoveAt throws
        /// ArgumentOutOfRangeException outside 0 to count minus 1.
        /// </summary>
        public void RemoveObserver(int index)
        {
            _subscribers.RemoveAt(index);
        }

        #endregion

        /// <summary>
        /// Handle the packet sent by the window procedure
        /// </summary>
        /// <param name="packet">Message of the window</param>
        protected override void HandlePacket(ref FuncPacket packet)
        {
            // p is the lambda's own parameter, so an observer assigning a new value to it through
            // ref does not change packet here; each observer also receives this window.
            if (NotifyObserver(packet, (observer, p) => observer.HandlePacket(this, ref p)))
                return;

            // The raw Msg is cast to User32.WM; a code without a matching case, including one with
            // no named member, goes to OnUndefined.
            switch ((User32.WM) packet.Msg)
            {
                // Each case passes packet on by ref, so values a handler writes become visible to
                // the caller of HandlePacket.
                case User32.WM.CREATE:
                {
                    OnCreate(ref packet);
                    break;
                }
                case User32.WM.DESTROY:
                {
                    OnDestroy(ref packet);
                    break;
                }
                case User32.WM.MOVE:
                {
                    OnMove(ref packet);
                    break;
                }
                case User32.WM.SIZE:
                {
                    OnSize(ref packet);
                    break;
                }
                case User32.WM.ACTIVATE:
                {
                    OnActivate(ref packet);
                    break;
                }
                case User32.WM.SETFOCUS:
                {
                    OnSetFocus(ref packet);
                    break;
                }
                case User32.WM.KILLFOCUS:
                {
                    OnKillFocus(ref packet);
                    break;
                }
                case User32.WM.CLOSE:
                {
                    OnClose(ref packet);
                    break;
                }
                // Loops built on GetMessage stop at WM_QUIT instead of dispatching it, so this
                // case runs only when a quit message is delivered to this window's procedure
                // directly.
                case User32.WM.QUIT:
                {
                    OnQuit(ref packet);
                    break;
                }
                case User32.WM.ERASEBKGND:
                {
                    OnEraseBackground(ref packet);
                    break;
                }
                case User32.WM.ACTIVATEAPP:
                {
                    OnActivateApp(ref packet);
                    break;
                }
                case User32.WM.MOUSEMOVE:
                {
                    OnMouseMove(ref packet);
                    break;
                }
                // Press and release for all four button kinds share one handler, which has to read
                // packet.Msg to tell them apart.
                case User32.WM.LBUTTONDOWN:
                case User32.WM.LBUTTONUP:
                case User32.WM.RBUTTONDOWN:
                case User32.WM.RBUTTONUP:
                case User32.WM.MBUTTONDOWN:
                case User32.WM.MBUTTONUP:
                case User32.WM.XBUTTONDOWN:
                case User32.WM.XBUTTONUP:
                {
                    OnMouseButton(ref packet);
                    break;
                }
                case User32.WM.MOUSEACTIVATE:
                {
                    OnMouseActivate(ref packet);
                    break;
                }
                // Windows sends these only when the window class has CS_DBLCLKS; otherwise a
                // second click arrives as another button-down.
                case User32.WM.LBUTTONDBLCLK:
                case User32.WM.RBUTTONDBLCLK:
                case User32.WM.MBUTTONDBLCLK:
                case User32.WM.XBUTTONDBLCLK:
                {
                    OnMouseDoubleClick(ref packet);
                    break;
                }
                case User32.WM.DISPLAYCHANGE:
                {
                    OnDisplayChange(ref packet);
                    break;
                }
                // WM_NCDESTROY comes after WM_DESTROY and is the last message the window receives.
                case User32.WM.NCDESTROY:
                {
                    OnNCDESTROY(ref packet);
                    break;
                }
                case User32.WM.NCHITTEST:
                {
                    OnNCHITTEST(ref packet);
                    break;
                }
                case User32.WM.NCACTIVATE:
                {
                    OnNCACTIVATE(ref packet);
                    break;
                }
                case User32.WM.NCCALCSIZE:
                {
                    OnNCCALCSIZE(ref packet);
                    break;
                }
                case User32.WM.NCPAINT:
                {
                    OnNCPAINT(ref packet);
                    break;
                }
                case User32.WM.PAINT:
                {
                    OnPAINT(ref packet);
                    break;
                }
                case User32.WM.WINDOWPOSCHANGING:
                {
                    OnWINDOWPOSCHANGING(ref packet);
                    break;
                }
                case User32.WM.WINDOWPOSCHANGED:
                {
                    OnWINDOWPOSCHANGED(ref packet);
                    break;
                }
                // The SYS variants arrive when Alt or F10 is involved or no window has keyboard
                // focus; all four reach OnKey, distinguished by packet.Msg.
                case User32.WM.KEYDOWN:
                case User32.WM.KEYUP:
                case User32.WM.SYSKEYDOWN:
                case User32.WM.SYSKEYUP:
                {
                    OnKey(ref packet);
                    break;
                }
                // These are posted by TranslateMessage, which the message loops call before
                // dispatch, from key-down messages.
                case User32.WM.CHAR:
                case User32.WM.DEADCHAR:
                case User32.WM.SYSCHAR:
                case User32.WM.SYSDEADCHAR:
                {
                    OnChar(ref packet);
                    break;
                }
                case User32.WM.COMMAND:
                {
                    OnCommand(ref packet);
                    break;
                }
                case User32.WM.SYSCOMMAND:
                {
                    OnSysCommand(ref packet);
                    break;
                }
                case User32.WM.GESTURE:
                {
                    OnGesture(ref packet);
                    break;
                }
                // INPUTLANGCHANGE is grouped with the IME messages and shares OnImeMessage.
                case User32.WM.IME_SETCONTEXT:
                case User32.WM.IME_STARTCOMPOSITION:
                case User32.WM.IME_ENDCOMPOSITION:
                case User32.WM.IME_COMPOSITION:
                case User32.WM.INPUTLANGCHANGE:
                {
                    OnImeMessage(ref packet);
                    break;
                }
                // WM_MOUSELEAVE and WM_MOUSEHOVER arrive only after tracking has been requested
                // with TrackMouseEvent.
                case User32.WM.MOUSELEAVE:
                {
                    OnMOUSELEAVE(ref packet);
                    break;
                }
                case User32.WM.MOUSEHOVER:
                {
                    OnMOUSEHOVER(ref packet);
                    break;
                }
                case User32.WM.CAPTURECHANGED:
                {
                    OnCaptureChanged(ref packet);
                    break;
                }
                case User32.WM.SHOWWINDOW:
                {
                    OnShowwindow(ref packet);
                    break;
                }
                case User32.WM.HOTKEY:
                {
                    OnHotKey(ref packet);
                    break;
                }
                case User32.WM.GETMINMAXINFO:
                {
                    OnGetMinMaxInfo(ref packet);
                    break;
                }
                case User32.WM.MENUCOMMAND:
                {
                    OnMenuCommand(ref packet);
                    break;
                }
                // Vertical and horizontal wheel messages share one handler; packet.Msg tells them
                // apart.
                case User32.WM.MOUSEWHEEL:
                case User32.WM.MOUSEHWHEEL:
                {
                    OnMouseWheel(ref packet);
                    break;
                }
                case User32.WM.TIMECHANGE:
                {
                    OnTimeChange(ref packet);
                    break;
                }
                case User32.WM.APPCOMMAND:
                {
                    OnAppCommand(ref packet);
                    break;
                }
                case User32.WM.DPICHANGED:
                {
                    OnDpiChanged(ref packet);
                    break;
                }
                default:
                {
                    OnUndefined(ref packet);
                    break;
                }
            }
        }
    }
}
