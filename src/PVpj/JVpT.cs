namespace PVpj
{
    /// <summary>
    /// Tests on the state of the JSON writers' innermost container.
    /// </summary>
    public static class JVpT
    {
        /// <summary>The container is an object.</summary>
        public static bool sVpb(Quaratia.IO.StateFlags state)
        {
            return (state & Quaratia.IO.StateFlags.WritingObject) != 0;
        }

        /// <summary>A property name was written and its value is still to come.</summary>
        public static bool oVpY(Quaratia.IO.StateFlags state)
        {
            return (state & Quaratia.IO.StateFlags.ExpectingValue) != 0;
        }

        /// <summary>Nothing has been written in the container yet.</summary>
        public static bool kVpB(Quaratia.IO.StateFlags state)
        {
            return (state & Quaratia.IO.StateFlags.IsFirst) != 0;
        }
    }
}
