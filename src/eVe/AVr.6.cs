/*
 * A tree control whose nodes live in the collection mPA. It handles clearing, inserting, filtered
 * search, the set of node ids in NWY, and in-place renaming through the editor nWc and its text
 * box UWI. While the attached client reports busy (oZM), rebuilds, scroll positions, target ids
 * and node batches are parked in RPz, DPV, EPt, rWr, YWj, WW7 and mWG. OnClientUpdated replays
 * them later. The editor exists only while a Host is attached, because the Host setter creates and
 * disposes it.
 */
using System;
using System.Collections.Generic;
using BGc;
using bV0;
using B5z;
using EventHelpers;
using WeakEvents;
using eCr;
using iej;
using irxv;
using jVJ;
using Vrhy;
using ykV;
using Ywq;
using GJu = Quaratia.Platform.ControlSize;
using LJu = Quaratia.Platform.TreeNodeFit;
using Vwd = Quaratia.Constants.AxKeys;

namespace eVe
{
    public partial class AVr : Gwu
    {
        #region Methods

        #region Clear

        /// <summary>
        ///     Clears the items from the control.
        /// </summary>
        public void tfz()
        {
            // Host calls are skipped when the control is detached, so Clear also works before a
            // Host is set.
            if (Host != null)
            {
                Host.FYTc(this, false);
                Host.QYTI(xFdl(), this);
            }

            // Each node from mPA.BOUx() is disposed before mPA.Clear(), while the nodes can still
            // be reached through the collection.
            using (IEnumerator<OVo> enumerator = mPA.BOUx().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.Dispose();
                }
            }

            mPA.Clear();
            aFrR(0);
            // Height is set to 0 and Width to KFrA() inside the sfo() scope.
            using (sfo())
            {
                Height = 0;
                Width = KFrA();
            }

            // Both Guid-held states and the kfT flag are reset, so no id from before the clear
            // survives it.
            uZm(Guid.Empty);
            MZL(Guid.Empty);
            kfT(false);
        }

        #endregion

        #region Node Methods

        /// <summary>
        /// SetTree runs before the insert, so the node already has its owner when it enters mPA.
        /// </summary>
        public void sTr(OVo node, int index)
        {
            node.SetTree(this);
            mPA.Insert(index, node);
        }

        #region Event Handlers

        /// <summary>
        /// Each owned item receives the current yYLP() value before the base handler runs.
        /// </summary>
        protected override void FFdF(EventArgs e)
        {
            foreach (OwnedItem iPd in IPd)
            {
                iPd.VYLW(yYLP());
            }

            base.FFdF(e);
        }

        #endregion

        #region Private methods

        internal void zTj(OVo node)
        {
            CFrW(new NZ0(node));
            hfC(node, -1);
        }

        #endregion  // Private methods

        #region Public methods

        /// <summary>
        /// Adds the node at the index returned by oTT(), using the same path as sTr.
        /// </summary>
        public void lT7(OVo node)
        {
            sTr(node, oTT());
        }

        public void OTG(Guid id)
        {
            mPA.jOUi(id);
        }

        public virtual Vrk8.mrka HFdh(OVo node)
        {
            return null;
        }

        /// <summary>
        /// While the client is busy, this only records a pending rebuild, the current scroll and
        /// the target id. OnClientUpdated then calls dFdO, restores rWr and calls ufb(DfY(YWj)).
        /// Otherwise the same steps run now inside cYUy(true), and the scroll is captured before
        /// the rebuild so it can be restored after it.
        /// </summary>
        public void zTO(Guid id)
        {
            if (oZM())
            {
                RPz = true;
                rWr = Host.yFxh();
                YWj = id;
            }
            else
            {
                using (cYUy(true))
                {
                    srxh scroll = Host.yFxh();
                    dFdO();
                    Host.XFxe(scroll);
                    ufb(DfY(id));
                }
            }
        }

        #endregion  // Public methods

        #endregion  // Node Methods

        #region Client Methods

        /// <summary>
        /// Returns false when no client is set, so in that case nothing is deferred.
        /// </summary>
        private bool oZM()
        {
            if (cP8 != null)
            {
                return cP8.JFYe();
            }

            return false;
        }

