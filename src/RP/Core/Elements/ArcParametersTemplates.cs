namespace Rp.Core.Elements
{
    /// <summary>
    /// Sets of token prefixes that name each segment kind; several prefixes can map to the same
    /// kind.
    /// </summary>
    public abstract class ArcParametersTemplates
    {
        public static readonly string[] ArcPrefixes;
        public static readonly string[] ParabolicPrefixes;
        public static readonly string[] LinePrefixes;
        public static readonly string[] OffsetPrefixes;
        public static readonly string[] EllipticalPrefixes;
        /// <summary>
        /// Filled once in the static constructor; the arrays stay writable, so their contents can
        /// still be changed.
        /// </summary>
        static ArcParametersTemplates()
        {
            ArcPrefixes = new string[]
            {
                wxDc.FxDB.bJku(72610),
                wxDc.FxDB.bJku(72622),
                wxDc.FxDB.bJku(526586),
                wxDc.FxDB.bJku(526598)
            };
            ParabolicPrefixes = new string[]
            {
                wxDc.FxDB.bJku(2594)
            };
            LinePrefixes = new string[]
            {
                wxDc.FxDB.bJku(72554)
            };
            OffsetPrefixes = new string[]
            {
                wxDc.FxDB.bJku(208634),
                wxDc.FxDB.bJku(526612),
            };
            EllipticalPrefixes = new string[]
            {
                wxDc.FxDB.bJku(80206),
                wxDc.FxDB.bJku(526626),
                wxDc.FxDB.bJku(526638)
            };
        }
    }
}
