/*
 * A GridDefinition subclass that assembles an editor view around a client. The constructor builds
 * the header controls and the canvas element HciR, then wires input handlers to HciR. Each event
 * source has a pair of public add/remove methods, and private raisers fire those sources with this
 * instance as sender. Layout helpers create a layout with browser line height and can center it in
 * the scroll viewport once the diagram has been measured into it. The remaining members read and
 * write boolean flags, and xcs5 also recomputes a derived value when its flag changes.
 */
namespace Lc1K
{
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Platform;
    using Quaratia.Platform.RichTextServices;
    using B12G;
    using b14t;
    using eAZd;
    using Menus;
    using gUig;
    using HMfC;
    using iU02;
    using lLQ0;
    using Size2D = global::Geometry.Size2D;
    using Mcac;
    using MU4H;
    using oM1j;
    using pA5n = global::Geometry.Rect;
    using qsM;
    using System;
    using System.Collections.Generic;
    using uckM;
    using UcSn;
    using V15o;
    using WcKk;
    using WUWq;
    using xAkU;
    using dAPE = global::Quaratia.Geometry.Vector2D;
    using XOFN;
    using YUp2;

    public partial class Mc1u : GridDefinition
    {
        /// <summary>
        /// VcOB builds the header button and sizes HciR before the two h12m items are created and
        /// added through pOFV. qci4 is added to HciR hidden, and only then does RcO3 attach the
        /// canvas input handlers.
        /// </summary>
        public Mc1u(MsA client)
        {
            dLvA.DLvO.MTTr();
            Client = client;
            LcTs(new RcKa(this));
            VcOB();
            EciP = new kVHJ(this);
            Eci5 = new TVHc(this);
            dcY2 = C123.h12m(yUir.AU30(), true, lcLl, ELQe.ULf1(195014), false);
            pOFV(dcY2);
            Wc3I = C123.h12m(yUir.kU3X(), false, ScFx, ELQe.ULf1(195044), false);
            pOFV(Wc3I);
            qci4 = new IU49
            {
                Visible = false
            };
            HciR.vOFS(qci4, true);
            NcOb();
            RcO3();
            Jc1k();
        }

        /// <summary>
        /// Passes the YcaN entries that qVk1 gets from Eci8 to OVRL, with a callback that calls fbh
        /// on each item.
        /// </summary>
        public void tcOi()
        {
            eVaz.mVap.OVRL(eVaz.mVap.qVk1<YcaN>(Eci8), item => item.fbh());
        }

