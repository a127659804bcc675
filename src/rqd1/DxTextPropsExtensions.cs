/*
 * Provides extension helpers for the DxTextProps bit set, and moves text formatting between font
 * or style objects and a Dqdd format. The bit tests and Without methods read or clear single bits
 * by raw integer mask. FromFont and FromStyle build a new Dqdd and fill it with values converted
 * from points to pixels. Each returns that Dqdd paired with flags saying which values were set.
 * ApplyTo goes the other way, copying a Dqdd's character values onto a span and converting pixels
 * back to points, and ToParagraph wraps such a span in a paragraph that also carries the
 * paragraph-level values.
 */
using Quaratia.Platform.Win32.Direct2d.Text;

namespace rqd1
{
	public static class DxTextPropsExtensions
	{
		/// <summary>
		/// True only when every bit of DxTextProps.All is set; bits outside All do not affect the
		/// result.
		/// </summary>
		public static bool All(this DxTextProps props)
		{
			return (props & DxTextProps.All) == DxTextProps.All;
		}

		/// <summary>
		/// True when no bit of All is set; stray bits outside All are ignored, so a value holding
		/// only such bits still counts as none.
		/// </summary>
		public static bool None(this DxTextProps props)
		{
			return (props & DxTextProps.All) == 0;
		}

		/// <summary>
		/// Each query masks the raw integer with one power of two and tests for a nonzero result;
		/// bit 2 is not tested by any of them. This one reads bit 1.
		/// </summary>
		public static bool HasFontFamilyName(this DxTextProps props)
		{
			return ((int)props & 1) > 0;
		}

		public static bool FontSize(this DxTextProps props)
		{
			return ((int)props & 4) > 0;
		}

		public static bool FontWeight(this DxTextProps props)
		{
			return ((int)props & 8) > 0;
		}

		public static bool FontStretch(this DxTextProps props)
		{
			return ((int)props & 16) > 0;
		}

		public static bool FontStyle(this DxTextProps props)
		{
			return ((int)props & 32) > 0;
		}

		public static bool Color(this DxTextProps props)
		{
			return ((int)props & 64) > 0;
		}

		public static bool Hyperlink(this DxTextProps props)
		{
			return ((int)props & 128) > 0;
		}

		public static bool HasUnderline(this DxTextProps props)
		{
			return ((int)props & 256) > 0;
		}

		public static bool HasStrikethrough(this DxTextProps props)
		{
			return ((int)props & 512) > 0;
		}

		public static bool CharacterSpacing(this DxTextProps props)
		{
			return ((int)props & 1024) > 0;
		}

		/// <summary>
		/// Bit order does not follow method order: HorizontalAlignment reads 8192, LineSpacing
		/// 4096, ListInfo 16384 and TextBaseline 2048.
		/// </summary>
		public static bool HorizontalAlignment(this DxTextProps props)
		{
			return ((int)props & 8192) > 0;
		}

		public static bool LineSpacing(this DxTextProps props)
		{
			return ((int)props & 4096) > 0;
		}

		public static bool ListInfo(this DxTextProps props)
		{
			return ((int)props & 16384) > 0;
		}

		public static bool TextBaseline(this DxTextProps props)
		{
			return ((int)props & 2048) > 0;
		}

		/// <summary>
		/// Each Without method ANDs with the negative of one bit minus one, which in two's
		/// complement equals the bitwise complement of that bit: -2 is ~1, so only bit 1 is cleared
		/// and every other bit, including ones outside All, survives.
		/// </summary>
		public static DxTextProps WithoutFontFamilyName(this DxTextProps props)
		{
			return props & (DxTextProps)(-2);
		}

		public static DxTextProps WithoutFontSize(this DxTextProps props)
		{
			// Example: -5 is ~4, so 13 (8|4|1) becomes 9 (8|1); a value without bit 4 comes back
			// unchanged.
			return props & (DxTextProps)(-5);
		}

		public static DxTextProps WithoutFontWeight(this DxTextProps props)
		{
			return props & (DxTextProps)(-9);
		}

		public static DxTextProps WithoutFontStretch(this DxTextProps props)
		{
			return props & (DxTextProps)(-17);
		}

