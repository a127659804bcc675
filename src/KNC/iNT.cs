using Quaratia.Constants;

namespace KNC
{
    /// <summary>
    /// Build C's packing of a setting's stored key (build A's nI9b.oI9j.cI9B): the name's number,
    /// the sign bit when the value is determinate and bit 30 when it is overridden.
    /// </summary>
    public static class iNT
    {
        public static int iTDD(PName name, bool determinate, bool overridden)
        {
            int key = (int)name;
            if (determinate) key |= int.MinValue;
            if (overridden) key |= 1 << 30;
            return key;
        }

        /// <summary>Gets the stored name of the setting; in its plainest form the enum's own name.</summary>
        public static string Name(this PName prop) { return prop.ToString(); }
        /// <summary>Opacity is shown as a percentage and stored as a fraction.</summary>
        public static bool ET73(this PName prop) { return prop == PName.OPACITY; }
        public static bool DTD9(this PName prop) { return prop == PName.BASE_STYLE; }
        public static bool TTD5(this PName prop) { return prop == PName.FONT_SIZE; }
        public static bool aT7t(this PName prop) { return prop == PName.LINE_SPACING; }
        public static bool STDU(this PName prop) { return prop == PName.HORIZONTAL_ALIGNMENT; }
        public static bool ATDS(this PName prop) { return prop == PName.FORE_GROUND_FILL; }
        /// <summary>The four font settings a typeface is stored as; the editor shows them in the single TYPEFACE row.</summary>
        public static bool zTDV(this PName prop) { return prop == PName.FONT_NAME || prop == PName.FONT_WEIGHT || prop == PName.FONT_STYLE || prop == PName.FONT_STRETCH; }
        public static BoolOverride nT71(this bool value) { return value ? BoolOverride.TRUE : BoolOverride.FALSE; }
        public static bool True(this BoolOverride value) { return value == BoolOverride.TRUE; }
        /// <summary>Gets true when the value is set and not IGNORE.</summary>
        public static bool BT7K(this BoolOverride? value) { return value.HasValue && value.Value != BoolOverride.IGNORE; }
    }
}
