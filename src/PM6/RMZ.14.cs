/*
 * Turns the current selection into a new container, or replaces each selected object with an
 * image, and records the change as undoable edits. The master, dynamic panel and repeater paths
 * each copy the selected objects into the new container's diagram through CopyObjectsToDiagram.
 * Each then submits one composite edit that removes the originals (fMUv), adds the container at
 * the selection's location on the common layer (OMYW) and adds a depth edit (wEP.uEl.fv0S).
 * Callbacks handed to RFO.SF0.V0xE fill per-view rectangle dictionaries before the edit, and
 * callbacks handed to RFO.SF0.C0xI run after it, so the state objects created first must be filled
 * before those calls.
 */
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace PM6
{
  public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
  {
    private void CreateMasterFromSelection()
    {
      // This state object is shared with the callback fgg and, through fgh, with fgi, so every
      // field they read is assigned before V0xE and C0xI run.
      RMZ.tg state = new RMZ.tg();
      state.fgf = this;
      hF7.SameContainerObjectList selection1 = Selection;
      Layer layer = LJz.DiagramObjectExtensions.CommonLayer(selection1);
      // Indexing element 0 requires a non-empty selection; the new instance later takes this
      // depth.
      int depth = selection1[0].U0TJ();
      state.selectionDeep = Wgh.zgc.ITqD<YJv.oJ2>(this.GetSelectedObjects(true));
      pJE.tJh diagram = LJz.DiagramObjectExtensions.Diagram(selection1);
      string defaultValue = Client.rCA5().DefaultConfiguration.GetRootKeyword();
      string masterName = defaultValue;
      // When masters are not auto-named, cancelling the dialog returns before anything is created.
      // Entered text replaces the default root keyword only when itDf accepts it.
      if (!pdN.Yd3.AutoNameMasters)
      {
        Gj5.sjg nameDialog = new Gj5.sjg(defaultValue);
        if (nameDialog.Khp2() != AxDialogResult.OK)
          return;
        if (Ruv.du2.itDf(nameDialog.VhEa()))
          masterName = nameDialog.VhEa();
      }
      state.boundingRect = LJz.DiagramObjectExtensions.SizingBounds(selection1);
      // One key ties together the package entry (Am0W), the master's id (hmMk) and the cache slot
      // written at the end.
      Guid key = Guid.NewGuid();
      vzf.wzO wzO = diagram.uCEn().Am0W(key, wxDc.FxDB.bJku(2338), masterName);
      state.newMaster = new xFg.gFU(diagram.uCEn(), diagram.Vmsi().aCAs());
      state.newMaster.hmMk(key);
      state.masterMode = Quaratia.Platform.ObjectPersistanceContext.MasterMode.Normal;
      ((czA.DzH)(object)wzO).dsz6(state.masterMode);
      bool flag = state.masterMode == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background;
      Guid[] copiedIds;
      gYu.LYq diagramAllObjects = this.JMS6(diagram, selection1, false, out copiedIds, true, true);
      // A zero offset keeps the copies at their original coordinates, and preserveInstanceNotes
      // false makes CopyObjectsToDiagram apply annotations. The returned old-to-new map is kept in
      // state for the per-view callbacks.
      state.oldToNew = RMZ.CopyObjectsToDiagram((object) diagramAllObjects, global::Geometry.Vector2D.Zero, (object) state.newMaster.Diagram, false);
      this.SywF.ImportPackages(Wgh.zgc.WTqS<vzf.wzO>(wzO));
      // Both dictionaries must exist before V0xE invokes fgg, which uses this state.
      state.viewToObjectsToStyles = new Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>>();
      state.viewToOffset = new Dictionary<Jm8.Pma, global::Geometry.Vector2D>();
      RFO.SF0.V0xE(diagram, new ugr.Callback<Jm8.Pma>(state.fgg), true, false);
      // When the diagram has an adaptive view set, it is copied into the master, and each
      // old-to-new view id pair reported by u0aP is registered on the master through V0aO.
      if (RFO.SF0.AdaptiveViewSet(diagram) != null)
      {
        Dictionary<Guid, Guid> viewIds;
        gmu.Cmq viewSet = yFn.SFf.u0aP(RFO.SF0.AdaptiveViewSet(diagram), state.newMaster, out viewIds);
        state.newMaster.i0aW(viewSet);
        foreach (Guid viewId in viewIds.Keys)
          state.newMaster.V0aO(viewId, viewIds[viewId]);
      }
      if (state.masterMode != Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget)
      {
        RMZ.th instanceState = new RMZ.th();
        instanceState.fgh = state;
        // The reference object that stands in for the selection points at the new master.
        ReferenceDiagramObject referenceDiagramObject1 = new ReferenceDiagramObject(diagram.Vmsi(), (yFn.SFf) instanceState.fgh.newMaster);
        referenceDiagramObject1.CacheService = Client.aCAs();
        referenceDiagramObject1.IsBackground = flag;
        instanceState.rdo = referenceDiagramObject1;
        // Edit order: remove the selection (deep list), add the reference at the top-left of the
        // selection's sizing bounds on the common layer, then restore the original depth. All
        // three go through one DiagramActionEdit.
        List<global::MelsaVanLib.Edits.CommandEditBase> edits = new List<global::MelsaVanLib.Edits.CommandEditBase>();
        edits.Add(this.fMUv(instanceState.fgh.selectionDeep, true, Quaratia.DocumentModel.RetainAnn.None));
        edits.Add((global::MelsaVanLib.Edits.CommandEditBase) this.OMYW(instanceState.rdo, layer, instanceState.fgh.boundingRect.Location, null));
        edits.Add((global::MelsaVanLib.Edits.CommandEditBase) wEP.uEl.fv0S(diagram, instanceState.rdo, depth));
        this.mMUh(new DiagramEdits.DiagramActionEdit(diagram, (ugr.Callback<Jm8.Pma>) null, (IEnumerable<global::MelsaVanLib.Edits.CommandEditBase>) edits), true);
        // Runs after the edit is submitted, so fgi sees the placed reference through
        // instanceState.rdo.
        RFO.SF0.C0xI(diagram, new ugr.Callback<Jm8.Pma>(instanceState.fgi), true);
        instanceState.rdo.u0hF(true, true);
      }
      Client.PCAU().ImportPackage(state.newMaster, state.newMaster.e0x5());
      wzO.omhg(state.newMaster.Diagram, false);
      lzI.xz1 cache = Client.aCAs();
      // The cache entry uses the master key and an empty second Guid.
      cache[key, default(Guid)] = state.newMaster;
    }

    private static void ApplyMasterInstanceView(
      object view,
      object copyObj,
      object selectObj,
      Quaratia.Platform.ObjectPersistanceContext.MasterMode copyMode,
      Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> viewToObjectsToStyles,
      Dictionary<YJv.oJ2, YJv.oJ2> oldToNew,
      Dictionary<Jm8.Pma, global::Geometry.Vector2D> viewToOffset)
    {
      RMZ.tj state = new RMZ.tj();
      state.master = (xFg.gFU) selectObj;
      state.oldToNew = oldToNew;
      Jm8.Pma content;
      // A null or default view maps to a null content view; otherwise the master's matching view
      // is looked up by id and name with FspS.
      if (view == null || ((Jm8.Pma) view).Default)
        content = null;
      else
        content = state.master.AdaptiveViewSet.FspS(((Jm8.Pma) view).Id, ((Jm8.Pma) view).Name);
      // The dictionary indexer throws if this view was never captured, so capture must have
      // covered every view passed here.
      IDictionary<YJv.oJ2, HxxX.lxxp> viewToObjectRects = viewToObjectsToStyles[(Jm8.Pma) view];
      // For a CustomWidget master only the rectangles are restored; the other modes also get
      // styles, the MASTER_VIEW property for a non-default view and any non-zero stored offset.
      if (copyMode != Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget)
      {
        ((YJv.oJ2) copyObj).z0hx(viewToObjectRects.Values, (Jm8.Pma) view);
        if (content != null && !content.Default)
          ((YJv.oJ2) copyObj).N0Mu(Quaratia.Constants.PName.MASTER_VIEW, (object) content.Id, (Jm8.Pma) view);
        global::Geometry.Vector2D vxqL;
        if (viewToOffset.TryGetValue((Jm8.Pma) view, out vxqL) && !vxqL.IsZero())
          ((YJv.oJ2) copyObj).F0hK(vxqL, (Jm8.Pma) view);
      }
      // Captured rectangles are written back to the copies with zero offset; fgj maps each
      // captured object to its copy and has the oldToNew map through state.
      RMZ.RestoreObjectRects(new Func<YJv.oJ2, YJv.oJ2>(state.fgj), viewToObjectRects, (object) content, global::Geometry.Vector2D.Zero);
    }

    private static void RestoreObjectRects(
      Func<YJv.oJ2, YJv.oJ2> getNewElement,
      IDictionary<YJv.oJ2, HxxX.lxxp> viewToObjectRects,
      object view,
      global::Geometry.Vector2D offset)
    {
      // Collects the placed non-connector copies so the connector pass can move against them.
      List<YJv.oJ2> objs1 = new List<YJv.oJ2>();
      foreach (YJv.oJ2 key in (IEnumerable<YJv.oJ2>) viewToObjectRects.Keys)
      {
        if (!(key is Quaratia.DocumentModel.Objects.Connector))
        {
          // Objects with no counterpart are skipped in both passes.
          YJv.oJ2 obj2 = getNewElement(key);
          if (!ReferenceEquals((object) obj2, (object) null))
          {
            HxxX.lxxp objectsToRect = viewToObjectRects[key];
            // The stored location is shifted back by the offset: captured (120,80) with offset
            // (20,30) gives (100,50).
            obj2.F0hK(objectsToRect.Location - offset, (Jm8.Pma) view);
            obj2.t0hI(objectsToRect.Size, (Jm8.Pma) view);
            obj2.C0ha(objectsToRect.Placed, (Jm8.Pma) view);
            objs1.Add(obj2);
          }
        }
      }
      // Connectors are moved only for a null view or the view whose id is BaseId; in other views
      // they keep their routing.
      if (view != null && ((Jm8.Pma) view).Id != Jm8.Pma.BaseId)
        return;
      // Connectors run second so they move with their placed ends already in position.
      foreach (Quaratia.DocumentModel.Objects.Connector key in Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.Connector>(viewToObjectRects.Keys))
      {
        YJv.oJ2 obj2 = getNewElement((YJv.oJ2) key);
        if (!ReferenceEquals((object) obj2, (object) null))
        {
          HxxX.lxxp objectsToRect = viewToObjectRects[(YJv.oJ2) key];
          // Connectors move by a delta, not to an absolute point: captured (50,40), current
          // (10,10), zero offset gives a move of (40,30).
          obj2.Move(objectsToRect.Location - obj2.Location - offset, objs1, false, true, true);
          obj2.C0ha(objectsToRect.Placed, (Jm8.Pma) view);
        }
      }
    }

    private static Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> CaptureObjectRects(
      object thisRef,
      List<YJv.oJ2> andSelection)
    {
      // Builds a fresh dictionary, lets fgk fill it for each view with andSelection available, and
      // returns it.
      RMZ.tk tkVar = new RMZ.tk();
      tkVar.andSelection = andSelection;
      tkVar.viewToObjectsToStyles = new Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>>();
      RFO.SF0.V0xE(thisRef, new ugr.Callback<Jm8.Pma>(tkVar.fgk), true, false);
      return tkVar.viewToObjectsToStyles;
    }

    private static void ApplySubDiagramViewState(
      object thisRef,
      object subDiagramParent,
      object subDiagram,
      Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> adaptiveViewState)
    {
      // Stores the captured state, the new container and its inner diagram for the callback fgm,
      // which C0xI runs per view.
      RMZ.tl tlVar = new RMZ.tl();
      tlVar.adaptiveViewState = adaptiveViewState;
      tlVar.subDiagramParent = (YJv.oJ2) subDiagramParent;
      tlVar.subDiagram = (OYs.oFz) subDiagram;
      RFO.SF0.C0xI(thisRef, new ugr.Callback<Jm8.Pma>(tlVar.fgm), true);
    }

    public bool CreateDynamicPanel()
    {
      // Returns the result of BMUq run with the core action.
      return this.BMUq(new Action(this.CreateDynamicPanelCore));
    }

    private void CreateDynamicPanelCore()
    {
      hF7.SameContainerObjectList jFQ = Selection;
      Layer layer = LJz.DiagramObjectExtensions.CommonLayer(jFQ);
      int depth = jFQ[0].U0TJ();
      List<YJv.oJ2> list = Wgh.zgc.ITqD<YJv.oJ2>(this.GetSelectedObjects(true));
      pJE.tJh diagram = LJz.DiagramObjectExtensions.Diagram(jFQ);
      global::Geometry.Vector2D pos = jFQ.g0W5().Location;
      DynamicPanel dynamicPanel = new DynamicPanel(diagram.Vmsi());
      dynamicPanel.FitToContent = true;
      DynamicPanel m = dynamicPanel;
      Guid[] copiedIds;
      // The negative selection position makes copies relative to the panel: an object at (230,170)
      // in a selection at (200,150) lands at (30,20). Passing true skips annotation copying.
      RMZ.CopyObjectsToDiagram((object) this.JMS6(this.Diagram, jFQ, false, out copiedIds, true, true), -pos, (object) m.CurrentPanelDiagram, true);
      // Rectangles are captured while the originals are still in the diagram, before the edit
      // removes them.
      Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> dictionary = RMZ.CaptureObjectRects((object) diagram, list);
      this.mMUh(new DynamicPanelEdits.DynamicPanelUpdateEdit(Wgh.zgc.WTqS<DynamicPanel>(m), diagram, null, new global::MelsaVanLib.Edits.CommandEditBase[3]{ this.fMUv(list, false, Quaratia.DocumentModel.RetainAnn.All), this.OMYW(m, layer, pos, null), wEP.uEl.fv0S(diagram, m, depth) }), true);
      RMZ.ApplySubDiagramViewState((object) diagram, (object) m, (object) m.CurrentPanelDiagram, dictionary);
    }

    public bool CreateRepeater(bool checkIfInRepeater = false)
    {
      // With the check on, a selection whose first object already has a repeater (v0TC) returns
      // false without running the core.
      if (checkIfInRepeater && this.IsSelectionInRepeater())
        return false;
      return this.BMUq(new Action(this.CreateRepeaterCore));
    }

    private bool IsSelectionInRepeater()
    {
      // Only the first selected object is inspected; an empty selection yields false.
      YJv.oJ2 first = Wgh.zgc.PTqx<YJv.oJ2>(Selection) ? Wgh.zgc.First<YJv.oJ2>((IEnumerable<YJv.oJ2>) Selection) : null;
      zYA.yYH repeater = !ReferenceEquals((object) first, (object) null) ? first.v0TC() : null;
      return repeater != null;
    }

    private void CreateRepeaterCore()
    {
      hF7.SameContainerObjectList jFQ = Selection;
      List<YJv.oJ2> list = Wgh.zgc.ITqD<YJv.oJ2>(this.GetSelectedObjects(true));
      // Nesting is refused: if any object in the flattened selection is a Repeater, a warning is
      // shown and nothing changes.
      if (Wgh.zgc.PTqx<Repeater>(Wgh.zgc.ATu5<Repeater>(LJz.DiagramObjectExtensions.FlattenObjects(list, false, true, true, false, true, false, null))))
      {
        AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(189324)), hVv.VV2.DT1g(wxDc.FxDB.bJku(165864)));
        return;
      }
      Layer layer = LJz.DiagramObjectExtensions.CommonLayer(jFQ);
      int depth = jFQ[0].U0TJ();
      pJE.tJh diagram = LJz.DiagramObjectExtensions.Diagram(jFQ);
      global::Geometry.Vector2D location = jFQ.g0W5().Location;
      Repeater m = new Repeater(diagram.Vmsi());
      Guid[] copiedIds;
      RMZ.CopyObjectsToDiagram((object) this.JMS6(this.Diagram, jFQ, false, out copiedIds, true, true), -location, (object) m.BaseDiagram, true);
      // Data is generated from the copied widgets before the repeater is inserted.
      m.CreateDataFromWidgets(RepeaterFunctions.LinkableDiagramObjectData(m), 3);
      Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> dictionary = RMZ.CaptureObjectRects((object) diagram, list);
      this.mMUh(new RepeaterEdits.RepeaterUpdateEdit(Wgh.zgc.WTqS<Repeater>(m), diagram, null, new global::MelsaVanLib.Edits.CommandEditBase[3]{ this.fMUv(list, false, Quaratia.DocumentModel.RetainAnn.All), this.OMYW(m, layer, location, null), wEP.uEl.fv0S(diagram, m, depth) }), true);
      RMZ.ApplySubDiagramViewState((object) diagram, (object) m, (object) m.BaseDiagram, dictionary);
    }

    private static bool ShowRepeaterDataDialog(object repeater)
    {
      using (TR8.zRa dialog = new TR8.zRa((Repeater) repeater))
      {
        // Data is regenerated from the dialog's choices only on OK; the using block disposes the
        // dialog either way.
        if (Quaratia.Platform.AxDialogResult.OK == dialog.Khp2())
        {
          ((Repeater) repeater).CreateDataFromWidgets(dialog.OMxQ(), dialog.OMxE());
          return true;
        }
        return false;
      }
    }

    public void ConvertToImage(bool svg)
    {
      RMZ.tm state = new RMZ.tm();
      // When the diagram mode edits points, qMnf runs before the selection is read.
      if (jSk.DiagramModeExtMethods.EditsPoints(this.cMjt()))
        this.qMnf();
      this.iMSx();
      state.objects = Selection;
      pJE.tJh diagram = LJz.DiagramObjectExtensions.Diagram(state.objects);
      // The connector list is taken once from the whole diagram, before any endpoint is changed.
      List<Quaratia.DocumentModel.Objects.Connector> connectors = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.Connector>(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.Connector>(diagram.DiagramObjects));
      List<global::MelsaVanLib.Edits.CommandEditBase> acvLcPList = new List<global::MelsaVanLib.Edits.CommandEditBase>();
      acvLcPList.Add(this.fMUv(state.objects, true, Quaratia.DocumentModel.RetainAnn.All));
      state.newObjects = new List<YJv.oJ2>();
      foreach (YJv.oJ2 current in state.objects)
      {
        // Each selected object must be a TextRectObject or the cast throws. The scale is at least
        // 1.0: a content scale of 0.5 renders at 1.0, and 2.0 stays 2.0.
        ImageBox image = ImageBox.CopyShapeToImage((TextRectObject) current, svg, System.Math.Max(((EO3.kOV) Client.RCAD()).ContentScale, 1.0));
        state.newObjects.Add((YJv.oJ2) image);
        Layer layer = current.X0TH();
        // The image is added at the default position on the original's layer and then gets the
        // original's depth.
        acvLcPList.Add((global::MelsaVanLib.Edits.CommandEditBase) this.OMYW(image, layer, default(global::Geometry.Vector2D), null));
        acvLcPList.Add((global::MelsaVanLib.Edits.CommandEditBase) wEP.uEl.fv0S(diagram, image, current.U0TJ()));
        foreach (YJW.mJD item in current.a0vQ())
          acvLcPList.Add((global::MelsaVanLib.Edits.CommandEditBase) new HJi.qJy(item, diagram.BaseDiagram, image));
        foreach (Quaratia.DocumentModel.Objects.Connector connector in connectors)
        {
          if (connector.StartObj == current || connector.EndObj == current)
          {
            // The ConnEdit is built while the connector still points at the original; a connector
            // with both ends on this object gets both ends moved to the image.
            Quaratia.DocumentModel.Objects.ConnEdit connEdit = new Quaratia.DocumentModel.Objects.ConnEdit(connector, false);
            if (connector.StartObj == current)
              connector.StartObj = image;
            if (connector.EndObj == current)
              connector.EndObj = image;
            acvLcPList.Add((global::MelsaVanLib.Edits.CommandEditBase) connEdit);
          }
        }
      }
      state.viewToObjectsToStyles = new Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>>();
      RFO.SF0.V0xE(diagram, new ugr.Callback<Jm8.Pma>(state.fgo), true, false);
      // Rectangles are captured by fgo before the edit, and fgq is handed to the DiagramActionEdit
      // as its view callback.
      this.mMUh(new DiagramEdits.DiagramActionEdit(diagram, new ugr.Callback<Jm8.Pma>(state.fgq), (IEnumerable<global::MelsaVanLib.Edits.CommandEditBase>) acvLcPList), true);
    }

    private static Dictionary<YJv.oJ2, YJv.oJ2> CopyObjectsToDiagram(
      object thisRef,
      global::Geometry.Vector2D offset,
      object newDiagram,
      bool preserveInstanceNotes = false)
    {
      Dictionary<YJv.oJ2, YJv.oJ2> oldToNew = new Dictionary<YJv.oJ2, YJv.oJ2>();
      // M0Wx copies the source diagram's objects into the target's Vmsi and fills oldToNew.
      // newDiagram is cast to both pxsC.gxsT and pJE.tJh, so the caller must pass an object of
      // both types.
      List<YJv.oJ2> objs1 = Wgh.zgc.ITqD<YJv.oJ2>(((gYu.LYq) thisRef).Diagram.DiagramObjects.M0Wx(((pxsC.gxsT) newDiagram).Vmsi(), oldToNew, preserveInstanceNotes));
      // Each copy is moved by the offset, with the whole copy list as context.
      if (!offset.IsZero())
      {
        using (List<YJv.oJ2>.Enumerator enumerator = objs1.GetEnumerator())
        {
          while (((IEnumerator) enumerator).MoveNext())
            enumerator.Current.Move(offset, (IEnumerable<YJv.oJ2>) objs1, true, true, true);
        }
      }
      ((pJE.tJh) newDiagram).DiagramObjects.f0WM(objs1);
      // Annotations are reapplied through the map only when instance notes are not preserved; the
      // map is returned either way.
      if (!preserveInstanceNotes)
        RMZ.WW6.ApplyAnnotations(newDiagram, ((gYu.LYq) thisRef).AnnTreeFrag, oldToNew);
      return oldToNew;
    }
  }
}
