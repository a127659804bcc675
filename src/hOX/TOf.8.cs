using System;

namespace hOX {
  public abstract partial class TOf {

    /// <summary>
    /// The values build C's twin sets in its static constructor. The two string tables eqD9 and
    /// DqDm hold hidden strings whose build B ids are not known, so they are left unset here.
    /// </summary>
    static TOf() {
      trimChars = new char[10] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
      // Both values go through the display scale at type load.
      hqDU = global::MathUtilities.MathExtensions.PixelsToPoints(1.0);
      TqDQ = global::MathUtilities.MathExtensions.PixelsToPoints(1638.0);
      sqDL = new xrnm.wrnp(12.0, 12.0);
      bqDh = new xrnm.wrnp(13.0, 13.0);
      mqDo = 28.0;
      EqDb = new xrnm.wrnp(8.0, 8.0);
      GqDN = new xrnm.wrnp(32.0, 32.0);
      gqpr = new Random();
    }

    //
    // section headers (build B's readable twin: Quaratia_Global_Scripts/themes.cs)
    //
    public double xqVD() => 31;
    public double gqVv() => 26;
    public double TqVB() => 0;
    public static double qqVN() => 0;

    /// <summary>
    /// Draws a section header: an optional warning badge j, then the text b (or the rich text l
    /// in its place) at indent f, then the collapse indicator e after the measured text width.
    /// </summary>
    public void qqaY(lrbk.FrbA a, string b, DrxM.prxs c, bool d, Quaratia.Platform.HeaderControlIndicatorType e, double f, orKY.DrKi g, PrKP.xrK4 i, string j = null, Quaratia.Platform.ControlState k = Quaratia.Platform.ControlState.Normal, P5x.t5b l = null) {
      var format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
      format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
      double badgeWidth = 0;
      double badgeMargin = 0;
      if (!string.IsNullOrEmpty(j)) {
        double badgeHeight = 16;
        double badgeTextWidth = a.YFQT(j, g, 65000, true).Width;
        badgeWidth = badgeTextWidth + 9.0;
        badgeMargin = 5;
        var badgeRect = new DrxM.prxs(c.X + f, c.Y + global::MathUtilities.MathExtensions.Ceiling((c.Height - badgeHeight) / 2), badgeWidth, badgeHeight);
        // A badge is never narrower than it is tall.
        badgeRect.Width = Math.Max(badgeRect.Width, badgeRect.Height);
        var badgeShape = ShapeGeometry.ShapePath.Rectangle(badgeRect, 0.0, null, Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
        a.kFQ9(Uqam().WarningColor.mnQn(), badgeShape);
        a.FFQe(j, g, Uqam().StrongContrastTextColor.mnQn(), badgeRect + new irxv.srxh(Math.Ceiling((badgeWidth - badgeTextWidth) / 2), 0.0), new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None));
      }
      // The margin is added only after a badge is drawn; with no badge the text starts at c.X + f.
      badgeWidth = badgeWidth + badgeMargin;
      if (l != null)
        B7o.O78.wq5m(l, Quaratia.Platform.RichTextServices.LineHeightOptions.Default).eF8E(a, c + new irxv.srxh(f, -1), Quaratia.Platform.AxStringAlignment.Center, false, Quaratia.Platform.AxStringTrimming.Word);
      else
        a.FFQe(b, g, i, new DrxM.prxs(c.X + badgeWidth + f, c.Y, c.Width - badgeWidth, c.Height), format);
      if (e == Quaratia.Platform.HeaderControlIndicatorType.None)
        return;
      // The indicator follows the measured width of b, even when l is drawn instead.
      double textWidth = a.YFQT(b, g, 65000, true).Width;
      if (e == Quaratia.Platform.HeaderControlIndicatorType.Arrow) {
        BrbP.Jrb4 caret = d ? t7O.c77.caret_closed : t7O.c77.caret_open;
        var caretRect = new DrxM.prxs(c.X + textWidth + badgeWidth + f + 3, c.Y + (c.Height - caret.Height) / 2, caret.Size);
        // The open caret is shifted 3 left and 1 up from the closed position.
        if (!d)
          caretRect = caretRect - new irxv.srxh(3.0, 1.0);
        a.YFQM(caret, caretRect);
      } else if (e == Quaratia.Platform.HeaderControlIndicatorType.Triangle) {
        var triangleSize = new xrnm.wrnp(10.0, 6.0);
        var triangleRect = new DrxM.prxs(c.X + textWidth + badgeWidth + f + 2, c.Y + (c.Height - triangleSize.Height) / 2 + 1, triangleSize);
        // d is the collapsed flag, so the triangle gets its inverse.
        Sqag(a, triangleRect, !d, k);
      }
    }

