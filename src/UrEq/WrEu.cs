/*
 * Holds the state of one element drawn inside an orTC.yrTO owner: its position, optional size,
 * rotation, scale, background, visibility, a Direct2D device context and bitmap, and several event
 * lists. Most setters that change appearance store the value and then call nI5b(true), and some
 * also call RI5V, always after the field is assigned. Two notifications, HF72 and GFrQ, are held
 * back while RI4u() is true or the uIkm flag set by fI5a is on, and KI5H raises whichever ones
 * were held back. Geometry methods combine the stored position and size with the owner's Rect and
 * Root. Dispose releases the Direct2D objects and the other disposable fields.
 */
namespace UrEq {
    using f5c;
    using Quaratia.Constants;
    using System;
    using System.Collections.Generic;

    public partial class WrEu : drTq.YrTu, DrT7.xrT5, Joz.Dol, RJr.VJy, IDisposable {
        private mrE6.DefaultImplementation dIkY;
        private Quaratia.Platform.RichTextServices.LineHeightOptions iIkn;
        private bool GIkc;
        private IrEC.UrEO WIkI;
        public I2H.M2U yIkE;
        public bool pIke;
        private double JIk1;
        private List<DrxM.prxs> nIku;
        private DrxM.prxs gIkl;
        private DrEi.MaskedFormat wIkR;
        private orTC.yrTO mIki;
        private XrKJ.WrKo SIk3;
        private SzW.rz2 TIkF;
        private DrxM.prxs? UIkS;
        private irxv.srxh TIk5;
        private xrnm.wrnp? QIky;
        private irxv.srxh RIkJ;
        private float wIk4;
        private bool RIkd;
        private bool vIkk;
        private SharpDX.Direct2D1.DeviceContext wIkA;
        private SharpDX.Direct2D1.Bitmap RIk6;
        private bool IIks;
        private double uIkx;
        private WrEu.Wr4E LIk9;
        private bool uIkm;
        private readonly WeakEvents.WeakEvent<f5i.F5X> qIkU;
        private readonly WeakEvents.WeakEvent<c7p.z7M> UIkQ;
        private readonly EventHelpers.WeakEvent SIkL;
        private readonly EventHelpers.WeakEvent UIkh;
        private bool vIko;
        private bool UIkK;
        private readonly EventHelpers.WeakEvent UIkf;
        private readonly EventHelpers.WeakEvent FIkT;
        private readonly WeakEvents.WeakEvent<P7V.y7K> HIkZ;
        private readonly int XIkP;
        private bool rIkW;
        private bool NIkw;
        private List<WrEu.Wr4E> iIkM;
        private List<WrEu.Wr4E> JIka;
        private readonly WeakEvents.WeakEvent<P7V.y7K> TIkH;
        private bool lIkV;
        public readonly static AxKeys[] jIkD;
        private bool IIkp;
        private bool gIkv;
        private H5N.B5e UIkX;
        private int EIkB;
        private bool QIkb;
        private IntPtr IIkN;
        private bool aIk0;
        private bool KIkC;
        private List<DrxM.prxs> nIk8;
        private List<DrxM.prxs> aIkt;
        private bool qIkz;
        private IntPtr nIAr;
        private IntPtr pIAj;
        private irxv.srxh CIA7;
        private bool BIAG;
        private bool gIAO;
        private bool zIA2;
        private LrEU.TextPosition lIAg;
        private bool aIAq;
        private LrEU.TextPosition hIAY;
        private int NIAn;
        private LrEU.TextPosition FIAc;
        private int mIAI;
        private float? aIAE;
        private readonly WeakEvents.WeakEvent<f5i.F5X> FIAe;
        private readonly WeakEvents.WeakEvent<EventArgs> YIA1;
        private readonly WeakEvents.WeakEvent<EventArgs> DIAu;
        private readonly WeakEvents.WeakEvent<f5i.F5X> xIAl;
        private bool fIAR;
        private Quaratia.Platform.Controls.Capabilities EIAi;
        private bool FIA3;
        private bool BIAF;
        private bool IIAS;
        private bool uIA5;
        private bool qIAy;
        private static WrEu UMGD;

