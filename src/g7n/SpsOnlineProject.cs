namespace g7n
{
    /// <summary>
    /// Request field names of online projects (the hidden string build B's twin Abw.NbW sends at the
    /// same position of the same request).
    /// </summary>
    public static class SpsOnlineProject
    {
        /// <summary>
        /// Field that carries the shortcut's project type as its integer value.
        /// </summary>
        public static readonly string strShortcutType = wxDc.FxDB.bJku(51028);
    }
}
