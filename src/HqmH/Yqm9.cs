/*
 * Pairs a text-run format (Dqdd) with a DxTextProps mask that says which of that format's
 * properties are meant to be set. The rest of the format is ignored by the nullable accessors,
 * ApplyTo, Matches and IsMissingAnyOf. The static factories each build a value with a single
 * property selected. The accessors return the format's value when the mask selects that property
 * and null when it does not. ApplyTo writes the selected properties onto another format, Matches
 * checks that one format agrees with them, and IsMissingAnyOf checks whether this value covers and
 * agrees with everything another value selects.
 */
using KABK;
using Quaratia.Platform.Win32.Direct2d.Text;
using SharpDX.DirectWrite;
using DAAo;
using Rqdm;
using gAlY;
using rqd1;
using Quaratia.Platform;
using Quaratia.Platform.Win32;
using Quaratia.Platform.Tools;

namespace HqmH
{
    /// <summary>
    /// Copying this struct copies the Format reference or value as Dqdd defines it. Use Copy when a
    /// separate format is wanted.
    /// </summary>
    public struct Yqm9
    {
        /// <summary>
        /// Holds the property values. A property whose mask test is false may hold anything,
        /// because every masked member below checks the mask before reading it.
        /// </summary>
        public Dqdd Format { readonly get; set; }

        /// <summary>
        /// Selects which properties of Format count. Each property is tested through its own
        /// DxTextPropsExtensions method, for example FontWeight(Mask) or HasUnderline(Mask).
        /// </summary>
        public DxTextProps Mask { readonly get; set; }

        /// <summary>
        /// The mask selects FontWeight even when val is false. Bold(false) therefore actively sets
        /// Normal weight when applied, rather than leaving the weight alone.
        /// </summary>
        public static Yqm9 Bold(bool val = true)
        {
            var fmt = new Dqdd { FontWeight = val ? SharpDX.DirectWrite.FontWeight.Bold : SharpDX.DirectWrite.FontWeight.Normal };
            return new Yqm9(fmt, DxTextProps.FontWeight);
        }

        /// <summary>
        /// As with Bold, Italic(false) still selects FontStyle, so applying it forces Normal style.
        /// </summary>
        public static Yqm9 Italic(bool val = true)
        {
            var fmt = new Dqdd { FontStyle = val ? SharpDX.DirectWrite.FontStyle.Italic : SharpDX.DirectWrite.FontStyle.Normal };
            return new Yqm9(fmt, DxTextProps.FontStyle);
        }

        /// <summary>
        /// The underline flag is stored through RqdD, the same call ApplyTo uses to write underline
        /// onto a target.
        /// </summary>
        public static Yqm9 Underline(bool val = true)
        {
            var fmt = new Dqdd();
            fmt.RqdD(val);
            return new Yqm9(fmt, DxTextProps.HasUnderline);
        }

        public Yqm9(Dqdd format, DxTextProps mask)
        {
            Format = format;
            Mask = mask;
        }

        /// <summary>
        /// Rqdh is called on Format and the mask is kept unchanged. The tuple is turned back into a
        /// Yqm9 by the implicit conversion below.
        /// </summary>
        public Yqm9 Copy() => ((Dqdd TextRunFormat, DxTextProps Mask))(Format.Rqdh(), Mask);

        /// <summary>
        /// Lets a (format, mask) tuple be used wherever a Yqm9 is expected. Copy relies on this.
        /// </summary>
        public static implicit operator Yqm9((Dqdd TextRunFormat, DxTextProps Mask) a)
            => new Yqm9(a.TextRunFormat, a.Mask);

        /// <summary>
        /// Returns both parts without looking at the mask, so the format's unselected properties
        /// come along too.
        /// </summary>
        public void Deconstruct(out Dqdd format, out DxTextProps mask)
        {
            format = Format;
            mask = Mask;
        }

        /// <summary>
        /// Null means the family name is not selected by the mask, not that the stored name is
        /// empty.
        /// </summary>
        public string FontFamilyName => DxTextPropsExtensions.HasFontFamilyName(Mask) ? Format.qqdQ() : null;

        public double? FontSize => DxTextPropsExtensions.FontSize(Mask) ? Format.FontSize : (double?)null;

