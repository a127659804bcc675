/*
 * Turns the current selection into a new container (a master, a dynamic panel or a repeater), or
 * swaps each selected object for an image box, and records each change as an edit run through
 * ycM1. The create methods follow one pattern. They copy the selection into the container's
 * diagram with KcO5 and ycMd, and read per-view data from the page with QyUL.yyUT. They then run
 * one composite edit built from the selection, a placement made with EcqF and K1vE.c1vt at the
 * first object's index, and write the view data back with QyUL.PyUj. Per-view data travels in
 * small state objects whose callback methods are handed to the view walkers. LcMi and HcMB apply
 * stored location, size and placed flags to copies, with connectors handled last.
 */
namespace Lc1K
{
  using AIVB;
  using Quaratia.Client;
  using Quaratia.Constants;
  using Quaratia.DocumentModel;
  using Quaratia.DocumentModel.Objects;
  using Quaratia.Platform;
  using ayq1;
  using B12G;
  using B1tz;
  using bVak;
  using Bcum;
  using COnD;
  using DgZg;
  using eI6b;
  using eIpl;
  using eOKA;
  using eVaz;
  using HIz6;
  using HyA8;
  using I1vw;
  using iOnT;
  using lLQ0;
  using AppUI;
  using lyUF;
  using mIKp;
  using MasterEvents;
  using O1GB;
  using orZX;
  using oyUQ;
  using pA5n = global::Geometry.Rect;
  using R1w1;
  using rNf6;
  using SIDp;
  using sVPy;
  using System;
  using System.Collections.Generic;
  using U1dy;
  using UO8i;
  using uOlo;
  using uyMC;
  using w1dO;
  using wORE;
  using dAPE = global::Quaratia.Geometry.Vector2D;
  using YIKG;
  
  
  public partial class Mc1u : WUWq.GridDefinition
  {
    
    private void ecMb()
    {
      // The state object's fields are read by the callbacks state.ffa and placement.ffc passed to
      // the view walkers below, so they must be set before those walks.
      Mc1u.te state = new Mc1u.te();
      state.fez = this;
      TopLevelObjectList selection = Selection;
      Layer layer = DiagramObjectExtensions.CommonLayer(selection);
      // Index of the first selected object; the reference object is later given this index through
      // K1vE.c1vt.
      int index = selection[0].eI4e();
      state.selectionDeep = mVap.lVD1<FI6j>(rcAT(true));
      xID2 page = DiagramObjectExtensions.FirstDiagram(selection);
      string defaultName = Client.hLn7().GetPackageTree().Vy15();
      string name = defaultName;
      // With auto-naming on, the package tree's default name is used without asking; otherwise
      // cancelling the dialog ends the method before anything is created, and a blank entry keeps
      // the default.
      if (!ClientSettings.AutoNameMasters)
      {
        egZr dialog = new egZr(defaultName);
        if (dialog.cNUw() != AxDialogResult.OK)
        {
          return;
        }
        if (OutlineTreeControl.IsNotBlank(dialog.fgZy()))
        {
          name = dialog.fgZy();
        }
      }
      state.boundingRect = DiagramObjectExtensions.OutlineBounds(selection);
      Guid masterId = Guid.NewGuid();
      // The tree node and the MasterRootObject share masterId, which also keys the cache entry set
      // at the end.
      mOlh masterNode = page.rFrX().pODe(masterId, ELQe.ULf1(2338), name);
      state.newMaster = new MasterRootObject(page.rFrX(), page.FORD().GLnl());
      state.newMaster.sOan(masterId);
      state.masterMode = Quaratia.Platform.ObjectPersistanceContext.MasterMode.Normal;
      ((kOSb.MasterBlobLink)(object)masterNode).SetMasterMode(state.masterMode);
      // Derived from the mode just set and copied onto the reference object below.
      bool isBackground = state.masterMode == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background;
      iyqy copySource = KcO5(page, selection, false, out Guid[] ids, true, true);
      // A zero offset keeps the copies at their page coordinates inside the master; internalCopy
      // false makes ycMd also carry over the annotation tree fragment. oldToNew maps each original
      // to its copy.
      state.oldToNew = ycMd(copySource, dAPE.Zero, state.newMaster.Diagram, false);
      this.Eci5.DVHd(mVap.yVDZ<mOlh>(masterNode));
      state.viewToObjectsToStyles = new Dictionary<eOn7, IDictionary<FI6j, zO8b>>();
      state.viewToOffset = new Dictionary<eOn7, dAPE>();
      // Walks the page's views, calling state.ffa for each, after the dictionaries it shares
      // through state have been created.
      QyUL.yyUT(page, new tVal<eOn7>(state.ffa), true, false);
      // Only pages with an adaptive view set get one cloned into the master; viewIds maps each
      // page view id to its master id, and every pair is registered with hyO1.
      if (QyUL.AdaptiveViewSet(page) != null)
      {
        Dictionary<Guid, Guid> viewIds;
        AdaptiveViewSet viewSet = gyUo.JyOL(QyUL.AdaptiveViewSet(page), state.newMaster, out viewIds);
        state.newMaster.AyOg(viewSet);
        foreach (Guid viewId in viewIds.Keys)
        {
          state.newMaster.hyO1(viewId, viewIds[viewId]);
        }
      }
      // Custom widget masters get no reference object on the page; for other modes a reference to
      // the new master is built and inserted in one edit.
      if (state.masterMode != Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget)
      {
        Mc1u.tf placement = new Mc1u.tf();
        placement.ffb = state;
        ReferenceDiagramObject reference = new ReferenceDiagramObject(page.FORD(), (gyUo)placement.ffb.newMaster);
        reference.CacheService = Client.GLnl();
        reference.IsBackground = isBackground;
        placement.rdo = reference;
        List<D1wy> ts = new List<D1wy>();
        // The three edits run together in one R1tp: one built from the deep selection, one
        // inserting the reference at the top-left of the selection bounds on the common layer, and
        // one using the first object's original index.
        ts.Add(this.hcMq(placement.ffb.selectionDeep, true, RetainAnn.None));
        ts.Add((D1wy)this.EcqF(placement.rdo, layer, placement.ffb.boundingRect.Location, null));
        ts.Add(K1vE.c1vt(page, placement.rdo, index));
        List<D1wy> edits = ts;
        this.ycM1(new R1tp(page, (tVal<eOn7>)null, edits), true);
        QyUL.PyUj(page, new tVal<eOn7>(placement.ffc), true);
        placement.rdo.rIPI(true, true);
      }
      Client.QLna().gymp(state.newMaster, state.newMaster.kyUe());
      masterNode.HOlZ(state.newMaster.Diagram);
      DOKO cache = Client.GLnl();
      // Stores the master in the client cache under masterId with an empty second key.
      cache[masterId, default(Guid)] = state.newMaster;
    }
    
