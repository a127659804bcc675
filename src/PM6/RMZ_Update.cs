using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Saving;
using Quaratia.DocumentModel;
using Point = System.Drawing.Point;

namespace PM6
{
  public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList, cSr.IDiagramEditor
  {
    /// <summary>
    /// The setter first removes the three handlers from the old client and only then stores the new
    /// one, so a replaced client keeps none of this editor's handlers.
    /// </summary>
    public hdw.Xdn Client
    {
      get { return KytM; }
      private set
      {
        if (KytM != null)
        {
          KytM.PCAU().V092(YMnw);
          KytM.PCAU().l09e(LMSz);
          KytM.VCAy().PTv3(NMSL);
        }
        KytM = value;
        if (KytM != null)
        {
          KytM.PCAU().X09V(YMnw);
          KytM.PCAU().o095(LMSz);
          KytM.VCAy().jTvk(NMSL);
        }
      }
    }

    /// <summary>
    /// Replays deferred work in a fixed order and clears each flag once its step has run.
    /// UpdateEditors, vMSA and aMSj set these flags when Client.XCQZ() is true.
    /// </summary>
    public void YMSX()
    {
      if (Dywu)
      {
        sMcc();
        Dywu = false;
      }

      yywH.syUq(!vyw1);

      // A full GMNj refresh makes the per-item queues eywG and byw3 unneeded, so both are dropped
      // without being processed.
      if (vyw1)
      {
        GMNj(sywK);
        vyw1 = false;
        sywK = false;
        eywG.Clear();
        byw3.Clear();
        Pywk = false;
      }
      else if (Wgh.zgc.PTqx(eywG))
      {
        foreach (var item in eywG)
          bMNz(item);
        eywG.Clear();
      }

      // Pywk asks for a single oMNX(null) in place of one call for each queued item.
      if (Pywk)
        oMNX(null);
      else
        foreach (var item in byw3)
          oMNX(item);
      byw3.Clear();
      Pywk = false;

      if (vytv)
      {
        vMSA();
        vytv = false;
      }

      if (mywi)
      {
        aMN4();
        mywi = false;
      }

      if (pywE)
      {
        LMSM();
        pywE = false;
      }

      // When eyts and tyt0 are both set, only aMSj runs and tyt0 is cleared without a call to
      // UpdateEditors.
      if (eyts)
      {
        aMSj(EventArgs.Empty);
        eyts = false;
        tyt0 = false;
      }
      else if (tyt0)
      {
        UpdateEditors();
        tyt0 = false;
      }

      if (myhe)
      {
        NM6C();
        myhe = false;
      }
    }

    public void UpdateEditors()
    {
      // While XCQZ() is true (undo or freeze under way), the request is only recorded in tyt0; YMSX retries it
      // later.
      if (Client.XCQZ())
      {
        tyt0 = true;
        return;
      }

      Client.DCA6().UpdateEditors.Fire();
    }

    public void vMSA()
    {
      if (Client.XCQZ())
      {
        vytv = true;
        return;
      }
      pyw8.Invalidate(false, false);
      uywo.Invalidate(false, false);
    }

    public void aMSj(EventArgs a)
    {
      if (Client.XCQZ())
      {
        eyts = true;
        return;
      }

      using (HMUy())
      {
        // With an empty selection, the layer comes from GetActiveLayer and the diagram from GetActiveDiagram instead of
        // from the selection.
        Layer selectedLayer = !Selection.IsEmpty() ? LJz.DiagramObjectExtensions.CommonLayer(Selection) : GetActiveLayer();
        // The diagram is taken from the selection only when the selection is not empty and lMzk()
        // is false.
        pJE.tJh d = !Selection.IsEmpty() && !lMzk() ? LJz.DiagramObjectExtensions.CommonDiagram(Selection) : GetActiveDiagram();
        eM6m(d, selectedLayer);

        // qMnf runs only when QytN is false and the current mode cMjt() is the shape mode.
        if (!QytN && jSk.DiagramModeExtMethods.Shape(cMjt()))
          qMnf();

        mMpG().hoverObject = null;

        pMSf(false);

        // rywS is raised last, with the caller's own arguments, after the active layer and diagram
        // are settled.
        rywS.Raise(this, a);
      }
    }

    private void NMSL(object a, EventArgs b)
    {
      SelectOnlyObject(null, false, true);
    }

    /// <summary>
    /// Subscribes PMnt to the adaptive view (views and view set) changes of the newly loaded model;
    /// YMnw removes the same handlers.
    /// </summary>
    private void LMSz(object a, S2p.ValueEventArgs<DocumentChangeAction> b)
    {
      // LMSz and YMnw form an add/remove pair. The Client setter hooks both of them, and both do
      // nothing when rCA5() is null.
      if (Client.rCA5() != null)
      {
        Client.rCA5().XmvP(new EventHandler<u2I.d25<int>>(PMnt));
        Client.rCA5().LmvO(new EventHandler<u2I.d25<int>>(PMnt));
      }
    }

    private void YMnw(object a, S2p.ValueEventArgs<DocumentChangeAction> b)
    {
      if (Client.rCA5() != null)
      {
        Client.rCA5().hmvk(new EventHandler<u2I.d25<int>>(PMnt));
        Client.rCA5().EmvR(new EventHandler<u2I.d25<int>>(PMnt));
      }
    }

    /// <summary>
    /// A direct cast, so a Diagram whose qCEh() result is not a yFn.SFf throws
    /// InvalidCastException.
    /// </summary>
    public yFn.SFf CMpU() { return (yFn.SFf)Diagram.qCEh(); }
    public pJE.tJh hMp6() { return CMpU().Diagram; }
    private gmu.Cmq EMpp() { return Client.rCA5().bm09(); }
    internal Jm8.Pma wMpA() { return Client.rCA5().CurrentAdaptiveView; }

    /// <summary>
    /// Does nothing without a diagram. Otherwise, inside the Client.OR8 scope, it updates with the
    /// current adaptive view, refreshes, and reselects only the placed part of the selection.
    /// </summary>
    private void PMnt(object a, EventArgs b)
    {
      if (Diagram == null)
        return;

      using (Client.OR8(false, null))
      {
        hMp6().Update(new Qwt.awv(wMpA(), Diagram, true, false, false, FMzQ(), false, false));

        this.AMpW().XykR();
        kMpJ().XyTX();
        this.GMNj(true);

        SelectOnly(LJz.DiagramObjectExtensions.Placed(Selection), false, true);
      }
    }

    public pJE.tJh Diagram
    {
      get { return jytm; }
      set
      {
        // WMnM runs while jytm still holds the old diagram, so its teardown reaches the old
        // diagram's selection and handlers; WMnM resets the cMXs flag when it ends.
        cMXs(true);
        using (HMUy())
        {
          if (Diagram != null)
          {
            Diagram.F0wp(false);
            // DMnJ is removed before the switch, so the old diagram can no longer clear this
            // editor's Diagram.
            Diagram.V0t3(DMnJ);
          }

          RepeaterFunctions.AllowEveryCache(value, true);

          WMnM();
          jytm = value;
          kMpJ().Hy0T();
          bMpi().SyTZ();
          if (Diagram != null)
          {
            Diagram.F0wp(true);
            Diagram.B0tk(DMnJ);
            kMnm();
            oMno();
            // Every visible Screenshot in the flattened object tree of the new diagram has its
            // image state invalidated.
            foreach (var sc in LJz.DiagramObjectExtensions.Visible(LJz.DiagramObjectExtensions.FlattenObjects(jytm.DiagramObjects, false, true, true, true, false, false, null)).OfType<Screenshot>())
              sc.InvalidateImageState();
          }
          sMcc();
          this.GMNj(true);
          this.OMnq();
        }

        NM6C();
      }
    }

    public IEnumerable<YJv.oJ2> DiagramObjects
    {
      get
      {
        if (Diagram == null)
          return Enumerable.Empty<YJv.oJ2>();

        IEnumerable<YJv.oJ2> objects;
        // An open container widget with wMAo() true takes precedence, then the FMzQ() panel mode,
        // and then the plain diagram.
        if (GetOpenContainerWidget() != null && wMAo())
          objects = GetActiveDiagram().DiagramObjects;
        else if (FMzQ())
          objects = this.zMzx().PanelDiagrams.SelectMany(p => p.DiagramObjects);
        else
          objects = Diagram.DiagramObjects;

        // Objects of the open edit containers are walked into through XMnh.
        return XMnh(objects, GetOpenEditContainers());
      }
    }

    private IEnumerable<YJv.oJ2> XMnh(IEnumerable<YJv.oJ2> diagramObjects, IEnumerable<Quaratia.DocumentModel.Objects.IEditContainer> activeContainers)
    {
      RMZ.sv result = new RMZ.sv(-2);
      result.ffo = this;
      result.ffm = diagramObjects;
      result.ffn = activeContainers;
      return result;
    }

    /// <summary>
    /// Chooses its source in the same order as DiagramObjects, but reads L0wy or the DynamicPanel
    /// items and does not walk into edit containers.
    /// </summary>
    public IEnumerable<YJv.oJ2> mMpz()
    {
      if(Diagram == null)
      {
        return Enumerable.Empty<YJv.oJ2>();
      }
      if (GetOpenContainerWidget() != null && wMAo())
      {
        return GetActiveDiagram().L0wy();
      }

      if (FMzQ())
        return Wgh.zgc.WTqS<DynamicPanel>(zMzx());

      return Diagram.L0wy();
    }

    public IEnumerable<YJv.oJ2> dMXt()
    {
      return Diagram.p0tW();
    }

    private IEnumerable<YJv.oJ2> WMXM()
    {
      // Top-level objects of the active layer come from the active diagram when there is one, and
      // from DiagramObjects otherwise.
      return GetActiveDiagram() != null ? LJz.DiagramObjectExtensions.TopLevelObjects(GetActiveDiagram().DiagramObjects, GetActiveLayer(), false) : LJz.DiagramObjectExtensions.TopLevelObjects(DiagramObjects, GetActiveLayer(), false);
    }

    public bool fMXv() { return fytW; }

    public void cMXs(bool a) { fytW = a; }

    private void WMnM()
    {
      // cMXs stays true while the reset runs and is set back to false at the end. The steps for
      // the old diagram run only when one is set.
      cMXs(true);
      if (Diagram != null)
      {
        EndEdit(true);
        FinishDrag();
        ClearSelection(false, false);
        pMp3().ClearControllers();
        PMnW();
        eM6m(null, null);
      }
      cMjs(global::Geometry.Vector2D.Zero);
      GMNj(false);
      SywF.IynW();
      zywx = null;
      pMSf(true);
      cMXs(false);
    }

    public void iMny()
    {
      Pyh8 = global::Geometry.Vector2D.NaN;
      pMSf(true);
      this.GMNj(true);
      // Pyh8 holds lWM1 only while pMSf and GMNj run, then takes the negated value of GetContainerPaddingOffset.
      Pyh8 = -GetContainerPaddingOffset();
    }

    private List<Vp0.Gpt> UMXW() { return wytB; }

    public void QMnT(Vp0.Gpt a)
    {
      UMXW().Add(a);
    }

    /// <summary>
    /// While uytu is true, the item is recorded in sytJ and not removed. This keeps the list
    /// unchanged while SMns enumerates it, because changing a List during foreach throws.
    /// </summary>
    public void SMn0(Vp0.Gpt a)
    {
      if (!uytu)
        UMXW().Remove(a);
      else
        sytJ.Add(a);
    }

    public bool WMnv(Vp0.Gpt a)
    {
      return UMXW().Contains(a);
    }

    public void SMns()
    {
      using (Disposables.DisposableAction.Guard(SetSuppressed, uytu))
      {
        // DCDF is called only on items that were not marked for removal in sytJ. Both collections
        // are emptied afterwards.
        foreach (Vp0.Gpt lh in UMXW())
        {
          if (!sytJ.Contains(lh))
            lh.DCDF();
        }
        UMXW().Clear();
      }
      sytJ.Clear();
    }

    /// <summary>
    /// kMnm and PMnW form a pair: the first registers FMNM and yywH on the new diagram in the
    /// setter, the second unregisters them from the old diagram in WMnM.
    /// </summary>
    private void kMnm()
    {
      yywH.fyUM(Diagram);
      Diagram.PageFragment.Q0ii(FMNM);
    }

    private void PMnW()
    {
      yywH.XyUy(Diagram, false);
      Diagram.PageFragment.J0ig(FMNM);
    }
  }
}
