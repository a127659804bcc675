/*
 * Adds objects to a diagram as combined edits and drives drag-and-drop for library items, masters
 * and widgets. AddObjects builds an add action through GetAddObjectsReference, and
 * CreateLayerReference combines it with an optional annotation edit and an optional layer edit.
 * DropLibraryItem sends masters to DropMaster and widgets to DropWidget, importing library
 * resources first when the source is a widget library. Both build objects for a drag and hand them
 * to StartObjectDrag. OnDragOver recomputes drag state and the allowed effect on each drag-over
 * event, then forwards the event to the listeners in Eci8.
 */
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.Actions.Direct
{
    public partial class DoDragDrop 
    {
        public bool IsDragOptionActive
        {
            get { return BcYs; }
            set { BcYs = value; }
        }

        private bool IsDragCopyRequested
        {
            get { return ScY9; }
            set { ScY9 = value; }
        }

        private SIDp.xID2 DragSourceDiagram
        {
            get { return UcYH; }
            set { UcYH = value; }
        }

        /// <summary>
        /// Wraps the single object with eVaz.mVap.yVDZ and forwards to AddObjects with a default
        /// location and no guides, annotations, source mapping or layer index.
        /// </summary>
        public R1w1.D1wy AddObject(eI6b.FI6j diagramObject, bool updateButtons = true)
        {
            return AddObjects(eVaz.mVap.yVDZ<eI6b.FI6j>(diagramObject), default(global::Quaratia.Geometry.Vector2D), null, null, null, null, updateButtons);
        }

        public R1w1.D1wy AddObjects(IEnumerable<eI6b.FI6j> objects, global::Quaratia.Geometry.Vector2D location = default,
            IEnumerable<Guid> guides = null, KIK0.AnnotationCollection context = null,
            Dictionary<eI6b.FI6j, eI6b.FI6j> objectSourceMapping = null, int? layer = null, bool updateButtons = true)
        {
            // lVD1 yields a List, as its use for the style and variable lists shows, so the same
            // materialized list feeds both the add action and CreateLayerReference.
            objects = eVaz.mVap.lVD1<eI6b.FI6j>(objects);
            // Uses the Layer overload of GetAddObjectsReference, so the target diagram and
            // location may be shifted when FcYa is set.
            return CreateLayerReference(GetAddObjectsReference(objects, Jcj6(), location, guides), objects, context, objectSourceMapping, layer, updateButtons);
        }

        public R1w1.D1wy AddObjects(SIDp.xID2 parent, Layer layer, IEnumerable<eI6b.FI6j> objects,
            global::Quaratia.Geometry.Vector2D location = default, IEnumerable<Guid> guides = null, KIK0.AnnotationCollection context = null,
            Dictionary<eI6b.FI6j, eI6b.FI6j> objectSourceMapping = null, int? layer_index = null, bool updateButtons = true)
        {
            objects = eVaz.mVap.lVD1<eI6b.FI6j>(objects);
            // Uses the explicit parent diagram, so no FcYa shift is applied to the location.
            return CreateLayerReference(GetAddObjectsReference(objects, parent, layer, location, guides), objects, context, objectSourceMapping, layer_index, updateButtons);
        }

        /// <summary>
        /// Combines items in a fixed order: the add action, then the annotation edit if any, then
        /// the layer edit if any. When both context and layer are given, three edits are combined
        /// into one. When neither is given, only the add action is combined.
        /// </summary>
        R1w1.D1wy CreateLayerReference(s1G4.ObjectsEditAction reference, IEnumerable<eI6b.FI6j> objects,
            KIK0.AnnotationCollection context = null, Dictionary<eI6b.FI6j, eI6b.FI6j> objectSourceMapping = null, int? layer = null, bool updateButtons = true)
        {
            var items = new List<R1w1.D1wy>();
            items.Add((R1w1.D1wy)reference);
            // Each master instance among the objects gets the cache service from Client.GLnl()
            // before any annotation or layer edit is built for them.
            foreach (var item in eIpl.DiagramObjectExtensions.MasterInstances(objects))
                item.CacheService = Client.GLnl();
            var diag = reference.Diagram;
            // A null context, or one for which HasRoot() is false, adds no annotation edit.
            if (context != null && context.HasRoot())
            {
                // The copy is remapped through objectSourceMapping, which may be null, and bound
                // to the target diagram's FORD() value.
                context = context.Copy(objectSourceMapping, diag.FORD());
                items.Add((R1w1.D1wy)C1Gg.F1Gr.d1GV(diag, context, null));
            }
            if (layer != null)
                items.Add((R1w1.D1wy)I1vw.K1vE.f1vd(diag, objects, layer.Value));
            var result = O1GB.CompositeEditExtensions.Combine(items);
            // With updateButtons false, the combined edit is returned without being passed to
            // ycM1, and the caller decides what to do with it.
            if (updateButtons)
            {
                ycM1(result, true);
            }
            return result;
        }

        s1G4.ObjectsEditAction GetAddObjectReference(eI6b.FI6j @object, Layer layer,
          global::Quaratia.Geometry.Vector2D location = default, IEnumerable<Guid> guides = null)
        {
            return GetAddObjectsReference(eVaz.mVap.yVDZ<eI6b.FI6j>(@object), layer, location, guides);
        }

        s1G4.ObjectsEditAction GetAddObjectsReference(IEnumerable<eI6b.FI6j> objects, Layer layer,
          global::Quaratia.Geometry.Vector2D location = default, IEnumerable<Guid> guides = null)
        {
            // When FcYa is non-null, objects go to FcYa instead of Diagram, and jL6X() of FcYa is
            // subtracted from the location. For example, a location of (100,50) and a jL6X() of
            // (20,10) give (80,40).
            var diag = Diagram;
            if (FcYa != null)
            {
                diag = FcYa;
                location = location - ((HyA8.lyA4)FcYa).jL6X();
            }
            return s1G4.ObjectsEditAction.CreateAddAction(objects, diag, layer, location, guides);
        }

        s1G4.ObjectsEditAction GetAddObjectsReference(IEnumerable<eI6b.FI6j> objects, SIDp.xID2 diagram, Layer layer,
          global::Quaratia.Geometry.Vector2D location = default, IEnumerable<Guid> guides = null)
        {
            // Passes the location unchanged, unlike the Layer-only overload.
            return s1G4.ObjectsEditAction.CreateAddAction(objects, diagram, layer, location, guides);
        }

        /// <summary>
        /// When Ncbn() is true, duplicates the current panel state from rcbX(). Otherwise, groups
        /// the selection by diagram, maps each group to an edit with ucFu and submits all of them
        /// as one combined edit. It returns true on both paths.
        /// </summary>
        private bool DuplicateSelection()
        {
            lcOT();
            if (Ncbn())
            {
                DuplicatePanelState(rcbX().State);
            }
            else
            {
                ycM1(O1GB.CompositeEditExtensions.Combine(eVaz.mVap.mVkR<sVPy.lVPc<SIDp.xID2, eI6b.FI6j>, R1w1.D1wy>(eIpl.DiagramObjectExtensions.GroupByDiagram(Selection), ucFu, false)), true);
            }
            return true;
        }

        internal void DuplicatePanelState(cyM2.syMJ state)
        {
            int newStateIndex;
            // DuplicateState returns the command and reports the new state's index through the out
            // parameter.
            R1w1.D1wy command = DynamicPanelStatesEdit.DuplicateState(state, out newStateIndex);
            ycM1(command, true);
            // The new state is looked up by that index only after ycM1 has received the command,
            // and it is then updated with the options built from pc9U().
            state.pyMz().Ky7P(newStateIndex).Update(cOf5.oOfP.Normal(pc9U(), true, false, false, true));
        }

        /// <summary>
        /// With a non-null diagram, every object in it becomes part of the drag. The guides are
        /// attached when given, and JcYL is passed to Eci5.dVHG. xcs5, kcL2 and rcOA run whether or
        /// not a diagram is given.
        /// </summary>
        private void StartObjectDrag(SIDp.xID2 diagram = null, IEnumerable<Guid> guides = null)
        {
            lcOT();
            TcqS();
            if (diagram != null)
            {
                Guid[] objectIds;
                ayq1.iyqy dragObjects = KcO5(diagram, diagram.DiagramObjects, false, out objectIds, true, false);
                if (guides != null)
                {
                    dragObjects.TyqC(eVaz.mVap.lVD1<Guid>(guides));
                }
                Eci5.dVHG(dragObjects, false, JcYL, false, false);
            }
            xcs5(false);
            kcL2();
            rcOA(PcTR(), null);
        }

        private void DropLibraryItem(Mr2o.jr2h dropData)
        {
            // The payload is read as oyUQ.gyUo and then tested as a master. Any payload that is
            // not a master is cast to qyUr.IyUx, and that cast throws if the payload is neither
            // type.
            object data = dropData.Sr2v().g1CQ(typeof(oyUQ.gyUo));
            MasterEvents.MasterRootObject master = data as MasterEvents.MasterRootObject;
            if (master != null)
            {
                DropMaster(master);
                return;
            }
            qyUr.IyUx widget = (qyUr.IyUx)data;
            // Resources are imported before DropWidget only when the library's document type is
            // WidgetLibrary.
            if (dropData.Qr2e().gyor().IODR() == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
            {
                ImportLibraryResources(dropData.Qr2e(), widget);
            }
            DropWidget(widget, dropData);
        }

        /// <summary>
        /// Collects the styles, the variable names used in interaction conditions and action
        /// expressions, and the annotation field names used by the item's diagram. These are
        /// resolved against the source document and merged into the client document. A UI refresh
        /// follows only when the stylesheet merge reports a change.
        /// </summary>
        private void ImportLibraryResources(Jymw.IymE library, oyUQ.gyUo item)
        {
            dIDy.DesignDocument sourceDocument = library.gyor();
            dIDy.DesignDocument document = Client.hLn7();
            zVPW.PVPe<string> variableNames = new zVPW.PVPe<string>();
            zVPW.PVPe<UO8i.zO8b> styles = new zVPW.PVPe<UO8i.zO8b>();
            zVPW.PVPe<string> annotationFields = new zVPW.PVPe<string>();
            // Descendants with these flags walks the nested objects, and only objects passing
            // pIB1().fIiM() are scanned below.
            IEnumerable<eI6b.FI6j> allObjects = eIpl.DiagramObjectExtensions.Descendants(item.Diagram.DiagramObjects, true, true, true, true, false, false, null);
            foreach (eI6b.FI6j diagramObject in eVaz.mVap.CVkx<eI6b.FI6j>(allObjects, (eI6b.FI6j o) => o.pIB1().fIiM()))
            {
                styles.Add(diagramObject.UI8e());
                TycJ.pyc8 interactions = diagramObject.QL6A();
                if (interactions != null)
                {
                    foreach (Quaratia.DocumentModel.Interaction.IxCase interactionCase in interactions.NyVy())
                    {
                        if (interactionCase.Condition != null)
                        {
                            // Names are resolved against the source document's global variables,
                            // because the expressions come from the library document.
                            variableNames.Add(Quaratia.DocumentModel.Expressions.ExprFunctions.x1Ym(interactionCase.Condition, sourceDocument.GlobalVariableSet));
                        }
                        IEnumerable<Quaratia.DocumentModel.Interaction.IxExprAction> actions = eVaz.mVap.qVk1<Quaratia.DocumentModel.Interaction.IxExprAction>(interactions.qyVU(interactionCase));
                        foreach (Quaratia.DocumentModel.Expressions.Block expression in eVaz.mVap.Select<Quaratia.DocumentModel.Interaction.IxExprAction, Quaratia.DocumentModel.Expressions.Block>(actions, ba => ba.Expression))
                        {
                            if (expression != null)
                            {
                                variableNames.Add(Quaratia.DocumentModel.Expressions.ExprFunctions.l1Yd(expression, sourceDocument.GlobalVariableSet));
                            }
                        }
                    }
                }
            }
            foreach (mIKp.QIK2 annotation in item.Diagram.LLCS())
            {
                // For each annotation, keeps every field name from the source's annotation field
                // set that the annotation holds as a key.
                annotationFields.Add(eVaz.mVap.CVkx<string>(sourceDocument.DiagramObjectAnnotationFieldSet.kAsP().PA9J(), field => annotation.ContainsKey(field)));
            }
            List<UO8i.zO8b> styleObj = eVaz.mVap.lVD1<UO8i.zO8b>(document.StyleSheet.sAU5(styles));
            // VAOg reports whether the stylesheet changed, and that result alone decides the
            // refresh below.
            bool isStyleChanged = document.StyleSheet.VAOg(null, styleObj, sourceDocument.StyleSheet);
            List<string> varObj = eVaz.mVap.lVD1<string>(document.GlobalVariableSet.jOWo(variableNames));
            document.GlobalVariableSet.kOWQ(varObj, sourceDocument.GlobalVariableSet);
            List<string> annObj = eVaz.mVap.lVD1<string>(document.DiagramObjectAnnotationFieldSet.yAsK(annotationFields));
            document.DiagramObjectAnnotationFieldSet.rAsl(annObj, null, sourceDocument.DiagramObjectAnnotationFieldSet, false);

            // A using statement on a null value is allowed, so when Client.Editor is null the
            // refresh still runs without the lcUz scope.
            if (isStyleChanged)
                using (Client.Editor?.lcUz(true))
                    FVnq.bVnM.pVnL(Client).yyU6(true, null);
        }

        private void DropWidget(qyUr.IyUx widget, Mr2o.jr2h dropData)
        {
            // When owv does not hold for these guids, the masters from the widget's package with
            // matching Ids are passed to the library and to Eci5 before the widget is copied.
            var depMasterGuids = widget.Diagram.DiagramObjects.uyx3(true, true);
            if (!eVaz.mVap.owv(depMasterGuids))
            {
                List<uOlo.mOlh> masters = eVaz.mVap.lVD1<uOlo.mOlh>(eVaz.mVap.CVkx<uOlo.mOlh>(widget.rFrX().zODK(), m => depMasterGuids.Contains(m.Id)));
                dropData.Qr2e().yymS(masters);
                Eci5.QVHt(depMasterGuids);
                Eci5.DVHd(masters);
            }
            global::Geometry.Rect bounds = widget.Diagram.Bounds;
            SIDp.xID2 diagram = new SIDp.xID2(Diagram.FORD());
            var objectMapping = new Dictionary<eI6b.FI6j, eI6b.FI6j>();
            // objectMapping records each original-to-copy pair, and bIC6 needs it to rebuild the
            // annotation context for the copies.
            IEnumerable<eI6b.FI6j> copies = widget.Diagram.DiagramObjects.dyxi(Diagram.FORD(), objectMapping, false);
            diagram.DiagramObjects.ayxy(copies);
            var viewMapping = new Dictionary<Guid, Guid>();
            // Adaptive views with no local counterpart from tODh are left out of viewMapping, so
            // objects keep those view ids unchanged.
            foreach (COnD.eOn7 view in lyUF.QyUL.AdaptiveViews(widget))
            {
                COnD.eOn7 localView = Client.hLn7().tODh(view);
                if (localView != null)
                {
                    viewMapping[view.Id] = localView.Id;
                }
            }
            KIK0.AnnotationCollection context = widget.Diagram.bIC6(objectMapping, diagram.FORD());
            diagram.DLCK(context);
            foreach (eI6b.FI6j diagramObject in diagram.DiagramObjects)
            {
                if (diagramObject.IsBackground)
                {
                    diagramObject.IsBackground = false;
                }
                foreach (KeyValuePair<Guid, Guid> pair in viewMapping)
                {
                    diagramObject.RLRP(pair.Key, pair.Value);
                }
                // Each copy receives the negated widget bounds location, so for bounds at (40,30)
                // it gets (-40,-30), together with the document's EditAllAdaptive flag.
                diagramObject.bL6r(-bounds.Location, Client.hLn7().EditAllAdaptive);
            }
            // The local view ids serve as the drag guides.
            StartObjectDrag(diagram, new List<Guid>(viewMapping.Values));
        }

        private void DropMaster(MasterEvents.MasterRootObject master)
        {
            kOSb.MasterBlobLink package = (kOSb.MasterBlobLink)master.rFrX().gODS(master.PackageId);
            // When the client's package lookup for the master's PackageId returns null, the drop
            // does nothing.
            if (Client.QLna().gyor().gODS(master.PackageId) == null)
            {
                return;
            }
            // For a CustomWidget, the client's local master diagram is used directly. Each object
            // is moved relative to the outline bounds, so an object at (50,35) with bounds at
            // (40,30) moves to (10,5), and wyUK runs after the drag starts.
            if (package.GetMasterMode() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget)
            {
                MasterEvents.MasterRootObject localMaster = (MasterEvents.MasterRootObject)Client.QLna().jyh9(master.PackageId, master.TypeName);
                SIDp.xID2 masterDiagram = localMaster.Diagram;
                global::Geometry.Rect bounds = global::eIpl.DiagramObjectExtensions.OutlineBounds(masterDiagram.DiagramObjects);
                foreach (eI6b.FI6j diagramObject in masterDiagram.DiagramObjects)
                {
                    if (diagramObject.IsBackground)
                    {
                        diagramObject.IsBackground = false;
                    }
                    diagramObject.BI6D(diagramObject.Location - bounds.Location, true, true);
                }
                StartObjectDrag(localMaster.Diagram, null);
                localMaster.wyUK();
                return;
            }
            var reference = new ReferenceDiagramObject(Diagram.FORD(), (oyUQ.gyUo)master);
            reference.CacheService = Client.GLnl();
            reference.IsBackground = package.GetMasterMode() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background;
            // For a background master, JcYL is reset to zero, and StartObjectDrag passes that
            // value to Eci5.dVHG.
            if (package.GetMasterMode() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background)
            {
                kcL2();
                JcYL = new global::Quaratia.Geometry.Vector2D(0d, 0d);
            }
            SIDp.xID2 diagram = new SIDp.xID2(Diagram.FORD());
            diagram.DiagramObjects.Add(reference);
            // Master views are applied only when both the master and the page fragment report
            // syAx().
            if (master.syAx() && Diagram.PageFragment.syAx())
            {
                lyUF.QyUL.PyUj(Diagram, view => ApplyMatchingMasterView(reference, master, view), true);
            }
            StartObjectDrag(diagram, null);
        }

        /// <summary>
        /// Looks up the master's view by view.aOeq(). When none matches, the reference is left
        /// unchanged; otherwise the reference's MASTER_VIEW property for that view is set to the
        /// master view's Id.
        /// </summary>
        private void ApplyMatchingMasterView(ReferenceDiagramObject reference, MasterEvents.MasterRootObject master, COnD.eOn7 view)
        {
            COnD.eOn7 masterView = master.AdaptiveViewSet.EOnB(view.aOeq());
            if (masterView != null)
            {
                reference.NIP0(Quaratia.Constants.PName.MASTER_VIEW, masterView.Id, view);
            }
        }

        private void OnDragOver(object sender, k18N.u18g e)
        {
            // When Jc9d() is false, the event is ignored and no listener in Eci8 is notified.
            if (!Jc9d())
                return;
            // With hcYA or bcYU set, the event only gets the Copy effect and j18U(true), with no
            // geometry update.
            if (hcYA)
            {
                e.P18L(AxDragDropEffects.Copy);
                e.j18U(true);
                return;
            }
            if (bcYU)
            {
                e.P18L(AxDragDropEffects.Copy);
                e.j18U(true);
                return;
            }
            // acjr receives the previous wcYq before wcYq is recomputed from the new location
            // inside the update scope.
            acjr(wcYq);
            using (xAkU.PAk1 update = JcOo(true))
            {
                DcYM = e.Location;
                wcYq = eAZd.PAZt.cASV(DcYM, update);
                if (DcqE())
                {
                    gcqo(true);
                    // gcsR gets true when the dragged objects span several diagrams or share a
                    // common diagram other than Ccjf(). When all of them lie in Ccjf(), it gets
                    // false.
                    if (eIpl.DiagramObjectExtensions.SpansMultipleDiagrams(ScY5))
                    {
                        gcsR(true);
                    }
                    else
                    {
                        SIDp.xID2 hitDiagram = eIpl.DiagramObjectExtensions.CommonDiagram(ScY5);
                        gcsR(hitDiagram != null && hitDiagram != Ccjf());
                    }
                }
                if (lcsk())
                {
                    // Copying is requested when AcsC() or IsDragCopyRequested holds, but never
                    // while zcbO() is true.
                    Ccqw((AcsC() || IsDragCopyRequested) && !zcbO(), update);
                }
                if (ScYO)
                {
                    try
                    {
                        // Any exception is swallowed. If one is thrown after the effect is set,
                        // the effect stays set and j18U(true) is not called.
                        e.P18L(zcbO() ? AxDragDropEffects.Copy : AxDragDropEffects.Move);
                        using (e.g18c(HciR.uOFt(e.Location)))
                        {
                            fcqZ(update, GeometryEditType.Drag);
                        }
                        e.j18U(true);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    SIDp.xID2 draggedDiagram = e.Data.g1CQ(typeof(SIDp.xID2)) as SIDp.xID2;
                    Mr2o.jr2h dropData = (Mr2o.jr2h)e.Data.g1CQ(typeof(Mr2o.jr2h));
                    // When jcqd rejects the dragged diagram and drop data, the method returns
                    // inside the using, so the listeners are not notified.
                    if (!jcqd(draggedDiagram, dropData))
                    {
                        return;
                    }
                    try
                    {
                        if (lcsk() || draggedDiagram != null || dropData != null)
                        {
                            e.P18L(zcbO() ? AxDragDropEffects.Copy : AxDragDropEffects.Move);
                            using (e.g18c(HciR.uOFt(e.Location)))
                            {
                                if (lcsk() || draggedDiagram != null)
                                {
                                    acLo(update);
                                }
                                if (dropData != null)
                                {
                                    Ecqu(update, e);
                                }
                            }
                            e.j18U(true);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Listeners run only after the update scope is disposed, and only when no early return
            // occurred.
            foreach (xcSS.tcSZ listener in Eci8)
            {
                listener.PLa5(e);
            }
        }
    }
}
