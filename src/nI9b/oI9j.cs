using System.Collections.Generic;
using PName = Quaratia.Constants.PName;
using BoolOverride = Quaratia.Constants.BoolOverride;

namespace nI9b {
    public static class oI9j {
        /// <summary>
        /// Built once when the class is first used. Name(PName) indexes this dictionary directly,
        /// so a PName that has no entry throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<PName, string> PropertyNames = nI9b.xI9c.yI9S();
        /// <summary>Gets PName from overridden doa.</summary>
        public static PName Name(this int doaName) { return (PName) (doaName & 0x0FFFFFFF); }
        /// <summary>Gets if doa name has label part.</summary>
       public static bool HasLabel(this int doaName) { return (doaName & int.MinValue) == int.MinValue; }
        /// <summary>Gets if doa name is overridden.</summary>
        public static bool Overridden(this int doaName) { return ((doaName & (1 << 30)) == (1 << 30)); }
        /// <summary>Gets doa name from PName with label and override flags.</summary>
        public static int cI9B(this PName prop, bool hasLabel, bool overridden) { var doaName = (int)prop; if (hasLabel) doaName|=int.MinValue; if (overridden) doaName |= (1 << 30); return doaName; }

        /// <summary>Gets if PName is location.</summary>
        public static bool IsLocation(this PName prop) { return prop == PName.LOCATION; }
        /// <summary>Gets if PName is size.</summary>
        public static bool IsSize(this PName prop) { return prop == PName.SIZE; }
        /// <summary>Gets if PName is visible.</summary>
       public static bool IsVisible(this PName prop) { return prop == PName.VISIBLE; }
        /// <summary>Gets if PName is placed.</summary>
        public static bool IsPlaced(this PName prop) { return prop == PName.PLACED; }
        /// <summary>Gets if PName is base_style.</summary>
        public static bool LI9w(this PName prop) { return prop == PName.BASE_STYLE; }
        /// <summary>Gets if PName is font_name.</summary>
        public static bool IsFontName(this PName prop) { return prop == PName.FONT_NAME; }
        /// <summary>Gets if PName is typeface.</summary>
        public static bool IsTypeface(this PName prop) { return prop == PName.TYPEFACE; }
        /// <summary>Gets if PName is font_weight.</summary>
        public static bool IsFontWeight(this PName prop) { return prop == PName.FONT_WEIGHT; }
        /// <summary>Gets if PName is font_style.</summary>
        public static bool IsFontStyle(this PName prop) { return prop == PName.FONT_STYLE; }
        /// <summary>Gets if PName is font_stretch.</summary>
        public static bool IsFontStretch(this PName prop) { return prop == PName.FONT_STRETCH; }
        /// <summary>Gets if PName is font_size.</summary>
        public static bool vI9Q(this PName prop) { return prop == PName.FONT_SIZE; }
        /// <summary>Gets if PName is bold.</summary>
        public static bool IsBold(this PName prop) { return prop == PName.BOLD; }
        /// <summary>Gets if PName is italic.</summary>
        public static bool IsItalic(this PName prop) { return prop == PName.ITALIC; }
        /// <summary>Gets if PName is underline.</summary>
        public static bool IsUnderline(this PName prop) { return prop == PName.UNDERLINE; }
        /// <summary>Gets if PName is fore_ground_fill.</summary>
        public static bool BI9e(this PName prop) { return prop == PName.FORE_GROUND_FILL; }
        /// <summary>Gets if prop is fill.</summary>
        public static bool FILL(this PName prop) { return prop == PName.FILL; }
        /// <summary>Gets if PName is border_fill.</summary>
        public static bool IsBorderFill(this PName prop) { return prop == PName.BORDER_FILL; }
        /// <summary>Gets if PName is horizontal_alignment.</summary>
        public static bool YI9W(this PName prop) { return prop == PName.HORIZONTAL_ALIGNMENT; }
        /// <summary>Gets if PName is vertical_alignment.</summary>
        public static bool IsVerticalAlignment(this PName prop) { return prop == PName.VERTICAL_ALIGNMENT; }
        /// <summary>Gets if PName is padding_left.</summary>
        public static bool IsPaddingLeft(this PName prop) { return prop == PName.PADDING_LEFT; }
        /// <summary>Gets if PName is padding_top.</summary>
        public static bool IsPaddingTop(this PName prop) { return prop == PName.PADDING_TOP; }
        /// <summary>Gets if PName is padding_right.</summary>
        public static bool IsPaddingRight(this PName prop) { return prop == PName.PADDING_RIGHT; }
        /// <summary>Gets if PName is padding_bottom.</summary>
        public static bool IsPaddingBottom(this PName prop) { return prop == PName.PADDING_BOTTOM; }
        /// <summary>Gets if PName is border_width.</summary>
       public static bool IsBorderWidth(this PName prop) { return prop == PName.BORDER_WIDTH; }
        /// <summary>Gets if PName is line_pattern.</summary>
       public static bool IsLinePattern(this PName prop) { return prop == PName.LINE_PATTERN; }
        /// <summary>Gets if PName is line_ends.</summary>
       public static bool IsLineEnds(this PName prop) { return prop == PName.LINE_ENDS; }
        /// <summary>Gets if PName is bulleted_list.</summary>
        public static bool IsBulletedList(this PName prop) { return prop == PName.BULLETED_LIST; }
        /// <summary>Gets if PName is numbered_list.</summary>
       public static bool IsNumberedList(this PName prop) { return prop == PName.NUMBERED_LIST; }
        /// <summary>Gets if PName is line_spacing.</summary>
        public static bool GI9C(this PName prop) { return prop == PName.LINE_SPACING; }
        /// <summary>Gets if PName is interactionStyle.</summary>
        public static bool IsInteractionStyles(this PName prop) { return prop == PName.IX_STYLES; }
        /// <summary>Gets if PName is rotation.</summary>
        public static bool IsRotation(this PName prop) { return prop == PName.ROTATION; }
        /// <summary>Gets if PName is page_alignment.</summary>
        public static bool IsPageAlignment(this PName prop) { return prop == PName.PAGE_ALIGNMENT; }
        /// <summary>Gets if PName is image.</summary>
        public static bool IsImage(this PName prop) { return prop == PName.IMAGE; }
        /// <summary>Gets if PName is image_alignment.</summary>
        public static bool IsImageAlignment(this PName prop) { return prop == PName.IMAGE_ALIGNMENT; }
        /// <summary>Gets if PName is image_repeat.</summary>
        public static bool IsImageRepeat(this PName prop) { return prop == PName.IMAGE_REPEAT; }
        /// <summary>Gets if PName is color_style.</summary>
        public static bool IsColorStyle(this PName prop) { return prop == PName.COLOR_STYLE; }
        /// <summary>Gets if PName is sketch_factor.</summary>
        public static bool IsSketchFactor(this PName prop) { return prop == PName.SKETCH_FACTOR; }
        /// <summary>Gets if PName is favicon.</summary>
        public static bool IsFavicon(this PName prop) { return prop == PName.FAVICON; }
        /// <summary>Gets if PName is wrap.</summary>
        public static bool IsWrap(this PName prop) { return prop == PName.WRAP; }
        /// <summary>Gets if PName is vertical.</summary>
        public static bool IsVertical(this PName prop) { return prop == PName.VERTICAL; }
        /// <summary>Gets if PName is horizontal_spacing.</summary>
        public static bool IsHorizontalSpacing(this PName prop) { return prop == PName.HORIZONTAL_SPACING; }
        /// <summary>Gets if PName is vertical_spacing.</summary>
        public static bool IsVerticalSpacing(this PName prop) { return prop == PName.VERTICAL_SPACING; }
        /// <summary>Gets if PName is items_per_page.</summary>
        public static bool IsItemsPerPage(this PName prop) { return prop == PName.ITEMS_PER_PAGE; }
        /// <summary>Gets if PName is start_page.</summary>
        public static bool IsStartPage(this PName prop) { return prop == PName.START_PAGE; }
        /// <summary>Gets if PName is load_local_default.</summary>
        public static bool IsLoadLocalDefault(this PName prop) { return prop == PName.LOAD_LOCAL_DEFAULT; }
        /// <summary>Gets if PName is opacity.</summary>
        public static bool OPACITY(this PName prop) { return prop == PName.OPACITY; }
        /// <summary>Gets if PName is corner_radius.</summary>
       public static bool IsCornerRadius(this PName prop) { return prop == PName.CORNER_RADIUS; }
        /// <summary>Gets if PName is outer_shadow.</summary>
       public static bool IsOuterShadow(this PName prop) { return prop == PName.OUTER_SHADOW; }
        /// <summary>Gets if PName is inner_shadow.</summary>
       public static bool IsInnerShadow(this PName prop) { return prop == PName.INNER_SHADOW; }
        /// <summary>Gets if PName is text_shadow.</summary>
        public static bool IsTextShadow(this PName prop) { return prop == PName.TEXT_SHADOW; }
        /// <summary>Gets if PName is border_visibility.</summary>
       public static bool IsBorderVisibility(this PName prop) { return prop == PName.BORDER_VISIBILITY; }
        /// <summary>Gets if PName is corner_visibility.</summary>
       public static bool IsCornerVisibility(this PName prop) { return prop == PName.CORNER_VISIBILITY; }
        /// <summary>Gets if PName is opacity.</summary>
       public static bool jIHM(this PName prop) { return prop == PName.OPACITY; }
        /// <summary>Gets property name from specified prop.</summary>
        public static string Name(this PName prop) { return PropertyNames[prop]; }
        /// <summary>Gets the bool override matching the specified value.</summary>
        public static BoolOverride VIHq(this bool value) { if ((value)) { return BoolOverride.TRUE; } else { return BoolOverride.FALSE; } }
        /// <summary>Gets true if value is ignore otherwise false.</summary>
        public static bool Ignore(this BoolOverride value) { return value == BoolOverride.IGNORE; }
        /// <summary>Gets true if value is true otherwise false.</summary>
        public static bool True(this BoolOverride value) { return value == BoolOverride.TRUE; }
        /// <summary>Gets true if value is false otherwise false.</summary>
        public static bool False(this BoolOverride value) { return value == BoolOverride.FALSE; }
        /// <summary>Gets true if value is set and not ignore.</summary>
        public static bool fIHL(this BoolOverride? value) { if ((value.HasValue)) { return !(value.Value.Ignore()); } else { return false; } }
    }
}