		public static DxTextProps WithoutFontStyle(this DxTextProps props)
		{
			return props & (DxTextProps)(-33);
		}

		public static DxTextProps WithoutColor(this DxTextProps props)
		{
			return props & (DxTextProps)(-65);
		}

		public static DxTextProps WithoutHyperlink(this DxTextProps props)
		{
			return props & (DxTextProps)(-129);
		}

		public static DxTextProps WithoutUnderline(this DxTextProps props)
		{
			return props & (DxTextProps)(-257);
		}

		public static DxTextProps WithoutStrikethrough(this DxTextProps props)
		{
			return props & (DxTextProps)(-513);
		}

		public static DxTextProps WithoutCharacterSpacing(this DxTextProps props)
		{
			return props & (DxTextProps)(-1025);
		}

		public static DxTextProps WithoutTextBaseline(this DxTextProps props)
		{
			return props & (DxTextProps)(-2049);
		}

		public static DxTextProps WithoutLineSpacing(this DxTextProps props)
		{
			return props & (DxTextProps)(-4097);
		}

		public static DxTextProps WithoutListInfo(this DxTextProps props)
		{
			return props & (DxTextProps)(-16385);
		}

		public static DxTextProps WithoutHorizontalAlignment(this DxTextProps props)
		{
			return props & (DxTextProps)(-8193);
		}

		public static global::HqmH.Yqm9 FromFont(this object a)
		{
			// The argument is cast directly, so a value of another type throws
			// InvalidCastException before any format is built.
			global::FontServices.FontSpec font = (global::FontServices.FontSpec)a;
			global::Rqdm.Dqdd format = new global::Rqdm.Dqdd();
			format.vqdf(font.Family);
			// Sizes are stored in pixels on the format; ApplyTo converts them back to points.
			format.FontSize = global::Utilities.Numerics.NumericExtensions.PointsToPixels(font.PAQq());
			format.FontWeight = (global::SharpDX.DirectWrite.FontWeight)font.Weight;
			format.FontStyle = global::Quaratia.Platform.Tools.WindowsHelper.Font(font.Style);
			format.FontStretch = (global::SharpDX.DirectWrite.FontStretch)font.Stretch;
			format.RqdD(font.Underline);
			// Every font value is copied unconditionally, so the returned flags are the fixed
			// DxTextProps.Font set rather than being computed per value.
			return (global::HqmH.Yqm9)new global::System.ValueTuple<global::Rqdm.Dqdd, DxTextProps>(format, DxTextProps.Font);
		}

