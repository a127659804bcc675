/*
 * Translates a platform line style into the document's line pattern of the same name in one static
 * switch.
 */
namespace Q10
{
    internal abstract class J1e
    {
        /// <summary>
        /// Each of the eight listed styles maps one-to-one to its namesake; any other value yields
        /// RPLinePattern.None rather than throwing, so callers get no signal that a style went
        /// unmapped.
        /// </summary>
        public static Quaratia.Document.RPLinePattern I1W(Quaratia.Platform.LineStyle style)
        {
            switch (style)
            {
                case Quaratia.Platform.LineStyle.Solid:
                    return Quaratia.Document.RPLinePattern.Solid;
                case Quaratia.Platform.LineStyle.LongDash:
                    return Quaratia.Document.RPLinePattern.LongDash;
                case Quaratia.Platform.LineStyle.MediumDash:
                    return Quaratia.Document.RPLinePattern.MediumDash;
                case Quaratia.Platform.LineStyle.ShortDash:
                    return Quaratia.Document.RPLinePattern.ShortDash;
                case Quaratia.Platform.LineStyle.DashDot:
                    return Quaratia.Document.RPLinePattern.DashDot;
                case Quaratia.Platform.LineStyle.DashDotDot:
                    return Quaratia.Document.RPLinePattern.DashDotDot;
                case Quaratia.Platform.LineStyle.LongDashShortDash:
                    return Quaratia.Document.RPLinePattern.LongDashShortDash;
                case Quaratia.Platform.LineStyle.Dot:
                    return Quaratia.Document.RPLinePattern.Dot;
                default:
                    return Quaratia.Document.RPLinePattern.None;
            }
        }
    }
}
