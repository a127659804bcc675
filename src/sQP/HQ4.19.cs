/*
 * Places diagram objects into the edited diagram as undoable edits, and inserts items dropped from
 * a library. QGvU builds a move edit through iGvh and, when styles or an index are given, wraps it
 * with a style change and a reorder in one composite before handing it to SGpA. DGvf sends a
 * dropped library item either to GGvP, for masters, or to JGvT and mGvZ, which copy the library
 * content. GGvP and mGvZ both build a temporary diagram and finish through YGvK, which turns it
 * into a change for LGz8.UODJ at the offset held in AOjF. WGvw handles drag events, moving the
 * pointer state in mOji and mOj3, choosing the target container through SGvM and notifying the
 * listeners in TGzz.
 */
#pragma warning disable 1591

namespace sQP
{
    using System;
    using System.Collections.Generic;

    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        /// <summary>
        /// Wraps the single object in a sequence and places it with every optional argument of QGvU
        /// left at its default, so no style change or reorder is added.
        /// </summary>
        public CL3.EditBase fGvm(FRF.sR1 obj)
        {
            return this.QGvU(FHt.jHD.B2eT<FRF.sR1>(obj), default(irxv.srxh), null, null, null, default(int?), false);
        }

        /// <summary>
        /// Returns the edit it submitted to SGpA: the bare move edit when neither styles nor index
        /// applies, otherwise the composite that contains it.
        /// </summary>
        public CL3.EditBase QGvU(System.Collections.Generic.IEnumerable<FRF.sR1> objects, irxv.srxh delta = default(irxv.srxh), System.Collections.Generic.IEnumerable<System.Guid> guids = null, CR0.cRQ styles = null, System.Collections.Generic.Dictionary<FRF.sR1, FRF.sR1> map = null, int? index = default(int?), bool ignoreOffset = false)
        {
            // c2ed returns a List, so ReferencedPages, iGvh and gq2x below all see the same items
            // even when the caller passed a lazy sequence.
            objects = FHt.jHD.c2ed<FRF.sR1>(objects);
            // Reference objects among the placed objects get the client's cache service before the
            // move edit is built.
            foreach (Quaratia.DocumentModel.Objects.ReferenceDiagramObject reference in CRj.LogicExtensions.ReferencedPages(objects))
            {
                reference.CacheService = Client.HF3S();
            }
            ILU.wLJ move = this.iGvh(objects, this.nGt7(), delta, guids, ignoreOffset);
            mRL.NRt diagram = move.Diagram;
            TLQ.aLm styleChange = null;
            // Styles are used only when J2bp reports true; Copy with map rebuilds them for the
            // copied objects in this diagram before they become a style edit.
            if (styles != null && styles.J2bp())
            {
                styles = styles.Copy(map, diagram.TngZ());
                styleChange = TLQ.aLm.og84(diagram, styles, null);
            }
            c1G.D1q reorder = null;
            // A null index means the objects keep the order the move gives them; any value adds a
            // reorder edit that places them at that position.
            if (index != null)
            {
                reorder = c1G.D1q.gq2x(diagram, objects, index.Value);
            }
            CL3.EditBase result = move;
            if (styleChange == null && reorder == null)
            {
                this.SGpA(move, true);
            }
            else
            {
                // The move comes first in the composite, then the style change, then the reorder,
                // so both later edits work on objects already in the diagram.
                yLB.CompositeEdit composite = new yLB.CompositeEdit(new CL3.EditBase[] { move });
                if (styleChange != null)
                {
                    composite.Add(styleChange);
                }
                if (reorder != null)
                {
                    composite.Add(reorder);
                }
                this.SGpA(composite, true);
                result = composite;
            }
            return result;
        }

