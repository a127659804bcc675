namespace g7n
{
    /// <summary>
    /// Addresses and names P7f uses to fetch shared libraries from the server. The values are the
    /// build's hidden strings, taken from the places that use the same value: CGx.YGs tests the same
    /// remote-address prefix, and build B's twin (Abw.NbW) passes its action and section at the
    /// matching positions of the same request.
    /// </summary>
    public static class LibraryDownloader
    {
        /// <summary>
        /// Prefix of library sources that are downloaded instead of read from disk (the prefix CGx.YGs
        /// watches with its remote watcher).
        /// </summary>
        public static readonly string remoteFileURL = wxDc.FxDB.bJku(50864);

        /// <summary>
        /// API action that yields the download address, prototype id and name of a shared library.
        /// </summary>
        public static readonly string tpNoPermissionStorageLib = wxDc.FxDB.bJku(51060);

        /// <summary>
        /// Section of the API path that the action above belongs to.
        /// </summary>
        public static readonly string tokenName = wxDc.FxDB.bJku(51110);
    }
}
