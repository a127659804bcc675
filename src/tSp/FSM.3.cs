/*
 * Builds and maintains a tree of items that mirrors diagram objects: either the root objects of
 * the client's current page, or only one DynamicPanel once qjfc has set it. Each object gets an
 * item subclass chosen by its kind, and children are added recursively through panel states,
 * repeater base diagrams and layers. The object added, removed and changed handlers, and the
 * settings handler when rjfp is set, end in dFdO, which rebuilds the tree under a suspension
 * guard, reselects the item for the client's selection and restores the vertical scroll offset.
 * The tracked set returned by Njfz is kept in step with additions and removals, including objects
 * nested inside panels and repeaters. lFdk decides whether a drop is allowed, and AFd8 turns an
 * allowed drop into an edit with an index that depends on the sort order.
 */
using System;
using System.Collections.Generic;
using BGc;
using CL3;
using DSh;
using E92;
using eVe;
using EIy;
using FRF;
using gHU;
using iST;
using irxv;
using jVJ;
using KJL;
using KSQ;
using kHp;
using Kdn;
using Mret;
using MryA;
using mRL;
using MzC;
using Nrec;
using NSA;
using OUX;
using q9n;
using qSS;
using S1d;
using tS4;
using u7n;
using vSs;
using XIe;

namespace tSp
{

    public partial class FSM : AVr
    {
        /// <summary>
        /// Objects nested in a removed DynamicPanel's panel diagrams or a Repeater's base diagram
        /// leave the tracked set before the object itself does. After that the tree is rebuilt and
        /// df3 is called.
        /// </summary>
        private void OnObjectRemoved(object sender, UJD<sR1> e)
        {
            Quaratia.DocumentModel.Objects.DynamicPanel obj = e.Value as Quaratia.DocumentModel.Objects.DynamicPanel;
            Quaratia.DocumentModel.Objects.Repeater repeater = e.Value as Quaratia.DocumentModel.Objects.Repeater;
            if (obj != null)
            {
                foreach (G9z current in obj.PanelDiagrams)
                {
                    Njfz().ugYB(current.t2tN<sR1>(true, false, true));
                }
            }
            else if (repeater != null)
            {
                Njfz().ugYB(repeater.BaseDiagram.t2tN<sR1>(true, false, true));
            }
            sR1 sR = e.Value;
            Njfz().Remove(sR);
            dFdO();
            df3(EventArgs.Empty);
        }

        /// <summary>
        /// Works in the opposite order to OnObjectRemoved: the object is tracked first and its
        /// nested objects after it. Unlike removal, df3 is not called here.
        /// </summary>
        private void OnObjectAdded(object sender, UJD<sR1> e)
        {
            Quaratia.DocumentModel.Objects.DynamicPanel obj = e.Value as Quaratia.DocumentModel.Objects.DynamicPanel;
            Quaratia.DocumentModel.Objects.Repeater repeater = e.Value as Quaratia.DocumentModel.Objects.Repeater;
            Njfz().Add(e.Value);
            if (obj != null)
            {
                foreach (G9z current in obj.PanelDiagrams)
                {
                    Njfz().bgYX(current.t2tN<sR1>(true, false, true));
                }
            }
            else if (repeater != null)
            {
                Njfz().bgYX(repeater.BaseDiagram.t2tN<sR1>(true, false, true));
            }
            dFdO();
        }

        private void OnObjectsChanged(object sender, R7b<sR1> e)
        {
            dFdO();
            df3(EventArgs.Empty);
        }

        private void OnSettingsChanged(object sender, EventArgs e)
        {
            if (rjfp())
            {
                dFdO();
            }
        }

        /// <summary>
        /// True while the tree is scoped to the single panel held in LjTk, which switches AddItem,
        /// GetRootObjects, lFdk and AFd8 to their panel-mode paths.
        /// </summary>
        public bool cjfV()
        {
            return LjTk != null;
        }

