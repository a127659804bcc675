/*
 * Answers whether a Capabilities flag value allows a given style property or fill value. Most
 * methods are one-line extension wrappers that test one enum member with HasFlag. SupportsProperty
 * maps each PName to one of those wrappers, and for the three fill properties it also hands the
 * value to SupportsFill, which asks SupportsGradient and SupportsAlpha whether gradients or partly
 * transparent colours are allowed for that property. Properties that a switch does not list get
 * fixed defaults: true in SupportsProperty and SupportsAlpha, false in SupportsGradient. No state
 * is kept between calls, and Remove returns a new flag value rather than changing its input.
 */
using Quaratia.Constants;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.AxDM.StyleInternal;

namespace Quaratia.Platform.Controls
{
    /// <summary>
    /// Static class of extension methods, so every check reads as capabilities.X() on a
    /// Capabilities value.
    /// </summary>
    public static class CapabilitiesHelper
    {
        /// <summary>
        /// Reverses the receiver: the state object decides, given these capabilities, so the result
        /// depends wholly on that object's own SupportsCustomStyle.
        /// </summary>
        public static bool SupportsCustomStyle(this Capabilities capabilities, IxStyleState state)
        {
            return state.SupportsCustomStyle(capabilities);
        }

        /// <summary>
        /// Only FILL and BORDER_FILL have gradient flags. Every other property returns false, which
        /// makes SupportsFill reject a gradient value for it, FORE_GROUND_FILL included.
        /// </summary>
        public static bool SupportsGradient(this Capabilities capabilities, PName prop)
        {
            switch (prop)
            {
                case PName.FILL:
                    return capabilities.FillWithGradient();
                case PName.BORDER_FILL:
                    return capabilities.BorderFillWithGradient();
            }
            return false;
        }

        /// <summary>
        /// The default is the opposite of SupportsGradient: a property without its own alpha flag
        /// returns true, so SupportsFill never checks colour opacity for it.
        /// </summary>
        public static bool SupportsAlpha(this Capabilities capabilities, PName prop)
        {
            switch (prop)
            {
                case PName.FILL:
                    return capabilities.FillWithAlpha();
                case PName.BORDER_FILL:
                    return capabilities.BorderFillWithAlpha();
            }
            return true;
        }

        /// <summary>
        /// Checks a fill value against what the property allows. A null value always passes. A
        /// value that is neither null nor a fill (GxQJ.NxQk) throws InvalidCastException at the cast
        /// below.
        /// </summary>
        public static bool SupportsFill(this Capabilities capabilities, PName prop, object value)
        {
            // The cast runs before the null test. A null value casts to null and returns true
            // without any flag being read.
            GxQJ.NxQk fill = (GxQJ.NxQk)value;
            if (fill == null)
                return true;
            // The gradient test looks at the runtime type of value, not at fill, and runs before
            // any alpha check, so a gradient on a property without gradient support fails even
            // when alpha is allowed.
            if (!capabilities.SupportsGradient(prop) && value is LxQh.JxQc)
                return false;
            // With alpha support, any colour passes. The opacity checks below run only when the
            // property has an alpha flag that is not set.
            if (capabilities.SupportsAlpha(prop))
                return true;
            var color = fill.Color;
            // Without alpha support only the two extremes pass: A = 255 returns here, A = 0
            // returns true on the last line, and A = 128 reaches the last line and yields false.
            if (color.A == 255)
                return true;
            return color.A == 0;
        }

