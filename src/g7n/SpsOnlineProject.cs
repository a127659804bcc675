namespace g7n
{
    /// <summary>
    /// Request field names of online projects. Build B's twin Abw.NbW sends a hidden string
    /// (50664) whose build C id is not known; as P7f uses the name as a dictionary key, the field's
    /// own name stands in.
    /// </summary>
    public static class SpsOnlineProject
    {
        /// <summary>
        /// Field that carries the shortcut's project type as its integer value.
        /// </summary>
        public static readonly string strShortcutType = nameof(strShortcutType);
    }
}