        /// <summary>
        /// Enters single-panel mode and clears djT4 and NjTd, the fields that the bFr6 and LFrZ
        /// overrides return.
        /// </summary>
        public void qjfc(Quaratia.DocumentModel.Objects.DynamicPanel panel)
        {
            LjTk = panel;
            djT4 = false;
            NjTd = false;
            GFdM(fraD.xraI.qESJ(32486));
            cFdC(fraD.xraI.qESJ(67838));
        }

        public override bool bFr6()
        {
            return djT4;
        }

        public override bool LFrZ()
        {
            return NjTd;
        }

        public bool rjfp()
        {
            return njTA;
        }

        public void Rjfv(bool value)
        {
            njTA = value;
        }

        public Quaratia.Platform.OrderSort SjfB()
        {
            return XjT6;
        }

        public void jjfb(Quaratia.Platform.OrderSort value)
        {
            XjT6 = value;
        }

        /// <summary>
        /// The sort order decides the order in which children are walked and how AFd8 computes drop
        /// indexes.
        /// </summary>
        private bool IsFrontToBack()
        {
            return SjfB() == Quaratia.Platform.OrderSort.FrontToBack;
        }

        /// <summary>
        /// Ignored while EPt or RPz is set. If the item's cached yjop no longer equals the object's
        /// Placed value, the whole tree is rebuilt. Otherwise, when Client.rFYh() is false the item
        /// goes straight to hfC with -1; when it is true the item is queued in mWG.
        /// </summary>
        internal void WjfE(LSn item)
        {
            if (EPt || RPz)
            {
                return;
            }
            if (item.yjop != item.xFIJ().Placed)
            {
                dFdO();
                return;
            }
            if (!Client.rFYh())
            {
                hfC(item, -1);
                return;
            }
            mWG.Add(item);
        }

        /// <summary>
        /// Setting OjTs makes any nested dFdO call return at once. The returned disposable calls
        /// ajf6 when it is disposed at the end of the using block.
        /// </summary>
        private IDisposable SuspendRefresh()
        {
            mPA.QOUA(false);
            OjTs = true;
            return new Disposal.DisposableAction(new FHJ(ajf6), null);
        }

        /// <summary>
        /// When Client.JFYe() is true, only Giz() is stored into RPz, and while RPz is set WjfE
        /// ignores items. The Y scroll offset is captured before the rebuild so it can be restored
        /// afterwards.
        /// </summary>
        public override void dFdO()
        {
            if (OjTs)
            {
                return;
            }
            if (Client.JFYe())
            {
                RPz = Client.Giz();
                return;
            }
            double y = Host.yFxh().Y;
            using (SuspendRefresh())
            {
                tfz();
                IEnumerable<sR1> enumerable;
                // Outside panel mode, when DiagramEditor.MGta() is true, the roots come from the
                // editor's yGtZ() panel through B2eT instead of from the page.
                if (!cjfV() && DiagramEditor.MGta())
                {
                    enumerable = FHt.jHD.B2eT<Quaratia.DocumentModel.Objects.DynamicPanel>(DiagramEditor.yGtZ());
                }
                else
                {
                    enumerable = GetRootObjects(IsFrontToBack());
                }
                IEnumerable<sR1> enumerable2 = enumerable;
                if (enumerable2 != null)
                {
                    if (!cjfV())
                    {
                        // In normal mode a fresh PSP root is built for the package given by ajf9.
                        // If no package model is found, the return still disposes the suspension,
                        // but base.dFdO and the steps after it do not run.
                        QjTe = new PSP();
                        xzO packageModel = Client.bF35().UnOh(ajf9());
                        if (packageModel == null)
                        {
                            return;
                        }
                        QjTe.GjKe(packageModel);
                        QjTe.Client = Client;
                        lT7(QjTe);
                    }
                    foreach (sR1 current in enumerable2)
                    {
                        // In panel mode QjTe keeps whatever value it already had, which does no
                        // harm because AddItem ignores the parent in that mode.
                        AddItem(current, QjTe);
                    }
                    // When a page is selected, the first item is marked, except in panel mode.
                    // Otherwise the selected object, or the Repeater behind a CIr selection, is
                    // looked up by its vngU() id and marked.
                    if (Client.sFYo() is f9C)
                    {
                        if (oTT() > 0 && !cjfV())
                        {
                            JfE(0).xHd(true);
                        }
                    }
                    else
                    {
                        pryg selected = Client.sFYo();
                        pryg obj = ((!(selected is CIr cIr)) ? selected : cIr.Repeater);
                        OVo oVo = DfY(obj.vngU());
                        if (oVo != null)
                        {
                            oVo.xHd(true);
                        }
                    }
                }
            }
            // These steps run after the suspension has been disposed. FYT4 restores the saved Y
            // offset with X set to 0.
            base.dFdO();
            tjfO();
            Host.FYT4(new srxh(0.0, y));
            ufb(fZq());
            QjKx();
            Host.HYTh();
            SjKd();
            ojK4();
        }

