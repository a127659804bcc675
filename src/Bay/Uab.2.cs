/*
 * Handles commands on the panel-state tree: deleting, reordering, renaming and duplicating the
 * states of a dynamic panel, opening or editing selected items, and routing key strokes. Each
 * change is built as an edit object (DynamicPanelStatesEdit, DynamicPanelStateOrderEdit, cE8, or a
 * wce composite) and passed to RCQS. Most commands read the current selection through nFk() or
 * xFQ() and take the panel from the first selected Kai node. Rename and duplicate save the
 * selected ids before the edit and pass them to bC25 afterwards to reselect them.
 */
using Quaratia;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Cvq;
using DNa;
using HgT;
using Jr9;
using kaa;
using kaM;
using lcK;
using MEG;
using NJe;
using oP8;
using pxdB;
using QvZ;
using vxqL = global::Geometry.Vector2D;
using Wgh;
using hdw;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Wgh;
using YgM;
using YJv;
using gzw;
using yYd;
using daG;
using tQX;
using gcD;
using fQd;
using dxdh;
using haR;
using global::MelsaVanLib.Edits;

namespace Bay
{
    public partial class Uab : wQx
    {
        /// <summary>
        /// Deletes the selected states through Qt94, then opens the diagram of the remaining
        /// selected state, but only when exactly one item is selected and the diagram that `state`
        /// belonged to is still active.
        /// </summary>
        private bool Qt9s(Kai state)
        {
            jxdc diagram = state.XtHz();
            Qt94();
            if (DiagramEditor.GetActiveDiagram() == diagram && Wgh.zgc.Count((object)nFk()) == 1)
            {
                Kai focusedState = GetSelectedItem() as Kai;
                if (focusedState != null)
                {
                    DiagramEditor.LMpq().OpenDiagram(focusedState.ztHX());
                }
            }
            return true;
        }

        private void Et9m(object sender, EventArgs e)
        {
            MoveNodes(MoveNodesDirection.Down, true);
        }

        private void yt9W(object sender, EventArgs e)
        {
            MoveNodes(MoveNodesDirection.Up, true);
        }

        /// <summary>
        /// Builds a reorder edit that moves the Kai nodes among `nodes` to `index`. The panel comes
        /// from the first Kai, so `nodes` must contain at least one; otherwise list[0] throws.
        /// </summary>
        private DynamicPanelStateOrderEdit rt9B(List<tQX.ElementBase> nodes, int index)
        {
            List<Kai> list = Wgh.zgc.ITqD<Kai>(Wgh.zgc.dTqw<Kai>(nodes));
            DynamicPanel dynamicPanel = list[0].gtHj().DynamicPanel;
            List<global::Quaratia.Diagram.Interface.PanelState> list2 = new List<global::Quaratia.Diagram.Interface.PanelState>();
            foreach (Kai item in list)
            {
                list2.Add(item.gtHj());
            }
            return new DynamicPanelStateOrderEdit(dynamicPanel, list2, index);
        }

        private void Qt9J(object sender, EventArgs e)
        {
            Edit();
        }

        /// <summary>
        /// Returns false when the selection check fails or no oJ2 is found; every other path
        /// returns true, whether or not anything was opened.
        /// </summary>
        public bool Edit()
        {
            List<tQX.ElementBase> list = Wgh.zgc.ITqD<tQX.ElementBase>(nFk());
            if (Wgh.zgc.prs((object)list))
            {
                return false;
            }
            if (list[0] is za6)
            {
                Client.DCAH(DiagramEditor.Diagram.WCEd(), Guid.Empty, false);
                return true;
            }
            Pau bMar = list[0] as Pau;
            if (list[0] is Kai)
            {
                vt9R();
                return true;
            }
            oJ2 oJ = Wgh.zgc.RTqu<oJ2>(ht9h());
            if (oJ == null)
            {
                return false;
            }
            bool flag = false;
            // An object counts as in the current diagram if it sits directly on it, or, for a cYx
            // diagram, if the zT4Q check on the current diagram's N0tT() and the cYx's EmsJ()
            // succeeds.
            bool inCurrentDiagram;
            if (oJ.M0TD() == DiagramEditor.Diagram)
            {
                inCurrentDiagram = true;
            }
            else if (oJ.M0TD() is cYx)
            {
                inCurrentDiagram = Wgh.zgc.zT4Q<Guid>(DiagramEditor.Diagram.N0tT(), oJ.M0TD().EmsJ());
            }
            else
            {
                inCurrentDiagram = false;
            }
            // An object in another diagram is selected there first, and `flag` records this. When
            // `flag` is set, the reference and repeater fallbacks below are skipped.
            if (!inCurrentDiagram && !(oJ is DynamicPanel) && !(oJ is Repeater))
            {
                ptdL(bMar);
                DiagramEditor.SelectOnlyObject(oJ, true, false);
                flag = true;
            }
            if (DiagramEditor.pMYU(false, flag))
            {
                return true;
            }
            if (!flag)
            {
                if (oJ is ReferenceDiagramObject refObject)
                {
                    DiagramEditor.DMSK(refObject);
                    return true;
                }
                if (oJ is Repeater repeater)
                {
                    DiagramEditor.YMSQ(repeater);
                }
            }
            return true;
        }

