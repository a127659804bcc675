namespace Quaratia
{
    /// <summary>
    /// File name endings of the library manager (g7n.P7f, build C): the library file extension
    /// (P7f names downloaded libraries "... .rplib" and ships "Default.rplib") and the extension of a
    /// cached library's info file, which P7f lists and watches as "*.json" in its cache folder.
    /// </summary>
    public static class Define
    {
        /// <summary>The extension of a library file, with its dot.</summary>
        public static readonly string CustomLibExtensionName = ".rplib";

        /// <summary>
        /// The extension added to a cached library's file name to give its info file, with its dot.
        /// </summary>
        public static readonly string strFPCachedFileInfoExt = ".json";
    }
}