        /// <summary>
        /// In panel mode the panel itself gets no item, so its states become the top-level entries.
        /// </summary>
        private void AddItem(sR1 obj, OVo parent)
        {
            if (cjfV())
            {
                AddChildItems(obj, null);
                return;
            }
            LSn lSn = CreateItem(obj, parent);
            lT7(lSn);
            AddChildItems(obj, lSn);
        }

        /// <summary>
        /// Branches on ActualTypeName. The three branches cast the object to DynamicPanel, Repeater
        /// and Layer respectively. Any other object adds no children, which is where the recursion
        /// stops.
        /// </summary>
        private void AddChildItems(sR1 obj, OVo parent)
        {
            string actualTypeName = obj.ActualTypeName;
            if (actualTypeName == fraD.xraI.qESJ(16486))
            {
                // Each panel state becomes an eSm item, marked when its PackageId equals the
                // current diagram's package id. It uses level 2 in panel mode and level 1
                // otherwise, and FH9 is passed true only outside panel mode. The state's children
                // are its sjTf() objects in sort order.
                foreach (global::Quaratia.Diagram.Interface.PanelState item in ((Quaratia.DocumentModel.Objects.DynamicPanel)obj).PanelStates)
                {
                    Guid packageId = item.PackageId;
                    eSm stateItem = new eSm();
                    stateItem.SetTree(this);
                    stateItem.Client = Client;
                    stateItem.ojTw(item);
                    stateItem.Text = item.Name ?? "";
                    stateItem.xHd(GetCurrentDiagram().TngZ().PackageId == packageId);
                    stateItem.sFmv(parent);
                    stateItem.xVe(cjfV() ? 2 : 1);
                    stateItem.FH9(!cjfV());
                    if (parent != null)
                    {
                        stateItem.Indent = parent.Indent + 1;
                        stateItem.OH6(parent.eHA());
                    }
                    lT7(stateItem);
                    foreach (sR1 item2 in qDH.uDU.Sgfq(stateItem.sjTf(), IsFrontToBack()))
                    {
                        LSn childItem = CreateItem(item2, stateItem);
                        lT7(childItem);
                        AddChildItems(item2, childItem);
                    }
                }
            }
            else if (actualTypeName == fraD.xraI.qESJ(16426))
            {
                // The repeater's base-diagram objects are read through InLayer with a null layer,
                // in sort order, and hang under the repeater's item.
                foreach (sR1 current2 in CRj.LogicExtensions.InLayer(((Quaratia.DocumentModel.Objects.Repeater)obj).BaseDiagram.DiagramObjects, null, IsFrontToBack()))
                {
                    LSn childItem2 = CreateItem(current2, parent);
                    lT7(childItem2);
                    AddChildItems(current2, childItem2);
                }
            }
            else if (actualTypeName == fraD.xraI.qESJ(18186))
            {
                Quaratia.DocumentModel.Objects.Layer layer = (Quaratia.DocumentModel.Objects.Layer)obj;
                // A layer's objects go through B21A when the order is front-to-back; otherwise
                // they are used in their stored order.
                IEnumerable<sR1> children = IsFrontToBack() ? FHt.jHD.B21A<sR1>(layer.DiagramObjects) : layer.DiagramObjects;
                foreach (sR1 current3 in children)
                {
                    LSn childItem3 = CreateItem(current3, parent);
                    lT7(childItem3);
                    AddChildItems(current3, childItem3);
                }
            }
        }

