/*
 * Pairs a text format (HrEf.OrEd) with a DxTextProps mask that says which of its properties are
 * meant to be set. The masked getters return the format's value only when the mask test for that
 * property passes, and null otherwise, so "not set" is never confused with a default value.
 * SelectWhatever copies only the masked properties onto another format. Matches compares only the
 * masked properties against a full format. DiffersFrom asks whether another masked format sets
 * anything this one does not set to the same value. Font size, character spacing and line spacing
 * are compared with NumberUtils.AreClose at 0.00001 instead of exact equality.
 */
using Quaratia.Platform.Win32.Direct2d.Text;

using DirectXInterop;

using Newtonsoft.Json;

using MathUtilities;

using qrE3;

using SharpDX.DirectWrite;

using zalrevo;

using XrKJ;

using static Quaratia.Platform.Win32.Direct2d.Text.DxTextProps;

namespace DrEi
{
    public struct MaskedFormat
	{
		/// <summary>
		/// Chaining to this() zeroes the struct before the two auto-properties are assigned, which
		/// the language requires for a struct constructor that assigns through properties.
		/// </summary>
		public MaskedFormat (HrEf.OrEd format, DxTextProps props) : this ()
		{
			this.Format = format;
			this.Props = props;
		}

		public HrEf.OrEd Format { get; set; }

		public DxTextProps Props { get; set; }

		// The names below are the ones the B-build callers use; each forwards to the readable member.
		public DxTextProps xI6h () => Props;

		public void sI6o (DxTextProps value) => Props = value;

		public string? qI6f () => FontFamilyName;

		public int? oI6W () => FontWeightAsInt;

		public Quaratia.Platform.AxFontStyle? tI6D () => AxFontStyle;

		public int? hI6a () => FontStretchAsInt;

		public bool? dI6b () => IsUnderlined;

		public bool OI6U (MaskedFormat other) => DiffersFrom (other);

		public void TI69 (HrEf.OrEd resultantFormat) => SelectWhatever (resultantFormat);

		/// <summary>
		/// Builds a format that holds only a weight and a mask naming only FontWeight. Bold(false)
		/// still masks the weight, as Normal, so applying it actively clears bold instead of
		/// leaving the weight alone.
		/// </summary>
		public static MaskedFormat Bold (bool val = true) 
			=> new MaskedFormat (
				new HrEf.OrEd { FontWeight = val ? SharpDX.DirectWrite.FontWeight.Bold : SharpDX.DirectWrite.FontWeight.Normal },
				DxTextProps.FontWeight);

		/// <summary>
		/// Same shape as Bold. Italic(false) masks FontStyle with Normal, so it removes italics
		/// when applied.
		/// </summary>
		public static MaskedFormat Italic (bool val = true) 
			=> new MaskedFormat (
				new HrEf.OrEd { FontStyle = val ? SharpDX.DirectWrite.FontStyle.Italic : SharpDX.DirectWrite.FontStyle.Normal },
				DxTextProps.FontStyle);

		/// <summary>
		/// The mask is HasUnderline, so applying Underline(false) sets IsUnderlined to false rather
		/// than leaving it untouched.
		/// </summary>
		public static MaskedFormat Underline (bool val = true) 
			=> new MaskedFormat (
				new HrEf.OrEd { IsUnderlined = val },
				HasUnderline);

		/// <summary>
		/// Builds a (Format, Props) tuple and returns it through the implicit conversion below, so
		/// the result is a new MaskedFormat holding the same two values.
		/// </summary>
		public MaskedFormat Decompose ()
		{
			return (Format, Props);
		}

		/// <summary>
		/// Lets callers write a tuple such as (format, DxTextProps.FontWeight) wherever a
		/// MaskedFormat is expected.
		/// </summary>
		public static implicit operator MaskedFormat ((HrEf.OrEd Format, DxTextProps Props) arg)
			=> new MaskedFormat (arg.Format, arg.Props);

		/// <summary>
		/// Supports positional deconstruction, for example var (format, props) = masked.
		/// </summary>
		public void Deconstruct (out HrEf.OrEd format, out DxTextProps props)
		{
			format = this.Format;
			props = this.Props;
		}

		public string? FontFamilyName
		{
			get
			{
				// This property is gated by the HasFontFamilyName extension on Props; the other
				// properties go through qrE3.irEG, and the underline and strikethrough properties
				// use extensions on Props.
				if (Props.HasFontFamilyName ())
				{
					return Format.FontFamilyName;
				}

				return null;
			}
		}