    /// <summary>
    /// Draws a 4 by 6 triangle centred in b, turned 90 degrees clockwise when c (expanded) is set.
    /// </summary>
    public static void Sqag(object a, DrxM.prxs b, bool c, Quaratia.Platform.ControlState d = Quaratia.Platform.ControlState.Normal) {
      var petal = new ShapeGeometry.ShapePath(0d, Quaratia.Platform.BoxModel.BorderBox);
      petal.Triangle((zrxP.Erx4)lrVk.hrVA.Center(new xrnm.wrnp(4d, 6d), b), c ? 90 : 0, Quaratia.Platform.Drawing.TurnDirection.Clockwise);
      // A disabled state never highlights, even while hovered or pressed.
      bool highlighted = !l50.i5Q.Gqit(d) && (l50.i5Q.Bq3r(d) || l50.i5Q.VqiC(d) || l50.i5Q.Mq3j(d));
      ((lrbk.FrbA)a).kFQ9((highlighted ? Uqam().TextBoxActiveBorderColor : Uqam().Jq6f()).mnQn(), petal);
    }

    /// <summary>
    /// Draws a radio button: a square outline of side bqDh less 2, inset by one, and the mark
    /// inside it when checked; the canvas state is restored at the end.
    /// </summary>
    public static void GqaO(object a, object b) {
      var control = (g7i.Q7X)b;
      var canvas = (lrbk.FrbA)a;
      Brbv.Jrbh saved = canvas.Save();
      Quaratia.Platform.ControlState state = control.State;
      // A disabled control always gets the plain outline.
      XrKJ.WrKo outline = !l50.i5Q.Gqit(state) && (l50.i5Q.Fqi8(state) || l50.i5Q.Mq3j(state)) ? Uqam().CheckBoxCheckedColor : Uqam().Yqk0();
      canvas.uF54(outline.cnQc(1d), new DrxM.prxs(control.NqsW().Location + 1d, bqDh - new xrnm.wrnp(2d, 2d)));
      // The mark, a square inset by three inside the bqDh box, is filled only when checked; a
      // disabled control takes the disabled fill.
      if (l50.i5Q.Fqi8(state)) {
        PrKP.xrK4 brush = l50.i5Q.Gqit(state) ? new FrKM.ErKs(Uqam().MediumPlusUiColor) : Uqam().CheckBoxCheckedColor.mnQn();
        canvas.YFQo(brush, new DrxM.prxs(control.NqsW().Location + 3d, bqDh - new xrnm.wrnp(6d, 6d)));
      }
      canvas.MF5f(saved);
    }

    //
    // rows and the tab strip (build C's twin: norratra/HtN.7.cs and HtN.8.cs; readable: themes.cs)
    //
    /// <summary>Row height, also the height of a collapsed container.</summary>
    public int kqVC() => 38;
    /// <summary>Minimum width of a column.</summary>
    public int VqVt() => 200;
    /// <summary>Height of the tab strip and its tabs.</summary>
    public int xqDO() => 21;
    /// <summary>Width of the overflow button at the right of the tab strip.</summary>
    public int EqD7() => 21;
    /// <summary>Height of the line under the tabs.</summary>
    public int BqDg() => 0;
    public int sqDY() => 50;
    public int kqDc() => 300;
    /// <summary>Space after a tab's text, where the close button sits.</summary>
    public int BqDE() => 30;
    /// <summary>Indent of a tab's text.</summary>
    public int OqD1() => 5;
    /// <summary>Size of a tab's close button.</summary>
    public xrnm.wrnp OqDl() => new xrnm.wrnp(14d, 14d);
    public orKY.DrKi vqDi() => VqHn();

    /// <summary>Fills the area under the tabs with the primary background.</summary>
    public void Qqal(lrbk.FrbA a, DrxM.prxs b) {
      a.FFQD(Uqam().PrimaryBackgroundColor.mnQn(), b);
    }

    /// <summary>
    /// Draws the tab strip's overflow arrow: a 9 by 5 triangle placed from the rounded centre of b,
    /// in the accent colour when b is highlighted.
    /// </summary>
    public void rqae(lrbk.FrbA a, bool b, DrxM.prxs c) {
      var arrow = new ShapeGeometry.ShapePath(default(NrVy.prKz?), Quaratia.Platform.BoxModel.BorderBox);
      // Rounding the centre away from zero keeps the arrow on whole units.
      irxv.srxh rounded = c.Center.kcrv(0, MidpointRounding.AwayFromZero);
      arrow.Triangle(new qrxm.Irxp(new DrxM.prxs(-6d + rounded.X, -2d + rounded.Y, 9d, 5d), 180d), 0d, Quaratia.Platform.Drawing.TurnDirection.None);
      a.kFQ9((b ? Uqam().GqkX() : Uqam().StrongContrastUiColor).mnQn(), arrow);
    }

