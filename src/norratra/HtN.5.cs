/*
 * Provides layout metrics and drawing routines for button-like controls. Most members return fixed
 * pixel values. Several pick a value by ControlSize, either by named cases or by the enum's
 * integer value, and xveN's result also feeds Fver, Yvep and vveS. Pvec builds a two-segment arrow
 * path beside a bounds rectangle and renders it, dropping render errors outside debug runs. wvez
 * paints a button in layers (highlight or fill shape, icon, text, then border), so each later
 * layer sits over the earlier ones, with colors taken from the set returned by avcn().
 */
namespace norratra
{
  using System;
  using System.Collections.Generic;
  using Quaratia.Platform;
  using a3j;
  using bxAt;
  using UxuM = global::Quaratia.SizeD;
  using G2e;
  using gxqi;
  using Ix7j;
  using LxAn;
  using nxAg;
  using nxqb;
  using ox7b;
  using uUy = global::MelsaVan.StringExtensions;
  using pxAF;
  using SxQx = global::Quaratia.RectD;
  using qxug;
  using rxAc;
  using SxqS;
  using zxA9 = global::Strokes.StrokePen;
  using vxqL = global::Geometry.Vector2D;
  using VxT4;
  using WvJ;
  using wxDc;
  using yxAb;

  public abstract partial class HtN
  {
    /// <summary>
    /// Draws a one-unit-wide horizontal arrow next to bounds, with an optional rounded background,
    /// colored by accent.
    /// </summary>
    private static void Pvec(object graph, ArrowStyle arrowStyle, Direction direction, Qxqy bounds, bool fillBackground, bool accent)
    {
      // The background always uses a fixed corner radius of 2, whatever the arrow style.
      if (fillBackground)
      {
        ((jx7C)graph).gCy3(avcn().PrimaryBorderColor.Pm7S(), PathData.FromRoundedCorners(bounds, 2.0, default(SxQx?), BoxModel.BorderBox, Position.All));
      }
      jxuU arrow = new jxuU();
      arrow.dW4s = new SxqM(bounds, 0.0);
      arrow.rW4m = BoxModel.BorderBox;
      // Only the first line end carries arrowStyle. The second end is None.
      arrow.LWqA().LineEnds = new pxTL(arrowStyle, ArrowStyle.None);
      vxqL tip;
      // The tip's base point depends on direction: Right starts from eChK() shifted 6 right, any
      // other direction from yChj() shifted 5 left.
      if (a2K.Right(direction))
      {
        tip = bounds.eChK() + new vxqL(6.0, 0.0);
      }
      else
      {
        tip = bounds.yChj() + new vxqL(-5.0, 0.0);
      }
      // Snapping Y to a half pixel centers the 1.0-wide stroke on one pixel row so it does not
      // blur across two. For example, 10.8 becomes 10.5.
      tip.Y = Math.Floor(tip.Y) + 0.5;
      double length;
      // Styles for which evR9 is true get a 16-unit shaft, all others 12.
      if (a2K.evR9(arrowStyle))
      {
        length = 16.0;
      }
      else
      {
        length = 12.0;
      }
      double offset;
      // The offset sign follows direction. With Right and a tip at (100, 10.5), length 12 puts the
      // tail at (112, 10.5). Other directions put the tail to the left.
      if (!a2K.Right(direction))
      {
        offset = -length;
      }
      else
      {
        offset = length;
      }
      vxqL tail = tip + new vxqL(offset, 0.0);
      List<xxAf> segments = new List<xxAf>();
      // The path runs tail to tip and back again. The return segment has index 1 and LmUt set to
      // false.
      segments.Add(new xxAf(tail, tip, 0));
      segments.Add(new xxAf(tip, tail, 1)
      {
        LmUt = false
      });
      arrow.IW4v = new List<List<xxAf>>
      {
        segments
      };
      arrow.qW4W = new zxA9(accent ? avcn().PrimaryUiAccentColor : avcn().StrongContrastUiColor, 1.0);
      // nWuS must run before mWqR draws. Outside f3C.RunDebug any exception is dropped and the
      // arrow is simply missing. In debug the bare throw rethrows with the stack intact.
      try
      {
        arrow.nWuS(0.0, true);
        arrow.mWqR((jx7C)graph);
      }
      catch (Exception)
      {
        if (f3C.RunDebug)
        {
          throw;
        }
      }
    }

