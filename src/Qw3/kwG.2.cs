/*
 * Raises this element's weak-event lists, moves it between hosts, fits text to a width, and works
 * out positions. Each raiser calls Raise on its WeakEvent field only if that field is non-null.
 * The add methods create a field on first use, and the remove methods do nothing if it was never
 * created. The Host setter raises OFd9 before the change and MFdD after it, then pushes the
 * current Host to every element FYQI yields. The position methods sum Location values up the chain
 * that xYQN returns.
 */
namespace Qw3
{
    using Quaratia.Platform.RichTextServices;
    using B7o;
    using DrxM;
    using FHt;
    using G7N;
    using K7T;
    using WeakEvents;
    using EventHelpers;
    using fjL;
    using fraD;
    using irxv;
    using iw7;
    using lrbk;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using xrnm;

    public partial class kwG : IDisposable
    {
        /// <summary>
        /// Handlers of pYK8 run before TYQo(true) and NFd4 are called; zFvX follows the same order
        /// but passes false to TYQo.
        /// </summary>
        public virtual void OnMouseEnter(C7v args)
        {
            if (pYK8 != null)
            {
                pYK8.Raise(this, args);
            }
            TYQo(true);
            NFd4(EventArgs.Empty);
        }

        public virtual void zFvX(EventArgs args)
        {
            // The field is read once into a local, so the null test and Raise use the same
            // reference.
            WeakEvent handlers = VYKt;
            if (handlers != null)
            {
                handlers.Raise(this, args);
            }
            TYQo(false);
            NFd4(EventArgs.Empty);
        }

        /// <summary>
        /// This and the other C7v raisers from here on check their field for null and then Raise it
        /// with this element as sender.
        /// </summary>
        public virtual void QFdL(C7v args)
        {
            if (HYKN != null)
            {
                HYKN.Raise(this, args);
            }
        }

        /// <summary>
        /// Any exception thrown while raising qYK0 is caught and dropped, so a failing handler does
        /// not reach the caller; the other raisers let exceptions propagate.
        /// </summary>
        public virtual void QFVo(C7v args)
        {
            try
            {
                if (qYK0 != null)
                {
                    qYK0.Raise(this, args);
                }
            }
            catch (Exception)
            {
            }
        }

        public virtual void eFVT(C7v args)
        {
            if (lYfO != null)
            {
                lYfO.Raise(this, args);
            }
        }

        public virtual void gFVn(C7v args)
        {
            if (yYKC != null)
            {
                yYKC.Raise(this, args);
            }
        }

        public virtual void VFrn(C7v args)
        {
            if (NYKz != null)
            {
                NYKz.Raise(this, args);
            }
        }

        public virtual void SFVJ(C7v args)
        {
            if (FYfr != null)
            {
                FYfr.Raise(this, args);
            }
        }

        public virtual void hFVB(C7v args)
        {
            if (lYfj != null)
            {
                lYfj.Raise(this, args);
            }
        }

        public virtual void fFVK(C7v args)
        {
            if (QYf7 != null)
            {
                QYf7.Raise(this, args);
            }
        }

        public virtual void EFV3(C7v args)
        {
            if (BYfG != null)
            {
                BYfG.Raise(this, args);
            }
        }

        public virtual tw5 Host
        {
            get => uYfu;
            // The detach steps below run while uYfu still holds the old host, so calls made
            // through Host reach the old host.
            set
            {
                if (uYfu != value)
                {
                    OFd9(EventArgs.Empty);
                    // When FYQH() is true, zFvX runs its leave path (handlers, then TYQo(false))
                    // before the element detaches.
                    if (FYQh())
                    {
                        zFvX(EventArgs.Empty);
                    }
                    if (uYfu != null)
                    {
                        // If the old host's EYZp() is this element, it is cleared before the
                        // element detaches so the old host keeps no reference to it.
                        if (this == uYfu.EYZp())
                        {
                            uYfu.DYTb();
                        }
                        // When detaching to null while this element is the old host's PYZx,
                        // jYQP(false) calls HYT3 on the old host; if uYfu were reassigned first,
                        // jYQP would see a null Host and return without doing anything.
                        if (value == null && CYQZ())
                        {
                            jYQP(false);
                        }
                    }
                    uYfu = value;
                    MFdD(EventArgs.Empty);
                }
                // This runs on every set, even when the value is unchanged, so a repeated
                // assignment still pushes Host down through each element's own setter.
                using (IEnumerator<kwG> enumerator = FYQI().GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        enumerator.Current.Host = Host;
                    }
                }
            }
        }