		public static global::HqmH.Yqm9 FromStyle(this object a)
		{
			global::UO8i.zO8b style = (global::UO8i.zO8b)a;
			global::Rqdm.Dqdd format = new global::Rqdm.Dqdd();
			// Starts empty; each guarded block below that passes sets one format value and ORs in
			// its matching flag, so the returned flags name exactly the values written. If no
			// block passes, the format keeps its defaults and the flags stay None.
			DxTextProps props = DxTextProps.None;

			if (global::XA19.eA1s.eA1T(style.tO8u()))
			{
				props = props | DxTextProps.FontFamilyName;
				format.vqdf(style.tO8u().Value);
			}

			if (global::XA19.eA1s.eA1T(style.iOJq()))
			{
				props = props | DxTextProps.FontSize;
				format.FontSize = global::Utilities.Numerics.NumericExtensions.PointsToPixels(style.iOJq().Value);
			}

			if (global::XA19.eA1s.eA1T(style.YOJy()))
			{
				props = props | DxTextProps.FontWeight;
				format.FontWeight = (global::SharpDX.DirectWrite.FontWeight)style.YOJy().Value;
			}

			if (global::XA19.eA1s.eA1T(style.kOJU()))
			{
				props = props | DxTextProps.FontStyle;
				format.FontStyle = global::Quaratia.Platform.Tools.WindowsHelper.Font(style.kOJU().Value);
			}

			if (global::XA19.eA1s.eA1T(style.AOJA()))
			{
				props = props | DxTextProps.FontStretch;
				format.FontStretch = (global::SharpDX.DirectWrite.FontStretch)style.AOJA().Value;
			}

			if (global::XA19.eA1s.eA1T(style.hOJT()))
			{
				props = props | DxTextProps.HasUnderline;
				format.RqdD(style.hOJT().Value);
			}

			if (global::XA19.eA1s.eA1T(style.XOJm()))
			{
				props = props | DxTextProps.Color;
				format.Color = style.XOJm().Value.Color;
			}

			if (global::XA19.eA1s.eA1T(style.WOJX()))
			{
				props = props | DxTextProps.HorizontalAlignment;
				format.HorizontalAlignment = global::Quaratia.Platform.Tools.WindowsHelper.TextAlignment(style.WOJX().Value);
			}

			if (global::XA19.eA1s.eA1T(style.TOJ2()))
			{
				props = props | DxTextProps.LineSpacing;
				// Line and character spacing are converted from points to pixels, like the font
				// size.
				format.LineSpacing = global::Utilities.Numerics.NumericExtensions.PointsToPixels(style.TOJ2().Value);
			}

			if (global::XA19.eA1s.eA1T(style.xOJb()))
			{
				props = props | DxTextProps.CharacterSpacing;
				format.CharacterSpacing = global::Utilities.Numerics.NumericExtensions.PointsToPixels(style.xOJb().Value);
			}

			if (global::XA19.eA1s.eA1T(style.HOJE()))
			{
				props = props | DxTextProps.HasStrikethrough;
				format.Eqd6(style.HOJE().Value);
			}

			if (global::XA19.eA1s.eA1T(style.IOJz()))
			{
				props = props | DxTextProps.ListInfo;
				format.ListInfo = style.IOJz().Value;
			}

			if (global::XA19.eA1s.eA1T(style.POJB()))
			{
				props = props | DxTextProps.TextBaseline;
				format.TextBaseline = style.POJB().Value;
			}

			// Same pairing as FromFont, but with the flags accumulated above.
			return (global::HqmH.Yqm9)new global::System.ValueTuple<global::Rqdm.Dqdd, DxTextProps>(format, props);
		}

		public static global::M1kH.V1k9 ToParagraph(this object a)
		{
			// A single span with empty text carries all the character formatting of the paragraph.
			global::Y1ko.g1kh span = new global::Y1ko.g1kh("", null);
			ApplyTo(span, a);
			global::M1kH.V1k9 paragraph = new global::M1kH.V1k9((global::System.Collections.Generic.IEnumerable<global::J1aX.q1aW>)new global::Y1ko.g1kh[] { span }, (global::Contracts.ITypefaceSource)null);
			// Alignment, line spacing and list info are paragraph-level, so they are set on the
			// paragraph here rather than by ApplyTo; the argument is cast to Dqdd again for each
			// read.
			paragraph.HorizontalAlignment = global::Quaratia.Platform.Tools.WindowsHelper.TextAlignment(((global::Rqdm.Dqdd)a).HorizontalAlignment);
			paragraph.LineSpacing = ((global::Rqdm.Dqdd)a).LineSpacing;
			paragraph.ListInfo = ((global::Rqdm.Dqdd)a).ListInfo;
			return paragraph;
		}

		public static void ApplyTo(this object a, object b)
		{
			global::Y1ko.g1kh span = (global::Y1ko.g1kh)a;
			global::Rqdm.Dqdd format = (global::Rqdm.Dqdd)b;
			// Copies every character value regardless of flags, since no DxTextProps is passed in;
			// values never set on the format arrive as its defaults. Size and character spacing go
			// from pixels back to points.
			span.Family = format.qqdQ();
			span.Weight = (int)format.FontWeight;
			span.Style = global::Quaratia.Platform.Tools.WindowsHelper.Font(format.FontStyle);
			span.Stretch = (int)format.FontStretch;
			span.Size = global::Utilities.Numerics.NumericExtensions.PixelsToPoints(format.FontSize);
			span.Underline = format.Wqd7();
			span.Strikethrough = format.fqdR();
			span.Color = format.Color;
			span.CharacterSpacing = global::Utilities.Numerics.NumericExtensions.PixelsToPoints(format.CharacterSpacing);
			span.TextBaseline = format.TextBaseline;
		}
	}
}