        protected internal override void OnKeyStroke(gv7 keyEvent)
        {
            // When oCRB() is true, every key goes straight to the base handler and none of the
            // handling below runs.
            if (oCRB())
            {
                base.OnKeyStroke(keyEvent);
                return;
            }
            AxKeys axKeys = keyEvent.ivPu();
            if (axKeys == AxKeys.Back
                || axKeys == AxKeys.Delete
                || axKeys == (AxKeys.Back | AxKeys.Control)
                || axKeys == (AxKeys.Delete | AxKeys.Control))
            {
                // Backspace and Delete, with or without Control, mark the event handled only if
                // OCUj() allows it and the deletion succeeds. DeleteNode is not called at all when
                // OCUj() is false.
                keyEvent.RvPa(OCUj() && DeleteNode(wNu.eTDt(keyEvent.ivPu())));
            }
            // Cut, copy and paste are matched against the client's current shortcut settings
            // rather than fixed keys.
            if (keyEvent.ivPu() == Client.DCA6().Cut.Shortcut)
            {
                vt9w();
                keyEvent.RvPa(true);
            }
            else if (keyEvent.ivPu() == Client.DCA6().Copy.Shortcut)
            {
                Ct9T();
                keyEvent.RvPa(true);
            }
            else if (keyEvent.ivPu() == Client.DCA6().Paste.Shortcut)
            {
                mt90();
                keyEvent.RvPa(true);
            }
            // Keys that no branch above handled go to the base class; handled ones are passed on
            // to the diagram editor.
            if (keyEvent.rvPx())
            {
                base.OnKeyStroke(keyEvent);
            }
            else
            {
                DiagramEditor.mMr0(keyEvent);
            }
        }

        private void Ct9u(tQX.ElementBase node)
        {
            if (node is Kai)
            {
                TH0(node);
                // A synthetic left-button event at the zero point is passed to qHh, with no
                // modifiers and all numeric fields zero.
                qHh(node, new Sv4(AxMouseButtons.Left, 0L, vxqL.Zero, 0.0, 0.0, 0.0, 0.0, false), true);
                AHP(node);
            }
        }

        protected override void SelectAll()
        {
            // Selects every sibling of the selected item by collecting the ids of its parent's
            // children. Nothing happens if the selected item has no parent.
            if (Wgh.zgc.PTqx<tQX.ElementBase>(nFk()) && GetSelectedItem().GetParent() != null)
            {
                bC25(Wgh.zgc.ITqD<Guid>(Wgh.zgc.Select<tQX.ElementBase, Guid>(GetSelectedItem().GetParent().GetChildren(), (tQX.ElementBase node) => node.GetId())));
            }
        }

        /// <summary>
        /// Each branch returns early when the name is unchanged, which also skips restoring the
        /// selection at the end.
        /// </summary>
        public override void uCRT(tQX.ElementBase node, string name)
        {
            List<Guid> list2 = Wgh.zgc.ITqD<Guid>(xFQ());
            if (node is la8 la8)
            {
                DynamicPanel dynamicPanel2 = la8.VtdJ();
                if (dynamicPanel2.Name == name)
                {
                    return;
                }
                // Renaming a panel node resubmits all its states under their current names, so
                // only the panel name changes.
                List<ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>> list3 = new List<ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>>();
                foreach (global::Quaratia.Diagram.Interface.PanelState state in dynamicPanel2.PanelStates)
                {
                    list3.Add(new ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>(state.Name, state));
                }
                tt9q(dynamicPanel2, name, list3);
            }
            else if (node is Kai kai2)
            {
                DynamicPanel dynamicPanel = kai2.gtHj().DynamicPanel;
                // The full state list is rebuilt with only the target state renamed. For states
                // "S1","S2","S3", renaming S2 to "X" gives pairs (S1,S1),(X,S2),(S3,S3).
                List<ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>> list4 = new List<ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>>();
                foreach (global::Quaratia.Diagram.Interface.PanelState item in dynamicPanel.PanelStates)
                {
                    if (item != kai2.gtHj())
                    {
                        list4.Add(new ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>(item.Name, item));
                    }
                    else
                    {
                        if (item.Name == name)
                        {
                            return;
                        }
                        list4.Add(new ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>(name, item));
                    }
                }
                tt9q(dynamicPanel, dynamicPanel.Name, list4);
            }
            else if (node is Pau)
            {
                oJ2 oJ2 = Wgh.zgc.RTqu<oJ2>(st9M(Client, new tQX.ElementBase[] { node }));
                if (oJ2.Name == name)
                {
                    return;
                }
                RCQS(new cE8(oJ2, name));
            }
            bC25(list2);
        }

