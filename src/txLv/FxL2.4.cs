/*
 * Groups a brush style, a color held as an unsigned integer, and a hatch pattern.
 */
namespace txLv
{
    public static partial class FxL2
    {
        private struct LogBrush
        {
            public FxL2.BrushStyle Style;
            public uint Color;
            public FxL2.HatchStyle Hatch;
        }
    }
}
