/*
 * Builds the drawing and move-to-container logic for a grid definition. aGHE creates three E8s
 * objects, each bound to a handler (DGHQ, HGHR or OGHi), and registers the third one on WGb9().
 * qGHe later writes the xGCy() scale into the second object, so aGHE has to run first. OGHi does
 * most of the work for a drawing pass: layer outlines, hot zones, and highlight and sizing
 * feedback, after which it chains into TGHK, uGHu and IGH4. YGHI combines an edit over the
 * original widgets with the insertion of offset copies into a target, and uGHc applies that result
 * through SGpA.
 */
using System;
using System.Collections.Generic;

namespace sQP
{
  public partial class HQ4 : GridDefinitions.GridDefinition
  {
    /// <summary>
    /// Created in aGHE together with cGzA and qGz6; each of the three is bound to its own handler.
    /// </summary>
    private E8s VGzk;
    private E8s cGzA;
    private E8s qGz6;
    /// <summary>
    /// Set by qGHe when Client.JFYe() is true, in place of applying the scale.
    /// </summary>
    private bool pGzs;
    private DrxM.prxs xGzx;
    private FRF.sR1 pGz9;
    /// <summary>
    /// Cleared by eGb7 whenever the held widget becomes null.
    /// </summary>
    public List<Guid> LGzm;
    private irxv.srxh WGzU;
    private BrbP.Jrb4 RGzQ;
    private irxv.srxh AGzL;
    private bool rGzh;
    private BrbP.Jrb4 kGzo;
    private BrbP.Jrb4 KGzK;
    private bool xGzf;
    private readonly List<DrxM.prxs> NGzT;
    private bool cGzZ;
    private bool wGzP;
    private static bool zGzW;
    private readonly List<DrxM.prxs> cGzw;
    private bool oGzM;
    public static readonly xrnm.wrnp OGza;
    private static irxv.srxh EGzH;
    private bool eGzV;
    private bool uGzD;
    private static xrnm.wrnp EGzp;
    private static xrnm.wrnp JGzv;
    internal iBb.LBV JGzX;
    internal readonly o0l.N0j jGzB;
    internal readonly nBk.DBA PGzb;
    internal readonly Qw3.kwG aGzN;
    private kWb.uWV pGz0;
    private readonly X8P gGzC;
    private readonly r8E LGz8;
    public readonly k2w.T2W tGzt;
    internal readonly List<E0G.Q0q> TGzz;
    private s02.u0C eOrr;
    private readonly WeakEvents.WeakEvent<q0u.k06> OOrj;
    private readonly EventHelpers.WeakEvent KOr7;
    private readonly WeakEvents.WeakEvent<C5a.j5B<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>> UOrG;
    private readonly WeakEvents.WeakEvent<C5a.j5B<Quaratia.DocumentModel.Objects.Repeater>> sOrO;
    private readonly EventHelpers.WeakEvent uOr2;
    private readonly EventHelpers.WeakEvent AOrg;
    private readonly WeakEvents.WeakEvent<C5a.j5B<ValueTuple<DrxM.prxs, Quaratia.Platform.GeometryEditType>>> wOrq;
    private readonly EventHelpers.WeakEvent KOrY;
    private readonly EventHelpers.WeakEvent iOrn;
    private bool gOrc;
    private bool mOrI;
    private bool tOrE;
    private bool sOre;
    private bool YOr1;
    private BGc.IGt<FRF.sR1> cOru;
    private BGc.IGt<FRF.sR1> HOrl;
    private readonly Caching.Lru.LruCache<irxv.srxh, object> zOrR;
    private readonly Caching.Lru.LruCache<irxv.srxh, FRF.sR1> EOri;
    private readonly Caching.Lru.LruCache<irxv.srxh, FRF.sR1> DOr3;
    private iej.eew qOrF;
    private readonly BGc.IGt<FRF.sR1> eOrS;
    private readonly List<DrxM.prxs> uOr5;
    private bool NOry;
    private bool UOrJ;
    private bool zOr4;
    private mRL.NRt uOrd;
    private bool iOrk;
    private readonly List<No7.co5> nOrA;
    private readonly HashSet<No7.co5> wOr6;
    private bool POrs;
    private bool SOrx;
    private bool fOr9;
    private bool MOrm;
    private bool XOrU;
    private bool oOrQ;
    private bool kOrL;
    private bool HOrh;
    private bool OOro;
    private bool lOrK;
    private bool FOrf;
    private bool POrT;
    private readonly p9K.U9N YOrZ;

