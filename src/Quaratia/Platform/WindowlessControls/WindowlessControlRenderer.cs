/*
 * Draws pieces of windowless controls onto an IRenderEngine: link-style button text, checkmarks
 * and check fills, striped hatches, vertical dividers, dropdown and combo box frames, a close
 * glyph and team buttons. Colors come from ColorPalette or caller overrides, and hover, disabled
 * and selection flags are read through StateHelper. BindingState and ComboBoxState only fill in a
 * ControlPaint and pass it to DrawButtonBorder or DrawComboBox. DrawTeamButtonBorder paints in
 * layers (background, selection, hover, outline, focus, text), so each later layer covers the
 * earlier ones. DrawTeamButtonText intersects the engine's clip with a rounded shape and leaves
 * that clip set when it returns.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Drawing;

namespace Quaratia.Platform.WindowlessControls
{
  public abstract partial class WindowlessControlRenderer
  {
    #region Class-Building Methods

    #region Buttons

    /// <summary>
    /// Picks font and brush by context, and the first matching context returns. Any other context
    /// falls through to the underlineMode rule at the end.
    /// </summary>
    public void DrawButtonText(
      IRenderEngine g,
      ButtonRenderState state,
      string text,
      IFontInfo font,
      Rectangle textBounds,
      ControlContext context,
      LinkUnderlineMode underlineMode,
      AxStringAlignment align)
    {
      var format = new StringFormat(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, AxStringFormatFlags.None);

      // Only vertical alignment follows align; horizontal alignment stays Near.
      format.VerticalAlignment = align;

      // The warning context is always underlined, whatever underlineMode is.
      if (context == ControlContext.WelcomeScreenWarning)
      {
        g.DrawString(text, font.AsUnderlined(), StateHelper.WarningTextBrush(state, ColorPalette.WarningTextColor, ColorPalette.WarningTextMouseoverColor, ColorPalette.WarningTextDisabledColor), textBounds, format);

        return;
      }

      if (context == ControlContext.PanelExt)
      {
        g.DrawString(text, font, StateHelper.TextBrush(state, ColorPalette.LinkColor, ColorPalette.LinkMouseoverColor, ColorPalette.MediumTextColor), textBounds, format);

        return;
      }
      else if (context == ControlContext.WelcomeScreen)
      {
        // Bold font, with DisabledTextColor as the disabled brush instead of the MediumTextColor
        // used by the other link paths.
        g.DrawString(text + " REMOVE GLYPH", font.AsBold(), StateHelper.TextBrush(state, ColorPalette.LinkColor, ColorPalette.LinkMouseoverColor, ColorPalette.DisabledTextColor), textBounds, format);

        return;
      }

      if (context == ControlContext.AdaptiveRemove)
      {
        // Underlined only when enabled and hovered. The brush is always MediumTextColor, whatever
        // the state.
        g.DrawString(text, StateHelper.Disabled(state) || !StateHelper.MouseOver(state) ? font : font.AsUnderlined(), ColorPalette.MediumTextColor.ToBrush(), textBounds, format);

        return;
      }

      // Never gives no underline. Mouseover underlines only when enabled and hovered. Any other
      // mode always underlines.
      if ((underlineMode != LinkUnderlineMode.Mouseover || !StateHelper.Disabled(state) && StateHelper.MouseOver(state)) && underlineMode != LinkUnderlineMode.Never)
        font = font.AsUnderlined();

      g.DrawString(text, font, StateHelper.TextBrush(state, ColorPalette.LinkColor, ColorPalette.LinkMouseoverColor, ColorPalette.MediumTextColor), textBounds, format);
    }

    #endregion

    #region Checkboxes and Radios

    /// <summary>
    /// Draws a three-point tick scaled to bubble.Width. With width 14, unit num is 1 and the stroke
    /// is 3, so the points are (box.X+3, center.Y), (center.X-1, box.Bottom-4) and (box.Right-3,
    /// box.Y+3).
    /// </summary>
    public void DrawCheckmark(
      IRenderEngine g,
      Rectangle bubble,
      bool isEnabled,
      Paint paint = null)
    {
      double num = bubble.Width / 14.0;
      double width = num * 3.0;

      MediumColor circle;
      if (paint != null)
      {
        circle = paint.Color;
      }
      else
      {
        // Without paint, the color is one of two renderer fields chosen by isEnabled.
        circle = isEnabled ? JUEM : XUEq;
      }

      Pen pen = new Pen(circle, width);

      // A square of side bubble.Width, placed by RectangleExtensions.Center against bubble, so the
      // tick keeps its proportions if bubble is not square.
      Rectangle box = RectangleExtensions.Center(new Rectangle(bubble.Location, new Size(bubble.Width, bubble.Width)), bubble);
      Point center = box.Center;

      Point[] points = new Point[]
      {
        new Point(box.X + width, center.Y),
        new Point(center.X - num, box.Bottom - width - num),
        new Point(box.Right - width, box.Y + width)
      };

      g.DrawLines(pen, points);
    }

    public void DrawCheckFill(IRenderEngine a, Rectangle r, bool isEnabled, Paint paint = null)
    {
      // One quarter of the width. For example, width 16 gives 4, which is taken off the centered
      // square before filling.
      double num = 2.0 * r.Width / 8.0;

      Brush brush;
      if (paint != null)
      {
        // The paint brush is built over the whole r, not over the reduced square that is filled.
        brush = paint.CreateBrush((Bounds) r, false);
      }
      else
      {
        brush = new SolidBrush(isEnabled ? JUEM : XUEq);
      }

      ShapeData shape = new ShapeData(null, BoxModel.BorderBox);

      Rectangle box = RectangleExtensions.Center(new Rectangle(r.Location, new Size(r.Width, r.Width)), r);
      shape.SetBounds((Bounds) (box - num));

      a.FillPath(brush, shape);
    }

    #endregion

    public Rectangle ComboBoxArrow(Rectangle a)
    {
      return a + 1.0;
    }

    public double CheckThickness
    {
      get { return 20.0; }
    }

    /// <summary>
    /// Fills horizontal bands of height h from b.Y downward, cycling through colors. For example,
    /// Y=0, Bottom=10, h=4 and two colors gives bands at 0, 4 and 8 in colors 0, 1, 0. The last
    /// band is full height and reaches 12. h must be positive for the loop to advance, and colors
    /// needs at least one entry because colors[index] is read before the modulo.
    /// </summary>
    public void DrawRepeatBoxHatch(IRenderEngine g, Rectangle b, double h, System.Collections.Generic.List<string> colors)
    {
      var index = 0;
      for (double y = b.Y; y < b.Bottom; y += h)
      {
        var c = new SolidBrush(ColorPalette.ColorFromName(colors[index]));
        var p = ShapeData.Create(new Rectangle(b.X, y, b.Width, h), new CornerRadius(0.0), BoxModel.BorderBox, 0.0);

        g.FillPath(c, p);

        ++index;
        index %= colors.Count;
      }
    }

    /// <summary>
    /// Draws full-height vertical lines at running offsets. Each divider is added to the running X
    /// before its line is drawn, and steps is added after it. For example, X=0, dividers [10, 20]
    /// and steps 1 give lines at 10 and 31.
    /// </summary>
    public void DrawShapeBorders(
      IRenderEngine a,
      Rectangle r,
      IEnumerable<double> dividers,
      double steps)
    {
      Point topLeft = r.TopLeft();
      Point bottomLeft = r.BottomLeft();
      foreach (double divider in dividers)
      {
        topLeft.X += divider;
        bottomLeft.X += divider;

        a.DrawLine(ColorPalette.DividerColor.ToPen(1.0), topLeft, bottomLeft);

        topLeft.X += steps;
        bottomLeft.X += steps;
      }
    }

    /// <summary>
    /// Describes the area as a non-dropdown DropDownList with no text and draws only its border.
    /// </summary>
    public void BindingState(IRenderEngine a, Rectangle r, ButtonRenderState state, ControlSize size, ControlContext c, bool selected)
    {
      ControlPaint controlDrawSpec = new()
      {
        Context = c,
        Type = ControlType.DropDownList,
        IsDropdown = false,
        State = StateHelper.ToControlState(state),
        Size = size,
        Bounds = r,
        Text = "",
        IsSelected = selected
      };

      this.DrawButtonBorder(a, controlDrawSpec);
    }

    /// <summary>
    /// Same packaging as BindingState, but as a dropdown ComboBox drawn through DrawComboBox.
    /// </summary>
    public void ComboBoxState(IRenderEngine a, Rectangle r, ButtonRenderState state, ControlSize size, ControlContext c, bool selected)
    {
      ControlPaint controlDrawSpec = new()
      {
        Context = c,
        Type = ControlType.ComboBox,
        IsDropdown = true,
        State = StateHelper.ToControlState(state),
        Size = size,
        Bounds = r,
        Text = "",
        IsSelected = selected
      };

      this.DrawComboBox(a, controlDrawSpec);
    }

    #region Statics

    /// <summary>
    /// a must be an IRenderEngine or the cast throws. val1 is half the width rounded away from
    /// zero: width 9 gives 4.5, which becomes 5. The method draws a black box, fills its interior
    /// one unit inside with the window background, draws a horizontal bar at Y+val1 from X+1 to
    /// X+val1+4, and draws a vertical stem down to Bottom from the box's middle (X+4.5 for width
    /// 9).
    /// </summary>
    public static void DrawCloseButton(object a, Rectangle r)
    {
      double val1 = Math.Round(r.Width / 2.0, 0, MidpointRounding.AwayFromZero);
      MediumColor brush = MediumColor.Black;
      Pen pen = brush.ToPen(1.0);

      ((IRenderEngine) a).DrawRectangle(pen, new Rectangle(r.X + 2.0, r.Y + 1.0, val1, val1 - 1.0));

      brush = MediumColor.WindowBackground;
      ((IRenderEngine) a).FillRectangle(brush.ToBrush(), new Rectangle(r.X + 3.0, r.Y + 2.0, val1 - 1.0, val1 - 2.0));

      ((IRenderEngine) a).DrawLine(pen, r.X + 1.0, r.Y + val1, r.X + val1 + 4.0, r.Y + val1);

      ((IRenderEngine) a).DrawLine(pen, r.X + 2.0 + val1 / 2.0, r.Y + val1, r.X + 2.0 + val1 / 2.0, r.Bottom);
    }

    /// <summary>
    /// a and b are cast to IRenderEngine and ControlPaint. A wrong type throws an
    /// InvalidCastException.
    /// </summary>
    public static void DrawTeamButtonBorder(
      object a,
      object b,
      bool isToggle = false,
      double thickness = 2.0,
      MediumColor? backgroundColor = null,
      MediumColor? mouseOverBackgroundColor = null,
      MediumColor? borderColor = null,
      MediumColor? mouseOverBorderColor = null)
    {
      IRenderEngine engine = (IRenderEngine) a;
      ControlPaint controlDrawSpec = (ControlPaint) b;
      ControlState lcState = controlDrawSpec.State;

      bool isEnabled = !StateHelper.IsDisabled(lcState);
      bool isHovering = controlDrawSpec.ShowsHover && isEnabled && StateHelper.IsMouseOver(lcState);
      bool isSelected = StateHelper.IsSelected(lcState);
      bool showFocus = StateHelper.IsFocused(lcState) && controlDrawSpec.Context != ControlContext.AlignmentControl && !controlDrawSpec.HideFocus;
      // Flat buttons and the Tab, AnnEditor and PanelExt contexts get no background or outline.
      // Only these frameless buttons receive the hover fill below.
      bool drawFrame = !controlDrawSpec.IsFlat
        && controlDrawSpec.Context != ControlContext.Tab
        && controlDrawSpec.Context != ControlContext.AnnEditor
        && controlDrawSpec.Context != ControlContext.PanelExt;

      Rectangle bounds = controlDrawSpec.Bounds;

      if (drawFrame)
      {
        // When enabled, the framed background is backgroundColor or, by default,
        // ButtonMouseoverColor even when not hovered. mouseOverBackgroundColor is not used on this
        // path.
        MediumColor background = !isEnabled ? ColorPalette.DisabledButtonColor : backgroundColor ?? ColorPalette.ButtonMouseoverColor;

        engine.FillPath(background.ToBrush(), ShapeData.CreateInset(bounds, thickness, new CornerRadius(0.0), BoxModel.BorderBox, Position.All));
      }

      // Only PanelExt and ImageControl get a selection fill. ImageControl's is translucent (alpha
      // 175) over the background. For PanelExt, a hover fill drawn next covers it.
      if (isSelected)
      {
        if (controlDrawSpec.Context == ControlContext.PanelExt)
        {
          engine.FillPath(ColorPalette.ExtSelectedColor.ToBrush(), ShapeData.CreateInset(bounds, thickness, new CornerRadius(0.0), BoxModel.BorderBox, Position.All));
        }

        if (controlDrawSpec.Context == ControlContext.ImageControl)
        {
          engine.FillPath(ColorPalette.PrimaryBorderColor.WithAlpha(175).ToBrush(), ShapeData.CreateInset(bounds, thickness, new CornerRadius(0.0), BoxModel.BorderBox, Position.All));
        }
      }

      if (isHovering && !drawFrame)
      {
        if (controlDrawSpec.Context == ControlContext.PanelExt)
        {
          engine.FillPath(ColorPalette.ExtMouseoverColor.ToBrush(), ShapeData.CreateInset(bounds, thickness, new CornerRadius(0.0), BoxModel.BorderBox, Position.All));
        }
        else
        {
          Brush hoverBrush = mouseOverBackgroundColor?.ToBrush() ?? ColorPalette.ButtonMouseoverColor.ToBrush();

          engine.FillPath(hoverBrush, ShapeData.CreateInset(bounds, thickness, new CornerRadius(0.0), BoxModel.BorderBox, Position.All));
        }
      }

      if (drawFrame)
      {
        MediumColor outline;

        // Disabled wins. Then non-toggle buttons use button border colors. Unselected toggles use
        // contrast colors. Selected toggles always use the accent color, ignoring borderColor and
        // mouseOverBorderColor.
        if (StateHelper.IsDisabled(lcState))
        {
          outline = ColorPalette.DisabledBorderColor;
        }
        else if (!isToggle)
        {
          outline = isHovering
            ? mouseOverBorderColor ?? ColorPalette.ButtonMouseOverBorderColor
            : borderColor ?? ColorPalette.ButtonBorderColor;
        }
        else if (!isSelected)
        {
          outline = isHovering
            ? mouseOverBorderColor ?? ColorPalette.StrongContrastUiColor
            : borderColor ?? ColorPalette.SoftContrastUiColor;
        }
        else
        {
          outline = ColorPalette.PrimaryUiAccentColor;
        }

        ShapeData border = new ShapeData(1.0, BoxModel.BorderBox);
        border.SetRoundedRectangle((Bounds) bounds, thickness, Position.All);

        engine.DrawPath(outline.ToPen(1.0), border);
      }

      if (showFocus)
      {
        // The focus ring is drawn after the outline, so it appears on top of it.
        DrawFocusBorder(a, bounds, thickness);
      }

      if (!string.IsNullOrEmpty(controlDrawSpec.Text))
      {
        // ControlSize.Micro uses MicroFont, and every other size uses DefaultFont.
        IFontInfo font = controlDrawSpec.Size != ControlSize.Micro ? Current.DefaultFont : Current.MicroFont;

        StringFormat format = new StringFormat(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, AxStringFormatFlags.None);
        format.HorizontalAlignment = AxStringAlignment.Center;
        format.VerticalAlignment = AxStringAlignment.Center;
        format.Trimming = AxStringTrimming.Word;

        MediumColor textColor;
        // The first match wins: disabled, then PanelExt, then a selected toggle, then
        // WelcomeScreen when not hovered.
        if (!isEnabled)
          textColor = ColorPalette.DisabledTextColor;
        else if (controlDrawSpec.Context == ControlContext.PanelExt)
          textColor = ColorPalette.ExtTextColor;
        else if (isToggle && isSelected)
          textColor = ColorPalette.IconSelectedColor;
        else if (controlDrawSpec.Context == ControlContext.WelcomeScreen && !isHovering)
          textColor = ColorPalette.DefaultTextColor;
        else
          textColor = ColorPalette.PrimaryTextColor;

        engine.DrawString(controlDrawSpec.Text, font, textColor.ToBrush(), bounds, format);
      }
    }

    /// <summary>
    /// Fills a rounded, clipped rectangle with a color chosen by team state, then centers the text
    /// in it. callingEngine must be an IRenderEngine and text must be a string, or the casts throw.
    /// </summary>
    public static void DrawTeamButtonText(object callingEngine, TeamButtonState state, Rectangle bounds, object text, ButtonRenderState renderState)
    {
      IRenderEngine engine = (IRenderEngine) callingEngine;

      MediumColor fill = MediumColor.Empty;

      switch (state)
      {
        case TeamButtonState.Create:
        // Create and Finished share one color. Any state not listed leaves fill as
        // MediumColor.Empty.
        case TeamButtonState.Finished:
          fill = ColorPalette.TeamCreateButtonColor;
          break;
        case TeamButtonState.Operation:
          fill = ColorPalette.TeamOperationButtonColor;
          break;
        case TeamButtonState.Save:
          fill = ColorPalette.TeamSaveButtonColor;
          break;
      }

      // Operation keeps its base color and normal text color even when disabled or hovered.
      if (state != TeamButtonState.Operation)
      {
        if (StateHelper.Disabled(renderState))
          fill = ColorPalette.DisabledVariant(fill);
        else if (StateHelper.MouseOver(renderState))
          fill = ColorPalette.HoverVariant(fill);
      }

      ShapeData matrixData2 = new ShapeData(null, BoxModel.BorderBox);
      matrixData2.SetRoundedRectangle((Bounds) bounds, 2.0, Position.All);

      // The rounded clip turns the plain FillRectangle into a rounded fill. The intersected clip
      // is still active after the method returns.
      engine.SetClip(matrixData2, CombineMode.Intersect);

      engine.FillRectangle(fill.ToBrush(), bounds);

      MediumColor textColor = StateHelper.Disabled(renderState) && state != TeamButtonState.Operation
        ? ColorPalette.TeamButtonDisabledTextColor
        : ColorPalette.TeamButtonTextColor;

      StringFormat format = new StringFormat(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, AxStringFormatFlags.None);
      format.HorizontalAlignment = AxStringAlignment.Center;
      format.VerticalAlignment = AxStringAlignment.Center;
      format.Trimming = AxStringTrimming.Word;

      engine.DrawString((string) text, Current.DefaultFont, textColor.ToBrush(), bounds, format);
    }

    /// <summary>
    /// increase is passed as the rounding argument of SetRoundedRectangle. DrawTeamButtonBorder
    /// supplies its own thickness here.
    /// </summary>
    private static void DrawFocusBorder(object g, Rectangle r, double increase = 2d)
    {
      MediumColor solid = ColorPalette.FocusBorderColor;

      var matrixData = new ShapeData(1.0, BoxModel.BorderBox);
      matrixData.SetRoundedRectangle((Bounds) r, increase, Position.All);

      ((IRenderEngine) g).DrawPath(solid.ToPen(1.0), matrixData);
    }

    #endregion

    #endregion
  }
}