        private mrE6.DefaultImplementation UIyz() {
            return this.dIkY;
        }

        private void fIJr(mrE6.DefaultImplementation a) {
            dIkY = a;
        }

        /// <summary>
        /// Returns IntPtr.Zero when no owner is attached, otherwise the value from the owner's
        /// bFXF.
        /// </summary>
        public IntPtr yIJ7() {
            orTC.yrTO f6;
            f6 = this.iIJR();
            if ((f6 == null)) {
                return IntPtr.Zero;
            }
            return f6.bFXF();
        }

        public Quaratia.Platform.RichTextServices.LineHeightOptions UIJO() {
            return this.iIkn;
        }

        private void cIJ2(Quaratia.Platform.RichTextServices.LineHeightOptions a) {
            iIkn = a;
        }

        public bool tIJq() {
            return this.GIkc;
        }

        private void GIJY(bool a) {
            GIkc = a;
        }

        /// <summary>
        /// Reads WIkI directly, so it needs WIkI to be set; Dispose sets WIkI to null.
        /// </summary>
        public bool IsEmpty {
            get {
                return this.WIkI.IsEmpty;
            }
        }

        private List<DrxM.prxs> WIJI() {
            return this.nIku;
        }

        private void NIJE(List<DrxM.prxs> a) {
            nIku = a;
        }

        private DrEi.MaskedFormat VIJ1() {
            return this.wIkR;
        }

        private void hIJu(DrEi.MaskedFormat a) {
            wIkR = a;
        }

        public orTC.yrTO iIJR() {
            return this.mIki;
        }

        /// <summary>
        /// The owner is stored before RI5V runs, so RI5V sees the new owner.
        /// </summary>
        public void uIJi(orTC.yrTO a) {
            mIki = a;
            this.RI5V();
        }

        public XrKJ.WrKo BackgroundColor {
            get {
                return SIk3;
            }
            // nI5b(true) runs after the new color is stored.
            set {
                SIk3 = value;
                this.nI5b(true);
            }
        }

        public SzW.rz2 RIJ5() {
            return this.TIkF;
        }

        public void vIJy(SzW.rz2 a) {
            TIkF = a;
        }

        public DrxM.prxs? sIJ4() {
            return this.UIkS;
        }

        public void xIJd(DrxM.prxs? a) {
            UIkS = a;
        }

        public irxv.srxh sIJA() {
            return this.TIk5;
        }

        public void UIJ6(irxv.srxh a) {
            TIk5 = a;
            this.nI5b(true);
        }

        public xrnm.wrnp? CIJx() {
            return this.QIky;
        }

        /// <summary>
        /// A null size makes yIJU fall back to the owner's rectangle size. RI5V and then nI5b(true)
        /// run after the value is stored.
        /// </summary>
        public void MIJ9(xrnm.wrnp? a) {
            QIky = a;
            this.RI5V();
            this.nI5b(true);
        }

        /// <summary>
        /// Uses the position from sIJA with a size chosen in this order: the explicit size from
        /// CIJx if set, else the owner's Rect.Size, else ncIT when there is no owner. Example: no
        /// explicit size and an owner rect of 200 by 50 give a 200 by 50 rectangle at the stored
        /// position.
        /// </summary>
        public DrxM.prxs yIJU() {
            return (DrxM.prxs)((irxv.srxh)(this.sIJA()), (xrnm.wrnp)(this.CIJx() ?? ((this.iIJR() == null)
                        ? xrnm.wrnp.ncIT
                        : this.iIJR().Rect.Size)));
        }

