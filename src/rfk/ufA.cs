using Quaratia.IO;

namespace rfk
{
    /// <summary>
    /// Tests on the state flags of a build B JSON writer.
    /// </summary>
    public static class ufA
    {
        /// <summary>True while an object is being written.</summary>
        public static bool Q2i1(StateFlags flags)
        {
            return (flags & StateFlags.WritingObject) != 0;
        }

        /// <summary>True right after a property name, when its value comes next.</summary>
        public static bool r2iR(StateFlags flags)
        {
            return (flags & StateFlags.ExpectingValue) != 0;
        }

        /// <summary>True before the first item of the current object or array.</summary>
        public static bool s2il(StateFlags flags)
        {
            return (flags & StateFlags.IsFirst) != 0;
        }
    }
}
