#nullable enable
using Quaratia.Platform;
using Quaratia.Platform.Win32.Direct2d.Text;
using GxQJ;
using nxAg;
using Qx4N;
using SharpDX.DirectWrite;
using System.Linq;
using txLv;
using Vxdk = global::TextLists.TextListStyle;

namespace lx4J
{
    public partial struct Ax4k
    {
        /// <summary>
        /// Format is a mutable class held by reference, so copying this struct shares one format
        /// until Clone is called.
        /// </summary>
        private Qx4N.TextStyle format;
        /// <summary>
        /// Only properties whose flag is set here count; values in the format for unset flags are
        /// ignored by every getter, ApplyTo, Matches and Differs.
        /// </summary>
        private DxTextProps props;

        public Ax4k(Qx4N.TextStyle format, DxTextProps props)
        {
            this.format = format;
            this.props = props;
        }

        public Qx4N.TextStyle Format
        {
            readonly get
            {
                return this.format;
            }
            set
            {
                this.format = value;
            }
        }

        /// <summary>
        /// Gets or sets which properties this style specifies.
        /// </summary>
        public DxTextProps Props
        {
            readonly get
            {
                return this.props;
            }
            set
            {
                this.props = value;
            }
        }

        /// <summary>
        /// Adjusts the boldness of text.
        /// </summary>
        /// <param name="val">Whether text is bolded</param>
        /// <returns>The formatting to apply.</returns>
        public static Ax4k Bold(bool val = true)
        {
            // Every other value of the new format is left at its default, but only the weight flag
            // is set, so those defaults are never read.
            Qx4N.TextStyle Format = new Qx4N.TextStyle();
            // Passing false gives an explicit Normal weight rather than leaving weight unset, so
            // Bold(false) still overrides an inherited bold.
            Format.FontWeight = (val ? SharpDX.DirectWrite.FontWeight.Bold : SharpDX.DirectWrite.FontWeight.Normal);
            return new Ax4k(Format, DxTextProps.FontWeight);
        }

        /// <summary>
        /// Adjusts the italic state of text.
        /// </summary>
        /// <param name="val">Whether text is italicized</param>
        /// <returns>The formatting to apply.</returns>
        public static Ax4k Italic(bool val = true)
        {
            Qx4N.TextStyle Format = new Qx4N.TextStyle();
            // As with Bold, false sets Normal with the flag on, so it clears italic rather than
            // leaving it alone.
            Format.FontStyle = (val ? SharpDX.DirectWrite.FontStyle.Italic : SharpDX.DirectWrite.FontStyle.Normal);
            return new Ax4k(Format, DxTextProps.FontStyle);
        }

        /// <summary>
        /// Adjusts the underline state of text.
        /// </summary>
        /// <param name="val">Whether text is underlined</param>
        /// <returns>The formatting to apply.</returns>
        public static Ax4k Underline(bool val = true)
        {
            Qx4N.TextStyle Format = new Qx4N.TextStyle();
            // False is stored with the underline flag set, so Underline(false) removes underlining
            // when applied.
            Format.SetUnderline(val);
            return new Ax4k(Format, DxTextProps.HasUnderline);
        }

        /// <summary>
        /// Creates a copy of this style with its own copy of the format.
        /// </summary>
        /// <returns>The copied style.</returns>
        public Ax4k Clone()
        {
            // Only the format is copied; Props is a value and is taken as is. Without the copy,
            // changing the clone's format would change this style too.
            return (Ax4k)(this.Format.Clone(), this.Props);
        }

        /// <summary>
        /// Lets a (format, props) tuple stand for a style, which Clone uses.
        /// </summary>
        public static implicit operator Ax4k((Qx4N.TextStyle Format, DxTextProps Props) tuple)
        {
            return new Ax4k(tuple.Format, tuple.Props);
        }

        /// <summary>
        /// Gives out the shared format, not a copy, so changes made through it affect this style.
        /// </summary>
        public void Deconstruct(out Qx4N.TextStyle Format, out DxTextProps Props)
        {
            Format = this.Format;
            Props = this.Props;
        }