        /// <summary>
        /// With no owner, or an owner whose Root is null, the result is yIJU unclipped. Otherwise
        /// yIJU is intersected with the rectangle that rrE4.FrEE.wISI builds from the owner.
        /// </summary>
        public DrxM.prxs xIJL() {
            DrxM.prxs b;
            KrT3.krTG t;
            orTC.yrTO f6;
            f6 = this.iIJR();
            if ((f6 != null)) {
                t = f6.Root;
            }
            else {
                t = null;
            }
            if ((t == null)) {
                return this.yIJU();
            }
            b = this.yIJU();
            return b.Intersection(rrE4.FrEE.wISI(this.iIJR()));
        }

        public irxv.srxh lIJo() {
            return this.RIkJ;
        }

        public void tIJK(irxv.srxh a) {
            RIkJ = a;
        }

        /// <summary>
        /// Converts Rotation from degrees to radians. Example: 90 gives 90 * 3.1415927 / 180, about
        /// 1.5707964.
        /// </summary>
        public float SIJT() {
            return ((this.Rotation * 3.1415927f) / 180f);
        }

        /// <summary>
        /// Unlike Visible and BackgroundColor, this setter stores the value without calling nI5b.
        /// </summary>
        public float Rotation {
            get {
                return this.wIk4;
            }
            set {
                wIk4 = value;
            }
        }

        public bool Visible {
            get {
                return this.RIkd;
            }
            set {
                RIkd = value;
                this.nI5b(true);
            }
        }

        /// <summary>
        /// Multiplies the point by Scale, adds the position, then maps the result through the
        /// owner's Root. Example: point (2,3), Scale 2 and position (10,10) give (14,16) before
        /// OFHq. It needs both an owner and a Root.
        /// </summary>
        public irxv.srxh RI5W(irxv.srxh a) {
            return this.iIJR().Root.OFHq(((a * this.Scale) + this.sIJA()));
        }

        public SharpDX.Direct2D1.DeviceContext wIJa() {
            return this.wIkA;
        }

        private void OIJH(SharpDX.Direct2D1.DeviceContext a) {
            wIkA = a;
        }

        public SharpDX.Direct2D1.Bitmap JIJD() {
            return this.RIk6;
        }

        private void RIJp(SharpDX.Direct2D1.Bitmap a) {
            RIk6 = a;
        }

        public double kIJX() {
            return this.uIkx;
        }

        /// <summary>
        /// Values within 1E-05 of the current one are ignored, so setting 1.000004 over 1.0 does
        /// nothing. Any other change runs RI5V and then nI5b(true).
        /// </summary>
        public void EIJB(double a) {
            if ((global::MathUtilities.MathExtensions.IsClose(uIkx, a, 1E-05) != false)) {
                return;
            }
            uIkx = a;
            this.RI5V();
            this.nI5b(true);
        }

        public void IIdU(System.EventHandler<f5i.F5X> a) {
            qIkU.Add(a, true);
        }

        public void sIdQ(System.EventHandler<f5i.F5X> a) {
            qIkU.Remove(a);
        }

        /// <summary>
        /// Handlers run first, and only after them does iIyu run, and only when aIk0 is set.
        /// </summary>
        public virtual void iFXJ(f5i.F5X a) {
            qIkU.Raise(this, a);
            if ((aIk0 != false)) {
                this.iIyu();
            }
        }

        public void zIdh(System.EventHandler<c7p.z7M> a) {
            UIkQ.Add(a, true);
        }

        public void hIdo(System.EventHandler<c7p.z7M> a) {
            UIkQ.Remove(a);
        }

        public virtual void lFje(c7p.z7M a) {
            UIkQ.Raise(this, a);
        }

        public void bIdf(System.EventHandler a) {
            SIkL.Add(a, true);
        }

        public void BIdT(System.EventHandler a) {
            SIkL.Remove(a);
        }

        public virtual void HF72(System.EventArgs a) {
            SIkL.Raise(this, a);
        }

        public void qIdP(System.EventHandler a) {
            UIkh.Add(a, true);
        }

        public void oIdW(System.EventHandler a) {
            UIkh.Remove(a);
        }

        public virtual void GFrQ(System.EventArgs a) {
            UIkh.Raise(this, a);
        }

