using Quaratia.Constants;

namespace CiA
{
    /// <summary>
    /// Build B's helpers on style property names and bool overrides (build A's nI9b.oI9j, build
    /// C's KNC.iNT).
    /// </summary>
    public static class yig
    {
        /// <summary>Gets the stored name of the property; in its plainest form the enum's own name.</summary>
        public static string Name(this PName prop) { return prop.ToString(); }
        public static bool e2Um(this PName prop) { return prop == PName.FONT_SIZE; }
        public static bool D2UD(this PName prop) { return prop == PName.LINE_SPACING; }
        public static bool P2UK(this PName prop) { return prop == PName.HORIZONTAL_ALIGNMENT; }
        public static bool E2Uh(this PName prop) { return prop == PName.FORE_GROUND_FILL; }
        /// <summary>Opacity is shown as a percentage and stored as a fraction.</summary>
        public static bool q2QI(this PName prop) { return prop == PName.OPACITY; }
        /// <summary>The base style row, whose second part is hidden when the row is fitted on its own.</summary>
        public static bool n2UX(this PName prop) { return prop == PName.BASE_STYLE; }
        /// <summary>The four font settings a typeface is stored as; the style editor shows them in the single TYPEFACE row.</summary>
        public static bool G2Us(this PName prop) { return prop == PName.FONT_NAME || prop == PName.FONT_WEIGHT || prop == PName.FONT_STYLE || prop == PName.FONT_STRETCH; }
        public static BoolOverride q2QE(this bool value) { return value ? BoolOverride.TRUE : BoolOverride.FALSE; }
        public static bool True(this BoolOverride value) { return value == BoolOverride.TRUE; }
        public static bool False(this BoolOverride value) { return value == BoolOverride.FALSE; }
        /// <summary>Gets true when the value is set and not IGNORE.</summary>
        public static bool X2Qe(this BoolOverride? value) { return value.HasValue && value.Value != BoolOverride.IGNORE; }
    }
}