    /// <summary>
    /// Paints a tab: the fill (selected or not) one unit inside b, then the text between the
    /// indent and the trailing space, moved 3 right and 1 up. Selected or hovered switch the text
    /// colour.
    /// </summary>
    public void Iqa1(lrbk.FrbA a, string b, bool c, bool d, DrxM.prxs e) {
      XrKJ.WrKo textColor = c | d ? Uqam().FloatingButtonMouseoverColor : Uqam().FloatingToolboxBackgroundColor;
      var format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
      format.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
      format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
      var textBounds = new DrxM.prxs(e.X + OqD1(), e.Y, e.Width - OqD1() - BqDE(), e.Height);
      var path = new ShapeGeometry.ShapePath(default(NrVy.prKz?), Quaratia.Platform.BoxModel.BorderBox);
      path.Snas(new NrVy.prKz(0d));
      path.RoundedTopRectangle((zrxP.Erx4)(e - new xrnm.wrnp(1d, 1d)), 0d, 0d);
      a.kFQ9(new FrKM.ErKs(c ? Uqam().TabGroupBackgroundColor : Uqam().PopupBackgroundColor), path);
      a.FFQe(b, vqDi(), new FrKM.ErKs(textColor), textBounds + new irxv.srxh(3d, -1d), format);
    }

    /// <summary>Draws a tab's close cross, its two diagonals inset by 4 on every side of c.</summary>
    public void fqau(lrbk.FrbA a, bool b, DrxM.prxs c) {
      var pen = new Rendering.Stroke((b ? Uqam().FloatingButtonMouseoverColor : Uqam().FloatingToolboxBackgroundColor).mnQn(), 1d);
      a.dF52(pen, c.X + 4d, c.Y + 4d, c.Right - 4d, c.Bottom - 4d);
      a.dF52(pen, c.Right - 4d, c.Y + 4d, c.X + 4d, c.Bottom - 4d);
      pen.Dispose();
    }

    /// <summary>Size of a tree node's expander.</summary>
    public xrnm.wrnp jqDF() => new xrnm.wrnp(14d, 10d);
    /// <summary>Size of a tree node's check box.</summary>
    public xrnm.wrnp UqD5() => new xrnm.wrnp(12d, 12d);

    /// <summary>
    /// Draws the expand arrow of rqae one unit right of b, highlighted when c (expanded) is set;
    /// the canvas state is restored afterwards.
    /// </summary>
    public void DqaJ(lrbk.FrbA a, DrxM.prxs b, bool c) {
      Brbv.Jrbh saved = a.Save();
      rqae(a, c, new DrxM.prxs(b.Location.X + 1, b.Location.Y, b.Size.Width, b.Size.Height));
      a.MF5f(saved);
    }

    /// <summary>
    /// The current theme's map of icon colours to the colours they take on a selected button
    /// (IconColorReplacements in the readable twin Quaratia/RP/Core/Theme.cs).
    /// </summary>
    private static Quaratia.Icons.Shared.ColorMap<XrKJ.WrKo, XrKJ.WrKo> YqDd() => Uqam().IconColorReplacements;

    /// <summary>
    /// The check mark of a check box: three points between corners of a 9 by 7 box centred in the
    /// control bounds inset by one, stroked one unit wide.
    /// </summary>
    private static void aqaG(object a, object b) {
      var control = (g7i.Q7X)b;
      DrxM.prxs bounds = control.NqsW() + new DrxM.prxs(1d, 1d, -1d, -1d);
      var size = new xrnm.wrnp(9d, 7d);
      XrKJ.WrKo color = control.FqsQ() == Quaratia.Platform.ControlContext.WelcomeScreen ? Uqam().WelcomeScreenBackgroundColor : Uqam().SecondaryBackgroundColor;
      var mark = new DrxM.prxs(bounds.X + (bounds.Width - size.Width) / 2d, bounds.Y + (bounds.Height - size.Height) / 2d, size);
      var path = new ShapeGeometry.ShapePath(default(NrVy.prKz?), Quaratia.Platform.BoxModel.BorderBox);
      path.Snas(new NrVy.prKz(0d));
      irxv.srxh first = lrVk.hrVA.HnX9(mark.OFWM(), mark.GFWh(), 0.5);
      irxv.srxh second = lrVk.hrVA.HnX9(mark.GFWh(), mark.YFWe(), 0.4);
      irxv.srxh third = lrVk.hrVA.HnX9(mark.OFWM(), mark.lFWF(), 1d);
      path.SmoothCurveTo(new irxv.srxh[] { first, second, third }, 0d);
      ((lrbk.FrbA)a).yF5q(color.cnQc(1d), path);
    }
  }
}
