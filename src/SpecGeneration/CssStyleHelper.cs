/*
 * Converts document-model objects (pinned panels, fills, shadows, alignments, text and run styles)
 * into CSS property names and values, as dictionaries or single strings. Most of the style
 * builders feed into a few shared formatters: ToPoints for sizes, ToCssColor, ToRgb and ToHex for
 * colours, and SetTextDecoration for underline and strike-through. GetTextStyle builds on
 * GetTypefaceStyle and adds size, decoration, spacing, colour and paragraph properties to the same
 * dictionary. GetRunStyleDifference emits only what differs from a base run style, so a caller can
 * layer run styles over a paragraph. No state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaratia;
using Quaratia.Platform;

namespace SpecGeneration
{

    /// <summary>
    /// Static extension helpers; several take `object` and cast it inside, so passing the wrong
    /// runtime type throws InvalidCastException at the cast.
    /// </summary>
    public static class CssStyleHelper
    {

        /// <summary>
        /// Returns a positioning dictionary that always contains display:block plus one horizontal
        /// and one vertical placement entry, and optionally width and height.
        /// </summary>
        internal static Dictionary<string, string> GetPinnedPanelStyle(this object panel, bool includeSize)
        {
            // A fit-to-content panel gets a rectangle at its Location, sized to the fitted content
            // size plus the panel padding; any other panel takes its bounds from Sy0I.Fy0V.dy0o.
            global::Geometry.Rect bounds = ((Quaratia.DocumentModel.Objects.DynamicPanel)panel).FitToContent ? new global::Geometry.Rect(((eI6b.FI6j)panel).Location, ((Quaratia.DocumentModel.Objects.DynamicPanel)panel).GetFitSize(0, true, false, false, false, false, false) + ((Quaratia.DocumentModel.Objects.DynamicPanel)panel).DYNAMIC_PANEL_PADDING) : Sy0I.Fy0V.dy0o(panel);
            Dictionary<string, string> style = new Dictionary<string, string>
            {
                { "display", "block" }
            };
            // Each pin mode writes a different key (left/margin-left or right or left), so the
            // dictionary never holds both left and right from this switch.
            switch (((Quaratia.DocumentModel.Objects.DynamicPanel)panel).HorizontalPinAlignment)
            {
                case Quaratia.DocumentModel.Objects.PinAlignment.Center:
                    style["left"] = "relative";
                    // Centering offsets the margin by half the width, rounded to 4 decimals away
                    // from zero; for example a margin of 10 and width 50 gives 10 - 25 = -15.
                    style["margin-left"] = EVXj.StringExtensions.ToInvariantStringWithUnit(global::Utilities.Numerics.NumericExtensions.Round(((Quaratia.DocumentModel.Objects.DynamicPanel)panel).HorizontalPinMargin - bounds.Width / 2d, 4, MidpointRounding.AwayFromZero));
                    break;
                case Quaratia.DocumentModel.Objects.PinAlignment.Far:
                    // For far pinning the margin is used as the distance from the right edge,
                    // without any width correction.
                    style["right"] = EVXj.StringExtensions.ToInvariantStringWithUnit(global::Utilities.Numerics.NumericExtensions.Round(((Quaratia.DocumentModel.Objects.DynamicPanel)panel).HorizontalPinMargin, 4, MidpointRounding.AwayFromZero));
                    break;
                default:
                    // The unpinned case uses the raw bounds position and, unlike the other cases,
                    // does no rounding.
                    style["left"] = EVXj.StringExtensions.ToInvariantStringWithUnit(bounds.Left);
                    break;
            }
            // Mirrors the horizontal switch using top, margin-top and bottom with the height and
            // vertical margin.
            switch (((Quaratia.DocumentModel.Objects.DynamicPanel)panel).VerticalPinAlignment)
            {
                case Quaratia.DocumentModel.Objects.PinAlignment.Center:
                    style["top"] = "relative";
                    style["margin-top"] = EVXj.StringExtensions.ToInvariantStringWithUnit(global::Utilities.Numerics.NumericExtensions.Round(((Quaratia.DocumentModel.Objects.DynamicPanel)panel).VerticalPinMargin - bounds.Height / 2d, 4, MidpointRounding.AwayFromZero));
                    break;
                case Quaratia.DocumentModel.Objects.PinAlignment.Far:
                    style["bottom"] = EVXj.StringExtensions.ToInvariantStringWithUnit(global::Utilities.Numerics.NumericExtensions.Round(((Quaratia.DocumentModel.Objects.DynamicPanel)panel).VerticalPinMargin, 4, MidpointRounding.AwayFromZero));
                    break;
                default:
                    style["top"] = EVXj.StringExtensions.ToInvariantStringWithUnit(bounds.Top);
                    break;
            }
            // Size entries are optional so callers that set size elsewhere can leave them out;
            // both are rounded to 4 decimals.
            if (includeSize)
            {
                style["width"] = EVXj.StringExtensions.ToInvariantStringWithUnit(global::Utilities.Numerics.NumericExtensions.Round(bounds.Width, 4, MidpointRounding.AwayFromZero));
                style["height"] = EVXj.StringExtensions.ToInvariantStringWithUnit(global::Utilities.Numerics.NumericExtensions.Round(bounds.Height, 4, MidpointRounding.AwayFromZero));
            }
            return style;
        }

        /// <summary>
        /// Properties that pass either of the two nI9b.oI9j checks are formatted as points; every
        /// other property gets a plain invariant number with no unit.
        /// </summary>
        public static string FormatValue(double value, Constants.PName property, object context)
        {
            if (!nI9b.oI9j.vI9Q(property) && !nI9b.oI9j.GI9C(property))
            {
                return EVXj.StringExtensions.ToInvariantString(value);
            }
            return ToPoints(value, context);
        }

        /// <summary>
        /// Formats a value as "&lt;n&gt;pt", where n is FontSpec.zAo8 applied to the value with 72.
        /// </summary>
        public static string ToPoints(double value, object context)
        {
            return EVXj.StringExtensions.FormatInvariant("{0}pt", FontServices.FontSpec.zAo8(value, 72d));
        }

        /// <summary>
        /// Produces rgb(r,g,b) from R, NAYn() and B; alpha is not written, so translucent colours
        /// lose their opacity here.
        /// </summary>
        public static string ToRgb(this KABK.fABu color)
        {
            return EVXj.StringExtensions.FormatInvariant("rgb({0},{1},{2})", color.R, color.NAYn(), color.B);
        }

        /// <summary>
        /// Writes four two-digit uppercase hex pairs in the order R, NAYn(), B, DAYo(); for example
        /// components 255, 0, 16, 128 give #FF001080.
        /// </summary>
        public static string ToHex(this KABK.fABu color)
        {
            return EVXj.StringExtensions.FormatInvariant("#{0:X2}{1:X2}{2:X2}{3:X2}", color.R, color.NAYn(), color.B, color.DAYo());
        }

        /// <summary>
        /// Transparent fills become the keyword, fully opaque colours (A == 255) use rgb(), and any
        /// other alpha uses the eight-digit hex form so the alpha is kept.
        /// </summary>
        public static string ToCssColor(this object fill)
        {
            if (((gAlY.qAlB)fill).IsTransparent)
            {
                return "transparent";
            }
            KABK.fABu color = ((gAlY.qAlB)fill).Color;
            if (color.A == 255)
            {
                return ((gAlY.qAlB)fill).Color.ToRgb();
            }
            return ((gAlY.qAlB)fill).Color.ToHex();
        }


        /// <summary>
        /// Builds a text-shadow value "x y blur colour [inset]"; a shadow that is off yields "none"
        /// and the other arguments are ignored.
        /// </summary>
        public static string ToShadow(this object shadow, bool inset, double opacity)
        {
            if (!((Dast.Effects.Shadow)shadow).On)
            {
                return "none";
            }
            string text = EVXj.StringExtensions.FormatInvariant("{0}px {1}px {2}px ", ((Dast.Effects.Shadow)shadow).OffsetX, ((Dast.Effects.Shadow)shadow).OffsetY, ((Dast.Effects.Shadow)shadow).BlurRadius);
            KABK.fABu color = ((Dast.Effects.Shadow)shadow).Color;
            // The shadow colour is first passed through tAYx with the caller's opacity and then
            // written as eight-digit hex.
            text += color.tAYx(opacity).ToHex();
            text += (inset ? " inset" : "");

            return text;
        }

        /// <summary>
        /// Same as ToShadow but adds Spread as a fourth length, matching the box-shadow syntax.
        /// </summary>
        public static string ToBoxShadow(this object shadow, bool inset, double opacity)
        {
            if (!((Dast.Effects.Shadow)shadow).On)
            {
                return "none";
            }
            string text = EVXj.StringExtensions.FormatInvariant("{0}px {1}px {2}px {3}px ", ((Dast.Effects.Shadow)shadow).OffsetX, ((Dast.Effects.Shadow)shadow).OffsetY, ((Dast.Effects.Shadow)shadow).BlurRadius, ((Dast.Effects.Shadow)shadow).Spread);
            KABK.fABu color = ((Dast.Effects.Shadow)shadow).Color;
            text += color.tAYx(opacity).ToHex();
            text += (inset ? " inset" : "");
            return text;
        }

        /// <summary>
        /// Only Repeat, RepeatX and RepeatY map to repeat keywords; the flip values and anything
        /// else fall through to no-repeat.
        /// </summary>
        public static string ToBackgroundRepeat(this ImageRepeat repeat)
        {
            switch (repeat)
            {
                case ImageRepeat.Repeat:
                    return "repeat";
                case ImageRepeat.RepeatX:
                    return "repeat-x";
                case ImageRepeat.RepeatY:
                    return "repeat-y";
            }
            return "no-repeat";
        }

        /// <summary>
        /// Flip values become transforms: FlipX turns around the Y axis, FlipY around the X axis,
        /// and FlipXY uses a plain 180-degree rotation.
        /// </summary>
        public static string ToFlipTransform(this ImageRepeat repeat)
        {
            switch (repeat)
            {
                case ImageRepeat.FlipX:
                    return "rotateY(180deg)";
                case ImageRepeat.FlipY:
                    return "rotateX(180deg)";
                case ImageRepeat.FlipXY:
                    return "rotate(180deg)";
            }
            // Non-flip repeat modes get a no-op rotate(0deg), so the caller always has a transform
            // string to write.
            return "rotate(0deg)";
        }

        /// <summary>
        /// The property decides the axis: if nI9b.oI9j.YI9W accepts it, the alignment becomes
        /// text-align, otherwise vertical-align.
        /// </summary>
        public static string ToAlignment(this AxStringAlignment alignment, Constants.PName property)
        {
            if (nI9b.oI9j.YI9W(property))
            {
                return alignment.ToTextAlign();
            }
            return alignment.ToVerticalAlign();
        }

        /// <summary>
        /// Far maps to right; None, Near and any other value fall back to left.
        /// </summary>
        public static string ToTextAlign(this AxStringAlignment alignment)
        {
            switch (alignment)
            {
                case AxStringAlignment.Center:
                    return "center";
                case AxStringAlignment.Far:
                    return "right";
                case AxStringAlignment.Justify:
                    return "justify";
            }
            return "left";
        }

        /// <summary>
        /// Center becomes middle and Far becomes bottom; every other value, including Justify,
        /// becomes top.
        /// </summary>
        public static string ToVerticalAlign(this AxStringAlignment alignment)
        {
            if (alignment == AxStringAlignment.Center)
            {
                return "middle";
            }
            if (alignment == AxStringAlignment.Far)
            {
                return "bottom";
            }
            return "top";
        }

        /// <summary>
        /// Layout alignments map Center to center and Far to right; any other value is left.
        /// </summary>
        public static string ToHorizontalLayoutAlign(this LayoutAlignment alignment)
        {
            if (alignment == LayoutAlignment.Center)
            {
                return "center";
            }
            if (alignment == LayoutAlignment.Far)
            {
                return "right";
            }
            return "left";
        }

        /// <summary>
        /// Vertical counterpart of ToHorizontalLayoutAlign, with Far mapped to bottom and the
        /// fallback top.
        /// </summary>
        public static string ToVerticalLayoutAlign(this LayoutAlignment alignment)
        {
            if (alignment == LayoutAlignment.Center)
            {
                return "center";
            }
            if (alignment == LayoutAlignment.Far)
            {
                return "bottom";
            }
            return "top";
        }

        /// <summary>
        /// Only Lowercase and Uppercase have CSS equivalents here; every other casing yields none.
        /// </summary>
        public static string ToTextTransform(this LetterCasing casing)
        {
            if (casing == LetterCasing.Lowercase)
            {
                return "lowercase";
            }
            if (casing == LetterCasing.Uppercase)
            {
                return "uppercase";
            }
            return "none";
        }

        /// <summary>
        /// Subscript and Superscript map to sub and super; the normal baseline yields none.
        /// </summary>
        public static string ToBaselineAlign(this Baseline baseline)
        {
            if (baseline == Baseline.Subscript)
            {
                return "sub";
            }
            if (baseline == Baseline.Superscript)
            {
                return "super";
            }
            return "none";
        }

        /// <summary>
        /// Builds font-family, font-weight and font-style entries, and later steps overwrite
        /// earlier ones, so the order of steps decides the final values.
        /// </summary>
        public static Dictionary<string, string> GetTypefaceStyle(this object textStyle, object context, bool includeOverrides = true, eAhI.tAhV typeface = null, bool force = false)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // Unless forced, a source that does not require a generated typeface returns an empty
            // dictionary, which also skips every override below.
            if (force || ((global::Contracts.ITypefaceSource)textStyle).MustGenerateTypeface)
            {
                // An explicitly passed typeface replaces the source's own typeface as the starting
                // point.
                eAhI.tAhV baseTypeface = typeface ?? ((global::Contracts.ITypefaceSource)textStyle).Typeface;
                eAhI.tAhV resolved = baseTypeface.gAhb();
                // The family comes from the resolved typeface and always carries the
                // untitled-serif fallback appended by WithFallbackFont.
                dictionary["font-family"] = WithFallbackFont(resolved.hAh3());
                resolved = resolved.FAhB();
                // The weight is computed from the typeface together with the source's BOLD
                // override, which may be null.
                int weight = resolved.jAhU((Constants.BoolOverride?)((global::Contracts.ITypefaceSource)textStyle).ValueAsObject(Constants.PName.BOLD));
                // When tAhV.VAhF accepts the weight, no font-weight entry is written at this step.
                if (!eAhI.tAhV.VAhF(weight))
                {
                    dictionary["font-weight"] = EVXj.StringExtensions.ToInvariantString(weight).ToCssKeyword();
                }
                AxFontStyle axFontStyle = resolved.QAhA((Constants.BoolOverride?)((global::Contracts.ITypefaceSource)textStyle).ValueAsObject(Constants.PName.ITALIC));
                // font-style is written only when the combined style is not None, lowercased with
                // spaces turned into underscores by ToCssKeyword.
                if (!global::Quaratia.Platform.PlatformEnumExtensions.None(axFontStyle))
                {
                    dictionary["font-style"] = axFontStyle.ToString().ToCssKeyword();
                }
                // A font override found for this context, typeface, weight and style replaces the
                // family; its weight and style replace the earlier ones only when UseTypeface is
                // set.
                pyHf.hyHQ fontOverride = pyHf.hyHQ.MyHv(context, resolved, weight, axFontStyle);
                if (fontOverride != null)
                {
                    dictionary["font-family"] = eAhI.tAhV.GAhY(fontOverride.FontFamily);
                    if (fontOverride.UseTypeface)
                    {
                        dictionary["font-weight"] = fontOverride.FontWeight;
                        dictionary["font-style"] = fontOverride.FontStyle;
                    }
                }
                // Explicit bold and italic overrides are applied last, so they win over both the
                // typeface values and the font override.
                if (includeOverrides)
                {
                    Constants.BoolOverride? bold = (Constants.BoolOverride?)((global::Contracts.ITypefaceSource)textStyle).ValueAsObject(Constants.PName.BOLD);
                    // Only overrides accepted by fIHL are written, and each becomes a keyword
                    // pair, bold/normal or italic/normal, instead of a numeric weight.
                    if (nI9b.oI9j.fIHL(bold))
                    {
                        dictionary["font-weight"] = (nI9b.oI9j.True(bold.Value) ? "bold" : "normal");
                    }
                    Constants.BoolOverride? italic = (Constants.BoolOverride?)((global::Contracts.ITypefaceSource)textStyle).ValueAsObject(Constants.PName.ITALIC);
                    if (nI9b.oI9j.fIHL(italic))
                    {
                        dictionary["font-style"] = (nI9b.oI9j.True(italic.Value) ? "italic" : "normal");
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Extends the typeface dictionary with text properties; each property is added only when
        /// the source reports a non-null value for it.
        /// </summary>
        public static Dictionary<string, string> GetTextStyle(this object textStyle, object context, bool includeOverrides = false, eAhI.tAhV typeface = null, bool skipParagraph = false)
        {
            // Unlike a direct call, this never forces typeface generation and by default leaves
            // out the bold and italic overrides.
            Dictionary<string, string> dictionary = textStyle.GetTypefaceStyle(context, includeOverrides, typeface, false);
            object fontSize = ((global::Contracts.ITypefaceSource)textStyle).ValueAsObject(Constants.PName.FONT_SIZE);
            if (fontSize != null)
            {
                // The font size is cast to double, so the source must store it as a boxed double.
                dictionary["font-size"] = ToPoints((double)fontSize, context);
            }
            // A null or false flag counts as off, and decoration is written only when at least one
            // flag is on, so this path never emits text-decoration: none.
            bool underline = ((bool?)((global::Contracts.ITypefaceSource)textStyle).ValueAsObject(Constants.PName.UNDERLINE)) == true;
            bool strikethrough = ((bool?)((global::Contracts.ITypefaceSource)textStyle).ValueAsObject(Constants.PName.STRIKETHROUGH)) == true;
            if (underline || strikethrough)
            {
                SetTextDecoration(dictionary, underline, strikethrough);
            }
            object characterSpacing = ((global::Contracts.ITypefaceSource)textStyle).ValueAsObject(Constants.PName.CHARACTER_SPACING);
            if (characterSpacing != null)
            {
                dictionary["letter-spacing"] = ToLetterSpacing(characterSpacing);
            }
            object foreground = ((global::Contracts.ITypefaceSource)textStyle).ValueAsObject(Constants.PName.FORE_GROUND_FILL);
            if (foreground != null)
            {
                // The colour goes under the key "text-color" and is formatted by ToCssColor, so
                // transparency and alpha are kept.
                dictionary["text-color"] = ((gAlY.qAlB)foreground).ToCssColor();
            }
            object baseline = ((global::Contracts.ITypefaceSource)textStyle).ValueAsObject(Constants.PName.TEXT_BASELINE);
            if (baseline != null)
            {
                dictionary["vertical-align"] = ((Baseline)baseline).ToBaselineAlign();
            }
            // skipParagraph leaves out text-align, line-height and text-transform, for callers
            // that write paragraph properties separately.
            if (!skipParagraph)
            {
                object horizontalAlignment = ((global::Contracts.ITypefaceSource)textStyle).ValueAsObject(Constants.PName.HORIZONTAL_ALIGNMENT);
                if (horizontalAlignment != null)
                {
                    AxStringAlignment axStringAlignment = (AxStringAlignment)horizontalAlignment;
                    dictionary["text-align"] = axStringAlignment.ToTextAlign();
                    // Justified text also gets text-justify: distribute.
                    if (axStringAlignment == AxStringAlignment.Justify)
                    {
                        dictionary["text-justify"] = "distribute";
                    }
                }
                object lineSpacing = ((global::Contracts.ITypefaceSource)textStyle).ValueAsObject(Constants.PName.LINE_SPACING);
                if (lineSpacing != null)
                {
                    dictionary["line-height"] = ToLineHeight(lineSpacing);
                }
                object letterCase = ((global::Contracts.ITypefaceSource)textStyle).ValueAsObject(Constants.PName.LETTER_CASE);
                if (letterCase != null)
                {
                    dictionary["text-transform"] = ((LetterCasing)letterCase).ToTextTransform();
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Writes text-decoration from the two flags and overwrites any existing entry.
        /// </summary>
        private static void SetTextDecoration(Dictionary<string, string> style, bool underline, bool strikethrough)
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (underline)
            {
                stringBuilder.Append(" underline");
            }
            if (strikethrough)
            {
                stringBuilder.Append(" line-through");
            }
            // Each keyword is added with a leading space, so underline alone gives " underline"
            // and both give " underline line-through"; with neither set the value is "none", which
            // lets a run clear decoration it would otherwise inherit.
            style["text-decoration"] = ((stringBuilder.Length > 0) ? stringBuilder.ToString() : "none");
        }

        /// <summary>
        /// Returns only the run properties that differ from baseStyle; with no base, properties are
        /// emitted unless they equal built-in defaults (black colour, default baseline).
        /// </summary>
        public static Dictionary<string, string> GetRunStyleDifference(object runStyle, object baseStyle, double defaultSize)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            eAhI.tAhV typeface = ((S1C1.u1Cy)runStyle).L1CU();
            eAhI.tAhV baseTypeface = ((baseStyle == null) ? null : ((S1C1.u1Cy)baseStyle).L1CU());
            // Families are compared on the unresolved typefaces, but the emitted name comes from
            // the resolved one plus the fallback font.
            if (baseTypeface == null || typeface.Family != baseTypeface.Family)
            {
                eAhI.tAhV resolved = typeface.gAhb();
                dictionary["font-family"] = WithFallbackFont(resolved.hAh3());
            }
            int weight = ((S1C1.u1Cy)runStyle).Weight;
            // The weight is written as a plain number such as "700", not passed through
            // ToCssKeyword.
            if (baseStyle == null || weight != ((S1C1.u1Cy)baseStyle).Weight)
            {
                dictionary["font-weight"] = EVXj.StringExtensions.ToInvariantString(((S1C1.u1Cy)runStyle).Weight);
            }
            AxFontStyle style = ((S1C1.u1Cy)runStyle).Style;
            if (baseStyle == null || style != ((S1C1.u1Cy)baseStyle).Style)
            {
                dictionary["font-style"] = global::Quaratia.Platform.PlatformEnumExtensions.g1RD(((S1C1.u1Cy)runStyle).Style);
            }
            double size = ((S1C1.u1Cy)runStyle).Size;
            // Font size is compared with defaultSize instead of the base style, using a 1e-05
            // tolerance; for example 12 against 12.000001 is treated as equal and omitted.
            if (!global::Utilities.Numerics.NumericExtensions.IsNear(size, defaultSize, 1e-05))
            {
                dictionary["font-size"] = ToPoints(size, null);
            }
            bool underline = ((S1C1.u1Cy)runStyle).Underline;
            bool strikethrough = ((S1C1.u1Cy)runStyle).Strikethrough;
            // Decoration is rewritten when either flag differs from the base (XOR), so turning
            // underline off produces "none" when both flags end up false.
            if (baseStyle == null || underline ^ ((S1C1.u1Cy)baseStyle).Underline || strikethrough ^ ((S1C1.u1Cy)baseStyle).Strikethrough)
            {
                SetTextDecoration(dictionary, underline, strikethrough);
            }
            double characterSpacing = ((S1C1.u1Cy)runStyle).CharacterSpacing;
            if (baseStyle == null || !global::Utilities.Numerics.NumericExtensions.IsNear(characterSpacing, ((S1C1.u1Cy)baseStyle).CharacterSpacing, 1e-05))
            {
                dictionary["letter-spacing"] = EVXj.StringExtensions.ToInvariantString(((S1C1.u1Cy)runStyle).CharacterSpacing);
            }
            KABK.fABu color = ((S1C1.u1Cy)runStyle).Color;
            // With no base only non-black colours are written; colours use ToRgb, so any alpha is
            // dropped.
            if (baseStyle == null)
            {
                if (color != KABK.fABu.Black)
                {
                    dictionary["text-color"] = color.ToRgb();
                }
            }
            else if (color != ((S1C1.u1Cy)baseStyle).Color)
            {
                dictionary["text-color"] = color.ToRgb();
            }
            Baseline textBaseline = ((S1C1.u1Cy)runStyle).TextBaseline;
            // With no base, only a non-default baseline is written, and the method returns early
            // because there is nothing to compare against.
            if (baseStyle == null)
            {
                if (textBaseline != default(Baseline))
                {
                    dictionary["vertical-align"] = textBaseline.ToBaselineAlign();
                }
                return dictionary;
            }
            if (textBaseline != ((S1C1.u1Cy)baseStyle).TextBaseline)
            {
                dictionary["vertical-align"] = textBaseline.ToBaselineAlign();
            }
            return dictionary;
        }

        /// <summary>
        /// Adds untitled-serif as a fallback family after the given name; the argument must be a
        /// string.
        /// </summary>
        private static string WithFallbackFont(object fontFamily)
        {
            return ((string)fontFamily) + ",untitled-serif";
        }

        /// <summary>
        /// Builds paragraph-level text-align and line-height, leaving out entries that hold neutral
        /// values.
        /// </summary>
        public static Dictionary<string, string> GetParagraphStyle(object paragraphStyle)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            AxStringAlignment horizontalAlignment = ((u1Df.v1DQ)paragraphStyle).HorizontalAlignment;
            // An alignment of None writes nothing, so the text keeps the alignment it inherits.
            if (horizontalAlignment != AxStringAlignment.None)
            {
                dictionary["text-align"] = horizontalAlignment.ToTextAlign();
                if (horizontalAlignment == AxStringAlignment.Justify)
                {
                    dictionary["text-justify"] = "distribute";
                }
            }
            double lineSpacing = ((u1Df.v1DQ)paragraphStyle).LineSpacing;
            // Line spacing within 1e-05 of zero is left out instead of being written as normal.
            if (!global::Utilities.Numerics.NumericExtensions.IsZero(lineSpacing, 1e-05))
            {
                dictionary["line-height"] = ToLineHeight(lineSpacing);
            }
            return dictionary;
        }

        /// <summary>
        /// Only an exact boxed double 0.0 maps to normal; any other value is cast to double and
        /// formatted as points.
        /// </summary>
        public static string ToLineHeight(object lineSpacing)
        {
            if (!lineSpacing.Equals(0.0))
            {
                return ToPoints((double)lineSpacing, null);
            }
            return "normal";
        }

        /// <summary>
        /// Zero spacing gives normal; otherwise the value goes through the same zAo8 point
        /// conversion as ToPoints.
        /// </summary>
        public static string ToLetterSpacing(object characterSpacing)
        {
            if (!characterSpacing.Equals(0.0))
            {
                return EVXj.StringExtensions.FormatInvariant("{0}pt", FontServices.FontSpec.zAo8((double)characterSpacing, 72d));
            }
            return "normal";
        }

        /// <summary>
        /// Lowercases with the current culture and replaces spaces with underscores; for example
        /// "Semi Bold" becomes "semi_bold".
        /// </summary>
        public static string ToCssKeyword(this object value)
        {
            return ((string)value).ToLower().Replace(' ', '_');
        }

    }

}
