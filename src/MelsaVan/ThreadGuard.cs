namespace MelsaVan
{
    /// <summary>
    /// The readable team panels' name for the argument-less call at the top of their constructors
    /// (TeamPanelBase, TeamFileSelectPanel, TeamProjectReadyPanel, GetTeamProjectPage). Build C's
    /// twin jRA.qRH makes the obfuscator's hook VxDz.txDm.oWct5B() there, so this forwards to that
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