        public virtual eew Client
        {
            get => cP8;
            // The old client's handler is removed before the new client is stored, so only the
            // current client triggers OnClientUpdated.
            set
            {
                if (cP8 != null)
                {
                    cP8.kFYF(OnClientUpdated);
                }

                cP8 = value;

                if (cP8 != null)
                {
                    cP8.hFYM(OnClientUpdated);
                }
            }
        }

        /// <summary>
        /// Runs at most one deferred action, in this priority: EPt, then a rebuild (RPz), then DPV,
        /// then the WW7 batch, then the mWG batch. All flags and both batches are cleared
        /// afterwards, even ones that were not handled. If the client is still busy, dFdO sets RPz
        /// again and the rebuild stays deferred.
        /// </summary>
        private void OnClientUpdated(object sender, EventArgs e)
        {
            if (EPt)
            {
                cFde();
            }
            else if (RPz)
            {
                RPz = false;
                // A full rebuild already covers the DPV case, so DPV is dropped here as well.
                DPV = false;
                dFdO();
            }
            else if (DPV)
            {
                DPV = false;
                kfT(false);
            }
            else if (FHt.jHD.F2en(WW7))
            {
                nTq(FHt.jHD.c2ed(WW7));
                kfT(false);
            }
            else if (FHt.jHD.F2en(mWG))
            {
                Xf0(mWG);
            }

            EPt = false;
            WW7.Clear();
            mWG.Clear();

            // The saved scroll is restored only when Kcjm() is false. Afterwards rWr returns to
            // srxh.TcjZ, the same value the constructor starts with.
            if (rWr.Kcjm() == false)
            {
                Host.XFxe(rWr);
            }

            if (YWj != Guid.Empty)
            {
                ufb(DfY(YWj));
            }

            rWr = srxh.TcjZ;
            YWj = Guid.Empty;
        }

        #endregion

        #region Tree Methods

        public virtual void cFde()
        {
        }

        /// <summary>
        /// While the client is busy, this only sets RPz. Otherwise it runs the MFd0 hook and
        /// re-filters every node in mPA through nTq. It then notifies the Host, raises the fWO
        /// event, and passes the stored VWg to SFdP when IPy is set.
        /// </summary>
        public virtual void dFdO()
        {
            if (oZM() == false)
            {
                RPz = false;

                MFd0();
                nTq(FHt.jHD.c2ed(mPA));
                kfT(false);

                Host?.FYTc(this, false);

                JTg();

                if (IPy)
                {
                    SFdP(VWg);
                }
            }
            else
            {
                RPz = true;
            }
        }

        protected virtual void MFd0()
        {
        }

        #endregion  // Tree Methods

        #region Events Methods

        public void sPu(EventHandler handler)
        {
            // Handlers are held in a WeakEvent and raised by JTg with this control as the sender.
            fWO.Add(handler, true);
        }

        public void fPl(EventHandler handler)
        {
            fWO.Remove(handler);
        }

        public void JTg()
        {
            fWO.Raise(this, EventArgs.Empty);
        }

        #endregion  // Events Methods

        #region Filtered Methods

        /// <summary>
        /// The filter and term are stored first, so a later dFdO, which reruns nTq over mPA and
        /// passes VWg to SFdP, uses them. Nodes are only touched when a Host is attached and no
        /// rebuild is pending.
        /// </summary>
        public void Search(Predicate<OVo> filter, string searchTerm = "", bool selectFirstFilteredNode = false)
        {
            CW2 = filter;
            VWg = searchTerm;
            vWq = new IGt<OVo>();

            if (Host != null && !RPz)
            {
                mPA.KOUS();
                using (var enumerator = mPA.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        OVo node = enumerator.Current;
                        // Every node is given OH6(true) and expanded before nTq gives OH6(false)
                        // to the matches' ancestors.
                        node.OH6(true);
                        node.SetExpanded(true);
                    }
                }

                nTq(FHt.jHD.c2ed(mPA));

                if (oZM() == false)
                {
                    kfT(false);
                    wfB();
                    Host.FYTc(this, false);
                }

                if (selectFirstFilteredNode)
                {
                    jZY(FHt.jHD.i2e2(mPA, node => node.HasChildren()));
                }
            }

