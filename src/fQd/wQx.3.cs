/*
 * Manages a tree of ElementBase rows. Collapsing a node removes the nodes hVH.ByDK returns for it
 * from hVH, and expanding puts them back with TyDG. The ids of collapsed nodes are kept in m2g so
 * HCRp can collapse them again, and UHi runs the rows through the filter. While EFj reports the
 * client busy, refresh, filter and scroll requests are held in flags and sets (c2J, V2w, P2B, A24,
 * F2O, P2u, C2q); kHx replays them when the client's HistoryChanged event fires. Search stores a
 * predicate and term and refilters every row, and the Host setter creates or disposes the E2k
 * component.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using tQX;
using jeL=Jr9.brh<tQX.ElementBase>;
using mvd=VTQ.WTA;
using ggI=global::Events.WeakEvent<VTQ.WTA>;
using tvl=global::Geometry.Vector2D;

namespace fQd
{
    public partial class wQx : Gnl.Unr
    {
        /// <summary>
        /// Collapses each node in the JT4o sequence built from KF1() and records it as collapsed.
        /// The per-node scroll update is off so the view is refreshed once by X96 at the end. Does
        /// nothing when Wgh.zgc.IsEmpty(nFk()) holds.
        /// </summary>
        public void BHW()
        {
            if (Wgh.zgc.IsEmpty(nFk())) return;
            foreach (var node in Wgh.zgc.ITqD<tQX.ElementBase>(Wgh.zgc.JT4o<tQX.ElementBase>(KF1())))
            {
                Collapse(node, false, true);
            }

            X96(false);
        }

        /// <summary>
        /// Expands each node from KF1(), saving state and applying the filter, with the per-node
        /// scroll update off so X96 runs once after the loop.
        /// </summary>
        public void qHB()
        {
            if (Wgh.zgc.IsEmpty(nFk())) return;
            foreach (var node in Wgh.zgc.ITqD<tQX.ElementBase>(KF1()))
            {
                Expand(node, false, true, true);
            }

            X96(false);
        }

        /// <summary>
        /// Collapses the given nodes without notifying the parent scroll view so that it will update.
        /// Caller must notify the scroll view.
        /// </summary>
        /// <param name="nodes"></param>
        private void Collapse(IEnumerable<tQX.ElementBase> nodes)
        {
            // Gathers the ByDK nodes of every input node and removes them with one FyD1 call after
            // the loop. Unlike the public overload, this one never adds ids to m2g.
            var collapsedCollection = new jeL();
            foreach (var n in nodes)
            {
                collapsedCollection.UnionWith(hVH.ByDK(n));
                n.SetExpanded(false);
            }

            hVH.FyD1(collapsedCollection);
        }

        /// <summary>
        /// Collapses the subtree rooted at node
        /// </summary>
        /// <param name="node"></param>
        /// <param name="updateNodesinScrollView"></param>
        /// <param name="saveCollapsed"> </param>
        public void Collapse(tQX.ElementBase node, bool updateNodesinScrollView = false, bool saveCollapsed = true)
        {
            // Returns early when the node is null or disposed.
            if (node == null || node.IsDisposed()) return;
            // Only nodes that pass zT4Q against hVH are changed; any other node returns here
            // before its id is saved.
            if (Wgh.zgc.zT4Q<tQX.ElementBase>(hVH, node))
            {
                hVH.FyD1(hVH.ByDK(node));
                node.SetExpanded(false);
            }
            else
            {
                return;
            }
            // The id added to m2g lets HCRp collapse the node again the next time UHi runs with an
            // empty search term.
            if (saveCollapsed) TCRV(node);
            if (!updateNodesinScrollView) return;
            zVo = true;
            X96(false);
        }

        public void Expand(tQX.ElementBase node, bool updateNodesInScrollView = false, bool saveExpanded = true, bool applyFilter = true)
        {
            if (node == null || node.IsDisposed()) return;
            //If this node is already expanded, then don't do anything
            if (node.IsExpanded()) return;
            // Nodes that fail zT4Q are left unexpanded and no later step runs.
            if (Wgh.zgc.zT4Q<tQX.ElementBase>(hVH, node))
            {
                node.SetExpanded(true);
                jeL nodesToInsertIntoFlowTree = hVH.ByDK(node);
                // Each node that ByDK returns is put back into hVH with TyDG.
                foreach (var child in nodesToInsertIntoFlowTree) hVH.TyDG(child);
                // Removes the id from m2g so HCRp will not collapse the node again on the next
                // filter pass.
                if (saveExpanded) xCRC(node);
                if (applyFilter)
                {
                    // UHi is given a list built from the inserted nodes plus node itself, so both
                    // are checked against the current filter.
                    UHi(Wgh.zgc.ITqD<tQX.ElementBase>(Wgh.zgc.STqI<tQX.ElementBase>(nodesToInsertIntoFlowTree, new tQX.ElementBase[] { node })));
                }

                if (!updateNodesInScrollView) return;
                zVo = true;
                X96(false);
            }
        }

        /// <summary>
        /// Resets the tree. The host is notified first, and every node from hVH.QyDo() is disposed
        /// before hVH.Clear() so the nodes can still be reached. Height and Width are set inside
        /// the G9n() scope, then both Guid settings are emptied and the view is redrawn.
        /// </summary>
        public void YHJ()
        {
            if (Host != null)
            {
                Host.dsF5(this, false);
                Host.qsFe(AC2b(), this);
            }
            foreach (tQX.ElementBase node in hVH.QyDo()) node.Dispose();
            hVH.Clear();
            GC2U(0);
            using (G9n())
            {
                Height = 0d;
                Width = VC2s();
            }
            AF5(System.Guid.Empty);
            mFN(Guid.Empty);
            X96(false);
        }

        public void oHu(tQX.ElementBase node, int index)
        {
            // The controller is set before the node enters hVH at the given index.
            node.SetController(this);
            hVH.Insert(index, node);
        }

        protected override void LCRI(System.EventArgs e)
        {
            // Passes IsEffectivelyActive() to every cVd item before the base handler runs.
            foreach (nQS.jQM item in cVd) item.SetActive(IsEffectivelyActive());
            base.LCRI(e);
        }

        internal void pHq(tQX.ElementBase node)
        {
            XC2i(new Pee(node));
            EHm(node, -1);
        }

        public void TH4(tQX.ElementBase node)
        {
            oHu(node, GH6());
        }

        public void tHO(Guid id)
        {
            hVH.ryD3(id);
        }

        /// <summary>
        /// The base tree returns null; derived trees may override it to return a value for the
        /// node.
        /// </summary>
        public virtual yxTX.GxTp xCR9(tQX.ElementBase node)
        {
            return null;
        }

        /// <summary>
        /// When the client is busy, the refresh is deferred: c2J is set, and the Host.GCG9() value
        /// and the id are stored for kHx to restore. Otherwise GCG9 is saved before QCRL and given
        /// back through NCGf afterwards, inside one update scope, and TH0(y9g(id)) runs last.
        /// </summary>
        public void SHR(Guid id)
        {
            if (EFj())
            {
                c2J = true;
                P2u = Host.GCG9();
                C2q = id;
                return;
            }
            tvl state;
            using (BeginUpdateScope(true))
            {
                state = Host.GCG9();
                QCRL();
                Host.NCGf(state);
                TH0(y9g(id));
            }
        }

        private bool EFj()
        {
            // With no client set, nothing is deferred.
            if (u2W != null) return u2W.cCQu();
            return false;
        }

        public virtual hdw.Xdn Client
        {
            get { return u2W; }
            set
            {
                // The handler is removed from the old client before the field is replaced, so the
                // old client stops calling kHx; null is allowed and leaves the tree unhooked.
                if (u2W != null)
                {
                    u2W.HistoryChanged -= new EventHandler(kHx);
                }
                u2W = value;
                if (u2W != null)
                {
                    u2W.HistoryChanged += new EventHandler(kHx);
                }
            }
        }

        public virtual void BCRf()
        {
        }

        /// <summary>Clears the selection marks of the rows ("select none"); the plain tree marks none.</summary>
        public virtual void dC2l()
        {
        }

        /// <summary>
        /// Replays deferred work when the client's history changes. At most one branch runs, in
        /// order P2B, c2J, V2w, pending A24 rows, pending F2O rows. Example: SHR(id) during a busy
        /// client sets c2J, P2u and C2q; here QCRL runs, NCGf(P2u) restores the vector and
        /// TH0(y9g(id)) runs.
        /// </summary>
        private void kHx(object sender, System.EventArgs e)
        {
            if (P2B)
            {
                BCRf();
            }
            else if (c2J)
            {
                c2J = false;
                // V2w is cleared because the QCRL call below also redraws the view.
                V2w = false;
                QCRL();
            }
            else if (V2w)
            {
                V2w = false;
                X96(false);
            }
            else if (Wgh.zgc.PTqx<tQX.ElementBase>(A24))
            {
                UHi(Wgh.zgc.ITqD<tQX.ElementBase>(A24));
                X96(false);
            }
            else if (Wgh.zgc.PTqx<tQX.ElementBase>(F2O))
            {
                qHs(F2O);
            }

            // All pending state is cleared whichever branch ran, so each deferred request is
            // replayed only once.
            P2B = false;
            A24.Clear();
            F2O.Clear();
            // NaN in P2u means no vector is pending.
            if (!P2u.IsNaN())
            {
                Host.NCGf(P2u);
            }
            if (C2q != System.Guid.Empty)
            {
                TH0(y9g(C2q));
            }
            P2u = tvl.NaN;
            C2q = System.Guid.Empty;
        }

        /// <summary>
        /// Rebuilds the tree, or only sets c2J while the client is busy. Otherwise it calls OCRK,
        /// filters every row in hVH, redraws, notifies the host, raises x2R, and when TV7 is set
        /// passes the stored term I2a to KCRo.
        /// </summary>
        public virtual void QCRL()
        {
            if (EFj())
            {
                c2J = true;
                return;
            }

            c2J = false;
            OCRK();
            UHi(Wgh.zgc.ITqD<tQX.ElementBase>(hVH));
            X96(false);
            tn0.Vnt host = Host;
            if (host != null)
            {
                host.dsF5(this, false);
            }
            lHa();
            if (!TV7) return;
            KCRo(I2a);
        }
        /// <summary>
        /// Runs when the client's state changed; trees that take their rows from the client's
        /// document reload them here.
        /// </summary>
        public virtual void xH1()
        {
            QCRL();
        }

        /// <summary>
        ///  This method is called before element is refreshed. Derived trees will override this method to perform specific pre tree refresh tasks.
        /// </summary>
        protected virtual void OCRK()
        {
        }

        /// <summary>
        /// Handlers added here are raised by lHa, which QCRL calls after each rebuild.
        /// </summary>
        public void aVG(EventHandler handler) => x2R.Add(handler, true);

        public void YVE(EventHandler handler) => x2R.Remove(handler);

        public void lHa() => x2R.Raise(this, System.EventArgs.Empty);

        /// <summary>
        /// Stores the predicate and term and resets L2i even when there is no host.
        /// </summary>
        public void Search(Predicate<tQX.ElementBase> filter, string searchTerm = "", bool selectFirstFilteredNode = false)
        {
            s2x = filter;
            I2a = searchTerm;
            L2i = new jeL();

            // Filtering is skipped with no host or while a deferred refresh is pending, because
            // QCRL will filter later.
            if (Host != null && !c2J)
            {
                hVH.tyDQ();
                foreach (var pvt in hVH)
                {
                    pvt.HcF(true);
                    // Every row is marked with HcF(true) and expanded before filtering, so rows
                    // hidden by earlier collapses can match.
                    pvt.SetExpanded(true);
                }
                UHi(Wgh.zgc.ITqD<tQX.ElementBase>(hVH));
                // While the client is busy, UHi has already queued the rows in A24, so the redraw
                // is left to kHx.
                if (!EFj())
                {
                    X96(false);
                    zHT();
                    Host.dsF5(this, false);
                }

                if (selectFirstFilteredNode)
                {
                    // The lambda reads s2x when it is called, so it uses the predicate just
                    // stored.
                    NFg(Wgh.zgc.dTqq<tQX.ElementBase>(hVH, new HgT.ag8<tQX.ElementBase>(node => s2x(node))));
                }
            }

            // KCRo runs whenever TV7 is set, with or without a host.
            if (TV7) KCRo(searchTerm);
        }

        protected virtual void KCRo(string searchTerm)
        {
        }

        /// <summary>
        /// Returns the m2g set itself, not a copy, so callers share its contents.
        /// </summary>
        public virtual Jr9.brh<Guid> wCRj() => m2g;

        public virtual void HCRp(IEnumerable<tQX.ElementBase> nodes)
        {
            // CTuX is given the nodes, the saved id set and GetId as the key. Its result is
            // narrowed to nodes that are expanded, and those are collapsed without touching m2g.
            IEnumerable<tQX.ElementBase> a1 = Wgh.zgc.CTuX<tQX.ElementBase, Guid>(nodes, wCRj(), new YgM.igb<tQX.ElementBase, Guid>(node => node.GetId()));
            Collapse(Wgh.zgc.bTuF<tQX.ElementBase>(a1, new YgM.igb<tQX.ElementBase, bool>(node => node.IsExpanded())));
        }

        public virtual void xCRC(tQX.ElementBase node) => m2g.Remove(node.GetId());

        public virtual void TCRV(tQX.ElementBase node) => m2g.Add(node.GetId());

        /// <summary>
        /// Filters the given rows. While the client is busy the rows are only added to A24, for kHx
        /// to refilter later.
        /// </summary>
        protected void UHi(List<tQX.ElementBase> nodes)
        {
            if (EFj())
            {
                A24.UnionWith(nodes);
            }
            else
            {
                if (Wgh.zgc.prs(nodes)) return;
                // Saved collapses are applied only when there is no search term, so matches stay
                // visible while searching.
                if (global::MelsaVan.StringExtensions.IsEmpty(I2a))
                {
                    HCRp(nodes);
                }

                // visible holds the rows that pass bHc.
                jeL visible = Wgh.zgc.jTqX<tQX.ElementBase>(Wgh.zgc.bTuF<tQX.ElementBase>(nodes, new YgM.igb<tQX.ElementBase, bool>(bHc)));
                jeL recentlyAddedVisibleAncestors = new jeL();
                // Walks each visible row up to the root, collecting every ancestor so the path to
                // a match can be shown.
                foreach (tQX.ElementBase node in visible)
                {
                    tQX.ElementBase parentFromNode = node.GetParent();
                    while (parentFromNode != null)
                    {
                        recentlyAddedVisibleAncestors.Add(parentFromNode);
                        parentFromNode = parentFromNode.GetParent();
                    }
                }

                // Ancestors that pass EHN get HcF(false).
                foreach (tQX.ElementBase node in Wgh.zgc.aTu2<tQX.ElementBase>(recentlyAddedVisibleAncestors, new YgM.igb<tQX.ElementBase, bool>(EHN)))
                {
                    node.HcF(false);
                }

                // L2i is built from nodes, visible and the ancestors, given to hVH.FyD1, and RVb
                // is reset to -1.
                L2i = Wgh.zgc.jTqX<tQX.ElementBase>(Wgh.zgc.jTun<tQX.ElementBase>(Wgh.zgc.jTun<tQX.ElementBase>(nodes, visible), recentlyAddedVisibleAncestors));
                hVH.FyD1(L2i);
                RVb = -1;
            }
        }

        public bool HFz() => g21;

        public void gVw(bool value)
        {
            // g21 is assigned only when the value changes.
            if (g21 == value) return;
            g21 = value;
        }

        protected wQx()
        {
            // oWct5B runs before any field is set up.
            VxDz.txDm.oWct5B();
            HVl = new cxCd.qxCx();
            DVZ = -1;
            cVd = new List<nQS.jQM>();
            // Builds the styled label that is stored in gV9.
            V0H.TextLabel h0d = new("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            h0d.JvrU(Quaratia.Platform.ControlSize.Small);
            h0d.Font = AppRuntime.AppHost.Assets.yvN3();
            h0d.SetStyleName(wxDc.FxDB.bJku(32816));
            h0d.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            gV9 = h0d;
            hVH = new SeK();
            oVn = new List<Guid>();
            XVU = new rVz.qVm();
            YVY = new rVz.qVm();
            wV6 = new global::Events.WeakEvent<Pee>();
            yVr = new global::Events.WeakEvent<tvx.evs>();
            UVp = new global::Events.WeakEvent<mvd>();
            GVX = new global::Events.WeakEvent<tvx.evs>();
            RVA = new rVz.qVm();
            T2s = wxDc.FxDB.bJku(32850);
            // NaN in P2u and an empty C2q mean nothing is pending for kHx to restore.
            P2u = tvl.NaN;
            A24 = new jeL();
            F2O = new jeL();
            x2R = new rVz.qVm();
            // The default predicate accepts every node.
            s2x = node => true;
            m2g = new Jr9.brh<Guid>();
            // Settings are applied after every collection is created, since gVw and the other
            // calls may read them.
            XF0(true);
            ReadOnly = true;
            gVw(false);
            dHj(10d);
            UF4(Quaratia.Platform.TreeNodeFit.Scroll);
        }

        public override tn0.Vnt Host
        {
            get
            {
                return base.Host;
            }
            set
            {
                // Assigning the same host does nothing.
                if (Object.ReferenceEquals(Host, value)) return;
                if (value == null)
                {
                    // Clearing the host disposes E2k and drops it.
                    E2k?.Dispose();
                    E2k = null;
                }
                else
                {
                    // For a new host, E2k is created with the cached vector source service and
                    // hooked to vH3 and zHg. base.Host is set last, so the getter above still
                    // returns the old host.
                    o23 = AppRuntime.AppHost.Services.tClf<tOu.ICachedVectorSource>(false, null, false);
                    E2k = new GOm.vOw();
                    E2k.fsOD(o23);
                    E2k.tCsB(wxDc.FxDB.bJku(31478));
                    E2k.LostFocus += new EventHandler(vH3);
                    E2k.KeyStroke += new EventHandler<Cvq.gv7>(zHg);
                }
                base.Host = value;
            }
        }
    }
}