        /// <summary>
        /// Returns the selected page's diagram, or the selection itself when it is an NRt;
        /// otherwise it returns null.
        /// </summary>
        private NRt GetCurrentDiagram()
        {
            f9C page = Client.sFYo() as f9C;
            if (page != null)
            {
                return page.Diagram;
            }
            return Client.sFYo() as NRt;
        }

        private LSn CreateItem(sR1 obj, OVo parent)
        {
            LSn result = NewItem(obj);
            InitializeItem(result, obj, parent);
            return result;
        }

        /// <summary>
        /// The Ogqv checks run in order and the first match decides the subclass, with LSn as the
        /// fallback. YSk items get no children, because AddChildItems has no branch for that type.
        /// </summary>
        private LSn NewItem(ereL obj)
        {
            if (dRW.BR2.Ogqv(obj, fraD.xraI.qESJ(16486)))
            {
                return new RSg();
            }
            if (dRW.BR2.Ogqv(obj, fraD.xraI.qESJ(16426)))
            {
                return new TSv();
            }
            if (dRW.BR2.Ogqv(obj, fraD.xraI.qESJ(18026)))
            {
                return new YSk();
            }
            if (dRW.BR2.Ogqv(obj, fraD.xraI.qESJ(18186)))
            {
                return new rSE();
            }
            return new LSn();
        }

        /// <summary>
        /// Items without a parent keep their default indent; child items sit one level deeper than
        /// their parent.
        /// </summary>
        private void InitializeItem(LSn item, sR1 obj, OVo parent)
        {
            item.UFIB(obj);
            item.Client = Client;
            item.ujoT(this);
            if (parent != null)
            {
                item.Indent = parent.Indent + 1;
                item.sFmv(parent);
            }
        }

        /// <summary>
        /// The expanded ids stored in DocumentSettings under the Njf8 key are combined through i2ET
        /// with the ids of the current items in ijT1.
        /// </summary>
        public override IGt<Guid> BFdT()
        {
            return FHt.jHD.I2eH(FHt.jHD.i2ET(DocumentSettings.dgQ7(Njf8()), FHt.jHD.Select<OVo, Guid>(ijT1, (OVo item) => item.GetId())));
        }

        public override void cFdJ(OVo item)
        {
            DocumentSettings.BgQg(Njf8(), item.GetId());
        }

        public override void hFdB(OVo item)
        {
            DocumentSettings.agQ2(Njf8(), item.GetId());
        }

        /// <summary>
        /// True only for a placed ReferenceDiagramObject, DynamicPanel or Layer.
        /// </summary>
        public bool yjf3(sR1 obj)
        {
            return (obj is Quaratia.DocumentModel.Objects.ReferenceDiagramObject || obj is Quaratia.DocumentModel.Objects.DynamicPanel || obj is Quaratia.DocumentModel.Objects.Layer) && obj.Placed;
        }