        /// <summary>
        /// Creates an 18x18 button whose tooltip shows the MoveToOrigin command text and shortcut.
        /// RciD and fciC get the same 18-unit extent, this as their editor and identical fcaf
        /// settings. HciR is sized to CanvasExtent, the scroll and layout events of Hcsj() are
        /// hooked, and two-entry GridSize lists plus the four header elements are handed to the
        /// base grid.
        /// </summary>
        public void VcOB()
        {
            RMfD moveToOrigin = icBL.qLnu().MoveToOrigin;
            IckA button = new IckA();
            button.BO9L(new Size2D(18d, 18d));
            button.ToolTip = global::Menus.MenuItem.MMoR(moveToOrigin.fMvx(), moveToOrigin.Info.Shortcut, false);
            ici7 = button;
            ici7.GOLJ(XcOY);
            RciD.EO9n(18d);
            RciD.Editor = this;
            RciD.fcaf(100, 1.0, ELQe.ULf1(195070));
            fciC.RO9Q(18d);
            fciC.Editor = this;
            fciC.fcaf(100, 1.0, ELQe.ULf1(195070));
            fcA3();
            McsB(JUpJ.XUpz(HciR, Client.KLnS()));
            HciR.Size = CanvasExtent;
            Hcsj().Scrolled += ocOH;
            Hcsj().Layout += ucO9;
            bUWD(new List<GridSize> { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            iUWR(new List<GridSize> { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            WOFX(new YOFg[] { ici7, RciD, fciC, Kcsi() });
        }

        /// <summary>
        /// Clicking the button built in VcOB runs zcA0.
        /// </summary>
        private void XcOY(object sender, c14w e)
        {
            zcA0();
        }

        /// <summary>
        /// Attaches a mouse-down handler and fifteen more handlers to HciR. The += subscription
        /// adds a second copy if this runs twice, so call it once per instance.
        /// </summary>
        private void RcO3()
        {
            HciR.MouseDown += qcq5;
            HciR.hOHz(rcLu);
            HciR.BOHJ(KcL3);
            HciR.SOTL(jcLK);
            HciR.FOTV(fcLP);
            HciR.XOT1(zcLp);
            HciR.pOTA(CcFM);
            HciR.pOT6(Ycqm);
            HciR.MOT2(Tcqf);
            HciR.ROT4(qcqt);
            HciR.EOTD(bcqG);
            HciR.yOjF(FcFs);
            HciR.FOjH(jcF1);
            HciR.tOjb(gcFy);
            HciR.nOjY(YcFA);
            HciR.OOjM(pcFq);
        }

        private void VcOG(ycSv e)
        {
            tci2.Raise(this, e);
        }

        private void EcOE(EventArgs e)
        {
            dcip.Raise(this, e);
        }

        public void rcOw(ReferenceDiagramObject referenceObject)
        {
            Iciz.Raise(this, new N15m<ReferenceDiagramObject>(referenceObject));
        }

        public void YcOt(Repeater repeater)
        {
            // Inner repeaters are ignored; only a top-level repeater sends its BaseDiagram to
            // RcLH.
            if (!repeater.IsInnerRepeater)
            {
                RcLH(repeater.BaseDiagram, null);
            }
        }

        private void ucOd(N15m<(pA5n, GeometryEditType)> e)
        {
            wcBg.Raise(this, e);
        }

        /// <summary>
        /// wcOl(true) runs before ocBN subscribers are notified, so they already see its effect;
        /// acOh follows the same order for QcBc.
        /// </summary>
        private void LcOm(EventArgs e)
        {
            wcOl(true);
            ocBN.Raise(this, e);
        }

        private void acOh(EventArgs e)
        {
            wcOl(true);
            QcBc.Raise(this, e);
        }

        /// <summary>
        /// Each add/remove pair from here down registers or unregisters a handler on one event
        /// source, and every Add call passes true.
        /// </summary>
        public void Icb7(EventHandler<ycSv> handler)
        {
            tci2.Add(handler, true);
        }

        public void UcbD(EventHandler<ycSv> handler)
        {
            tci2.Remove(handler);
        }

        public void AcbR(EventHandler handler)
        {
            dcip.Add(handler, true);
        }

        public void Qcb6(EventHandler handler)
        {
            dcip.Remove(handler);
        }

        public void ccb5(EventHandler<N15m<ReferenceDiagramObject>> handler)
        {
            Iciz.Add(handler, true);
        }

        public void Ocb4(EventHandler<N15m<ReferenceDiagramObject>> handler)
        {
            Iciz.Remove(handler);
        }

        public void lcbJ(EventHandler<N15m<Repeater>> handler)
        {
            xcBx.Add(handler, true);
        }

        public void Icb2(EventHandler<N15m<Repeater>> handler)
        {
            xcBx.Remove(handler);
        }

        public void hcbz(EventHandler handler)
        {
            UcBr.Add(handler, true);
        }

        public void qcix(EventHandler handler)
        {
            UcBr.Remove(handler);
        }

        public void Qcig(EventHandler<N15m<(pA5n, GeometryEditType)>> handler)
        {
            wcBg.Add(handler, true);
        }

        public void LciN(EventHandler<N15m<(pA5n, GeometryEditType)>> handler)
        {
            wcBg.Remove(handler);
        }

        public void aciV(EventHandler handler)
        {
            ocBN.Add(handler, true);
        }

        public void SciI(EventHandler handler)
        {
            ocBN.Remove(handler);
        }

        public void tci1(EventHandler handler)
        {
            QcBc.Add(handler, true);
        }

        public void mciU(EventHandler handler)
        {
            QcBc.Remove(handler);
        }

        /// <summary>
        /// Builds a fresh layout with browser line-height rules; with center left true, it is
        /// measured against the diagram and offset to the viewport middle before being returned.
        /// </summary>
        internal PAk1 JcOo(bool center = true)
        {
            fM1T fm1T = new fM1T(LineHeightOptions.Browser);
            if (center)
            {
                IcOv(fm1T);
            }

            return fm1T;
        }

        /// <summary>
        /// Creates a layout only when the ref slot is null, storing it there and returning it. If a
        /// layout already exists, it is left as is and null is returned, so a non-null result tells
        /// the caller it made the layout.
        /// </summary>
        private PAk1 mcOQ(ref PAk1 layout)
        {
            if (layout == null)
            {
                layout = JcOo(true);
                return layout;
            }

            return null;
        }

        /// <summary>
        /// Runs iAZm with a zero vector and NaN for both size arguments and hands its IDisposable
        /// back, so the caller holds that handle. The layout is then either centered or given hFgC.
        /// </summary>
        internal IDisposable vcOf(PAk1 layout, bool center = true)
        {
            PAk1 nodeToCalculate = layout;
            IDisposable result = PAZt.iAZm(nodeToCalculate, default(dAPE), double.NaN, double.NaN);
            if (center)
            {
                IcOv(layout);
            }
            else
            {
                layout.hFgC();
            }

            return result;
        }

        /// <summary>
        /// Nothing happens without a diagram. After dLCQ fills the layout, centering goes ahead
        /// only when gc9E() holds. For each axis the offset is half the spare room; for example, a
        /// viewport width of 800 and a bounds width of 500 give offsetX 150. A bounds size at least
        /// as large as the viewport gives 0 on that axis.
        /// </summary>
        private void IcOv(PAk1 layout)
        {
            if (Diagram == null)
            {
                return;
            }

            Diagram.dLCQ(layout);
            if (!gc9E())
            {
                return;
            }

            pA5n bounds = Diagram.Bounds;
            double offsetX = 0.0;
            double offsetY = 0.0;
            Size2D size = PAZt.EASg(Hcsj().ViewportSize, layout);
            if (bounds.Width < size.Width)
            {
                offsetX = (size.Width - bounds.Width) / 2.0;
            }

            if (bounds.Height < size.Height)
            {
                offsetY = (size.Height - bounds.Height) / 2.0;
            }

            layout.jFgP(offsetX, offsetY);
        }

        public bool dcsK()
        {
            return ecBV;
        }

        public void lcsl(bool value)
        {
            ecBV = value;
        }

        public bool lcsk()
        {
            return xcBI;
        }

        private void tcs7(bool value)
        {
            xcBI = value;
        }

        private bool AcsC()
        {
            return ocBy;
        }

        private void gcsR(bool value)
        {
            ocBy = value;
        }

        public bool rcsP()
        {
            return GcB1;
        }

        /// <summary>
        /// GcB1 and the GcTZ recomputation change only on a real transition, but RcsS().tcK3 is
        /// cleared on every call, even when the value is unchanged.
        /// </summary>
        private void xcs5(bool value)
        {
            if (GcB1 != value)
            {
                GcB1 = value;
                GcTZ(TcbS() && GcB1 && Ucjn() == zcbQ());
            }

            RcsS().tcK3 = false;
        }

        /// <summary>
        /// True only when neither icYd nor AcBU is set.
        /// </summary>
        public bool xcs8()
        {
            if (!icYd && !AcBU)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gives the same result as xcs8 by another branch order: false when icYd is set, otherwise
        /// the inverse of AcBU.
        /// </summary>
        public bool Lcs2()
        {
            if (icYd)
            {
                return false;
            }

            return !AcBU;
        }

        public void xcOn(bool value)
        {
            AcBU = value;
        }
    }
}