    public double OvNS() => 20.0;

    public double NvNU() => 20.0;

    public double kvN6() => 104.0;

    public double EvNp() => 36.0;

    public double kvNA() => 30.0;

    public double bvNL() => 26.0;

    public double cvSw() => 24.0;

    public double AvSh() => 20.0;

    /// <summary>
    /// The mapping is by integer value: 1 gives 24 (cvSw), 2 or 3 give 20 (AvSh), 4 gives 30 (kvNA)
    /// and 7 gives 36 (EvNp). Every other value, including 0, 5 and 6, falls through to 26 (bvNL).
    /// </summary>
    public double xveN(ControlSize size)
    {
      switch ((int)size - 1)
      {
        case 0:
          return cvSw();
        case 1:
        case 2:
          return AvSh();
        case 3:
          return kvNA();
        case 6:
          return EvNp();
      }
      return bvNL();
    }

    public double UvSy() => 26.0;

    public double vveS(ControlSize size)
    {
      // Small is answered with UvSy (26) before xveN is consulted.
      if (size == ControlSize.Small)
      {
        return UvSy();
      }
      return xveN(size);
    }

    public double OvS0() => 4.0;

    public double GvSs() => 3.0;

    public double YvSW() => 2.0;

    /// <summary>
    /// RegularTall gives 6, RegularDoubleTall gives 17 and every other size gives OvS0 (4).
    /// </summary>
    public double xven(ControlSize size)
    {
      if (size == ControlSize.RegularTall)
      {
        return 6.0;
      }
      if (size == ControlSize.RegularDoubleTall)
      {
        return 17.0;
      }
      return OvS0();
    }

    public double GvSJ() => 7.0;

    public double gvSq() => 0.0;

    public double EvSO() => 4.0;

    public double jvSx() => 3.0;

    public double mvSi() => 2.0;

    /// <summary>
    /// Micro gives 3, RegularDoubleTall 7, RegularDoubleTallRegularFont 10, and every other size
    /// EvSO (4).
    /// </summary>
    public double XveU(ControlSize size)
    {
      if (size == ControlSize.Micro)
      {
        return 3.0;
      }
      if (size == ControlSize.RegularDoubleTall)
      {
        return 7.0;
      }
      if (size == ControlSize.RegularDoubleTallRegularFont)
      {
        return 10.0;
      }
      return EvSO();
    }

    public double zveY(ControlSize size)
    {
      // Integer values 7 and 8 give 15 and all others 5. xve6 uses the same 7/8 group.
      switch ((int)size - 7)
      {
        case 0:
        case 1:
          return 15.0;
        default:
          return 5.0;
      }
    }

    public double xve6(ControlSize size)
    {
      // Values 1 and 2 give 10, values 7 and 8 give 15, and anything else gives 12.
      switch ((int)size)
      {
        case 1:
        case 2:
          return 10.0;
        case 7:
        case 8:
          return 15.0;
        default:
          return 12.0;
      }
    }

    /// <summary>
    /// Returns a square with xveN's side, except RegularWide, which keeps that height but has a
    /// fixed width of 37.
    /// </summary>
    public UxuM Fver(ControlSize size)
    {
      double height = xveN(size);
      if (size == ControlSize.RegularWide)
      {
        return new UxuM(37.0, height);
      }
      return new UxuM(height, height);
    }

    public UxuM Yvep(ControlSize size)
    {
      UxuM box = Fver(size);
      // Width adds 2 plus tvSP (13) to Fver's width. A size mapping to 24 gives 39 by 24, and
      // RegularWide gives 52 wide.
      return new UxuM(box.Width + 2.0 + tvSP(), xveN(size));
    }

