/*
 * Keeps a tree of a diagram's objects in step with the client's current diagram and with the
 * tree's selection. BCRf rebinds the tree: it detaches handlers from the previous diagram,
 * rebuilds the item set, sets ReadOnly and attaches the same four handlers to the new diagram. It
 * also saves and restores a size per diagram id in cachedSizes. at9i adds a panel state through an
 * edit command sent by RCQS, then puts the selection back. St93 toggles expansion of the editable
 * items. Et91 expands collapsed ancestors of a hidden selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Interop;

namespace Bay
{
    public partial class Uab
    {
        public void at9i(Quaratia.DocumentModel.Objects.DynamicPanel a = null)
        {
            var oldStateIndexes = nFk().ToList();
            tQX.ElementBase oldStateIndex;
            // The first entry of nFk is used only when Wgh.zgc.PTqx accepts the list; otherwise no
            // tree item is taken.
            if (Wgh.zgc.PTqx<tQX.ElementBase>(oldStateIndexes))
                oldStateIndex = oldStateIndexes[0];
            else
                oldStateIndex = null;
            var panelStateItem = oldStateIndex as daG.la8;

            // A daG.la8 item supplies its panel through VtdJ, and the argument a is used only when
            // no such item is found. If neither gives a panel, nothing is changed.
            DynamicPanel Object;
            if (panelStateItem != null)
            {
                Object = panelStateItem.VtdJ();
            }
            else
            {
                Object = a;
            }
            if (Object == null)
                return;

            // The edit gets every existing state as a name/state pair, in order, plus one last
            // pair that has a generated name and a null state.
            var collectItems2 = Object.PanelStates.Select((global::Quaratia.Diagram.Interface.PanelState NameState) => new ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>(NameState.Name, NameState)).ToList();
            string newStateName = Object.GetNewStateName(null, I2a);
            collectItems2.Add(new ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>(newStateName, null));
            // Selected ids are captured before the edit and passed to bC25 afterwards. That
            // override also re-runs ctde and UpdateHighlightedGroups.
            var selectedIds = xFQ().ToList();
            RCQS(new DynamicPanelStatesEdit(Object, Object.Name, collectItems2, true));
            bC25(selectedIds);

            // nFk is read again after the edit. If it yields an expanded daG.la8, its last child
            // is passed to Ct9u; otherwise, when OtHs allows, the last item of zHS is.
            var newStateItem = Wgh.zgc.RTqu<tQX.ElementBase>(nFk());
            if (newStateItem is daG.la8 && newStateItem.IsExpanded())
            {
                Ct9u(newStateItem.GetChildren().Last());
            }
            else if (OtHs())
            {
                Ct9u(zHS().Last());
            }
        }

        private void tt9g(object a, System.EventArgs b)
        {
            qt9a(a, b);
        }

        /// <summary>
        /// Hands the edit to the client's nCA0 object, cast to iHx.QHs, with false as the second
        /// argument.
        /// </summary>
        protected void RCQS(global::MelsaVanLib.Edits.CommandEditBase a)
        {
            ((iHx.QHs)this.Client.nCA0()).OCQ5(a, false);
        }

        public override bool kC2P()
        {
            return true;
        }
        public override bool tC26()
        {
            return true;
        }

        private void yt9P(object a, System.EventArgs b)
        {
            // While Client.cCQu is true, the rebuild is only marked through P2B instead of running
            // now.
            if (Client.cCQu())
            {
                P2B = true;
            }
            else
            {
                this.BCRf();
            }
        }

        public override void BCRf()
        {
            if (diagram != null)
            {
                // The size is stored under the previous diagram's id before the handlers are
                // removed. The four calls below undo the four attach calls made further down.
                cachedSizes[packageGuid] = Host.GCG9();
                this.diagram.DiagramObjects.Y0WX(Rt9G);
                this.diagram.DiagramObjects.a0WL(Ht9Q);
                this.diagram.DiagramObjects.h0Bt(pt9E);
                this.diagram.s0tC(bt9I);
            }

            var object_ = this.Client.cCAx();
            if (object_ == null)
            {
                // With no current diagram the tree is emptied, and diagram is nulled so the next call
                // skips the detach step above.
                this.YHJ();
                this.diagram = null;
                return;
            }

            // The current object is either an editor view, which supplies its Diagram, or is cast
            // straight to the diagram type.
            var editorView = object_ as yFn.SFf;
            if (editorView != null)
            {
                this.diagram = editorView.Diagram;
            }
            else
            {
                this.diagram = (pJE.tJh)object_;
            }
            // Items are cleared and then filled from the diagram's objects, so no item from the
            // previous diagram stays.
            btHi().Clear();
            utHg(LJz.DiagramObjectExtensions.ToObjectSet(this.diagram.T0wv<DiagramObject>(true, false, true)));
            this.QCRL();

            var object1 = this.Client.nCA0();
            bool readOnly_;
            // With no nCA0 object the tree is read-only; otherwise ReadOnly is the inverse of
            // kCQR.
            if (null != object1)
            {
                readOnly_ = !object1.kCQR();
            }
            else
            {
                readOnly_ = true;
            }
            this.ReadOnly = readOnly_;

            if (this.diagram != null)
            {
                this.diagram.DiagramObjects.w0Wp(Rt9G);
                this.diagram.DiagramObjects.m0Wj(Ht9Q);
                this.diagram.DiagramObjects.J0Bw(pt9E);
                this.diagram.o0tZ(bt9I);

                Guid idOfDiagramToDisplay;
                if (editorView != null)
                {
                    idOfDiagramToDisplay = editorView.WCEd();
                }
                else
                {
                    idOfDiagramToDisplay = object_.Vmsi().WCEd();
                }
                // Restores the size stored under the new diagram's id, then makes that id the key
                // the next rebind stores under.
                Host.NCGf(cachedSizes[idOfDiagramToDisplay]);
                packageGuid = idOfDiagramToDisplay;
            }

            this.TH0(this.y9g(this.Client.cCAx().EmsJ()));
        }

        private void mt9k(object a, System.EventArgs b)
        {
            // stateFlag guards against re-entry. The scope is disposed in finally, so it closes even if
            // an update step throws.
            if (!stateFlag)
            {
                Disposables.DisposableAction updateScope = Disposables.DisposableAction.Guard(at9N, stateFlag);
                try
                {
                    // Order matters: Et91 reveals the selection after Yt9K(false) and before zHT.
                    Yt9K(false);
                    Et91();
                    zHT();
                }
                finally
                {
                    if (updateScope != null)
                    {
                        ((IDisposable)updateScope).Dispose();
                    }
                }
            }
        }

        public void St93()
        {
            // Returns early when Wgh.zgc.PTqx holds for the selected ids but the tree has no
            // selected item.
            if (Wgh.zgc.PTqx<Guid>(this.xFQ()) && this.GetSelectedItem() == null)
            {
                return;
            }

            var collapsedItems = new List<tQX.ElementBase>();
            var expandedItems = new List<tQX.ElementBase>();
            var shownItems = new List<tQX.ElementBase>();
            foreach (tQX.ElementBase treeViewItem in hVH.QyDo())
            {
                // Items in L2i and items that cannot be edited in the controller are left out of
                // all three lists.
                if (this.L2i.Contains(treeViewItem) || !treeViewItem.CanEditInController())
                {
                    continue;
                }
                if (treeViewItem.IsExpanded())
                {
                    expandedItems.Add(treeViewItem);
                }
                else
                {
                    collapsedItems.Add(treeViewItem);
                }
                shownItems.Add(treeViewItem);
            }

            // When prs holds for the expanded items, only the collapsed ones are expanded.
            // Otherwise every listed item is expanded, then all are collapsed in reverse order.
            if (Wgh.zgc.prs(expandedItems))
            {
                foreach (tQX.ElementBase treeViewItem3 in collapsedItems)
                {
                    this.Expand(treeViewItem3, false, true, false);
                }
                this.UHi(Wgh.zgc.ITqD<tQX.ElementBase>(hVH.QyDo()));
                this.X96(false);
            }
            else
            {
                foreach (tQX.ElementBase treeViewItem3 in shownItems)
                {
                    this.Expand(treeViewItem3, false, true, false);
                }
                this.UHi(Wgh.zgc.ITqD<tQX.ElementBase>(hVH.QyDo()));
                this.X96(false);
                shownItems.Reverse();
                foreach (tQX.ElementBase treeViewItem2 in shownItems)
                {
                    this.Collapse(treeViewItem2, false, true);
                }
                this.X96(false);
            }

            // If m9P gives a negative result for the selected item after toggling, the selection
            // is cleared in both the tree and the diagram editor.
            if (this.GetSelectedItem() != null && this.m9P(this.GetSelectedItem()) < 0)
            {
                this.LC2a();
                this.NFg(null);
                this.b9Z(EventArgs.Empty);
                DiagramEditor.ClearSelection(true, false);
            }
        }

        private void Et91()
        {
            if (this.GetSelectedItem() == null)
            {
                return;
            }
            if (this.m9P(this.GetSelectedItem()) >= 0)
            {
                return;
            }
            // Walks up from the selection's parent until m9P returns a non-negative value,
            // recording each collapsed ancestor it passes.
            tQX.ElementBase treeNode_ = this.GetSelectedItem().GetParent();
            if (!treeNode_.IsExpanded())
            {
                this.objectList.Add(treeNode_);
            }
            while (this.m9P(treeNode_) < 0)
            {
                treeNode_ = treeNode_.GetParent();
                if (!treeNode_.IsExpanded())
                {
                    this.objectList.Add(treeNode_);
                }
            }
            // Expands from the last recorded entry (the outermost ancestor) back to the first. For
            // a selection whose parent and grandparent are both collapsed, the grandparent is
            // expanded first, then the parent.
            int padding = this.objectList.Count() - 1;
            while (padding >= 0)
            {
                tQX.ElementBase treeNode = objectList[padding];
                this.Expand(treeNode, true, true, true);
                padding -= 1;
            }
            // objectList is cleared so the next call starts with an empty path.
            this.objectList.Clear();
        }

        protected override void bC25(IReadOnlyCollection<Guid> a)
        {
            // Each of these three overrides runs the base step first, then refreshes through ctde
            // and UpdateHighlightedGroups.
            base.bC25(a);
            this.ctde();
            this.UpdateHighlightedGroups();
        }

        protected override void qC2F(Guid a)
        {
            base.qC2F(a);
            this.ctde();
            this.UpdateHighlightedGroups();
        }

        protected override void LC2c(Guid a)
        {
            base.LC2c(a);
            this.ctde();
            this.UpdateHighlightedGroups();
        }
    }
}
