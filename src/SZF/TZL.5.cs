/*
 * Holds part of a tree control that keeps its nodes in HKn, rebuilds which nodes are shown, and
 * filters them through a search predicate and term. While fu5 reports an edit in progress, aLXb,
 * RSq and cSs only record pending work: vl1, a saved scroll position in jlU, an id in olO, or
 * queued nodes in dlA. gSL, attached to the client's event by the Client setter, replays that work
 * afterwards and restores scrolling. cSs is the shared step that collapses nodes, reveals
 * ancestors of matching nodes and hands the result to HKn. Assigning a Host builds or disposes the
 * edit box whose keys GS9 handles.
 */
using System;
using System.Collections.Generic;

namespace SZF
{
    public partial class TZL : YOL6.TOLR
    {
        #region Properties =============================================================================================
        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void TS1()
        {
            // Invalidation happens only while a host is attached; the node disposal, clearing and
            // size reset below run either way.
            if (Host != null)
            {
                Host.InvalidateControl(this, false);
                Host.InvalidateBounds(QLXV(), this);
            }

            // Each node is disposed while it is still reachable through HKn, before HKn.MVxs is
            // called.
            foreach (var node in HKn.nVxd())
            {
                node.Dispose();
            }
            HKn.MVxs();

            VLWa(0);
            // Height and Width are set inside the scope returned by lZa, which ends when the using
            // block exits.
            using (lZa())
            {
                Height = 0d;
                Width = MLWl();
            }
            xuZ(Guid.Empty);
            zuK(Guid.Empty);
            YZD(false);
        }

        public void zSU(fD0.rDe node, int index)
        {
            // The node receives this instance through tCu before HKn.Insert places it; index goes
            // straight to Insert, so Insert's range rules apply.
            node.tCu(this);
            HKn.Insert(index, node);
        }

        protected override void WLXH(EventArgs e)
        {
            // Each button in WKf is passed the current CO95 result before the base handler runs.
            foreach (var button in WKf) button.nO94(CO95());
            base.WLXH(e);
        }

        /// <summary>
        /// Adds the node to this instance.
        /// </summary>
        /// <param name="node">The node.</param>
        internal void xSO(fD0.rDe node)
        {
            lLWP(new BVxn(node));
            VSV(node, -1);
        }

        /// <summary>
        /// Adds the node to this instance.
        /// </summary>
        /// <param name="node">The node.</param>
        public void JSA(fD0.rDe node)
        {
            // The position comes from ySD, and the call goes through zSU, so the node is attached
            // as well as inserted.
            zSU(node, ySD());
        }

        public void aSM(Guid id)
        {
            HKn.XVx9(id);
        }

        public virtual lMoT.MMoH rLXT(fD0.rDe node)
        {
            // The base version always returns null; overrides may supply a value.
            return null;
        }