            // SFdP runs whenever IPy is set, even when the filtering above was skipped.
            if (IPy)
            {
                SFdP(searchTerm);
            }
        }

        protected virtual void SFdP(string searchTerm)
        {
        }

        #endregion  // Filtered Methods

        #region Selection Methods

        /// <summary>
        /// Returns the NWY field itself, which cFdJ and hFdB remove ids from and add ids to.
        /// </summary>
        public virtual IGt<Guid> BFdT()
        {
            return NWY;
        }

        public virtual void CFdn(IEnumerable<OVo> nodes)
        {
            // Passes the nodes, the id set from BFdT() and a GetId selector to p2EH, keeps the
            // results that have children, and collapses them.
            Collapse(FHt.jHD.G2Em(FHt.jHD.p2EH(nodes, BFdT(), node => node.GetId()), node => node.HasChildren()));
        }

        public virtual void cFdJ(OVo node)
        {
            NWY.Remove(node.GetId());
        }

        public virtual void hFdB(OVo node)
        {
            NWY.Add(node.GetId());
        }

        #endregion  // Selection Methods

        #region Search Methods

        /// <summary>
        /// Called while the client is busy, it queues the nodes in WW7 for OnClientUpdated and
        /// stops. Otherwise it collects the nodes passing VTQ and walks each match's GetParent
        /// chain to the root. For example, a match C under B under A adds B and A. The ancestors
        /// passing ETL get OH6(false).
        /// </summary>
        protected void nTq(List<OVo> nodes)
        {
            if (oZM())
            {
                WW7.Add(nodes);
                return;
            }

            if (FHt.jHD.pqo(nodes))
            {
                return;
            }

            if (hUM.aUs.D2qK(VWg))
            {
                CFdn(nodes);
            }

            IGt<OVo> matches = FHt.jHD.I2eH(FHt.jHD.G2Em(nodes, VTQ));
            IGt<OVo> ancestors = new IGt<OVo>();

            foreach (var match in matches)
            {
                for (var node = match.GetParent(); node != null; node = node.GetParent())
                {
                    ancestors.Add(node);
                }
            }

            foreach (OVo ancestor in FHt.jHD.n2EQ(ancestors, ETL))
            {
                ancestor.OH6(false);
            }

            // The given nodes less the matches and their ancestors;
            // SPS is reset to -1 because any earlier position may no longer exist in it.
            vWq = FHt.jHD.I2eH(FHt.jHD.I2EZ(FHt.jHD.I2EZ(nodes, matches), ancestors));
            mPA.rOU3(vWq);
            SPS = -1;
        }

        #endregion  // Search Methods

        #region Misc

        public bool uZH()
        {
            return bWE;
        }

        public void VZV(bool value)
        {
            bWE = value;
        }

        #endregion  // Misc

        #region Constructors

        /// <summary>
        /// Initializes every collection and weak event so that other methods never find them null.
        /// CW2 starts out accepting every node. ReadOnly starts true, so cTn does nothing until it
        /// is cleared.
        /// </summary>
        protected AVr()
        {
            Lraj.eraw.uYtZJ6();

            cPi = new srkz();
            GP3 = -1;
            IPd = new List<OwnedItem>();

            lPk = new MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, GJu.Regular, true);
            lPk.fqBU(GJu.Small);
            lPk.Font = B7o.O78.cq50().EqHg();
            lPk.FF7y(fraD.xraI.qESJ(32452));
            lPk.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            mPA = new lZQ();
            DPo = new List<Guid>();
            zPK = new WeakEvent();
            dPf = new WeakEvent();
            CPT = new WeakEvent<NZ0>();
            UPZ = new WeakEvent<g5l>();
            XPP = new WeakEvent<NkK>();
            tPW = new WeakEvent<g5l>();
            GPw = new WeakEvent();
            hP0 = fraD.xraI.qESJ(32486);
            rWr = srxh.TcjZ;
            WW7 = new IGt<OVo>();
            mWG = new IGt<OVo>();
            fWO = new WeakEvent();
            CW2 = _ => true;
            NWY = new IGt<Guid>();

            DTb(true);
            ReadOnly = true;
            VZV(false);
            BTM(10);
            gZ7(LJu.Scroll);
        }

        #endregion

        public override iw7.tw5 Host
        {
            get => base.Host;
            set
            {
                // Reassigning the same Host returns early, so the editor is not rebuilt.
                if (Host == value)
                {
                    return;
                }

                // Detaching disposes the editor. Attaching creates UWI and the wrapper nWc and
                // hooks both editor handlers before base.Host is set.
                if (value == null)
                {
                    nWc?.Dispose();
                    nWc = null;
                }
                else
                {
                    UWI = B7o.O78.jq5V().lF7e<b2b.T2V>(false, null, false);
                    nWc = new k2w.T2W();
                    nWc.UYuR(UWI);
                    nWc.xFEv(fraD.xraI.qESJ(31478));
                    nWc.SYKr(OnEditorLeave);
                    nWc.kYKG(OnEditorKeyDown);
                }

                base.Host = value;
            }
        }

        /// <summary>
        /// Owned items are disposed first, then the base, then the editor.
        /// </summary>
        public override void Dispose()
        {
            foreach (OwnedItem iPd in IPd)
            {
                iPd.Dispose();
            }

            base.Dispose();

            nWc?.Dispose();

            nWc = null;
        }

        /// <summary>
        /// HFdY defers to the virtual VFdv, which sTe also consults before calling nFrK(nWc).
        /// </summary>
        public override bool HFdY()
        {
            return VFdv();
        }

        public virtual bool VFdv()
        {
            return sZp();
        }

        public bool sZp()
        {
            return FHt.jHD.D21i<Qw3.kwG>(FYQI(), nWc);
        }

        #region Edit

        /// <summary>
        /// Escape resets UWI to the node's own edit text, so the commit in OnEditorLeave writes
        /// back the unchanged text.
        /// </summary>
        private void OnEditorKeyDown(object sender, P7V.y7K e)
        {
            e.CqFz(e.sqFb() == Vwd.Enter || e.sqFb() == Vwd.Escape);

            if (e.sqFb() == Vwd.Escape)
            {
                UWI.Text = aWn.GetEditText();
            }

            if (e.sqFt())
            {
                Focus();
            }
        }

        /// <summary>
        /// Returns without editing when the node can't be edited, the tree is ReadOnly, ufq gives
        /// no editor, or the editor's yYLP() is false.
        /// </summary>
        public void cTn(OVo node)
        {
            OwnedItem editor;

            if (node.CanEdit() == false || ReadOnly)
            {
                return;
            }

            editor = ufq(node);

            if (editor == null)
            {
                return;
            }

            if (editor.yYLP() == false)
            {
                return;
            }

            node.SetIsRenaming(true);
            hfC(node, -1);
            XTc(node, node.GetEditText(), editor.TFmD());
        }

        private void XTc(OVo node, string text, DrxM.prxs bounds)
        {
            // The editor's bounds are shifted down by YfQ(Efn(node)) and adjusted by wrnp(-3, 0).
            nWc.BYLA(bounds + new srxh(0, YfQ(Efn(node))) + new xrnm.wrnp(-3, 0));
            UWI.Text = text;
            UWI.Font = B7o.O78.cq50().uqHr();
            UWI.pFxl(hOX.TOf.Uqam().NodeTextColor);
            UWI.SelectAll();
            UWI.bFxc();
            UWI.gFSG(false, true, false, true);
            lYUx(nWc, true);
            nWc.Focus();

            aWn = node;
        }

        /// <summary>
        /// Commits the text to the node stored by XTc, then closes the editor through sTe.
        /// </summary>
        private void OnEditorLeave(object sender, EventArgs e)
        {
            aWn?.CommitEdit(UWI.Text);
            sTe();
        }

        /// <summary>
        /// Closes the editor without calling CommitEdit.
        /// </summary>
        public void gTE()
        {
            sTe();
        }

        private void sTe()
        {
            if (VFdv())
            {
                nFrK(nWc);
            }

            // hfC(fZq(), -1) runs whether or not the editor was removed.
            hfC(fZq(), -1);
        }

        public virtual void RFdr(OVo node, string text)
        {
        }

        #endregion  // Edit

        #endregion  // Methods
    }
}