        /// <summary>
        /// Gets the font family, or null if the style doesn't specify a font family.
        /// </summary>
        public string? FontFamily
        {
            get
            {
                if (Ix4V.dx4P.qBIu(this.Props))
                {
                    return this.Format.GetFontFamily();
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the font size, or null if the style doesn't specify a font size.
        /// </summary>
        public double? FontSize
        {
            get
            {
                double? result;
                // Each getter returns null when its flag is clear, even if the format holds a
                // value, so null means unspecified, not zero or empty.
                result = ((!Ix4V.dx4P.FontSize(this.Props)) ? default(double?) : new double?(this.Format.FontSize));
                return result;
            }
        }

        /// <summary>
        /// Gets the text font weight, or null if the style doesn't specify font weight.
        /// </summary>
        public FontWeight? FontWeight
        {
            get
            {
                FontWeight? result;
                result = ((!Ix4V.dx4P.FontWeight(this.Props)) ? default(FontWeight?) : new FontWeight?(this.Format.FontWeight));
                return result;
            }
        }

        /// <summary>
        /// Gets the text font weight as a number, or null if the style doesn't specify font weight.
        /// </summary>
        public int? FontWeightValue
        {
            get
            {
                int? result;
                // Casts the enum to its underlying number.
                result = ((!Ix4V.dx4P.FontWeight(this.Props)) ? default(int?) : new int?((int)this.Format.FontWeight));
                return result;
            }
        }

        /// <summary>
        /// Gets the text font stretch, or null if the style doesn't specify font stretch.
        /// </summary>
        public FontStretch? FontStretch
        {
            get
            {
                FontStretch? result;
                result = ((!Ix4V.dx4P.FontStretch(this.Props)) ? default(FontStretch?) : new FontStretch?(this.Format.FontStretch));
                return result;
            }
        }

        /// <summary>
        /// Gets the text font stretch as a number, or null if the style doesn't specify font stretch.
        /// </summary>
        public int? FontStretchValue
        {
            get
            {
                int? result;
                result = ((!Ix4V.dx4P.FontStretch(this.Props)) ? default(int?) : new int?((int)this.Format.FontStretch));
                return result;
            }
        }

        /// <summary>
        /// Gets the text font style, or null if the style doesn't specify font style.
        /// </summary>
        public FontStyle? FontStyle
        {
            get
            {
                FontStyle? result;
                result = ((!Ix4V.dx4P.FontStyle(this.Props)) ? default(FontStyle?) : new FontStyle?(this.Format.FontStyle));
                return result;
            }
        }

        /// <summary>
        /// Gets the platform font style, or null if the style doesn't specify font style.
        /// </summary>
        public AxFontStyle? PlatformFontStyle
        {
            get
            {
                AxFontStyle? result;
                // Font style is mapped to the platform style only when the flag is set; the
                // format's value is never mapped otherwise.
                result = ((!Ix4V.dx4P.FontStyle(this.Props)) ? default(AxFontStyle?) : new AxFontStyle?(FxL2.fBxO(this.Format.FontStyle)));
                return result;
            }
        }

        /// <summary>
        /// Gets the text color, or null if the style doesn't specify text color.
        /// </summary>
        public NxAU? Color
        {
            get
            {
                NxAU? result;
                result = ((!Ix4V.dx4P.Color(this.Props)) ? default(NxAU?) : new NxAU?(this.Format.Color));
                return result;
            }
        }

        /// <summary>
        /// Gets the text fill made from the text color, or null if the style doesn't specify text color.
        /// </summary>
        public NxQk? Fill
        {
            get
            {
                // Null here means no color is specified; a fill is built from the color only when
                // the color flag is set.
                if (!Ix4V.dx4P.Color(this.Props))
                {
                    return null;
                }
                NxAU axColor = this.Format.Color;
                return axColor.Cm7N();
            }
        }

        /// <summary>
        /// Gets the hyperlink the text should link to, or null if the style doesn't specify a hyperlink.
        /// </summary>
        public object? Hyperlink
        {
            get
            {
                if (Ix4V.dx4P.Hyperlink(this.Props))
                {
                    // May return null even when the flag is set, if the format holds no hyperlink,
                    // so a null result does not prove the flag is clear.
                    return this.Format.Hyperlink;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets whether text is underlined, or null if the style doesn't specify underlining.
        /// </summary>
        public bool? HasUnderline
        {
            get
            {
                bool? result;
                result = ((!Ix4V.dx4P.HBIq(this.Props)) ? default(bool?) : new bool?(this.Format.GetUnderline()));
                return result;
            }
        }

        /// <summary>
        /// Gets whether text is struck through, or null if the style doesn't specify it.
        /// </summary>
        public bool? HasStrikethrough
        {
            get
            {
                bool? result;
                result = ((!Ix4V.dx4P.HBI4(this.Props)) ? default(bool?) : new bool?(this.Format.GetStrikethrough()));
                return result;
            }
        }

        /// <summary>
        /// Gets the character spacing, or null if the style doesn't specify character spacing.
        /// </summary>
        public double? CharacterSpacing
        {
            get
            {
                double? result;
                result = ((!Ix4V.dx4P.CharacterSpacing(this.Props)) ? default(double?) : new double?(this.Format.CharacterSpacing));
                return result;
            }
        }

        /// <summary>
        /// Gets the horizontal alignment of text, or null if the style doesn't specify horizontal alignment.
        /// </summary>
        public SharpDX.DirectWrite.TextAlignment? HorizontalAlignment
        {
            get
            {
                SharpDX.DirectWrite.TextAlignment? result;
                result = ((!Ix4V.dx4P.HorizontalAlignment(this.Props)) ? default(SharpDX.DirectWrite.TextAlignment?) : new SharpDX.DirectWrite.TextAlignment?(this.Format.HorizontalAlignment));
                return result;
            }
        }

        /// <summary>
        /// Gets the platform horizontal alignment, or null if the style doesn't specify horizontal alignment.
        /// </summary>
        public AxStringAlignment? PlatformHorizontalAlignment
        {
            get
            {
                AxStringAlignment? result;
                result = ((!Ix4V.dx4P.HorizontalAlignment(this.Props)) ? default(AxStringAlignment?) : new AxStringAlignment?(FxL2.cBxa(this.Format.HorizontalAlignment)));
                return result;
            }
        }

        /// <summary>
        /// Gets the line spacing, or null if the style doesn't specify line spacing.
        /// </summary>
        public double? LineSpacing
        {
            get
            {
                double? result;
                result = ((!Ix4V.dx4P.LineSpacing(this.Props)) ? default(double?) : new double?(this.Format.LineSpacing));
                return result;
            }
        }

        /// <summary>
        /// Gets the list formatting information, or null if the style doesn't specify a list format.
        /// </summary>
        public Vxdk? ListInfo
        {
            get
            {
                Vxdk? result;
                result = ((!Ix4V.dx4P.ListInfo(this.Props)) ? default(Vxdk?) : new Vxdk?(this.Format.ListInfo));
                return result;
            }
        }

        /// <summary>
        /// Gets the text baseline, or null if the style doesn't specify a baseline.
        /// </summary>
        public Quaratia.Platform.Baseline? TextBaseline
        {
            get
            {
                Quaratia.Platform.Baseline? result;
                result = ((!Ix4V.dx4P.TextBaseline(this.Props)) ? default(Quaratia.Platform.Baseline?) : new Quaratia.Platform.Baseline?(this.Format.TextBaseline));
                return result;
            }
        }

        /// <summary>
        /// Copies every value this style specifies into the given format.
        /// </summary>
        /// <param name="Format">The format to fill in</param>
        public void ApplyTo(Qx4N.TextStyle Format)
        {
            // Only flagged values are written; every other value of the target keeps what it had.
            // Steps are independent, so their order does not matter.
            if (Ix4V.dx4P.qBIu(this.Props))
            {
                Format.SetFontFamily(this.Format.GetFontFamily());
            }
            if (Ix4V.dx4P.FontSize(this.Props))
            {
                Format.FontSize = this.Format.FontSize;
            }
            if (Ix4V.dx4P.FontWeight(this.Props))
            {
                Format.FontWeight = this.Format.FontWeight;
            }
            if (Ix4V.dx4P.FontStretch(this.Props))
            {
                Format.FontStretch = this.Format.FontStretch;
            }
            if (Ix4V.dx4P.FontStyle(this.Props))
            {
                Format.FontStyle = this.Format.FontStyle;
            }
            if (Ix4V.dx4P.Color(this.Props))
            {
                Format.Color = this.Format.Color;
            }
            if (Ix4V.dx4P.Hyperlink(this.Props))
            {
                Format.Hyperlink = this.Format.Hyperlink;
            }
            if (Ix4V.dx4P.HBIq(this.Props))
            {
                // Underline and strikethrough go through methods rather than setters, but follow
                // the same rule.
                Format.SetUnderline(this.Format.GetUnderline());
            }
            if (Ix4V.dx4P.HBI4(this.Props))
            {
                Format.SetStrikethrough(this.Format.GetStrikethrough());
            }
            if (Ix4V.dx4P.CharacterSpacing(this.Props))
            {
                Format.CharacterSpacing = this.Format.CharacterSpacing;
            }
            if (Ix4V.dx4P.HorizontalAlignment(this.Props))
            {
                Format.HorizontalAlignment = this.Format.HorizontalAlignment;
            }
            if (Ix4V.dx4P.LineSpacing(this.Props))
            {
                Format.LineSpacing = this.Format.LineSpacing;
            }
            if (Ix4V.dx4P.ListInfo(this.Props))
            {
                // List info is assigned as it stands, without copying it.
                Format.ListInfo = this.Format.ListInfo;
            }
            if (Ix4V.dx4P.TextBaseline(this.Props))
            {
                Format.TextBaseline = this.Format.TextBaseline;
            }
        }

        /// <summary>
        /// Gets whether the input format object has every value this property set specifies.
        /// </summary>
        /// <param name="Format">The format object to check against</param>
        /// <returns>Whether or not the format object holds the values specified here.</returns>
        public bool Matches(Qx4N.TextStyle Format)
        {
            if (Ix4V.dx4P.qBIu(this.Props) && this.Format.GetFontFamily() != Format.GetFontFamily())
            {
                return false;
            }
            // Sizes and spacings are compared with a tolerance of 1e-05 rather than exact
            // equality, so 12.000001 matches 12. Enums, colors and flags are compared exactly.
            if (Ix4V.dx4P.FontSize(this.Props) && !global::Shared.Numerics.NumberExtensions.IsNear(this.Format.FontSize, Format.FontSize, 1e-05))
            {
                return false;
            }
            if (Ix4V.dx4P.FontWeight(this.Props) && this.Format.FontWeight != Format.FontWeight)
            {
                return false;
            }
            if (Ix4V.dx4P.FontStretch(this.Props) && this.Format.FontStretch != Format.FontStretch)
            {
                return false;
            }
            if (Ix4V.dx4P.FontStyle(this.Props) && this.Format.FontStyle != Format.FontStyle)
            {
                return false;
            }
            if (Ix4V.dx4P.Color(this.Props) && this.Format.Color != Format.Color)
            {
                return false;
            }
            // Hyperlinks are compared with != on object, which compares references unless the type
            // overloads the operator; two equal links held in separate objects fail the match.
            if (Ix4V.dx4P.Hyperlink(this.Props) && this.Format.Hyperlink != Format.Hyperlink)
            {
                return false;
            }
            if (Ix4V.dx4P.HBIq(this.Props) && this.Format.GetUnderline() != Format.GetUnderline())
            {
                return false;
            }
            if (Ix4V.dx4P.HBI4(this.Props) && this.Format.GetStrikethrough() != Format.GetStrikethrough())
            {
                return false;
            }
            if (Ix4V.dx4P.CharacterSpacing(this.Props) && !global::Shared.Numerics.NumberExtensions.IsNear(this.Format.CharacterSpacing, Format.CharacterSpacing, 1e-05))
            {
                return false;
            }
            if (Ix4V.dx4P.HorizontalAlignment(this.Props) && this.Format.HorizontalAlignment != Format.HorizontalAlignment)
            {
                return false;
            }
            if (Ix4V.dx4P.LineSpacing(this.Props) && !global::Shared.Numerics.NumberExtensions.IsNear(this.Format.LineSpacing, Format.LineSpacing, 1e-05))
            {
                return false;
            }
            // ListInfo uses the != operator defined for Vxdk.
            if (Ix4V.dx4P.ListInfo(this.Props) && this.Format.ListInfo != Format.ListInfo)
            {
                return false;
            }
            if (Ix4V.dx4P.TextBaseline(this.Props) && this.Format.TextBaseline != Format.TextBaseline)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets whether the other style specifies any value that this style doesn't specify or specifies differently.
        /// </summary>
        /// <param name="other">The style to compare with</param>
        /// <returns>Whether applying the other style would change this one.</returns>
        public bool Differs(Ax4k other)
        {
            // Each check is true if other sets a value that differs from this format, or that this
            // style does not set at all. An equal value stored in this format still counts as a
            // change when this style's flag is clear.
            if (Ix4V.dx4P.qBIu(other.Props) && (this.Format.GetFontFamily() != other.Format.GetFontFamily() || !Ix4V.dx4P.qBIu(this.Props)))
            {
                return true;
            }
            // Uses the same 1e-05 tolerance as Matches, so both agree on what counts as equal.
            if (Ix4V.dx4P.FontSize(other.Props) && (!global::Shared.Numerics.NumberExtensions.IsNear(this.Format.FontSize, other.Format.FontSize, 1e-05) || !Ix4V.dx4P.FontSize(this.Props)))
            {
                return true;
            }
            if (Ix4V.dx4P.FontWeight(other.Props) && (this.Format.FontWeight != other.Format.FontWeight || !Ix4V.dx4P.FontWeight(this.Props)))
            {
                return true;
            }
            if (Ix4V.dx4P.FontStretch(other.Props) && (this.Format.FontStretch != other.Format.FontStretch || !Ix4V.dx4P.FontStretch(this.Props)))
            {
                return true;
            }
            if (Ix4V.dx4P.FontStyle(other.Props) && (this.Format.FontStyle != other.Format.FontStyle || !Ix4V.dx4P.FontStyle(this.Props)))
            {
                return true;
            }
            if (Ix4V.dx4P.Color(other.Props) && (this.Format.Color != other.Format.Color || !Ix4V.dx4P.Color(this.Props)))
            {
                return true;
            }
            if (Ix4V.dx4P.Hyperlink(other.Props) && (this.Format.Hyperlink != other.Format.Hyperlink || !Ix4V.dx4P.Hyperlink(this.Props)))
            {
                return true;
            }
            if (Ix4V.dx4P.HBIq(other.Props) && (this.Format.GetUnderline() != other.Format.GetUnderline() || !Ix4V.dx4P.HBIq(this.Props)))
            {
                return true;
            }
            if (Ix4V.dx4P.HBI4(other.Props) && (this.Format.GetStrikethrough() != other.Format.GetStrikethrough() || !Ix4V.dx4P.HBI4(this.Props)))
            {
                return true;
            }
            if (Ix4V.dx4P.CharacterSpacing(other.Props) && (!global::Shared.Numerics.NumberExtensions.IsNear(this.Format.CharacterSpacing, other.Format.CharacterSpacing, 1e-05) || !Ix4V.dx4P.CharacterSpacing(this.Props)))
            {
                return true;
            }
            if (Ix4V.dx4P.HorizontalAlignment(other.Props) && (this.Format.HorizontalAlignment != other.Format.HorizontalAlignment || !Ix4V.dx4P.HorizontalAlignment(this.Props)))
            {
                return true;
            }
            if (Ix4V.dx4P.LineSpacing(other.Props) && (!global::Shared.Numerics.NumberExtensions.IsNear(this.Format.LineSpacing, other.Format.LineSpacing, 1e-05) || !Ix4V.dx4P.LineSpacing(this.Props)))
            {
                return true;
            }
            if (Ix4V.dx4P.ListInfo(other.Props) && (this.Format.ListInfo != other.Format.ListInfo || !Ix4V.dx4P.ListInfo(this.Props)))
            {
                return true;
            }
            if (Ix4V.dx4P.TextBaseline(other.Props) && (this.Format.TextBaseline != other.Format.TextBaseline || !Ix4V.dx4P.TextBaseline(this.Props)))
            {
                return true;
            }
            // Reached only when every property flagged in other is flagged here with an equal
            // value; two styles with no flags give false.
            return false;
        }
    }
}
