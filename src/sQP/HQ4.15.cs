/*
 * Converts selected diagram objects into other forms. It turns text-rect shapes into image boxes,
 * replaces reference groups and dynamic panels with loose copies of their contents in the
 * containing design, and merges vector paths through a caller-supplied point combiner. Each public
 * operation starts with UGVW and snapshots per-view styles into a viewToObjectsToStyles dictionary
 * through N97.agRR. It then collects a list of edits and submits them together through SGpA. The
 * copy paths rely on an old-to-new object map filled by Ygng, which later steps index to restore
 * styles, apply overrides and copy annotations.
 */
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using c1G;
using CL3;
using CR0;
using CRj;
using CRM;
using dln;
using E92;
using eIb;
using Err8;
using FHt;
using FRF;
using hUM;
using icN;
using irxv;
using J9E;
using Kdn;
using kHp;
using XRB = AnnotationModel.Annotation;
using mRL;
using mryS;
using N9O;
using prKE;
using q0Y;
using s2d;
using sHu;
using System;
using System.Collections.Generic;
using TLQ;
using Trbo;
using ucr;
using Yl3;

namespace sQP
{
  public partial class HQ4 : GridDefinitions.GridDefinition
  {
    /// <summary>
    /// Replaces each selected shape with an image box, re-pointing the shape's connectors and
    /// annotation relations to it. The image box is inserted at the shape's own index and layer.
    /// </summary>
    public void ConvertToImage(bool svg)
    {
      var state = new tv();
      if (U0i.WOF5(dGCA()))
        yGpn();
      UGVW();
      state.objects = Selection;
      // Connectors are gathered once from the whole diagram, so every shape in the loop is checked
      // against the same list.
      NRt dia = LogicExtensions.Diagram(state.objects);
      List<Connector> connectors = jHD.c2ed(jHD.S2Eh<Connector>(dia.DiagramObjects));
      var edits = new List<EditBase>();
      // The edit built from the original selection with RetainAnn.All is queued before any edit
      // for the new objects.
      edits.Add(dGpm(state.objects, true, RetainAnn.All));
      state.newObjects = new List<sR1>();
      foreach (sR1 shape in state.objects)
      {
        // Every selected object must be a TextRectObject, or this cast throws an
        // InvalidCastException. The content scale is clamped to at least 1, so a scale of 0.5
        // still renders at 1 and a scale of 2 renders at 2.
        ImageBox newObj = ImageBox.CopyShapeToImage((TextRectObject)shape, svg, Math.Max(((o23)Client.CF3A()).ContentScale, 1d));
        state.newObjects.Add(newObj);
        edits.Add(uGvL(newObj, shape.GetLayer(), default(srxh), null));
        edits.Add(D1q.vq2s(dia, newObj, shape.wgOr()));
        foreach (XRB connRel in shape.Uggu())
          edits.Add(new iRs(connRel, dia.BaseDiagram, newObj));
        foreach (Connector c in connectors)
        {
          // Connectors attached to neither end of this shape are skipped. A connector with both
          // ends on the shape has both ends moved.
          if (!(c.StartObj == shape) && !(c.EndObj == shape))
            continue;
          // The edit is created before the endpoints change, so it is built while the connector
          // still points at the old shape.
          var connEdit = new ConnEdit(c, false);
          if (c.StartObj == shape)
            c.StartObj = newObj;
          if (c.EndObj == shape)
            c.EndObj = newObj;
          edits.Add(connEdit);
        }
      }
      // The dictionary must exist before agRR runs, because agRR fills it through the state.fft
      // callback.
      state.viewToObjectsToStyles = new Dictionary<ulx, IDictionary<sR1, rrra>>();
      N97.agRR(dia, new JHH<ulx>(state.fft), true, false);
      SGpA(new kcy(dia, new JHH<ulx>(state.ffu), edits), true);
    }

    /// <summary>
    /// Copies the source's diagram objects into the container and shifts them by the offset unless
    /// offset.Ncjx() holds. It appends them to the container and copies the annotation fragment
    /// unless skipAnnotations is set. The returned map lets callers translate original objects into
    /// their copies.
    /// </summary>
    private static Dictionary<sR1, sR1> pGpD(
      object source,
      srxh offset,
      object container,
      bool skipAnnotations = false)
    {
      var oldToNew = new Dictionary<sR1, sR1>();
      List<sR1> newObjects = jHD.c2ed(((YIV)source).Diagram.DiagramObjects.Ygng(((MryA.pryg)container).TngZ(), oldToNew, skipAnnotations));
      if (!offset.Ncjx())
      {
        foreach (sR1 obj in newObjects)
          obj.Move(offset, newObjects, true, true, true);
      }
      ((NRt)container).DiagramObjects.bgYX(newObjects);
      if (!skipAnnotations)
        r8E.cOD6(container, ((YIV)source).AnnTreeFrag, oldToNew);
      return oldToNew;
    }