    /// <summary>
    /// Exposes the readonly YOrZ instance. Drawing code enumerates it, counts it through dG0k() and
    /// collects its placed widgets.
    /// </summary>
    public p9K.U9N Selection
    {
        get { return YOrZ; }
    }

    private bool QOrP;
    private bool qOrW;
    private XrKJ.WrKo OOrw;
    private XrKJ.WrKo zOrM;
    private Quaratia.Platform.GridStyle iOra;
    private xrnm.wrnp ROrH;
    private bool VOrV;
    private XrKJ.WrKo yOrD;
    private bool wOrp;
    private XrKJ.WrKo DOrv;
    private bool fOrX;
    private bool EOrB;
    private bool LOrb;
    private bool yOrN;
    private bool IOr0;
    private bool TOrC;
    private XrKJ.WrKo nOr8;
    private XrKJ.WrKo HOrt;
    private double jOrz;
    private bool yOjr;
    public DrxM.prxs jOjj;
    private static double JOj7;
    private bool BOjG;
    private bool qOjO;
    private readonly EventHelpers.WeakEvent yOj2;
    private P09.T0R NOjg;
    private bool UOjq;
    private bool sOjY;
    public bool pOjn;
    private N01.N0c FOjc;
    private r9L.u9t tOjI;
    private bool UOjE;
    private I2H.M2U COje;
    private dC8.FCa jOj1;
    private bool gOju;
    private bool pOjl;
    private bool FOjR;
    private irxv.srxh mOji;
    private irxv.srxh mOj3;
    private irxv.srxh AOjF;
    private irxv.srxh dOjS;
    private bool iOj5;
    private bool gOjy;
    private bool HOjJ;
    private RulerGuides.RulerGuide NOj4;
    private bool AOjd;
    private bool cOjk;
    private DrxM.prxs uOjA;
    private BrbP.Jrb4 ROj6;
    private string AOjs;
    private DrxM.prxs QOjx;
    private DrxM.prxs fOj9;
    private b5T.p5v OOjm;
    private irxv.srxh aOjU;
    internal bool TOjQ;
    private bool lOjL;
    private bool xOjh;
    private bool HOjo;
    internal irxv.srxh dOjK;
    internal irxv.srxh HOjf;
    private irxv.srxh rOjT;
    private Quaratia.Platform.Controls.Capabilities GOjZ;
    private s02.u0C mOjP;
    private irxv.srxh AOjW;
    private irxv.srxh VOjw;
    private s02.u0C rOjM;
    private FRF.sR1 COja;
    private bool lOjH;
    private irxv.srxh YOjV;
    private double mOjD;
    private bool dOjp;
    private Qw3.kwG vOjv;
    private aBX.oBf nOjX;
    private mRL.NRt EOjB;
    private irxv.srxh aOjb;
    private EventHelpers.WeakEvent tOjN;
    private bool NOj0;
    private irxv.srxh sOjC;
    private s02.u0C OOj8;
    private irxv.srxh sOjt;
    private Fcc.NcL NOjz;
    private BGc.IGt<FRF.sR1> vO7r;
    private irxv.srxh MO7j;
    private bool YO77;
    private irxv.srxh nO7G;
    private readonly I2H.M2U hO7O;
    private static readonly double[] MO72;
    private int hO7g;
    private int BO7q;
    private bool RO7Y;
    private int CO7n;
    private bool LO7c;
    private int AO7I;
    private double XO7E;
    private readonly I2H.M2U hO7e;
    private bool lO71;
    private double eO7u;
    private double tO7l;
    private irxv.srxh TO7R;
    private bool aO7i;
    private readonly double[] kO73;
    private List<r9L.u9t.E1z> iO7F;
    private List<r9L.u9t.u1l> xO7S;
    private bool sO75;
    private EventHelpers.WeakEvent gO7y;
    private Quaratia.DocumentModel.Objects.DynamicPanel RO7J;
    private static HQ4 rPg;