        /// <summary>
        /// Both branches ask for default line-height options, either from the host or, with no
        /// host, from the object O78.oqyr() returns.
        /// </summary>
        public FrbA wYUY()
        {
            if (Host != null)
            {
                return Host.OFVk(LineHeightOptions.Default);
            }
            return O78.oqyr().nFWp(LineHeightOptions.Default);
        }

        /// <summary>
        /// By default the text is measured at a width of 10000 with word wrap on.
        /// </summary>
        public static wrnp cYUn(object text, object font, double width = 10000d, bool wordWrap = true)
        {
            return fjt.IYXi(text, font, LineHeightOptions.Default, width, wordWrap);
        }

        /// <summary>
        /// Shortens text one character at a time from the end until its measured width is no more
        /// than width, measuring each candidate at width 10000. For example, if "Hello" measures
        /// 50, "Hell" measures 38 and width is 40, one pass leaves "Hell". Trim and the appended
        /// suffix apply only when the text was shortened. The suffix is added after the last
        /// measurement, so the result can be wider than width. text must be a string or the cast
        /// throws. If even the empty string measures wider than width, the next pass calls
        /// Substring with length -1, which throws.
        /// </summary>
        public static string mYUc(object text, double width, object font, bool ellipsis, bool trim)
        {
            wrnp size = cYUn(text, font, 10000d, true);
            double measured = size.Width;
            int length = ((string)text).Length;
            bool flag = false;
            while (measured > width)
            {
                length--;
                text = ((string)text).Substring(0, length);
                size = cYUn(text, font, 10000d, true);
                measured = size.Width;
                flag = true;
            }

            if (flag && trim)
            {
                text = ((string)text).Trim();
            }

            if (flag && ellipsis)
            {
                // The suffix is the string xraI.qESJ(31940) returns, appended after any trim.
                text = string.Concat((string)text, xraI.qESJ(31940));
            }

            return (string)text;
        }

        /// <summary>
        /// Uses this element's Font as the measuring font.
        /// </summary>
        public string XYUI(string text, double width, bool ellipsis, bool trim)
        {
            return mYUc(text, width, Font, ellipsis, trim);
        }

        /// <summary>
        /// Assigns the fitted text to Text without trimming.
        /// </summary>
        public void LYUE(string text, double width, bool ellipsis)
        {
            Text = XYUI(text, width, ellipsis, false);
        }

        [SpecialName]
        public bool CYQZ()
        {
            // A reference comparison, false whenever there is no host.
            return Host != null && (object)Host.PYZx() == (object)this;
        }

        [SpecialName]
        public void jYQP(bool value)
        {
            // Does nothing without a host or when the state already matches value, so FF7X is
            // raised only when a change was actually requested.
            if (Host == null)
            {
                return;
            }
            if (CYQZ() == value)
            {
                return;
            }
            if (value)
            {
                Host.EYTi(this);
            }
            else
            {
                Host.HYT3();
            }
            FF7X(EventArgs.Empty);
        }

        [SpecialName]
        public bool vYQw()
        {
            // True if the host's PYZx is this element, or if jHD.b2eI accepts qYKA with the same
            // check applied recursively to its elements.
            if (Host == null)
            {
                return false;
            }
            if ((object)Host.PYZx() == (object)this)
            {
                return true;
            }
            return jHD.b2eI<kwG>(qYKA, (kwG x) => x.vYQw());
        }

        [SpecialName]
        public prxs YYQa()
        {
            // Pairs Size with the position from yYQp.
            wrnp size = Size;
            return size.hcIq(yYQp());
        }

        [SpecialName]
        public prxs SYQV()
        {
            // Pairs Size with srxh.BcjK mapped through FYUe relative to the host.
            wrnp size = Size;
            return size.hcIq(FYUe(srxh.BcjK, true));
        }

        [SpecialName]
        public srxh yYQp()
        {
            // Adds Location to the position of the element xYQN returns, recursing up the chain.
            // For example, Location (10,5) with a parent at (100,50) gives (110,55).
            if (xYQN() == null)
            {
                return Location;
            }
            return Location + xYQN().yYQp();
        }

        public srxh FYUe(srxh point, bool relativeToHost = true)
        {
            // The host's yFxh() is subtracted only when relativeToHost is true and a host is
            // attached; otherwise the point is offset by the position alone.
            if (relativeToHost && Host != null)
            {
                return point + yYQp() - Host.yFxh();
            }
            return point + yYQp();
        }

        /// <summary>
        /// This and each later add method create their WeakEvent on the first add; the matching
        /// remove methods use ?. so they do nothing if nothing was ever added.
        /// </summary>
        [SpecialName]
        public void rYoQ(EventHandler handler)
        {
            if (JYfc == null)
            {
                JYfc = new WeakEvent();
            }
            JYfc.Add(handler, true);
        }