		public double? FontSize
		{
			get
			{
				if (!qrE3.irEG.FontSize (Props))
					return null;

				return Format.FontSize;
			}
		}

		public SharpDX.DirectWrite.FontWeight? FontWeight
		{
			get
			{
				if (qrE3.irEG.FontWeight (Props))
				{
					return Format.FontWeight;
				}

				return null;
			}
		}

		/// <summary>
		/// Casts the weight enum to its number, so Bold gives 700 and Normal gives 400. It stays
		/// null when FontWeight is outside the mask, because the pattern match fails on null.
		/// </summary>
		public int? FontWeightAsInt => this.FontWeight is { } wgt ? (int)wgt : null;

		public SharpDX.DirectWrite.FontStretch? FontStretch
		{
			get
			{
				if (!qrE3.irEG.FontStretch (Props))
				{
					return null;
				}

				return Format.FontStretch;
			}
		}

		/// <summary>
		/// Same pattern as FontWeightAsInt: Normal stretch gives 5, and an unmasked stretch gives
		/// null.
		/// </summary>
		public int? FontStretchAsInt => this.FontStretch is { } str ? (int)str : null;


		public SharpDX.DirectWrite.FontStyle? FontStyle
			{
				get
				{
					if (!qrE3.irEG.FontStyle(Props))
					{
						return null;
					}

					return Format.FontStyle;
				}
			}

			/// <summary>
			/// Uses the same mask test as FontStyle, but converts the value through ToAxFontStyle.
			/// </summary>
			public Quaratia.Platform.AxFontStyle? AxFontStyle
			{
				get
				{
					if (!qrE3.irEG.FontStyle(Props))
					{
						return null;
					}

					return Format.FontStyle.ToAxFontStyle();
				}
			}

			public Color? Color
		{
			get
			{
				if (!qrE3.irEG.Color (Props))
				{
					return null;
				}

				return Format.Color;
			}
		}

		/// <summary>
		/// Builds a new brush from Format.Color on every read. It returns null under the same mask
		/// test as Color.
		/// </summary>
		public GrVi.Drawables.SolidColorBrush? Fill
		{
			get
			{
				if (!qrE3.irEG.Color (Props))
				{
					return null;
				}

				Color c = Format.Color;

				return c.CreateSolidBrush ();
			}
		}

		public object? Hyperlink
		{
			get
			{
				if (!qrE3.irEG.Hyperlink (Props))
				{
					return null;
				}

				return Format.Hyperlink;
			}
		}

		/// <summary>
		/// Unlike the block-bodied getters, this uses the Underline extension on Props, and
		/// Strikethrough below uses the Strikethrough extension.
		/// </summary>
		public bool? IsUnderlined => Props.Underline() ? Format.IsUnderlined : null;

		public bool? Strikethrough => Props.Strikethrough() ? Format.HasStrikethrough : null;

		public double? CharacterSpacing
		{
			get
			{
				if (!qrE3.irEG.CharacterSpacing (Props))
				{
					return null;
				}

				return Format.CharacterSpacing;
			}
		}

		public SharpDX.DirectWrite.TextAlignment? HorizontalAlignment
		{
			get
			{
				if (!qrE3.irEG.HorizontalAlignment (Props))
				{
					return null;
				}

				return Format.HorizontalAlignment;
			}
		}

			/// <summary>
			/// Shares the HorizontalAlignment mask test, but converts the value through
			/// ToAxStringAlignment.
			/// </summary>
			public Quaratia.Platform.AxStringAlignment? AxStringAlignment
			{
				get
				{
					if (!qrE3.irEG.HorizontalAlignment(Props))
					{
						return null;
					}

					return Format.HorizontalAlignment.ToAxStringAlignment();
				}
			}

			public double? LineSpacing
		{
			get
			{
				if (!qrE3.irEG.LineSpacing (Props))
				{
					return null;
				}

				return Format.LineSpacing;
			}
		}

		public ListInfo? ListInfo
		{
			get
			{
				if (!qrE3.irEG.ListInfo (Props))
				{
					return null;
				}

				return Format.ListInfo;
			}
		}

		public Quaratia.Platform.Baseline? TextBaseline
		{
			get
			{
				if (!qrE3.irEG.TextBaseline (Props))
				{
					return null;
				}

				return Format.TextBaseline;
			}
		}