    /// <summary>
    /// Applies the full edit in one step: YGHI is called with no layer and index -1, so no reorder
    /// edit is added.
    /// </summary>
    public void uGHc(IEnumerable<FRF.sR1> widgets, mRL.NRt context)
    {
      SGpA(YGHI(widgets, context, null, -1), true);
    }

    public yLB.CompositeEdit YGHI(IEnumerable<FRF.sR1> widgets, mRL.NRt context, Quaratia.DocumentModel.Objects.Layer layer = null, int index = -1)
    {
      var changes = new yLB.CompositeEdit(Array.Empty<CL3.EditBase>());
      // The widgets sequence is read several times below (First, eGDi, dGpm), which is why it is
      // first passed through c2ed and reassigned.
      widgets = FHt.jHD.c2ed<FRF.sR1>(widgets);
      // The source diagram comes only from the first widget, so every widget is treated as
      // belonging to that diagram.
      mRL.NRt sourceDiagram = N9O.N97.hgRl(FHt.jHD.First<FRF.sR1>(widgets)).Diagram;
      var editingState = eGDi(sourceDiagram, widgets, false, out Guid[] ids, true, true);
      var copyMap = new Dictionary<FRF.sR1, FRF.sR1>();
      // The copies come from the editing state's diagram objects, not from the originals. copyMap
      // is filled by Ygng but not read afterwards in this method.
      var copies = FHt.jHD.c2ed<FRF.sR1>(editingState.Diagram.DiagramObjects.Ygng(context.TngZ(), copyMap, true));
      // Only a context that is also an E9l.U9j has a location. Any other context gets the BcjK
      // offset.
      var referenceLocation = (object)context as E9l.U9j;
      irxv.srxh offset;
      if (referenceLocation == null)
        offset = irxv.srxh.BcjK;
      else
        offset = referenceLocation.LocationInDiagram + referenceLocation.OffsetToEditorDiagram(sourceDiagram);
      foreach (var copy in copies)
        copy.MoveAdaptive(-offset, editingState.Diagram.DiagramObjects, context.pFVH().EditAllAdaptive);
      // The edit over the originals (retaining all annotations) and the insertion of the copies
      // into the context are added together, in that order.
      changes.Add(new CL3.EditBase[]
      {
        dGpm(widgets, true, Quaratia.DocumentModel.RetainAnn.All),
        ILU.wLJ.qgtY(copies, context, layer, default(irxv.srxh), null)
      });
      // -1 means no position is requested. Any other index adds an edit that places the copies at
      // that index in the context.
      if (index != -1)
        changes.Add((CL3.EditBase)c1G.D1q.gq2x(context, copies, index));
      return changes;
    }

    /// <summary>
    /// The third handler object is created with false as its fourth argument, unlike the other two,
    /// and it is the one assigned to KYPd.
    /// </summary>
    private void aGHE()
    {
      VGzk = new E8s(this, fraD.xraI.qESJ(188806), new PHd.dHq<object, N7s.v7P>(DGHQ), true, false);
      cGzA = new E8s(this, fraD.xraI.qESJ(17506), new PHd.dHq<object, N7s.v7P>(HGHR), true, false);
      qGz6 = new E8s(this, fraD.xraI.qESJ(188830), new PHd.dHq<object, N7s.v7P>(OGHi), false, false);
      WGb9().KYPd = qGz6;
    }