    /// <summary>
    /// Applies one view's captured data to a new master and its reference object; the object
    /// parameters are cast to eOn7, MasterRootObject and FI6j, so callers must pass those types.
    /// </summary>
    private static void LcMi(object view, object referenceObject, object master, Quaratia.Platform.ObjectPersistanceContext.MasterMode masterMode, Dictionary<eOn7, IDictionary<FI6j, zO8b>> viewToObjectsToStyles, Dictionary<FI6j, FI6j> oldToNew, Dictionary<eOn7, dAPE> viewToOffset)
    {
      Mc1u.tg state = new Mc1u.tg();
      state.master = (MasterRootObject)master;
      state.oldToNew = oldToNew;
      eOn7 sourceView = (eOn7)view;
      eOn7 masterView;
      // Null or default source views have no counterpart in the master, so masterView stays null,
      // which also lets HcMB reposition connectors.
      if (sourceView == null || sourceView.Default)
      {
        masterView = null;
      }
      else
      {
        masterView = state.master.AdaptiveViewSet.oOnY(sourceView.Id, sourceView.Name);
      }
      IDictionary<FI6j, zO8b> dictionary;
      // The indexer throws if sourceView has no entry, so styles must have been captured for each
      // view passed in.
      dictionary = viewToObjectsToStyles[sourceView];
      if (masterMode != Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget)
      {
        ((FI6j)referenceObject).XI6u(dictionary.Values, sourceView);
        if (masterView != null && !masterView.Default)
        {
          ((FI6j)referenceObject).NIP0(PName.MASTER_VIEW, masterView.Id, sourceView);
        }
        dAPE offset;
        // An offset is applied only when one was recorded for this view and it is non-zero.
        if (viewToOffset.TryGetValue(sourceView, out offset) && !offset.IsZero)
        {
          ((FI6j)referenceObject).cI6R(offset, sourceView);
        }
      }
      // state.ffd maps an original to its copy using the oldToNew and master held on its state; a
      // zero offset uses the stored locations unchanged.
      HcMB(new Func<FI6j, FI6j>(state.ffd), dictionary, masterView, dAPE.Zero);
    }
    
