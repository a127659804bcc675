/*
 * Keeps an outline tree's highlighting, selection and context menus in step with a diagram editor.
 * Selection changes go through GFrQ, which maps the selected outline nodes to FRF.sR1 items, sets,
 * adds or removes them in the editor's selection, then refreshes the menu items through QjKx. A
 * cjT7 flag held for the duration of GFrQ stops nested calls from pushing the selection again.
 * SjKd rebuilds the shared highlight set TjTu, with WjKk, from the ids JZ1 returns. QjKx enables
 * menu entries by the kind of the first selected node, and sjK9 further gates several on wFjP; the
 * remaining handlers cut, delete, paste or open a containing design for the selection.
 */
using System;
using System.Collections.Generic;
using FHt;
using jVJ;

namespace tSp
{
    public partial class FSM : eVe.AVr
    {
        /// <summary>
        /// NSA.RSg, KSQ.eSm, tS4.rSE and iST.TSv nodes get only their children highlighted, not
        /// themselves; a qSS.LSn not directly under the root gets its parent highlighted as well as
        /// the parent's children; any other kind adds nothing to TjTu.
        /// </summary>
        private void SjKd()
        {
            // The previous set is snapshotted so nodes that stay highlighted are not unhighlighted
            // and highlighted again; only those dropped from TjTu are unhighlighted at the end.
            HashSet<OVo> set = new HashSet<OVo>(TjTu);
            // Clearing first leaves TjTu holding only this pass's highlights, which the ExceptWith
            // below depends on.
            TjTu.Clear();
            foreach (Guid id in JZ1())
            {
                OVo node = DfY(id);
                // Skips ids that no longer resolve and the outline's own root, which is never
                // highlighted here.
                if (node == null || node == lTP())
                {
                    continue;
                }
                if (node is NSA.RSg || node is KSQ.eSm || node is tS4.rSE || node is iST.TSv)
                {
                    WjKk(node);
                }
                else if (node is qSS.LSn && node.GetParent() != lTP())
                {
                    // The parent is recorded in TjTu as well as highlighted, so a later pass can
                    // unhighlight it.
                    OVo parent = node.GetParent();
                    parent.SetIsHighlighted(true);
                    TjTu.Add(parent);
                    WjKk(parent);
                }
            }
            // After ExceptWith the set holds only nodes highlighted before this pass and not
            // highlighted again now; those are unhighlighted.
            set.ExceptWith(TjTu);
            // Because set is a HashSet, a node reached by several routes is unhighlighted once.
            foreach (OVo item in set)
            {
                item.SetIsHighlighted(false);
            }
        }

        /// <summary>
        /// Highlights every child of node except the one flagged Current, and records each in TjTu
        /// so the next SjKd pass can unhighlight it.
        /// </summary>
        private void WjKk(OVo node)
        {
            foreach (OVo item in node.GetChildren())
            {
                // A Current child is neither highlighted nor recorded, so if an earlier pass
                // highlighted it and no other route adds it now, SjKd's final step unhighlights
                // it.
                if (item.Current)
                {
                    continue;
                }
                TjTu.Add(item);
                item.SetIsHighlighted(true);
            }
        }