    /// <summary>
    /// cGzA must already exist, because this method dereferences it unless the early return is
    /// taken.
    /// </summary>
    private void qGHe()
    {
      if (Client.JFYe())
      {
        // The scale update is skipped here and only recorded in pGzs.
        pGzs = true;
        return;
      }

      cGzA.Scale = xGCy();
      qGVy();
    }

    /// <summary>
    /// Builds the render settings used for a drawing pass: it copies this grid's mask flags, the
    /// EGb0() state, oGCf(), the client content scale and xGCy().
    /// </summary>
    internal p9P.e94 dGH1(lrbk.FrbA graphics, bool maskOtherConditions = false)
    {
      var diag = new p9P.e94(graphics, false, false, null);
      diag.MaskHiddenObjects = MaskHiddenObjects;
      diag.JgE2(MaskMasters);
      diag.MaskDynamicPanels = MaskDynamicPanels;
      diag.MaskRepeaters = MaskRepeaters;
      diag.MaskHyperlinks = MaskHyperlinks;
      diag.MaskImageMaps = MaskImageMaps;
      diag.rgEk(EGb0());
      // Passing true for maskOtherConditions makes the value depend on YqR6; otherwise false is
      // passed outright.
      diag.UgEs(maskOtherConditions ? l50.i5Q.YqR6(B7o.O78.Gqyu()) : false);
      diag.fgEm(new DrxM.prxs?(oGCf()));
      diag.WgEL(((s2d.o23)Client.CF3A()).ContentScale);
      diag.EgEK(xGCy());
      diag.IgEw(true);

      return diag;
    }

    /// <summary>
    /// The RGHL call runs before the LGto()/lGt9() checks, so it still happens when the rest of the
    /// drawing is skipped.
    /// </summary>
    private void uGHu(object sender, N7s.v7P e)
    {
      if (MryA.pryg.op_Equality(Diagram, null))
        return;

      var placed = e.OqSN();
      RGHL(placed, false);
      if (LGto() || lGt9())
        return;

      using (eGVt(placed, true))
      {
        if (!yOrN)
          qGVr(placed);

        // Per-selection drawing happens only for 1 to 10 selected items. For example, 11 selected
        // items, or none, skip this loop.
        if (dG0k() > 0 && dG0k() <= 10)
        {
          foreach (var selection in Selection)
          {
            // QOOb may return null for a selected item, in which case nothing is drawn for it.
            var hittable = gGba().QOOb(selection);
            hittable?.Render(placed);
          }
        }
      }
    }

    /// <summary>
    /// Draws two dashed lines that cross at the transformed position of a 3×3 marker at the origin.
    /// The vertical line spans diag.Y to diag.Bottom and the horizontal line spans diag.X to
    /// diag.Right.
    /// </summary>
    private void NGHl(lrbk.FrbA graphics)
    {
      var diag = WGb9().hYZf();
      var marker = new DrxM.prxs(0, 0, 3, 3);
      var geom = lrVk.hrVA.bnXJ(marker.pFWB(), graphics);
      // The graphics state is saved before MFQ1 and restored at the end, so the change made by
      // MFQ1 applies only to these two lines.
      var savedState = graphics.Save();
      graphics.MFQ1();
      var pen = new Rendering.Stroke(XrKJ.WrKo.cnKq(), 1);
      l50.i5Q.NqRS(pen, Quaratia.Platform.LineStyle.MediumDash);
      graphics.dF52(pen, geom.X, diag.Y, geom.X, diag.Bottom);
      graphics.dF52(pen, diag.X, geom.Y, diag.Right, geom.Y);
      graphics.MF5f(savedState);
    }

    [System.Runtime.CompilerServices.SpecialName]
    private List<FRF.sR1> SGBz()
    {
      return WGbh().sO5Z;
    }

