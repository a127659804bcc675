namespace tLmW
{
    /// <summary>
    /// Build A's word helpers: the two 16-bit halves of a 32-bit value.
    /// </summary>
    public static class iLm0
    {
        /// <summary>The high word, e.g. 0x00050003 gives 5.</summary>
        public static ushort ELmK(uint value)
        {
            return (ushort)(value >> 16);
        }

        /// <summary>The low word, e.g. 0x00050003 gives 3.</summary>
        public static ushort Low(uint value)
        {
            return (ushort)value;
        }
    }
}
