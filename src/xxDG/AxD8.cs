namespace xxDG
{
    /// <summary>
    /// Splits the packed values of window messages (build C).
    /// </summary>
    public static class AxD8
    {
        /// <summary>
        /// The signed high word and the signed low word of a message parameter, such as the y and
        /// x of a point in lParam.
        /// </summary>
        public static void RJiB(nint value, out int high, out int low)
        {
            high = (short) ((long) value >> 16);
            low = (short) (long) value;
        }

        /// <summary>
        /// The low 32 bits of a pointer-sized value, such as a window long read on a 64-bit system.
        /// </summary>
        public static int sJit(nint value)
        {
            return unchecked((int) (long) value);
        }
    }
}
