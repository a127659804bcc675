namespace Quaratia.Constants
{
    /// <summary>
    /// Reads a BoolOverride as a plain yes/no and back. StyleProperties.PropertyKeyExtensions
    /// holds the same conversions for the code in that namespace.
    /// </summary>
    public static class BoolOverrideExtensions
    {
        /// <summary>
        /// Only TRUE counts; FALSE and IGNORE are both false.
        /// </summary>
        public static bool True(this BoolOverride value)
        {
            return value == BoolOverride.TRUE;
        }

        /// <summary>
        /// Never yields IGNORE: a plain bool always overrides.
        /// </summary>
        public static BoolOverride ToBoolOverride(this bool value)
        {
            return value ? BoolOverride.TRUE : BoolOverride.FALSE;
        }
    }
}