    public double tvSP() => 13.0;

    public double UveX(ControlSize size)
    {
      if (size == ControlSize.RegularDoubleTall)
      {
        return 20.0;
      }
      return 7.0;
    }

    public UxuM ovS3() => new UxuM(8.0, 0.0);

    public UxuM gvSK() => new UxuM(12.0, 0.0);

    public double WveA(ControlSize size)
    {
      return size == ControlSize.Mini ? 1.0 : 0.0;
    }

    public double FvSG() => 12.0;

    public double IvSI() => 4.0;

    public double gvSZ() => 5.0;

    public static int svSb() => 200;

    public static int FvS7() => 300;

    public static int ovS8() => 300;

    /// <summary>
    /// Caps the host option RCnD() at ovS8 (300): 250 stays 250 and 400 becomes 300. The option is
    /// read on every call.
    /// </summary>
    public static int Lvej() => (ovS8() < AppRuntime.AppHost.Options.RCnD()) ? ovS8() : AppRuntime.AppHost.Options.RCnD();

    public static int rvS9() => 25;

    public static int HvSF() => 200;

    public static int RvS2() => 200;

    public SxQx UvS5() => new SxQx(0.0, 14.0, 0.0, 14.0);

    public SxQx bvSc() => new SxQx(0.0, 14.0, 0.0, 14.0);

    public SxQx cvSS() => new SxQx(0.0, 10.0, 0.0, 0.0);

    public SxQx yvSU() => new SxQx(0.0, 0.0, 0.0, 5.0);

    public double UvS6() => 5.0;

    public double jvSp() => 15.0;

    public double WvSA() => 15.0;

    public HeaderControlIndicatorType kvSL() => HeaderControlIndicatorType.Triangle;

    public gxAJ Rvnw() => this.BvNx();

    protected vxqL gvnh()
    {
      return new vxqL(9.0, -5.0);
    }

    /// <summary>
    /// Draws the FxDB.bJku(81886) glyph in font Current.yvN3(). The gvnh offset (9, -5) is
    /// subtracted from bounds.dCh9() before FWM7 places the result.
    /// </summary>
    public void eveL(jx7C graph, ButtonRenderState state, Qxqy bounds, ControlContext context)
    {
      bool selected = a2K.Selected(state);
      NxAU color;
      // Only a selected Tab gets the strong-contrast color. The non-short-circuit & evaluates both
      // bools and does not change the result.
      if (context == ControlContext.Tab & selected)
      {
        color = avcn().StrongContrastTextColor;
      }
      else
      {
        color = avcn().PrimaryTextColor;
      }
      graph.fCxL(FxDB.bJku(81886), Current.yvN3(), color.Pm7S(), bounds.FWM7(bounds.dCh9() - gvnh()));
    }

