/*
 * Holds the state of a text element that is drawn through Direct2D: a document object in bqw4, a
 * position, an optional explicit size, a rotation and visibility, plus a device context, bitmap
 * and surface that it owns. Several setters store their value and then call gqYe(true), and some
 * call iqYh first. rqG9 builds the element's rectangle from its location and either the explicit
 * size or the host's size, and CqGT clips that rectangle against the host. Events go through
 * weak-event wrappers. Two of them can be held back while a flag scope is active and are raised
 * later by rqYm. Dispose releases the owned resources.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.RichTextServices;
using SharpDX.Direct2D1;

namespace MqYG
{
    public partial class cqY3 : DqMf.jqMQ, NqHr.GqHx, GVn3.aVnY, fVnE.sVnG, IDisposable
    {
        private kqYY.tqYB Eqw6;
        private LineHeightOptions wqwP;
        private bool Jqw5;
        private oqob.jqoj bqw4;
        public zUR5.xURP bqw8;
        public bool DqwJ;
        private double qqw2;
        private List<global::Geometry.Rect> fqwp;
        private global::Geometry.Rect oqwz;
        private HqmH.Yqm9 Aqtx;
        private lqHN.yqHg rqtr;
        private KABK.fABu hqtg;
        private cOam.GOad wqtN;
        private global::Geometry.Rect? Fqtc;
        private global::Quaratia.Geometry.Vector2D kqtV;
        private global::Geometry.Size2D? FqtI;
        private global::Quaratia.Geometry.Vector2D zqty;
        private float lqt1;
        private bool TqtU;
        private bool VqtO;
        private DeviceContext OqtA;
        private SharpDX.Direct2D1.Bitmap PqtM;
        private bool Lqtq;
        private double iqtL;
        private KqnU zqtF;
        private bool wqts;
        private readonly lIy9.WeakEvent<O155.J15P> Tqt9;
        private readonly lIy9.WeakEvent<j1J6.r1JR> SqtH;
        private readonly pIyO.SimpleWeakEvent CqtT;
        private readonly pIyO.SimpleWeakEvent Cqtj;
        /// <summary>
        /// Set when oqYw is blocked, so that rqYm raises qLp7 later; Uqti plays the same role for
        /// ILW6.
        /// </summary>
        private bool zqtb;
        private bool Uqti;
        private readonly pIyO.SimpleWeakEvent kqtB;
        private readonly pIyO.SimpleWeakEvent xqtY;
        private readonly lIy9.WeakEvent<S18i.p18b> rqt3;
        /// <summary>
        /// Fixed amount used by RqG0 in full and by uqGX as half, but only when hqEx() is false.
        /// </summary>
        private readonly int iqtG;
        private bool rqtE;
        private bool Pqtw;
        private List<KqnU> Dqtt;
        private List<KqnU> rqtd;
        private readonly lIy9.WeakEvent<S18i.p18b> eqtm;
        private bool Qqth;
        public static readonly Quaratia.Constants.AxKeys[] Dqto;
        private bool fqtQ;
        private bool Mqtf;
        private M1kH.V1k9 nqtv;
        private int Bqtn;
        private bool Dqte;
        private nint Hqt0;
        private bool kqtW;
        private bool dqtX;
        private List<global::Geometry.Rect> dqtZ;
        private List<global::Geometry.Rect> NqtS;
        private bool aqtu;
        private nint JqtK;
        private nint Mqtl;
        private global::Quaratia.Geometry.Vector2D gqta;
        private bool kqtk;
        private bool Sqt7;
        private bool OqtD;
        private XqYU.MqY1 jqtC;
        private bool mqtR;
        private XqYU.MqY1 bqt6;
        private int QqtP;
        private XqYU.MqY1 Eqt5;
        private int Wqt4;
        private float? Rqt8;
        private readonly lIy9.WeakEvent<O155.J15P> AqtJ;
        private readonly lIy9.WeakEvent<EventArgs> yqt2;
        private readonly lIy9.WeakEvent<EventArgs> yqtp;
        private readonly lIy9.WeakEvent<O155.J15P> kqtz;
        private bool eqdx;
        private Quaratia.Platform.Controls.Capabilities rqdr;
        private bool Pqdg;
        private bool UqdN;
        private bool Pqdc;
        private bool lqdV;
        private bool AqdI;
        internal static cqY3 yHue;

        private kqYY.tqYB yq3u()
        {
            return this.Eqw6;
        }

        private void oq3K(kqYY.tqYB value)
        {
            Eqw6 = value;
        }

        /// <summary>
        /// Returns the host's cFVz() result, or IntPtr.Zero when no host is set.
        /// </summary>
        public nint rq3a()
        {
            lqHN.yqHg host = bqGx();
            if (host != null)
            {
                return host.cFVz();
            }
            return IntPtr.Zero;
        }

        public LineHeightOptions Sq37()
        {
            return wqwP;
        }

        private void wq3D(LineHeightOptions value)
        {
            wqwP = value;
        }

        public bool xq3R()
        {
            return Jqw5;
        }

        private void Rq36(bool value)
        {
            Jqw5 = value;
        }

        /// <summary>
        /// Reads bqw4 directly, so bqw4 must be set; Dispose sets it to null.
        /// </summary>
        public bool IsEmpty => bqw4.IsEmpty;

        private List<global::Geometry.Rect> Cq34()
        {
            return fqwp;
        }

        private void Gq38(List<global::Geometry.Rect> value)
        {
            fqwp = value;
        }

        private HqmH.Yqm9 pq32()
        {
            return Aqtx;
        }

        private void Tq3p(HqmH.Yqm9 value)
        {
            Aqtx = value;
        }

        public lqHN.yqHg bqGx()
        {
            return rqtr;
        }

        /// <summary>
        /// Stores the host before calling iqYh, so that call already sees the new host.
        /// </summary>
        public void jqGr(lqHN.yqHg value)
        {
            rqtr = value;
            iqYh();
        }

        public KABK.fABu BackgroundColor
        {
            get
            {
                return hqtg;
            }
            set
            {
                // The value is stored first, so gqYe(true) runs with the new colour in place.
                hqtg = value;
                gqYe(true);
            }
        }

        public cOam.GOad sqGV()
        {
            return wqtN;
        }

        public void hqGI(cOam.GOad value)
        {
            wqtN = value;
        }

        public global::Geometry.Rect? qqG1()
        {
            return Fqtc;
        }

        public void cqGU(global::Geometry.Rect? value)
        {
            Fqtc = value;
        }

        public global::Quaratia.Geometry.Vector2D NqGA()
        {
            return kqtV;
        }

        public void sqGM(global::Quaratia.Geometry.Vector2D value)
        {
            kqtV = value;
            // Only gqYe(true) follows a move; unlike the size setter, iqYh is not called.
            gqYe(true);
        }

        public global::Geometry.Size2D? rqGL()
        {
            return FqtI;
        }

        /// <summary>
        /// Runs iqYh and then gqYe(true), in that order, each time it is called, even when the
        /// value is unchanged.
        /// </summary>
        public void qqGF(global::Geometry.Size2D? value)
        {
            FqtI = value;
            iqYh();
            gqYe(true);
        }

        /// <summary>
        /// Example: location (10,20), no explicit size and a host rect of 300x100 gives a rect at
        /// (10,20) of size 300x100. With neither an explicit size nor a host the size is
        /// Size2D.Zero, and the location is kept.
        /// </summary>
        public global::Geometry.Rect rqG9()
        {
            global::Quaratia.Geometry.Vector2D location = NqGA();
            global::Geometry.Size2D? explicitSize = rqGL();
            global::Geometry.Size2D size;
            if (explicitSize.HasValue)
            {
                size = explicitSize.GetValueOrDefault();
            }
            else
            {
                lqHN.yqHg host = bqGx();
                if (host == null)
                {
                    size = global::Geometry.Size2D.Zero;
                }
                else
                {
                    global::Geometry.Rect hostRect = host.Rect;
                    size = hostRect.Size;
                }
            }

            return (global::Geometry.Rect)new ValueTuple<global::Quaratia.Geometry.Vector2D, global::Geometry.Size2D>(location, size);
        }

        /// <summary>
        /// Without a host, or with a host whose Root is null, returns rqG9() unclipped. Otherwise
        /// it returns the intersection with the rectangle that Fqiv.nqif.Dqie computes for the
        /// host.
        /// </summary>
        public global::Geometry.Rect CqGT()
        {
            lqHN.yqHg host = bqGx();

            YqMn.bqMv root;
            if (host == null)
            {
                root = null;
            }
            else
            {
                root = host.Root;
            }

            if (root == null)
            {
                return rqG9();
            }

            return rqG9().Intersection(Fqiv.nqif.Dqie(bqGx()));
        }

        public global::Quaratia.Geometry.Vector2D bqGb()
        {
            return zqty;
        }

        public void GqGi(global::Quaratia.Geometry.Vector2D value)
        {
            zqty = value;
        }

        /// <summary>
        /// Converts Rotation from degrees to radians using a float pi; for example, 90 gives about
        /// 1.5707964.
        /// </summary>
        public float cqGY()
        {
            return Rotation * 3.14159274f / 180f;
        }

        public float Rotation
        {
            get
            {
                return lqt1;
            }
            set
            {
                lqt1 = value;
            }
        }

        public bool Visible
        {
            get
            {
                return TqtU;
            }
            set
            {
                TqtU = value;
                gqYe(true);
            }
        }

        /// <summary>
        /// Scales the point by Scale, adds the location, then maps it through the host Root's jFVa.
        /// Unlike CqGT there is no null check, so a host and its Root must both exist.
        /// </summary>
        public global::Quaratia.Geometry.Vector2D mqYE(global::Quaratia.Geometry.Vector2D point)
        {
            return bqGx().Root.jFVa(point * Scale + NqGA());
        }

        public DeviceContext FqGd()
        {
            return OqtA;
        }

        private void MqGm(DeviceContext value)
        {
            OqtA = value;
        }

        public SharpDX.Direct2D1.Bitmap tqGo()
        {
            return PqtM;
        }

        private void sqGQ(SharpDX.Direct2D1.Bitmap value)
        {
            PqtM = value;
        }

        public double BqGv()
        {
            return iqtL;
        }

        /// <summary>
        /// Changes within 1e-05 of the current value are ignored, so iqYh and gqYe are not rerun.
        /// For example, 1.0 to 1.000005 does nothing, while 1.0 to 1.1 stores the value and runs
        /// both.
        /// </summary>
        public void iqGn(double value)
        {
            if (!global::Utilities.Numerics.NumericExtensions.IsNear(iqtL, value, 1e-05))
            {
                iqtL = value;
                iqYh();
                gqYe(true);
            }
        }

        public void yqw9(EventHandler<O155.J15P> handler)
        {
            Tqt9.Add(handler, true);
        }

        public void aqwH(EventHandler<O155.J15P> handler)
        {
            Tqt9.Remove(handler);
        }

        /// <summary>
        /// Handlers are raised first; pqYp runs afterwards, and only when kqtW is set.
        /// </summary>
        public virtual void wFIy(O155.J15P e)
        {
            Tqt9.Raise(this, e);
            if (kqtW)
            {
                pqYp();
            }
        }

        public void Nqwj(EventHandler<j1J6.r1JR> handler)
        {
            SqtH.Add(handler, true);
        }

        public void tqwb(EventHandler<j1J6.r1JR> handler)
        {
            SqtH.Remove(handler);
        }

        public virtual void GLaE(j1J6.r1JR e)
        {
            SqtH.Raise(this, e);
        }

        public void wqwB(EventHandler handler)
        {
            CqtT.Add(handler, true);
        }

        public void eqwY(EventHandler handler)
        {
            CqtT.Remove(handler);
        }

        public virtual void qLp7(EventArgs e)
        {
            CqtT.Raise(this, e);
        }

        public void fqwG(EventHandler handler)
        {
            Cqtj.Add(handler, true);
        }

        public void oqwE(EventHandler handler)
        {
            Cqtj.Remove(handler);
        }

        public virtual void ILW6(EventArgs e)
        {
            Cqtj.Raise(this, e);
        }

        /// <summary>
        /// While YqGp() is true or wqts is set, the event is not raised and only zqtb is set.
        /// Several blocked calls therefore become a single later raise in rqYm.
        /// </summary>
        private void oqYw()
        {
            if (YqGp() || wqts)
            {
                zqtb = true;
                return;
            }
            qLp7(EventArgs.Empty);
        }

        /// <summary>
        /// Same deferral as oqYw, but it records Uqti and later raises ILW6.
        /// </summary>
        private void WqYt()
        {
            if (YqGp() || wqts)
            {
                Uqti = true;
                return;
            }
            ILW6(EventArgs.Empty);
        }

        public void hqwt(EventHandler handler)
        {
            kqtB.Add(handler, true);
        }

        public void Tqwd(EventHandler handler)
        {
            kqtB.Remove(handler);
        }

        public virtual void PFI1(EventArgs e)
        {
            kqtB.Raise(this, e);
        }

        public void tqwh(EventHandler<v14U.I141> handler)
        {
            xqtY.Add(handler, true);
        }

        public void Yqwo(EventHandler<v14U.I141> handler)
        {
            xqtY.Remove(handler);
        }

        public virtual void MFIU(v14U.I141 e)
        {
            xqtY.Raise(this, e);
        }

        /// <summary>
        /// Saves the previous wqts value with this instance in a bzc state object, then sets wqts.
        /// It returns a disposable built around the state's opz callback; while wqts is set, oqYw
        /// and WqYt defer their events.
        /// </summary>
        private IDisposable uqYd()
        {
            cqY3.bzc state = new cqY3.bzc();
            state.opy = this;
            state.oldVal = wqts;
            wqts = true;
            return new YVS5.dVSP(new rVaK.dVau(state.opz), null);
        }

        /// <summary>
        /// Raises each pending event at most once, qLp7 before ILW6, and clears each flag. This
        /// method does not check wqts or YqGp itself, so callers choose when to flush.
        /// </summary>
        private void rqYm()
        {
            if (zqtb)
            {
                qLp7(EventArgs.Empty);
            }
            zqtb = false;
            if (Uqti)
            {
                ILW6(EventArgs.Empty);
            }
            Uqti = false;
        }

        public void Xqwf(EventHandler<S18i.p18b> handler)
        {
            rqt3.Add(handler, true);
        }

        public void wqwv(EventHandler<S18i.p18b> handler)
        {
            rqt3.Remove(handler);
        }

        public virtual void OL0r(S18i.p18b e)
        {
            // The flag is set on the argument before any handler runs, so every handler sees it.
            e.H183(true);
            rqt3.Raise(this, e);
        }

        /// <summary>
        /// Returns the fixed iqtG when hqEx() is false, and otherwise the value computed by zqY2().
        /// </summary>
        private double RqG0()
        {
            if (!hqEx())
            {
                return iqtG;
            }

            return zqY2();
        }

        private double uqGX()
        {
            if (!hqEx())
            {
                // Divides in float, so an odd iqtG keeps its half. For example, 5 gives 2.5; when
                // hqEx() is true the result is 0.
                return iqtG / 2f;
            }

            return 0f;
        }

        /// <summary>
        /// Releases the document, then the bitmap, then the device context, clearing the bitmap and
        /// context only after both are disposed, and then releases the surface. Each step checks
        /// for null and clears its field, so a second call finds nothing to release; Lqtq is reset
        /// at the end.
        /// </summary>
        public void Dispose()
        {
            var document = bqw4;
            if (document != null)
            {
                document.Dispose();
            }
            this.bqw4 = null;
            SharpDX.Direct2D1.Bitmap currentBitmap = this.tqGo();
            if (currentBitmap != null)
            {
                currentBitmap.Dispose();
            }
            DeviceContext deviceContext = this.FqGd();
            if (deviceContext != null)
            {
                deviceContext.Dispose();
            }
            this.sqGQ(null);
            this.MqGm(null);
            zUR5.xURP surface = bqw8;
            if (surface != null)
            {
                surface.Dispose();
            }

            this.bqw8 = null;
            Lqtq = false;
        }

        /// <summary>
        /// Returns false in every case.
        /// </summary>
        public bool fqGS()
        {
            return false;
        }
    }
}