        /// <summary>
        /// A nested call, made while cjT7 is set, skips the editor update and only refreshes the
        /// menu before calling the base.
        /// </summary>
        protected override void GFrQ(SelectionType op)
        {
            if (cjT7)
            {
                QjKx();
                base.GFrQ(op);
                return;
            }
            // The disposable wraps the whole update with djfk and cjT7; the check above reads cjT7
            // to detect nested calls.
            using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(djfk), cjT7))
            {
                tjfO();
                if (fZq() != null && !zfN(fZq()))
                {
                    wfB();
                }
                // Starts from the selected nodes, with LjTk, nodes outside a design and qSS.LSn
                // nodes removed by NjKs.
                List<FRF.sR1> list = NjKs(bZc(), false);
                KSQ.eSm eSm = fZq() as KSQ.eSm;
                if (eSm != null)
                {
                    // For a KSQ.eSm, its children and their ancestor chains replace the filtered
                    // list when F2en holds for them.
                    List<FRF.sR1> list2 = RjKA(eSm).c2ed();
                    if (list2.F2en())
                    {
                        list = list2;
                    }
                }
                else if (fZq() is vSs.PSP)
                {
                    DiagramEditor.jGXQ(DiagramEditor.Diagram, null);
                }
                switch (op)
                {
                    case SelectionType.Set:
                        // In the Set case, LjTk.B2eT supplies the items when pqo holds for the
                        // list, cjfV is true and the current panel diagram's j2zw is false.
                        if (list.pqo() && cjfV() && !LjTk.CurrentPanelDiagram.j2zw())
                        {
                            list = LjTk.B2eT<FRF.sR1>();
                        }
                        cjK6(list);
                        break;
                    case SelectionType.Add:
                        DiagramEditor.GGvl(list);
                        break;
                    case SelectionType.Remove:
                        DiagramEditor.JGve(DiagramEditor.Selection.H2ey(list), true);
                        break;
                }
                QjKx();
            }
            // The base call comes after the using block, so cjT7 is no longer held by this call
            // when it runs.
            base.GFrQ(op);
        }

        /// <summary>
        /// Lazily yields each child of eSm followed by its ancestors up to the root; for a child c
        /// under p under r it yields c, p, r, and an ancestor shared by two children is yielded
        /// twice.
        /// </summary>
        private IEnumerable<FRF.sR1> RjKA(KSQ.eSm eSm)
        {
            foreach (OVo item in eSm.GetChildren())
            {
                OVo inner = item;
                do
                {
                    yield return (FRF.sR1)inner;
                    inner = inner.GetParent();
                }
                while (inner != null);
            }
        }

        /// <summary>
        /// When y2e4 holds, the editor selection changes only if it contains a DynamicPanel;
        /// otherwise sel is applied with true, after being narrowed to LjTk alone under the same
        /// cjfV and j2zw test as GFrQ.
        /// </summary>
        private void cjK6(IReadOnlyList<FRF.sR1> sel)
        {
            if (sel.y2e4(DiagramEditor.tG0S(), false))
            {
                if (DiagramEditor.Selection.o2eY<Quaratia.DocumentModel.Objects.DynamicPanel>(out var result))
                {
                    DiagramEditor.TGvF(sel, false, false);
                }
            }
            else
            {
                if (cjfV() && !LjTk.CurrentPanelDiagram.j2zw())
                {
                    sel = new List<FRF.sR1> { LjTk };
                }
                DiagramEditor.TGvF(sel, true, false);
            }
        }

        private List<FRF.sR1> NjKs(IEnumerable<OVo> nodes, bool inDiagram)
        {
            // Drops LjTk, items with no GetContainingDesign value and qSS.LSn nodes; the inDiagram argument is
            // not used.
            return nodes.G2Em((OVo n) => n != LjTk).Select((OVo n) => (FRF.sR1)n).G2Em((FRF.sR1 n) => n.GetContainingDesign() != null && !(n is qSS.LSn))
                .c2ed();
        }

        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                // Returning on an unchanged value means QjKx runs only on a real change, and only
                // when gjTR is set.
                if (value == ReadOnly)
                {
                    return;
                }
                base.ReadOnly = value;
                if (gjTR)
                {
                    QjKx();
                }
            }
        }

        /// <summary>
        /// Update visibility and logic for the menu items
        /// </summary>
        private void QjKx()
        {
            // While RPz is set, every menu item keeps its current state.
            if (RPz)
            {
                return;
            }
            List<OVo> list = bZc().c2ed();
            OVo node = list.Q2eO();
            bool single = bZc().Count() == 1;
            cPi.kcXS().fchP(iFr2(MoveNodesDirection.Up, false));
            cPi.ocXy().fchP(iFr2(MoveNodesDirection.Down, false));
            // An empty selection also gives a null parent here.
            OVo parent = node != null ? node.GetParent() : null;
            // The kcXS and ocXy states set above survive this early return, and sjK9 is not run,
            // so QjTi is left as it was.
            if (parent == null && !cjfV())
            {
                cPi.jcX3().fchP(false);
                cPi.JcXd().fchP(false);
                cPi.NcXA().fchP(false);
                cPi.delete.fchP(false);
                hjTF.fchP(false);
                cPi.NcXs().fchP(false);
                return;
            }
            if (node is qSS.LSn lSn)
            {
                // Needs exactly one selected node; with two selected qSS.LSn nodes, placed is
                // false.
                bool placed = single && lSn.xFIJ().Placed;
                cPi.jcX3().fchP(placed);
                cPi.delete.fchP(true);
                hjTF.fchP(true);
                cPi.JcXd().fchP(placed && node is NSA.RSg);
                cPi.NcXA().fchP(false);
                // NcXs copies the enabled state just given to JcXd.
                cPi.NcXs().fchP(cPi.JcXd().echZ());
                if (lSn.xFIJ().GetContainingDesign() != DiagramEditor.Diagram)
                {
                    urkG.hrkq hrkq = OjTE;
                    string text;
                    if (((BNr.nNy)Client.jF3w()).TJH())
                    {
                        text = DfF.nf1.i2JE(fraD.xraI.qESJ(67728));
                    }
                    else
                    {
                        text = DfF.nf1.i2JE(fraD.xraI.qESJ(37436));
                    }
                    hrkq.Text = text;
                    OjTE.Visible = ((BNr.nNy)Client.jF3w()).TJH();
                }
            }
            else if (node is KSQ.eSm)
            {
                List<KSQ.eSm> states = list.j2EX<KSQ.eSm>().c2ed();
                cPi.jcX3().fchP(true);
                // Delete stays enabled only while some state would remain: with 3 PanelStateIds
                // and 2 selected nodes it is enabled, with 3 and 3 it is not.
                cPi.delete.fchP(states[0].mjTo().jgFU().PanelStateIds.Count() > list.Count);
                cPi.JcXd().fchP(true);
                cPi.NcXA().fchP(true);
                cPi.NcXs().fchP(true);
            }
            else
            {
                // Other node kinds change only jcX3; the other items keep their earlier states
                // until sjK9.
                cPi.jcX3().fchP(true);
            }
            sjK9();
        }

        /// <summary>
        /// Each item stays enabled only if already enabled and wFjP is true; hjTF and QjTi are set
        /// straight to wFjP, replacing any value QjKx gave hjTF.
        /// </summary>
        void sjK9()
        {
            DrkD.irkI irkI = cPi.JcXd();
            irkI.fchP(irkI.echZ() & wFjP());
            DrkD.irkI irkI5 = cPi.NcXA();
            irkI5.fchP(irkI5.echZ() & wFjP());
            DrkD.irkI irkI2 = cPi.kcXS();
            irkI2.fchP(irkI2.echZ() & wFjP());
            DrkD.irkI irkI3 = cPi.ocXy();
            irkI3.fchP(irkI3.echZ() & wFjP());
            DrkD.irkI irkI4 = cPi.delete;
            irkI4.fchP(irkI4.echZ() & wFjP());
            hjTF.fchP(wFjP());
            QjTi.fchP(wFjP());
        }

        private void jjKm()
        {
            CjfK(null);
        }

        /// <summary>
        /// kjTn and OjTE share the cPi.delete action and the same label.
        /// </summary>
        private void MjKU()
        {
            BjTq = new urkG.hrkq(cPi.kcXS(), DfF.nf1.i2JE(fraD.xraI.qESJ(37396)), t7O.c77.move_dynamic_panel_state_up);
            FjTY = new urkG.hrkq(cPi.ocXy(), DfF.nf1.i2JE(fraD.xraI.qESJ(37414)), t7O.c77.move_dynamic_panel_state_down);
            kjTn = new urkG.hrkq(cPi.delete, DfF.nf1.i2JE(fraD.xraI.qESJ(37436)), t7O.c77.mqfy());
            XjTc = new urkG.hrkq(cPi.JcXd(), DfF.nf1.i2JE(fraD.xraI.qESJ(67514)), t7O.c77.BqfR());
            PjTI = new urkG.hrkq(cPi.NcXA(), DfF.nf1.i2JE(fraD.xraI.qESJ(67774)), t7O.c77.duplicate_dynamic_panel_state_alt);
            Vrk8.mrka menu = new Vrk8.mrka(null);
            menu.dcLr(new urkG.hrkq[] { XjTc, PjTI, BjTq, FjTY, kjTn });
            this.FjTg = menu;
        }

        /// <summary>
        /// Must run before TjKh, which places this OjTE instance in its menu, and before QjKx
        /// changes its text and visibility.
        /// </summary>
        void EjKQ()
        {
            OjTE = new urkG.hrkq(cPi.delete, DfF.nf1.i2JE(fraD.xraI.qESJ(37436)), t7O.c77.mqfy());
        }

        void YjKL()
        {
            Vrk8.mrka menu = new Vrk8.mrka(null);
            menu.dcLr(new urkG.hrkq[] { new urkG.hrkq(QjTi, DfF.nf1.i2JE(fraD.xraI.qESJ(67808)), null) });
            this.ejfW(menu);
        }

        void TjKh()
        {
            Vrk8.mrka menu = new Vrk8.mrka(null);
            menu.dcLr(new urkG.hrkq[] { new urkG.hrkq(hjTF, DfF.nf1.i2JE(fraD.xraI.qESJ(20972)), t7O.c77.cut_16), new urkG.hrkq(VjTS, DfF.nf1.i2JE(fraD.xraI.qESJ(20982)), t7O.c77.copy_16), OjTE });
            this.fjfa(menu);
        }

        /// <summary>
        /// Expects at least one selected qSS.LSn; with none, lSn[0] throws.
        /// </summary>
        private void Unlimbo(object sender, EventArgs e)
        {
            List<qSS.LSn> lSn = bZc().S2Eh<qSS.LSn>().c2ed();
            List<FRF.sR1> comp = lSn.Select((qSS.LSn n) => n.xFIJ()).c2ed();
            wjKK(lSn[0]);
            ((sQP.HQ4)Client.DiagramEditor).nGD3(comp);
        }

        /// <summary>
        /// Expects a non-empty selection whose first node is a qSS.LSn; the cast and First throw
        /// otherwise.
        /// </summary>
        private void EditContainer(object sender, EventArgs e)
        {
            qSS.LSn node = (qSS.LSn)bZc().First();
            wjKK(node);
        }

        /// <summary>
        /// srcFrame is not used; only the destination's JFZt value is returned.
        /// </summary>
        private static Guid gjKo(object srcFrame, object dstFrame)
        {
            return ((Mret.DreD)dstFrame).JFZt();
        }

        /// <summary>
        /// Opens the design that contains the node's xFIJ item, identified by the Guid from gjKo.
        /// </summary>
        void wjKK(qSS.LSn node)
        {
            FRF.sR1 sR = node.xFIJ();
            Client.uFYD(DiagramEditor.Diagram.TngZ().PFVq(), gjKo(node, sR.GetContainingDesign()), false);
        }

        private void IjKf(object sender, EventArgs e)
        {
            this.wjKT();
        }

        public void wjKT()
        {
            // TjKM runs before DeleteNode so it reads the selection as it was before deletion.
            TjKM();
            DeleteNode(false);
            Focus();
        }

        private void sjKZ(object sender, EventArgs e)
        {
            this.TjKM();
        }

        private List<FRF.sR1> ojKP()
        {
            return ljKw(Client, bZc());
        }

        public static List<FRF.sR1> yjKW(object client, params OVo[] nodes)
        {
            return ljKw(client, nodes);
        }

        /// <summary>
        /// Only the first node is type-checked; a null or non-qSS.LSn first node gives null, and
        /// client is not used.
        /// </summary>
        public static List<FRF.sR1> ljKw(object client, IEnumerable<OVo> nodes)
        {
            if (!(nodes.Q2eO() is qSS.LSn))
            {
                return null;
            }
            return nodes.Select((OVo n) => (FRF.sR1)n).c2ed();
        }

        private void TjKM()
        {
            List<FRF.sR1> list = ojKP();
            if (list.g21B())
            {
                return;
            }
            // The containing design of the first item is passed for the whole list.
            sQP.HQ4.r8E.vOD2(Client, list[0].GetContainingDesign(), list, DiagramEditor.pG0I(), false);
        }

        void GjKa()
        {
            // Pastes only when wFjP allows editing.
            if (!wFjP())
            {
                return;
            }
            DiagramEditor.Paste(false);
            Focus();
        }

        private void sjKH(object sender, EventArgs e)
        {
            DeleteNode(false);
        }
    }
}