        public FontWeight? FontWeight => DxTextPropsExtensions.FontWeight(Mask) ? Format.FontWeight : (FontWeight?)null;
        /// <summary>
        /// Gives the same weight as FontWeight, cast to its integer value, and is null under the
        /// same mask condition.
        /// </summary>
        public int? FontWeightValue => DxTextPropsExtensions.FontWeight(Mask) ? (int?)Format.FontWeight : null;

        public FontStretch? FontStretch => DxTextPropsExtensions.FontStretch(Mask) ? Format.FontStretch : (FontStretch?)null;
        public int? FontStretchValue => DxTextPropsExtensions.FontStretch(Mask) ? (int?)Format.FontStretch : null;

        public FontStyle? FontStyle => DxTextPropsExtensions.FontStyle(Mask) ? Format.FontStyle : (FontStyle?)null;
        /// <summary>
        /// The DirectWrite style is converted with WindowsHelper.Font for platform code. This
        /// property is null whenever FontStyle is null.
        /// </summary>
        public AxFontStyle? PlatformFontStyle => DxTextPropsExtensions.FontStyle(Mask) ? (AxFontStyle?)global::Quaratia.Platform.Tools.WindowsHelper.Font(Format.FontStyle) : null;

        public fABu? Color => DxTextPropsExtensions.Color(Mask) ? Format.Color : (fABu?)null;
        /// <summary>
        /// Fill is produced by PAB2 from the stored color and is null when color is not selected.
        /// Each read calls PAB2 again.
        /// </summary>
        public qAlB Fill => DxTextPropsExtensions.Color(Mask) ? Format.Color.PAB2() : null;

        public object Hyperlink => DxTextPropsExtensions.Hyperlink(Mask) ? Format.Hyperlink : (object)null;

        /// <summary>
        /// Read through Wqd7, the getter counterpart of the RqdD call used by Underline and
        /// ApplyTo.
        /// </summary>
        public bool? IsUnderlined => DxTextPropsExtensions.HasUnderline(Mask) ? Format.Wqd7() : (bool?)null;

        /// <summary>
        /// Read through fqdR; ApplyTo writes the same flag with Eqd6.
        /// </summary>
        public bool? IsStrikethrough => DxTextPropsExtensions.HasStrikethrough(Mask) ? Format.fqdR() : (bool?)null;

        public double? CharacterSpacing => DxTextPropsExtensions.CharacterSpacing(Mask) ? Format.CharacterSpacing : (double?)null;

        public SharpDX.DirectWrite.TextAlignment? HorizontalAlignment => DxTextPropsExtensions.HorizontalAlignment(Mask) ? Format.HorizontalAlignment : (SharpDX.DirectWrite.TextAlignment?)null;
        public AxStringAlignment? PlatformHorizontalAlignment => DxTextPropsExtensions.HorizontalAlignment(Mask) ? (AxStringAlignment?)global::Quaratia.Platform.Tools.WindowsHelper.TextAlignment(Format.HorizontalAlignment) : null;

        public double? LineSpacing => DxTextPropsExtensions.LineSpacing(Mask) ? Format.LineSpacing : (double?)null;

        public LAAh? ListInfo => DxTextPropsExtensions.ListInfo(Mask) ? Format.ListInfo : (LAAh?)null;

        public Quaratia.Platform.Baseline? TextBaseline => DxTextPropsExtensions.TextBaseline(Mask) ? Format.TextBaseline : (Quaratia.Platform.Baseline?)null;