        public void RSq(Guid id)
        {
            // During an edit, the scroll position and id are saved and vl1 is set; gSL later
            // rebuilds, writes jlU back and passes olO through vZ9 to ESg.
            if (fu5())
            {
                vl1 = true;
                jlU = Host.ScrollLocation;
                olO = id;
                return;
            }

            using (VOFf(true))
            {
                // The scroll position is captured before aLXb and written back after it, so the
                // view keeps the position it had before the rebuild.
                var scrollLocation = Host.ScrollLocation;
                aLXb();
                Host.ScrollLocation = scrollLocation;
                ESg(vZ9(id));
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        private bool fu5()
        {
            // Returns false when no client is set.
            return (clI?.ValidateEditProvider ?? false);
        }

        /// <summary>
        /// Gets or sets the client.
        /// </summary>
        /// <value>The client.</value>
        public virtual qsM.MsA Client
        {
            get
            {
                return clI;
            }
            set
            {
                // gSL is unhooked from the old client and hooked to the new one; null is accepted
                // on either side.
                if (clI != null)
                {
                    clI.jLeq(gSL);
                }
                clI = value;
                if (clI != null)
                {
                    clI.aLeM(gSL);
                }
            }
        }

        private void gSL(object sender, EventArgs e)
        {
            // Only the first matching branch runs, in this priority: hly, then vl1, then wKJ, then
            // queued nodes in dlA, then ElM.
            if (hly)
            {
                QLXj();
            }
            else if (vl1)
            {
                vl1 = false;
                wKJ = false;
                // The rebuild calls cSs on all nodes and YZD(false) itself, so wKJ is cleared
                // first.
                aLXb();
            }
            else if (wKJ)
            {
                wKJ = false;
                YZD(false);
            }
            else if (eVaz.mVap.yV7Q(dlA))
            {
                cSs(eVaz.mVap.lVD1(dlA));
                YZD(false);
            }
            else if (eVaz.mVap.yV7Q(ElM))
            {
                iSc(ElM);
            }

            // Flags and both queues are cleared after whichever branch ran, including entries a
            // higher-priority branch did not process.
            hly = false;
            dlA.Clear();
            ElM.Clear();

            // Scrolling is restored only when a position was saved; jlU is then reset to
            // global::Quaratia.Geometry.Vector2D.NaN and olO to Guid.Empty, so a later event does not apply them a second
            // time.
            if (!jlU.IsNaN)
            {
                Host.ScrollLocation = jlU;
            }

            // The saved id is handled only after the scroll position has been restored.
            if (olO != Guid.Empty)
            {
                ESg(vZ9(olO));
            }
            jlU = global::Quaratia.Geometry.Vector2D.NaN;
            olO = Guid.Empty;
        }

        public virtual void QLXj()
        {

        }

        public virtual void aLXb()
        {
            // Only vl1 is set during an edit; the vl1 branch of gSL calls this method again once
            // the client raises its event.
            if (fu5())
            {
                vl1 = true;
                return;
            }

            vl1 = false;
            // Order of a rebuild: the fLXi hook, cSs over all nodes from HKn, YZD(false),
            // invalidation, Elq listeners through BSF, then ULXB with the current term when FKh is
            // set.
            fLXi();
            cSs(eVaz.mVap.lVD1(HKn));
            YZD(false);

            var host = Host;
            if (host != null) host.InvalidateControl(this, false);

            BSF();

            if (FKh)
            {
                ULXB(klF);
            }
        }

        protected virtual void fLXi()
        {
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SKY(EventHandler handler)
        {
            Elq.Add(handler, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void IK3(EventHandler handler)
        {
            Elq.Remove(handler);
        }
        public void BSF()
        {
            // Every handler added through SKY is raised with this instance as sender.
            this.Elq.Raise(this, EventArgs.Empty);
        }
        /// <summary>
        /// Search the file.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="searchTerm">The search term.</param>
        /// <param name="selectFirstFilteredNode">If set to <c>true</c>, select first filtered node.</param>
        public void Search(Predicate<fD0.rDe> filter, string searchTerm = "", bool selectFirstFilteredNode = false)
        {
            // The filter and term are stored even when no host is attached, so a later cSs or
            // rebuild uses them.
            this.llL = filter;
            this.klF = searchTerm;
            this.Ols = new zVPW.PVPe<fD0.rDe>();
            // The nodes are refreshed only with a host attached and no rebuild pending; each node
            // gets JCy(true) and CLZi(true) before cSs filters again.
            if (this.Host != null && !this.vl1)
            {
                this.HKn.rVxj();
                foreach (var node in HKn)
                {
                    node.JCy(true);
                    node.CLZi(true);
                }

                cSs(eVaz.mVap.lVD1(HKn));
                // During an edit, cSs only queues the nodes, so YZD, USr and the redraw are
                // skipped here too.
                if (!fu5())
                {
                    YZD(false);
                    USr();
                    Host.InvalidateControl(this, false);
                }

                if (selectFirstFilteredNode)
                {
                    // The node found by vV7G using the stored predicate llL is passed to Cu9.
                    this.Cu9(eVaz.mVap.vV7G(this.HKn, (fD0.rDe node) => llL(node)));
                }
            }
            if (this.FKh)
            {
                this.ULXB(searchTerm);
            }
        }

        protected virtual void ULXB(string searchTerm)
        {
        }

        public virtual zVPW.PVPe<Guid> XLXY()
        {
            return this.Ol9;
        }

        public virtual void eLX3(IEnumerable<fD0.rDe> nodes)
        {
            // Nodes are matched with the ids from XLXY by their XLZw value, those for which Ola is
            // false are kept, and the result is passed to Collapse.
            this.Collapse(eVaz.mVap.CVkx(eVaz.mVap.KVkh<fD0.rDe, Guid>(nodes, this.XLXY(), (fD0.rDe node) => node.XLZw()), (fD0.rDe node) => !this.Ola(node.XLZw())));
        }

        public virtual void wLXG(fD0.rDe node)
        {
            // Ol9 holds node ids taken from XLZw; wLXE adds to it, and XLXY exposes the same set.
            Ol9.Remove(node.XLZw());
        }

        public virtual void wLXE(fD0.rDe node)
        {
            this.Ol9.Add(node.XLZw());
        }

        protected void cSs(List<fD0.rDe> nodes)
        {
            // During an edit the nodes are only queued in dlA; gSL passes them back here later.
            if (fu5())
            {
                dlA.Add(nodes);
                return;
            }
            // When owv is true, nothing changes: Ols and OKd keep their values.
            if (eVaz.mVap.owv(nodes))
            {
                return;
            }
            // With a null or empty search term, eLX3 runs before filtering.
            if (EVXj.StringExtensions.IsNullOrEmpty(klF))
            {
                this.eLX3(nodes);
            }
            var visibleNodes = eVaz.mVap.hVCN(eVaz.mVap.CVkx(nodes, eSu));
            var parents = new zVPW.PVPe<fD0.rDe>();
            // Each node kept by eSu adds every ancestor up to the root: a match under parent P and
            // grandparent G adds P and G.
            foreach (var node in visibleNodes)
            {
                var parent = node.yLZt();
                while (parent != null)
                {
                    parents.Add(parent);
                    parent = parent.yLZt();
                }
            }
            // Ancestors selected by iSK get JCy(false).
            foreach (var parent in eVaz.mVap.gVkc(parents, iSK))
            {
                parent.JCy(false);
            }
            // Ols is built from the nodes, the kept nodes and their ancestors, handed to HKn.fVxH,
            // and OKd is reset to -1.
            Ols = eVaz.mVap.hVCN(eVaz.mVap.EVkH(eVaz.mVap.EVkH(nodes, visibleNodes), parents));
            HKn.fVxH(Ols);
            OKd = -1;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool Qu8()
        {
            return Tlb;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void huJ(bool value)
        {
            Tlb = value;
        }
        #endregion

        #region Construction ===========================================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="TZL" /> class.
        /// </summary>
        protected TZL() : base()
        {
            // dLvA.DLvO.MTTr is called before any field is set.
            dLvA.DLvO.MTTr();

            this.yKE = new XMDK.uMDu();
            this.PKw = -1;
            this.WKf = new List<l7E.i7G>();
            // The button starts with empty text and is then given a small size, a font, text and
            // centred alignment before being stored in sKv.
            nUd5.yUdP button = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            button.BUmq(Quaratia.Platform.ControlSize.Small);
            button.Font = B12G.C123.v128().TUYB();
            button.jLZp(lLQ0.ELQe.ULf1(31572));
            button.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            this.sKv = button;
            this.HKn = new TZL.LVxq();
            this.nKa = new List<Guid>();
            this.SKk = new pIyO.SimpleWeakEvent();
            this.PK7 = new pIyO.SimpleWeakEvent();
            this.IKD = new lIy9.WeakEvent<TZL.BVxn>();
            this.BKC = new lIy9.WeakEvent<B148.r144>();
            this.pKR = new lIy9.WeakEvent<zgsV.Fgsc>();
            this.uK6 = new lIy9.WeakEvent<B148.r144>();
            this.NKP = new pIyO.SimpleWeakEvent();
            this.glc = lLQ0.ELQe.ULf1(31606);
            // jlU starts as NaN, so gSL restores no scroll position until one is saved, and llL
            // starts by accepting every node.
            this.jlU = global::Quaratia.Geometry.Vector2D.NaN;
            this.dlA = new zVPW.PVPe<fD0.rDe>();
            this.ElM = new zVPW.PVPe<fD0.rDe>();
            this.Elq = new pIyO.SimpleWeakEvent();
            this.llL = (node => true);
            this.Ol9 = new zVPW.PVPe<Guid>();
            this.gug(true);
            this.ReadOnly = true;
            this.huJ(false);
            this.SS5(10d);
            this.UuA(Quaratia.Platform.TreeNodeFit.Scroll);
        }

        public override Quaratia.UI.Controls.ControlHost Host
        {
            get
            {
                return base.Host;
            }
            set
            {
                // Work happens only when the host actually changes; attaching creates a new Ulj
                // and edit box hooked to ASj and GS9, detaching disposes the edit box.
                if (Host != value)
                {
                    if (value != null)
                    {
                        Ulj = B12G.C123.O127().ALpy<xU7g.jU7r>(false, null, false);
                        var editBox = new MU4H.IU49();
                        editBox.CU4Q(Ulj);
                        editBox.DLlo(lLQ0.ELQe.ULf1(30244));
                        WlT = editBox;
                        WlT.OOjM(ASj);
                        WlT.yOjF(GS9);
                    }
                    else
                    {
                        if (WlT != null)
                        {
                            WlT.Dispose();
                        }
                        WlT = null;
                    }
                    // The base host is assigned only after the edit box has been created or
                    // disposed.
                    base.Host = value;
                }
            }
        }

        public override void Dispose()
        {
            // The base is disposed first, then each button in WKf and the edit box, and WlT is set
            // to null.
            base.Dispose();
            foreach (var button in this.WKf)
            {
                button.Dispose();
            }
            if (this.WlT != null)
            {
                this.WlT.Dispose();
            }
            this.WlT = null;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool zLXd()
        {
            return qLXm();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public virtual bool qLXm()
        {
            return bup();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool bup()
        {
            return eVaz.mVap.IVRU<XOFN.YOFg>(this.mOsB(), this.WlT);
        }

        private void GS9(object sender, S18i.p18b e)
        {
            // J18n receives true only for Enter or Escape.
            e.J18n(e.Q18m() == Quaratia.Constants.AxKeys.Enter || e.Q18m() == Quaratia.Constants.AxKeys.Escape);

            // On Escape the edit text is set back to the value from IlH.nLZv.
            if (e.Q18m() == Quaratia.Constants.AxKeys.Escape)
            {
                ((oU7I.AU7V)this.Ulj).Text = IlH.nLZv();
            }

            // When L18v is true, focus returns to this control.
            if (e.L18v())
            {
                Focus();
            }
        }
        #endregion

        public void tSH(fD0.rDe node)
        {
            // The method returns early if VCh is false, the control is read-only, LZs finds no
            // button, or the button's CO95 is false.
            if (!node.VCh())
            {
                return;
            }

            if (ReadOnly)
            {
                return;
            }

            l7E.i7G button = LZs(node);
            if (button == null)
            {
                return;
            }

            if (!button.CO95())
            {
                return;
            }
            // The node is marked with gLZf(true) and passed to VSV before dST receives its nLZv
            // value and the button's dLZ1.
            node.gLZf(true);
            VSV(node, -1);
            dST(node, node.nLZv(), button.dLZ1());
        }
    }
}
