/*
 * Keeps a tree of diagram elements in step with a diagram editor. A tree selection change goes
 * through oC2Y, which turns the selected containers into diagram objects with ftdn (or, for a
 * panel, into its diagram's objects with PtdN) and sets, adds or removes them in DiagramEditor,
 * guarded by stateFlag against re-entry. WtdU and then PtdY recompute which HVl actions and
 * commands are enabled for the current tree selection nFk(). ctde keeps highlightedObjects matched
 * to the ids from xFQ(). The toolbar builders create the menu items for those actions, and the
 * handlers copy, cut, paste, delete or open containers through Client and DiagramEditor.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace Bay
{
    public partial class Uab : fQd.wQx
    {
        /// <summary>
        /// Rebuilds the group highlight from the ids yielded by xFQ(), each resolved to a node
        /// through y9g; ids that resolve to null are ignored.
        /// </summary>
        private void ctde()
        {
            // Snapshot of the previous group highlight; whatever is not re-added below is
            // unhighlighted at the end, so nodes highlighted both times are never toggled off and on.
            var toBeDeselected = new HashSet<tQX.ElementBase>(highlightedObjects);
            highlightedObjects.Clear();
            foreach (Guid id in xFQ())
            {
                tQX.ElementBase node = y9g(id);
                // The node equal to UHp() is skipped, so it never gets its children highlighted or
                // its parent added.
                if (node == null || ReferenceEquals(node, UHp())) continue;
                // These four node kinds only have their non-current children highlighted; they are
                // not added to highlightedObjects themselves.
                if (node is daG.la8 || node is kaM.Kai || node is WaZ.aa4 || node is iaL.gaj)
                {
                    Ctdc(node);
                    continue;
                }
                // Any node that is neither one of the four kinds above nor a kaa.Pau contributes
                // nothing.
                if (!(node is kaa.Pau)) continue;
                // A container whose parent is UHp() adds nothing; otherwise the parent and its
                // non-current children join the highlight.
                if (!ReferenceEquals(node.GetParent(), UHp()))
                {
                    tQX.ElementBase parent = node.GetParent();
                    // Example: for container C under parent P, where P is not UHp(), P and every
                    // non-current descendant of P are highlighted, so C's siblings light up along
                    // with C when C is not current.
                    parent.SetGroupHighlighted(true);
                    highlightedObjects.Add(parent);
                    Ctdc(parent);
                }
            }

            // Removing the nodes just highlighted leaves only those that dropped out, so
            // SetGroupHighlighted(false) runs once per node that really lost the highlight.
            toBeDeselected.ExceptWith(highlightedObjects);
            foreach (var deselect in toBeDeselected)
            {
                deselect.SetGroupHighlighted(false);
            }
        }

        /// <summary>
        /// Adds each non-current node yielded by GetDescendants to highlightedObjects and sets its
        /// highlight; ctde has already cleared highlightedObjects before the first call.
        /// </summary>
        private void Ctdc(tQX.ElementBase node)
        {
            foreach (tQX.ElementBase child in node.GetDescendants())
            {
                // The current one is left out, so only the other descendants are highlighted.
                if (child.Current) continue;
                highlightedObjects.Add(child);
                child.SetGroupHighlighted(true);
            }
        }

        protected override void oC2Y(fQd.wQx.SelectionType selectionType)
        {
            // While stateFlag is set, the selection is not pushed to the diagram; only the action
            // states are refreshed.
            if (stateFlag)
            {
                WtdU();
                base.oC2Y(selectionType);
                return;
            }
            // The scope ties stateFlag to zt9c, so selection changes made inside it come back through
            // the early return above instead of recursing.
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(zt9c), stateFlag))
            {
                Et91();
                // If the selected item fails mHv, zHT runs before any diagram objects are
                // gathered.
                if (GetSelectedItem() != null && !mHv(GetSelectedItem()))
                {
                    zHT();
                }
                // With inDiagram false, this keeps the objects of selected containers whose M0TD()
                // is not the open diagram.
                List<YJv.oJ2> allNodes = ftdn(nFk(), false);
                kaM.Kai panel = GetSelectedItem() as kaM.Kai;
                if (panel != null)
                {
                    // A selected panel swaps the list for the objects on its own diagram, but only
                    // when PTqx holds for them; otherwise the container list stays.
                    List<YJv.oJ2> states = Wgh.zgc.ITqD<YJv.oJ2>(PtdN(panel));
                    if (Wgh.zgc.PTqx<YJv.oJ2>(states))
                    {
                        allNodes = states;
                    }
                }
                else if (GetSelectedItem() is haR.za6)
                {
                    DiagramEditor.eM6m(DiagramEditor.Diagram, null);
                }
                switch (selectionType)
                {
                    case fQd.wQx.SelectionType.Set:
                        // With nothing else to select under a set, the selection falls back to
                        // this.dynamicPanel, subject to the OtHs and A0wA checks.
                        if (Wgh.zgc.prs(allNodes) && OtHs() && !this.dynamicPanel.CurrentPanelDiagram.A0wA())
                        {
                            allNodes = Wgh.zgc.WTqS<YJv.oJ2>(this.dynamicPanel);
                        }
                        vtdS(allNodes);
                        break;
                    case fQd.wQx.SelectionType.Add:
                        DiagramEditor.AddToSelection(allNodes);
                        break;
                    case fQd.wQx.SelectionType.Remove:
                        // Remove passes the result of OTqZ, applied to the editor's current
                        // selection and allNodes, to SetSelection, with true as the second
                        // argument.
                        DiagramEditor.SetSelection(Wgh.zgc.OTqZ<YJv.oJ2>(DiagramEditor.Selection, allNodes), true);
                        break;
                }
                // Runs inside the guard so the action states match the new selection before
                // base.oC2Y is reached.
                WtdU();
            }
            base.oC2Y(selectionType);
        }

        private IEnumerable<YJv.oJ2> PtdN(kaM.Kai state)
        {
            // A state stands for the objects on its own diagram.
            return state.ztHX().DiagramObjects;
        }

        /// <summary>
        /// Replaces the selection when LTqb on nodes and the current selection returns false;
        /// otherwise it selects nodes again only when rTqR finds a DynamicPanel in the selection.
        /// </summary>
        private void vtdS(IReadOnlyList<YJv.oJ2> nodes)
        {
            if (!Wgh.zgc.LTqb<YJv.oJ2>(nodes, DiagramEditor.GetSelection(), false))
            {
                // Same fallback as the Set case in oC2Y: nodes becomes a one-item list holding
                // this.dynamicPanel.
                if (OtHs() && !this.dynamicPanel.CurrentPanelDiagram.A0wA())
                {
                    List<YJv.oJ2> nodestemp = new List<YJv.oJ2>();
                    nodestemp.Add(this.dynamicPanel);
                    nodes = nodestemp;
                }

                DiagramEditor.SelectOnly(nodes, true, false);
                return;
            }
            DynamicPanel dynamicPanel;
            if (Wgh.zgc.rTqR<DynamicPanel>(DiagramEditor.Selection, out dynamicPanel))
            {
                DiagramEditor.SelectOnly(nodes, false, false);
            }
        }

        private List<YJv.oJ2> ftdn(IEnumerable<tQX.ElementBase> roots, bool inDiagram)
        {
            // Only container nodes stand for diagram objects; their objects are kept by whether
            // they sit on the open diagram.
            IEnumerable<YJv.oJ2> converted = Wgh.zgc.Select<tQX.ElementBase, YJv.oJ2>(roots, root => root is kaa.Pau container ? container.nC6p() : null);
            // Example: with inDiagram false, a container whose object sits on
            // DiagramEditor.Diagram is dropped, a non-container maps to null and is dropped, and
            // the others are kept.
            return Wgh.zgc.ITqD<YJv.oJ2>(Wgh.zgc.bTuF<YJv.oJ2>(converted, item => item != null && inDiagram == (item.M0TD() == DiagramEditor.Diagram)));
        }

        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                // Setting the same value returns at once, so neither base.ReadOnly nor the action
                // states are touched.
                if (value == ReadOnly) return;
                base.ReadOnly = value;
                // Action states are refreshed only once commandsInitialized is set.
                if (commandsInitialized)
                {
                    WtdU();
                }
            }
        }

        /// <summary>
        /// Recomputes the enabled state of the actions from nFk(); nothing changes while c2J is
        /// set.
        /// </summary>
        private void WtdU()
        {
            if (c2J) return;

            List<tQX.ElementBase> nodes = Wgh.zgc.ITqD<tQX.ElementBase>(nFk());
            tQX.ElementBase node = Wgh.zgc.RTqu<tQX.ElementBase>(nodes);
            bool single = Wgh.zgc.Count(nFk()) == 1;

            // The move actions are set from MoveNodes before any other check, so their values
            // stand even on the early return below.
            HVl.RWrs().eWdI(MoveNodes(fQd.wQx.MoveNodesDirection.Up, false));
            HVl.pWrW().eWdI(MoveNodes(fQd.wQx.MoveNodesDirection.Down, false));

            tQX.ElementBase parent = node == null ? null : node.GetParent();
            // When node is null or has no parent and OtHs() is false, the six listed actions are
            // disabled and PtdY is not run.
            if (parent == null && !OtHs())
            {
                HVl.KWr0().eWdI(false);
                HVl.FWru().eWdI(false);
                HVl.lWr4().eWdI(false);
                HVl.delete.eWdI(false);
                auxiliaryCommand.eWdI(false);
                HVl.GWrR().eWdI(false);
                return;
            }

            if (node is kaa.Pau container)
            {
                // Example: with two containers selected, single is false, so KWr0 and FWru stay
                // off even when the first object is placed.
                bool isPlaced = single && container.nC6p().Placed;
                HVl.KWr0().eWdI(isPlaced);
                HVl.delete.eWdI(true);
                auxiliaryCommand.eWdI(true);
                HVl.FWru().eWdI(isPlaced && node is daG.la8);
                HVl.lWr4().eWdI(false);
                HVl.GWrR().eWdI(HVl.FWru().gWdE());
                // For an object off the open diagram, menuCommand6 takes its text and visibility
                // from U3c() on the result of Client.nCA0().
                if (container.nC6p().M0TD() != DiagramEditor.Diagram)
                {
                    menuCommand6.Text = ((iHx.QHs)Client.nCA0()).U3c()
                        ? hVv.VV2.DT1g(wxDc.FxDB.bJku(68116))
                        : hVv.VV2.DT1g(wxDc.FxDB.bJku(37800));
                    menuCommand6.Visible = ((iHx.QHs)Client.nCA0()).U3c();
                }
            }
            else if (node is kaM.Kai)
            {
                List<kaM.Kai> panels = Wgh.zgc.ITqD<kaM.Kai>(Wgh.zgc.dTqw<kaM.Kai>(nodes));
                HVl.KWr0().eWdI(true);
                // Delete stays on only while the panel has more state ids than selected nodes:
                // with 3 state ids and 3 selected nodes it is off, with 2 selected it is on.
                HVl.delete.eWdI(Wgh.zgc.Count(panels[0].gtHj().DynamicPanel.PanelStateIds) > nodes.Count);
                HVl.FWru().eWdI(true);
                HVl.lWr4().eWdI(true);
                HVl.GWrR().eWdI(true);
            }
            else
            {
                // Other kinds enable only KWr0; the remaining actions keep whatever values they
                // had.
                HVl.KWr0().eWdI(true);
            }

            PtdY();
        }

        /// <summary>
        /// Each of the five listed actions keeps its value only if OCUj() is also true, so with
        /// OCUj() false every action set here ends up disabled.
        /// </summary>
        private void PtdY()
        {
            jxTc.fxTB action = HVl.FWru();
            action.eWdI(action.gWdE() & OCUj());
            action = HVl.lWr4();
            action.eWdI(action.gWdE() & OCUj());
            action = HVl.RWrs();
            action.eWdI(action.gWdE() & OCUj());
            action = HVl.pWrW();
            action.eWdI(action.gWdE() & OCUj());
            action = HVl.delete;
            action.eWdI(action.gWdE() & OCUj());
            // Cut and unlimboCommand take OCUj() directly, overriding the earlier values.
            auxiliaryCommand.eWdI(OCUj());
            unlimboCommand.eWdI(OCUj());
        }

        private void ztd6()
        {
            NFg(null);
        }

        /// <summary>
        /// Creates five menu commands bound to HVl actions and passes them to aWoN in the order
        /// FWru, lWr4, move up, move down, delete; the result becomes hotspotToolbar.
        /// </summary>
        private void ttdr()
        {
            menuCommand1 = new mxTP.VxTl(HVl.RWrs(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37760)), uvO.Hv0.move_dynamic_panel_state_up);
            menuCommand2 = new mxTP.VxTl(HVl.pWrW(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37778)), uvO.Hv0.move_dynamic_panel_state_down);
            menuCommand3 = new mxTP.VxTl(HVl.delete, hVv.VV2.DT1g(wxDc.FxDB.bJku(37800)), uvO.Hv0.SvH9());
            menuCommand4 = new mxTP.VxTl(HVl.FWru(), hVv.VV2.DT1g(wxDc.FxDB.bJku(67902)), uvO.Hv0.qvHb());
            menuCommand5 = new mxTP.VxTl(HVl.lWr4(), hVv.VV2.DT1g(wxDc.FxDB.bJku(68162)), uvO.Hv0.duplicate_dynamic_panel_state_alt);

            yxTX.GxTp menu = new yxTX.GxTp(null);
            menu.aWoN(new mxTP.VxTl[] { menuCommand4, menuCommand5, menuCommand1, menuCommand2, menuCommand3 });
            hotspotToolbar = menu;
        }

        /// <summary>
        /// Must run before BtdA, which puts menuCommand6 into its array; WtdU later changes this
        /// item's text and visibility.
        /// </summary>
        private void Ltdp()
        {
            menuCommand6 = new mxTP.VxTl(HVl.delete, hVv.VV2.DT1g(wxDc.FxDB.bJku(37800)), uvO.Hv0.SvH9());
        }

        /// <summary>
        /// DefaultToolbar gets a single item bound to unlimboCommand, with null as its third
        /// argument where the other items pass an icon.
        /// </summary>
        private void DtdX()
        {
            yxTX.GxTp menu = new yxTX.GxTp(null);
            menu.aWoN(new mxTP.VxTl[] { new mxTP.VxTl(unlimboCommand, hVv.VV2.DT1g(wxDc.FxDB.bJku(68196)), null) });
            DefaultToolbar = menu;
        }

        private void BtdA()
        {
            yxTX.GxTp menu = new yxTX.GxTp(null);
            menu.aWoN(new mxTP.VxTl[]
            {
                new mxTP.VxTl(auxiliaryCommand, hVv.VV2.DT1g(wxDc.FxDB.bJku(20972)), uvO.Hv0.cut_16),
                new mxTP.VxTl(stateCommand, hVv.VV2.DT1g(wxDc.FxDB.bJku(20982)), uvO.Hv0.copy_16),
                menuCommand6
            });
            SelectionToolbar = menu;
        }

        /// <summary>
        /// Needs at least one kaa.Pau in nFk(); the first container goes through ptdL, then all
        /// their diagram objects are handed to wMSr.
        /// </summary>
        private void Unlimbo(object sender, EventArgs e)
        {
            List<kaa.Pau> containers = Wgh.zgc.ITqD<kaa.Pau>(Wgh.zgc.ATu5<kaa.Pau>(nFk()));
            List<YJv.oJ2> nodes = Wgh.zgc.ITqD<YJv.oJ2>(Wgh.zgc.Select<kaa.Pau, YJv.oJ2>(containers, container => container.nC6p()));
            ptdL(containers[0]);
            ((PM6.RMZ)Client.DiagramEditor).wMSr(nodes);
        }

        private void EditContainer(object sender, EventArgs e)
        {
            // Casts the first selected element, so the selection must start with a kaa.Pau.
            kaa.Pau container = (kaa.Pau)Wgh.zgc.First<tQX.ElementBase>(nFk());
            ptdL(container);
        }

        private static Guid btdj(object a, object b)
        {
            // Only b is read: it is cast to dxdh.jxdc and its RCFy() Guid is returned.
            return ((dxdh.jxdc)b).RCFy();
        }

        private void ptdL(kaa.Pau container)
        {
            // Passes the diagram's Vmsi().WCEd() and the Guid from btdj for the container object's
            // M0TD() to Client.DCAH, with false.
            YJv.oJ2 node = container.nC6p();
            Client.DCAH(DiagramEditor.Diagram.Vmsi().WCEd(), btdj(container, node.M0TD()), false);
        }

        private void ztdz(object a, System.EventArgs b)
        {
            vt9w();
        }

        /// <summary>
        /// Copies before DeleteNode so the clipboard receives the objects while they still exist,
        /// then returns focus to this control.
        /// </summary>
        public void vt9w()
        {
            Ct9T();
            DeleteNode(false);
            Focus();
        }

        private void tt9t(object a, System.EventArgs b)
        {
            Ct9T();
        }

        private List<YJv.oJ2> ht9h()
        {
            return Ut9y(Client, nFk());
        }

        public static List<YJv.oJ2> st9M(object a, params tQX.ElementBase[] nodes)
        {
            return Ut9y(a, nodes);
        }

        /// <summary>
        /// Only the element that RTqu picks is checked; if it is a kaa.Pau, every node is cast to
        /// kaa.Pau and mapped through nC6p().
        /// </summary>
        public static List<YJv.oJ2> Ut9y(object a, IEnumerable<tQX.ElementBase> nodes)
        {
            if (!(Wgh.zgc.RTqu<tQX.ElementBase>(nodes) is kaa.Pau))
                return null;
            return Wgh.zgc.ITqD<YJv.oJ2>(Wgh.zgc.Select<tQX.ElementBase, YJv.oJ2>(nodes, n => ((kaa.Pau)n).nC6p()));
        }

        private void Ct9T()
        {
            List<YJv.oJ2> nodes = ht9h();
            // Ut9y can return null; when qTOt holds for the list, nothing is copied.
            if (Wgh.zgc.qTOt(nodes))
                return;
            // The first object's M0TD() serves as the source diagram for the whole list.
            PM6.RMZ.WW6.CopyToClipboard(Client, nodes[0].M0TD(), nodes, DiagramEditor.IsOwnerEnabled(), false);
        }

        private void mt90()
        {
            // Paste is gated by OCUj(), the same check that PtdY applies to the actions.
            if (!OCUj())
                return;
            DiagramEditor.Paste(false);
            Focus();
        }

        private void Tt9v(object a, System.EventArgs b)
        {
            DeleteNode(false);
        }

        /// <summary>
        /// Only nodes[0] decides the path: a container deletes all selected diagram objects and
        /// returns true, a panel is handed to Qt9s, and anything else returns false.
        /// </summary>
        private bool DeleteNode(bool allAdaptiveViews = false)
        {
            List<tQX.ElementBase> nodes = Wgh.zgc.ITqD<tQX.ElementBase>(nFk());
            if (Wgh.zgc.prs(nodes))
                return false;

            if (nodes[0] is kaa.Pau container)
            {
                List<YJv.oJ2> diagramNodes = ht9h();
                // Inside the Client.OR8 scope, a container whose object is off the open diagram
                // first goes through ptdL, and the delete then runs.
                using (Client.OR8(true, null))
                {
                    if (container.nC6p().M0TD() != DiagramEditor.Diagram)
                    {
                        ptdL(container);
                    }
                    DiagramEditor.Delete(allAdaptiveViews, diagramNodes);
                }
                return true;
            }

            kaM.Kai panel = nodes[0] as kaM.Kai;
            if (panel != null)
                return Qt9s(panel);
            return false;
        }
    }
}