    /// <summary>
    /// Replaces each reference group with copies of its master's objects, applying the group's
    /// per-object text and image overrides. When rgroups is null, it uses the reference groups in
    /// the selection.
    /// </summary>
    public void DGpp(List<ReferenceDiagramObject> rgroups = null)
    {
      UGVW();
      foreach (ReferenceDiagramObject rgroup in rgroups ?? jHD.c2ed(jHD.S2Eh<ReferenceDiagramObject>(Selection)))
      {
        var state = new tw();
        state.rdo = rgroup;
        // Groups with a missing or bad master, or with no objects, are skipped without any edit.
        if (state.rdo.IsNullOrBadMaster || state.rdo.DiagramObjects.IsEmpty())
          continue;
        NRt originalContainer = state.rdo.GetContainingDesign();
        var master = (f9C)Client.MF3x().OpenDocument(state.rdo.ReferredPackageId, state.rdo.ReferredPage.TypeName);
        state.diagram = master.Diagram;
        state.viewToObjectsToStyles = new Dictionary<ulx, IDictionary<sR1, rrra>>(new k8p());
        N97.agRR(state.diagram, new JHH<ulx>(state.ffv), true, false);
        YIV copy = eGDi(state.diagram, state.diagram.DiagramObjects, false, out Guid[] _, true, true);
        var oldToNewType = new Dictionary<sR1, sR1>();
        List<sR1> newObjects = jHD.c2ed(copy.Diagram.DiagramObjects.Ygng(originalContainer.TngZ(), oldToNewType, false));
        // The override loop below runs against this map derived from oldToNewType, rather than
        // against oldToNewType itself.
        state.oldToNewDeep = cRQ.V2bP(oldToNewType);
        var project = (f9C)Client.sFYo().FFVG();
        state.parentToMasterView = new Dictionary<ulx, ulx>();
        // Every view in the project is paired with the group's master view for it, so styles can
        // later be read from the matching master view.
        foreach (ulx view in N97.ogRF(project))
          state.parentToMasterView[view] = state.rdo.GetMasterViewForParentView(view);
        cRQ history = copy.AnnTreeFrag.Copy(oldToNewType, originalContainer.TngZ());
        srxh transform = state.rdo.qgO7();
        foreach (KeyValuePair<k9T, MasterOverrides> objectOverride in state.rdo.ObjectOverrides)
        {
          var match = new tx();
          match.subPath = objectOverride.Key;
          MasterOverrides masterOverrides = objectOverride.Value;
          VHP<sR1, bool> filter = match.ffx ?? (match.ffx = new VHP<sR1, bool>(match.ffy));
          // Only mapped originals accepted by the filter get this override's values. The filter is
          // built once and cached in match.ffx.
          foreach (sR1 oldObj in jHD.G2Em(state.oldToNewDeep.Keys, filter))
          {
            sR1 newObj = state.oldToNewDeep[oldObj];
            // Text is overwritten only when aUs.D2qK returns false for the override text.
            if (!aUs.D2qK(masterOverrides.Text))
              newObj.Text = masterOverrides.Text;
            ImageAsset image = masterOverrides.Image;
            // Image overrides go only to image boxes and text rects. They are written into the
            // style snapshot of each view holding the original object, not onto the copy itself.
            if (!image.IsEmpty() && (newObj is ImageBox || newObj is TextRectObject))
            {
              foreach (KeyValuePair<ulx, IDictionary<sR1, rrra>> keyValuePair in state.viewToObjectsToStyles)
              {
                IDictionary<sR1, rrra> objectsToStates = keyValuePair.Value;
                if (objectsToStates.ContainsKey(oldObj))
                  objectsToStates[oldObj].Image = masterOverrides.Image;
              }
            }
          }
        }
        // The group's removal, layer placement with the group's transform, annotation history and
        // insertion at the group's index are submitted as one edit.
        SGpA(new Hce(jHD.S2Eh<DynamicPanel>(newObjects), originalContainer, new JHH<ulx>(state.ffw), new EditBase[]
        {
          bGp9(state.rdo, RetainAnn.None),
          iGvh(newObjects, state.rdo.GetLayer(), transform, null, false),
          aLm.og84(originalContainer, history, null),
          D1q.gq2x(originalContainer, newObjects, state.rdo.wgOr())
        }), true);
        // The master document is released only after its contents have been copied and submitted.
        master.OgRT();
      }
    }