    /// <summary>
    /// Paints a complete button in layers and splits bounds into icon and text areas according to
    /// iconPosition.
    /// </summary>
    public void wvez(jx7C graph, ButtonRenderState state, string text, bool isLink, gxAJ font, IImage icon, UxuM iconPadding, Position iconPosition, double spacing, vxqL iconOffset, Qxqy bounds, ControlSize size, ControlContext context, bool bordered, bool hoverable, NxAU textColor, double cornerRadius,
      NxAU? fillColor = default(NxAU?), NxAU? hoverFillColor = default(NxAU?), NxAU? borderColor = default(NxAU?), NxAU? hoverBorderColor = default(NxAU?), bool iconOption = false, Func<GxAR, GxAR> iconColorTransform = null, Func<zxA9, zxA9> iconStrokeTransform = null, UxuM? iconSizeOverride = default(UxuM?))
    {
      UxuM iconSize;
      // An override replaces the computed size outright, so iconPadding is ignored.
      if (!iconSizeOverride.HasValue)
      {
        iconSize = icon.Size + iconPadding;
      }
      else
      {
        iconSize = iconSizeOverride.GetValueOrDefault();
      }
      // Highlighting needs a bordered or hoverable button that is hovered or selected and not
      // disabled.
      bool highlighted = (bordered || hoverable) && (a2K.MouseOver(state) || a2K.Selected(state)) && !a2K.Disabled(state);
      if (highlighted)
      {
        // By precedence, Panel alone qualifies, while Toggle also needs mouse-over. A selected but
        // unhovered Toggle gets no fill here.
        if (context == ControlContext.Panel || context == ControlContext.Toggle && a2K.MouseOver(state) && !a2K.Disabled(state))
        {
          PathData hoverShape = new PathData(default(SxQx?), BoxModel.BorderBox);
          hoverShape.AddRoundedRectangle((IPointQuad)bounds, cornerRadius, Position.All);
          NxAU hoverColor;
          if (!hoverFillColor.HasValue)
          {
            hoverColor = avcn().ButtonMouseoverColor;
          }
          else
          {
            hoverColor = hoverFillColor.GetValueOrDefault();
          }
          graph.gCy3(hoverColor.Pm7S(), hoverShape);
        }
        else if (context == ControlContext.PanelExt)
        {
          PathData panelShape = new PathData(default(SxQx?), BoxModel.BorderBox);
          panelShape.AddRoundedRectangle((IPointQuad)bounds, cornerRadius, Position.All);
          graph.gCy3(avcn().HvE8().Pm7S(), panelShape);
        }
      }
      else if (bordered && !a2K.Disabled(state) && fillColor.HasValue)
      {
        // The plain fill applies only when the button is not highlighted, is bordered and enabled,
        // and the caller supplied fillColor.
        graph.gCy3(fillColor.Value.Pm7S(), PathData.FromRoundedCorners(bounds, cornerRadius, new SxQx?(new SxQx(0.0)), BoxModel.BorderBox, Position.All));
      }
      // This runs independently of the highlighted branch, so a highlighted, selected PanelExt has
      // the HvE8 shape painted twice.
      if (context == ControlContext.PanelExt && a2K.Selected(state))
      {
        PathData selectedShape = new PathData(default(SxQx?), BoxModel.BorderBox);
        selectedShape.AddRoundedRectangle((IPointQuad)bounds, cornerRadius, Position.All);
        graph.gCy3(avcn().HvE8().Pm7S(), selectedShape);
      }
      Qxqy iconRect;
      Qxqy textRect;
      VxAv format;
      // Cases go by integer value: 1 puts the icon left, 2 on top and 4 on the right. Any other
      // value must be Position.Bottom or ArgumentOutOfRangeException is thrown.
      switch ((int)iconPosition - 1)
      {
        case 0:
          iconRect = new Qxqy(bounds.Location, new UxuM(iconSize.Width, bounds.Height));
          // Width subtracts iconRect.Right, which includes bounds.X. With X 10, width 100, icon 16
          // and spacing 4, the text starts at 30 and is 70 wide.
          textRect = new Qxqy(iconRect.Right + spacing, bounds.Y, bounds.Width - iconRect.Right - spacing, bounds.Height);
          format = VxAv.DmSg();
          break;
        case 1:
          iconRect = new Qxqy(bounds.Location, new UxuM(bounds.Width, iconSize.Height));
          vxqL textOrigin = new vxqL(bounds.X, iconRect.Bottom + spacing);
          // Height subtracts the absolute textOrigin.Y. With Y 0, height 60, icon height 20 and
          // spacing 4, the text starts at 24 and is 36 high.
          textRect = new Qxqy(textOrigin, bounds.Width, bounds.Height - textOrigin.Y);
          format = VxAv.jmSa();
          break;
        case 3:
          iconRect = new Qxqy(new vxqL(bounds.Right - iconSize.Width, bounds.Y), new UxuM(iconSize.Width, bounds.Height));
          // This rectangle starts at (0, 0), not at bounds' location, and its text is
          // right-aligned and vertically centered.
          textRect = new Qxqy(0.0, 0.0, bounds.Width - iconRect.Width - spacing, bounds.Height);
          format = new VxAv(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None)
          {
            HorizontalAlignment = AxStringAlignment.Far,
            VerticalAlignment = AxStringAlignment.Center,
            Trimming = AxStringTrimming.Word
          };
          break;
        default:
          if (iconPosition != Position.Bottom)
          {
            throw new ArgumentOutOfRangeException(nameof(iconPosition));
          }
          // The icon's Y is derived from bounds.Height without adding bounds.Y.
          iconRect = new Qxqy(new vxqL(bounds.X, bounds.Height - iconSize.Height), new UxuM(bounds.Width, iconSize.Height));
          textRect = new Qxqy(bounds.Location, bounds.Width, bounds.Height - iconRect.Top - spacing);
          format = new VxAv(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None)
          {
            HorizontalAlignment = AxStringAlignment.Center,
            VerticalAlignment = AxStringAlignment.Far,
            Trimming = AxStringTrimming.Word
          };
          break;
      }
      // The descriptor tells Ive7 the context, size, state and bounds of a button with empty text.
      yvk iconDescriptor = new yvk();
      iconDescriptor.pvl6(context);
      iconDescriptor.evlX(size);
      iconDescriptor.MvlN(ControlType.Button);
      iconDescriptor.State = a2K.WviK(state);
      iconDescriptor.MvZB(true);
      iconDescriptor.KvZt(bounds);
      iconDescriptor.Text = "";
      iconDescriptor.HvZK(iconOption);
      // The icon is always drawn, before the text, and Ive7 receives the same size override.
      Ive7(0.0, state, iconRect, graph, icon, iconOffset, iconDescriptor, iconColorTransform, iconStrokeTransform, iconSizeOverride);
      // Empty text skips text drawing altogether.
      if (uUy.IsNotEmpty(text))
      {
        if (isLink)
        {
          if (context == ControlContext.WelcomeScreen)
          {
            // Only WelcomeScreen links append the extra FxDB string and use font.Pm5K() with the
            // tvGS color.
            graph.fCxL(string.Concat(text, FxDB.bJku(392500)), font.Pm5K(), avcn().tvGS().Pm7S(), textRect, format);
          }
          else
          {
            graph.fCxL(text, font.vm5G(), a2K.Qvik(state, avcn().LinkMouseoverColor, avcn().LinkMouseoverColor, avcn().DisabledTextColor), textRect, format);
          }
        }
        else
        {
          // PanelExt ignores the textColor argument in favor of ExtTextColor. A disabled state
          // overrides both with DisabledTextColor.
          GxAR labelColor = (context == ControlContext.PanelExt) ? avcn().ExtTextColor.Pm7S() : textColor.Pm7S();
          graph.fCxL(text, font, a2K.Disabled(state) ? avcn().DisabledTextColor.Pm7S() : labelColor, textRect, format);
        }
      }
      // The border is drawn last, so it sits over the fills, the icon and the text.
      if (bordered)
      {
        NxAU? outlineColor;
        if (!a2K.Disabled(state))
        {
          // An enabled button picks hoverBorderColor on mouse-over and borderColor otherwise.
          // Either may be null.
          outlineColor = (!a2K.MouseOver(state)) ? borderColor : hoverBorderColor;
        }
        else
        {
          outlineColor = avcn().YvGm();
        }
        PathData outline = new PathData(1.0, BoxModel.BorderBox);
        outline.AddRoundedRectangle((IPointQuad)bounds, cornerRadius, Position.All);
        // A null color falls back to avcn().lvEM(). Both paths go through lm7n(1.0).
        graph.tCyd((!outlineColor.HasValue) ? avcn().lvEM().lm7n(1.0) : outlineColor.Value.lm7n(1.0), outline);
      }
    }
  }
}
