namespace Dwz
{
    /// <summary>
    /// Build B's sharing-service client (build C's Ewx.Rws). Only the host part is here so far.
    /// </summary>
    public static class fwl
    {
        /// <summary>
        /// The host the program talks to: the default host (the value the help menu of Jb5 tests
        /// it against first; build C's Rws.RpToken falls back to the same value). Build C lets a
        /// debug setting name another host; build B's twin of that setting is not known.
        /// </summary>
        public static string PYWy()
        {
            return fraD.xraI.qESJ(40388);
        }
    }
}