    /// <summary>
    /// The diagram state is built with maskOtherConditions true. SGBz's list is passed only when
    /// EGb0() is true, otherwise null.
    /// </summary>
    private void HGHR(object sender, N7s.v7P e)
    {
      if (MryA.pryg.op_Equality(Diagram, null) || CGNU())
        return;

      using (eGVt(e.OqSN(), true))
      {
        var diagramState = dGH1(qGHP(e.OqSN()), true);
        List<FRF.sR1> list;
        if (EGb0())
        {
          list = SGBz();
        }
        else
        {
          list = null;
        }
        TGHC(diagramState, list, false);
      }
    }

    /// <summary>
    /// lGVq runs first, before any other check, and therefore on every call.
    /// </summary>
    private void OGHi(object sender, N7s.v7P e)
    {
      lGVq(e.OqSN());
      // When lGt9() is true, drawing is cut short to the qOef call and the three follow-up
      // handlers. uGHu then returns right after RGHL, for the same lGt9() condition.
      if (lGt9())
      {
        YGbT().qOef();
        TGHK(sender, e);
        uGHu(sender, e);
        IGH4(sender, e);
        return;
      }

      // These early returns also skip the trailing TGHK, uGHu and IGH4 calls at the end of the
      // method.
      if (MryA.pryg.op_Equality(Diagram, null))
        return;
      if (LGto() && !PGtQ())
        return;
      if (CGNU())
        return;

      var surfacePoint = e.OqSN();
      using (eGVt(surfacePoint, true))
      {
        if (!PGCd())
        {
          GGH3(surfacePoint);
        }

        if (!EGb0() && !AGbt())
        {
          foreach (var hotZone in u05.c0F.Visible<s02.u0C>(CGbp().HotZones))
            hotZone.Render(surfacePoint);

          // Hot zones are grouped by integer key, so Visible receives them in ascending key order.
          var sortedDictionary = new SortedDictionary<int, List<s02.u0C>>();
          if (!q0Y.U0i.VOFl(dGCA()))
          {
            uGVn(surfacePoint, sortedDictionary);
            foreach (var visible in u05.c0F.Visible((IDictionary<int, List<s02.u0C>>)sortedDictionary))
              visible.Render(surfacePoint);
          }
          // hGVI gets the same dictionary, which is still empty when VOFl skipped uGVn.
          if (q0Y.U0i.KOFS(dGCA()))
            hGVI(surfacePoint, sortedDictionary);
        }

        YGbT().qOef();
        if (!MG8J() && !EGb0() && !AGbt() && !q0Y.U0i.KOFS(dGCA()) && !Client.nFYp())
        {
          var highlighted = MGbO();
          // Highlight feedback needs a highlighted widget that KGDP rejects with both flags false.
          if (MryA.pryg.op_Inequality(highlighted, null) && !KGDP(highlighted, false, false))
          {
            if (aGzN.FYQh() || MryA.pryg.op_Inequality(NGbj(), null))
              AGHX(surfacePoint, FHt.jHD.B2eT<FRF.sR1>(highlighted));
            // Sizing feedback compares the combined sizing rectangle of the selection with the
            // highlighted widget's bounds shifted by UGtO().
            if (B7o.O78.EqyY() && !B7o.O78.Yqyc() && dG0k() > 0)
              FGHB(surfacePoint, CRj.LogicExtensions.CombinedSizingRect(Selection), highlighted.BoundingRect + UGtO(), true, true);
          }
        }

        LGHv(surfacePoint);

        dGCA().hF8u(this, surfacePoint);
        // When dGCA() is hGCx().KOSd and its NOSj() is hGCx().fOS4, that object also draws at the
        // same point.
        if ((object)dGCA() == (object)hGCx().KOSd && (object)dGCA().NOSj() == (object)hGCx().fOS4)
          hGCx().fOS4.hF8u(this, surfacePoint);

        if (MGta())
          UGV1(surfacePoint, new SortedDictionary<int, List<s02.u0C>>());
      }

      // Same follow-up order as the early lGt9() branch: TGHK, then uGHu, then IGH4.
      TGHK(sender, e);
      uGHu(sender, e);
      IGH4(sender, e);
    }