    private static void BGpv(
      IDictionary<ulx, IDictionary<sR1, rrra>> viewsToState,
      object viewContainer,
      Dictionary<sR1, sR1> oldToNew,
      Dictionary<ulx, ulx> stuffContainers)
    {
      // Without a mapping, the container is itself the source view. With a mapping, the container
      // is looked up in it, so a missing key throws a KeyNotFoundException.
      var sourceView = (ulx)(stuffContainers == null ? viewContainer : stuffContainers[(ulx)viewContainer]);
      if (sourceView == null)
        sourceView = bryn.An2D;
      foreach (KeyValuePair<sR1, rrra> keyValuePair in viewsToState[sourceView])
      {
        // Every snapshot key must have a copy in oldToNew, or the indexer throws.
        sR1 newObj = oldToNew[keyValuePair.Key];
        rrra state = keyValuePair.Value;
        // Copies never inherit the background flag.
        if (keyValuePair.Key.IsBackground)
          newObj.IsBackground = false;
        if (stuffContainers != null)
        {
          // With a mapping, each copy gets its style for the target view, and text rects then
          // recompute their rectangles.
          newObj.Rg77(state, (ulx)viewContainer);
          if (newObj is TextRectObject textRectObject)
            textRectObject.UpdateRect(true);
        }
      }
      // Without a mapping, the styles are applied in bulk through yGpP, with srxh.BcjK as the
      // offset.
      if (stuffContainers == null)
        yGpP(new Func<sR1, sR1>(old => oldToNew[old]), viewsToState[sourceView], viewContainer, srxh.BcjK);
    }

    public void bGpX()
    {
      // Both lists are taken here, so DGpp gets this list rather than reading Selection after the
      // panel step.
      List<DynamicPanel> panels = jHD.c2ed(jHD.S2Eh<DynamicPanel>(Selection));
      List<ReferenceDiagramObject> rgroups = jHD.c2ed(jHD.S2Eh<ReferenceDiagramObject>(Selection));
      BreakAwayState(panels);
      DGpp(rgroups);
    }

    /// <summary>
    /// Replaces each dynamic panel's current state with loose copies of its objects. When panels is
    /// null, it uses the panels in the selection.
    /// </summary>
    public void BreakAwayState(List<DynamicPanel> panels = null)
    {
      UGVW();
      foreach (DynamicPanel p in panels ?? jHD.c2ed(jHD.S2Eh<DynamicPanel>(Selection)))
      {
        var state = new tz();
        state.panel = p;
        NRt originalDiagram = state.panel.GetContainingDesign();
        state.diagram = state.panel.CurrentPanelDiagram;
        state.viewToObjectsToStyles = new Dictionary<ulx, IDictionary<sR1, rrra>>();
        N97.agRR(state.diagram, new JHH<ulx>(state.fga), true, false);
        YIV copy = eGDi(state.diagram, state.diagram.DiagramObjects, false, out Guid[] _, true, true);
        state.oldToNew = new Dictionary<sR1, sR1>();
        List<sR1> newObjects = jHD.c2ed(copy.Diagram.DiagramObjects.Ygng(originalDiagram.TngZ(), state.oldToNew, true));
        EditBase stateEdit;
        // A panel with one state is removed, keeping its children's annotations. A panel with more
        // states stays and keeps only the states from jHD.b2ev(..., 1).
        if (state.panel.NumberOfPanelStates <= 1)
        {
          stateEdit = bGp9(state.panel, RetainAnn.Children);
        }
        else
        {
          DynamicPanel fromPanel = state.panel;
          string name = state.panel.Name;
          IEnumerable<global::Quaratia.Diagram.Interface.PanelState> remainingStates = jHD.b2ev(state.panel.PanelStates, 1);
          VHP<global::Quaratia.Diagram.Interface.PanelState, ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>> selector = sq.fan ?? (sq.fan = new VHP<global::Quaratia.Diagram.Interface.PanelState, ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>>(sq.ezj.fct));
          stateEdit = new DynamicPanelStatesEdit(fromPanel, name, jHD.c2ed(jHD.Select(remainingStates, selector)), true);
        }
        // With one state, the copies take the panel's index. With more states, the panel remains,
        // so the copies go after it: a panel at 4 puts them at 5.
        int index = state.panel.NumberOfPanelStates <= 1 ? state.panel.wgOr() : state.panel.wgOr() + 1;
        SGpA(new Hce(jHD.S2Eh<DynamicPanel>(newObjects), originalDiagram, new JHH<ulx>(state.fgb), new EditBase[]
        {
          stateEdit,
          iGvh(newObjects, state.panel.GetLayer(), state.panel.qgO7(), null, false),
          D1q.gq2x(originalDiagram, newObjects, index)
        }), true);
      }
      // This runs once, after every panel has been processed.
      gGba().dOOp();
    }

