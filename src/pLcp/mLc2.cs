/*
 * Sends each window message first to observers and then, if none of them claims it, to a per-type
 * handler chosen by a switch. wLVU is asked before the queued observers, and the queued ones are
 * asked from the last in the list to the first, stopping at the first that returns true. The
 * observer list is created empty in the constructor and changed only through kLVN, lLVc and gLVV,
 * which edit it in place. Their index arguments therefore refer to list positions, not to
 * notification order.
 */
using NativeMessages;
using Quaratia.Win32Wrapper;
using BLVh;
using EL9N;
using dLvA;
using dLIh;
using SLso;
using VLLa;
using System;
using System.Collections.Generic;
using System.Linq;

namespace pLcp
{
    /// <summary>
    /// A base object for a Windows message loop
    /// </summary>
    /// <seealso cref="VLLa.wLLl" />
    public abstract class mLc2 : wLLl
    {
        /// <summary>
        /// The main observer.
        /// </summary>
        public pLVm wLVU;

        /// <summary>
        /// The observers
        /// </summary>
        private readonly List<pLVm> observers;

        /// <summary>
        /// Gets the observers.
        /// </summary>
        /// <returns>The observers.</returns>
        public IEnumerable<pLVm> rLVy()
        {
            // The cast returns the same list instance rather than a copy, so later kLVN, lLVc or
            // gLVV calls are visible to anyone holding the result.
            return (IEnumerable<pLVm>)observers;
        }

        /// <summary>
        /// Notifies the specified observers.
        /// </summary>
        /// <typeparam name="TPacket">The type of the packet.</typeparam>
        /// <param name="packet">The packet.</param>
        /// <param name="action">A function that is invoked for each of the observers.</param>
        /// <returns>Whether one of the observers returned true.</returns>
        internal bool GLVx<TPacket>(TPacket packet, Func<pLVm, TPacket, bool> action)
        {
            // wLVU is null until assigned, since the constructor never sets it; when it is set, a
            // true from it ends the notification before any queued observer runs.
            if (wLVU != null)
            {
                if (action(wLVU, packet))
                    return true;
            }
            // Enumerable.Any stops at the first observer that returns true. Example: with the list
            // [A, B, C] and wLVU null, C is asked first, then B, then A; if B returns true, A is
            // never asked and the method returns true. An empty list yields false.
            return ((IEnumerable<pLVm>)rLVy()).Reverse<pLVm>().Any<pLVm>((Func<pLVm, bool>)(observer => action(observer, packet)));
        }

        /// <summary>
        /// Queues an observer that will be notified of each message sent to the window.
        /// </summary>
        /// <param name="observer">The observer to queue.</param>
        /// <param name="index">If you want to specify where in the queue the observer must be inserted, this parameter allows to do so.</param>
        public void kLVN(pLVm observer, int? index = null)
        {
            // List.Insert throws ArgumentOutOfRangeException for an index below zero or above the
            // count. Because notification runs backwards, inserting at 0 makes the observer the
            // last one asked, while appending makes it the first one asked after wLVU. Neither
            // branch checks for duplicates, so an observer added twice is asked twice.
            if (index.HasValue)
                observers.Insert(index.Value, observer);
            else
                observers.Add(observer);
        }

        /// <summary>
        /// Removes an observer from the queue.
        /// </summary>
        /// <param name="observer">The observer to remove from the queue.</param>
        public void lLVc(pLVm observer)
        {
            // Only the first matching entry is removed, and an observer that is not in the list is
            // ignored without error.
            observers.Remove(observer);
        }

        /// <summary>
        /// Removes an observer from the queue by index.
        /// </summary>
        /// <param name="index">The index of the observer to remove from the queue.</param>
        public void gLVV(int index)
        {
            // RemoveAt throws ArgumentOutOfRangeException when the index is outside the list;
            // indexes count in list order, which is the reverse of notification order.
            observers.RemoveAt(index);
        }

