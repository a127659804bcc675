/*
 * Packs a property name and two flag bits into one int key and unpacks it again, tests a PName
 * against single enum members, maps names to display strings, and converts between bool and the
 * BoolOverride states. ToKey builds the key, and the int overloads Name, IsFlagged and Overridden
 * read it back using the same bit layout. A key built by ToKey round-trips as long as the PName
 * value fits in the low 28 bits. Display strings come from a dictionary filled once, when the
 * class is first used.
 */
using System.Collections.Generic;
using Quaratia.Constants;

namespace StyleProperties {
  public static class PropertyKeyExtensions {
    /// <summary>
    /// The low 28 bits hold the PName value. ToKey never sets bits 28 and 29. Bits 30 and 31 carry
    /// the two flags, so masking with this constant drops both of them.
    /// </summary>
    private const int KeyMask = 0x0FFFFFFF;
    /// <summary>
    /// Bit 30 marks an overridden key. On its own it leaves the int positive, so it does not
    /// disturb the sign test in IsFlagged.
    /// </summary>
    private const int OverriddenFlag = 0x40000000;

    /// <summary>
    /// Built once when the class is first used, from the same table as nI9b.oI9j.PropertyNames.
    /// </summary>
    public static readonly Dictionary<PName, string> DisplayNames = nI9b.xI9c.yI9S();

    /// <summary>
    /// Strips both flag bits by masking. For example, key 0xC0000005 (flagged and overridden) gives
    /// PName 5. The cast does not check that the result is a defined PName member.
    /// </summary>
    public static PName Name(this int doaName) {
      return (PName) (doaName & KeyMask);
    }

    /// <summary>
    /// The flagged bit is the sign bit, so every flagged key is negative. The test reads bit 31
    /// through int.MinValue (0x80000000).
    /// </summary>
    public static bool IsFlagged(this int key) {
      return (key & int.MinValue) != 0; // negative
    }

    /// <summary>
    /// Tests bit 30 only and ignores the sign bit, so a key can be flagged, overridden, both or
    /// neither.
    /// </summary>
    public static bool Overridden(this int doaName) {
      return (doaName & OverriddenFlag) != 0; // is overridden
    }

    /// <summary>
    /// The name is not masked here, so Name(int) only returns the same PName when its value fits
    /// within KeyMask. Example: PName 5 with both flags gives 5 | 0x80000000 | 0x40000000 =
    /// 0xC0000005, a negative int. With neither flag, the key is just 5.
    /// </summary>
    public static int ToKey(this PName name, bool flagged, bool overridden) {
      int key = (int)name;
      if (flagged) {
        key |= int.MinValue;
      }
      if (overridden) {
        key |= OverriddenFlag;
      }
      return key;
    }

    /// <summary>
    /// Each predicate below compares against one PName member with a constant pattern, which is the
    /// same as an equality test. They hold no state and can be called in any order.
    /// </summary>
    public static bool IsLocation(this Quaratia.Constants.PName name) {
      return name is PName.LOCATION;
    }

    public static bool IsSize(this Quaratia.Constants.PName name) {
      return name is PName.SIZE;
    }

    public static bool IsVisible(this Quaratia.Constants.PName name) {
      return name is PName.VISIBLE;
    }

    public static bool IsPlaced(this Quaratia.Constants.PName name) {
      return name is PName.PLACED;
    }

    public static bool IsBaseStyle(this Quaratia.Constants.PName name) {
      return name is PName.BASE_STYLE;
    }

    public static bool IsFontName(this Quaratia.Constants.PName name) {
      return name is PName.FONT_NAME;
    }

    public static bool IsTypeface(this Quaratia.Constants.PName name) {
      return name is PName.TYPEFACE;
    }

    public static bool IsFontWeight(this Quaratia.Constants.PName name) {
      return name is PName.FONT_WEIGHT;
    }

    public static bool IsFontStyle(this Quaratia.Constants.PName name) {
      return name is PName.FONT_STYLE;
    }

    public static bool IsFontStretch(this Quaratia.Constants.PName name) {
      return name is PName.FONT_STRETCH;
    }

    public static bool IsFontSize(this Quaratia.Constants.PName name) {
      return name is PName.FONT_SIZE;
    }

    public static bool IsBold(this Quaratia.Constants.PName name) {
      return name is PName.BOLD;
    }

    public static bool IsItalic(this Quaratia.Constants.PName name) {
      return name is PName.ITALIC;
    }

    public static bool IsUnderline(this Quaratia.Constants.PName name) {
      return name is PName.UNDERLINE;
    }


    public static bool IsForegroundFill(this Quaratia.Constants.PName name) {
      return name is PName.FORE_GROUND_FILL;
    }

    /// <summary>
    /// Tests PName.FILL in the same way as the Is-prefixed predicates.
    /// </summary>
    public static bool FILL(this Quaratia.Constants.PName prop) {
      return prop is PName.FILL;
    }

    public static bool IsBorderFill(this Quaratia.Constants.PName name) {
      return name is PName.BORDER_FILL;
    }

    public static bool IsHorizontalAlignment(this Quaratia.Constants.PName name) {
      return name is PName.HORIZONTAL_ALIGNMENT;
    }

    public static bool IsVerticalAlignment(this Quaratia.Constants.PName name) {
      return name is PName.VERTICAL_ALIGNMENT;
    }

    public static bool IsPaddingLeft(this Quaratia.Constants.PName name) {
      return name is PName.PADDING_LEFT;
    }

    public static bool IsPaddingTop(this Quaratia.Constants.PName name) {
      return name is PName.PADDING_TOP;
    }

