namespace g7n
{
    /// <summary>
    /// Addresses and names P7f uses to fetch shared libraries from the server. The remote-address
    /// prefix is the one CGx.YGs tests. The action and section of the request (build B's twin
    /// Abw.NbW: 50696, 50746) are hidden strings whose build C ids are not known, so they are unset.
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
        public static readonly string tpNoPermissionStorageLib = null;

        /// <summary>
        /// Section of the API path that the action above belongs to.
        /// </summary>
        public static readonly string tokenName = null;
    }
}