    /// <summary>
    /// Writes the captured location, size and placed flag onto each original's copy for targetView,
    /// subtracting offset from locations; originals for which getCopy returns null are skipped.
    /// </summary>
    private static void HcMB(Func<FI6j, FI6j> getCopy, IDictionary<FI6j, zO8b> styles, object view, dAPE offset)
    {
      eOn7 targetView = (eOn7)view;
      List<FI6j> list = new List<FI6j>();
      using (IEnumerator<FI6j> enumerator = styles.Keys.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          FI6j current = enumerator.Current;
          // Connectors are left for the second pass because their Move takes the list of already
          // updated shape copies.
          if (!(current is Connector))
          {
            FI6j copy = getCopy.Invoke(current);
            if (copy != null)
            {
              zO8b objectStyle = styles[current];
              copy.cI6R(objectStyle.Location - offset, targetView);
              copy.FI64(objectStyle.Size, targetView);
              copy.KI6K(objectStyle.Placed, targetView);
              list.Add(copy);
            }
          }
        }
      }
      // Connectors are repositioned only for a null target view or the one whose Id equals
      // eOn7.bOeu; any other view returns here.
      if (targetView != null && targetView.Id != eOn7.bOeu)
      {
        return;
      }
      using (IEnumerator<Connector> enumerator2 = mVap.qVk1<Connector>(styles.Keys).GetEnumerator())
      {
        while (enumerator2.MoveNext())
        {
          Connector connector = enumerator2.Current;
          FI6j copy2 = getCopy.Invoke(connector);
          if (copy2 != null)
          {
            zO8b objectStyle2 = styles[connector];
            // Moves by a difference instead of setting the location: stored (50,30), current
            // (40,10) and zero offset give a move of (10,20).
            copy2.Move(objectStyle2.Location - copy2.Location - offset, list, false, true, true);
            copy2.KI6K(objectStyle2.Placed, targetView);
          }
        }
      }
    }
    
    /// <summary>
    /// Fills a fresh view-to-styles dictionary through callback state.ffe, run for each view of
    /// page with objects on the shared state, and returns it.
    /// </summary>
    private static Dictionary<eOn7, IDictionary<FI6j, zO8b>> CaptureViewStyles(object page, List<FI6j> objects)
    {
      Mc1u.th state = new Mc1u.th();
      state.andSelection = objects;
      state.viewToObjectsToStyles = new Dictionary<eOn7, IDictionary<FI6j, zO8b>>();
      QyUL.yyUT(page, new tVal<eOn7>(state.ffe), true, false);
      return state.viewToObjectsToStyles;
    }
    
    /// <summary>
    /// Hands the captured styles, the container and its sub-diagram to callback state.ffg, run for
    /// each view of page through QyUL.PyUj.
    /// </summary>
    private static void RestoreViewStyles(object page, object container, object subDiagram, Dictionary<eOn7, IDictionary<FI6j, zO8b>> viewStyles)
    {
      Mc1u.tj state = new Mc1u.tj();
      state.adaptiveViewState = viewStyles;
      state.subDiagramParent = (FI6j)container;
      state.subDiagram = (lyA4)subDiagram;
      QyUL.PyUj(page, new tVal<eOn7>(state.ffg), true);
    }
    
    public bool CreateDynamicPanel()
    {
      // The work runs inside wcMj, whose bool result is returned.
      return this.wcMj(new Action(this.CreateDynamicPanelFromSelection), false);
    }
    