    /// <summary>
    /// Combines the control points of the first ordered vector shape with those of each other shape
    /// through editPoints. It passes the result to FGp0 unless the sorted sub-path point counts are
    /// unchanged.
    /// </summary>
    private void dGpB(Func<List<List<frKT>>, List<List<frKT>>, List<List<frKT>>> editPoints)
    {
      UGVW();
      // Layers are expanded so that vector shapes nested in them are included.
      IEnumerable<VectorShape> shapes = jHD.S2Eh<VectorShape>(LogicExtensions.ExpandLayers(Selection, false));
      VHP<VectorShape, int> order = sq.fao ?? (sq.fao = new VHP<VectorShape, int>(sq.ezj.fcu));
      List<VectorShape> ordered = jHD.c2ed(jHD.u2Et(shapes, order));
      List<VectorShape> targets = jHD.c2ed(jHD.b2ev(ordered, 1));
      List<List<List<frKT>>> targetPoints = jHD.c2ed(jHD.Select<VectorShape, List<List<frKT>>>((IEnumerable<VectorShape>)targets, new VHP<VectorShape, List<List<frKT>>>(s => s.MultipleControlPoints(0d))));
      VectorShape first = jHD.First<VectorShape>((IEnumerable<VectorShape>)ordered);
      int[] array = new int[0];
      // The sorted point counts of the first shape are recorded only when jHD.F2en(targets) is
      // false and the first shape has no open curves.
      if (!jHD.F2en(targets) && !first.CustomHasOpenCurves())
      {
        List<List<frKT>> firstPoints = first.MultipleControlPoints(0d);
        IEnumerable<int> counts = jHD.Select<List<frKT>, int>((IEnumerable<List<frKT>>)firstPoints, new VHP<List<frKT>, int>(p => p.Count));
        VHP<int, int> countOrder = sq.far ?? (sq.far = new VHP<int, int>(sq.ezj.fcx));
        array = jHD.T2ep(jHD.u2Et(counts, countOrder));
      }
      List<List<frKT>> controlPoints = Rrb8.HnCy(first.WorldBezierCurves(0d, false, false));
      bool undoPoints = !jHD.F2en(controlPoints);
      foreach (List<List<frKT>> points in targetPoints)
      {
        // Each target's points are folded into the running result. A result that fails jHD.L2ec
        // stops the loop and discards the points.
        controlPoints = editPoints(controlPoints, points);
        if (!jHD.L2ec(controlPoints))
        {
          undoPoints = true;
          break;
        }
      }
      if (undoPoints)
        controlPoints = null;
      bool flag = true;
      // For a Vector shape, before and after counts are compared after sorting. For example, [4,6]
      // before and [6,4] after become equal arrays, which clears flag and skips FGp0.
      if (!jHD.F2en(targets) && first.Shape == Quaratia.Platform.Shape.Vector)
      {
        IEnumerable<int> newCounts = jHD.Select<List<frKT>, int>((IEnumerable<List<frKT>>)controlPoints, new VHP<List<frKT>, int>(cp => cp.Count));
        VHP<int, int> newCountOrder = sq.fat ?? (sq.fat = new VHP<int, int>(sq.ezj.fcz));
        int[] source = jHD.T2ep(jHD.u2Et(newCounts, newCountOrder));
        int count = jHD.Count<int>((ICollection<int>)source);
        if (jHD.Count<int>((ICollection<int>)array) == count)
        {
          flag = false;
          for (int index = 0; index < count; ++index)
          {
            if (array[index] != source[index])
              flag = true;
          }
        }
      }
      if (flag)
        FGp0(targets, controlPoints, first);
    }
  }
}
