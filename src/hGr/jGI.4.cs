/*
 * Builds property-panel rows for the selected diagram widgets, draws shape icons, and handles the
 * rows' events. The row builders record each row's widget ids in Etjc and its WidgetSpecificProps
 * kind in dtjN. Click handlers later read these ids back from the control that was clicked, which
 * resolves the clicked row to a set of widgets. Shape icons are drawn into the static caches
 * idLookup and nameLookup, which GetHiDpiImage reads. The static helpers open a page or option
 * dialog, and on OK pass a change object to ftXy.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.RichTextServices;
using bgW;
using BmV;
using Bxsc;
using bxAi;
using C20;
using cEZ;
using UxuM = global::Quaratia.SizeD;
using CxA6;
using global::MelsaVan.Models.Grid;
using Eff;
using G2e;
using g0X;
using GnV;
using gxqi;
using h2J;
using Hg3;
using HgT;
using hVv;
using Ix7j;
using ix7i;
using norratra;
using LJz;
using lvt;
using OVE = global::Quaratia.Export.Messages.ExportMessages;
using AppRuntime;
using nxAg;
using oEe;
using ox7b;
using PM6;
using pxAF;
using pxsC;
using SxQx = global::Quaratia.RectD;
using RES;
using rxAc;
using szl;
using Tto;
using V0H;
using VJc;
using Vp0;
using vxqL = global::Geometry.Vector2D;
using Wgh;
using wRW;
using wxDc;
using MelsaVan.Models.Grid;
using xjN;
using YGy;
using YgM;
using YJv;
using yFn;
using ShapeKind = Quaratia.Platform.Shape;

#nullable disable
namespace hGr
{
  public partial class jGI : global::MelsaVan.Models.Grid.GridTrackSizeList, yx7y, Gpt
  {
    private void HtX1(object sender, EventArgs e)
    {
      Client.DCA6().AWcp().Info.Value = (object) true;
    }

    /// <summary>
    /// auxiliary3 is switched on or off according to gWdE of the same RWcY object whose Info flag
    /// KtXQ sets to true.
    /// </summary>
    private void ztXK(object sender, EventArgs e)
    {
      auxiliary3.SetActive(Client.DCA6().RWcY().gWdE());
    }

    private void KtXQ(object sender, EventArgs e)
    {
      Client.DCA6().RWcY().Info.Value = (object) true;
    }

    /// <summary>
    /// This mirrors ztXK, but for auxiliary4 and the IWNM object that xtXE flags.
    /// </summary>
    private void dtXG(object sender, EventArgs e)
    {
      auxiliary4.SetActive(Client.DCA6().IWNM().gWdE());
    }

    private void xtXE(object sender, EventArgs e)
    {
      Client.DCA6().IWNM().Info.Value = (object) true;
    }

    /// <summary>
    /// Lays out a horizontal row with 11 units of spacing: a link button, then a summary label that
    /// starts empty. The row itself, not the button, is the key in Etjc, because vtXl looks up the
    /// ids through the clicked button's Parent.
    /// </summary>
    private JnP ktXI(ICollection<string> widgetIds, string text)
    {
      VnM.jni jni = new VnM.jni(true, 0.0, true, (IEnumerable<JnP>) null);
      jni.Vertical = false;
      jni.zsCZ(11.0);
      VnM.jni row = jni;
      wfO wfO = new wfO(text, ControlSize.Regular, false, true, ControlContext.Panel);
      wfO.Link = true;
      wfO.Qs8T(true);
      wfO.Font = jGI.sharedFormat;
      wfO linkButton = wfO;
      row.AddControl((JnP) linkButton, true);
      this.Etjc[(JnP) row] = widgetIds;
      this.dtjN[(JnP) row] = WidgetSpecificProps.ListItems;
      TextLabel h0d = new TextLabel("", (gxAJ) null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      h0d.Font = jGI.sharedFormat;
      TextLabel summaryLabel = h0d;
      row.AddControl((JnP) summaryLabel, true);
      // If another control were placed between the button and the row, vtXl's Parent lookup would
      // no longer find the Etjc entry.
      linkButton.osDP(new EventHandler<a2t>(this.vtXl));
      return (JnP) row;
    }

    /// <summary>
    /// Saves the current Widgets reference and the scroll position before running the Tj3 dialog on
    /// the row's list objects. Afterwards it reselects those widgets and restores the scroll, so
    /// the dialog does not leave the panel scrolled or the selection changed.
    /// </summary>
    private void vtXl(object sender, EventArgs e)
    {
      IEnumerable<oJ2> widgets = Widgets;
      vxqL scrollPosition = Host.GCG9();
      new Tj3(DiagramObjectExtensions.OfTypeName<ListObject>(Widgets, this.Etjc[((wfO) sender).Parent]), DiagramEditor).Khp2();
      DiagramEditor.SelectOnly(widgets, false, true);
      Host.NCGf(scrollPosition);
    }

    /// <summary>
    /// Shows the shared option text only when every list has the same options in the same order;
    /// any mismatch blanks the label. For example, [A,B] and [A,B] show the joined text, while
    /// [A,B] and [A] fail the count check and give "". If no lists match the ids, the label is also
    /// blank.
    /// </summary>
    private void ntXZ(TextLabel label, ICollection<string> widgetIds)
    {
      List<ListObject> lists = zgc.ITqD<ListObject>(DiagramObjectExtensions.OfTypeName<ListObject>(Widgets, widgetIds));
      if (!zgc.PTqx<ListObject>(lists))
      {
        label.Text = "";
        return;
      }
      bool isFirst = true;
      List<string> options = (List<string>) null;
      foreach (ListObject list in lists)
      {
        if (isFirst)
        {
          // The first list's option strings become the reference that every later list is compared
          // against, item by item.
          options = zgc.ITqD<string>(zgc.Select<sxsB, string>((IEnumerable<sxsB>) list.Options, new igb<sxsB, string>(jGI.mu.ecf.efb)));
          isFirst = false;
        }
        else
        {
          if (list.Options.Count != options.Count)
          {
            label.Text = "";
            return;
          }
          for (int index = 0; index < options.Count; ++index)
          {
            if (options[index] != list.Options[index].lmmb())
            {
              label.Text = "";
              return;
            }
          }
        }
      }
      TextLabel target = label;
      string text;
      // This is reached with an empty reference only when the lists agree on having no options,
      // and then the VV2.DT1g text is shown instead of a join.
      if (!zgc.PTqx<string>(options))
        text = VV2.DT1g("");
      else
        text = zgc.OT4v<string, string>(options, "", jGI.mu.ecf.efc);
      target.Text = text;
    }

    /// <summary>
    /// The CDa control is its own key in both Etjc and dtjN, so its handlers can reach its widget
    /// ids through this instance.
    /// </summary>
    private JnP utXC(ICollection<string> widgetIds)
    {
      jGI.CDa cda = new jGI.CDa(this, widgetIds);
      this.Etjc[(JnP) cda] = widgetIds;
      this.dtjN[(JnP) cda] = WidgetSpecificProps.SelectShape;
      return (JnP) cda;
    }

    /// <summary>
    /// Builds the shape-type icon for the button. Icons are cached in idLookup by shape key, and a
    /// 32x32 copy goes into nameLookup under the same key as text, for GetHiDpiImage.
    /// </summary>
    private void MtXb(wfO button, ICollection<string> widgetIds)
    {
      IEnumerable<VectorShape> shapes = DiagramObjectExtensions.OfTypeName<VectorShape>(Widgets, widgetIds);
      // jtpL reduces the shapes to one int key, starting from 0.
      int shapeKey = jtpL<int, VectorShape>(0, shapes, new igb<VectorShape, int>(jGI.mu.ecf.efd));
      bool isCustomShape = shapeKey == 300;
      // When Widgets holds exactly one item and the key is 300, the icon is drawn from that
      // widget's own geometry. That icon depends on the widget, not on the key, so it is never
      // stored in either cache.
      bool drawSingleShape = zgc.Count(Widgets) == 1 & isCustomShape;
      IImage icon = jGI.idLookup[shapeKey];
      if (icon == null | drawSingleShape)
      {
        jx7C canvas;
        IImage bitmap = AppHost.DebugConsole.iCx8(new UxuM(16.0, 16.0), LineHeightOptions.Browser, out canvas, false, true);
        try
        {
          if (!drawSingleShape)
            this.ftX7(canvas, shapeKey, new Qxqy(0.0, 0.0, 16.0, 16.0));
          else
            jGI.YtXD((object) canvas, (object) zgc.First<oJ2>(Widgets) as VectorShape, new Qxqy(0.0, 0.0, 15.0, 15.0));
          // The canvas is disposed before tvCF converts the bitmap. The bitmap is disposed in the
          // finally block, so the button keeps only the IImage that tvCF returns.
          canvas.Dispose();
          icon = gvv.tvCF(bitmap);
          if (!drawSingleShape)
            jGI.idLookup[shapeKey] = icon;
          icon.Source = this;
          // The key string, for example "12" for key 12, is the nameLookup key that GetHiDpiImage
          // is later asked for.
          icon.Name = shapeKey.ToString();
        }
        finally
        {
          bitmap?.Dispose();
        }
        jx7C largeCanvas;
        // Second pass at 32x32 with a 32x30 drawing rectangle. Its result is kept only for
        // cacheable keys, and only in nameLookup under icon.Name.
        IImage largeBitmap = AppHost.DebugConsole.iCx8(new UxuM(32.0, 32.0), LineHeightOptions.Browser, out largeCanvas, false, true);
        try
        {
          if (!drawSingleShape)
            this.ftX7(largeCanvas, shapeKey, new Qxqy(0.0, 0.0, 32.0, 30.0));
          else
            jGI.YtXD((object) largeCanvas, (object) zgc.First<oJ2>(Widgets) as VectorShape, new Qxqy(0.0, 0.0, 32.0, 30.0));
          largeCanvas.Dispose();
          if (!drawSingleShape)
            jGI.nameLookup[icon.Name] = gvv.tvCF(largeBitmap);
        }
        finally
        {
          largeBitmap?.Dispose();
        }
      }
      button.Image = icon;
      button.Invalidate(false, false);
    }

    /// <summary>
    /// Returns without drawing when b is not a VectorShape, because the as-cast gives null. The
    /// target rect goes into the closure so that ehk can map each control-point list to a PathData.
    /// Every path is filled before any is stroked, so no fill covers an outline drawn earlier.
    /// </summary>
    public static void YtXD(object a, object b, Qxqy c)
    {
      jGI.mw closure = new jGI.mw();
      closure.rect = c;
      if (!((gxsT) b != null))
        return;
      MxAy fill = new MxAy(NxAU.gmHA());
      List<PathData> points = zgc.ITqD<PathData>(zgc.Select<List<lxAZ>, PathData>((IEnumerable<List<lxAZ>>) ((VectorShape) b).MultipleControlPoints(0.0), new igb<List<lxAZ>, PathData>(closure.ehk)));
      foreach (PathData point in points)
        ((jx7C) a).gCy3(fill, point);
      foreach (PathData point in points)
      {
        NxAU color = HtN.avcn().FvEt();
        ((jx7C) a).tCyd(color.lm7n(1.0), point);
      }
    }

    /// <summary>
    /// Lookup by string key is not supported through this interface; callers use GetHiDpiImage
    /// instead.
    /// </summary>
    IImage yx7y.this[string key] => throw new NotSupportedException();

    /// <summary>
    /// Null for a key whose large icon has not been cached yet. The scale argument b is ignored.
    /// </summary>
    public IImage GetHiDpiImage(string a, int b = 2) => jGI.nameLookup[a];

    /// <summary>
    /// Heading and paragraph kinds are drawn as their a2K.tviY text in the primary text color.
    /// Other kinds go through the jxqo renderer.
    /// </summary>
    private void ftX7(jx7C canvas, int shapeType, Qxqy rect)
    {
      ShapeKind shape = (ShapeKind) shapeType;
      string label = a2K.tviY[shape];
      if (shape == ShapeKind.H1 || shape == ShapeKind.H2 || shape == ShapeKind.H3 || shape == ShapeKind.H4 || shape == ShapeKind.H5 || shape == ShapeKind.H6 || shape == ShapeKind.Paragraph)
      {
        canvas.fCxL(label, HtN.Current.BvNx(), HtN.avcn().PrimaryTextColor.Pm7S(), rect);
        return;
      }
      if (shape == ShapeKind.TabLeft || shape == ShapeKind.TabRight || shape == ShapeKind.TabBottomLeft || shape == ShapeKind.TabBottomRight || shape == ShapeKind.ArrowButtonLeft || shape == ShapeKind.ArrowButtonRight || shape == ShapeKind.ArrowLeft || shape == ShapeKind.ArrowRight || shape == ShapeKind.ArrowDouble || shape == ShapeKind.Pie)
        rect = rect - new UxuM(0.0, 4.0) + new vxqL(0.0, 2.0);
      else if (shape == ShapeKind.SquareBracket || shape == ShapeKind.CurlyBracket)
        rect = rect - new UxuM(6.0, 0.0) + new vxqL(3.0, 0.0);
      // iCh4 runs on the renderer before vWsv paints through an IxqF.nxqJ wrapper around the
      // canvas.
      jxqo.yxqY renderer = jxqo.yxqY.dWvW(null, shape, rect, 1.0, BoxModel.BorderBox, null, 0.0, false);
      renderer.iCh4();
      IxqF.nxqJ target = new IxqF.nxqJ(canvas);
      NxAU color = HtN.avcn().FvEt();
      renderer.vWsv(target, color.lm7n(1.0), ImageAsset.Empty, null, false, false);
    }

    /// <summary>
    /// Places a button and a label in a grid with 5 units of spacing. Only the label is registered
    /// in Etjc, and vtX8 reaches it as Parent.GetControl(1), so the order passed to AddControls
    /// must keep the label second.
    /// </summary>
    private JnP jtXo(ICollection<string> widgetIds, string text)
    {
      global::MelsaVan.Models.Grid.GridTrackSizeList h05 = new global::MelsaVan.Models.Grid.GridTrackSizeList();
      h05.nshJ(new GridTrackSize[1]
      {
        GridTrackSize.Fit
      });
      h05.Oshq(new GridTrackSize[2]
      {
        GridTrackSize.Fit,
        GridTrackSize.OneProportion
      });
      h05.eshP(5.0);
      global::MelsaVan.Models.Grid.GridTrackSizeList grid = h05;
      TextLabel h0d = new TextLabel("", jGI.sharedFormat, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      wfO wfO = new wfO(text, ControlSize.Regular, true, true, ControlContext.Panel);
      this.Etjc[(JnP) h0d] = widgetIds;
      this.dtjN[(JnP) h0d] = WidgetSpecificProps.ShapeReferencePage;
      wfO.osDP(new EventHandler<a2t>(this.vtX8));
      grid.AddControls(new JnP[2]{ (JnP) wfO, (JnP) h0d });
      return (JnP) grid;
    }

    /// <summary>
    /// Around ctXd it saves and restores the scroll position, as vtXl does.
    /// </summary>
    private void vtX8(object sender, EventArgs e)
    {
      JnP pageLabel = ((wfO) sender).Parent.GetControl(1);
      IEnumerable<VectorShape> shapes = DiagramObjectExtensions.OfTypeName<VectorShape>(Widgets, this.Etjc[pageLabel]);
      vxqL scrollPosition = Host.GCG9();
      jGI.ctXd(DiagramEditor, shapes);
      Host.NCGf(scrollPosition);
    }

    /// <summary>
    /// b must hold at least one shape, because list[0] supplies the document for the page dialog.
    /// The dialog opens with the page that jtpL derives, starting from Guid.Empty. On OK, ftXy
    /// applies a yEM that uses the efe/eff getter and efg setter with the chosen page id; any other
    /// result changes nothing.
    /// </summary>
    public static void ctXd(object a, IEnumerable<VectorShape> b)
    {
      List<VectorShape> list = zgc.ITqD<VectorShape>(b);
      Guid selectedPageId = jtpL<Guid, VectorShape>(Guid.Empty, list, new igb<VectorShape, Guid>(jGI.mu.ecf.efe));
      PRD prd = new PRD((ProjectDocument) (object) list[0].uCEn(), selectedPageId, false);
      if (prd.Khp2() == AxDialogResult.OK)
        jGI.ftXy(a, new yEM(list, prd.gMif(), new igb<VectorShape, Guid>(jGI.mu.ecf.eff), new agl<VectorShape, Guid>(jGI.mu.ecf.efg)), true);
    }

    /// <summary>
    /// This is like ctXd for screenshots, but the dialog is built with true, and the chosen page
    /// goes through extra checks. The checks run only when root resolves the page id. With a Client
    /// present, bmtW must return an SFf inside the W0db scope, or nothing is applied. If no page
    /// info is found, the change is applied without the checks.
    /// </summary>
    public static void ytX9(object a, IEnumerable<Screenshot> b)
    {
      List<Screenshot> list = zgc.ITqD<Screenshot>(b);
      Guid selectedPageId = jtpL<Guid, Screenshot>(Guid.Empty, list, new igb<Screenshot, Guid>(jGI.mu.ecf.efi));
      ProjectDocument root = (ProjectDocument) (object) list[0].uCEn();
      PRD prd = new PRD(root, selectedPageId, true);
      if (prd.Khp2() != AxDialogResult.OK)
        return;
      jGI.mx pageCheck = new jGI.mx();
      Guid pageId = prd.gMif();
      pageCheck.info = root.Wm04(pageId);
      if (pageCheck.info != null)
      {
        jGI.my circularCheck = new jGI.my();
        if (((RMZ) a).Client != null)
        {
          using (((RMZ) a).Client.PCAU().W0db(true))
          {
            if (czr.bmtW(((RMZ) a).Client.aCAs(), pageId, Guid.Empty, null) as SFf == null)
              return;
          }
        }
        // When dTqq yields a screenshot, its CircularChainIds are formatted as a name list and
        // shown in a popup 10 units right of its rect's dCh9 point. The method then returns
        // without applying anything.
        circularCheck.badScreenShot = zgc.dTqq<Screenshot>(list, new ag8<Screenshot>(pageCheck.ehl));
        if (circularCheck.badScreenShot != null)
        {
          string title = OVE.CT3r;
          string message = OVE.FormatNameList(zgc.ITqD<string>(zgc.Select<Guid, string>((IEnumerable<Guid>) circularCheck.badScreenShot.CircularChainIds, new igb<Guid, string>(circularCheck.ehm))), true);
          Qxqy rect = circularCheck.badScreenShot.Rect;
          r0p.VswQ(title, message, ((JnP) a).PointToScreen(rect.dCh9() + new vxqL(10.0, 0.0)), true);
          return;
        }
      }
      jGI.ftXy(a, new GEK(list, pageId, new igb<Screenshot, Guid>(jGI.mu.ecf.efj), new agl<Screenshot, Guid>(jGI.mu.ecf.efk)), true);
    }

    /// <summary>
    /// Returns without change when ehn holds for every screenshot in b. Otherwise ftXy applies a
    /// TEj that writes c through the efm setter.
    /// </summary>
    public static void NtXH(object a, IEnumerable<Screenshot> b, bool c)
    {
      jGI.mz selection = new jGI.mz();
      selection.selected = c;
      if (zgc.All<Screenshot>(b, new igb<Screenshot, bool>(selection.ehn)))
        return;
      jGI.ftXy(a, new TEj<bool, Screenshot>(b, selection.selected, new igb<Screenshot, bool>(jGI.mu.ecf.efl), new agl<Screenshot, bool>(jGI.mu.ecf.efm)), true);
    }

    /// <summary>
    /// Only VariableEventArgs are handled: their Value is set to true and then b takes focus. Any
    /// other argument type is ignored.
    /// </summary>
    public static void UtXF(object a, object b)
    {
      VariableEventArgs target = a as VariableEventArgs;
      if (target is null)
        return;
      target.Value = true;
      ((JnP) b).Focus();
    }

    /// <summary>
    /// Stacks three controls with no spacing: a micro-size header, the wGb style editor and a
    /// footer holding the editor's ftph content. The header and footer both have 15-unit side
    /// margins, so they line up. Only the style editor is registered, with HasIxStyle.
    /// </summary>
    private JnP mtXV(ICollection<string> widgetIds)
    {
      VnM.jni jni = new VnM.jni(true, 0.0, true, (IEnumerable<JnP>) null);
      jni.zsCZ(0.0);
      VnM.jni panel = jni;
      wGb wGb = new wGb();
      wGb.Client = this.Client;
      wGb.Margin = new SxQx(0.0, 0.0, 0.0, 0.0);
      wGb styleEditor = wGb;
      this.Etjc[(JnP) styleEditor] = widgetIds;
      this.dtjN[(JnP) styleEditor] = WidgetSpecificProps.HasIxStyle;
      TextLabel h0d = new TextLabel("", (gxAJ) null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      h0d.JvrU(ControlSize.Micro);
      h0d.Text = VV2.DT1g(FxDB.bJku(87054));
      h0d.Qs8T(true);
      h0d.VerticalAlignment = AxStringAlignment.Center;
      h0d.Margin = new SxQx(15.0, 0.0, 15.0, 5.0);
      TextLabel header = h0d;
      JnPProvider ftY = new JnPProvider(LayoutAlignment.Far, LayoutAlignment.Center, new SxQx());
      ftY.Margin = new SxQx(15.0, 0.0, 15.0, 0.0);
      ftY.Content = styleEditor.ftph();
      JnPProvider footer = ftY;
      panel.AddControls(new JnP[3]{ (JnP) header, (JnP) styleEditor, (JnP) footer });
      return (JnP) panel;
    }
  }
}