        [SpecialName]
        public void UYoL(EventHandler handler)
        {
            JYfc?.Remove(handler);
        }

        [SpecialName]
        public void WYoo(EventHandler<I7e> handler)
        {
            if (HYfI == null)
            {
                HYfI = new WeakEvent<I7e>();
            }
            HYfI.Add(handler, true);
        }

        [SpecialName]
        public void nYoK(EventHandler<I7e> handler)
        {
            HYfI?.Remove(handler);
        }

        [SpecialName]
        public void AYoT(EventHandler<I7e> handler)
        {
            if (bYfE == null)
            {
                bYfE = new WeakEvent<I7e>();
            }
            bYfE.Add(handler, true);
        }

        [SpecialName]
        public void oYoZ(EventHandler<I7e> handler)
        {
            bYfE?.Remove(handler);
        }

        [SpecialName]
        public void HYoW(EventHandler<I7e> handler)
        {
            if (CYfe == null)
            {
                CYfe = new WeakEvent<I7e>();
            }
            CYfe.Add(handler, true);
        }

        [SpecialName]
        public void HYow(EventHandler<I7e> handler)
        {
            CYfe?.Remove(handler);
        }

        [SpecialName]
        public void RYoa(EventHandler<I7e> handler)
        {
            if (RYf1 == null)
            {
                RYf1 = new WeakEvent<I7e>();
            }
            RYf1.Add(handler, true);
        }

        [SpecialName]
        public void GYoH(EventHandler<I7e> handler)
        {
            RYf1?.Remove(handler);
        }

        /// <summary>
        /// Raised by the Host setter after uYfu is assigned, so handlers see the new host.
        /// </summary>
        protected virtual void MFdD(EventArgs args)
        {
            if (cYKH != null)
            {
                cYKH.Raise(this, args);
            }
        }

        /// <summary>
        /// Raised by the Host setter before any detach step, while Host still returns the old host.
        /// </summary>
        protected virtual void OFd9(EventArgs args)
        {
            if (GYKa != null)
            {
                GYKa.Raise(this, args);
            }
        }

        [SpecialName]
        public void sYod(EventHandler<I7e> handler)
        {
            if (NYfq == null)
            {
                NYfq = new WeakEvent<I7e>();
            }
            NYfq.Add(handler, true);
        }

        [SpecialName]
        public void bYok(EventHandler<I7e> handler)
        {
            NYfq?.Remove(handler);
        }

        [SpecialName]
        public void YYo6(EventHandler<I7e> handler)
        {
            if (LYfY == null)
            {
                LYfY = new WeakEvent<I7e>();
            }
            LYfY.Add(handler, true);
        }

        [SpecialName]
        public void WYos(EventHandler<I7e> handler)
        {
            LYfY?.Remove(handler);
        }

        [SpecialName]
        public void wYo9(EventHandler<I7e> handler)
        {
            if (CYfn == null)
            {
                CYfn = new WeakEvent<I7e>();
            }
            CYfn.Add(handler, true);
        }

        [SpecialName]
        public void IYom(EventHandler<I7e> handler)
        {
            CYfn?.Remove(handler);
        }

        /// <summary>
        /// This and the other I7e raisers from here on are split two ways: the virtual ones can be
        /// overridden, while qYUO, VYU2, MYUg and BYUq cannot.
        /// </summary>
        protected internal virtual void gFdU(I7e args)
        {
            if (RYf1 != null)
            {
                RYf1.Raise(this, args);
            }
        }

        /// <summary>
        /// JYfc is the non-generic list filled by rYoQ with plain EventHandler delegates; it is
        /// raised here with the I7e args.
        /// </summary>
        protected internal void qYUO(I7e args)
        {
            if (JYfc != null)
            {
                JYfc.Raise(this, args);
            }
        }

        protected internal virtual void yFdj(I7e args)
        {
            if (CYfe != null)
            {
                CYfe.Raise(this, args);
            }
        }

        protected internal void VYU2(I7e args)
        {
            if (CYfn != null)
            {
                CYfn.Raise(this, args);
            }
        }

        protected internal virtual void xFds(I7e args)
        {
            if (HYfI != null)
            {
                HYfI.Raise(this, args);
            }
        }

        protected internal void MYUg(I7e args)
        {
            if (LYfY != null)
            {
                LYfY.Raise(this, args);
            }
        }

        protected internal void BYUq(I7e args)
        {
            if (NYfq != null)
            {
                NYfq.Raise(this, args);
            }
        }

        protected internal virtual void lFdi(I7e args)
        {
            if (bYfE != null)
            {
                bYfE.Raise(this, args);
            }
        }
    }
}
