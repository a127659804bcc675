namespace cxTT
{
    using Quaratia.Constants;
    using Quaratia.Platform.Controls;
    using Quaratia.Platform.ObjectPersistanceContext;
    using GxQJ;

    /// <summary>
    /// Extension helpers that turn a Capabilities flag set into yes/no answers for style properties
    /// and fill values. Most helpers test one flag, and HasFlag returns true only when every bit of
    /// that flag is set.
    /// </summary>
    public static class QxTG
    {
        public static bool SupportsStyleState(this Capabilities a, IxStyleState b)
        {
            return kmJ.Amk.IsSupported(b, a);
        }

        /// <summary>
        /// Only FILL and BORDER_FILL can ever answer true. Every other property name, including
        /// FORE_GROUND_FILL, is treated as having no gradient support.
        /// </summary>
        public static bool SupportsGradient(this Capabilities a, PName b)
        {
            return 
                b == PName.FILL ?
                    FillWithGradient(a) :
                b == PName.BORDER_FILL ?
                    BorderFillWithGradient(a) :
                    false;
        }

        /// <summary>
        /// This defaults the other way from SupportsGradient: a property name other than FILL or
        /// BORDER_FILL always allows alpha. So FORE_GROUND_FILL values are never rejected for their
        /// alpha.
        /// </summary>
        public static bool SupportsAlpha(
            this Capabilities a,
            PName b)
        {
            return 
                b == PName.FILL ?
                    FillWithAlpha(a) :
                b == PName.BORDER_FILL ?
                    BorderFillWithAlpha(a) :
                    true;
        }

        /// <summary>
        /// Checks a specific fill value against the element's limits for property b.
        /// </summary>
        public static bool SupportsFillValue(this Capabilities a, PName b, object c)
        {
            // A null value always passes. This lets callers ask about the property itself, which
            // is what SupportsProperty does when c is left at its default.
            if ((GxQJ.NxQk)c == null)
            {
                return true;
            }

            // This test must come before the alpha early return. Otherwise a LxQh.JxQc value would
            // be accepted wherever alpha is allowed, even when gradients are not.
            if (!SupportsGradient(a, b) && c is LxQh.JxQc)
            {
                return false;
            }

            if (SupportsAlpha(a, b))
            {
                return true;
            }

            // Without alpha support only the two extremes pass. For example, A = 255 or A = 0 is
            // accepted and A = 128 is rejected.
            nxAg.NxAU color = ((GxQJ.NxQk)c).Color;
            return color.A == 255 || color.A == 0;
        }

        /// <summary>
        /// Answers whether property b may be shown or edited. c is an optional fill value and is
        /// only inspected for the three fill properties.
        /// </summary>
        public static bool SupportsProperty(
            this Capabilities a,
            PName b, 
            object c = null)
        {
            switch (b)
            {
                case PName.BASE_STYLE:
                    return StyleName(a);
                case PName.FONT_NAME:
                // These numeric names share the font family flag with FONT_NAME, so they cannot be
                // enabled separately.
                case (PName)1001:
                case (PName)1002:
                case (PName)1003:
                    return FontFamily(a);
                case PName.FONT_SIZE:
                    return FontSize(a);
                case PName.BOLD:
                    return Bold(a);
                case PName.ITALIC:
                    return Italic(a);
                case PName.UNDERLINE:
                    return Underline(a);
                case PName.FORE_GROUND_FILL:
                    // Both the flag and the value must pass. With c null this reduces to the flag
                    // test alone.
                    return FontFill(a) && SupportsFillValue(a, b, (GxQJ.NxQk)c);
                case PName.FILL:
                    return Fill(a) && SupportsFillValue(a, b, (GxQJ.NxQk)c);
                case PName.BORDER_FILL:
                    return BorderFill(a) && SupportsFillValue(a, b, (GxQJ.NxQk)c);
                case PName.HORIZONTAL_ALIGNMENT:
                    return HorizontalAlign(a);
                case PName.VERTICAL_ALIGNMENT:
                    return VerticalAlign(a);
                // All four padding sides share one flag, so an element supports either every side
                // or none.
                case PName.PADDING_LEFT:
                case PName.PADDING_TOP:
                case PName.PADDING_RIGHT:
                case PName.PADDING_BOTTOM:
                    return PaddingAll(a);
                case PName.BORDER_WIDTH:
                    return BorderWidth(a);
                case PName.LINE_PATTERN:
                    return LinePattern(a);
                case PName.LINE_ENDS:
                    return LineEnds(a);
                case PName.NUMBERED_LIST:
                    return NumberedList(a);
                case PName.LINE_SPACING:
                    return LineSpacing(a);
                case PName.IX_STYLES:
                    return InteractionStyles(a);
                case PName.IMAGE:
                    return Image(a);
                case PName.IMAGE_REPEAT:
                    return ImageRepeat(a);
                case PName.IMAGE_ALIGNMENT:
                    return ImageAlign(a);
                case PName.ROTATION:
                    return Rotation(a);
                case PName.TEXT_ROTATION:
                    return TextRotation(a);
                case (PName)70:
                    return Opacity(a);
                case (PName)71:
                    return CornerRadius(a);
                case (PName)72:
                    return OuterShadow(a);
                case (PName)73:
                    return InnerShadow(a);
                case (PName)74:
                    return TextShadow(a);
                case (PName)80:
                    return BorderVisibility(a);
                case (PName)81:
                    return CornerVisibility(a);
                case (PName)90:
                    return ImageFilter(a);
                case (PName)91:
                    return CharacterSpacing(a);
                case (PName)92:
                    return TextBaseline(a);
                case (PName)93:
                    return LetterCase(a);
                case (PName)95:
                    return Strikethrough(a);
                case (PName)97:
                    return BulletedList(a);
                // Both names map to the same Pin flag.
                case (PName)106:
                case (PName)107:
                    return Pin(a);
                case (PName)108:
                    return FixedHeight(a);
                case (PName)109:
                    return FixedWidth(a);
                case (PName)110:
                    return Visible(a);
                // Unlisted property names are permitted by default. A new PName that should be
                // restricted needs its own case here.
                default:
                    return true;
            }
        }

        public static bool FontFamily(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.FontFamily);
        }

        public static bool FontSize(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.FontSize);
        }

        public static bool Bold(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Bold);
        }
        public static bool Italic(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Italic);
        }

        public static bool Underline(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Underline);
        }

        public static bool BulletedList(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.ListInfo);
        }

        public static bool NumberedList(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.NumberedList);
        }

        public static bool FontFill(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.FontFill);
        }

        public static bool Fill(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Fill);
        }

        public static bool HorizontalAlign(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.HorizontalAlign);
        }

        public static bool VerticalAlign(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.VerticalAlign);
        }

        public static bool AllHorizontalAlign(this Capabilities a)
        {
            return a.HasFlag(Capabilities.AllHorizontalAlign);
        }

        /// <summary>
        /// 3584 is 0xE00, bits 9 through 11. Any one of these bits being set gives true, whereas
        /// AllHorizontalAlign needs every bit of its flag. Changing the horizontal alignment flag
        /// values requires updating this mask.
        /// </summary>
        public static bool AnyHorizontalAlign(this Capabilities a)
        {
            return ((long)a & 3584L) > 0;
        }

        public static bool AllVerticalAlign(this Capabilities a)
        {
            return a.HasFlag(Capabilities.AllVerticalAlign);
        }

        public static bool AnyVerticalAlign(this Capabilities a)
        {
            // 28672 is 0x7000, bits 12 through 14. The same any-versus-all distinction applies as
            // in AnyHorizontalAlign, against AllVerticalAlign.
            return ((long)a & 28672L) > 0;
        }

        public static bool BorderFill(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.BorderFill);
        }

        public static bool Opacity(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Opacity);
        }

        public static bool CornerRadius(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.CornerRadius);
        }

        public static bool BorderWidth(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.BorderWidth);
        }

        public static bool StyleName(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.StyleName);
        }

        public static bool LinePattern(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.LinePattern);
        }

        public static bool LineEnds(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.LineEnds);
        }

        public static bool FillWithGradient(this Capabilities a)
        {
            return a.HasFlag(Capabilities.FillWithGradient);
        }

        public static bool FillWithAlpha(this Capabilities a)
        {
            return a.HasFlag(Capabilities.FillWithAlpha);
        }

        public static bool BorderFillWithGradient(this Capabilities a)
        {
            return a.HasFlag(Capabilities.BorderFillWithGradient);
        }

        public static bool BorderFillWithAlpha(this Capabilities a)
        {
            return a.HasFlag(Capabilities.BorderFillWithAlpha);
        }

        public static bool PaddingAll(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.PaddingAll);
        }

        public static bool LineSpacing(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.LineSpacing);
        }

        public static bool CharacterSpacing(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.CharacterSpacing);
        }

        public static bool TextBaseline(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.TextBaseline);
        }

        public static bool LetterCase(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.LetterCase);
        }

        public static bool Strikethrough(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Strikethrough);
        }

        public static bool MouseOver(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.MouseOver);
        }

        public static bool MouseDown(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.MouseDown);
        }

        public static bool Selected(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Selected);
        }

        public static bool Disabled(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Disabled);
        }

        public static bool Hint(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Hint);
        }

        public static bool Focused(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Focused);
        }

        public static bool CustomStyleStates(this Capabilities a)
        {
            return a.HasFlag(Capabilities.CustomStyleStates);
        }

        public static bool Error(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Error);
        }

        /// <summary>
        /// True if any one of these six states is supported. Focused and CustomStyleStates do not
        /// count toward this.
        /// </summary>
        public static bool InteractionStyles(this Capabilities a)
        {
            return 
                MouseOver(a) ||
                MouseDown(a) ||
                Selected(a) ||
                Disabled(a) ||
                Hint(a) ||
                Error(a);
        }

        public static bool Image(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Image);
        }

        public static bool ImageAlign(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.ImageAlign);
        }

        public static bool ImageRepeat(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.ImageRepeat);
        }

        public static bool ImageFilter(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.ImageFilter);
        }

        public static bool Links(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Links);
        }

        public static bool Rotation(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Rotation);
        }

        public static bool Anchor(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Rotation);
        }

        public static bool TextRotation(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.TextRotation);
        }

        public static bool OuterShadow(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.OuterShadow);
        }

        public static bool InnerShadow(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.InnerShadow);
        }

        public static bool TextShadow(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.TextShadow);
        }

        public static bool BorderVisibility(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.BorderVisibility);
        }

        public static bool CornerVisibility(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.CornerVisibility);
        }

        public static bool ButtonSize(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.ButtonSize);
        }

        public static bool Visible(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Visible);
        }

        public static bool Limbo(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Visible);
        }

        public static bool Pin(this Capabilities a)
        {
            return a.HasFlag(Capabilities.Pin);
        }

        public static bool FixedWidth(this Capabilities a)
        {
            return a.HasFlag(Capabilities.FixedWidth);
        }

        public static bool FixedHeight(this Capabilities a)
        {
            return a.HasFlag(Capabilities.FixedHeight);
        }

        /// <summary>
        /// True when either dimension is fixed, not only when both are.
        /// </summary>
        public static bool FixedSize(this Capabilities a)
        {
            return FixedWidth(a) || FixedHeight(a);
        }

        public static bool FixedSizeOrPin(this Capabilities a)
        {
            return FixedWidth(a) || FixedHeight(a) || Pin(a);
        }

        /// <summary>
        /// Clears every bit of remove and leaves all other bits unchanged. Bits in remove that were
        /// not set have no effect. For example, 0b1110 with 0b0110 removed gives 0b1000. The long
        /// casts keep any high bits of the enum intact.
        /// </summary>
        public static Capabilities Remove(
            this Capabilities capabilities,
            Capabilities remove)
        {
            return (Capabilities)((long)capabilities & ~(long)remove);
        }
    }
}