    public static bool IsPaddingRight(this Quaratia.Constants.PName name) {
      return name is PName.PADDING_RIGHT;
    }

    public static bool IsPaddingBottom(this Quaratia.Constants.PName name) {
      return name is PName.PADDING_BOTTOM;
    }

    public static bool IsBorderWidth(this Quaratia.Constants.PName name) {
      return name is PName.BORDER_WIDTH;
    }

    public static bool IsLinePattern(this Quaratia.Constants.PName name) {
      return name is PName.LINE_PATTERN;
    }

    public static bool IsLineEnds(this Quaratia.Constants.PName name) {
      return name is PName.LINE_ENDS;
    }

    public static bool IsBulletedList(this Quaratia.Constants.PName name) {
      return name is PName.BULLETED_LIST;
    }

    public static bool IsNumberedList(this Quaratia.Constants.PName name) {
      return name is PName.NUMBERED_LIST;
    }

    public static bool IsLineSpacing(this Quaratia.Constants.PName name) {
      return name is PName.LINE_SPACING;
    }

    public static bool IsIxStyles(this Quaratia.Constants.PName name) {
      return name is PName.IX_STYLES;
    }

    public static bool IsRotation(this Quaratia.Constants.PName name) {
      return name is PName.ROTATION;
    }

    public static bool IsPageAlignment(this Quaratia.Constants.PName name) {
      return name is PName.PAGE_ALIGNMENT;
    }

    public static bool IsImage(this Quaratia.Constants.PName name) {
      return name is PName.IMAGE;
    }

    public static bool IsImageAlignment(this Quaratia.Constants.PName name) {
      return name is PName.IMAGE_ALIGNMENT;
    }

    public static bool IsImageRepeat(this Quaratia.Constants.PName name) {
      return name is PName.IMAGE_REPEAT;
    }

    public static bool IsColorStyle(this Quaratia.Constants.PName name) {
      return name is PName.COLOR_STYLE;
    }

    public static bool IsSketchFactor(this Quaratia.Constants.PName name) {
      return name is PName.SKETCH_FACTOR;
    }

    public static bool IsFavicon(this Quaratia.Constants.PName name) {
      return name is PName.FAVICON;
    }

    public static bool IsWrap(this Quaratia.Constants.PName name) {
      return name is PName.WRAP;
    }

    public static bool IsVertical(this Quaratia.Constants.PName name) {
      return name is PName.VERTICAL;
    }

    public static bool IsHorizontalSpacing(this Quaratia.Constants.PName name) {
      return name is PName.HORIZONTAL_SPACING;
    }

    public static bool IsVerticalSpacing(this Quaratia.Constants.PName name) {
      return name is PName.VERTICAL_SPACING;
    }

    public static bool IsItemsPerPage(this Quaratia.Constants.PName name) {
      return name is PName.ITEMS_PER_PAGE;
    }

    public static bool IsStartPage(this Quaratia.Constants.PName name) {
      return name is PName.START_PAGE;
    }

    public static bool IsLoadLocalDefault(this Quaratia.Constants.PName name) {
      return name is PName.LOAD_LOCAL_DEFAULT;
    }

    /// <summary>
    /// Tests the same member as IsOpacity further down, so the two always return the same result.
    /// </summary>
    public static bool OPACITY(this Quaratia.Constants.PName prop) {
      return prop is PName.OPACITY;
    }

    public static bool IsCornerRadius(this Quaratia.Constants.PName name) {
      return name is PName.CORNER_RADIUS;
    }

    public static bool IsOuterShadow(this Quaratia.Constants.PName name) {
      return name is PName.OUTER_SHADOW;
    }

    public static bool IsInnerShadow(this Quaratia.Constants.PName name) {
      return name is PName.INNER_SHADOW;
    }

    public static bool IsTextShadow(this Quaratia.Constants.PName name) {
      return name is PName.TEXT_SHADOW;
    }

    public static bool IsBorderVisibility(this Quaratia.Constants.PName name) {
      return name is PName.BORDER_VISIBILITY;
    }

    public static bool IsCornerVisibility(this Quaratia.Constants.PName name) {
      return name is PName.CORNER_VISIBILITY;
    }

    public static bool IsOpacity(this Quaratia.Constants.PName name) {
      return name is PName.OPACITY;
    }

    /// <summary>
    /// Looks up the display string in DisplayNames. The dictionary indexer throws
    /// KeyNotFoundException for a PName that has no entry. This overload applies to a PName, while
    /// Name on an int returns a PName instead.
    /// </summary>
    public static string Name(this Quaratia.Constants.PName prop) {
      return DisplayNames[prop];
    }

    /// <summary>
    /// Maps true to TRUE and false to FALSE. It never yields IGNORE, so IsSet treats its result as
    /// set.
    /// </summary>
    public static BoolOverride ToBoolOverride(this bool value) {
      return value ? BoolOverride.TRUE : BoolOverride.FALSE;
    }

    /// <summary>
    /// IGNORE is the state that IsSet treats as not set. This method and the two below each test
    /// for one member by equality.
    /// </summary>
    public static bool Ignore(this BoolOverride value) {
      return value == BoolOverride.IGNORE;
    }

    public static bool True(this BoolOverride value) {
      return value == BoolOverride.TRUE;
    }


    public static bool False(this BoolOverride value) {
      return value == BoolOverride.FALSE;
    }


    /// <summary>
    /// Needs both a value and a state other than IGNORE. Null gives false, IGNORE gives false, and
    /// TRUE or FALSE gives true. The pattern {} x binds the unwrapped value only when it is not
    /// null.
    /// </summary>
    public static bool IsSet(this BoolOverride? value) {
      return value is {} x && !x.Ignore();
    }
  }
}