        private void tt9q(DynamicPanel dynamicPanel, string name, List<ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>> states, List<CommandEditBase> extraEdits = null)
        {
            DynamicPanelStatesEdit dynamicPanelStatesEdit = new DynamicPanelStatesEdit(dynamicPanel, name, states, false);
            // When extra edits are given, they are combined with the states edit into one wce
            // composite, placed after it, and submitted together. Otherwise the states edit is
            // submitted alone.
            if (extraEdits != null && Wgh.zgc.PTqx<CommandEditBase>(extraEdits))
            {
                wce compositeEdit = new wce(new CommandEditBase[] { dynamicPanelStatesEdit });
                compositeEdit.Add((IEnumerable<CommandEditBase>)extraEdits);
                RCQS(compositeEdit);
            }
            else
            {
                RCQS(dynamicPanelStatesEdit);
            }
        }

        /// <summary>
        /// Deletes the selected panel states and moves the selection to a neighbouring state first.
        /// </summary>
        private void Qt94()
        {
            List<Kai> list = Wgh.zgc.ITqD<Kai>(Wgh.zgc.dTqw<Kai>(nFk()));
            if (Wgh.zgc.prs((object)list))
            {
                return;
            }
            DynamicPanel dynPanel = list[0].gtHj().DynamicPanel;
            // Returns without deleting when the selection covers as many states as the panel has
            // ids.
            if (Wgh.zgc.Count((object)dynPanel.PanelStateIds) == list.Count)
            {
                return;
            }
            int index = Wgh.zgc.ST44(Wgh.zgc.Select<Kai, int>(list, (Kai state) => Wgh.zgc.GT4Z(state.gtHj().DynamicPanel.PanelStates, state.gtHj())));
            global::Quaratia.Diagram.Interface.PanelState[] deletedStates = Wgh.zgc.vTqL<global::Quaratia.Diagram.Interface.PanelState>(Wgh.zgc.Select<Kai, global::Quaratia.Diagram.Interface.PanelState>(list, (Kai state) => state.gtHj()));
            // Both branches search for a state in the same panel whose index is above `index`, and
            // otherwise look through the eT4D form of the same nodes for one below it. These
            // indices are read before the edit runs, so they refer to the order before the
            // deletion.
            if (OtHs())
            {
                DynamicPanelStatesEdit e2 = DynamicPanelStatesEdit.DeleteStates(deletedStates);
                List<tQX.ElementBase> nodes = Wgh.zgc.ITqD<tQX.ElementBase>(zHS());
                tQX.ElementBase nextNode = Wgh.zgc.dTqq<tQX.ElementBase>(nodes, (tQX.ElementBase node) => node is Kai state && state.gtHj().DynamicPanel == dynPanel && Wgh.zgc.GT4Z(dynPanel.PanelStates, state.gtHj()) > index);
                if (nextNode == null)
                {
                    nextNode = Wgh.zgc.dTqq<tQX.ElementBase>(Wgh.zgc.eT4D<tQX.ElementBase>(nodes), (tQX.ElementBase node) => node is Kai state && state.gtHj().DynamicPanel == dynPanel && Wgh.zgc.GT4Z(dynPanel.PanelStates, state.gtHj()) < index);
                }
                // The selection is moved with NFg before the delete edit is passed to RCQS.
                NFg(nextNode);
                RCQS(e2);
                return;
            }
            // In this branch the candidates are the Kai children of this panel's node. When no
            // such node exists, y9g is called with Guid.Empty.
            tQX.ElementBase panelNode = Wgh.zgc.dTqq<tQX.ElementBase>(zHS(), (tQX.ElementBase node) => node is la8 panel && panel.VtdJ() == dynPanel);
            Guid panelNodeId = panelNode != null ? panelNode.GetId() : Guid.Empty;
            DynamicPanelStatesEdit e = DynamicPanelStatesEdit.DeleteStates(deletedStates);
            List<Kai> states = Wgh.zgc.ITqD<Kai>(Wgh.zgc.dTqw<Kai>(y9g(panelNodeId).GetChildren()));
            Kai nextState = Wgh.zgc.dTqq<Kai>(states, (Kai state) => Wgh.zgc.GT4Z(dynPanel.PanelStates, state.gtHj()) > index);
            if (nextState == null)
            {
                nextState = Wgh.zgc.dTqq<Kai>(Wgh.zgc.eT4D<Kai>(states), (Kai state) => Wgh.zgc.GT4Z(dynPanel.PanelStates, state.gtHj()) < index);
            }
            NFg(nextState);
            RCQS(e);
        }