        /// <summary>
        /// Takes the target diagram from the objects themselves rather than from this.Diagram, and
        /// only builds the PgtI edit; nothing is submitted here.
        /// </summary>
        private CL3.EditBase vGvQ(System.Collections.Generic.IEnumerable<FRF.sR1> objects, Quaratia.DocumentModel.Objects.Layer layer, Quaratia.DocumentModel.RetainAnn retain)
        {
            mRL.NRt diagram = CRj.LogicExtensions.Diagram(objects);
            return ILU.wLJ.PgtI(objects, diagram, layer, retain);
        }

        /// <summary>
        /// Single-object form of iGvh; ignoreOffset is always false, so an EOjB offset is
        /// subtracted whenever EOjB is set.
        /// </summary>
        private ILU.wLJ uGvL(FRF.sR1 obj, Quaratia.DocumentModel.Objects.Layer layer, irxv.srxh delta = default(irxv.srxh), System.Collections.Generic.IEnumerable<System.Guid> guids = null)
        {
            return this.iGvh(FHt.jHD.B2eT<FRF.sR1>(obj), layer, delta, guids, false);
        }

        /// <summary>
        /// Builds the move edit without submitting it. The target is this.Diagram unless EOjB is
        /// set, in which case EOjB is the target and, unless ignoreOffset is true, its HFsF offset
        /// is subtracted from delta: delta (100, 50) with offset (20, 10) becomes (80, 40).
        /// </summary>
        private ILU.wLJ iGvh(System.Collections.Generic.IEnumerable<FRF.sR1> objects, Quaratia.DocumentModel.Objects.Layer layer, irxv.srxh delta = default(irxv.srxh), System.Collections.Generic.IEnumerable<System.Guid> guids = null, bool ignoreOffset = false)
        {
            mRL.NRt diagram = this.Diagram;
            if (MryA.pryg.op_Inequality(this.EOjB, null))
            {
                diagram = this.EOjB;
                if (!ignoreOffset)
                {
                    delta = delta - ((E9l.U9j) this.EOjB).HFsF();
                }
            }
            return ILU.wLJ.qgtY(objects, diagram, layer, delta, guids);
        }

        /// <summary>
        /// Builds a change from the current Selection and passes it to UODJ with a zero offset; it
        /// always returns true.
        /// </summary>
        private bool pGvo()
        {
            this.UGVW();
            eIb.YIV change = this.eGDi(this.Diagram, this.Selection, false, out System.Guid[] masterGuids, false, false);
            this.LGz8.UODJ(change, true, default(irxv.srxh), false, true);
            return true;
        }

        /// <summary>
        /// Shared last step for library inserts. With a null diagram no change is made, but CGN2,
        /// zGB1 and gGVh still run; viewIds, when given, are materialised and handed to the change
        /// with PgS5.
        /// </summary>
        private void YGvK(mRL.NRt diagram = null, System.Collections.Generic.IEnumerable<System.Guid> viewIds = null)
        {
            this.UGVW();
            this.iGXr();
            if (MryA.pryg.op_Inequality(diagram, null))
            {
                eIb.YIV change = this.eGDi(diagram, diagram.DiagramObjects, false, out System.Guid[] masterGuids, true, false);
                if (viewIds != null)
                {
                    change.PgS5(FHt.jHD.c2ed<System.Guid>(viewIds));
                }
                // AOjF supplies the insertion offset here, which is why GGvP sets it to zero
                // before inserting a background master.
                this.LGz8.UODJ(change, false, this.AOjF, false, false);
            }
            this.CGN2(false);
            this.zGB1();
            this.gGVh(this.nG87(), null);
        }