    private void CreateDynamicPanelFromSelection()
    {
      TopLevelObjectList selection = Selection;
      Layer layer = DiagramObjectExtensions.CommonLayer(selection);
      int index = selection[0].eI4e();
      List<FI6j> objects = mVap.lVD1<FI6j>(this.rcAT(true));
      xID2 page = DiagramObjectExtensions.FirstDiagram(selection);
      pA5n bounds = global::eIpl.DiagramObjectExtensions.OutlineBounds(selection);
      dAPE location = bounds.Location;
      DynamicPanel dynamicPanel = new DynamicPanel(page.FORD())
      {
        FitToContent = true
      };
      // The negated bounds location shifts copies into panel coordinates: bounds at (200,150) and
      // an object at (220,170) give (20,20). internalCopy true skips the annotation transfer.
      this.ycMd(this.KcO5(Diagram, selection, false, out Guid[] ids, true, true), -location, dynamicPanel.CurrentPanelDiagram, true);
      // Styles are read from the page before the edit runs and written back into the panel's
      // diagram after it.
      Dictionary<eOn7, IDictionary<FI6j, zO8b>> dictionary = Mc1u.CaptureViewStyles(page, objects);
      // One r1dI edit holds the three steps so they are applied together, in the same order used
      // for masters.
      this.ycM1(new r1dI(mVap.yVDZ<DynamicPanel>(dynamicPanel), page, null, new D1wy[]
      {
        this.hcMq(objects, false, RetainAnn.All),
        this.EcqF(dynamicPanel, layer, location, null),
        K1vE.c1vt(page, dynamicPanel, index)
      }), true);
      Mc1u.RestoreViewStyles(page, dynamicPanel, dynamicPanel.CurrentPanelDiagram, dictionary);
    }
    
    public bool CreateRepeater(bool checkIfInRepeater = false)
    {
      // With the check on, a selection whose first object lies in a repeater is refused and
      // nothing is created.
      if (checkIfInRepeater && this.IsSelectionInRepeater())
      {
        return false;
      }
      return this.wcMj(new Action(this.CreateRepeaterFromSelection), false);
    }
    
    private bool IsSelectionInRepeater()
    {
      FI6j diagramObject;
      if (mVap.yV7Q<FI6j>(this.Selection))
      {
        diagramObject = mVap.First<FI6j>(this.Selection);
      }
      else
      {
        diagramObject = null;
      }
      ayMD repeater;
      if ((object)diagramObject != null)
      {
        repeater = diagramObject.DI42();
      }
      else
      {
        repeater = null;
      }
      // Only the first selected object is tested; an empty selection gives false.
      return repeater != null;
    }
    
    private void CreateRepeaterFromSelection()
    {
      TopLevelObjectList selection = this.Selection;
      List<FI6j> list = mVap.lVD1<FI6j>(this.rcAT(true));
      // A selection with a repeater anywhere among its descendants is refused with a message box
      // instead of being wrapped.
      if (mVap.yV7Q<Repeater>(mVap.qVk1<Repeater>(DiagramObjectExtensions.Descendants(list, false, true, true, false, true, false, null))))
      {
        C123.X12Z(sIVi.UIVh(ELQe.ULf1(195124)), sIVi.UIVh(ELQe.ULf1(168084)));
        return;
      }
      Layer layer = DiagramObjectExtensions.CommonLayer(selection);
      int index = selection[0].eI4e();
      xID2 page = DiagramObjectExtensions.FirstDiagram(selection);
      pA5n bounds = global::eIpl.DiagramObjectExtensions.OutlineBounds(selection);
      dAPE location = bounds.Location;
      Repeater repeater = new Repeater(page.FORD());
      this.ycMd(this.KcO5(Diagram, selection, false, out Guid[] ids, true, true), -location, repeater.BaseDiagram, true);
      // The repeater's data is built from the copied widgets before styles are captured and the
      // edit runs.
      repeater.CreateDataFromWidgets(RepeaterFunctions.oyPv(repeater), 3);
      Dictionary<eOn7, IDictionary<FI6j, zO8b>> dictionary = Mc1u.CaptureViewStyles(page, list);
      this.ycM1(new e1dU(mVap.yVDZ<Repeater>(repeater), page, null, new D1wy[]
      {
        this.hcMq(list, false, RetainAnn.All),
        this.EcqF(repeater, layer, location, null),
        K1vE.c1vt(page, repeater, index)
      }), true);
      Mc1u.RestoreViewStyles(page, repeater, repeater.BaseDiagram, dictionary);
    }
    
    /// <summary>
    /// Lets the user rebuild a repeater's data from a dialog; returns false and leaves the repeater
    /// unchanged unless the dialog returns OK, and the dialog is disposed either way.
    /// </summary>
    private static bool xcMt(object repeaterObject)
    {
      using (BNfR dialog = new BNfR((Repeater)repeaterObject))
      {
        if (AxDialogResult.OK != dialog.cNUw())
        {
          return false;
        }
        ((Repeater)repeaterObject).CreateDataFromWidgets(dialog.hNf8(), dialog.CNf2());
      }
      return true;
    }
    
