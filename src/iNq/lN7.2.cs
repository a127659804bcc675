namespace iNq
{
    public static partial class lN7
    {
        /// <summary>
        /// The obfuscator's per-class state slot, which IsStateMissing tests; a stand-in that is
        /// not the program's logic and is never set.
        /// </summary>
        private static object dy3n;
    }
}