		/// <summary>
		/// Overlays the masked properties onto resultantFormat and leaves every unmasked property
		/// as it was. For example, applying Bold() to a format that is italic at size 12 changes
		/// only the weight. Each property is copied independently, so the order of the blocks does
		/// not matter.
		/// </summary>
		public void SelectWhatever (HrEf.OrEd resultantFormat)
		{
			if (Props.HasFontFamilyName ())
			{
				resultantFormat.FontFamilyName = Format.FontFamilyName;
			}

			if (qrE3.irEG.FontSize (Props))
			{
				resultantFormat.FontSize = Format.FontSize;
			}

			if (qrE3.irEG.FontWeight (Props))
			{
				resultantFormat.FontWeight = Format.FontWeight;
			}

			if (qrE3.irEG.FontStretch (Props))
			{
				resultantFormat.FontStretch = Format.FontStretch;
			}

			if (qrE3.irEG.FontStyle (Props))
			{
				resultantFormat.FontStyle = Format.FontStyle;
			}

			if (qrE3.irEG.Color (Props))
			{
				resultantFormat.Color = Format.Color;
			}

			if (qrE3.irEG.Hyperlink (Props))
			{
				resultantFormat.Hyperlink = Format.Hyperlink;
			}

			if (Props.Underline ())
			{
				resultantFormat.IsUnderlined = Format.IsUnderlined;
			}

			if (Props.Strikethrough ())
			{
				resultantFormat.HasStrikethrough = Format.HasStrikethrough;
			}

			if (qrE3.irEG.CharacterSpacing (Props))
			{
				resultantFormat.CharacterSpacing = Format.CharacterSpacing;
			}

			if (qrE3.irEG.HorizontalAlignment (Props))
			{
				resultantFormat.HorizontalAlignment = Format.HorizontalAlignment;
			}

			if (qrE3.irEG.LineSpacing (Props))
			{
				resultantFormat.LineSpacing = Format.LineSpacing;
			}

			if (qrE3.irEG.ListInfo (Props))
			{
				resultantFormat.ListInfo = Format.ListInfo;
			}

			if (qrE3.irEG.TextBaseline (Props))
			{
				resultantFormat.TextBaseline = Format.TextBaseline;
			}
		}

		/// <summary>
		/// Treats comparison as a complete format and checks only the properties in this mask,
		/// returning false at the first mismatch. A format whose mask passes none of the tests
		/// matches anything.
		/// </summary>
		public bool Matches (HrEf.OrEd comparison)
		{
			if (
				Props.HasFontFamilyName ()
				&& 
				Format.FontFamilyName != comparison.FontFamilyName
			)
			{
				return false;
			}

			if (
				qrE3.irEG.FontSize (Props)
				&& 
				!NumberUtils.AreClose(Format.FontSize, comparison.FontSize, 0.00001)
			)
			{
				return false;
			}

			if (
				qrE3.irEG.FontWeight (Props)
				&&
				Format.FontWeight != comparison.FontWeight
			)
			{
				return false;
			}

			if (
				qrE3.irEG.FontStretch (Props)
				&&
				Format.FontStretch != comparison.FontStretch
			)
			{
				return false;
			}

			if (
				qrE3.irEG.FontStyle (Props)
				&&
				Format.FontStyle != comparison.FontStyle
			)
			{
				return false;
			}

			if (qrE3.irEG.Color (Props))
			{
				if (Format.Color != comparison.Color)
				{
					return false;
				}
			}

			if (qrE3.irEG.Hyperlink (Props))
			{
				if (Format.Hyperlink != comparison.Hyperlink)
				{
					return false;
				}
			}

			if (
				Props.Underline ()
				&&
				Format.IsUnderlined != comparison.IsUnderlined
			)
			{
				return false;
			}

			if (
				Props.Strikethrough ()
				&&
				Format.HasStrikethrough != comparison.HasStrikethrough
			)
			{
				return false;
			}

			if (
				qrE3.irEG.CharacterSpacing (Props)
				&&
				!NumberUtils.AreClose(Format.CharacterSpacing, comparison.CharacterSpacing, 0.00001)
			)
			{
				return false;
			}

			if (
				qrE3.irEG.HorizontalAlignment (Props)
				&&
				Format.HorizontalAlignment != comparison.HorizontalAlignment
			)
			{
				return false;
			}

			if (
				qrE3.irEG.LineSpacing (Props)
				&&
				!NumberUtils.AreClose(Format.LineSpacing, comparison.LineSpacing, 0.00001)
			)
			{
				return false;
			}

			if (
				qrE3.irEG.ListInfo (Props)
				&&
				Format.ListInfo != comparison.ListInfo
			)
			{
				return false;
			}

			if (
				qrE3.irEG.TextBaseline (Props)
				&&
				Format.TextBaseline != comparison.TextBaseline
			)
			{
				return false;
			}

			return true;
		}