        /// <summary>
        /// Overwrites only the properties the mask selects and leaves every other property of
        /// target as it was. An empty mask changes nothing. The family name, underline and
        /// strikethrough go through methods (vqdf, RqdD, Eqd6), while the others use plain property
        /// setters.
        /// </summary>
        public void ApplyTo(Dqdd target)
        {
            if (DxTextPropsExtensions.HasFontFamilyName(Mask))
            {
                target.vqdf(Format.qqdQ());
            }

            if (DxTextPropsExtensions.FontSize(Mask))
            {
                target.FontSize = Format.FontSize;
            }

            if (DxTextPropsExtensions.FontWeight(Mask))
            {
                target.FontWeight = Format.FontWeight;
            }

            if (DxTextPropsExtensions.FontStretch(Mask))
            {
                target.FontStretch = Format.FontStretch;
            }

            if (DxTextPropsExtensions.FontStyle(Mask))
            {
                target.FontStyle = Format.FontStyle;
            }

            if (DxTextPropsExtensions.Color(Mask))
            {
                target.Color = Format.Color;
            }

            if (DxTextPropsExtensions.Hyperlink(Mask))
            {
                target.Hyperlink = Format.Hyperlink;
            }

            if (DxTextPropsExtensions.HasUnderline(Mask))
            {
                target.RqdD(Format.Wqd7());
            }

            if (DxTextPropsExtensions.HasStrikethrough(Mask))
            {
                target.Eqd6(Format.fqdR());
            }

            if (DxTextPropsExtensions.CharacterSpacing(Mask))
            {
                target.CharacterSpacing = Format.CharacterSpacing;
            }

            if (DxTextPropsExtensions.HorizontalAlignment(Mask))
            {
                target.HorizontalAlignment = Format.HorizontalAlignment;
            }

            if (DxTextPropsExtensions.LineSpacing(Mask))
            {
                target.LineSpacing = Format.LineSpacing;
            }

            if (DxTextPropsExtensions.ListInfo(Mask))
            {
                target.ListInfo = Format.ListInfo;
            }

            if (DxTextPropsExtensions.TextBaseline(Mask))
            {
                target.TextBaseline = Format.TextBaseline;
            }
        }


