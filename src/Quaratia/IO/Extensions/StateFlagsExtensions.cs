/*
 * Extension methods test single bits of a StateFlags value, each masking one flag and reporting
 * whether it is set, so callers can check writer state without bitwise code.
 */
using Quaratia.IO;

namespace Quaratia.IO.Extensions
{
    public static partial class StateFlagsExtensions
    {
        public static bool IsWritingObject(this StateFlags flags)
        {
            // A nonzero result after masking means this bit is set, whatever other flags are
            // combined into the value.
            return (flags & StateFlags.WritingObject) != 0;
        }

        public static bool IsWritingArray(this StateFlags flags)
        {
            return (flags & StateFlags.WritingArray) != 0;
        }

        public static bool IsFirst(this StateFlags flags)
        {
            return (flags & StateFlags.IsFirst) != 0;
        }

        public static bool IsExpectingValue(this StateFlags flags)
        {
            return (flags & StateFlags.ExpectingValue) != 0;
        }

        // Stand-in for the obfuscator's runtime, not the program's logic: atxl is never set.
        private static object atxl;

        internal static bool IsUnset()
        {
            // True only while atxl holds null.
            return atxl == null;
        }
    }
}