        /// <summary>
        /// Maps one PName to its capability flag. Only the three fill cases read value. With the
        /// default null, SupportsFill returns true, so those cases come down to the plain flag
        /// test.
        /// </summary>
        public static bool SupportsProperty(this Capabilities capabilities, PName prop, object value = null)
        {
            switch (prop)
            {
                case PName.BASE_STYLE:
                    return capabilities.StyleName();
                // All four font-description properties share the single FontFamily flag, so they
                // can only be enabled or disabled together.
                case PName.FONT_NAME:
                case PName.FONT_FAMILY:
                case PName.FONT_WEIGHT:
                case PName.FONT_STYLE:
                    return capabilities.FontFamily();
                case PName.FONT_SIZE:
                    return capabilities.FontSize();
                case PName.BOLD:
                    return capabilities.Bold();
                case PName.ITALIC:
                    return capabilities.Italic();
                case PName.UNDERLINE:
                    return capabilities.Underline();
                // Because of the short-circuit &&, the cast and SupportsFill run only when the
                // flag test is true. When the flag is absent the value is never cast.
                case PName.FORE_GROUND_FILL:
                    // The cast happens here, before SupportsFill, so a value that is not a fill throws
                    // in this method.
                    return capabilities.FontFill() && capabilities.SupportsFill(prop, (GxQJ.NxQk)value);
                case PName.FILL:
                    return capabilities.Fill() && capabilities.SupportsFill(prop, (GxQJ.NxQk)value);
                case PName.BORDER_FILL:
                    return capabilities.BorderFill() && capabilities.SupportsFill(prop, (GxQJ.NxQk)value);
                case PName.HORIZONTAL_ALIGNMENT:
                    return capabilities.HorizontalAlign();
                case PName.VERTICAL_ALIGNMENT:
                    return capabilities.VerticalAlign();
                case PName.PADDING_LEFT:
                    return capabilities.PaddingLeft();
                case PName.PADDING_TOP:
                    return capabilities.PaddingTop();
                case PName.PADDING_RIGHT:
                    return capabilities.PaddingRight();
                case PName.PADDING_BOTTOM:
                    return capabilities.PaddingBottom();
                case PName.BORDER_WIDTH:
                    return capabilities.BorderWidth();
                case PName.LINE_PATTERN:
                    return capabilities.LinePattern();
                case PName.LINE_ENDS:
                    return capabilities.LineEnds();
                // BULLETED_LIST below is gated through BulletedList, which tests the ListInfo
                // flag.
                case PName.NUMBERED_LIST:
                    return capabilities.NumberedList();
                case PName.BULLETED_LIST:
                    return capabilities.BulletedList();
                case PName.LINE_SPACING:
                    return capabilities.LineSpacing();
                // IX_STYLES passes when any of the state flags that StateStyles checks is set.
                case PName.IX_STYLES:
                    return capabilities.StateStyles();
                case PName.IMAGE:
                    return capabilities.Image();
                case PName.IMAGE_REPEAT:
                    return capabilities.ImageRepeat();
                case PName.IMAGE_ALIGNMENT:
                    return capabilities.ImageAlign();
                case PName.IMAGE_FILTER:
                    return capabilities.ImageFilter();
                case PName.ROTATION:
                    return capabilities.Rotation();
                case PName.TEXT_ROTATION:
                    return capabilities.TextRotation();
                case PName.OPACITY:
                    return capabilities.Opacity();
                case PName.CORNER_RADIUS:
                    return capabilities.CornerRadius();
                case PName.OUTER_SHADOW:
                    return capabilities.OuterShadow();
                case PName.INNER_SHADOW:
                    return capabilities.InnerShadow();
                case PName.TEXT_SHADOW:
                    return capabilities.TextShadow();
                case PName.BORDER_VISIBILITY:
                    return capabilities.BorderVisibility();
                case PName.CORNER_VISIBILITY:
                    return capabilities.CornerVisibility();
                case PName.CHARACTER_SPACING:
                    return capabilities.CharacterSpacing();
                case PName.TEXT_BASELINE:
                    return capabilities.TextBaseline();
                case PName.LETTER_CASE:
                    return capabilities.LetterCase();
                case PName.STRIKETHROUGH:
                    return capabilities.Strikethrough();
                case PName.VISIBLE:
                    return capabilities.Visible();
                // Any property this switch does not name is treated as supported, so a new PName
                // is allowed until a case is added for it.
                default:
                    return true;
            }
        }