        /// <summary>
        /// Returns true when every property selected by Mask agrees with format, and returns false
        /// at the first one that differs. Properties outside the mask are never compared, so an
        /// empty mask matches any format.
        /// </summary>
        public bool Matches(Dqdd format)
        {
            if (DxTextPropsExtensions.HasFontFamilyName(Mask) && Format.qqdQ() != format.qqdQ())
            {
                return false;
            }

            // Sizes are compared with IsNear and a tolerance of 1e-05 rather than exact equality.
            // For example, 12 and 12.000001 count as equal. Character spacing and line spacing
            // below use the same tolerance.
            if (DxTextPropsExtensions.FontSize(Mask) && !global::Utilities.Numerics.NumericExtensions.IsNear(Format.FontSize, format.FontSize, 1e-05))
            {
                return false;
            }

            if (DxTextPropsExtensions.FontWeight(Mask) && Format.FontWeight != format.FontWeight)
            {
                return false;
            }

            if (DxTextPropsExtensions.FontStretch(Mask) && Format.FontStretch != format.FontStretch)
            {
                return false;
            }

            if (DxTextPropsExtensions.FontStyle(Mask) && Format.FontStyle != format.FontStyle)
            {
                return false;
            }

            if (DxTextPropsExtensions.Color(Mask) && Format.Color != format.Color)
            {
                return false;
            }

            // Hyperlink is typed object, so != here compares references. Two separate but equal
            // link objects count as different.
            if (DxTextPropsExtensions.Hyperlink(Mask) && Format.Hyperlink != format.Hyperlink)
            {
                return false;
            }

            if (DxTextPropsExtensions.HasUnderline(Mask) && Format.Wqd7() != format.Wqd7())
            {
                return false;
            }

            if (DxTextPropsExtensions.HasStrikethrough(Mask) && Format.fqdR() != format.fqdR())
            {
                return false;
            }

            if (DxTextPropsExtensions.CharacterSpacing(Mask) && !global::Utilities.Numerics.NumericExtensions.IsNear(Format.CharacterSpacing, format.CharacterSpacing, 1e-05))
            {
                return false;
            }

            if (DxTextPropsExtensions.HorizontalAlignment(Mask) && Format.HorizontalAlignment != format.HorizontalAlignment)
            {
                return false;
            }

            if (DxTextPropsExtensions.LineSpacing(Mask) && !global::Utilities.Numerics.NumericExtensions.IsNear(Format.LineSpacing, format.LineSpacing, 1e-05))
            {
                return false;
            }

            if (DxTextPropsExtensions.ListInfo(Mask) && Format.ListInfo != format.ListInfo)
            {
                return false;
            }

            if (DxTextPropsExtensions.TextBaseline(Mask) && Format.TextBaseline != format.TextBaseline)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Only other's mask drives the checks. For each property other selects, the method returns
        /// true if this value's mask does not select it or if the stored values differ. Example:
        /// this = Bold(), other = Italic() gives true, because FontStyle is not selected here. this
        /// = Bold(), other = Bold() gives false. An other with an empty mask always gives false,
        /// and properties that only this value selects never matter.
        /// </summary>
        public bool IsMissingAnyOf(Yqm9 other)
        {
            // The values are compared even when this mask lacks the flag. That comparison cannot
            // change the result, because the second test already makes the condition true.
            if (DxTextPropsExtensions.HasFontFamilyName(other.Mask) && (Format.qqdQ() != other.Format.qqdQ() || !DxTextPropsExtensions.HasFontFamilyName(Mask)))
            {
                return true;
            }

            // Uses the same 1e-05 IsNear tolerance as Matches, so a tiny difference in size is not
            // treated as missing.
            if (DxTextPropsExtensions.FontSize(other.Mask) && (!global::Utilities.Numerics.NumericExtensions.IsNear(Format.FontSize, other.Format.FontSize, 1e-05) || !DxTextPropsExtensions.FontSize(Mask)))
            {
                return true;
            }

            if (DxTextPropsExtensions.FontWeight(other.Mask) && (Format.FontWeight != other.Format.FontWeight || !DxTextPropsExtensions.FontWeight(Mask)))
            {
                return true;
            }

            if (DxTextPropsExtensions.FontStretch(other.Mask) && (Format.FontStretch != other.Format.FontStretch || !DxTextPropsExtensions.FontStretch(Mask)))
            {
                return true;
            }

            if (DxTextPropsExtensions.FontStyle(other.Mask) && (Format.FontStyle != other.Format.FontStyle || !DxTextPropsExtensions.FontStyle(Mask)))
            {
                return true;
            }

            if (DxTextPropsExtensions.Color(other.Mask) && (Format.Color != other.Format.Color || !DxTextPropsExtensions.Color(Mask)))
            {
                return true;
            }

            // As in Matches, hyperlinks are compared by reference.
            if (DxTextPropsExtensions.Hyperlink(other.Mask) && (Format.Hyperlink != other.Format.Hyperlink || !DxTextPropsExtensions.Hyperlink(Mask)))
            {
                return true;
            }

            if (DxTextPropsExtensions.HasUnderline(other.Mask) && (Format.Wqd7() != other.Format.Wqd7() || !DxTextPropsExtensions.HasUnderline(Mask)))
            {
                return true;
            }

            if (DxTextPropsExtensions.HasStrikethrough(other.Mask) && (Format.fqdR() != other.Format.fqdR() || !DxTextPropsExtensions.HasStrikethrough(Mask)))
            {
                return true;
            }

            if (DxTextPropsExtensions.CharacterSpacing(other.Mask) && (!global::Utilities.Numerics.NumericExtensions.IsNear(Format.CharacterSpacing, other.Format.CharacterSpacing, 1e-05) || !DxTextPropsExtensions.CharacterSpacing(Mask)))
            {
                return true;
            }

            if (DxTextPropsExtensions.HorizontalAlignment(other.Mask) && (Format.HorizontalAlignment != other.Format.HorizontalAlignment || !DxTextPropsExtensions.HorizontalAlignment(Mask)))
            {
                return true;
            }

            if (DxTextPropsExtensions.LineSpacing(other.Mask) && (!global::Utilities.Numerics.NumericExtensions.IsNear(Format.LineSpacing, other.Format.LineSpacing, 1e-05) || !DxTextPropsExtensions.LineSpacing(Mask)))
            {
                return true;
            }

            if (DxTextPropsExtensions.ListInfo(other.Mask) && (Format.ListInfo != other.Format.ListInfo || !DxTextPropsExtensions.ListInfo(Mask)))
            {
                return true;
            }

            if (DxTextPropsExtensions.TextBaseline(other.Mask) && (Format.TextBaseline != other.Format.TextBaseline || !DxTextPropsExtensions.TextBaseline(Mask)))
            {
                return true;
            }

            // Reached only when every property in other's mask is selected here with an equal
            // value.
            return false;
        }
    }
}