        /// <summary>
        /// Returns null when nothing is selected or no diagram is found, and returns only the panel
        /// in panel mode. A selection that is not a page is cast from TngZ() to f9C. A sub-package
        /// takes its diagram from HF3S().rFsY with the ajf9 id and Guid.Empty.
        /// </summary>
        private IEnumerable<sR1> GetRootObjects(bool frontToBack)
        {
            if (Client.sFYo() == null)
            {
                return null;
            }
            if (cjfV())
            {
                return FHt.jHD.B2eT<Quaratia.DocumentModel.Objects.DynamicPanel>(LjTk);
            }
            f9C f9C = Client.sFYo() as f9C;
            if (f9C == null)
            {
                f9C = (f9C)Client.sFYo().TngZ();
            }
            f9C f9C2 = f9C;
            DreD diagram = ((!f9C2.IsSubPackage) ? f9C2.Diagram : Client.HF3S().rFsY(ajf9(), Guid.Empty).Diagram);
            if (diagram == null)
            {
                return null;
            }
            return qDH.uDU.Sgfq(diagram, frontToBack);
        }

        /// <summary>
        /// The key under which this tree's expansion state is saved and read back in
        /// DocumentSettings.
        /// </summary>
        public ValueTypes.ValuePair<Guid, Guid> Njf8()
        {
            return new ValueTypes.ValuePair<Guid, Guid>(ajf9(), Guid.Empty);
        }

        public i9x Njfz()
        {
            return mjTx;
        }

        private void SetTrackedObjects(i9x value)
        {
            mjTx = value;
        }

