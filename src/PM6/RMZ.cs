/*
 * Renders and edits a diagram on a canvas made of stacked drawing layers. The constructor copies
 * display and grid preferences into fields and creates event sources, caches and timers. LMce then
 * builds three lWy layers, each wired to a paint callback (TMNs, xMcU, xMcY). xMcY is the main
 * pass: it draws layer outlines and selection highlights, hot zones, hover feedback and the active
 * tool, then runs the dMNJ, iMcS and YMcL passes. A pinned object (myw4), together with the
 * reference chain in rywO, changes how hover and connector highlights are drawn. mMc5 copies
 * objects into another diagram and collects the resulting edits into one undo group.
 */
using System;
using System.Collections.Generic;

namespace PM6 {
  public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList {
    /// <summary>
    /// The three layers made in LMce; zywW and gywB are created displayable, and iywJ is not
    /// displayable and is handed to the host's fsfM.
    /// </summary>
    private lWy zywW;
    private lWy gywB;
    private lWy iywJ;
    /// <summary>
    /// Set by sMcc in place of rescaling gywB and calling XMNA, when Client.cCQu() is true at that
    /// moment.
    /// </summary>
    private bool Dywu = false;
    private gxqi.Qxqy bywq;
    /// <summary>
    /// Pinned object, read through NMr7 and written only through QMro, which filters the value and
    /// clears rywO when it becomes null.
    /// </summary>
    private YJv.oJ2 myw4 = null;
    /// <summary>
    /// Chain of reference-object ids, walked in order by xMcp to add up the offset of a nested
    /// diagram; null whenever myw4 is null after QMro.
    /// </summary>
    public System.Collections.Generic.List<System.Guid> rywO = null;
    private global::Geometry.Vector2D aywR;
    private ox7b.IImage zywx;
    private global::Geometry.Vector2D Tywa;
    private bool mywi;
    private ox7b.IImage hywg;
    private ox7b.IImage iywP;
    private bool Pywk;
    private readonly System.Collections.Generic.List<gxqi.Qxqy> byw3;
    private bool vyw1;
    private bool sywK;
    private static bool gywQ;
    private readonly System.Collections.Generic.List<gxqi.Qxqy> eywG;
    private bool pywE;
    /// <summary>
    /// Canvas size passed to every lWy layer; set in the static constructor before xMrS runs.
    /// </summary>
    public static readonly global::Quaratia.SizeD BywI;
    private static global::Geometry.Vector2D tywl;
    private bool hywZ;
    private bool WywC;
    private static global::Quaratia.SizeD Bywb;
    private static global::Quaratia.SizeD qywD;
    internal cK7.pKQ Oyw7;
    internal readonly kSm.JSw uywo;
    internal readonly kKT.rKG pyw8;
    internal readonly GnV.JnP mywd;
    private wfu.Ofq uyw9;
    private readonly gWb yywH;
    private readonly WW6 SywF;
    public readonly GOm.vOw SywV;
    internal readonly System.Collections.Generic.List<cSr.DiagramMode> oyw2;
    private LSO.Zone Yywf;
    private readonly global::Events.WeakEvent<mS1.DiagramObjectEventArgs> Ryw5;
    private readonly rVz.qVm qywe;
    private readonly global::Events.WeakEvent<S2p.ValueEventArgs<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>> oywc;
    private readonly global::Events.WeakEvent<S2p.ValueEventArgs<Quaratia.DocumentModel.Objects.Repeater>> jywN;
    private readonly rVz.qVm rywS;
    private readonly rVz.qVm Eywn;
    private readonly global::Events.WeakEvent<S2p.ValueEventArgs<System.ValueTuple<gxqi.Qxqy, Quaratia.Platform.GeometryEditType>>> TywU;
    private readonly rVz.qVm OywY;
    private readonly rVz.qVm ryw6;
    private bool Eywr;
    private bool fywp;
    private bool vywX;
    private bool kywA;
    private bool Wywj;
    private Jr9.brh<YJv.oJ2> UywL;
    private Jr9.brh<YJv.oJ2> hywz;
    /// <summary>
    /// These three caches are each created with a capacity argument of 1000 and no further options.
    /// </summary>
    private readonly Rln.bl0<global::Geometry.Vector2D, object> Lytw;
    private readonly Rln.bl0<global::Geometry.Vector2D, YJv.oJ2> nytt;
    private readonly Rln.bl0<global::Geometry.Vector2D, YJv.oJ2> Hyth;
    private hdw.Xdn KytM;
    private readonly Jr9.brh<YJv.oJ2> Kyty;
    private readonly System.Collections.Generic.List<gxqi.Qxqy> yytT;
    private bool tyt0;
    private bool vytv;
    private bool eyts;
    private pJE.tJh jytm;
    private bool fytW;
    private readonly System.Collections.Generic.List<Vp0.Gpt> wytB;
    private readonly System.Collections.Generic.HashSet<Vp0.Gpt> sytJ;
    private bool uytu;
    private bool Pytq;
    private bool byt4;
    private bool qytO;
    private bool pytR;
    private bool eytx;
    private bool Syta;
    private bool Tyti;
    private bool mytg;
    private bool PytP;
    private bool zytk;
    private bool uyt3;
    private readonly hF7.SameContainerObjectList cyt1;
    private bool uytK;
    private bool wytQ;
    private nxAg.NxAU MytG;
    private nxAg.NxAU EytE;
    private Quaratia.Platform.GridStyle kytI;
    private global::Quaratia.SizeD Mytl;
    private bool MytZ;
    private nxAg.NxAU vytC;
    private bool zytb;
    private nxAg.NxAU oytD;
    private bool xyt7;
    private bool Lyto;
    private bool Fyt8;
    private bool bytd;
    private bool Xyt9;
    private bool LytH;
    private nxAg.NxAU mytF;
    private nxAg.NxAU aytV;
    private double Dyt2;
    private bool Iytf;
    public gxqi.Qxqy Fyt5;
    private static double Ayte;
    private bool oytc;
    private bool QytN;
    private readonly rVz.qVm FytS;
    private uSF.InteractionState Cytn;
    private bool eytU;
    private bool mytY;
    public bool lyt6;
    private HSE.EditorTools Fytr;
    private global::Quaratia.Events.SnapEvaluation aytp;
    private bool BytX;
    private LO1.jO5 NytA;
    private g0X.r0p Mytj;
    private bool JytL;
    private bool kytz;
    private bool lyhw;
    private global::Geometry.Vector2D jyht;
    private global::Geometry.Vector2D qyhh;
    private global::Geometry.Vector2D myhM;
    private global::Geometry.Vector2D jyhy;
    private bool JyhT;
    private bool Vyh0;
    private bool Lyhv;
    private TYi.RulerGuide Dyhs;
    private bool iyhm;
    private bool fyhW;
    private gxqi.Qxqy DyhB;
    private ox7b.IImage RyhJ;
    private string Yyhu;
    private gxqi.Qxqy Syhq;
    private gxqi.Qxqy Lyh4;
    private I2Z.b24 ayhO;
    private global::Geometry.Vector2D YyhR;
    internal bool Eyhx;
    private bool Uyha;
    private bool Tyhi;
    private bool Uyhg;
    internal global::Geometry.Vector2D eyhP;
    internal global::Geometry.Vector2D syhk;
    private global::Geometry.Vector2D Hyh3;
    private Quaratia.Platform.Controls.Capabilities vyh1;
    private LSO.Zone DyhK;
    private global::Geometry.Vector2D dyhQ;
    private global::Geometry.Vector2D zyhG;
    private LSO.Zone cyhE;
    private YJv.oJ2 qyhI;
    private bool jyhl;
    private global::Geometry.Vector2D lyhZ;
    private double ByhC;
    private bool lyhb;
    private GnV.JnP YyhD;
    private TextEditProxies.TextEditProxy Fyh7;
    private pJE.tJh Pyho;
    private global::Geometry.Vector2D Pyh8;
    private rVz.qVm Qyhd;
    private bool uyh9;
    private global::Geometry.Vector2D GyhH;
    private LSO.Zone myhF;
    private global::Geometry.Vector2D kyhV;
    private ch9.ConnectorStateEdit yyh2;
    private Jr9.brh<YJv.oJ2> Oyhf;
    private global::Geometry.Vector2D Dyh5;
    private bool myhe;
    private global::Geometry.Vector2D oyhc;
    private readonly LO1.jO5 OyhN;
    /// <summary>
    /// Twelve non-decreasing step values filled in by the static constructor.
    /// </summary>
    private static readonly double[] EyhS;
    private int xyhn;
    private int oyhU;
    private bool EyhY;
    private int xyh6;
    private bool Eyhr;
    private int qyhp;
    private double QyhX;
    private readonly LO1.jO5 jyhA;
    private bool Lyhj;
    private double ryhL;
    private double cyhz;
    private global::Geometry.Vector2D cyMw;
    private bool pyMt;
    /// <summary>
    /// Ten zoom factors, kept in ascending order.
    /// </summary>
    private readonly double[] nyMh;
    private System.Collections.Generic.List<global::Quaratia.Events.SnapEvaluation.VerticalGuide> eyMM;
    private System.Collections.Generic.List<global::Quaratia.Events.SnapEvaluation.HorizontalGuide> XyMy;
    private bool ayMT;
    private readonly global::Events.WeakEvent<S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>> xyM0;
    private rVz.qVm uyMv;
    private Quaratia.DocumentModel.Objects.DynamicPanel RyMs;
    private static RMZ ATM;
    /// <summary>
    /// Builds the combined edit with mMc5, using no layer and index -1, and hands it to mMUh with
    /// true.
    /// </summary>
    public void kMcf(System.Collections.Generic.IEnumerable<YJv.oJ2> objects, pJE.tJh targetDiagram) {
      mMUh(mMc5(objects, targetDiagram), true);
    }
    /// <summary>
    /// Returns the edits without applying them, so the caller decides when they run. The source
    /// diagram is read from the first object only, so every object is expected to belong to that
    /// same diagram.
    /// </summary>
    public gcD.wce mMc5(System.Collections.Generic.IEnumerable<YJv.oJ2> objects, pJE.tJh targetDiagram, Quaratia.DocumentModel.Objects.Layer layer = null, int index = -1) {
      var undoGroup = new gcD.wce(new global::MelsaVanLib.Edits.CommandEditBase[0]);
      objects = Wgh.zgc.ITqD<YJv.oJ2>(objects);
      pJE.tJh sourceDiagram = RFO.SF0.X0xG(Wgh.zgc.First<YJv.oJ2>(objects)).Diagram;

      // JMS6 produces a copy of the objects within the source diagram. Its returned ids are not
      // used further in this method.
      gYu.LYq copy = JMS6(sourceDiagram, objects, false, out System.Guid[] copiedIds, true, true);
      var cloneMap = new System.Collections.Generic.Dictionary<YJv.oJ2, YJv.oJ2>();
      // The copy's objects are cloned into the target through M0Wx, which fills cloneMap with
      // original-to-clone pairs.
      System.Collections.Generic.List<YJv.oJ2> pastedObjects = Wgh.zgc.ITqD<YJv.oJ2>(copy.Diagram.DiagramObjects.M0Wx(targetDiagram.Vmsi(), cloneMap, true));
      var targetOwner = targetDiagram as OYs.oFz;
      // The offset is zero unless the target is an OYs.oFz. In that case it is E0gT() plus the
      // target's offset to the source diagram. Each clone is then moved by the negated offset, so
      // an offset of (100, 50) shifts every pasted object by (-100, -50).
      global::Geometry.Vector2D offset = targetOwner == null ? global::Geometry.Vector2D.Zero : targetOwner.E0gT() + targetOwner.OffsetToEditorDiagram(sourceDiagram);
      System.Collections.Generic.List<YJv.oJ2>.Enumerator pastedEnumerator = pastedObjects.GetEnumerator();
      try {
        while (pastedEnumerator.MoveNext()) {
          pastedEnumerator.Current.MoveAdaptive(-offset, copy.Diagram.DiagramObjects, targetDiagram.uCEn().EditAllAdaptive);
        }
      } finally {
        pastedEnumerator.Dispose();
      }

      // The fMUv edit on the originals (retaining all annotations) is added before the U0zG edit
      // built from the clones, target diagram and layer, so undoing reverses them in the opposite
      // order.
      undoGroup.Add(new global::MelsaVanLib.Edits.CommandEditBase[] { fMUv(objects, true, Quaratia.DocumentModel.RetainAnn.All), Qc5.tcg.U0zG(pastedObjects, targetDiagram, layer) });

      // An index of -1 means no ordering edit. Any other value adds a vv0n edit that positions the
      // clones at that index in the target.
      if (index != -1) {
        undoGroup.Add(wEP.uEl.vv0n(targetDiagram, pastedObjects, index));
      }
      return undoGroup;
    }
    /// <summary>
    /// Creates the three layers and their paint callbacks: zywW paints through TMNs, gywB through
    /// xMcU and iywJ through xMcY. It must run once the host returned by OMpT exists, because every
    /// lWy passes that host to its base.
    /// </summary>
    private void LMce() {
      this.zywW = new RMZ.lWy(this, wxDc.FxDB.bJku(189156), new Hg3.agl<object, rvy.pvb>(this.TMNs), true, false);
      this.gywB = new RMZ.lWy(this, wxDc.FxDB.bJku(17506), new Hg3.agl<object, rvy.pvb>(this.xMcU), true, false);
      this.iywJ = new RMZ.lWy(this, wxDc.FxDB.bJku(189180), new Hg3.agl<object, rvy.pvb>(this.xMcY), false, false);
      this.OMpT().fsfM = this.iywJ;
    }
    /// <summary>
    /// Either rescales the gywB layer to BMAA() and calls XMNA right away, or, while Client.cCQu()
    /// holds, only records the request in Dywu.
    /// </summary>
    private void sMcc() {
      if (!Client.cCQu()) {
        this.gywB.Scale = this.BMAA();
        this.XMNA();
      } else {
        this.Dywu = true;
      }
    }
    /// <summary>
    /// Builds render options from the editor's current mask flags, option A, view rectangle aMjO(),
    /// the client content scale and the BMAA() scale. The OS-dependent preference from OvxN is
    /// consulted only when applyPreference is true and is otherwise false. v0uX is always set to
    /// true.
    /// </summary>
    internal global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext NMcN(Ix7j.jx7C context, bool applyPreference = false) {
      var options = new global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext(context, false, false, null);
      options.MaskHiddenObjects = this.MaskHiddenObjects;
      options.N0uR(this.MaskMasters);
      options.MaskDynamicPanels = this.MaskDynamicPanels;
      options.MaskRepeaters = this.MaskRepeaters;
      options.MaskHyperlinks = this.MaskHyperlinks;
      options.MaskImageMaps = this.MaskImageMaps;
      options.u0ud(this.GetOptionA());
      bool preference = applyPreference ? G2e.a2K.OvxN(AppRuntime.AppHost.OperatingSystem) : false;
      options.v0uF(preference);
      options.T0uf(new System.Nullable<gxqi.Qxqy>(this.aMjO()));
      options.G0uc(((EO3.kOV)Client.RCAD()).ContentScale);
      options.B0un(this.BMAA());
      options.v0uX(true);
      return options;
    }
    /// <summary>
    /// Draws the overlays that sit in front of the diagram. EMNm runs before the hMzO/mMzW early
    /// return, so it still runs in those modes; only the work inside the context scope is skipped.
    /// </summary>
    private void iMcS(object sender, rvy.pvb args) {
      if (this.Diagram == null) {
        return;
      }
      Ix7j.jx7C context = args.uvkq();
      this.EMNm(context, false);
      if (this.hMzO() || this.mMzW()) {
        return;
      }
      System.IDisposable scope = this.EnterContext(context, true);
      try {
        // vMND runs here only when the RenderGuidesInBack preference copied into bytd is off.
        if (!this.bytd) {
          this.vMND(context);
        }
        // Adorners are drawn only for 1 to 10 selected objects: with 11 selected, none is drawn.
        // An object for which oyTd returns null is skipped.
        if (this.SelectionCount() > 0 && this.SelectionCount() <= 10) {
          var selectionEnumerator = this.Selection.GetEnumerator();
          try {
            while (selectionEnumerator.MoveNext()) {
              var selected = selectionEnumerator.Current;
              pMg.WMU.RWS adorner = this.bMpi().oyTd(selected);
              adorner?.Render(context);
            }
          } finally {
            selectionEnumerator?.Dispose();
          }
        }
      } finally {
        scope?.Dispose();
      }
    }
    /// <summary>
    /// Draws two medium-dash lines through the transformed origin: a vertical one at origin.X
    /// spanning the view's height, and a horizontal one at origin.Y spanning its width. The context
    /// state is saved first and restored at the end.
    /// </summary>
    private void qMcn(Ix7j.jx7C context) {
      gxqi.Qxqy viewBounds = this.OMpT().ss2q();
      gxqi.Qxqy origin = exQj.dxQC.wmrv(new gxqi.Qxqy(0.0, 0.0, 3.0, 3.0).RCh7(), context);
      Qx74.Nx7L state = context.Save();
      context.jCyk();
      global::Strokes.StrokePen pen = new global::Strokes.StrokePen(nxAg.NxAU.Nm9c(), 1.0);
      G2e.a2K.bvxH(pen, Quaratia.Platform.LineStyle.MediumDash);
      context.oCyy(pen, origin.X, viewBounds.Y, origin.X, viewBounds.Y + viewBounds.Height);
      context.oCyy(pen, viewBounds.X, origin.Y, viewBounds.Right, origin.Y);
      context.kCyG(state);
    }
    /// <summary>
    /// Paint callback of gywB. It skips drawing when there is no diagram or fMXv() is true.
    /// Otherwise it renders with the preference-aware options, passing AMpW().OykG only when option
    /// A is on and AMpW().Aykg() is false.
    /// </summary>
    private void xMcU(object sender, rvy.pvb args) {
      if (this.Diagram != null && !this.fMXv()) {
        var scope = this.EnterContext(args.uvkq(), true);
        try {
          this.vMNl(this.NMcN(this.FMNO(args.uvkq()), true), this.GetOptionA() && !this.AMpW().Aykg() ? this.AMpW().OykG : null, false);
        } finally {
          scope?.Dispose();
        }
      }
    }
    /// <summary>
    /// Paint callback of iywJ. In mMzW mode the editor's own drawing is skipped, and only the
    /// navigator update and the dMNJ, iMcS and YMcL passes run. Otherwise everything requires a
    /// diagram, fMXv() false, and either hMzO() false or NMzu() true. If that fails, the three
    /// passes at the end do not run either.
    /// </summary>
    private void xMcY(object sender, rvy.pvb args) {
      this.JMNF(args.uvkq());
      if (this.mMzW()) {
        this.LMpq().UpdateNavigator();
        this.dMNJ(sender, args);
        this.iMcS(sender, args);
        this.YMcL(sender, args);
        return;
      }
      if (this.Diagram != null && (!this.hMzO() || this.NMzu()) && !this.fMXv()) {
        Ix7j.jx7C context = args.uvkq();
        var scope = this.EnterContext(context, true);
        try {
          // Layer outlines and selection highlights come first, so later zones, hover feedback and
          // tool output paint over them.
          if (!this.JMAz()) {
            this.EMc6(context);
          }
          // Hot zones and layered zones are drawn only when options A and B are both off.
          if (!this.GetOptionA()) {
            if (!this.GetOptionB()) {
              var hotZoneEnumerator = GS2.ZoneExtensions.Visible<LSO.Zone>(this.pMp3().HotZones).GetEnumerator();
              try {
                while (hotZoneEnumerator.MoveNext()) {
                  hotZoneEnumerator.Current.Render(context);
                }
              } finally {
                hotZoneEnumerator?.Dispose();
              }
              // Shared by OMN2, which fills it, and JMN5. When pygw is true, OMN2 is skipped and
              // JMN5 receives the dictionary empty. Its sorted int keys give the zone groups in
              // ascending key order.
              var layeredZones = new System.Collections.Generic.SortedDictionary<int, System.Collections.Generic.List<LSO.Zone>>();
              if (!jSk.DiagramModeExtMethods.pygw(this.cMjt())) {
                this.OMN2(context, layeredZones);
                var layeredZoneEnumerator = GS2.ZoneExtensions.Visible((System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<LSO.Zone>>)layeredZones).GetEnumerator();
                try {
                  while (layeredZoneEnumerator.MoveNext()) {
                    layeredZoneEnumerator.Current.Render(context);
                  }
                } finally {
                  layeredZoneEnumerator?.Dispose();
                }
              }
              if (jSk.DiagramModeExtMethods.hygT(this.cMjt())) {
                this.JMN5(context, layeredZones);
              }
            }
          }
          // The navigator is updated on every drawing pass that reaches this point, whatever the
          // options are.
          this.LMpq().UpdateNavigator();
          if (!this.OMLw()) {
            if (!this.GetOptionA() && !this.GetOptionB() && !jSk.DiagramModeExtMethods.hygT(this.cMjt())) {
              if (!Client.VCAm()) {
                // The pinned object, if any, takes precedence over the object found at mMzT()
                // through UMSS.
                YJv.oJ2 hovered = this.kMrd();
                if (hovered != null) {
                  if (!this.IsSelected(hovered, false, false)) {
                    // The hover outline is drawn for an unselected hovered object only when
                    // mywd.RsoB() is true or an object is pinned.
                    if (this.mywd.RsoB() || this.NMr7() != null) {
                      this.BMNK(context, Wgh.zgc.WTqS<YJv.oJ2>(hovered));
                    }
                    if (AppRuntime.AppHost.IsAltKeyDown && !AppRuntime.AppHost.IsControlOrShiftKeyDown && this.SelectionCount() > 0) {
                      // Selection boxes are drawn around the hovered object's rect, shifted by
                      // GetOrigin.
                      this.YMNQ(context, LJz.DiagramObjectExtensions.SizingBounds(this.Selection), hovered.BoundingRect + this.GetOrigin(), true, true);
                    }
                  }
                }
              }
            }
          }
          // Tool output is drawn after hover feedback. When the active tool is FourthTool and its
          // Vyge() is ThirdTool, ThirdTool paints as well, after the active tool.
          this.nMN1(context);
          this.cMjt().sCSN(this, context);
          if (this.cMjt() == this.xMjy().FourthTool && this.cMjt().Vyge() == this.xMjy().ThirdTool) {
            this.xMjy().ThirdTool.sCSN(this, context);
          }
          // While FMzQ() holds, sMNN draws with a new, empty zone dictionary rather than the one
          // filled above.
          if (this.FMzQ()) {
            this.sMNN(context, new System.Collections.Generic.SortedDictionary<int, System.Collections.Generic.List<LSO.Zone>>());
          }
        } finally {
          scope?.Dispose();
        }
        this.dMNJ(sender, args);
        this.iMcS(sender, args);
        this.YMcL(sender, args);
      }
    }

    /// <summary>
    /// Returns the pinned object set by QMro, or null.
    /// </summary>
    private YJv.oJ2 NMr7() {
      return myw4;
    }

    /// <summary>
    /// Pins an object for hover display and redraws through XMNA, even when the value is unchanged.
    /// A previously pinned DynamicPanel first has its PreviewSelectionDiagramOverride cleared.
    /// </summary>
    public void QMro(YJv.oJ2 value) {
      if (myw4 != null) {
        var previousPanel = myw4 as Quaratia.DocumentModel.Objects.DynamicPanel;
        if (previousPanel != null) {
          previousPanel.PreviewSelectionDiagramOverride = null;
        }
      }
      if (value != null) {
        // While FMzQ() holds, a value is kept only if it is zMzx() itself or zT4Q finds zMzx() in
        // its c0To() panels. Any other value becomes null, which also clears rywO below.
        if (FMzQ()) {
          if (value != zMzx() && !Wgh.zgc.zT4Q<Quaratia.DocumentModel.Objects.DynamicPanel>(value.c0To(), zMzx())) {
            value = null;
          }
        }
      }
      myw4 = value;
      if (myw4 == null) {
        rywO = null;
      }
      XMNA();
    }

    /// <summary>
    /// Hover target: the pinned object when there is one, otherwise UMSS applied to mMzT().
    /// </summary>
    private YJv.oJ2 kMrd() {
      if (NMr7() != null) {
        return NMr7();
      }
      return UMSS(mMzT());
    }

    /// <summary>
    /// Outlines each Layer that ATu5 yields from the placed selected objects, then draws the placed
    /// selection through xMcp without highlight.
    /// </summary>
    private void EMc6(Ix7j.jx7C context) {
      System.Collections.Generic.List<YJv.oJ2> placedObjects = Wgh.zgc.ITqD<YJv.oJ2>(LJz.DiagramObjectExtensions.Placed(this.Selection));
      var layerEnumerator = Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.Layer>(placedObjects).GetEnumerator();
      try {
        while (layerEnumerator.MoveNext()) {
          var layer = layerEnumerator.Current;
          this.BMcr(context, layer);
        }
      } finally {
        layerEnumerator?.Dispose();
      }
      this.xMcp(context, placedObjects);
    }
    /// <summary>
    /// Draws the outline of a layer's editor-space bounds. The quad from Cmr0 and lWMF(false) is
    /// shifted by 0.5. The path repeats the first corner and is also closed explicitly. The pen is
    /// 1.5 wide when emphasized, otherwise 1.0.
    /// </summary>
    private void BMcr(Ix7j.jx7C context, Quaratia.DocumentModel.Objects.Layer layer, bool emphasized = false) {
      gxqi.Qxqy layerBounds = layer.BoundingRectInEditorDiagram();
      nxqb.IPointQuad outline = (nxqb.IPointQuad)(exQj.dxQC.Cmr0(layerBounds.RCh7(), context).lWMF(false) - 0.5);
      var scope = this.EnterContext(context);
      try {
        nxAg.NxAU color;
        // A layer that is force-visible while j0yY() is false uses the uvEc color blended with
        // kmFW at 0.25; any other layer uses EvE9.
        if (!layer.j0yY() && layer.ForceVisible) {
          var baseColor = norratra.HtN.avcn().uvEc();
          color = baseColor.imoM(nxAg.NxAU.kmFW(), 0.25);
        } else {
          color = norratra.HtN.avcn().EvE9();
        }
        global::Strokes.StrokePen pen = new global::Strokes.StrokePen(color, emphasized ? 1.5 : 1.0);
        rxAc.PathData path = new rxAc.PathData(new global::Geometry.Vector2D[] { outline.wChI(), outline.dCh9(), outline.QChL(), outline.LChf(), outline.wChI() });
        path.ClosePath();
        context.tCyd(pen, path);
      }
      finally
      {
        scope?.Dispose();
      }
    }
    /// <summary>
    /// Highlight drawing has two branches. With highlight on and an object pinned, only the
    /// connectors among the placed, layer-flattened objects are drawn, each at the offset of the
    /// rywO chain. Otherwise every flattened object passing IsEligible is drawn with the given
    /// highlight flag and no offset. Inline-link rectangles are drawn after either branch.
    /// </summary>
    private void xMcp(Ix7j.jx7C context, System.Collections.Generic.IReadOnlyCollection<YJv.oJ2> objects, bool highlight = false) {
      if (highlight && NMr7() != null) {
        var connectorEnumerator = LJz.DiagramObjectExtensions.WhereType<Quaratia.DocumentModel.Objects.Connector>(LJz.DiagramObjectExtensions.Placed(LJz.DiagramObjectExtensions.FlattenLayers(objects, false))).GetEnumerator();
        try {
          while (connectorEnumerator.MoveNext()) {
            var current = connectorEnumerator.Current;
            global::Geometry.Vector2D offset = global::Geometry.Vector2D.Zero;
            // The chain is walked again for each connector, so every connector receives the same
            // sum. For example, two references at (10, 0) and (5, 5), each with zero diagram
            // offset, give (15, 5).
            if (this.rywO != null && Wgh.zgc.PTqx<System.Guid>(this.rywO)) {
              pJE.tJh diagram = this.Diagram;
              var pathEnumerator = this.rywO.GetEnumerator();
              try {
                while (pathEnumerator.MoveNext()) {
                  var referenceId = pathEnumerator.Current;
                  // Each id is looked up in the diagram reached so far, and then the walk descends
                  // into that reference's diagram. The direct cast throws when an id resolves to a
                  // different object type.
                  Quaratia.DocumentModel.Objects.ReferenceDiagramObject reference = (Quaratia.DocumentModel.Objects.ReferenceDiagramObject)diagram.DiagramObjects.R0WF(referenceId);
                  offset = offset + (((YJv.oJ2)reference).LocationInDiagram + reference.OffsetToEditorDiagram(diagram));
                  diagram = reference.Diagram;
                }
              } finally {
                pathEnumerator.Dispose();
              }
            }
            // Every object but the connectors is drawn highlighted at the accumulated nested offset.
            this.qMcA(context, current, true, offset);
          }
        } finally {
          connectorEnumerator?.Dispose();
        }
      }
      else {
        // Without a pinned highlight, only objects passing IsEligible are drawn, and none use a nested
        // offset.
        var objectEnumerator = Wgh.zgc.bTuF<YJv.oJ2>(LJz.DiagramObjectExtensions.FlattenLayers(objects, false), new YgM.igb<YJv.oJ2, bool>(this.IsEligible)).GetEnumerator();
        try {
          while (objectEnumerator.MoveNext()) {
            this.qMcA(context, objectEnumerator.Current, highlight);
          }
        } finally {
          objectEnumerator?.Dispose();
        }
      }
      var linkEnumerator = Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.InlineLink>(objects).GetEnumerator();
      try {
        while (linkEnumerator.MoveNext()) {
          var link = linkEnumerator.Current;
          var boundsEnumerator = link.Bounds.GetEnumerator();
          try {
            while (boundsEnumerator.MoveNext()) {
              var bounds = boundsEnumerator.Current;
              // Each rectangle of a link is shifted by link.JCa9().W0Tq() before it is drawn, with
              // the same highlight flag as the objects.
              this.AMcj(context, bounds + link.JCa9().W0Tq(), highlight, false, false, false, false);
            }
          } finally {
            boundsEnumerator.Dispose();
          }
        }
      } finally {
        linkEnumerator?.Dispose();
      }
    }
    /// <summary>
    /// Order matters here. Collections and preference snapshots are set up first. Client is
    /// assigned before the EditorTools, gWb and WW6 helpers, which receive this. Then come the two
    /// timeout invokers, the hidden control and the initial flags.
    /// </summary>
    public RMZ(hdw.Xdn client) {
      VxDz.txDm.oWct5B();
      bywq = gxqi.Qxqy.rWyH;
      byw3 = new System.Collections.Generic.List<gxqi.Qxqy>();
      eywG = new System.Collections.Generic.List<gxqi.Qxqy>();
      uywo = new kSm.JSw();
      pyw8 = new kKT.rKG();
      mywd = new GnV.JnP();
      oyw2 = new System.Collections.Generic.List<cSr.DiagramMode>();
      Ryw5 = new global::Events.WeakEvent<mS1.DiagramObjectEventArgs>();
      qywe = new rVz.qVm();
      oywc = new global::Events.WeakEvent<S2p.ValueEventArgs<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>>();
      jywN = new global::Events.WeakEvent<S2p.ValueEventArgs<Quaratia.DocumentModel.Objects.Repeater>>();
      rywS = new rVz.qVm();
      Eywn = new rVz.qVm();
      TywU = new global::Events.WeakEvent<S2p.ValueEventArgs<System.ValueTuple<gxqi.Qxqy, Quaratia.Platform.GeometryEditType>>>();
      OywY = new rVz.qVm();
      ryw6 = new rVz.qVm();
      Lytw = new Rln.bl0<global::Geometry.Vector2D, object>(1000, null, false);
      nytt = new Rln.bl0<global::Geometry.Vector2D, YJv.oJ2>(1000, null, false);
      Hyth = new Rln.bl0<global::Geometry.Vector2D, YJv.oJ2>(1000, null, false);
      Kyty = new Jr9.brh<YJv.oJ2>();
      yytT = new System.Collections.Generic.List<gxqi.Qxqy>();
      wytB = new System.Collections.Generic.List<Vp0.Gpt>();
      sytJ = new System.Collections.Generic.HashSet<Vp0.Gpt>();
      // Mask, display, grid and guide settings are copied from pdN.Yd3 once, here.
      qytO = pdN.Yd3.MaskHiddenObjects;
      pytR = pdN.Yd3.MaskMasters;
      eytx = pdN.Yd3.MaskDynamicPanels;
      Syta = pdN.Yd3.MaskRepeaters;
      Tyti = pdN.Yd3.MaskHyperlinks;
      mytg = pdN.Yd3.MaskImageMaps;
      PytP = pdN.Yd3.ShowFootnotes;
      zytk = pdN.Yd3.ShowHalo;
      uyt3 = pdN.Yd3.ShowBackgroundStyles;
      cyt1 = new hF7.SameContainerObjectList();
      uytK = pdN.Yd3.ShowRulers;
      wytQ = pdN.Yd3.ShowGrid;
      MytG = pdN.Yd3.GridDotColor;
      EytE = pdN.Yd3.GridLineColor;
      kytI = pdN.Yd3.GridStyle;
      Mytl = pdN.Yd3.GridSize;
      MytZ = pdN.Yd3.ShowPrintGuides;
      vytC = pdN.Yd3.PrintGuideColor;
      zytb = pdN.Yd3.ShowAdaptiveGuides;
      oytD = pdN.Yd3.AdaptiveGuideColor;
      Lyto = pdN.Yd3.ShowGlobalGuides;
      Fyt8 = pdN.Yd3.ShowPageGuides;
      bytd = pdN.Yd3.RenderGuidesInBack;
      Xyt9 = pdN.Yd3.ShowGuideLocations;
      LytH = pdN.Yd3.dJr;
      mytF = pdN.Yd3.GlobalGuideColor;
      aytV = pdN.Yd3.PageGuideColor;
      Fyt5 = gxqi.Qxqy.BWy2;
      FytS = new rVz.qVm();
      Pyh8 = global::Geometry.Vector2D.NaN;
      Qyhd = new rVz.qVm();
      kyhV = global::Geometry.Vector2D.Zero;
      Oyhf = new Jr9.brh<YJv.oJ2>();
      // Zoom factors in ascending order, from 0.1 to 8.0 with 1.0 in the middle.
      nyMh = new double[] { 0.1, 0.25, 0.5, 0.8, 1.0, 1.5, 2.0, 3.0, 4.0, 8.0 };
      eyMM = new System.Collections.Generic.List<global::Quaratia.Events.SnapEvaluation.VerticalGuide>();
      XyMy = new System.Collections.Generic.List<global::Quaratia.Events.SnapEvaluation.HorizontalGuide>();
      xyM0 = new global::Events.WeakEvent<S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>>();
      Client = client;
      DMjT(new HSE.EditorTools(this));
      yywH = new gWb(this);
      SywF = new WW6(this);
      // B and A name these timers with hidden ids (HQ4.7:113,115; Mc1u.7:45,47); no build C id for them is known.
      OyhN = AppRuntime.AppHost.TimeoutInvoke(norratra.HtN.rvS9(), true, new EventHandler(rM6o), null, false);
      csDE(OyhN);
      jyhA = AppRuntime.AppHost.TimeoutInvoke(norratra.HtN.HvSF(), false, new EventHandler(AM6Y), null, false);
      csDE(jyhA);
      // The control is created hidden and added to mywd right after.
      SywV = new GOm.vOw {
        Visible = false
      };
      mywd.AddControl(SywV, true);
      SetMaskAll(false);
      SetEditable(true);
      SetAllowsInteraction(true);
      AMXJ(true);
      // These snap settings are static on SnapEvaluation, so constructing an editor overwrites
      // them for all users of that class.
      global::Quaratia.Events.SnapEvaluation.HorizontalOffset = pdN.Yd3.XJc;
      global::Quaratia.Events.SnapEvaluation.VerticalOffset = pdN.Yd3.cJf;
      global::Quaratia.Events.SnapEvaluation.PaddingEnabled = pdN.Yd3.VJF;
      // Called last with 5.0, after editing and interaction have been enabled.
      AMAp(5.0);
    }
    /// <summary>
    /// Sets the shared canvas size and the step table before computing the origin. The HW5
    /// preference chooses an origin of (-20000, -20000) or (0, 0).
    /// </summary>
    static RMZ() {
      VxDz.txDm.oWct5B();
      // The canvas is 20000 by 20000 units; EyhS holds the auto-scroll steps (see rM68).
      BywI = new global::Quaratia.SizeD(20000.0, 20000.0);
      EyhS = new double[] { 0.0, 2.0, 5.0, 10.0, 25.0, 50.0, 100.0, 100.0, 100.0, 100.0, 100.0, 150.0 };
      // The origin is set after BywI, which xMrS reads; the negative canvas starts at -20000, -20000.
      xMrS(pdN.Yd3.HW5 ? new global::Geometry.Vector2D(-20000.0, -20000.0) : new global::Geometry.Vector2D(0.0, 0.0));
    }

    /// <summary>
    /// One drawing layer of the editor on its host (OMpT), covering the whole canvas; the host
    /// calls back raiseLabel to paint it.
    /// </summary>
    internal sealed class lWy : lxqj.DiagramBase {
      /// <summary>Toggled to change the layer's state so that its next invalidation redraws.</summary>
      internal bool vsC;

      /// <summary>
      /// Every layer is sized to the full BywI canvas and hosted on the editor's OMpT(), so OMpT()
      /// must already return the host when a layer is constructed.
      /// </summary>
      public lWy(RMZ editor, string name, Hg3.agl<object, rvy.pvb> raiseLabel, bool displayable, bool archived)
        : base(name, editor.OMpT(), BywI, raiseLabel, displayable, archived) {
      }
    }
  }
}