        /// <summary>
        /// While RI4u() or uIkm is true, the call only sets vIko, so any number of calls during
        /// that time collapse into one later HF72 raised by KI5H.
        /// </summary>
        private void RI5w() {
            if ((RI4u() != false) || (uIkm != false)) {
                vIko = true;
                return;
            }
            this.HF72(EventArgs.Empty);
        }

        /// <summary>
        /// Same deferral as RI5w, but it records into UIkK and raises GFrQ.
        /// </summary>
        private void OI5M() {
            if ((RI4u() != false) || (uIkm != false)) {
                UIkK = true;
                return;
            }
            GFrQ(EventArgs.Empty);
        }

        public void YIdM(System.EventHandler a) {
            UIkf.Add(a, true);
        }

        public void cIda(System.EventHandler a) {
            UIkf.Remove(a);
        }

        public virtual void yFXB(System.EventArgs a) {
            UIkf.Raise(this, a);
        }

        public void XIdV(System.EventHandler<f5c.f5L> a) {
            FIkT.Add(a, true);
        }

        public void IIdD(System.EventHandler<f5c.f5L> a) {
            FIkT.Remove(a);
        }

        public virtual void TFXK(f5c.f5L a) {
            FIkT.Raise(this, a);
        }

        /// <summary>
        /// Turns uIkm on and keeps the previous value in the closure next to this instance. The
        /// returned DisposableAction runs closure.pjt when it is disposed.
        /// </summary>
        private System.IDisposable fI5a() {
            var closure = new bzz();
            closure.pjs = this;
            closure.oldVal = uIkm;
            uIkm = true;
            return new Disposal.DisposableAction(new gHU.FHJ(closure.pjt), null);
        }

        /// <summary>
        /// Raises each deferred event at most once, HF72 before GFrQ, and clears each flag after
        /// its check. It does not test RI4u or uIkm itself, so the caller decides when deferral has
        /// ended.
        /// </summary>
        private void KI5H() {
            if ((this.vIko != false)) {
                this.HF72(EventArgs.Empty);
            }
            vIko = false;
            if ((UIkK != false)) {
                this.GFrQ(EventArgs.Empty);
            }
            UIkK = false;
        }

        public void HIdv(System.EventHandler<P7V.y7K> a) {
            HIkZ.Add(a, true);
        }

        public void sIdX(System.EventHandler<P7V.y7K> a) {
            HIkZ.Remove(a);
        }

        /// <summary>
        /// Calls uqFV(true) on the arguments before any handler receives them.
        /// </summary>
        public virtual void YFvo(P7V.y7K a) {
            a.uqFV(true);
            HIkZ.Raise(this, a);
        }

        /// <summary>
        /// When qI4R() is true the value comes from hIy1, otherwise it is XIkP converted to double.
        /// </summary>
        private double kIJN() {
            if ((qI4R() != false)) {
                return hIy1();
            }
            return XIkP;
        }

        /// <summary>
        /// Gives 0 when qI4R() is true, otherwise half of XIkP as a float. Example: XIkP 7 gives
        /// 3.5.
        /// </summary>
        private double MIJC() {
            if ((qI4R() != false)) {
                return 0f;
            }
            return (XIkP / 2f);
        }

        /// <summary>
        /// Disposes the bitmap before the device context and sets every disposed field to null.
        /// Because of that, a second call finds nothing to dispose and only clears IIks again.
        /// </summary>
        public void Dispose() {
            if ((WIkI != null)) {
                WIkI.Dispose();
            }
            WIkI = null;
            if ((JIJD() != null)) {
                this.JIJD().Dispose();
            }
            if ((this.wIJa() != null)) {
                this.wIJa().Dispose();
            }
            this.RIJp(null);
            this.OIJH(null);
            if ((yIkE != null)) {
                yIkE.Dispose();
            }
            yIkE = null;
            IIks = false;
        }

        /// <summary>
        /// Returns the constant false without reading any state.
        /// </summary>
        public bool GIJt() {
            return false;
        }
    }

}
