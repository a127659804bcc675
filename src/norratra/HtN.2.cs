/*
 * Partial-class helpers that parse and format scaled numbers, paint guide lines, separators,
 * section headers, clipped text and rounded control borders, and pick a painter for a control by
 * its ControlType. Each parser returns a (parsedSuccessfully, value) tuple, and every failure
 * gives (false, -1.0). The formatters return an empty string when the value is Indeterminate. Many
 * painters work as layers: zveG calls qveI, and both qveI and WveE take their outline pen from
 * GetBorderPen, which fades disabled colours through rveZ. vveQ returns early for a control with
 * zero width or height and otherwise hands it to one painter per ControlType.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;

namespace norratra {

    public abstract partial class HtN
  {
    public double DefaultLineThickness => 1.0;

    /// <summary>
    /// Parses a value that may be zero. If the text equals rvnn[0], it becomes 0.0 without calling
    /// pxAF.gxAJ.Bm5l. Any other text goes through Bm5l with the scale. Only a FormatException is
    /// caught, so other exceptions reach the caller.
    /// </summary>
    public static (bool parsedSuccessfully, double value) IveJ(
      object input,
      double scale)
    {
      if (global::MelsaVan.StringExtensions.IsEmpty(input))
        return (parsedSuccessfully: false, value: -1.0);
      try
      {
        // The cast to string makes != a value comparison, so any string equal to rvnn[0] takes the
        // zero branch, not only the same instance.
        double appliedValue = (string) input != rvnn[0] ? pxAF.gxAJ.Bm5l(input, scale) : 0.0;
        // Zero passes here because the lower bound is 0.0, while yveR uses mvnU
        // instead; the upper bound CvnY is the same for both.
        if (!global::Shared.Numerics.NumberExtensions.IsBetween(appliedValue, 0.0, CvnY, true))
          return (parsedSuccessfully: false, value: -1.0);
        // The value returned is the Bm5l result with the scale applied, not the raw input.
        return (parsedSuccessfully: true, value: appliedValue);
      }
      catch (FormatException ex)
      {
        return (parsedSuccessfully: false, value: -1.0);
      }
    }

    /// <summary>
    /// This is the output side of IveJ. Zero is written as rvnn[0], which IveJ reads back as 0.0.
    /// Any other value goes through pxAF.gxAJ.Rm5I with the same scale.
    /// </summary>
    public static string FormatZeroableValue(yxda.Cxdq<double> value, double scale)
    {
      if (!value.Indeterminate)
        return value.Value != 0.0 ? pxAF.gxAJ.Rm5I(value.Value, scale) : rvnn[0];
      return "";
    }

    /// <summary>
    /// Gives exactly what FormatZeroableValue gives for the same value and scale.
    /// </summary>
    public static string FormatOptionalValue(yxda.Cxdq<double> value, double scale) => FormatZeroableValue(value, scale);

    /// <summary>
    /// Works like IveJ but has no rvnn[0] case: every text goes through Bm5l, and the result must
    /// lie between mvnU and CvnY, or the call returns (false, -1.0).
    /// </summary>
    public static (bool parsedSuccessfully, double value) yveR(
      object input,
      double scale)
    {
      if (global::MelsaVan.StringExtensions.IsEmpty(input))
        return (parsedSuccessfully: false, value: -1.0);
      try
      {
        double appliedValue = pxAF.gxAJ.Bm5l(input, scale);
        if (!global::Shared.Numerics.NumberExtensions.IsBetween(appliedValue, mvnU, CvnY, true))
          return (parsedSuccessfully: false, value: -1.0);
        return (parsedSuccessfully: true, value: appliedValue);
      }
      catch (FormatException ex)
      {
        return (parsedSuccessfully: false, value: -1.0);
      }
    }

    /// <summary>
    /// Writes a font size typed as text into target, checked by yveR; empty text leaves it as it was.
    /// </summary>
    public static bool OveO(yxda.Cxdq<double> target, object text, double scale) => HveB(target, text, scale, yveR);

    /// <summary>
    /// Unlike FormatZeroableValue, zero has no special text here; every determinate value goes
    /// through Rm5I.
    /// </summary>
    public static string bvex(yxda.Cxdq<double> value, double scale)
    {
      if (!value.Indeterminate)
        return pxAF.gxAJ.Rm5I(value.Value, scale);
      return "";
    }

    /// <summary>
    /// Returns true and leaves target unchanged for null or empty input. It returns false, also
    /// without writing, when double.Parse throws a FormatException. So false means only that the
    /// text was not a number.
    /// </summary>
    public static bool mvea(yxda.Cxdq<double> target, object input)
    {
      if (string.IsNullOrEmpty((string) input))
        return true;
      try
      {
        // double.Parse uses the current culture, and the parsed number goes through global::Shared.Numerics.NumberExtensions.NormalizeAngle
        // before it is stored.
        target.jm3n(global::Shared.Numerics.NumberExtensions.NormalizeAngle(double.Parse((string) input)));
        return true;
      }
      catch (FormatException ex)
      {
        return false;
      }
    }

    /// <summary>
    /// Uses the current culture, as the double.Parse in mvea does, so the text this returns can be
    /// parsed back there.
    /// </summary>
    public static string FormatRawValue(yxda.Cxdq<double> value)
    {
      if (!value.Indeterminate)
        return value.Value.ToString();
      return "";
    }

    /// <summary>
    /// Draws a horizontal guide from start to endX while keeping start.Y; DrawGuide does the
    /// drawing.
    /// </summary>
    public static void fveg(
      object graphics,
      global::Geometry.Vector2D start,
      double endX,
      bool highlighted = true,
      bool drawMarker = true)
    {
      DrawGuide(graphics, start, new global::Geometry.Vector2D(endX, start.Y), highlighted, drawMarker);
    }

    /// <summary>
    /// Draws a vertical guide from start to endY while keeping start.X; DrawGuide does the drawing.
    /// </summary>
    public static void LveP(
      object graphics,
      global::Geometry.Vector2D start,
      double endY,
      bool highlighted = true,
      bool drawMarker = true)
    {
      DrawGuide(graphics, start, new global::Geometry.Vector2D(start.X, endY), highlighted, drawMarker);
    }

    /// <summary>
    /// Strokes the line with a 2.0-wide pen, in the accent colour when highlighted and the warning
    /// colour otherwise. When drawMarker is set, it then draws an ellipse at start, filled with the
    /// background colour and outlined with the same pen.
    /// </summary>
    private static void DrawGuide(
      object graphics,
      global::Geometry.Vector2D start,
      global::Geometry.Vector2D end,
      bool highlighted,
      bool drawMarker = true)
    {
      global::Strokes.StrokePen pen = new global::Strokes.StrokePen(
        highlighted ? avcn().PrimaryUiAccentColor : avcn().WarningColor, 2.0);
      ((Ix7j.jx7C) graphics).oCyy(pen, start, end);
      // The line is stroked before the marker, so the marker covers the end of the line at start.
      if (!drawMarker)
        return;
      global::Quaratia.RectD? nullable = new global::Quaratia.RectD?();
      rxAc.PathData marker = new rxAc.PathData(nullable, BoxModel.BorderBox);
      // Only the start point gets a marker; the far end has none.
      marker.AddEllipse((nxqb.IPointQuad) rvUB.CenteredAt(start));
      ((Ix7j.jx7C) graphics).gCy3(avcn().PrimaryBackgroundColor.Pm7S(), marker);
      ((Ix7j.jx7C) graphics).tCyd(pen, marker);
    }

    /// <summary>
    /// Paints a separator in one of three forms: a vertical centre line, a horizontal line broken
    /// around the text of a non-empty TextLabel, or a plain horizontal centre line. A null
    /// thickness falls back to DefaultLineThickness (1.0).
    /// </summary>
    public void vve3(
      Ix7j.jx7C graphics,
      GnV.JnP control,
      nxAg.NxAU color,
      bool vertical = false,
      int inset = 0,
      double? thickness = null)
    {
      global::Strokes.StrokePen pen =
        new global::Strokes.StrokePen(color, thickness.HasValue ? thickness.GetValueOrDefault() : DefaultLineThickness);
      if (vertical)
      {
        // The centre coordinate goes through global::Shared.Numerics.NumberExtensions.Floor before the line is drawn, so a 1-unit
        // line lands on a consistent position.
        double x = global::Shared.Numerics.NumberExtensions.Floor(control.Width / 2.0);
        gxqi.Qxqy bounds = control.ClientRectangle;
        // inset is taken off both the top and the bottom of the vertical line.
        graphics.oCyy(pen, x, inset, x, bounds.Bottom - inset);
      }
      else if ((object) control is V0H.TextLabel label && global::MelsaVan.StringExtensions.IsNotEmpty(label.Text))
      {
        bxAt.VxAv textFormat = bxAt.VxAv.Default;
        textFormat.HorizontalAlignment = AxStringAlignment.Center;
        textFormat.VerticalAlignment = label.VerticalAlignment;
        textFormat.Trimming = label.Trimming;
        // An inactive label is drawn in the disabled text colour instead of its own style.
        bxAi.MxAy textBrush = new bxAi.MxAy(label.IsEffectivelyActive()
          ? label.GetStyle()
          : avcn().DisabledTextColor);
        graphics.fCxL(label.Text, label.Font, (yxAb.GxAR) textBrush, label.ClientRectangle, textFormat);
        // The 10000.0 width lets the measured width come from the text itself, not from the label
        // size.
        global::Quaratia.SizeD textSize = AppRuntime.AppHost.MeasureString(label.Text, label.Font,
          LineHeightOptions.Default, 10000.0, true);
        double y = global::Shared.Numerics.NumberExtensions.Floor(control.Height / 2.0);
        // Leaves a 15-unit gap on each side of the text. For example, with a width of 200 and a
        // text width of 60, the left piece runs from 0 to 55 and the right piece starts at 145.
        graphics.oCyy(pen, 0.0, y, control.Width / 2.0 - textSize.Width / 2.0 - 15.0, y);
        double x = control.Width / 2.0 + textSize.Width / 2.0 + 15.0;
        gxqi.Qxqy bounds = control.ClientRectangle;
        graphics.oCyy(pen, x, y, bounds.Right, y);
      }
      else
      {
        // inset is taken off both ends of the horizontal line.
        double y = global::Shared.Numerics.NumberExtensions.Floor(control.Height / 2.0);
        gxqi.Qxqy bounds = control.ClientRectangle;
        graphics.oCyy(pen, inset, y, bounds.Right - inset, y);
      }
    }

    /// <summary>
    /// Can draw an underline at bounds offset by cvSS(), then draws the text above it. The text
    /// bottom sits at bounds.Y, and its top is clamped at 0. For example, with bounds.Y = 10 and a
    /// text height of 14, the top is 0, not -4.
    /// </summary>
    public void DrawSectionHeader(
      Ix7j.jx7C graphics,
      gxqi.Qxqy bounds,
      string text,
      pxAF.gxAJ font,
      double textLeft,
      bool drawUnderline)
    {
      if (drawUnderline)
      {
        global::Quaratia.RectD? nullable = new global::Quaratia.RectD?();
        rxAc.PathData underline = new rxAc.PathData(nullable, BoxModel.BorderBox);
        underline.VmNu(new global::Quaratia.RectD(0.0, 0.0, 0.0, 1.0));
        gxqi.Qxqy lineBounds = bounds + cvSS();
        underline.AddLine(lineBounds.LChf(), lineBounds.QChL());
        // The stroke is wrapped in Save and kCyG with that state, so anything the underline stroke
        // changes in the graphics state ends there.
        Qx74.Nx7L state = graphics.Save();
        graphics.tCyd(avcn().PrimaryBorderColor.lm7n(1.0), underline);
        graphics.kCyG(state);
      }
      // A null or empty text still draws the underline; the return comes after it.
      if (string.IsNullOrEmpty(text))
        return;
      global::Quaratia.SizeD textSize = graphics.XCxp(text, font, 65000.0, true);
      double top = Math.Max(bounds.Y - textSize.Height, 0.0);
      gxqi.Qxqy rect = new gxqi.Qxqy(new global::Geometry.Vector2D(textLeft, top), textSize);
      graphics.fCxL(text, font, avcn().PrimaryTextColor.Pm7S(), rect);
    }

    /// <summary>
    /// Draws text clipped to bounds. Save is called before the clip and kCyG with the saved state
    /// is called at the end, so the clip does not carry over to later drawing.
    /// </summary>
    public void gveK(
      Ix7j.jx7C graphics,
      string text,
      pxAF.gxAJ font,
      GxQJ.NxQk textStyle,
      bxAt.VxAv format,
      bool enabled,
      gxqi.Qxqy bounds,
      bool unboundedWidth = false)
    {
      Qx74.Nx7L state = graphics.Save();
      // The clip is copied from bounds before the width is widened, so text in unboundedWidth mode
      // is still cut at the original right edge.
      gxqi.Qxqy clip = bounds;
      bounds.Width -= 0.0;
      graphics.UCx7(clip, CombineMode.Intersect);
      yxAb.GxAR color;
      if (!enabled)
        color = avcn().DisabledTextColor.Pm7S();
      else
        color = textStyle.MCx1((nxqb.IPointQuad) bounds, false);
      // Adding double.MaxValue to the width keeps the layout rectangle from narrowing the text. It
      // does not change the clip.
      gxqi.Qxqy rect = bounds + (unboundedWidth ? new global::Quaratia.SizeD(double.MaxValue, 0.0) :
        global::Quaratia.SizeD.Zero);
      graphics.fCxL(text, font, color, rect, format);
      graphics.kCyG(state);
    }

    /// <summary>
    /// Paints a row of segments: the outer border first, then a highlight or divider for each
    /// segment. segments must be an object[] of GnV.JnP. An empty array draws nothing.
    /// </summary>
    public static void zveG(
      object graphics,
      gxqi.Qxqy bounds,
      object segments,
      bool enabled)
    {
      int count = ((Array) segments).Length;
      if (count < 1)
        return;
      // A lone segment gets one full rounded border that reflects its own selection. It is enabled
      // only if both it and the group are enabled.
      if (1 == count)
      {
        GnV.JnP single = (GnV.JnP) ((object[]) segments)[0];
        qveI(graphics, bounds, single.RsoB(), single.IsEffectivelyActive() & enabled, true, false);
        return;
      }

      // With several segments, the outer border is always drawn unhighlighted; selection is drawn
      // per segment below it.
      qveI(graphics, bounds, false, enabled, true, false);
      for (int index = 0; index < count; ++index)
      {
        GnV.JnP segment = (GnV.JnP) ((object[]) segments)[index];
        bool isFirst = index == 0;
        bool isLast = count - 1 == index;
        bool isMiddle = !(isFirst | isLast);
        bool selected = segment.RsoB();
        bool segmentEnabled = segment.IsEffectivelyActive() & enabled;
        gxqi.Qxqy segmentBounds = segment.Bounds;
        // A selected first or last segment gets its own rounded outline, with corners on its outer
        // side only: Left for the first segment, Right for the last.
        if (!isMiddle & selected)
        {
          qveI(graphics, segmentBounds, selected, segmentEnabled, true, false,
            isFirst ? Quaratia.Platform.Position.Left : Quaratia.Platform.Position.Right);
        }
        else if (!isLast)
        {
          // A selected middle segment is outlined as a full rectangle. An unselected one gets a
          // single line between the dCh9 and QChL points of its bounds.
          global::Strokes.StrokePen pen = GetBorderPen(selected, segmentEnabled);
          if (selected)
            ((Ix7j.jx7C) graphics).JCyH(pen, segmentBounds);
          else
            ((Ix7j.jx7C) graphics).oCyy(pen, segmentBounds.dCh9(), segmentBounds.QChL());
        }
      }
    }

    /// <summary>
    /// Uses the highlight colour only when highlighted and enabled are both true; otherwise it uses
    /// the pCeB colour.
    /// </summary>
    private static global::Strokes.StrokePen GetBorderPen(bool highlighted, bool enabled)
    {
      nxAg.NxAU color = highlighted & enabled ? avcn().UCeT() : avcn().pCeB();
      // Disabled colours stay at 0.2 alpha through rveZ, whichever base colour was chosen.
      if (!enabled)
        color = rveZ(color);
      return color.lm7n(1.0);
    }

    /// <summary>
    /// Paints a split button whose drop-down part is the rightmost 12 units. For example, with a
    /// width of 80, the main part is 68 wide and the drop-down starts at X + 68. A highlight on the
    /// main part wins over one on the drop-down. The border is then drawn over the whole button
    /// with all the given corners.
    /// </summary>
    public static void WveE(
      object graphics,
      gxqi.Qxqy bounds,
      bool mainHighlighted,
      bool dropDownHighlighted,
      bool mainEnabled,
      bool enabled,
      bool drawBorder = true,
      Quaratia.Platform.Position corners = Quaratia.Platform.Position.All,
      double radius = 4.0)
    {
      if (mainHighlighted & mainEnabled)
      {
        rxAc.PathData mainShape = new rxAc.PathData(0.0, BoxModel.BorderBox);
        // The main part is rounded on its left only when corners includes BottomLeft.
        Quaratia.Platform.Position mainCorners =
          (corners & Quaratia.Platform.Position.BottomLeft) == Quaratia.Platform.Position.BottomLeft
            ? Quaratia.Platform.Position.Left
            : Quaratia.Platform.Position.None;
        mainShape.AddRoundedRectangle((nxqb.IPointQuad) (bounds - new global::Quaratia.SizeD(12.0, 0.0)), radius, mainCorners);
        ((Ix7j.jx7C) graphics).gCy3(avcn().ICeq().Pm7S(), mainShape);
      }
      else if (dropDownHighlighted & enabled)
      {
        rxAc.PathData dropDownShape = new rxAc.PathData(0.0, BoxModel.BorderBox);
        // The drop-down part is rounded on its right only when corners includes TopRight.
        Quaratia.Platform.Position dropDownCorners =
          (corners & Quaratia.Platform.Position.TopRight) == Quaratia.Platform.Position.TopRight
            ? Quaratia.Platform.Position.Right
            : Quaratia.Platform.Position.None;
        double offset = bounds.Width - 12.0;
        dropDownShape.AddRoundedRectangle(
          (nxqb.IPointQuad) new gxqi.Qxqy(bounds.X + offset, bounds.Y, bounds.Size - new global::Quaratia.SizeD(offset, 0.0)),
          radius, dropDownCorners);
        ((Ix7j.jx7C) graphics).gCy3(avcn().ICeq().Pm7S(), dropDownShape);
      }

      if (!drawBorder)
        return;
      rxAc.PathData border = new rxAc.PathData(1.0, BoxModel.BorderBox);
      border.AddRoundedRectangle((nxqb.IPointQuad) bounds, radius, corners);
      ((Ix7j.jx7C) graphics).tCyd(GetBorderPen(mainHighlighted | dropDownHighlighted, enabled), border);
    }

    /// <summary>
    /// Builds one rounded path. It can fill the path and can then stroke it with the pen from
    /// GetBorderPen.
    /// </summary>
    public static void qveI(
      object graphics,
      gxqi.Qxqy bounds,
      bool highlighted,
      bool enabled,
      bool drawBorder,
      bool fill,
      Quaratia.Platform.Position corners = Quaratia.Platform.Position.All,
      double radius = 4.0,
      nxAg.NxAU? fillColor = null)
    {
      rxAc.PathData fxAb = new rxAc.PathData(1.0, BoxModel.BorderBox);
      fxAb.AddRoundedRectangle((nxqb.IPointQuad) bounds, radius, corners);
      if (fill)
      {
        // A fillColor is used only when SmVc() is false on it, and it is faded through rveZ when
        // the control is disabled. Without one, the path is filled only when the control is both
        // enabled and highlighted.
        if (fillColor.HasValue && !fillColor.Value.SmVc())
        {
          nxAg.NxAU color = enabled
            ? fillColor.Value
            : rveZ(fillColor.Value);
          ((Ix7j.jx7C) graphics).gCy3(color.Pm7S(), fxAb);
        }
        else if (enabled & highlighted)
          ((Ix7j.jx7C) graphics).gCy3(avcn().ICeq().Pm7S(), fxAb);
      }

      if (!drawBorder)
        return;
      ((Ix7j.jx7C) graphics).tCyd(GetBorderPen(highlighted, enabled), fxAb);
    }

    /// <summary>
    /// Sets the alpha to 0.2 whatever alpha the colour had before.
    /// </summary>
    public static nxAg.NxAU rveZ(nxAg.NxAU color) => color.WithAlpha(0.2);
    public double rvN2() => 1000.0;
    public double hvN5() => 3000.0;
    public global::Geometry.Vector2D yvNc() => new global::Geometry.Vector2D(0.0, 20.0);

    /// <summary>
    /// Skips painting when the control's tvZw() bounds have zero width or zero height.
    /// </summary>
    public void vveQ(Ix7j.jx7C graphics, WvJ.yvk control)
    {
      gxqi.Qxqy bounds = control.tvZw();
      if (bounds.Width == 0.0)
        return;
      bounds = control.tvZw();
      double height = bounds.Height;
      if (height == 0.0)
        return;
      ControlType controlType = control.Cvlc();
      switch (controlType)
      {
        case ControlType.Button:
          Bvcm(graphics, control, false, 2.0, null, null, null, null);
          break;
        case ControlType.ButtonGroup:
          VvcJ(graphics, (fvY.DvF) (object) control);
          break;
        case ControlType.PlusMinusButton:
          Evck(graphics, control.tvZw(), G2e.a2K.bviR(control.State), ControlState.Normal);
          break;
        case ControlType.Checkbox:
          Kvca(graphics, control);
          break;
        case ControlType.RadioButton:
          Evcg(graphics, control);
          break;
        case ControlType.DropDownList:
        case ControlType.ComboBox:
          yvc4(graphics, control);
          break;
        case ControlType.TextBox:
          wvcq(graphics, control);
          break;
        case ControlType.SplitButton:
        case ControlType.DropDownButton:
          Avcu(graphics, (xvE.kvh) (object) control);
          break;
        case ControlType.GridHeader:
          SvcO(graphics, control, false, false, false, 3.0);
          break;
        // A ControlType with no case here throws instead of painting nothing.
        default:
          throw new ArgumentOutOfRangeException();
      }
    }
  }
}
