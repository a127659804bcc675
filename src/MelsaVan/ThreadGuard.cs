namespace MelsaVan
{
    /// <summary>
    /// The readable team panels' name for the argument-less call at the top of their constructors
    /// (TeamPanelBase, TeamFileSelectPanel, TeamProjectReadyPanel, GetTeamProjectPage). Build C's
    /// constructors make the obfuscator's hook VxDz.txDm.oWct5B() there (C's callers knew
    /// TeamPanelBase as jRA.qRH), so this forwards to that
    /// stand-in: it is not the program's logic and does nothing.
    /// </summary>
    public static class ThreadGuard
    {
        public static void EnsureMainThread()
        {
            VxDz.txDm.oWct5B();
        }
    }
}
