using Quaratia.Constants;
using Quaratia.Platform.Controls;

namespace Jrkg
{
    /// <summary>
    /// Build B's queries over the Capabilities flag set (the readable twin is
    /// Quaratia.Platform.Controls.CapabilitiesHelper). Each single-flag query is a HasFlag test;
    /// ycmc maps a style property to the flag that governs it and, for the three fills, checks
    /// the fill value too.
    /// </summary>
    public static class lrkS
    {
        /// <summary>
        /// Whether the property may hold a gradient: only FILL and BORDER_FILL have gradient flags,
        /// every other property is refused.
        /// </summary>
        public static bool xcmq(Capabilities capabilities, PName prop)
        {
            switch (prop)
            {
                case PName.FILL:
                    return capabilities.HasFlag(Capabilities.FillWithGradient);
                case PName.BORDER_FILL:
                    return capabilities.HasFlag(Capabilities.BorderFillWithGradient);
            }
            return false;
        }

        /// <summary>
        /// Whether the property may be partly transparent: only FILL and BORDER_FILL have alpha
        /// flags, every other property is allowed.
        /// </summary>
        public static bool DcmY(Capabilities capabilities, PName prop)
        {
            switch (prop)
            {
                case PName.FILL:
                    return capabilities.HasFlag(Capabilities.FillWithAlpha);
                case PName.BORDER_FILL:
                    return capabilities.HasFlag(Capabilities.BorderFillWithAlpha);
            }
            return true;
        }

        /// <summary>
        /// Checks a fill value against what the property allows. A null value passes; a gradient
        /// fails where gradients are refused; without alpha support only a fully opaque or a fully
        /// transparent colour passes. A value that is not a fill throws at the cast.
        /// </summary>
        private static bool SupportsFill(Capabilities capabilities, PName prop, object value)
        {
            GrVi.drVX fill = (GrVi.drVX)value;
            if (fill == null)
            {
                return true;
            }
            if (!xcmq(capabilities, prop) && value is GrVt.WrVD)
            {
                return false;
            }
            if (DcmY(capabilities, prop))
            {
                return true;
            }
            XrKJ.WrKo color = fill.Color;
            if (color.A == 255)
            {
                return true;
            }
            return color.A == 0;
        }

