namespace Quaratia.Platform
{
    /// <summary>
    /// The ToolBox can change its behavior depending on the context ie.
    /// The same widget may have a different toolbox entry on the widget's page and another page.
    /// </summary>
    public enum ToolBoxContext
    {
        /// <summary>
        /// A widget's entry can differ by context, so lookups must pass one of these.
        /// </summary>
        InterfaceControl,
        WorkspaceControl,
        WorkspaceDrilldown,
        ObjectDrilldown,
        AppToolbar,
        IconToolbar
    }
}
