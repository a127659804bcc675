namespace AXq
{
    /// <summary>
    /// A tool box pane of the main window (v7S.s7M implements it): the client lists its panes, the
    /// layout shows them by key and the pane menu lists them by name.
    /// </summary>
    public interface IX7
    {
        /// <summary>
        /// Where the pane belongs; the pane menu lists only panes of the contexts it accepts.
        /// </summary>
        Quaratia.Platform.ToolBoxContext FCMQ();

        /// <summary>
        /// The pane's key, which the layout entries are looked up by.
        /// </summary>
        string UCMM();

        /// <summary>
        /// The pane's display name.
        /// </summary>
        string kCPG();

        /// <summary>
        /// The text of the pane's menu entry.
        /// </summary>
        string DCDL();
    }
}
