/*
 * Builds CSS property values from model objects: pinned DynamicPanel positions, IMaster text and
 * font settings, text runs, paragraphs, colors, shadows and enum settings. Most results are
 * name-to-value dictionaries that the caller merges into style rules. The enum and color methods
 * are leaf helpers. GetTextStyles builds on GetFontStyles, and the run and paragraph methods emit
 * only what differs from a neighbouring run or a default. Most methods take object and cast it, so
 * a wrong argument type throws InvalidCastException. Each call returns a new dictionary in which a
 * later write to a key replaces an earlier one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace Quaratia.Rapid.Exporting
{
    public static class CssStyleConverter
  {
    /// <summary>
    /// Returns positioning properties for a DynamicPanel. Its rectangle comes from OBk.HBN.y0ft
    /// unless FitToContent is set. In that case the size is the fit size plus
    /// DYNAMIC_PANEL_PADDING, placed at the panel's Location. When b is true the rectangle size is
    /// also emitted as min-width and min-height.
    /// </summary>
    internal static Dictionary<string, string> GetPinnedPositionStyles(this object a, bool b)
    {
      gxqi.Qxqy rect;
      if (!((DynamicPanel) a).FitToContent)
        rect = OBk.HBN.y0ft(a);
      else
      {
        global::Quaratia.SizeD fitSize = ((DynamicPanel) a).GetFitSize(0, true, false, false, false, false, false) + ((DynamicPanel) a).DYNAMIC_PANEL_PADDING;
        rect = new gxqi.Qxqy(((YJv.oJ2) a).Location, fitSize.Width, fitSize.Height);
      }
      gxqi.Qxqy rect1 = rect;
      Dictionary<string, string> dictionary = new Dictionary<string, string>();
      dictionary.Add("position", "static");
      Dictionary<string, string> dictionary1 = dictionary;
      switch (((DynamicPanel) a).HorizontalPinAlignment)
      {
        // Far anchors to the right edge using the pin margin, rounded to 4 places with midpoints
        // away from zero.
        case PinAlignment.Far:
          dictionary1["right"] = global::MelsaVan.StringExtensions.ToUnitString(global::Shared.Numerics.NumberExtensions.Round(((DynamicPanel) a).HorizontalPinMargin, 4, MidpointRounding.AwayFromZero));
          break;
        // Center subtracts half the width from the pin margin. For example, margin 100 and width
        // 40 give a margin-left of 80. Near and any other value fall through to the rectangle's
        // Left.
        case PinAlignment.Center:
          dictionary1["left"] = "auto";
          dictionary1["margin-left"] = global::MelsaVan.StringExtensions.ToUnitString(global::Shared.Numerics.NumberExtensions.Round(((DynamicPanel) a).HorizontalPinMargin - rect1.Width / 2.0, 4, MidpointRounding.AwayFromZero));
          break;
        default:
          dictionary1["left"] = global::MelsaVan.StringExtensions.ToUnitString(rect1.Left);
          break;
      }
      // Mirrors the horizontal switch on the vertical axis: Far writes bottom, Center writes top
      // auto with margin-top = margin − height/2, and anything else writes Top.
      switch (((DynamicPanel) a).VerticalPinAlignment)
      {
        case PinAlignment.Far:
          dictionary1["bottom"] = global::MelsaVan.StringExtensions.ToUnitString(global::Shared.Numerics.NumberExtensions.Round(((DynamicPanel) a).VerticalPinMargin, 4, MidpointRounding.AwayFromZero));
          break;
        case PinAlignment.Center:
          dictionary1["top"] = "auto";
          dictionary1["margin-top"] = global::MelsaVan.StringExtensions.ToUnitString(global::Shared.Numerics.NumberExtensions.Round(((DynamicPanel) a).VerticalPinMargin - rect1.Height / 2.0, 4, MidpointRounding.AwayFromZero));
          break;
        default:
          dictionary1["top"] = global::MelsaVan.StringExtensions.ToUnitString(rect1.Top);
          break;
      }
      if (b)
      {
        dictionary1["min-width"] = global::MelsaVan.StringExtensions.ToUnitString(global::Shared.Numerics.NumberExtensions.Round(rect1.Width, 4, MidpointRounding.AwayFromZero));
        dictionary1["min-height"] = global::MelsaVan.StringExtensions.ToUnitString(global::Shared.Numerics.NumberExtensions.Round(rect1.Height, 4, MidpointRounding.AwayFromZero));
      }
      return dictionary1;
    }

    /// <summary>
    /// A length becomes points only when KNC.iNT.TTD5 or aT7t accepts the property name. Otherwise
    /// the raw number is written as a culture string with no unit. The third argument is not read
    /// here or in ToCssPoints.
    /// </summary>
    public static string ToCssLength(double a, PName b, object c)
    {
      if (KNC.iNT.TTD5(b) || KNC.iNT.aT7t(b))
        return ToCssPoints(a, c);
      return global::MelsaVan.StringExtensions.ToCultureString(a);
    }

    public static string ToCssPoints(double a, object b)
    {
      return global::MelsaVan.StringExtensions.FormatWith("{0}pt", new object[] { (object) pxAF.gxAJ.qm5b(a, 72.0) });
    }

    /// <summary>
    /// Alpha is dropped here. For example, R=255, OmoQ()=16 and B=0 give "#FF1000".
    /// </summary>
    public static string ToCssHex(this nxAg.NxAU a)
    {
      return global::MelsaVan.StringExtensions.FormatWith("#{0:X2}{1:X2}{2:X2}", new object[] { (object) a.R, (object) a.OmoQ(), (object) a.B });
    }

    public static string ToCssRgba(this nxAg.NxAU a)
    {
      return global::MelsaVan.StringExtensions.FormatWith("rgba({0},{1},{2},{3})", new object[] { (object) a.R, (object) a.OmoQ(), (object) a.B, (object) a.cmok() });
    }

    /// <summary>
    /// Transparent is checked first, so a transparent fill never reaches the alpha test. A fully
    /// opaque color (A = 255) uses hex, and any other alpha uses rgba().
    /// </summary>
    public static string ToCssColor(this object a)
    {
      if (((GxQJ.NxQk) a).IsTransparent)
        return "transparent";
      nxAg.NxAU color = ((GxQJ.NxQk) a).Color;
      if (color.A == byte.MaxValue)
        return ToCssHex(((GxQJ.NxQk) a).Color);
      return ToCssRgba(((GxQJ.NxQk) a).Color);
    }

    /// <summary>
    /// An Off shadow yields "none". Otherwise the offsets and blur are written as bare numbers in
    /// order, followed by the color after nm7U(c), plus " inset" when b is true. For example,
    /// offsets 2 and 3 with blur 4 give "2 3 4 rgba(…)".
    /// </summary>
    public static string ToCssShadow(this object a, bool b, double c)
    {
      if (!((Uxqk.uxqN) a).On)
        return "none";
      string format = "{0} {1} {2} {3}{4}";
      object[] objArray = new object[5];
      objArray[0] = (object) ((Uxqk.uxqN) a).OffsetX;
      objArray[1] = (object) ((Uxqk.uxqN) a).OffsetY;
      objArray[2] = (object) ((Uxqk.uxqN) a).BlurRadius;
      nxAg.NxAU color = ((Uxqk.uxqN) a).Color;
      objArray[3] = ToCssRgba(color.nm7U(c));
      string str;
      if (b)
        str = " inset";
      else
        str = "";
      objArray[4] = str;
      return global::MelsaVan.StringExtensions.FormatWith(format, objArray);
    }

    /// <summary>
    /// Same as ToCssShadow, with Spread inserted between the blur radius and the color, giving five
    /// space-separated parts before the optional inset.
    /// </summary>
    public static string ToCssBoxShadow(this object a, bool b, double c)
    {
      if (!((Uxqk.uxqN) a).On)
        return "none";
      string format = "{0} {1} {2} {3} {4}{5}";
      object[] objArray = new object[6];
      objArray[0] = (object) ((Uxqk.uxqN) a).OffsetX;
      objArray[1] = (object) ((Uxqk.uxqN) a).OffsetY;
      objArray[2] = (object) ((Uxqk.uxqN) a).BlurRadius;
      objArray[3] = (object) ((Uxqk.uxqN) a).Spread;
      nxAg.NxAU color = ((Uxqk.uxqN) a).Color;
      objArray[4] = ToCssRgba(color.nm7U(c));
      string str;
      if (!b)
        str = "";
      else
        str = " inset";
      objArray[5] = str;
      return global::MelsaVan.StringExtensions.FormatWith(format, objArray);
    }

    /// <summary>
    /// Only Repeat, None and RepeatX have their own cases. Every other ImageRepeat value maps to
    /// "repeat-y".
    /// </summary>
    public static string ToCssRepeat(this ImageRepeat a)
    {
      switch (a)
      {
        case ImageRepeat.Repeat:
          return "repeat";
        case ImageRepeat.None:
          return "no-repeat";
        case ImageRepeat.RepeatX:
          return "repeat-x";
        default:
          return "repeat-y";
      }
    }

    /// <summary>
    /// Only Space, Round and Stretch map to specific values. Stretch gives "none", and every other
    /// value yields "auto".
    /// </summary>
    public static string ToCssRepeatStyle(this ImageRepeat a)
    {
      switch (a)
      {
        case ImageRepeat.Space:
          return "space";
        case ImageRepeat.Round:
          return "round";
        case ImageRepeat.Stretch:
          return "none";
        default:
          return "auto";
      }
    }

    /// <summary>
    /// The property name decides the axis: when KNC.iNT.STDU accepts it the text-align mapping is
    /// used, otherwise the vertical one.
    /// </summary>
    public static string ToCssAlignment(this AxStringAlignment a, PName b)
    {
      if (!KNC.iNT.STDU(b))
        return a.ToCssVerticalAlign();
      return a.ToCssTextAlign();
    }

    public static string ToCssTextAlign(this AxStringAlignment a)
    {
      switch (a)
      {
        case AxStringAlignment.Center:
          return "center";
        case AxStringAlignment.Far:
          return "right";
        case AxStringAlignment.Justify:
          return "start";
        default:
          return "left";
      }
    }

    public static string ToCssVerticalAlign(this AxStringAlignment a)
    {
      if (a == AxStringAlignment.Center)
        return "center";
      if (a == AxStringAlignment.Far)
        return "bottom";
      return "top";
    }

    public static string ToCssHorizontalPosition(this LayoutAlignment a)
    {
      if (a == LayoutAlignment.Center)
        return "center";
      if (a == LayoutAlignment.Far)
        return "right";
      return "left";
    }

    public static string ToCssVerticalPosition(this LayoutAlignment a)
    {
      if (a == LayoutAlignment.Center)
        return "center";
      if (a == LayoutAlignment.Far)
        return "bottom";
      return "top";
    }

    public static string ToCssTextTransform(this LetterCasing a)
    {
      if (a == LetterCasing.Uppercase)
        return "uppercase";
      if (a == LetterCasing.Lowercase)
        return "lowercase";
      return "none";
    }

    public static string ToCssBaseline(this Baseline a)
    {
      if (a == Baseline.Superscript)
        return "sup";
      if (a == Baseline.Subscript)
        return "sub";
      return "none";
    }

    /// <summary>
    /// Output keys appear only when e is true or the master reports MustGenerateTypeface. Otherwise
    /// the dictionary is empty. The typeface is d when given, else the master's own. The writes are
    /// ordered so that later sources win: first the typeface-derived family, weight and style, then
    /// any GYk.SYN match, then, when c is true, explicit BOLD/ITALIC overrides.
    /// </summary>
    public static Dictionary<string, string> GetFontStyles(this object a, object b, bool c = true, xxAk.dxAN d = null, bool e = false)
    {
      Dictionary<string, string> dictionary = new Dictionary<string, string>();
      if (e || ((txxe.IMaster) a).MustGenerateTypeface)
      {
        xxAk.dxAN typeface = d ?? ((txxe.IMaster) a).Typeface;
        xxAk.dxAN typeface1 = typeface.Tmfw();
        dictionary["font-family"] = WithFallbackFont(typeface1.xmfy());
        typeface1 = typeface1.emfh();
        // Weight comes from the typeface combined with the master's BOLD override. It is written
        // only when xxAk.dxAN.jm2p rejects it.
        int a1 = typeface1.Xm2S((BoolOverride?) ((txxe.IMaster) a).ValueAsObject(PName.BOLD));
        if (!xxAk.dxAN.jm2p(a1))
          dictionary["font-weight"] = ToCssIdentifier(global::MelsaVan.StringExtensions.ToCultureString(a1));
        AxFontStyle fontStyle = typeface1.Am2U((BoolOverride?) ((txxe.IMaster) a).ValueAsObject(PName.ITALIC));
        if (!G2e.a2K.None(fontStyle))
          dictionary["font-style"] = ToCssIdentifier(fontStyle.ToString());
        // A non-null match replaces font-family. It replaces weight and style only when
        // UseTypeface is set.
        GYk.SYN syn = GYk.SYN.W0Kr(b, typeface1, a1, fontStyle);
        if (syn != null)
        {
          dictionary["font-family"] = xxAk.dxAN.RmfM(syn.FontFamily);
          if (syn.UseTypeface)
          {
            dictionary["font-weight"] = syn.FontWeight;
            dictionary["font-style"] = syn.FontStyle;
          }
        }
        // Explicit overrides that pass BT7K end the ordering: the result is plain bold/normal or
        // italic/normal, replacing any numeric weight or named style set above.
        if (c)
        {
          BoolOverride? nullable = (BoolOverride?) ((txxe.IMaster) a).ValueAsObject(PName.BOLD);
          if (KNC.iNT.BT7K(nullable))
          {
            Dictionary<string, string> dictionary1 = dictionary;
            string index = "font-weight";
            string str;
            if (!KNC.iNT.True(nullable.Value))
              str = "normal";
            else
              str = "bold";
            dictionary1[index] = str;
          }
          BoolOverride? nullable1 = (BoolOverride?) ((txxe.IMaster) a).ValueAsObject(PName.ITALIC);
          if (KNC.iNT.BT7K(nullable1))
          {
            Dictionary<string, string> dictionary1 = dictionary;
            string index = "font-style";
            string str;
            if (!KNC.iNT.True(nullable1.Value))
              str = "normal";
            else
              str = "italic";
            dictionary1[index] = str;
          }
        }
      }
      return dictionary;
    }

    /// <summary>
    /// Starts from GetFontStyles, where c defaults to false here, and adds the master's size,
    /// decoration, letter spacing, color and baseline. Each is skipped when the master returns null
    /// for it. When e is true the alignment, line spacing and letter-case settings are left out.
    /// </summary>
    public static Dictionary<string, string> GetTextStyles(this object a, object b, bool c = false, xxAk.dxAN d = null, bool e = false)
    {
      Dictionary<string, string> dictionary = a.GetFontStyles(b, c, d, false);
      object a1 = ((txxe.IMaster) a).ValueAsObject(PName.FONT_SIZE);
      if (a1 != null)
        dictionary["font-size"] = ToCssPoints((double) a1, b);
      // A null UNDERLINE or STRIKETHROUGH counts as false. text-decoration is written only when at
      // least one is true.
      bool? nullable = (bool?) ((txxe.IMaster) a).ValueAsObject(PName.UNDERLINE);
      bool underLine = nullable == true;
      nullable = (bool?) ((txxe.IMaster) a).ValueAsObject(PName.STRIKETHROUGH);
      bool strikeThrough = nullable == true;
      if (underLine | strikeThrough)
        SetTextDecoration(dictionary, underLine, strikeThrough);
      object obj1 = ((txxe.IMaster) a).ValueAsObject(PName.CHARACTER_SPACING);
      if (obj1 != null)
        dictionary["letter-spacing"] = ToCssLetterSpacing(obj1);
      object obj2 = ((txxe.IMaster) a).ValueAsObject(PName.FORE_GROUND_FILL);
      if (obj2 != null)
        dictionary["color"] = ToCssColor((GxQJ.NxQk) obj2);
      object a2 = ((txxe.IMaster) a).ValueAsObject(PName.TEXT_BASELINE);
      if (a2 != null)
        dictionary["vertical-align"] = ToCssBaseline((Baseline) a2);
      if (!e)
      {
        object a3 = ((txxe.IMaster) a).ValueAsObject(PName.HORIZONTAL_ALIGNMENT);
        if (a3 != null)
        {
          AxStringAlignment a4 = (AxStringAlignment) a3;
          dictionary["text-align"] = a4.ToCssTextAlign();
          // Justify also adds text-justify: inter-word. The same pairing is used in
          // GetParagraphStyles.
          if (a4 == AxStringAlignment.Justify)
            dictionary["text-justify"] = "inter-word";
        }
        object a5 = ((txxe.IMaster) a).ValueAsObject(PName.LINE_SPACING);
        if (a5 != null)
          dictionary["line-height"] = ToCssLineHeight(a5);
        object a6 = ((txxe.IMaster) a).ValueAsObject(PName.LETTER_CASE);
        if (a6 != null)
          dictionary["text-transform"] = ((LetterCasing) a6).ToCssTextTransform();
      }
      return dictionary;
    }

    /// <summary>
    /// Writes text-decoration from the two flags, giving "underline line-through" when both are
    /// set. "none" is used only when both are false, which GetRunStyleDifferences relies on to
    /// clear an inherited decoration.
    /// </summary>
    private static void SetTextDecoration(Dictionary<string, string> a, bool b, bool c)
    {
      StringBuilder stringBuilder = new StringBuilder();
      if (b)
        stringBuilder.Append("underline");
      if (c)
        stringBuilder.Append(" line-through");
      a["text-decoration"] = stringBuilder.Length <= 0 ? "none" : ((object) stringBuilder).ToString();
    }

    /// <summary>
    /// Emits only the run properties of a that differ from the previous run b. A null b means there
    /// is no previous run, so everything is written except a black color and a Normal baseline.
    /// Font size is compared with the base size c, not with b, with a 1e-05 tolerance. For example,
    /// 12 against 12.000001 emits nothing.
    /// </summary>
    public static Dictionary<string, string> GetRunStyleDifferences(object a, object b, double c)
    {
      Dictionary<string, string> dictionary = new Dictionary<string, string>();
      xxAk.dxAN typeface = ((G2L.B2j) a).evON();
      xxAk.dxAN typeface1 = b != null ? ((G2L.B2j) b).evON() : (xxAk.dxAN) null;
      if (typeface1 == null || typeface.Family != typeface1.Family)
      {
        xxAk.dxAN typeface2 = typeface.Tmfw();
        dictionary["font-family"] = WithFallbackFont(typeface2.xmfy());
      }
      int weight = ((G2L.B2j) a).Weight;
      if (b == null || weight != ((G2L.B2j) b).Weight)
        dictionary["font-weight"] = global::MelsaVan.StringExtensions.ToCultureString(((G2L.B2j) a).Weight);
      AxFontStyle fontStyle = ((G2L.B2j) a).Style;
      if (b == null || fontStyle != ((G2L.B2j) b).Style)
        dictionary["font-style"] = G2e.a2K.Gvx4(((G2L.B2j) a).Style);
      double size = ((G2L.B2j) a).Size;
      if (!global::Shared.Numerics.NumberExtensions.IsNear(size, c, 1e-05))
        dictionary["font-size"] = ToCssPoints(size, (object) null);
      bool underline = ((G2L.B2j) a).Underline;
      bool strikethrough = ((G2L.B2j) a).Strikethrough;
      // XOR detects a change in either flag. Both flags are then written together, because CSS
      // text-decoration holds them in one value.
      if (b == null || underline ^ ((G2L.B2j) b).Underline || strikethrough ^ ((G2L.B2j) b).Strikethrough)
        SetTextDecoration(dictionary, underline, strikethrough);
      double characterSpacing = ((G2L.B2j) a).CharacterSpacing;
            if (b == null || !global::Shared.Numerics.NumberExtensions.IsNear(characterSpacing, ((G2L.B2j)b).CharacterSpacing, 1.0E-05))
                dictionary["letter-spacing"] = global::MelsaVan.StringExtensions.ToCultureString(((G2L.B2j) a).CharacterSpacing);
      nxAg.NxAU color = ((G2L.B2j) a).Color;
      if (b == null)
      {
        if (color != nxAg.NxAU.Black)
          dictionary["color"] = ToCssHex(color);
      }
      else if (color != ((G2L.B2j) b).Color)
        dictionary["color"] = ToCssHex(color);
      Baseline baseline = ((G2L.B2j) a).TextBaseline;
      if (b == null)
      {
        if (baseline != Baseline.Normal)
          dictionary["vertical-align"] = ToCssBaseline(baseline);
      }
      else if (baseline != ((G2L.B2j) b).TextBaseline)
        dictionary["vertical-align"] = ToCssBaseline(baseline);
      return dictionary;
    }

    /// <summary>
    /// For example, "Arial" becomes "Arial, sans-serif". The argument must be a string or the cast
    /// throws.
    /// </summary>
    private static string WithFallbackFont(object a)
    {
      return (string) a + ", sans-serif";
    }

    /// <summary>
    /// Alignment None emits no text-align, and a line spacing within 1e-05 of zero emits no
    /// line-height. An unset paragraph therefore yields an empty dictionary.
    /// </summary>
    public static Dictionary<string, string> GetParagraphStyles(object a)
    {
      Dictionary<string, string> dictionary = new Dictionary<string, string>();
      AxStringAlignment horizontalAlignment = ((T2Q.M2A) a).HorizontalAlignment;
      if (horizontalAlignment != AxStringAlignment.None)
      {
        dictionary["text-align"] = ToCssTextAlign(horizontalAlignment);
        if (horizontalAlignment == AxStringAlignment.Justify)
          dictionary["text-justify"] = "inter-word";
      }
      double lineSpacing = ((T2Q.M2A) a).LineSpacing;
      if (!global::Shared.Numerics.NumberExtensions.IsZero(lineSpacing, 1e-05))
        dictionary["line-height"] = ToCssLineHeight((object) lineSpacing);
      return dictionary;
    }

    /// <summary>
    /// Only a boxed double 0.0 matches the zero test. A boxed int 0 would skip it and then fail the
    /// double cast.
    /// </summary>
    public static string ToCssLineHeight(object a)
    {
      if (a.Equals((object) 0.0))
        return "normal";
      return ToCssPoints((double) a, (object) null);
    }

    public static string ToCssLetterSpacing(object a)
    {
      if (a.Equals((object) 0.0))
        return "normal";
      return global::MelsaVan.StringExtensions.FormatWith("{0}pt", new object[] { (object) pxAF.gxAJ.qm5b((double) a, 72.0) });
    }

    /// <summary>
    /// Lowercases with the current culture and replaces spaces with underscores. For example, "Semi
    /// Bold" becomes "semi_bold".
    /// </summary>
    public static string ToCssIdentifier(this object a)
    {
      return ((string) a).ToLower().Replace(' ', '_');
    }
  }
}
