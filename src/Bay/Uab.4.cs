/*
 * Builds and maintains a tree of nodes for the objects of the current diagram and keeps it in step
 * with the canvas. QCRL is the central rebuild: it runs inside the Ct9B guard, creates a root node
 * for the document and walks dynamic panels, their states, repeaters and layers through Qt9D and
 * Bt97, which use qt98 and Yt9d to make and attach each node. The add, remove and change handlers
 * update btHi() and then call QCRL, so every document change ends in a full rebuild. St9l switches
 * the tree into a mode scoped to a single dynamic panel, which OtHs reports and which changes how
 * items are gathered, placed and dropped. BCR6 decides where dragged nodes may land, and xCRC,
 * TCRV and wCRj keep per-node settings under the key from otHx().
 */
#pragma warning disable IDE1006 // 命名样式
using System;
using System.Collections.Generic;

namespace Bay
{
    public partial class Uab : fQd.wQx
    {
        /// <summary>
        /// With activateState set and a state node already selected, WtdU is run and the canvas
        /// selection is not read. Otherwise a selected panel maps to its current state, and a plain
        /// object selection, or a null GetOpenContainerWidget(), maps to the selected objects' Guids.
        /// </summary>
        private void Yt9K(bool activateState = false)
        {
            // The first element from nFk() must be a state node for stateSelected to hold.
            bool stateSelected = Wgh.zgc.PTqx<tQX.ElementBase>(nFk()) && Wgh.zgc.First<tQX.ElementBase>(nFk()) is kaM.Kai;
            if (stateSelected && activateState)
            {
                WtdU();
                return;
            }
            hF7.SameContainerObjectList selection = DiagramEditor.Selection;
            Quaratia.DocumentModel.Objects.DynamicPanel selectedPanel;
            // The panel case is tested before the plain object case because a DynamicPanel is
            // itself a YJv.oJ2, and that case would pass the panel's own Guid instead of its
            // current state's PackageId.
            if (Wgh.zgc.rTqR<Quaratia.DocumentModel.Objects.DynamicPanel>(selection, out selectedPanel))
            {
                bC25(Wgh.zgc.WTqS<Guid>(selectedPanel.CurrentPanelState.PackageId));
                return;
            }
            if (Wgh.zgc.PTqx<YJv.oJ2>(selection) || DiagramEditor.GetOpenContainerWidget() == null)
            {
                bC25(Wgh.zgc.ITqD<Guid>(Wgh.zgc.Select<YJv.oJ2, Guid>(DiagramEditor.Selection, item => item.EmsJ())));
                return;
            }
            // This is reached only when an open container widget exists and the object check
            // failed. It falls back first to the open panel's state and then to the open repeater;
            // if neither is open, bC25 is not called.
            if (DiagramEditor.GetOpenDynamicPanel() != null)
            {
                bC25(Wgh.zgc.WTqS<Guid>(DiagramEditor.GetOpenDynamicPanel().CurrentPanelState.PackageId));
                return;
            }
            if (DiagramEditor.GetOpenRepeater() != null)
            {
                bC25(Wgh.zgc.WTqS<Guid>(DiagramEditor.GetOpenRepeater().EmsJ()));
            }
        }
        /// <summary>
        /// On removal, the nested objects of a panel's diagrams or a repeater's base diagram go to
        /// T0Wy before the item itself is removed. The tree is then rebuilt and b9Z is raised.
        /// </summary>
        private void Ht9Q(object sender, global::Events.IndexedValueEventArgs<YJv.oJ2> e)
        {
            if (e.Value is Quaratia.DocumentModel.Objects.DynamicPanel panel)
            {
                foreach (var panelDiagram in panel.PanelDiagrams)
                {
                    btHi().T0Wy(panelDiagram.T0wv<YJv.oJ2>(true, false, true));
                }
            }
            if (e.Value is Quaratia.DocumentModel.Objects.Repeater repeater)
            {
                btHi().T0Wy(repeater.BaseDiagram.T0wv<YJv.oJ2>(true, false, true));
            }
            var removed = e.Value;
            btHi().Remove(removed);
            QCRL();
            b9Z(EventArgs.Empty);
        }
        /// <summary>
        /// Mirrors Ht9Q in reverse order: the item is added first, then its nested objects go to
        /// f0WM. No b9Z event is raised here.
        /// </summary>
        private void Rt9G(object sender, global::Events.IndexedValueEventArgs<YJv.oJ2> e)
        {
            btHi().Add(e.Value);
            if (e.Value is Quaratia.DocumentModel.Objects.DynamicPanel panel)
            {
                foreach (var panelDiagram in panel.PanelDiagrams)
                {
                    btHi().f0WM(panelDiagram.T0wv<YJv.oJ2>(true, false, true));
                }
            }
            if (e.Value is Quaratia.DocumentModel.Objects.Repeater repeater)
            {
                btHi().f0WM(repeater.BaseDiagram.T0wv<YJv.oJ2>(true, false, true));
            }
            QCRL();
        }
        private void pt9E(object sender, uv8.Tvu<YJv.oJ2> e)
        {
            QCRL();
            b9Z(EventArgs.Empty);
        }
        /// <summary>
        /// Changes reach the tree through this handler only while copyFlag (AtHW) is set.
        /// </summary>
        private void bt9I(object sender, EventArgs e)
        {
            if (!AtHW()) return;
            QCRL();
        }
        public bool OtHs()
        {
            return this.dynamicPanel != null;
        }
        /// <summary>
        /// Puts the tree into single-panel mode: from here on OtHs is true, and UC2M and mC22 both
        /// report false.
        /// </summary>
        public void St9l(Quaratia.DocumentModel.Objects.DynamicPanel panel)
        {
            this.dynamicPanel = panel;
            isEnabled = false;
            isActive = false;
            vCRu(wxDc.FxDB.bJku(32850));
            zCRN(wxDc.FxDB.bJku(68226));
        }
        public override bool UC2M()
        {
            return isEnabled;
        }
        public override bool mC22()
        {
            return isActive;
        }
        public bool AtHW()
        {
            return copyFlag;
        }
        public void itHB(bool value)
        {
            copyFlag = value;
        }
        public Quaratia.Platform.OrderSort ztHu()
        {
            return orderSort;
        }
        public void LtHq(Quaratia.Platform.OrderSort value)
        {
            orderSort = value;
        }
        /// <summary>
        /// Ct9H, Bt97 and Ct92 all read the ordering through this, so changing it with LtHq affects
        /// the next rebuild.
        /// </summary>
        private bool Ht9Z()
        {
            return ztHu() == Quaratia.Platform.OrderSort.FrontToBack;
        }
        /// <summary>
        /// Updates are ignored while P2B or c2J is set. If the node's recorded wtdW no longer
        /// matches its item's Placed flag, the whole tree is rebuilt instead of the one node.
        /// Otherwise the node is queued in F2O when Client.XCQZ() holds, or handed to EHm with -1.
        /// </summary>
        internal void qt9C(kaa.Pau node)
        {
            if (P2B) return;
            if (c2J) return;
            if (node.wtdW != node.nC6p().Placed)
            {
                QCRL();
                return;
            }
            if (Client.XCQZ())
            {
                F2O.Add(node);
                return;
            }
            EHm(node, -1);
        }
        /// <summary>
        /// Sets deferredFlag for the length of a rebuild. Disposing the returned object runs ht9S, so
        /// callers must wrap the rebuild in using to keep the guard from staying on.
        /// </summary>
        private IDisposable Ct9b()
        {
            // hVH.xyDb(false) runs before the flag is raised.
            hVH.xyDb(false);
            deferredFlag = true;
            return new Disposables.DisposableAction(new Lg5.Ogg(ht9S), null);
        }
        /// <summary>
        /// Returns at once while deferredFlag is set, so a rebuild triggered by the rebuild itself is
        /// dropped. If Client.cCQu() holds, only c2J is recorded, and qt9C then ignores node
        /// updates until a later rebuild.
        /// </summary>
        public override void QCRL()
        {
            if (deferredFlag) return;
            if (Client.cCQu())
            {
                c2J = Client.qxz();
                return;
            }

            // Only the vertical offset is restored after the rebuild; the horizontal scroll is
            // reset to 0.
            var scrollPosition = Host.GCG9();
            using (Ct9b())
            {
                YHJ();
                // Panel mode, or a false DiagramEditor.FMzQ(), takes the items from Ct9H in the
                // current order. Otherwise the sequence comes from WTqS over DiagramEditor.zMzx().
                IEnumerable<YJv.oJ2> items = (OtHs() || !DiagramEditor.FMzQ()) ? Ct9H(Ht9Z()) : Wgh.zgc.WTqS<Quaratia.DocumentModel.Objects.DynamicPanel>(DiagramEditor.zMzx());
                if (items != null)
                {
                    // Outside panel mode, each rebuild makes a new root node for the document
                    // found under PackageId. In panel mode trackedObject keeps its old value, and
                    // Qt9D ignores it.
                    if (!OtHs())
                    {
                        trackedObject = new haR.za6();
                        var document = Client.rCA5().Wm04(PackageId);
                        if (document == null)
                        {
                            // Returning here disposes the guard but also skips every step after
                            // the using block, including the scroll restore.
                            return;
                        }
                        trackedObject.Utdb(document);
                        trackedObject.Client = Client;
                        TH4(trackedObject);
                    }
                    foreach (var item in items)
                    {
                        Qt9D(item, trackedObject);
                    }
                    // When the current package is the document itself, the first top node is
                    // highlighted, and only outside panel mode. For any other package, the node of
                    // its object is highlighted; for a repeater package, that is the node of its
                    // Repeater.
                    if (Client.cCAx() is yFn.SFf)
                    {
                        if (GH6() > 0 && !OtHs()) F91(0).SetHighlighted(true);
                    }
                    else
                    {
                        pxsC.gxsT target = (Client.cCAx() is zYA.yYH repeaterPackage) ? repeaterPackage.Repeater : Client.cCAx();
                        var targetNode = y9g(target.EmsJ());
                        if (targetNode != null)
                        {
                            targetNode.SetHighlighted(true);
                        }
                    }
                }
            }

            // These steps run only after the using block has disposed the guard.
            base.QCRL();
            Et91();
            Host.rsFz(new global::Geometry.Vector2D(0d, scrollPosition.Y));
            TH0(GetSelectedItem());
            WtdU();
            Host.HsVB();
            ctde();
            UpdateHighlightedGroups();
        }
        public override Jr9.brh<Guid> wCRj()
        {
            // Combines the Guids stored in DocumentSettings under otHx() with the ids of the nodes
            // in objectList through iTuS.
            return Wgh.zgc.jTqX<Guid>(Wgh.zgc.iTuS<Guid>(DocumentSettings.T07P(otHx()), Wgh.zgc.Select<tQX.ElementBase, Guid>(objectList, node => node.GetId())));
        }
        /// <summary>
        /// Settings entries are keyed by otHx(), a pair of PackageId and an empty Guid, so entries
        /// belong to that key and not to the tree.
        /// </summary>
        public override void xCRC(tQX.ElementBase node)
        {
            DocumentSettings.q07K(otHx(), node.GetId());
        }
        /// <summary>
        /// Uses the same otHx() key as xCRC, so the two calls act on one per-package entry set.
        /// </summary>
        public override void TCRV(tQX.ElementBase node)
        {
            DocumentSettings.w071(otHx(), node.GetId());
        }
        public bool Wt99(YJv.oJ2 item)
        {
            // Any other type returns false even when it is placed.
            if (item is Quaratia.DocumentModel.Objects.Layer || item is Quaratia.DocumentModel.Objects.DynamicPanel || item is Quaratia.DocumentModel.Objects.ReferenceDiagramObject)
            {
                return item.Placed;
            }
            return false;
        }
        private IEnumerable<YJv.oJ2> Ct9H(bool frontToBack)
        {
            // Returns null when there is no current package or no diagram; QCRL then adds no
            // items.
            if (Client.cCAx() == null) return null;
            if (OtHs()) return Wgh.zgc.WTqS<Quaratia.DocumentModel.Objects.DynamicPanel>(this.dynamicPanel);
            // When the current package is not an SFf, its Vmsi() is cast to SFf, and that cast
            // throws if it yields another type.
            var document = (Client.cCAx() as yFn.SFf) ?? (yFn.SFf) Client.cCAx().Vmsi();
            // A sub-package does not use its own Diagram. It looks up the diagram keyed by PackageId
            // with an empty second Guid.
            dxdh.jxdc diagram = (document.IsSubPackage == false) ? document.Diagram : Client.aCAs().DCYw(PackageId, Guid.Empty).Diagram;
            return diagram == null ? null : xo1.Mo5.x0HQ(diagram, frontToBack);
        }
        public ValueTypes.ValuePair<Guid, Guid> otHx()
        {
            return new ValueTypes.ValuePair<Guid, Guid>(PackageId, Guid.Empty);
        }
        public nF8.qFa btHi()
        {
            return pendingData;
        }
        private void utHg(nF8.qFa value)
        {
            pendingData = value;
        }
        /// <summary>
        /// In panel mode the panel gets no node of its own, so its states become top-level nodes
        /// with a null parent.
        /// </summary>
        private void Qt9D(YJv.oJ2 item, tQX.ElementBase parent)
        {
            if (OtHs())
            {
                Bt97(item, null);
                return;
            }
            var node = It9o(item, parent);
            TH4(node);
            Bt97(item, node);
        }
        /// <summary>
        /// Recurses by ActualTypeName. The branches cast the item to DynamicPanel, Repeater and
        /// Layer in turn, and any other type adds no children.
        /// </summary>
        private void Bt97(YJv.oJ2 item, tQX.ElementBase parent)
        {
            string typeName = item.ActualTypeName;
            if (typeName == wxDc.FxDB.bJku(16486))
            {
                foreach (var state in ((Quaratia.DocumentModel.Objects.DynamicPanel) item).PanelStates)
                {
                    var stateId = state.PackageId;
                    var stateNode = new kaM.Kai();
                    stateNode.SetController(this);
                    stateNode.Client = Client;
                    stateNode.atFy(state);
                    stateNode.Text = state.Name ?? "";
                    // Only the state whose PackageId matches the package of the current diagram
                    // (WtHO) is highlighted.
                    stateNode.SetHighlighted(WtHO().Vmsi().PackageId == stateId);
                    stateNode.SetParent(parent);
                    // Normal mode gives depth 1 and clickable states; panel mode gives depth 2 and
                    // states that cannot be clicked.
                    stateNode.SetDepth(!OtHs() ? 1 : 2);
                    stateNode.SetClickable(!OtHs());
                    if (parent != null)
                    {
                        stateNode.Indent = parent.Indent + 1;
                        stateNode.HcF(parent.lcH());
                    }

                    TH4(stateNode);
                    // Each state's children are ordered by Ht9Z() and placed under the state node,
                    // not under the panel node.
                    foreach (var child in xo1.Mo5.x0HQ(stateNode.XtHz(), Ht9Z()))
                    {
                        var childNode = It9o(child, stateNode);
                        TH4(childNode);
                        Bt97(child, childNode);
                    }
                }
            }
            else if (typeName == wxDc.FxDB.bJku(16426))
            {
                // Repeater children attach to the repeater's node directly, since a repeater has
                // no state level.
                foreach (var child in LJz.DiagramObjectExtensions.TopLevelObjects(((Quaratia.DocumentModel.Objects.Repeater) item).BaseDiagram.DiagramObjects, null, Ht9Z()))
                {
                    var childNode = It9o(child, parent);
                    TH4(childNode);
                    Bt97(child, childNode);
                }
            }
            else if (typeName == wxDc.FxDB.bJku(18186))
            {
                var layer = (Quaratia.DocumentModel.Objects.Layer) item;
                IEnumerable<YJv.oJ2> children;
                // In front-to-back order the layer's objects pass through JT4o; otherwise they are
                // taken as stored.
                if (Ht9Z()) children = Wgh.zgc.JT4o<YJv.oJ2>(layer.DiagramObjects);
                else children = layer.DiagramObjects;
                foreach (var child in children)
                {
                    var childNode = It9o(child, parent);
                    TH4(childNode);
                    Bt97(child, childNode);
                }
            }
        }
        /// <summary>
        /// Returns the document's Diagram when the current package is an SFf; otherwise the package
        /// itself as a pJE.tJh, or null if it is not one.
        /// </summary>
        private pJE.tJh WtHO()
        {
            if (!(Client.cCAx() is yFn.SFf document))
            {
                return Client.cCAx() as pJE.tJh;
            }
            return document.Diagram;
        }
        private kaa.Pau It9o(YJv.oJ2 item, tQX.ElementBase parent)
        {
            kaa.Pau node = qt98(item);
            Yt9d(node, item, parent);
            return node;
        }
        /// <summary>
        /// The checks run in order and the first match decides the node class; any unmatched item
        /// gets a plain kaa.Pau.
        /// </summary>
        private kaa.Pau qt98(Gxd9.MxdE item)
        {
            if (rJw.PJn.I0mh(item, wxDc.FxDB.bJku(16486))) return new daG.la8();
            if (rJw.PJn.I0mh(item, wxDc.FxDB.bJku(16426))) return new iaL.gaj();
            if (rJw.PJn.I0mh(item, wxDc.FxDB.bJku(18026))) return new baC.LaT();
            if (rJw.PJn.I0mh(item, wxDc.FxDB.bJku(18186))) return new WaZ.aa4();
            return new kaa.Pau();
        }
        /// <summary>
        /// Indent and parent are set only when a parent is given, so top-level nodes keep their
        /// default indent.
        /// </summary>
        private void Yt9d(kaa.Pau node, YJv.oJ2 item, tQX.ElementBase parent)
        {
            node.wC6C(item);
            node.Client = Client;
            node.Gtdw(this);
            if (parent != null)
            {
                node.Indent = parent.Indent + 1;
                node.SetParent(parent);
            }
        }
        /// <summary>
        /// nodes must be non-empty, since nodes[0] is read before any check. In panel mode a drop
        /// is allowed only onto no target.
        /// </summary>
        public override bool BCR6(List<tQX.ElementBase> nodes, tQX.ElementBase target)
        {
            var first = nodes[0];
            if (OtHs()) return target == null;
            if (target == null) return false;
            if (fQd.wQx.OHZ(target, first)) return false;
            // A state node may only be dropped onto its own parent, which lets states be reordered
            // within one panel.
            if (first is kaM.Kai)
            {
                return target == first.GetParent();
            }
            // Climbs past layer nodes to the first non-layer ancestor, which must be the root, a
            // state or a repeater node.
            tQX.ElementBase container = target;
            while (container is WaZ.aa4 layerNode)
            {
                container = layerNode.GetParent();
            }
            if (!(container is haR.za6 || container is kaM.Kai || container is iaL.gaj))
            {
                return false;
            }

            // Rejects a drop onto a dragged layer or any layer inside one. For example, dragging
            // layer A onto layer B that sits in A finds A in the chain and returns false.
            for (WaZ.aa4 ancestor = target as WaZ.aa4; ancestor != null; ancestor = ancestor.GetParent() as WaZ.aa4)
            {
                if (nodes.Contains(ancestor)) return false;
            }
            return true;
        }
        /// <summary>
        /// Any node that is not a kaa.Pau maps to null.
        /// </summary>
        private static YJv.oJ2 ot9F(object node)
        {
            if (node is kaa.Pau objectNode) return objectNode.nC6p();
            return null;
        }
        private static pJE.tJh Vt9V(IEnumerable<tQX.ElementBase> nodes)
        {
            // Returns null when the items of the nodes yield nothing through ATuf and RTqu;
            // otherwise it returns that item's M0TD().
            var firstItem = Wgh.zgc.RTqu<YJv.oJ2>(Wgh.zgc.ATuf<YJv.oJ2>(Wgh.zgc.Select<tQX.ElementBase, YJv.oJ2>(nodes, ot9F)));
            if (firstItem == null) return null;
            return firstItem.M0TD();
        }
        /// <summary>
        /// An object node yields U0TJ() of the last entry from RecurseLayers(true). Any other node
        /// recurses into its first child in front-to-back order, or its last child otherwise. A
        /// node with no children returns -1.
        /// </summary>
        private int Ct92(tQX.ElementBase node)
        {
            YJv.oJ2 item = ot9F(node);
            if (item != null)
            {
                YJv.oJ2 lastLayer = Wgh.zgc.Last<YJv.oJ2>(item.RecurseLayers(true));
                return lastLayer.U0TJ();
            }
            if (node.GetChildCount() <= 0) return -1;
            tQX.ElementBase child = Ht9Z() ? Wgh.zgc.First<tQX.ElementBase>(node.GetChildren()) : Wgh.zgc.Last<tQX.ElementBase>(node.GetChildren());
            var index = Ct92(child);
            return index;
        }
    }
}
