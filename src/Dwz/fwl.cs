namespace Dwz
{
    /// <summary>
    /// Build B's sharing-service client (build C's Ewx.Rws). Only the host part is here so far.
    /// </summary>
    public static class fwl
    {
        /// <summary>
        /// The host the program talks to: the one the debug settings file names (OXk.DebugSettings.Text1,
        /// the twin of build C's a3j.f3C.UTEx and build A's StringSetting1, which Rws.LoadToken and
        /// CloudServiceHttp.InitializeServer read first), else the default host (the value the help
        /// menu of Jb5 tests it against first; build C's Rws.RpToken falls back to the same value).
        /// </summary>
        public static string PYWy()
        {
            return string.IsNullOrEmpty(OXk.DebugSettings.Text1) ? fraD.xraI.qESJ(40388) : OXk.DebugSettings.Text1;
        }
    }
}