    [System.Runtime.CompilerServices.SpecialName]
    private FRF.sR1 NGbj() => pGz9;

    [System.Runtime.CompilerServices.SpecialName]
    public void eGb7(FRF.sR1 widget)
    {
      // The previous widget, if it is a DynamicPanel, has its preview override cleared before it
      // is replaced.
      var panel = (object)pGz9 as Quaratia.DocumentModel.Objects.DynamicPanel;
      if (panel != null)
        panel.PreviewSelectionDiagramOverride = null;

      // While MGta() holds, a widget other than yGtZ() is kept only if D21i finds yGtZ() among the
      // DynamicPanel results of its IgO4(). Otherwise the widget becomes null.
      if (MGta() && MryA.pryg.op_Inequality(widget, null) && MryA.pryg.op_Inequality(widget, yGtZ()))
      {
        if (!FHt.jHD.D21i<Quaratia.DocumentModel.Objects.DynamicPanel>(widget.IgO4(), yGtZ()))
          widget = null;
      }

      pGz9 = widget;
      if (MryA.pryg.op_Equality(pGz9, null))
        LGzm = null;

      // qGVy runs on every assignment, including a null one.
      qGVy();
    }

    /// <summary>
    /// The widget stored through eGb7 takes priority. Otherwise the result comes from cGD1 on
    /// eGtk().
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    private FRF.sR1 MGbO()
    {
      if (MryA.pryg.op_Inequality(NGbj(), null))
        return NGbj();

      return cGD1(eGtk());
    }

    /// <summary>
    /// Outlines each layer found among the placed selected widgets before PGHS draws those widgets,
    /// so the widgets are drawn over the outlines.
    /// </summary>
    private void GGH3(lrbk.FrbA graphics)
    {
      var placed = FHt.jHD.c2ed<FRF.sR1>(CRj.LogicExtensions.Placed(Selection));
      foreach (var layer in FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Layer>(placed))
      {
        mGHF(graphics, layer, false);
      }
      PGHS(graphics, placed, false);
    }

    private void mGHF(lrbk.FrbA graphics, Quaratia.DocumentModel.Objects.Layer layer, bool highlighted = false)
    {
      var diag = layer.lgOE();
      var screenBounds = lrVk.hrVA.VnXy(diag.pFWB(), graphics);
      // The screen rectangle from wcj8(false) has 0.5 subtracted from it before it is cast to the
      // outline type.
      var outline = (zrxP.Erx4)(screenBounds.wcj8(false) - 0.5);
      using (eGVt(graphics, false))
      {
        XrKJ.WrKo color;
        // A layer that fails ogGT() but has ForceVisible gets the light component colour blended
        // 0.25 toward unfx(). Every other layer uses the faded colour.
        if (!layer.ogGT() && layer.ForceVisible)
        {
          color = hOX.TOf.Uqam().ComponentLightColor.unQJ(XrKJ.WrKo.unfx(), 0.25);
        }
        else
        {
          color = hOX.TOf.Uqam().ComponentFadedColor;
        }
        var pen = new Rendering.Stroke(color, highlighted ? 1.5 : 1);
        // The first corner is repeated as the fifth point, and the path is also closed, so the
        // outline forms a full loop.
        var surface = new ShapeGeometry.ShapePath(new irxv.srxh[]
        {
          outline.OFWM(),
          outline.lFWF(),
          outline.YFWe(),
          outline.GFWh(),
          outline.OFWM()
        });
        surface.ClosePath();
        graphics.yF5q(pen, surface);
      }
    }
  }
}
