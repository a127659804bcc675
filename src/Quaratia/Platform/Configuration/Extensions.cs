namespace Quaratia.Platform.Configuration
{
    /// <summary>
    /// Extensions for various types.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Checks whether a <see cref="Term"/> is a subscription term (annual or monthly).
        /// </summary>
        public static bool IsSubscription(this Term term)
        {
            // Only Annual and Monthly count as subscriptions. Every other Term value returns
            // false, including a number cast to Term that has no named member.
            if (term == Term.Annual)
            {
                return true;
            }

            // Adding a new subscription term needs a change here, or that term will be reported as
            // not a subscription.
            return term == Term.Monthly;
        }
    }
}