    public void ConvertToImage(bool svg)
    {
      if (mcud.ecue(this.McTM()))
      {
        this.AcAC();
      }
      this.lcOT();
      TopLevelObjectList selection = this.Selection;
      List<D1wy> t = new List<D1wy>();
      // The first edit in the combined list is built from the whole selection; per-diagram edits
      // follow it.
      t.Add(this.hcMq(selection, true, RetainAnn.All));
      List<D1wy> list = t;
      // Grouping by diagram gives each diagram its own R1tp edit and its own connector list.
      foreach (lVPc<xID2, FI6j> current in DiagramObjectExtensions.GroupByDiagram(selection))
      {
        Mc1u.tk tk = new Mc1u.tk();
        List<D1wy> list2 = new List<D1wy>();
        xID2 xid = current.Key;
        tk.objects = current.Group;
        // Connectors are listed once per diagram before any endpoint changes, so every one is
        // checked against each object.
        List<Connector> list3 = mVap.lVD1<Connector>(mVap.qVk1<Connector>(xid.DiagramObjects));
        tk.newObjects = new List<FI6j>();
        foreach (FI6j diagramObject in tk.objects)
        {
          // Scale is at least 1.0: a content scale of 0.75 gives 1.0, and 2.0 stays 2.0. Each
          // selected object must be a TextRectObject for the cast.
          ImageBox imageBox = ImageBox.qyCj((TextRectObject)(object)diagramObject, svg, Math.Max(((IAppWindow)Client.KLnS()).ContentScale, 1.0));
          tk.newObjects.Add(imageBox);
          list2.Add(this.Pcq9(mVap.yVDZ<ImageBox>(imageBox), xid, diagramObject.yI8y(), default(dAPE), null));
          // The image box takes the replaced object's index in its diagram.
          list2.Add(K1vE.c1vt(xid, imageBox, diagramObject.eI4e()));
          foreach (QIK2 obj in diagramObject.SIJz())
          {
            list2.Add(new FIK3(obj, xid.BaseDiagram, imageBox));
          }
          foreach (Connector connector in list3)
          {
            if (connector.StartObj == diagramObject || connector.EndObj == diagramObject)
            {
              // ConnEdit is built while the connector still points at the original, before either
              // end is reassigned; a connector with both ends on the object gets both moved to the
              // image box.
              ConnEdit connEdit = new ConnEdit(connector, false);
              if (connector.StartObj == diagramObject)
              {
                connector.StartObj = imageBox;
              }
              if (connector.EndObj == diagramObject)
              {
                connector.EndObj = imageBox;
              }
              list2.Add(connEdit);
            }
          }
        }
        // Each diagram captures its own view styles through tk.ffi, and its R1tp edit uses tk.ffj.
        tk.viewToObjectsToStyles = new Dictionary<eOn7, IDictionary<FI6j, zO8b>>();
        QyUL.yyUT(xid, new tVal<eOn7>(tk.ffi), true, false);
        list.Add(new R1tp(xid, new tVal<eOn7>(tk.ffj), list2));
      }
      // All edits are combined and run in a single ycM1 call.
      this.ycM1(CompositeEditExtensions.Combine(list), true);
    }
    
    /// <summary>
    /// Copies every object of source's diagram into target's document, records original-to-copy
    /// pairs in the returned dictionary, shifts the copies by offset and adds them to target's
    /// diagram.
    /// </summary>
    private static Dictionary<FI6j, FI6j> ycMd(object source, dAPE offset, object target, bool internalCopy = false)
    {
      Dictionary<FI6j, FI6j> dictionary = new Dictionary<FI6j, FI6j>();
      List<FI6j> list = mVap.lVD1<FI6j>(((iyqy)source).Diagram.DiagramObjects.dyxi(((RORG)target).FORD(), dictionary, internalCopy));
      if (!offset.IsZero)
      {
        using (List<FI6j>.Enumerator enumerator = list.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            // Each copy is moved with the full copy list passed alongside it.
            enumerator.Current.Move(offset, list, true, true, true);
          }
        }
      }
      ((xID2)target).DiagramObjects.ayxy(list);
      // Only non-internal copies carry the annotation tree fragment across, using the map to match
      // originals with copies.
      if (!internalCopy)
      {
        Mc1u.TVHc.mVHm(target, ((iyqy)source).AnnTreeFrag, dictionary);
      }
      return dictionary;
    }
  }
}