        /// <summary>
        /// Enum.HasFlag is true only when every bit of the argument is also set in capabilities. A
        /// member made of several bits therefore needs all of them.
        /// </summary>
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

        /// <summary>
        /// Tests the ListInfo flag. NumberedList below has its own NumberedList flag.
        /// </summary>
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

        /// <summary>
        /// Goes through HasFlag, so every bit of AllHorizontalAlign must be set.
        /// HasAnyHorizontalAlign below needs only one bit of its mask.
        /// </summary>
        public static bool AllHorizontalAlign(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.AllHorizontalAlign);
        }
    
        /// <summary>
        /// Casts to long and ANDs with a fixed mask. If capabilities shares even one bit with the
        /// mask, the AND equals that bit and is positive, so the result is true. With no shared bit
        /// the AND is 0 and the result is false.
        /// </summary>
        public static bool HasAnyHorizontalAlign(this Capabilities capabilities)
        {
            return ((long)capabilities & 3584L) > 0L;
        }

        /// <summary>
        /// Requires every bit of AllVerticalAlign, as HasFlag does. HasAnyVerticalAlign below
        /// accepts any single bit of its own mask.
        /// </summary>
        public static bool AllVerticalAlign(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.AllVerticalAlign);
        }

        /// <summary>
        /// Same any-bit test as HasAnyHorizontalAlign, but with a different mask. Only the overlap
        /// with the mask matters; other bits in capabilities are ignored.
        /// </summary>
        public static bool HasAnyVerticalAlign(this Capabilities capabilities)
        {
            return ((long)capabilities & 28672L) > 0L;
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

        /// <summary>
        /// Read by SupportsGradient for FILL only. BORDER_FILL uses BorderFillWithGradient.
        /// </summary>
        public static bool FillWithGradient(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.FillWithGradient);
        }

        /// <summary>
        /// Read by SupportsAlpha for FILL. When it is unset, SupportsFill accepts only colours with
        /// alpha 0 or 255.
        /// </summary>
        public static bool FillWithAlpha(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.FillWithAlpha);
        }

        public static bool BorderFillWithGradient(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.BorderFillWithGradient);
        }

        public static bool BorderFillWithAlpha(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.BorderFillWithAlpha);
        }

        public static bool PaddingLeft(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.PaddingLeft);
        }

        public static bool PaddingTop(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.PaddingTop);
        }

        public static bool PaddingRight(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.PaddingRight);
        }

        public static bool PaddingBottom(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.PaddingBottom);
        }

        /// <summary>
        /// Requires every bit of PaddingAll. SupportsProperty never calls this; it checks each
        /// padding side through its own method.
        /// </summary>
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

        public static bool CustomStyleStates(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.CustomStyleStates);
        }

        public static bool Error(this Capabilities capabilities)
        {
            return capabilities.HasFlag(Capabilities.Error);
        }
        
        /// <summary>
        /// True when any one of MouseOver, MouseDown, Selected, Disabled, Hint or Error is set.
        /// Focused and CustomStyleStates are not consulted. The first five are joined with a
        /// short-circuit ||, and Error is read only when all five are false.
        /// </summary>
        public static bool StateStyles(this Capabilities capabilities)
        {
            if (capabilities.MouseOver() ||
                capabilities.MouseDown() ||
                capabilities.Selected() ||
                capabilities.Disabled() ||
                capabilities.Hint())
            {
                return true;
            }
            else
            {
                return capabilities.Error();
            }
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

        /// <summary>
        /// Return a value by removing '<paramref name="remove"/>' from this value.
        /// </summary>
        public static Capabilities Remove(this Capabilities capabilities, Capabilities remove)
        {
            // Clears the given bits with AND NOT on long values and casts back. For example,
            // capabilities with bits 1011 and remove 0010 give 1001. Bits in remove that are not
            // set in capabilities change nothing, and removing a value from itself gives zero.
            return (Capabilities)((long)capabilities & ~(long)remove);
        }
    }
}