		// True when the other format sets a property that this one does not set to the same value.
		public bool DiffersFrom (MaskedFormat other)
		{
			// The test is one-sided and checks only what other masks. If this masks weight and
			// style and other masks only the same weight, the result is false. With the two
			// swapped it is true, because the style is then set in other but missing here. When
			// other sets a property that this mask lacks, the result is true even if the
			// underlying Format values happen to be equal.
			if (
				other.Props.HasFontFamilyName ()
				&&
				(Format.FontFamilyName != other.Format.FontFamilyName || !Props.HasFontFamilyName ())
			)
			{
				return true;
			}

			if (
				qrE3.irEG.FontSize (other.Props)
				&&
				(!NumberUtils.AreClose(Format.FontSize, other.Format.FontSize, 0.00001) || !qrE3.irEG.FontSize (Props))
			)
			{
				return true;
			}

			if (
				qrE3.irEG.FontWeight (other.Props)
				&&
				(Format.FontWeight != other.Format.FontWeight || !qrE3.irEG.FontWeight (Props))
			)
			{
				return true;
			}

			if (
				qrE3.irEG.FontStretch (other.Props)
				&&
				(Format.FontStretch != other.Format.FontStretch || !qrE3.irEG.FontStretch (Props))
			)
			{
				return true;
			}

			if (
				qrE3.irEG.FontStyle (other.Props)
				&&
				(Format.FontStyle != other.Format.FontStyle || !qrE3.irEG.FontStyle (Props))
			)
			{
				return true;
			}

			// Colors are compared with != as exact values, without a tolerance.
			if (
				qrE3.irEG.Color (other.Props)
				&&
				(Format.Color != other.Format.Color || !qrE3.irEG.Color (Props))
			)
			{
				return true;
			}

			if (
				qrE3.irEG.Hyperlink (other.Props)
				&&
				(Format.Hyperlink != other.Format.Hyperlink || !qrE3.irEG.Hyperlink (Props))
			)
			{
				return true;
			}

			if (
				other.Props.Underline ()
				&&
				(Format.IsUnderlined != other.Format.IsUnderlined || !Props.Underline ())
			)
			{
				return true;
			}

			if (
				other.Props.Strikethrough ()
				&&
				(Format.HasStrikethrough != other.Format.HasStrikethrough || !Props.Strikethrough ())
			)
			{
				return true;
			}

			if (
				qrE3.irEG.CharacterSpacing (other.Props)
				&&
				(!NumberUtils.AreClose(Format.CharacterSpacing, other.Format.CharacterSpacing, 0.00001) || !qrE3.irEG.CharacterSpacing (Props))
			)
			{
				return true;
			}

			if (
				qrE3.irEG.HorizontalAlignment (other.Props)
				&&
				(Format.HorizontalAlignment != other.Format.HorizontalAlignment || !qrE3.irEG.HorizontalAlignment (Props))
			)
			{
				return true;
			}

			if (
				qrE3.irEG.LineSpacing (other.Props)
				&&
				(!NumberUtils.AreClose(Format.LineSpacing, other.Format.LineSpacing, 0.00001) || !qrE3.irEG.LineSpacing (Props))
			)
			{
				return true;
			}

			// ListInfo is compared with !=, as Matches does.
			if (
				qrE3.irEG.ListInfo (other.Props)
				&&
				(Format.ListInfo != other.Format.ListInfo || !qrE3.irEG.ListInfo (Props))
			)
			{
				return true;
			}

			if (
				qrE3.irEG.TextBaseline (other.Props)
				&&
				(Format.TextBaseline != other.Format.TextBaseline || !qrE3.irEG.TextBaseline (Props))
			)
			{
				return true;
			}

			// Reached only when every property that other masks is also masked here with an equal
			// or close value. An empty mask on other always lands here.
			return false;
		}
    }
}
