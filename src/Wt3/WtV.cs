namespace Wt3
{
    /// <summary>
    /// The help service of the platform services (PtI.Ft1.Help); ixjn.Fxjf creates it and
    /// AppRuntime.AppHost.Initialize stores it as AppHost.Workspace. No caller in the tree uses a
    /// member of it yet.
    /// </summary>
    public class WtV
    {
        public WtV()
        {
            VxDz.txDm.oWct5B();
        }
    }
}
