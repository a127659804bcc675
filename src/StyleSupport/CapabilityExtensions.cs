/*
 * Answers whether a control's capability flags allow a given style property, state or value,
 * through extension methods on Quaratia.Platform.Controls.Capabilities. Most methods test one flag
 * with Enum.HasFlag. SupportsProperty is the main entry point: it maps a PName to one of those
 * flag tests. For the three fill properties it also passes the proposed value to
 * SupportsFillValue, which consults SupportsGradient and SupportsAlpha in turn. A few helpers
 * combine several flags, test raw bit masks, or clear flags. The class holds no fields, so no call
 * depends on an earlier one.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;

namespace StyleSupport
{
	public static class CapabilityExtensions
	{
		/// <summary>
		/// Hands the whole decision to IxStyleStateExt.SupportsCustomStyle, passing the state first
		/// and the capabilities second. Nothing is checked here.
		/// </summary>
		public static bool SupportsStyleState(this Quaratia.Platform.Controls.Capabilities capabilities, IxStyleState state)
		{
			return global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.SupportsCustomStyle(state, capabilities);
		}

		/// <summary>
		/// Only FILL and BORDER_FILL can report gradient support. Every other property,
		/// FORE_GROUND_FILL included, returns false, so SupportsFillValue rejects a mAlW.zAl0 value
		/// for them.
		/// </summary>
		public static bool SupportsGradient(this Quaratia.Platform.Controls.Capabilities capabilities, Quaratia.Constants.PName property)
		{
			if (property == Quaratia.Constants.PName.FILL)
			{
				return capabilities.FillWithGradient();
			}
			if (property == Quaratia.Constants.PName.BORDER_FILL)
			{
				return capabilities.BorderFillWithGradient();
			}
			return false;
		}

		/// <summary>
		/// The default runs the opposite way from SupportsGradient: properties other than FILL and
		/// BORDER_FILL return true. For FORE_GROUND_FILL, any colour therefore passes the alpha
		/// step in SupportsFillValue.
		/// </summary>
		public static bool SupportsAlpha(this Quaratia.Platform.Controls.Capabilities capabilities, Quaratia.Constants.PName property)
		{
			if (property != Quaratia.Constants.PName.FILL)
			{
				if (property != Quaratia.Constants.PName.BORDER_FILL)
				{
					return true;
				}
				return capabilities.BorderFillWithAlpha();
			}
			return capabilities.FillWithAlpha();
		}

        /// <summary>
        /// Decides whether one concrete fill value can be shown for a property. It checks in order:
        /// null, the gradient type, alpha support, then the colour's alpha byte. The Color read
        /// comes last, after null has already been accepted and returned.
        /// </summary>
        public static bool SupportsFillValue(this Quaratia.Platform.Controls.Capabilities capabilities, Quaratia.Constants.PName property, object value)
        {
            // The value is cast to gAlY.qAlB before any test, so it must be null or castable to
            // that type. A null value carries no fill to inspect and is accepted.
            if (((gAlY.qAlB)value) == null)
            {
                return true;
            }
            // A mAlW.zAl0 value is refused when the property lacks gradient support, whatever the
            // alpha settings are.
            if (!SupportsGradient(capabilities, property) && value is mAlW.zAl0)
            {
                return false;
            }
            // With alpha support, any value left at this point passes and its colour is never
            // read.
            if (SupportsAlpha(capabilities, property))
            {
                return true;
            }
            // Without alpha support, only fully opaque or fully transparent colours pass. A = 255
            // returns true, A = 0 returns true, and A = 128 reaches the final comparison and
            // returns false.
            KABK.fABu color = ((gAlY.qAlB)value).Color;
            if (color.A == byte.MaxValue)
            {
                return true;
            }
            return color.A == 0;
        }

		/// <summary>
		/// Maps a property to the capability flag that governs it. The value is used only for
		/// FORE_GROUND_FILL, FILL and BORDER_FILL. With the default null value, those three reduce
		/// to their base flag, because SupportsFillValue accepts null.
		/// </summary>
		public static bool SupportsProperty(this Quaratia.Platform.Controls.Capabilities capabilities, Quaratia.Constants.PName property, object value = null)
		{
            switch (property)
            {
                case Quaratia.Constants.PName.BASE_STYLE:
                    return capabilities.StyleName();
                case Quaratia.Constants.PName.FONT_NAME:
                    return capabilities.FontFamily();
                case Quaratia.Constants.PName.FONT_SIZE:
                    return capabilities.FontSize();
                case Quaratia.Constants.PName.BOLD:
                    return capabilities.Bold();
                case Quaratia.Constants.PName.ITALIC:
                    return capabilities.Italic();
                case Quaratia.Constants.PName.UNDERLINE:
                    return capabilities.Underline();
                case Quaratia.Constants.PName.FORE_GROUND_FILL:
                    // Fill properties need both the base flag and an acceptable value. When the
                    // flag is missing, the value is never inspected or cast.
                    if (capabilities.FontFill())
                    {
                        return SupportsFillValue(capabilities, property, (gAlY.qAlB)value);
                    }
                    return false;
                case Quaratia.Constants.PName.FILL:
                    if (capabilities.Fill())
                    {
                        return SupportsFillValue(capabilities, property, (gAlY.qAlB)value);
                    }
                    return false;
                case Quaratia.Constants.PName.BORDER_FILL:
                    if (capabilities.BorderFill())
                    {
                        return SupportsFillValue(capabilities, property, (gAlY.qAlB)value);
                    }
                    return false;
                // Both alignment properties test only their single flags, not the All or Any
                // alignment helpers further down.
                case Quaratia.Constants.PName.HORIZONTAL_ALIGNMENT:
                    return capabilities.HorizontalAlign();
                case Quaratia.Constants.PName.VERTICAL_ALIGNMENT:
                    return capabilities.VerticalAlign();
                // All four padding sides share the one PaddingAll flag, so their answers are
                // always identical.
                case Quaratia.Constants.PName.PADDING_LEFT:
                case Quaratia.Constants.PName.PADDING_TOP:
                case Quaratia.Constants.PName.PADDING_RIGHT:
                case Quaratia.Constants.PName.PADDING_BOTTOM:
                    return capabilities.PaddingAll();
                case Quaratia.Constants.PName.BORDER_WIDTH:
                    return capabilities.BorderWidth();
                case Quaratia.Constants.PName.LINE_PATTERN:
                    return capabilities.LinePattern();
                case Quaratia.Constants.PName.LINE_ENDS:
                    return capabilities.LineEnds();
                // These properties are reported as supported for every capability set, without
                // consulting any flag.
                case Quaratia.Constants.PName.BULLETED_LIST_LEGACY:
                case Quaratia.Constants.PName.HORIZONTAL_ALIGNMENT2:
                case Quaratia.Constants.PName.HORIZONTAL_ALIGNMENT3:
                case Quaratia.Constants.PName.VERTICAL_ALIGNMENT2:
                case Quaratia.Constants.PName.VERTICAL_ALIGNMENT3:
                case Quaratia.Constants.PName.PAGE_ALIGNMENT:
                case Quaratia.Constants.PName.IMAGE_HORIZONTAL_ALIGNMENT:
                case Quaratia.Constants.PName.IMAGE_VERTICAL_ALIGNMENT:
                case Quaratia.Constants.PName.COLOR_STYLE:
                case Quaratia.Constants.PName.SKETCH_FACTOR:
                case Quaratia.Constants.PName.FAVICON:
                    return true;
                case Quaratia.Constants.PName.NUMBERED_LIST:
                    return capabilities.NumberedList();
                case Quaratia.Constants.PName.LINE_SPACING:
                    return capabilities.LineSpacing();
                // IX_STYLES is allowed as soon as any one of the state flags checked by
                // HasStateStyles is set.
                case Quaratia.Constants.PName.IX_STYLES:
                    return capabilities.HasStateStyles();
                case Quaratia.Constants.PName.IMAGE:
                    return capabilities.Image();
                case Quaratia.Constants.PName.IMAGE_ALIGNMENT:
                    return capabilities.ImageAlign();
                case Quaratia.Constants.PName.IMAGE_REPEAT:
                    return capabilities.ImageRepeat();
                // Reached only for properties with no named case above. Values above 51 go through
                // two offset tables and then a range check. Smaller values check ROTATION and
                // TEXT_ROTATION. Anything unmatched is treated as supported.
                default:
                    if ((int)property > 51)
                    {
                        // Subtracting 70 selects a flag for the values 70 to 74, 80 and 81. For
                        // example, 72 gives case 2 and tests OuterShadow. Any other value drops
                        // out of this switch into the next one.
                        switch ((int)property - 70)
                        {
                            case 0:
                                return capabilities.Opacity();
                            case 1:
                                return capabilities.CornerRadius();
                            case 2:
                                return capabilities.OuterShadow();
                            case 3:
                                return capabilities.InnerShadow();
                            case 4:
                                return capabilities.TextShadow();
                            case 10:
                                return capabilities.BorderVisibility();
                            case 11:
                                return capabilities.CornerVisibility();
                        }

                        // The same scheme with an offset of 90 maps the values 90 to 93, 95, 97
                        // and 106 to 110. Both 106 and 107 test Pin, and 97 tests the ListInfo
                        // flag through BulletedList.
                        switch ((int)property - 90)
                        {
                            case 0:
                                return capabilities.ImageFilter();
                            case 1:
                                return capabilities.CharacterSpacing();
                            case 2:
                                return capabilities.TextBaseline();
                            case 3:
                                return capabilities.LetterCase();
                            case 5:
                                return capabilities.Strikethrough();
                            case 7:
                                return capabilities.BulletedList();
                            case 16:
                            case 17:
                                return capabilities.Pin();
                            case 18:
                                return capabilities.FixedHeight();
                            case 19:
                                return capabilities.FixedWidth();
                            case 20:
                                return capabilities.Visible();
                        }

                        // The values 1001, 1002 and 1003 all follow the FontFamily flag.
                        if ((int)property >= 1001 && (int)property <= 1003)
                        {
                            return capabilities.FontFamily();
                        }

                        // Any other value above 51 is allowed without a flag check.
                        return true;
                    }

                    // Only properties not above 51 and without a named case get here. Apart from
                    // ROTATION and TEXT_ROTATION, they all return true.
                    if (property == Quaratia.Constants.PName.ROTATION)
                    {
                        return capabilities.Rotation();
                    }

                    if (property == Quaratia.Constants.PName.TEXT_ROTATION)
                    {
                        return capabilities.TextRotation();
                    }

                    return true;
            }

		}

		/// <summary>
		/// Calls HasFlag without the Enum casts the other tests use. It is the same Enum.HasFlag
		/// check, true only when every bit of FontFamily is set.
		/// </summary>
		public static bool FontFamily(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return capabilities.HasFlag(Quaratia.Platform.Controls.Capabilities.FontFamily);
		}

		/// <summary>
		/// Every single-flag test from here on follows one pattern: Enum.HasFlag is true only when
		/// all bits of the named flag are present in capabilities. A flag made of several bits
		/// therefore needs every one of them.
		/// </summary>
		public static bool FontSize(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.FontSize);
		}

		public static bool Bold(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Bold);
		}

		public static bool Italic(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Italic);
		}

		public static bool Underline(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Underline);
		}

		/// <summary>
		/// Tests the ListInfo flag. SupportsProperty reaches this for its offset-90 case 7.
		/// </summary>
		public static bool BulletedList(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.ListInfo);
		}

		public static bool NumberedList(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.NumberedList);
		}

		public static bool FontFill(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.FontFill);
		}

		public static bool Fill(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Fill);
		}

		public static bool HorizontalAlign(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.HorizontalAlign);
		}

		public static bool VerticalAlign(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.VerticalAlign);
		}

		/// <summary>
		/// Needs every bit of AllHorizontalAlign. By contrast, HasAnyHorizontalAlign is satisfied
		/// by a single bit of its mask.
		/// </summary>
		public static bool HasAllHorizontalAlign(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.AllHorizontalAlign);
		}

		/// <summary>
		/// Masks the raw value with 3584, which is 512 + 1024 + 2048 (bits 9 to 11), and is true if
		/// any of those bits is set. For example, a value with only 1024 set gives 1024 &gt; 0,
		/// which is true.
		/// </summary>
		public static bool HasAnyHorizontalAlign(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((long)capabilities & 3584L) > 0L;
		}

		public static bool HasAllVerticalAlign(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.AllVerticalAlign);
		}

		/// <summary>
		/// Uses the same approach with the mask 28672, which is 4096 + 8192 + 16384 (bits 12 to
		/// 14).
		/// </summary>
		public static bool HasAnyVerticalAlign(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((long)capabilities & 28672L) > 0L;
		}

		public static bool BorderFill(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.BorderFill);
		}

		public static bool Opacity(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Opacity);
		}

		public static bool CornerRadius(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.CornerRadius);
		}

		public static bool BorderWidth(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.BorderWidth);
		}

		public static bool StyleName(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.StyleName);
		}

		public static bool LinePattern(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.LinePattern);
		}

		public static bool LineEnds(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.LineEnds);
		}

		/// <summary>
		/// SupportsGradient consults this test for FILL. BorderFillWithGradient plays the same role
		/// for BORDER_FILL.
		/// </summary>
		public static bool FillWithGradient(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.FillWithGradient);
		}

		/// <summary>
		/// SupportsAlpha consults this test for FILL. BorderFillWithAlpha plays the same role for
		/// BORDER_FILL.
		/// </summary>
		public static bool FillWithAlpha(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.FillWithAlpha);
		}

		public static bool BorderFillWithGradient(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.BorderFillWithGradient);
		}

		public static bool BorderFillWithAlpha(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.BorderFillWithAlpha);
		}

		public static bool PaddingAll(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.PaddingAll);
		}

		public static bool LineSpacing(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.LineSpacing);
		}

		public static bool CharacterSpacing(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.CharacterSpacing);
		}

		public static bool TextBaseline(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.TextBaseline);
		}

		public static bool LetterCase(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.LetterCase);
		}

		public static bool Strikethrough(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Strikethrough);
		}

		public static bool MouseOver(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.MouseOver);
		}

		public static bool MouseDown(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.MouseDown);
		}

		public static bool Selected(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Selected);
		}

		public static bool Disabled(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Disabled);
		}

		public static bool Hint(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Hint);
		}

		public static bool Focused(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Focused);
		}

		public static bool CustomStyleStates(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.CustomStyleStates);
		}

		public static bool Error(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Error);
		}

        /// <summary>
        /// True when at least one of MouseOver, Selected, Disabled, MouseDown, Hint or Error is
        /// set. The result is the Error test only when the first five are all absent. Focused and
        /// CustomStyleStates do not count toward this answer.
        /// </summary>
        public static bool HasStateStyles(this Quaratia.Platform.Controls.Capabilities capabilities)
        {
            if (!capabilities.MouseOver() && !capabilities.Selected() && !capabilities.Disabled() && !capabilities.MouseDown() && !capabilities.Hint())
            {
                return capabilities.Error();
            }
            return true;
        }

		public static bool Image(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Image);
		}

		public static bool ImageAlign(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.ImageAlign);
		}

		public static bool ImageRepeat(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.ImageRepeat);
		}

		public static bool ImageFilter(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.ImageFilter);
		}

		public static bool Links(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Links);
		}

		public static bool Rotation(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Rotation);
		}

		public static bool Anchor(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Rotation);
		}

		public static bool TextRotation(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.TextRotation);
		}

		public static bool OuterShadow(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.OuterShadow);
		}

		public static bool InnerShadow(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.InnerShadow);
		}

		public static bool TextShadow(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.TextShadow);
		}

		public static bool BorderVisibility(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.BorderVisibility);
		}

		public static bool CornerVisibility(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.CornerVisibility);
		}

		public static bool ButtonSize(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.ButtonSize);
		}

		public static bool Visible(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Visible);
		}

		public static bool Limbo(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Visible);
		}

		/// <summary>
		/// SupportsProperty calls this for two property values, and FixedOrPinned also calls it.
		/// </summary>
		public static bool Pin(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.Pin);
		}

		public static bool FixedWidth(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.FixedWidth);
		}

		public static bool FixedHeight(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			return ((Enum)capabilities).HasFlag((Enum)Quaratia.Platform.Controls.Capabilities.FixedHeight);
		}

		/// <summary>
		/// True when either fixed-size flag is set. FixedHeight is tested only when FixedWidth is
		/// absent.
		/// </summary>
		public static bool FixedWidthOrHeight(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			if (!capabilities.FixedWidth())
			{
				return capabilities.FixedHeight();
			}
			return true;
		}

		/// <summary>
		/// Extends FixedWidthOrHeight with Pin: any one of the three flags is enough.
		/// </summary>
		public static bool FixedOrPinned(this Quaratia.Platform.Controls.Capabilities capabilities)
		{
			if (capabilities.FixedWidth() || capabilities.FixedHeight() || capabilities.Pin())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Clears every bit of remove and keeps the rest. Bits in remove that were not set have no
		/// effect, so removing Bold from a value without Bold returns it unchanged. The receiver is
		/// an enum value, so the caller must use the returned result.
		/// </summary>
		public static Quaratia.Platform.Controls.Capabilities Remove(this Quaratia.Platform.Controls.Capabilities capabilities, Quaratia.Platform.Controls.Capabilities remove)
		{
			return capabilities & ~remove;
		}
	}
}
