namespace kNG
{
    using Quaratia.Constants;

    /// <summary>
    /// Event-type test of build C (its readable twin is PiS.EventTypeExtensions.IsBeforeItemLoad).
    /// </summary>
    public static class oN8
    {
        /// <summary>
        /// True only for OnBeforeItemLoad, the repeater's own event that holds its item-load
        /// actions; callers leave it out of the interactions the user sees.
        /// </summary>
        public static bool nTDC(this IxEventType a)
        {
            return a == IxEventType.OnBeforeItemLoad;
        }
    }
}
