/*
 * Holds an ordered node collection in mPA and a list of selected node ids in DPo, and offers
 * lookup by index and by Guid, single-node selection, adding and removing ids, and weak-event
 * registration. Selecting a single id through IZl (or jZY, Hf1, lfu) runs KFr5, which calls hfC on
 * each currently selected node, then wFrS, which overwrites DPo and raises dPf through GFrQ. IZl
 * then raises zPK through df3, so dPf subscribers hear of a change before zPK subscribers. Each
 * add/remove pair and each raise method works on its own weak event field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using bV0;
using eCr;
using FHt;
using irxv;
using jVJ;
using kHp;
using QTG;
using Quaratia.Platform;
using Ywq;

namespace eVe
{
    public partial class AVr : Gwu
    {
        public readonly Vrhy.srkz cPi;

        private int GP3;

        private int kPF;

        private int SPS;

        private bool cP5;

        public bool IPy;

        private bool PPJ;

        private srxh RP4;

        /// <summary>
        /// Owned items that ufq searches by the node each item reports through AyV().
        /// </summary>
        public readonly List<OwnedItem> IPd = new List<OwnedItem>();

        protected MCy lPk;

        protected readonly lZQ mPA;

        /// <summary>
        /// Selected ids in selection order; JZ1 returns this same list, so callers that mutate it
        /// change the selection without any event being raised.
        /// </summary>
        private readonly List<Guid> DPo;

        private readonly EventHelpers.WeakEvent zPK;

        private readonly EventHelpers.WeakEvent dPf;

        private readonly WeakEvents.WeakEvent<AVr.NZ0> CPT;

        private readonly WeakEvents.WeakEvent<B5z.g5l> UPZ;

        private readonly WeakEvents.WeakEvent<ykV.NkK> XPP;

        private readonly WeakEvents.WeakEvent<B5z.g5l> tPW;

        private readonly EventHelpers.WeakEvent GPw;

        private int ePM;

        private bool tPa;

        public bool UPH;

        private bool DPV;

        private static readonly I2H.M2U WPD;

        private static bool qPp;

        private Guid cPv;

        private Guid aPX;

        private static readonly I2H.M2U VPB;

        private Guid rPb;

        private static AVr OPN;

        private string hP0;

        private string KPC;

        private iej.eew cP8;

        protected bool EPt;

        protected bool RPz;

        private srxh rWr;

        private Guid YWj;

        private readonly BGc.IGt<OVo> WW7;

        internal readonly BGc.IGt<OVo> mWG;

        private readonly EventHelpers.WeakEvent fWO;

        protected Predicate<OVo> CW2;

        protected string VWg;

        protected BGc.IGt<OVo> vWq;

        protected readonly BGc.IGt<Guid> NWY;

        private OVo aWn;

        private k2w.T2W nWc;

        private b2b.T2V UWI;

        private bool bWE;

        private bool UWe;

        private nWe.TWr CW1;

        private bool QWu;

        internal static AVr O1W;

        /// <summary>
        /// Matches by reference identity with object.ReferenceEquals, not by Equals, so an equal
        /// but different node instance yields no match.
        /// </summary>
        public OwnedItem ufq(OVo node)
        {
            return FHt.jHD.i2e2<OwnedItem>(IPd, delegate(OwnedItem item)
            {
                return object.ReferenceEquals(item.AyV(), node);
            });
        }

        public IEnumerable<OVo> YTh()
        {
            return mPA;
        }

        public IEnumerable<OVo> GTK()
        {
            return mPA.BOUx();
        }

        public int oTT()
        {
            return mPA.Count;
        }

        /// <summary>
        /// Index 0 of mPA; Hf1 and lfl check oTT() &gt; 0 before calling it.
        /// </summary>
        public OVo lTP()
        {
            return JfE(0);
        }

        public OVo DfY(Guid id)
        {
            return mPA.COUy(id);
        }

        protected internal int Efn(OVo node)
        {
            return mPA.aOUl(node);
        }

        public int efc(Guid id)
        {
            return mPA.gOUR(id);
        }

        protected bool rfI(OVo node)
        {
            return FHt.jHD.D21i<OVo>(mPA, node);
        }

        public OVo JfE(int index)
        {
            return mPA[index];
        }

        /// <summary>
        /// Combines the index lookup with ufq, so the result is the owned item whose AyV() is the
        /// node at that position.
        /// </summary>
        protected OwnedItem Kfe(int index)
        {
            return ufq(JfE(index));
        }

        public virtual bool bFr6()
        {
            return true;
        }

        public virtual bool LFrZ()
        {
            return true;
        }

        public virtual bool LFrb()
        {
            return true;
        }

        private double KP6;

        public double zTw()
        {
            return KP6;
        }

        public void BTM(double value)
        {
            KP6 = value;
        }

        private bool DPs;

        public bool XTH()
        {
            return DPs;
        }

        public void QTV(bool value)
        {
            DPs = value;
        }

        private bool aPx;

        public virtual bool gFri()
        {
            return aPx;
        }

        public virtual void mFrs(bool value)
        {
            aPx = value;
        }

        public virtual bool DFrk()
        {
            return false;
        }

        private bool HP9;

        public bool KTp()
        {
            return HP9;
        }

        public void bTv(bool value)
        {
            HP9 = value;
        }

        private bool yPm;

        public bool bTB()
        {
            return yPm;
        }

        public void DTb(bool value)
        {
            yPm = value;
        }

        private bool uPU;

        public bool VT0()
        {
            return uPU;
        }

        public void uTC(bool value)
        {
            uPU = value;
        }

        private zTq IPQ;

        public zTq aTt()
        {
            return IPQ;
        }

        public void ATz(zTq value)
        {
            IPQ = value;
        }

        private Quaratia.Platform.TreeNodeFit lPL;

        public Quaratia.Platform.TreeNodeFit JZj()
        {
            return lPL;
        }

        public void gZ7(Quaratia.Platform.TreeNodeFit value)
        {
            lPL = value;
        }

        public virtual bool nFrU()
        {
            return true;
        }

        /// <summary>
        /// The base version forwards to YZ6 and aFrR forwards to FZs; overrides can redirect both
        /// without touching the callers.
        /// </summary>
        protected virtual int KFrA()
        {
            return YZ6();
        }

        protected virtual void aFrR(int value)
        {
            FZs(value);
        }

        private bool YPh;

        private bool HZO()
        {
            return YPh;
        }

        public void WZ2(bool value)
        {
            YPh = value;
        }

        /// <summary>
        /// When an override returns true, wFrS and oFrx return before touching the selection; vFrV
        /// does not check it, so removal still works.
        /// </summary>
        protected virtual bool oFr7()
        {
            return false;
        }

        /// <summary>
        /// Does nothing on an empty collection; otherwise selects node 0 and then calls wfB.
        /// </summary>
        public void Hf1()
        {
            if (oTT() > 0)
            {
                jZY(this.lTP());
                wfB();
            }
        }

        /// <summary>
        /// Selects only the first node, in YTh() order, whose IsSelected() is true. If no node qualifies,
        /// the selection stays as it is.
        /// </summary>
        public void lfu()
        {
            foreach (OVo node in YTh())
            {
                if (node.IsSelected())
                {
                    jZY(node);
                    return;
                }
            }
        }

        /// <summary>
        /// True only when the first selected id resolves to the same instance as node 0; false when
        /// the collection is empty, even if ids are selected.
        /// </summary>
        public bool lfl()
        {
            if (oTT() <= 0)
            {
                return false;
            }
            return object.ReferenceEquals(fZq(), this.lTP());
        }

        /// <summary>
        /// Uses only the earliest id in the selection list, so with ids [B, A] this resolves B;
        /// returns null when nothing is selected.
        /// </summary>
        public OVo fZq()
        {
            if (JZ1().Count <= 0)
            {
                return null;
            }
            return DfY(JZ1()[0]);
        }

        /// <summary>
        /// A null node maps to Guid.Empty, which IZl turns into an empty selection.
        /// </summary>
        public void jZY(OVo a)
        {
            IZl((a == null) ? Guid.Empty : a.GetId());
        }

        /// <summary>
        /// Resolves each selected id through DfY in list order before passing the sequence to O2EL.
        /// </summary>
        public IEnumerable<OVo> bZc()
        {
            return FHt.jHD.O2EL<OVo>(FHt.jHD.Select<Guid, OVo>(JZ1(), new VHP<Guid, OVo>(this.DfY)));
        }

        public List<Guid> JZ1()
        {
            return DPo;
        }

        /// <summary>
        /// Returns without calling hfC or raising an event when y2e4 returns true for the current
        /// and new ids.
        /// </summary>
        protected virtual void wFrS(IReadOnlyCollection<Guid> ids)
        {
            if (oFr7())
            {
                return;
            }
            if (FHt.jHD.y2e4<Guid>(JZ1(), ids, false))
            {
                return;
            }
            // The previous ids are copied before Clear so they can still be passed to b2e3 after
            // the list is overwritten.
            List<Guid> previous = FHt.jHD.c2ed<Guid>(JZ1());
            JZ1().Clear();
            JZ1().AddRange(ids);
            // hfC is called for each id that b2e3 yields from the previous and new lists,
            // resolving each through DfY.
            foreach (Guid id in FHt.jHD.b2e3<Guid>(previous, ids))
            {
                hfC(DfY(id), -1);
            }
            GFrQ(AVr.SelectionType.Set);
        }

        /// <summary>
        /// Contains is not checked, so adding an id already in the list appends a second entry.
        /// </summary>
        protected virtual void oFrx(Guid id)
        {
            if (oFr7())
            {
                return;
            }
            JZ1().Add(id);
            hfC(DfY(id), -1);
            GFrQ(AVr.SelectionType.Add);
        }

        /// <summary>
        /// An id not in the list is a no-op with no event; List.Remove drops only the first
        /// occurrence of a repeated id.
        /// </summary>
        protected virtual void vFrV(Guid id)
        {
            if (!JZ1().Contains(id))
            {
                return;
            }
            JZ1().Remove(id);
            hfC(DfY(id), -1);
            GFrQ(AVr.SelectionType.Remove);
        }

        /// <summary>
        /// Example: with selection [A], IZl(A) returns at the second check without events; with [A,
        /// B], IZl(A) continues and leaves [A].
        /// </summary>
        public void IZl(Guid id)
        {
            if (FHt.jHD.pqo(JZ1()) && id == Guid.Empty)
            {
                return;
            }
            if (JZ1().Count == 1 && JZ1()[0] == id)
            {
                return;
            }
            // The whole update runs inside the scope returned by Host.PFV5, which is disposed
            // after the zPK event is raised.
            using (Host.PFV5())
            {
                // Runs hfC on the old selection before it is replaced.
                KFr5();
                wFrS((id == Guid.Empty) ? new Guid[0] : new Guid[] { id });
                // A second KFr5 pass runs hfC on the new selection when F2en returns true.
                if (FHt.jHD.F2en<Guid>(JZ1()))
                {
                    KFr5();
                }
                df3(EventArgs.Empty);
            }
        }

        internal bool ufR(Guid id)
        {
            return JZ1().Contains(id);
        }

        /// <summary>
        /// Passes -1 to hfC for every node bZc yields from the current selection.
        /// </summary>
        protected virtual void KFr5()
        {
            foreach (OVo node in this.bZc())
            {
                hfC(node, -1);
            }
        }

        /// <summary>
        /// With recursive set, it walks the GetChildren() children depth first, parent before children.
        /// </summary>
        public void ffi(OVo node, bool recursive = false)
        {
            hfC(node, -1);
            if (!recursive)
            {
                return;
            }
            foreach (OVo child in node.GetChildren())
            {
                ffi(child, true);
            }
        }

        /// <summary>
        /// Both results are derived from bZc, so they follow the selection list order.
        /// </summary>
        public bool TZi()
        {
            return FHt.jHD.F2en<OVo>(this.bZc());
        }

        public OVo GZF()
        {
            return FHt.jHD.First<OVo>(this.bZc());
        }

        /// <summary>
        /// Handlers are added to the zPK weak event with true as the second argument; the same call
        /// shape is used by every add method below.
        /// </summary>
        public void NZN(EventHandler handler)
        {
            zPK.Add(handler, true);
        }

        public void BZ0(EventHandler handler)
        {
            zPK.Remove(handler);
        }

        protected void df3(EventArgs e)
        {
            zPK.Raise(this, e);
        }

        public void xZ8(EventHandler handler)
        {
            dPf.Add(handler, true);
        }

        public void hZt(EventHandler handler)
        {
            dPf.Remove(handler);
        }

        /// <summary>
        /// The base version ignores the type and raises dPf with EventArgs.Empty; overrides receive
        /// Set, Add or Remove from wFrS, oFrx and vFrV.
        /// </summary>
        protected virtual void GFrQ(AVr.SelectionType type)
        {
            dPf.Raise(this, EventArgs.Empty);
        }

        public void PPr(EventHandler<AVr.NZ0> handler)
        {
            CPT.Add(handler, true);
        }

        public void cPj(EventHandler<AVr.NZ0> handler)
        {
            CPT.Remove(handler);
        }

        /// <summary>
        /// Public and virtual, so outside code can raise CPT directly and overrides can change how
        /// it is raised.
        /// </summary>
        public virtual void CFrW(AVr.NZ0 e)
        {
            CPT.Raise(this, e);
        }

        public void QPG(EventHandler<B5z.g5l> handler)
        {
            UPZ.Add(handler, true);
        }

        public void vPO(EventHandler<B5z.g5l> handler)
        {
            UPZ.Remove(handler);
        }

        public virtual void uFrH(B5z.g5l e)
        {
            UPZ.Raise(this, e);
        }

        public void cPg(EventHandler<ykV.NkK> handler)
        {
            XPP.Add(handler, true);
        }

        public void uPq(EventHandler<ykV.NkK> handler)
        {
            XPP.Remove(handler);
        }

        public virtual void DFrX(ykV.NkK e)
        {
            XPP.Raise(this, e);
        }

        public void UPn(EventHandler<B5z.g5l> handler)
        {
            tPW.Add(handler, true);
        }

        public void IPc(EventHandler<B5z.g5l> handler)
        {
            tPW.Remove(handler);
        }

        /// <summary>
        /// tPW and UPZ both carry B5z.g5l arguments but are separate subscriber lists; this raiser,
        /// unlike uFrH, is not virtual.
        /// </summary>
        public void YfF(B5z.g5l e)
        {
            tPW.Raise(this, e);
        }

        public void tPE(EventHandler handler)
        {
            GPw.Add(handler, true);
        }

        public void XPe(EventHandler handler)
        {
            GPw.Remove(handler);
        }

        /// <summary>
        /// Protected, so only this class and derived classes raise GPw.
        /// </summary>
        protected void efS(EventArgs e)
        {
            GPw.Raise(this, e);
        }
    }
}