        private static ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState> ut9O(object state)
        {
            // Casts `state` both to qzn for its name and to PanelState. An object that is not both
            // throws InvalidCastException.
            qzn qzn = (qzn)state;
            return new ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>(qzn.Name, (global::Quaratia.Diagram.Interface.PanelState)state);
        }

        private void vt9R()
        {
            List<IPackage> list = Wgh.zgc.ITqD<IPackage>(Wgh.zgc.Select<Kai, IPackage>(Wgh.zgc.dTqw<Kai>(nFk()), (Kai state) => state.WtFM()));
            DiagramEditor.EndEdit(true);
            // With one package or none, the first selected state's diagram opens in place. Each of
            // several packages is passed to Client.DCAH, and the first is passed once more after
            // the loop, so it is the last one handled.
            if (list.Count <= 1)
            {
                DiagramEditor.eM6m(Wgh.zgc.First<Kai>(Wgh.zgc.dTqw<Kai>(nFk())).ztHX(), null);
                return;
            }
            foreach (IPackage item in list)
            {
                Client.DCAH(item.GetId(), item.PackageId, false);
            }
            Client.DCAH(list[0].GetId(), list[0].PackageId, false);
        }

        private void DuplicateState(object sender, EventArgs e)
        {
            if (Wgh.zgc.First<tQX.ElementBase>(nFk()) is Kai)
            {
                rt9x(true);
            }
            // The selection is read again after rt9x has restored it, so this is still the
            // original state. Its next sibling is the copy, because rt9x puts each copy directly
            // after its original.
            Kai kai = Wgh.zgc.First<tQX.ElementBase>(nFk()) as Kai;
            if (kai != null)
            {
                Kai kai2 = kai.GetNextSibling() as Kai;
                if (kai2 != null)
                {
                    Ct9u(kai2);
                }
            }
        }

        /// <summary>
        /// Rebuilds the panel's full state list, inserting a new entry after each state whose
        /// PackageId is among the selected ids.
        /// </summary>
        private void rt9x(bool duplicate)
        {
            List<Guid> list = Wgh.zgc.ITqD<Guid>(xFQ());
            DynamicPanel dynamicPanel = Wgh.zgc.ITqD<Kai>(Wgh.zgc.dTqw<Kai>(nFk()))[0].gtHj().DynamicPanel;
            List<ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>> list2 = new List<ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>>();
            // Holds the names of the panel's diagrams. Each generated name is added, so copies
            // made in the same loop get different names.
            brh<string> list4 = Wgh.zgc.jTqX<string>(Wgh.zgc.Select(dynamicPanel.PanelDiagrams, diagram => diagram.Name));
            List<CommandEditBase> list3 = new List<CommandEditBase>();
            foreach (global::Quaratia.Diagram.Interface.PanelState item2 in dynamicPanel.PanelStates)
            {
                list2.Add(new ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>(item2.Name, item2));
                if (!list.Contains(item2.PackageId))
                {
                    continue;
                }
                DJK dIK = null;
                // Duplicate returns the copy along with an out value. When that value is non-null
                // and its vTXh() check passes, a ForInnerLink edit is queued to go into the same
                // composite edit.
                global::Quaratia.Diagram.Interface.PanelState item = duplicate ? item2.Duplicate(item2.uCEn(), item2.WCEd(), out dIK) : null;
                if (duplicate)
                {
                    RepeaterFunctions.AllowEveryCache(item.Diagram, true);
                }
                if (dIK != null && dIK.vTXh())
                {
                    list3.Add((CommandEditBase)lcK.ScS.ForInnerLink(item2.StateDiagram, dIK, null));
                }
                string panelName = dynamicPanel.GetNewStateName(list4, I2a);
                list2.Add(new ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>(panelName, item));
                list4.Add(panelName);
            }
            tt9q(dynamicPanel, dynamicPanel.Name, list2, list3);
            bC25(list);
            // Restores the selection saved before the edit, then calls WtdU.
            WtdU();
        }

        private void qt9a(object sender, EventArgs e)
        {
            // Runs at9i only when exactly one item is selected.
            if (Wgh.zgc.Count((object)nFk()) == 1)
            {
                at9i(null);
            }
        }
    }
}
