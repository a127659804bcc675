/*
 * Converts document-model objects (dynamic panels, text styles, text runs, paragraphs, colors,
 * shadows and alignment enums) into CSS property values, either as single strings or as
 * dictionaries keyed by CSS property name. The dictionary builders (panel, typeface, text,
 * text-run and paragraph styles) call the small string converters below them, and GetTextStyles
 * starts from the GetTypefaceStyles result before adding its own entries. Every member is static
 * and keeps no shared state. Most take object and cast it, so an argument of the wrong runtime
 * type throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaratia.Platform;

namespace JSQuery
{
	public static class CssStyleExtensions
	{
		/// <summary>
		/// Builds absolute-position styles for a dynamic panel from its pin alignments, with width
		/// and height added only when includeSize is true.
		/// </summary>
		internal static Dictionary<string, string> GetDynamicPanelStyles(this object panel, bool includeSize)
		{
			// A panel that fits its content is measured as a rectangle at its Location whose size
			// is the fit size plus the panel padding; any other panel takes its bounds from SgPP.
			DrxM.prxs bounds = ((((Quaratia.DocumentModel.Objects.DynamicPanel)panel).FitToContent) ? new DrxM.prxs(((FRF.sR1)panel).Location, ((Quaratia.DocumentModel.Objects.DynamicPanel)panel).GetFitSize(0, true, false, false, false, false, false) + ((Quaratia.DocumentModel.Objects.DynamicPanel)panel).DYNAMIC_PANEL_PADDING) : NtX.ftf.SgPP(panel));
			Dictionary<string, string> styles = new Dictionary<string, string>() { { "display", "absolute" } };
			switch (((Quaratia.DocumentModel.Objects.DynamicPanel)panel).HorizontalPinAlignment)
			{
				case Quaratia.DocumentModel.Objects.PinAlignment.Center:
					styles["left"] = "50%";
					// Center pinning sets left to 50% and shifts by the margin less half the
					// width, rounded to 4 places: margin 10 and width 200 give x = -90.
					styles["x"] = hUM.aUs.u2Yn(global::MathUtilities.MathExtensions.Round(((Quaratia.DocumentModel.Objects.DynamicPanel)panel).HorizontalPinMargin - (bounds.Width / 2d), 4, MidpointRounding.AwayFromZero));
					break;
				case Quaratia.DocumentModel.Objects.PinAlignment.Far:
					// Far pinning uses only the margin, so the panel bounds play no part on this
					// axis.
					styles["right"] = hUM.aUs.u2Yn(global::MathUtilities.MathExtensions.Round(((Quaratia.DocumentModel.Objects.DynamicPanel)panel).HorizontalPinMargin, 4, MidpointRounding.AwayFromZero));
					break;
				default:
					// Near and any other alignment fall through to the unrounded left edge of the
					// bounds.
					styles["left"] = hUM.aUs.u2Yn(bounds.Left);
					break;
			}
			switch (((Quaratia.DocumentModel.Objects.DynamicPanel)panel).VerticalPinAlignment)
			{
				case Quaratia.DocumentModel.Objects.PinAlignment.Center:
					styles["top"] = "50%";
					// Same arithmetic as the horizontal case: margin 0 and height 50 give y = -25.
					styles["y"] = hUM.aUs.u2Yn(global::MathUtilities.MathExtensions.Round(((Quaratia.DocumentModel.Objects.DynamicPanel)panel).VerticalPinMargin - (bounds.Height / 2d), 4, MidpointRounding.AwayFromZero));
					break;
				case Quaratia.DocumentModel.Objects.PinAlignment.Far:
					styles["bottom"] = hUM.aUs.u2Yn(global::MathUtilities.MathExtensions.Round(((Quaratia.DocumentModel.Objects.DynamicPanel)panel).VerticalPinMargin, 4, MidpointRounding.AwayFromZero));
					break;
				default:
					styles["top"] = hUM.aUs.u2Yn(bounds.Top);
					break;
			}
			if (includeSize)
			{
				styles["width"] = hUM.aUs.u2Yn(global::MathUtilities.MathExtensions.Round(bounds.Width, 4, MidpointRounding.AwayFromZero));
				styles["height"] = hUM.aUs.u2Yn(global::MathUtilities.MathExtensions.Round(bounds.Height, 4, MidpointRounding.AwayFromZero));
			}
			return styles;
		}

		/// <summary>
		/// Properties accepted by either e2Um or D2UD are written in points; all others are
		/// formatted by f2Y2 with no unit. ToPoints does not read context.
		/// </summary>
		public static string FormatValue(double value, Quaratia.Constants.PName property, object context) => ((CiA.yig.e2Um(property) || CiA.yig.D2UD(property)) ? ToPoints(value, context) : hUM.aUs.f2Y2(value));

		/// <summary>
		/// Appends "pt" to the jnWp result; context is not read, so callers may pass null, as
		/// GetTextRunStyles does.
		/// </summary>
		public static string ToPoints(double value, object context) => hUM.aUs.p2YG("{0}pt", new object[] { orKY.DrKi.jnWp(value, 72d) });

		/// <summary>
		/// Each of the three values is written as two uppercase hex digits, so 255, 128, 0 gives
		/// "#FF8000". No alpha is written.
		/// </summary>
		public static string ToHex(this XrKJ.WrKo color) => hUM.aUs.p2YG("#{0:X2}{1:X2}{2:X2}", new object[] { color.R, color.lnQH(), color.B });

		public static string ToRgba(this XrKJ.WrKo color) => hUM.aUs.p2YG("rgba({0},{1},{2},{3})", new object[] { color.R, color.lnQH(), color.B, color.tnQW() });

		/// <summary>
		/// A transparent fill gives a fully transparent rgba, an opaque color (alpha 255) gives
		/// hex, and any other alpha keeps its alpha through ToRgba.
		/// </summary>
		public static string ToCssColor(this object fill) => ((((GrVi.drVX)fill).IsTransparent) ? "rgba(0,0,0,0)" : ((((GrVi.drVX)fill).Color.A == 255) ? ToHex(((GrVi.drVX)fill).Color) : ToRgba(((GrVi.drVX)fill).Color)));

		/// <summary>
		/// An off shadow gives "none"; otherwise offset X, offset Y, blur and the opacity-adjusted
		/// color are joined by spaces, with " inset" appended when requested.
		/// </summary>
		public static string ToTextShadow(this object shadow, bool inset, double opacity) => ((!((VrxX.brxf)shadow).On) ? "none" : hUM.aUs.p2YG("{0} {1} {2} {3}{4}", new object[] { ((VrxX.brxf)shadow).OffsetX, ((VrxX.brxf)shadow).OffsetY, ((VrxX.brxf)shadow).BlurRadius, ((VrxX.brxf)shadow).Color.hnQI(opacity).ToRgba(), (inset ? " inset" : "") }));

		/// <summary>
		/// Same as ToTextShadow but with Spread written between blur and color.
		/// </summary>
		public static string ToBoxShadow(this object shadow, bool inset, double opacity) => ((!((VrxX.brxf)shadow).On) ? "none" : hUM.aUs.p2YG("{0} {1} {2} {3} {4}{5}", new object[] { ((VrxX.brxf)shadow).OffsetX, ((VrxX.brxf)shadow).OffsetY, ((VrxX.brxf)shadow).BlurRadius, ((VrxX.brxf)shadow).Spread, ((VrxX.brxf)shadow).Color.hnQI(opacity).ToRgba(), (inset ? " inset" : "") }));

		/// <summary>
		/// Any repeat mode other than the three listed, including Stretch, StretchCover and StretchContain, maps to
		/// "no-repeat".
		/// </summary>
		public static string ToBackgroundRepeat(this Quaratia.Platform.ImageRepeat repeat) => ((repeat == ImageRepeat.Repeat) ? "repeat" : ((repeat != ImageRepeat.RepeatX) ? ((repeat == ImageRepeat.RepeatY) ? "repeat-y" : "no-repeat") : "repeat-x"));

		/// <summary>
		/// Modes other than Stretch, StretchCover and StretchContain yield an empty string.
		/// </summary>
		public static string ToImageFillMode(this Quaratia.Platform.ImageRepeat repeat) => ((repeat == ImageRepeat.Stretch) ? "fill" : ((repeat != ImageRepeat.StretchCover) ? ((repeat != ImageRepeat.StretchContain) ? "" : "repeatY 100px") : "repeatX 100px"));

		/// <summary>
		/// When P2UK accepts the property, the alignment maps to text-align keywords; otherwise it
		/// maps to vertical keywords.
		/// </summary>
		public static string ToAlignment(this Quaratia.Platform.AxStringAlignment alignment, Quaratia.Constants.PName property) => ((!CiA.yig.P2UK(property)) ? alignment.ToVerticalAlign() : alignment.ToTextAlign());

		/// <summary>
		/// Near, None and any unlisted value map to "left".
		/// </summary>
		public static string ToTextAlign(this Quaratia.Platform.AxStringAlignment alignment) => ((alignment == AxStringAlignment.Center) ? "center" : ((alignment == AxStringAlignment.Far) ? "right" : ((alignment != AxStringAlignment.Justify) ? "left" : "justify")));

		/// <summary>
		/// Only Center and Far are distinguished; every other value maps to "top".
		/// </summary>
		public static string ToVerticalAlign(this Quaratia.Platform.AxStringAlignment alignment) => ((alignment == AxStringAlignment.Center) ? "center" : ((alignment != AxStringAlignment.Far) ? "top" : "bottom"));

		public static string ToHorizontalPosition(this Quaratia.Platform.LayoutAlignment alignment) => ((alignment == LayoutAlignment.Center) ? "center" : ((alignment != LayoutAlignment.Far) ? "left" : "right"));

		public static string ToVerticalPosition(this Quaratia.Platform.LayoutAlignment alignment) => ((alignment == LayoutAlignment.Center) ? "center" : ((alignment != LayoutAlignment.Far) ? "top" : "bottom"));

		/// <summary>
		/// Any casing other than Uppercase or Lowercase maps to "none".
		/// </summary>
		public static string ToTextTransform(this Quaratia.Platform.LetterCasing casing) => ((casing == Quaratia.Platform.LetterCasing.Uppercase) ? "uppercase" : ((casing != LetterCasing.Lowercase) ? "none" : "lowercase"));

		/// <summary>
		/// Only Subscript and Superscript give a keyword; Normal and anything else map to "none".
		/// </summary>
		public static string ToBaselineAlign(this Quaratia.Platform.Baseline baseline) => ((baseline == Quaratia.Platform.Baseline.Subscript) ? "sub" : ((baseline != Quaratia.Platform.Baseline.Superscript) ? "none" : "super"));

		/// <summary>
		/// Returns an empty dictionary unless force is set or the style says a typeface must be
		/// generated. Entries are written in layers, each able to overwrite the last: the
		/// registered family and weight/style first, then the AIX font match, then the explicit
		/// BOLD/ITALIC overrides when applyOverrides is true.
		/// </summary>
		public static Dictionary<string, string> GetTypefaceStyles(this object style, object context, bool applyOverrides = true, NrKX.CrKf typefaceOverride = null, bool force = false)
		{
			Dictionary<string, string> styles = new Dictionary<string, string>();
			if (force || ((qrr0.BrrQ)style).MustGenerateTypeface)
			{
				// A supplied typefaceOverride replaces the style's own typeface completely.
				NrKX.CrKf typeface = typefaceOverride ?? ((qrr0.BrrQ)style).Typeface;
				NrKX.CrKf resolved = typeface.GetRegisteredMatch();
				// The family list is taken before WithRoundedWeight, from the registered match.
				styles["font-family"] = WithFallbackFont(resolved.GetFamilyList());
				resolved = resolved.WithRoundedWeight();
				// The BOLD override is passed in while the weight is resolved. The weight is
				// written only when IsUnsetWeight rejects it.
				int weight = resolved.GetOverrideWeight((System.Nullable<Quaratia.Constants.BoolOverride>)((qrr0.BrrQ)style).ValueAsObject(Quaratia.Constants.PName.BOLD));
				if (!NrKX.CrKf.IsUnsetWeight(weight))
				{
					styles["font-weight"] = hUM.aUs.U2Yg(weight).ToCssKeyword();
				}
				Quaratia.Platform.AxFontStyle fontStyle = resolved.GetOverrideStyle((System.Nullable<Quaratia.Constants.BoolOverride>)((qrr0.BrrQ)style).ValueAsObject(Quaratia.Constants.PName.ITALIC));
				if (!l50.i5Q.None(fontStyle))
				{
					// The enum name is lower-cased, so Italic becomes "italic".
					styles["font-style"] = fontStyle.ToString().ToCssKeyword();
				}
				AIX.CIf fontMatch = AIX.CIf.Bg4Q(context, resolved, weight, fontStyle);
				// With no match the values written above stay; a match always replaces the family
				// but replaces weight and style only when UseTypeface is set.
				if (fontMatch != null)
				{
					// The matched family is formatted by FormatFontName without the sans-serif
					// fallback that the earlier entry carried.
					styles["font-family"] = NrKX.CrKf.FormatFontName(fontMatch.FontFamily);
					if (fontMatch.UseTypeface)
					{
						styles["font-weight"] = fontMatch.FontWeight;
						styles["font-style"] = fontMatch.FontStyle;
					}
				}
				// Running last lets an explicit BOLD or ITALIC setting win over whatever the font
				// match wrote.
				if (applyOverrides)
				{
					System.Nullable<Quaratia.Constants.BoolOverride> bold = (System.Nullable<Quaratia.Constants.BoolOverride>)((qrr0.BrrQ)style).ValueAsObject(Quaratia.Constants.PName.BOLD);
					if (CiA.yig.X2Qe(bold))
					{
						styles["font-weight"] = (CiA.yig.True(bold.Value) ? "bold" : "normal");
					}
					System.Nullable<Quaratia.Constants.BoolOverride> italic = (System.Nullable<Quaratia.Constants.BoolOverride>)((qrr0.BrrQ)style).ValueAsObject(Quaratia.Constants.PName.ITALIC);
					if (CiA.yig.X2Qe(italic))
					{
						styles["font-style"] = (CiA.yig.True(italic.Value) ? "italic" : "normal");
					}
				}
			}
			return styles;
		}

		public static Dictionary<string, string> GetTextStyles(this object style, object context, bool applyOverrides = false, NrKX.CrKf typefaceOverride = null, bool skipParagraph = false)
		{
			// applyOverrides defaults to false here, unlike GetTypefaceStyles, and force is not
			// passed, so the typeface part still depends on MustGenerateTypeface.
			Dictionary<string, string> styles = GetTypefaceStyles(style, context, applyOverrides, typefaceOverride);
			var fontSize = ((qrr0.BrrQ)style).ValueAsObject(Quaratia.Constants.PName.FONT_SIZE);
			if (fontSize != null)
			{
				// The boxed font size must be a double for this cast to succeed.
				styles["font-size"] = ToPoints((double)fontSize, context);
			}
			// A null or false value counts as not set.
			bool underline = ((bool?)((qrr0.BrrQ)style).ValueAsObject(Quaratia.Constants.PName.UNDERLINE)) == true;
			bool strikethrough = ((bool?)((qrr0.BrrQ)style).ValueAsObject(Quaratia.Constants.PName.STRIKETHROUGH)) == true;
			// Called only when at least one flag is set, so this path never writes "none".
			if (underline || strikethrough)
			{
				SetTextDecoration(styles, underline, strikethrough);
			}
			var characterSpacing = ((qrr0.BrrQ)style).ValueAsObject(Quaratia.Constants.PName.CHARACTER_SPACING);
			if (characterSpacing != null)
			{
				styles["letter-spacing"] = ToLetterSpacing(characterSpacing);
			}
			var foregroundFill = ((qrr0.BrrQ)style).ValueAsObject(Quaratia.Constants.PName.FORE_GROUND_FILL);
			if (foregroundFill != null)
			{
				styles["color"] = ToCssColor((GrVi.drVX)foregroundFill);
			}
			var baseline = ((qrr0.BrrQ)style).ValueAsObject(Quaratia.Constants.PName.TEXT_BASELINE);
			if (baseline != null)
			{
				styles["vertical-align"] = ToBaselineAlign((Quaratia.Platform.Baseline)baseline);
			}
			// skipParagraph leaves out text-align, hyphenation, line-height and text-transform,
			// which are paragraph-level properties.
			if (!skipParagraph)
			{
				var horizontalAlignment = ((qrr0.BrrQ)style).ValueAsObject(Quaratia.Constants.PName.HORIZONTAL_ALIGNMENT);
				if (horizontalAlignment != null)
				{
					Quaratia.Platform.AxStringAlignment alignment = (Quaratia.Platform.AxStringAlignment)horizontalAlignment;
					styles["text-align"] = alignment.ToTextAlign();
					if (alignment == Quaratia.Platform.AxStringAlignment.Justify)
					{
						// Justified text also turns on automatic hyphenation for WebKit.
						styles["-webkit-hyphens"] = "auto";
					}
				}
				var lineSpacing = ((qrr0.BrrQ)style).ValueAsObject(Quaratia.Constants.PName.LINE_SPACING);
				if (lineSpacing != null)
				{
					styles["line-height"] = ToLineHeight(lineSpacing);
				}
				var letterCase = ((qrr0.BrrQ)style).ValueAsObject(Quaratia.Constants.PName.LETTER_CASE);
				if (letterCase != null)
				{
					styles["text-transform"] = ToTextTransform((Quaratia.Platform.LetterCasing)letterCase);
				}
			}
			return styles;
		}

		/// <summary>
		/// Both flags give "underline line-through"; neither gives "none".
		/// </summary>
		private static void SetTextDecoration(Dictionary<string, string> styles, bool underline, bool strikethrough) {
			StringBuilder decoration = new StringBuilder();
			if (underline) {
				decoration.Append("underline");
			}
			if (strikethrough) {
				decoration.Append(" line-through");
			}
			styles["text-decoration"] = ((decoration.Length <= 0) ? "none" : decoration.ToString());
		}

		/// <summary>
		/// Writes only what differs from baseRun, so the result is a delta for nesting inside the
		/// base run's element. With a null baseRun, every property is written except color when it
		/// is black and vertical-align when the baseline is Normal. Font size is always compared
		/// against baseFontSize, even without a base run.
		/// </summary>
		public static Dictionary<string, string> GetTextRunStyles(object run, object baseRun, double baseFontSize)
		{
			Dictionary<string, string> styles = new Dictionary<string, string>();
			NrKX.CrKf typeface = ((E5h.W5k)run).Yqu6();
			NrKX.CrKf baseTypeface = ((baseRun != null) ? ((E5h.W5k)baseRun).Yqu6() : null);
			// Only the family is compared; a base run with the same family but a different
			// typeface writes nothing here.
			if (baseTypeface == null || typeface.Family != baseTypeface.Family) {
				styles["font-family"] = WithFallbackFont(typeface.GetRegisteredMatch().GetFamilyList());
			}
			var weight = ((E5h.W5k)run).Weight;
			if (null == baseRun || weight != ((E5h.W5k)baseRun).Weight) {
				// Weight goes through U2Yg without the ToCssKeyword step that GetTypefaceStyles
				// applies.
				styles["font-weight"] = hUM.aUs.U2Yg(((E5h.W5k)run).Weight);
			}
			Quaratia.Platform.AxFontStyle fontStyle = ((E5h.W5k)run).Style;
			if (null == baseRun || fontStyle != ((E5h.W5k)baseRun).Style) {
				styles["font-style"] = l50.i5Q.tql0(((E5h.W5k)run).Style);
			}
			var size = ((E5h.W5k)run).Size;
			// Sizes within 1e-05 count as equal: 12 against a base of 12.000001 writes nothing.
			if (!global::MathUtilities.MathExtensions.IsClose(size, baseFontSize, 1e-05)) {
				styles["font-size"] = ToPoints(size, null);
			}
			bool underline = ((E5h.W5k)run).Underline,
				strikethrough = ((E5h.W5k)run).Strikethrough;
			// XOR is true when a flag differs from the base, so a change in either flag rewrites
			// the full decoration.
			if (null == baseRun || underline ^ ((E5h.W5k)baseRun).Underline || strikethrough ^ ((E5h.W5k)baseRun).Strikethrough) {
				SetTextDecoration(styles, underline, strikethrough);
			}
			var characterSpacing = ((E5h.W5k)run).CharacterSpacing;
			if (null == baseRun || !global::MathUtilities.MathExtensions.IsClose(characterSpacing, ((E5h.W5k)baseRun).CharacterSpacing, 1e-05)) {
				// Formatted by f2Y2 directly rather than through ToLetterSpacing.
				styles["letter-spacing"] = hUM.aUs.f2Y2(((E5h.W5k)run).CharacterSpacing);
			}
			XrKJ.WrKo color = ((E5h.W5k)run).Color;
			if (null == baseRun) {
				// Black is treated as the default color when there is no base run.
				if (color != XrKJ.WrKo.Black) {
					styles["color"] = color.ToHex();
				}
			} else if (color != ((E5h.W5k)baseRun).Color) {
				styles["color"] = color.ToHex();
			}
			Quaratia.Platform.Baseline baseline = ((E5h.W5k)run).TextBaseline;
			if (null == baseRun) {
				if (baseline != Quaratia.Platform.Baseline.Normal) {
					styles["vertical-align"] = baseline.ToBaselineAlign();
				}
			} else if (baseline != ((E5h.W5k)baseRun).TextBaseline) {
				styles["vertical-align"] = baseline.ToBaselineAlign();
			}
			return styles;
		}

		/// <summary>
		/// The argument must be a string at runtime; "Arial" becomes "Arial, sans-serif".
		/// </summary>
		private static string WithFallbackFont(object fontFamily) => (string)fontFamily + ", sans-serif";

		/// <summary>
		/// Emits text-align unless the alignment is None and line-height unless the spacing is
		/// within 1e-05 of zero.
		/// </summary>
		public static Dictionary<string, string> GetParagraphStyles(object paragraph)
		{
			Dictionary<string, string> styles = new Dictionary<string, string>();
			Quaratia.Platform.AxStringAlignment alignment = ((W5A.m5g)paragraph).HorizontalAlignment;
			if (alignment != Quaratia.Platform.AxStringAlignment.None)
			{
				styles["text-align"] = alignment.ToTextAlign();
				if (alignment == Quaratia.Platform.AxStringAlignment.Justify)
				{
					// Justified paragraphs get automatic hyphenation, the same as in
					// GetTextStyles.
					styles["-webkit-hyphens"] = "auto";
				}
			}
			double lineSpacing = ((W5A.m5g)paragraph).LineSpacing;
			if (!global::MathUtilities.MathExtensions.IsZero(lineSpacing, 1e-005))
			{
				styles["line-height"] = ToLineHeight(lineSpacing);
			}
			return styles;
		}

		/// <summary>
		/// Equals(0d) matches only a boxed double zero, which gives "normal"; any other value must
		/// also be a boxed double for the cast.
		/// </summary>
		public static string ToLineHeight(object lineSpacing) => (lineSpacing.Equals(0d) ? "normal" : ToPoints((double)lineSpacing, null));

		/// <summary>
		/// Uses the same points formatting as ToPoints, with zero giving "normal".
		/// </summary>
		public static string ToLetterSpacing(object characterSpacing) => (characterSpacing.Equals(0d) ? "normal" : hUM.aUs.p2YG("{0}pt", new object[] { orKY.DrKi.jnWp((double)characterSpacing, 72d) }));

		/// <summary>
		/// Lower-cases and turns spaces into underscores: "Semi Bold" becomes "semi_bold".
		/// </summary>
		public static string ToCssKeyword(this object value) => ((string)value).ToLower().Replace(' ', '_');
	}
}