        /// <summary>
        /// The item's data is looked up under the E92.f9C type key. A P9J.f9o master goes to GGvP
        /// and nothing else runs; any other value is cast to K95.f9F, and that cast throws if the
        /// value is of another type.
        /// </summary>
        private void DGvf(cgi.ygX item)
        {
            object data = item.MjDg().Aquv(typeof(E92.f9C));
            if (data is P9J.f9o master)
            {
                this.GGvP(master);
                return;
            }
            K95.f9F library = (K95.f9F) data;
            // Widget libraries first copy the styles, variables and annotation fields their
            // content uses into the target document, so mGvZ then inserts objects whose references
            // resolve.
            if (item.pjDY().agK7().DocumentType == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
            {
                this.JGvT(item.pjDY(), library);
            }
            this.mGvZ(library, item);
        }

        /// <summary>
        /// Collects the styles, global variable names and annotation field names used by the
        /// library item's objects, then adds them to the target document from Client.bF35, copying
        /// definitions from the library's source document.
        /// </summary>
        private void JGvT(gD8.eDa library, E92.f9C item)
        {
            CRD.DesignDocument sourceDocument = library.agK7();
            CRD.DesignDocument targetDocument = Client.bF35();
            BGc.IGt<string> variableNames = new BGc.IGt<string>();
            BGc.IGt<Err8.rrra> styles = new BGc.IGt<Err8.rrra>();
            BGc.IGt<string> annotationFields = new BGc.IGt<string>();
            System.Collections.Generic.IEnumerable<FRF.sR1> allObjects = CRj.LogicExtensions.Flattened(item.Diagram.DiagramObjects, true, true, true, true, false, false, null);
            // The filter delegate is created on first use and kept in the static HQ4.sq.fbj, so
            // later calls reuse it; fbk below is cached the same way.
            kHp.VHP<FRF.sR1, bool> objectFilter = HQ4.sq.fbj;
            if (objectFilter == null)
            {
                objectFilter = new kHp.VHP<FRF.sR1, bool>(HQ4.sq.ezj.fdp);
                HQ4.sq.fbj = objectFilter;
            }
            foreach (FRF.sR1 obj in FHt.jHD.G2Em<FRF.sR1>(allObjects, objectFilter))
            {
                styles.Add(obj.CgOB());
                y90.h9Q interactions = obj.OFi7();
                // Objects without interactions add only their style; the remaining code collects
                // the variables used by interactions.
                if (!MryA.pryg.op_Inequality(interactions, null))
                {
                    continue;
                }
                foreach (Quaratia.DocumentModel.Interaction.IxCase ixCase in interactions.Pgeh())
                {
                    if (MryA.pryg.op_Inequality(ixCase.Condition, null))
                    {
                        // Variables come from two places, each case's condition and the blocks of
                        // its expression actions, and both are resolved against the source
                        // document's global variable set.
                        variableNames.Add(Quaratia.DocumentModel.Expressions.ExprFunctions.GetExprUsedVariables(ixCase.Condition, sourceDocument.GlobalVariableSet));
                    }
                    System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Interaction.IxExprAction> actions = FHt.jHD.S2Eh<Quaratia.DocumentModel.Interaction.IxExprAction>(interactions.TgeK(ixCase));
                    kHp.VHP<Quaratia.DocumentModel.Interaction.IxExprAction, Quaratia.DocumentModel.Expressions.Block> blockSelector = HQ4.sq.fbk;
                    if (blockSelector == null)
                    {
                        blockSelector = new kHp.VHP<Quaratia.DocumentModel.Interaction.IxExprAction, Quaratia.DocumentModel.Expressions.Block>(HQ4.sq.ezj.fdq);
                        HQ4.sq.fbk = blockSelector;
                    }
                    foreach (Quaratia.DocumentModel.Expressions.Block block in FHt.jHD.Select<Quaratia.DocumentModel.Interaction.IxExprAction, Quaratia.DocumentModel.Expressions.Block>(actions, blockSelector))
                    {
                        if (MryA.pryg.op_Inequality(block, null))
                        {
                            variableNames.Add(Quaratia.DocumentModel.Expressions.ExprFunctions.GetBlockUsedVariables(block, sourceDocument.GlobalVariableSet));
                        }
                    }
                }
            }
            foreach (AnnotationModel.Annotation annotation in item.Diagram.OFbe())
            {
                // The ud holder carries the annotation into ud.fgj, which chooses which field
                // names of the source field set are kept for this annotation.
                HQ4.ud ud = new HQ4.ud();
                ud.ann = annotation;
                annotationFields.Add(FHt.jHD.G2Em<string>(sourceDocument.DiagramObjectAnnotationFieldSet.Dn6r().un6C(), new kHp.VHP<string, bool>(ud.fgj)));
            }
            // Each set follows the same two steps: the target filters the collected entries, then
            // adds that list using the source's definitions.
            System.Collections.Generic.List<Err8.rrra> newStyles = FHt.jHD.c2ed<Err8.rrra>(targetDocument.StyleSheet.Pnyd(styles));
            bool stylesChanged = targetDocument.StyleSheet.jnyQ(null, newStyles, sourceDocument.StyleSheet);
            System.Collections.Generic.List<string> newVariables = FHt.jHD.c2ed<string>(targetDocument.GlobalVariableSet.BY0v(variableNames));
            targetDocument.GlobalVariableSet.CY0X(newVariables, sourceDocument.GlobalVariableSet);
            System.Collections.Generic.List<string> newFields = FHt.jHD.c2ed<string>(targetDocument.DiagramObjectAnnotationFieldSet.ynAX(annotationFields));
            targetDocument.DiagramObjectAnnotationFieldSet.DnAB(newFields, null, sourceDocument.DiagramObjectAnnotationFieldSet, false);
            // The client is refreshed only when jnyQ reports a style change. Without an editor the
            // suspend scope is null and the refresh runs unsuspended; with one, finally disposes
            // the scope even if UgRV throws.
            if (stylesChanged)
            {
                System.IDisposable suspend = Client.Editor?.xGV4(true);
                try
                {
                    SoF.ClientModelExtensions.l2OV(Client).UgRV(true, null);
                }
                finally
                {
                    suspend?.Dispose();
                }
            }
        }

        /// <summary>
        /// Copies the library diagram into a temporary diagram, adapts the copies to the target
        /// document and inserts them through YGvK.
        /// </summary>
        private void mGvZ(K95.f9F library, cgi.ygX item)
        {
            HQ4.ue ue = new HQ4.ue();
            ue.depMasterGuids = library.Diagram.DiagramObjects.fgnn(true, true);
            // The dependency step runs only when pqo reports false for the master GUIDs found in
            // the library content; the matching dependencies are then recorded on the library and
            // on LGz8.
            if (!FHt.jHD.pqo(ue.depMasterGuids))
            {
                System.Collections.Generic.List<MzC.xzO> dependencies = FHt.jHD.c2ed<MzC.xzO>(FHt.jHD.G2Em<MzC.xzO>(library.pFVH().qnOK(), new kHp.VHP<MzC.xzO, bool>(ue.fgk)));
                item.pjDY().qghw(dependencies);
                this.LGz8.UODk(ue.depMasterGuids);
                this.LGz8.PODA(dependencies);
            }
            // Bounds are read from the library diagram before copying, and each copy is later
            // offset by their negated location.
            DrxM.prxs bounds = library.Diagram.Bounds;
            mRL.NRt tmpPostTransfer = new mRL.NRt(Diagram.TngZ());
            System.Collections.Generic.Dictionary<FRF.sR1, FRF.sR1> dictionary = new System.Collections.Generic.Dictionary<FRF.sR1, FRF.sR1>();
            // Ygng fills dictionary with pairs of library objects and copies; f2z5 needs that
            // mapping to rebuild the library's styles for the copies.
            System.Collections.Generic.IEnumerable<FRF.sR1> copies = library.Diagram.DiagramObjects.Ygng(Diagram.TngZ(), dictionary, false);
            tmpPostTransfer.DiagramObjects.bgYX(copies);
            System.Collections.Generic.Dictionary<System.Guid, System.Guid> dictionary2 = new System.Collections.Generic.Dictionary<System.Guid, System.Guid>();
            // Maps library adaptive view ids to target-document views that anOd finds; views
            // without a match are left out, so styles for them are not moved.
            foreach (dln.ulx view in N9O.N97.AdaptiveViews(library))
            {
                dln.ulx targetView = Client.bF35().anOd(view);
                if (MryA.pryg.op_Inequality(targetView, null))
                {
                    dictionary2[view.Id] = targetView.Id;
                }
            }
            CR0.cRQ styles = library.Diagram.f2z5(dictionary, tmpPostTransfer.TngZ());
            tmpPostTransfer.wFb0(styles);
            foreach (FRF.sR1 obj in tmpPostTransfer.DiagramObjects)
            {
                // Copies are never inserted as background objects, whatever the flag was in the
                // library.
                if (obj.IsBackground)
                {
                    obj.IsBackground = false;
                }
                foreach (System.Collections.Generic.KeyValuePair<System.Guid, System.Guid> keyValuePair in dictionary2)
                {
                    obj.MoveAdaptiveStyle(keyValuePair.Key, keyValuePair.Value);
                }
                obj.SetLocationFromOffsetAdaptive(-bounds.Location, Client.bF35().EditAllAdaptive);
            }
            // Only the target view ids are passed on, so the change is limited to the adaptive
            // views present in this document.
            this.YGvK(tmpPostTransfer, new System.Collections.Generic.List<System.Guid>(dictionary2.Values));
        }

        /// <summary>
        /// Inserts a master. Nothing happens when the client document cannot resolve the master's
        /// PackageId. A custom widget is opened and its own objects are inserted; any other mode
        /// inserts one ReferenceDiagramObject.
        /// </summary>
        private void GGvP(P9J.f9o master)
        {
            HQ4.uf uf = new HQ4.uf();
            uf.fgl = this;
            uf.master = master;
            uze.pzr package = (uze.pzr) uf.master.pFVH().UnOh(uf.master.PackageId);

            if (MryA.pryg.op_Equality(Client.MF3x().agK7().UnOh(uf.master.PackageId), null))
            {
                return;
            }
            if (package.HYte() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget)
            {
                P9J.f9o widget = (P9J.f9o) Client.MF3x().OpenDocument(uf.master.PackageId, uf.master.TypeName);
                mRL.NRt widgetDiagram = widget.Diagram;
                // Each widget object is moved by minus the bounds location: with bounds at (40,
                // 30), an object at (50, 60) goes to (10, 30).
                DrxM.prxs bounds = widgetDiagram.DiagramObjects.YgnU();
                foreach (FRF.sR1 obj in widgetDiagram.DiagramObjects)
                {
                    if (obj.IsBackground)
                    {
                        obj.IsBackground = false;
                    }
                    obj.lgjI(obj.Location - bounds.Location, true, true);
                }
                this.YGvK(widget.Diagram, null);
                // OgRT is called on the opened widget only after its objects have been inserted.
                widget.OgRT();
                return;
            }
            Quaratia.DocumentModel.Objects.ReferenceDiagramObject rdo1 = new Quaratia.DocumentModel.Objects.ReferenceDiagramObject(Diagram.TngZ(), (E92.f9C) uf.master);
            rdo1.CacheService = Client.HF3S();
            // Background masters are marked as background, and AOjF is set to zero so YGvK inserts
            // them with no offset.
            rdo1.IsBackground = package.HYte() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background;
            uf.rdo = rdo1;
            if (package.HYte() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background)
            {
                this.zGB1();
                this.AOjF = new irxv.srxh(0.0, 0.0);
            }
            mRL.NRt diagram = new mRL.NRt(Diagram.TngZ());
            diagram.DiagramObjects.Add(uf.rdo);
            // Only when both the master and the page fragment report egiC, uf.fgm is passed with
            // the page diagram to rgRi, which calls it with dln.ulx views.
            if (uf.master.egiC() && Diagram.PageFragment.egiC())
            {
                N9O.N97.rgRi(Diagram, new sHu.JHH<dln.ulx>(uf.fgm), true);
            }
            this.YGvK(diagram, null);
        }

        /// <summary>
        /// Finds the master's adaptive view matching view.JYb8() and, when one exists, stores its
        /// Id as the reference's MASTER_VIEW value for view.
        /// </summary>
        private void GGvW(Quaratia.DocumentModel.Objects.ReferenceDiagramObject reference, P9J.f9o master, dln.ulx view)
        {
            dln.ulx fromMaster;
            if (MryA.pryg.op_Inequality(fromMaster = master.AdaptiveViewSet.kYbn(view.JYb8()), null))
            {
                reference.xg7j(Quaratia.Constants.PName.MASTER_VIEW, fromMaster.Id, view);
            }
        }

        /// <summary>
        /// When FOjR or gOju is set, the drag is marked as Copy and handled with no other work; the
        /// early returns also skip the listeners at the end.
        /// </summary>
        private void WGvw(object sender, G7N.I7e args)
        {
            if (!this.SGNW())
            {
                return;
            }
            if (this.FOjR)
            {
                args.UqFf(Quaratia.Platform.AxDragDropEffects.Copy);
                args.aqFQ(true);
                return;
            }
            if (this.gOju)
            {
                args.UqFf(Quaratia.Platform.AxDragDropEffects.Copy);
                args.aqFQ(true);
                return;
            }
            // LG8e gets the previous mOj3 before it is replaced with the point converted from the
            // new location.
            this.LG8e(this.mOj3);
            lrbk.FrbA editScope = this.SGVC(true);
            try
            {
                this.mOji = args.Location;
                this.mOj3 = lrVk.hrVA.MnX6(this.mOji, editScope);
                // When SGvM changes the container, QGN7 receives true only if the dragged objects
                // belong to a diagram other than BG8H().
                if (this.SGvM())
                {
                    this.OGvv(true);
                    mRL.NRt draggedDiagram = CRj.LogicExtensions.Diagram(this.vO7r);
                    this.QGN7(MryA.pryg.op_Inequality(draggedDiagram, null) && MryA.pryg.op_Inequality(draggedDiagram, BG8H()));
                }
                if (this.AGbt())
                {
                    this.sGva((this.LGNj() || this.tGCN()) && !this.IGtS(), editScope);
                }
                if (this.pOjl)
                {
                    try
                    {
                        // Copy when IGtS reports true, otherwise Move; the geometry edit runs
                        // inside the scope returned by EqFs.
                        args.UqFf(this.IGtS() ? Quaratia.Platform.AxDragDropEffects.Copy : Quaratia.Platform.AxDragDropEffects.Move);
                        using (args.EqFs(this.aGzN.HYUR(args.Location)))
                        {
                            this.nGvz(editScope, Quaratia.Platform.GeometryEditType.Drag);
                        }
                        args.aqFQ(true);
                    }
                    catch (System.Exception)
                    {
                    }
                }
                else
                {
                    mRL.NRt diagram = args.Data.Aquv(typeof(mRL.NRt)) as mRL.NRt;
                    cgi.ygX libraryItem = (cgi.ygX) args.Data.Aquv(typeof(cgi.ygX));
                    // When IGvV rejects the data, the method returns here: finally still disposes
                    // the edit scope, but the listeners are not told.
                    if (!this.IGvV(diagram, libraryItem))
                    {
                        return;
                    }
                    try
                    {
                        // The data is used when AGbt is true or the drag carries a diagram or a
                        // library item; any exception in this block is swallowed, so the drop
                        // counts as unhandled.
                        if (this.AGbt() || MryA.pryg.op_Inequality(diagram, null) || libraryItem != null)
                        {
                            args.UqFf(this.IGtS() ? Quaratia.Platform.AxDragDropEffects.Copy : Quaratia.Platform.AxDragDropEffects.Move);
                            using (args.EqFs(this.aGzN.HYUR(args.Location)))
                            {
                                if (this.AGbt() || MryA.pryg.op_Inequality(diagram, null))
                                {
                                    this.KGXD(editScope);
                                }
                                if (libraryItem != null)
                                {
                                    this.KGXj(editScope, args);
                                }
                            }
                            args.aqFQ(true);
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            finally
            {
                editScope?.Dispose();
            }
            // Listeners run after the edit scope has been disposed, and only on paths that reach
            // the end.
            foreach (E0G.Q0q listener in this.TGzz)
            {
                listener.hFjA(args);
            }
        }

        /// <summary>
        /// Reads iOj5, which SGvM sets once the drag has entered a panel and clears once QGty
        /// reports false.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool UGCX()
        {
            return this.iOj5;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void aGCB(bool value)
        {
            this.iOj5 = value;
        }

        /// <summary>
        /// Reads gOjy, which SGvM sets when the panel from dG8D equals yGtZ.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private bool tGCN()
        {
            return this.gOjy;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void iGC0(bool value)
        {
            this.gOjy = value;
        }

        /// <summary>
        /// Picks the container diagram under mOj3 during a drag and returns whether sG8W changed.
        /// It returns false at once when QGC8 is set. The first case that holds wins: a selected
        /// DynamicPanel under the point, an unentered hovered panel other than dG8D, an unentered
        /// dG8D, or, when gOjy is set, the panel diagram of dG8D picked with QGBN.
        /// </summary>
        private bool SGvM()
        {
            if (MryA.pryg.op_Inequality(this.QGC8(), null))
            {
                return false;
            }
            mRL.NRt previousDiagram = this.sG8W();
            Quaratia.DocumentModel.Objects.DynamicPanel hoveredPanel;
            EIy.G9z panelDiagram;
            if (this.TGNO()
                && FHt.jHD.o2eY<Quaratia.DocumentModel.Objects.DynamicPanel>(this.Selection, out var selectedPanel)
                && selectedPanel.IsAtPoint(this.mOj3, false))
            {
                this.jGXQ(selectedPanel.CurrentPanelDiagram, null);
                this.iGC0(false);
            }
            else if (this.QGty() && !this.UGCX()
                && (hoveredPanel = CRj.LogicExtensions.AtPoint(CRj.LogicExtensions.Without<FRF.sR1>(this.SGNI(), FHt.jHD.I2eH<FRF.sR1>(FHt.jHD.b2e3<FRF.sR1>(this.Selection, this.vO7r))), this.mOj3, this.nGt7()) as Quaratia.DocumentModel.Objects.DynamicPanel) is not null
                && MryA.pryg.op_Inequality(hoveredPanel, this.dG8D()))
            {
                this.jGXQ(hoveredPanel.CurrentPanelDiagram, null);
                this.aGCB(true);
                this.iGC0(false);
            }
            else if (this.QGty() && !this.UGCX() && MryA.pryg.op_Inequality(this.dG8D(), null))
            {
                // gOjy records whether the panel from dG8D equals yGtZ; when it does not,
                // EGXU(false) runs.
                this.iGC0(MryA.pryg.op_Equality(this.dG8D(), this.yGtZ()));
                if (!this.tGCN())
                {
                    this.EGXU(false);
                }
                this.aGCB(true);
            }
            else if (this.tGCN())
            {
                panelDiagram = FHt.jHD.i2e2<EIy.G9z>(this.dG8D().PanelDiagrams, new rHg.wHn<EIy.G9z>(this.QGBN));
                if (MryA.pryg.op_Inequality(panelDiagram, null) && MryA.pryg.op_Inequality(panelDiagram, this.sG8W()))
                {
                    this.jGXQ(panelDiagram, null);
                }
            }
            // Clearing iOj5 once QGty is false lets a later call take the hovered-panel and dG8D
            // cases again.
            if (!this.QGty() && this.UGCX())
            {
                this.aGCB(false);
            }
            return MryA.pryg.op_Inequality(previousDiagram, this.sG8W());
        }
    }
}
