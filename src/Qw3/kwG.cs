/*
 * Keeps a separate handler list for each notification the class exposes, and creates each list
 * when its first handler is added. Callers add and remove handlers through paired methods and
 * through one MouseDown event. Raise methods read the matching field and pass this instance as
 * sender along with the given arguments; they do nothing if no handler was ever added. A few
 * members read or set per-instance state. Static members drive a tooltip through one timer that
 * alternates between showing and clearing it for the instance held in cYKf, so every instance
 * shares one tooltip state.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Qw3;

namespace Qw3
{
    public partial class kwG : IDisposable
    {
        /// <summary>
        /// Adds a handler to the list in uYKP, which FF7X raises. Every add method below follows
        /// the same lazy pattern with its own field.
        /// </summary>
        public void pYh1(EventHandler handler)
        {
            // A null field means no handler was ever added, and the raise methods rely on that to
            // skip work entirely.
            if (uYKP == null)
            {
                uYKP = new EventHelpers.WeakEvent();
            }
            uYKP.Add(handler, true);
        }

        /// <summary>
        /// Removing a handler before any was added does nothing, because the field is still null
        /// and no list gets created here.
        /// </summary>
        public void pYhu(EventHandler handler)
        {
            // Reads the field once into a local so that the null check and the Remove call use the
            // same instance, even if the field is assigned in between.
            EventHelpers.WeakEvent handlers = uYKP;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void eYhR(EventHandler handler)
        {
            if (dYKW == null)
            {
                dYKW = new EventHelpers.WeakEvent();
            }
            dYKW.Add(handler, true);
        }

        public void lYhi(EventHandler handler)
        {
            EventHelpers.WeakEvent handlers = dYKW;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// This pair's list carries e7a.X7Z arguments and is raised by OnResize, so handlers typed
        /// for plain EventArgs cannot be added here.
        /// </summary>
        public void iYhF(EventHandler<e7a.X7Z> handler)
        {
            if (EYKw == null)
            {
                EYKw = new WeakEvents.WeakEvent<e7a.X7Z>();
            }
            EYKw.Add(handler, true);
        }

        public void GYhS(EventHandler<e7a.X7Z> handler)
        {
            WeakEvents.WeakEvent<e7a.X7Z> handlers = EYKw;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void tYhy(EventHandler handler)
        {
            if (KYKM == null)
            {
                KYKM = new EventHelpers.WeakEvent();
            }
            KYKM.Add(handler, true);
        }

        public void lYhJ(EventHandler handler)
        {
            EventHelpers.WeakEvent handlers = KYKM;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void xYhd(EventHandler handler)
        {
            if (GYKa == null)
            {
                GYKa = new EventHelpers.WeakEvent();
            }
            GYKa.Add(handler, true);
        }

        public void QYhk(EventHandler handler)
        {
            EventHelpers.WeakEvent handlers = GYKa;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void VYh6(EventHandler handler)
        {
            if (cYKH == null)
            {
                cYKH = new EventHelpers.WeakEvent();
            }
            cYKH.Add(handler, true);
        }

        public void GYhs(EventHandler handler)
        {
            EventHelpers.WeakEvent handlers = cYKH;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void pYh9(EventHandler handler)
        {
            if (XYKV == null)
            {
                XYKV = new EventHelpers.WeakEvent();
            }
            XYKV.Add(handler, true);
        }

        public void LYhm(EventHandler handler)
        {
            EventHelpers.WeakEvent handlers = XYKV;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// YYhQ/zYhL and rYho/uYhK both take B5z.g5l handlers but keep separate lists, raised by
        /// HF75 and wF7Q respectively. A handler added through one pair is not called by the other
        /// raiser.
        /// </summary>
        public void YYhQ(EventHandler<B5z.g5l> handler)
        {
            if (CYKD == null)
            {
                CYKD = new WeakEvents.WeakEvent<B5z.g5l>();
            }
            CYKD.Add(handler, true);
        }

        public void zYhL(EventHandler<B5z.g5l> handler)
        {
            WeakEvents.WeakEvent<B5z.g5l> handlers = CYKD;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void rYho(EventHandler<B5z.g5l> handler)
        {
            if (oYKp == null)
            {
                oYKp = new WeakEvents.WeakEvent<B5z.g5l>();
            }
            oYKp.Add(handler, true);
        }

        public void uYhK(EventHandler<B5z.g5l> handler)
        {
            WeakEvents.WeakEvent<B5z.g5l> handlers = oYKp;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void SYhT(EventHandler<N7s.v7P> handler)
        {
            if (KYKv == null)
            {
                KYKv = new WeakEvents.WeakEvent<N7s.v7P>();
            }
            KYKv.Add(handler, true);
        }

        public void QYhZ(EventHandler<N7s.v7P> handler)
        {
            WeakEvents.WeakEvent<N7s.v7P> handlers = KYKv;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// MouseDown exposes the wYKX list through standard event syntax, so += and -= reach the
        /// same lazy add and guarded remove as the method pairs. GFvf raises it. The pairs that
        /// follow share the K7T.C7v argument type, but each has its own field.
        /// </summary>
        public event EventHandler<K7T.C7v> MouseDown
        {
            add
            {
                if (wYKX == null)
                {
                    wYKX = new WeakEvents.WeakEvent<K7T.C7v>();
                }
                wYKX.Add(value, true);
            }
            remove
            {
                WeakEvents.WeakEvent<K7T.C7v> handlers = wYKX;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        /// <summary>
        /// HYhM/zYha manage SYKB, which bFrM raises only after its own state update.
        /// </summary>
        public void HYhM(EventHandler<K7T.C7v> handler)
        {
            if (SYKB == null)
            {
                SYKB = new WeakEvents.WeakEvent<K7T.C7v>();
            }
            SYKB.Add(handler, true);
        }

        public void zYha(EventHandler<K7T.C7v> handler)
        {
            WeakEvents.WeakEvent<K7T.C7v> handlers = SYKB;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// HYhV/EYhD manage qYKb, the list raised by PFvW.
        /// </summary>
        public void HYhV(EventHandler<K7T.C7v> handler)
        {
            if (qYKb == null)
            {
                qYKb = new WeakEvents.WeakEvent<K7T.C7v>();
            }
            qYKb.Add(handler, true);
        }

        public void EYhD(EventHandler<K7T.C7v> handler)
        {
            WeakEvents.WeakEvent<K7T.C7v> handlers = qYKb;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void DYhv(EventHandler<K7T.C7v> handler)
        {
            if (HYKN == null)
            {
                HYKN = new WeakEvents.WeakEvent<K7T.C7v>();
            }
            HYKN.Add(handler, true);
        }

        public void oYhX(EventHandler<K7T.C7v> handler)
        {
            WeakEvents.WeakEvent<K7T.C7v> handlers = HYKN;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void zYhb(EventHandler<K7T.C7v> handler)
        {
            if (qYK0 == null)
            {
                qYK0 = new WeakEvents.WeakEvent<K7T.C7v>();
            }
            qYK0.Add(handler, true);
        }

        public void iYhN(EventHandler<K7T.C7v> handler)
        {
            WeakEvents.WeakEvent<K7T.C7v> handlers = qYK0;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void cYhC(EventHandler<K7T.C7v> handler)
        {
            if (yYKC == null)
            {
                yYKC = new WeakEvents.WeakEvent<K7T.C7v>();
            }
            yYKC.Add(handler, true);
        }

        public void TYh8(EventHandler<K7T.C7v> handler)
        {
            WeakEvents.WeakEvent<K7T.C7v> handlers = yYKC;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void eYhz(EventHandler<K7T.C7v> handler)
        {
            if (pYK8 == null)
            {
                pYK8 = new WeakEvents.WeakEvent<K7T.C7v>();
            }
            pYK8.Add(handler, true);
        }

        public void uYor(EventHandler<K7T.C7v> handler)
        {
            WeakEvents.WeakEvent<K7T.C7v> handlers = pYK8;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void qYo7(EventHandler handler)
        {
            if (VYKt == null)
            {
                VYKt = new EventHelpers.WeakEvent();
            }
            VYKt.Add(handler, true);
        }

        public void lYoG(EventHandler handler)
        {
            EventHelpers.WeakEvent handlers = VYKt;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void tYo2(EventHandler<K7T.C7v> handler)
        {
            if (NYKz == null)
            {
                NYKz = new WeakEvents.WeakEvent<K7T.C7v>();
            }
            NYKz.Add(handler, true);
        }

        public void YYog(EventHandler<K7T.C7v> handler)
        {
            WeakEvents.WeakEvent<K7T.C7v> handlers = NYKz;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void lYoY(EventHandler<K7T.C7v> handler)
        {
            if (FYfr == null)
            {
                FYfr = new WeakEvents.WeakEvent<K7T.C7v>();
            }
            FYfr.Add(handler, true);
        }

        public void EYon(EventHandler<K7T.C7v> handler)
        {
            WeakEvents.WeakEvent<K7T.C7v> handlers = FYfr;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void QYoI(EventHandler<K7T.C7v> handler)
        {
            if (lYfj == null)
            {
                lYfj = new WeakEvents.WeakEvent<K7T.C7v>();
            }
            lYfj.Add(handler, true);
        }

        public void OYoE(EventHandler<K7T.C7v> handler)
        {
            WeakEvents.WeakEvent<K7T.C7v> handlers = lYfj;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void IYo1(EventHandler<K7T.C7v> handler)
        {
            if (QYf7 == null)
            {
                QYf7 = new WeakEvents.WeakEvent<K7T.C7v>();
            }
            QYf7.Add(handler, true);
        }

        public void YYou(EventHandler<K7T.C7v> handler)
        {
            WeakEvents.WeakEvent<K7T.C7v> handlers = QYf7;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void aYoR(EventHandler<K7T.C7v> handler)
        {
            if (BYfG == null)
            {
                BYfG = new WeakEvents.WeakEvent<K7T.C7v>();
            }
            BYfG.Add(handler, true);
        }

        public void OYoi(EventHandler<K7T.C7v> handler)
        {
            WeakEvents.WeakEvent<K7T.C7v> handlers = BYfG;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public void SYoF(EventHandler<K7T.C7v> handler)
        {
            if (lYfO == null)
            {
                lYfO = new WeakEvents.WeakEvent<K7T.C7v>();
            }
            lYfO.Add(handler, true);
        }

        public void TYoS(EventHandler<K7T.C7v> handler)
        {
            WeakEvents.WeakEvent<K7T.C7v> handlers = lYfO;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// Raises the uYKP list. It is protected internal, so other types in the assembly can
        /// trigger it as well as subclasses. With no subscribers it returns without doing anything.
        /// </summary>
        protected internal virtual void FF7X(EventArgs e)
        {
            EventHelpers.WeakEvent handlers = uYKP;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        /// <summary>
        /// Every raise method here is virtual, so an override that does not call the base version
        /// stops the subscribed handlers from running.
        /// </summary>
        protected virtual void OnLocationChanged(EventArgs e)
        {
            EventHelpers.WeakEvent handlers = dYKW;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        protected virtual void OnResize(e7a.X7Z e)
        {
            WeakEvents.WeakEvent<e7a.X7Z> handlers = EYKw;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        protected virtual void jFxX(EventArgs e)
        {
            EventHelpers.WeakEvent handlers = KYKM;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        protected virtual void IFEa(EventArgs e)
        {
            EventHelpers.WeakEvent handlers = XYKV;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        protected virtual void HF75(B5z.g5l e)
        {
            WeakEvents.WeakEvent<B5z.g5l> handlers = CYKD;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        protected virtual void wF7Q(B5z.g5l e)
        {
            WeakEvents.WeakEvent<B5z.g5l> handlers = oYKp;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        /// <summary>
        /// A public raise for MouseDown, so code outside the class can trigger the event directly
        /// with its own K7T.C7v arguments.
        /// </summary>
        public virtual void GFvf(K7T.C7v e)
        {
            WeakEvents.WeakEvent<K7T.C7v> handlers = wYKX;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        public virtual void bFrM(K7T.C7v e)
        {
            // Calls jYQP(false) before any handler runs, so SYKB handlers see the state after that
            // call; moving it below the raise would change what they observe.
            jYQP(false);
            WeakEvents.WeakEvent<K7T.C7v> handlers = SYKB;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        public virtual void PFvW(K7T.C7v e)
        {
            WeakEvents.WeakEvent<K7T.C7v> handlers = qYKb;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        /// <summary>
        /// Returns gYf2, which only the private SetFlag writes in this class's code shown here.
        /// </summary>
        public bool FYQh()
        {
            return gYf2;
        }

        private void SetFlag(bool value)
        {
            gYf2 = value;
        }

        // Set with the focusable flag by the text box and check box (build C's JnP.hs7b); read by nothing.
        private bool takesTextInput;

        /// <summary>
        /// The protected writer of takesTextInput, so only subclasses or the class itself can
        /// change it.
        /// </summary>
        protected void iYUt(bool value)
        {
            takesTextInput = value;
        }

        /// <summary>
        /// Asks the host about this instance through uYTQ. With no Host attached, the result is
        /// false.
        /// </summary>
        public bool gYQf()
        {
            if (Host != null)
            {
                return Host.uYTQ(this);
            }
            return false;
        }

        /// <summary>
        /// jYoy/sYoJ manage iYfg, which NFd4 raises.
        /// </summary>
        public void jYoy(EventHandler handler)
        {
            if (iYfg == null)
            {
                iYfg = new EventHelpers.WeakEvent();
            }
            iYfg.Add(handler, true);
        }

        public void sYoJ(EventHandler handler)
        {
            EventHelpers.WeakEvent handlers = iYfg;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        protected virtual void NFd4(EventArgs e)
        {
            EventHelpers.WeakEvent handlers = iYfg;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        /// <summary>
        /// The callback for the shared tooltip timer; it ignores its sender and arguments. When
        /// iYKZ marks the tooltip as shown, the tick calls BYQQ(null) and resets zYKT to
        /// DateTime.MinValue. Otherwise it shows the tooltip for cYKf, which sets iYKZ, so the
        /// following tick takes the other branch.
        /// </summary>
        private static void OnToolTipTimerTick(object sender, object e)
        {
            if (iYKZ)
            {
                BYQQ(null);
                zYKT = DateTime.MinValue;
            }
            else
            {
                ShowToolTip();
            }
        }

        /// <summary>
        /// Shows the tooltip for the instance in cYKf through that instance's host, then marks it
        /// shown. When the instance reports a positive delay, it rearms the timer so that a later
        /// tick takes the clearing branch of OnToolTipTimerTick.
        /// </summary>
        private static void ShowToolTip()
        {
            // With no current instance there is nothing to show, and iYKZ and the timer are left
            // as they were.
            if (cYKf == null)
            {
                return;
            }
            iw7.tw5 host = cYKf.Host;
            // The text passed to the host combines the instance's GYUl result for kYKK with the
            // value from B7o.O78.cq50().zqHs(). The ToolTip property goes to jFVI as a separate
            // argument.
            irxv.srxh text = cYKf.GYUl(kYKK);
            host.jFVI(cYKf, text + B7o.O78.cq50().zqHs(), cYKf.ToolTip);
            // Setting iYKZ before the timer is rearmed means the next tick sees the tooltip as
            // shown and clears it instead of showing it again.
            iYKZ = true;
            // Stopping first discards any pending interval, so the timer does not fire again on
            // its old schedule before the new delay is applied.
            jYKQ.Stop();
            // For example, a delay of 2500.7 is truncated by the int cast to 2500 before it
            // reaches YFxK. A delay of 0 or less leaves the timer stopped, so no further tick runs
            // until something starts the timer again.
            double delay = cYKf.TYQx();
            if (delay > 0.0)
            {
                jYKQ.YFxK((int)delay);
                jYKQ.Start();
            }
        }

        /// <summary>
        /// Hides the shown tooltip through the host and clears iYKZ. It returns early when there is
        /// no current instance or nothing is marked as shown, so a second call in a row has no
        /// effect.
        /// </summary>
        private static void HideToolTip()
        {
            if (cYKf == null || !iYKZ)
            {
                return;
            }
            cYKf.Host.OFVw();
            iYKZ = false;
            // zYKT records the local time of this hide, unlike the DateTime.MinValue that the
            // timer tick stores after BYQQ(null).
            zYKT = DateTime.Now;
        }
    }
}