        /// <summary>
        /// Whether the capabilities allow the property (with this value, for the three fills). A
        /// property with no case here is always allowed.
        /// </summary>
        public static bool ycmc(Capabilities capabilities, PName prop, object value = null)
        {
            switch (prop)
            {
                case PName.BASE_STYLE:
                    return StyleName(capabilities);
                case PName.FONT_NAME:
                case PName.FONT_FAMILY:
                case PName.FONT_WEIGHT:
                case PName.FONT_STYLE:
                    return FontFamily(capabilities);
                case PName.FONT_SIZE:
                    return capabilities.HasFlag(Capabilities.FontSize);
                case PName.BOLD:
                    return capabilities.HasFlag(Capabilities.Bold);
                case PName.ITALIC:
                    return capabilities.HasFlag(Capabilities.Italic);
                case PName.UNDERLINE:
                    return capabilities.HasFlag(Capabilities.Underline);
                case PName.FORE_GROUND_FILL:
                    return FontFill(capabilities) && SupportsFill(capabilities, prop, value);
                case PName.FILL:
                    return capabilities.HasFlag(Capabilities.Fill) && SupportsFill(capabilities, prop, value);
                case PName.BORDER_FILL:
                    return capabilities.HasFlag(Capabilities.BorderFill) && SupportsFill(capabilities, prop, value);
                case PName.HORIZONTAL_ALIGNMENT:
                    return capabilities.HasFlag(Capabilities.HorizontalAlign);
                case PName.VERTICAL_ALIGNMENT:
                    return capabilities.HasFlag(Capabilities.VerticalAlign);
                case PName.PADDING_LEFT:
                    return capabilities.HasFlag(Capabilities.PaddingLeft);
                case PName.PADDING_TOP:
                    return capabilities.HasFlag(Capabilities.PaddingTop);
                case PName.PADDING_RIGHT:
                    return capabilities.HasFlag(Capabilities.PaddingRight);
                case PName.PADDING_BOTTOM:
                    return capabilities.HasFlag(Capabilities.PaddingBottom);
                case PName.BORDER_WIDTH:
                    return capabilities.HasFlag(Capabilities.BorderWidth);
                case PName.LINE_PATTERN:
                    return capabilities.HasFlag(Capabilities.LinePattern);
                case PName.LINE_ENDS:
                    return capabilities.HasFlag(Capabilities.LineEnds);
                case PName.NUMBERED_LIST:
                    return capabilities.HasFlag(Capabilities.NumberedList);
                case PName.BULLETED_LIST:
                    return capabilities.HasFlag(Capabilities.ListInfo);
                case PName.LINE_SPACING:
                    return capabilities.HasFlag(Capabilities.LineSpacing);
                case PName.IX_STYLES:
                    // Any one of the state flags allows the state styles.
                    return MouseOver(capabilities) || MouseDown(capabilities) || Selected(capabilities)
                        || Disabled(capabilities) || Hint(capabilities) || Error(capabilities);
                case PName.IMAGE:
                    return capabilities.HasFlag(Capabilities.Image);
                case PName.IMAGE_REPEAT:
                    return capabilities.HasFlag(Capabilities.ImageRepeat);
                case PName.IMAGE_ALIGNMENT:
                    return capabilities.HasFlag(Capabilities.ImageAlign);
                case PName.IMAGE_FILTER:
                    return capabilities.HasFlag(Capabilities.ImageFilter);
                case PName.ROTATION:
                    return capabilities.HasFlag(Capabilities.Rotation);
                case PName.TEXT_ROTATION:
                    return capabilities.HasFlag(Capabilities.TextRotation);
                case PName.OPACITY:
                    return capabilities.HasFlag(Capabilities.Opacity);
                case PName.CORNER_RADIUS:
                    return capabilities.HasFlag(Capabilities.CornerRadius);
                case PName.OUTER_SHADOW:
                    return capabilities.HasFlag(Capabilities.OuterShadow);
                case PName.INNER_SHADOW:
                    return capabilities.HasFlag(Capabilities.InnerShadow);
                case PName.TEXT_SHADOW:
                    return capabilities.HasFlag(Capabilities.TextShadow);
                case PName.BORDER_VISIBILITY:
                    return capabilities.HasFlag(Capabilities.BorderVisibility);
                case PName.CORNER_VISIBILITY:
                    return capabilities.HasFlag(Capabilities.CornerVisibility);
                case PName.CHARACTER_SPACING:
                    return capabilities.HasFlag(Capabilities.CharacterSpacing);
                case PName.TEXT_BASELINE:
                    return capabilities.HasFlag(Capabilities.TextBaseline);
                case PName.LETTER_CASE:
                    return capabilities.HasFlag(Capabilities.LetterCase);
                case PName.STRIKETHROUGH:
                    return capabilities.HasFlag(Capabilities.Strikethrough);
                case PName.VISIBLE:
                    return Visible(capabilities);
                default:
                    return true;
            }
        }

        public static bool FontFamily(Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.FontFamily);
        }

        public static bool FontFill(Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.FontFill);
        }

        public static bool StyleName(Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.StyleName);
        }

        public static bool MouseOver(Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.MouseOver);
        }

        public static bool MouseDown(Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.MouseDown);
        }

        public static bool Selected(Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Selected);
        }

        public static bool Disabled(Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Disabled);
        }

        public static bool Hint(Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Hint);
        }

        public static bool Focused(Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Focused);
        }

        public static bool Error(Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Error);
        }

        public static bool Links(Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Links);
        }

        public static bool Visible(Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Visible);
        }

        /// <summary>
        /// Limbo tests the Visible flag too.
        /// </summary>
        public static bool Limbo(Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Visible);
        }
    }
}