        /// <summary>
        /// items[0] stands in for the whole drag. In panel mode a drop is allowed only at the root,
        /// where the target is null. eSm states can only be reordered within their own parent. For
        /// other items, the target's chain of rSE layer ancestors is climbed until a non-layer is
        /// reached, and that must be a PSP, eSm or TSv. The drop is then refused if the target, or
        /// any layer above it, is one of the dragged items.
        /// </summary>
        public override bool lFdk(List<OVo> items, OVo target)
        {
            OVo oVo = items[0];
            if (cjfV())
            {
                return target == null;
            }
            if (target == null)
            {
                return false;
            }
            if (AVr.LT3(target, oVo))
            {
                return false;
            }
            if (oVo is eSm)
            {
                return target == oVo.GetParent();
            }
            OVo root = target;
            rSE layerItem = root as rSE;
            while (layerItem != null)
            {
                root = layerItem.GetParent();
                layerItem = root as rSE;
            }
            if (!(root is PSP) && !(root is eSm) && !(root is TSv))
            {
                return false;
            }
            for (layerItem = target as rSE; layerItem != null; layerItem = layerItem.GetParent() as rSE)
            {
                if (items.Contains(layerItem))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null for any item that is not an LSn.
        /// </summary>
        private static sR1 GetObject(object item)
        {
            return (!(item is LSn lSn)) ? null : lSn.xFIJ();
        }

        /// <summary>
        /// The dragged items' objects are reduced through O2EL and Q2eO to one object, and that
        /// object's containing design is returned; the result is null when no object remains.
        /// </summary>
        private static NRt GetDiagram(IEnumerable<OVo> items)
        {
            sR1 obj = FHt.jHD.Q2eO(FHt.jHD.O2EL(FHt.jHD.Select(items, new VHP<OVo, sR1>(GetObject))));
            if (obj == null)
            {
                return null;
            }
            return obj.GetContainingDesign();
        }

        /// <summary>
        /// An object item yields the wgOr() of the last entry from RecurseLayers(true). An item
        /// without an object recurses into its first child when the order is front-to-back, or its
        /// last child otherwise. An item with no children yields -1, so a caller adding 1 gets
        /// index 0.
        /// </summary>
        private int GetLastIndex(OVo item)
        {
            sR1 obj = GetObject(item);
            if (obj != null)
            {
                return FHt.jHD.Last<sR1>(obj.RecurseLayers(true)).wgOr();
            }
            if (item.GetChildCount() <= 0)
            {
                return -1;
            }
            OVo child = IsFrontToBack() ? FHt.jHD.First<OVo>(item.GetChildren()) : FHt.jHD.Last<OVo>(item.GetChildren());
            return GetLastIndex(child);
        }

        protected override EditBase AFd8(List<OVo> items, OVo target, int position)
        {
            if (cjfV())
            {
                // In panel mode the position is clamped so it is never below 0.
                return ijKv(items, (!(position > 0)) ? 0 : position);
            }
            if (target == null)
            {
                return null;
            }
            OVo oVo = items[0];
            if (oVo is eSm)
            {
                if (oVo.GetParent() != target)
                {
                    return null;
                }
                // A state goes just after the previous sibling state's DgFK(). For example,
                // position 2 uses the DgFK() of the state at child index 1, plus 1.
                return ijKv(items, (!(position > 0)) ? 0 : (((eSm)target.GetChildAt(position - 1)).mjTo().DgFK() + 1));
            }
            if (!lFdk(items, target))
            {
                return null;
            }
            // Nothing happens when F2en rejects the object list or when ejfJ reports true for this
            // drop.
            List<sR1> list = FHt.jHD.c2ed(FHt.jHD.O2EL(FHt.jHD.Select(items, new VHP<OVo, sR1>(GetObject))));
            if (!FHt.jHD.F2en(list))
            {
                return null;
            }
            if (ejfJ(items, target))
            {
                return null;
            }
            int index;
            // Back-to-front: the index is one past the last index inside the previous sibling. For
            // example, if that sibling is a layer whose last nested object has wgOr() 7, the index
            // is 8. Front-to-back: the dropped objects take the previous sibling object's own
            // wgOr() slot.
            if (position > 0)
            {
                index = ((!IsFrontToBack()) ? (GetLastIndex(target.GetChildAt(position - 1)) + 1) : GetObject(target.GetChildAt(position - 1)).wgOr());
            }
            else if (IsFrontToBack())
            {
                // At position 0 in front-to-back order, a Repeater target appends after all of its
                // DiagramObjects; any other target uses one past its last index.
                Quaratia.DocumentModel.Objects.Repeater repeater = GetObject(target) as Quaratia.DocumentModel.Objects.Repeater;
                index = ((repeater != null) ? FHt.jHD.Count(repeater.DiagramObjects) : (GetLastIndex(target) + 1));
            }
            else
            {
                sR1 targetObject = GetObject(target);
                // At position 0 in back-to-front order, the index is 0 for a target with no object
                // or a Repeater target, and one past the target object's wgOr() otherwise.
                index = ((targetObject == null || targetObject is Quaratia.DocumentModel.Objects.Repeater) ? 0 : (targetObject.wgOr() + 1));
            }
            // The source diagram comes from the dragged objects. The destination comes from the
            // target's layer, its state diagram, the repeater's diagram, or, for the PSP root, the
            // diagram that hgRl gives for the first dragged object.
            NRt rNL = GetDiagram(items);
            Quaratia.DocumentModel.Objects.Layer layer = GetObject(target) as Quaratia.DocumentModel.Objects.Layer;
            NRt rNL2 = null;
            if (layer != null)
            {
                rNL2 = layer.GetContainingDesign();
            }
            else if (target is eSm stateItem)
            {
                rNL2 = stateItem.HjTL();
            }
            else if (target is TSv repeaterItem)
            {
                rNL2 = repeaterItem.Diagram;
            }
            else if (target is PSP)
            {
                rNL2 = N9O.N97.hgRl(FHt.jHD.First<sR1>(list)).Diagram;
            }
            // Within a single diagram a P13 edit is built, with a flag telling whether the items
            // change parent. Between two different diagrams DiagramEditor.YGHI builds the edit.
            if (rNL2 == rNL)
            {
                return new P13(rNL, list, index, oVo.GetParent() != target, layer);
            }
            return DiagramEditor.YGHI(list, rNL2, layer, index);
        }
    }
}
