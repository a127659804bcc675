using WriterState;
namespace WriterState
{
    public static partial class StateFlagsExtensions
    {
        /// <summary>
        /// Each test masks one flag bit, so several can be true at once; a nonzero result means the
        /// bit is set regardless of other flags.
        /// </summary>
        public static bool IsWritingObject(this Quaratia.IO.StateFlags a) => (a & Quaratia.IO.StateFlags.WritingObject) != 0; //object writer 
        public static bool IsWritingArray(this Quaratia.IO.StateFlags a) => (a & Quaratia.IO.StateFlags.WritingArray) != 0; //array writer
        /// <summary>
        /// True only while the first element is pending.
        /// </summary>
        public static bool IsFirst(this Quaratia.IO.StateFlags a) => (a & Quaratia.IO.StateFlags.IsFirst) != 0; //first element
        public static bool IsExpectingValue(this Quaratia.IO.StateFlags a) => (a & Quaratia.IO.StateFlags.ExpectingValue) != 0; //property writer
        // The obfuscator's instance slot; the program never sets it.
        internal static object CsE9;
        internal static bool IsUnset() => CsE9 == null;
    }
}