        /// <summary>
        /// Called when a Windows message is processed.
        /// </summary>
        /// <param name="message">The received message.</param>
        protected override void iFIk(ref WindowMessage message)
        {
            // A true from any observer consumes the message, so neither the switch handlers below
            // nor iFyY run for it.
            if (GLVx<WindowMessage>(message, (observer, packet) => observer.iFIk(this, ref packet)))
                return;
            User32.WM messageType = message.Msg;
            // Each recognised message type goes to one dLIm method together with this instance;
            // several types share a handler, so changing such a handler affects its whole group.
            switch (messageType)
            {
                case User32.WM.CREATE:
                    dLIm.ULIK(ref message, this);
                    break;
                case User32.WM.DESTROY:
                    dLIm.KLyU(ref message, this);
                    break;
                case User32.WM.MOVE:
                    dLIm.LLIe(ref message, this);
                    break;
                case User32.WM.SIZE:
                    dLIm.dLIn(ref message, this);
                    break;
                case User32.WM.ACTIVATE:
                    dLIm.nLIl(ref message, this);
                    break;
                case User32.WM.SETFOCUS:
                    dLIm.dLyr(ref message, this);
                    break;
                case User32.WM.KILLFOCUS:
                    dLIm.SLyg(ref message, this);
                    break;
                case User32.WM.PAINT:
                    dLIm.TLI0(ref message, this);
                    break;
                case User32.WM.CLOSE:
                    dLIm.mLyI(ref message, this);
                    break;
                case User32.WM.QUIT:
                    dLIm.aLIu(ref message, this);
                    break;
                case User32.WM.ERASEBKGND:
                    dLIm.xLIW(ref message, this);
                    break;
                case User32.WM.SHOWWINDOW:
                    dLIm.cLIS(ref message, this);
                    break;
                case User32.WM.ACTIVATEAPP:
                    dLIm.lLI4(ref message, this);
                    break;
                case User32.WM.TIMECHANGE:
                    dLIm.aLyy(ref message, this);
                    break;
                case User32.WM.MOUSEACTIVATE:
                    dLIm.ULI6(ref message, this);
                    break;
                case User32.WM.GETMINMAXINFO:
                    dLIm.uLIv(ref message, this);
                    break;
                case User32.WM.WINDOWPOSCHANGING:
                    dLIm.uLIZ(ref message, this);
                    break;
                case User32.WM.WINDOWPOSCHANGED:
                    dLIm.rLIX(ref message, this);
                    break;
                case User32.WM.INPUTLANGCHANGE:
                    dLIm.tLyA(ref message, this);
                    break;
                case User32.WM.DISPLAYCHANGE:
                    dLIm.uLI8(ref message, this);
                    break;
                case User32.WM.NCDESTROY:
                    dLIm.HLyV(ref message, this);
                    break;
                case User32.WM.NCCALCSIZE:
                    dLIm.qLIf(ref message, this);
                    break;
                case User32.WM.NCHITTEST:
                    dLIm.KLyc(ref message, this);
                    break;
                case User32.WM.NCPAINT:
                    dLIm.FLIo(ref message, this);
                    break;
                case User32.WM.NCACTIVATE:
                    dLIm.OLIQ(ref message, this);
                    break;
                // Key down and key up messages, in both ordinary and system forms, share ILIa.
                case User32.WM.KEYDOWN:
                case User32.WM.KEYUP:
                case User32.WM.SYSKEYDOWN:
                case User32.WM.SYSKEYUP:
                    dLIm.ILIa(ref message, this);
                    break;
                // Character messages, dead-key messages and their system forms share uLIk.
                case User32.WM.CHAR:
                case User32.WM.DEADCHAR:
                case User32.WM.SYSCHAR:
                case User32.WM.SYSDEADCHAR:
                    dLIm.uLIk(ref message, this);
                    break;
                // The IME composition messages go to tLyA, the same method used for
                // INPUTLANGCHANGE and IME_SETCONTEXT.
                case User32.WM.IME_STARTCOMPOSITION:
                case User32.WM.IME_ENDCOMPOSITION:
                case User32.WM.IME_COMPOSITION:
                    dLIm.tLyA(ref message, this);
                    break;
                case User32.WM.COMMAND:
                    dLIm.WLIJ(ref message, this);
                    break;
                case User32.WM.SYSCOMMAND:
                    dLIm.VLI2(ref message, this);
                    break;
                case User32.WM.GESTURE:
                    dLIm.iLI5(ref message, this);
                    break;
                case User32.WM.MENUCOMMAND:
                    dLIm.sLIp(ref message, this);
                    break;
                case User32.WM.MOUSEMOVE:
                    dLIm.VLID(ref message, this);
                    break;
                // Press and release messages for every button share nLIR, while double clicks go
                // to QLI7 and both wheel directions go to BLIP.
                case User32.WM.LBUTTONDOWN:
                case User32.WM.LBUTTONUP:
                case User32.WM.RBUTTONDOWN:
                case User32.WM.RBUTTONUP:
                case User32.WM.MBUTTONDOWN:
                case User32.WM.MBUTTONUP:
                case User32.WM.XBUTTONDOWN:
                case User32.WM.XBUTTONUP:
                    dLIm.nLIR(ref message, this);
                    break;
                case User32.WM.LBUTTONDBLCLK:
                case User32.WM.RBUTTONDBLCLK:
                case User32.WM.MBUTTONDBLCLK:
                case User32.WM.XBUTTONDBLCLK:
                    dLIm.QLI7(ref message, this);
                    break;
                case User32.WM.MOUSEWHEEL:
                case User32.WM.MOUSEHWHEEL:
                    dLIm.BLIP(ref message, this);
                    break;
                case User32.WM.CAPTURECHANGED:
                    dLIm.lLyN(ref message, this);
                    break;
                case User32.WM.IME_SETCONTEXT:
                    dLIm.tLyA(ref message, this);
                    break;
                case User32.WM.MOUSEHOVER:
                    dLIm.ELIC(ref message, this);
                    break;
                case User32.WM.MOUSELEAVE:
                    dLIm.CLy1(ref message, this);
                    break;
                case User32.WM.DPICHANGED:
                    dLIm.MLyO(ref message, this);
                    break;
                case User32.WM.HOTKEY:
                    dLIm.DLyx(ref message, this);
                    break;
                case User32.WM.APPCOMMAND:
                    dLIm.jLIz(ref message, this);
                    break;
                // Only message types without a case reach iFyY from this method; adding a case for
                // a type takes it out of this fallback.
                default:
                    iFyY(ref message);
                    break;
            }
        }

        /// <summary>
        /// Initializes a new instance with an empty observer queue.
        /// </summary>
        protected mLc2()
        {
            DLvO.MTTr();
            // The list must exist before any kLVN, lLVc, gLVV or notification call, which is why
            // it is created here.
            observers = new List<pLVm>();
        }
    }
}
