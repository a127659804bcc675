namespace Wrkl
{
    /// <summary>
    /// Build B's command set of the desktop client (the twin of build C's uxCs.jxTz and build A's
    /// OMn7.VMnk): the menu and toolbar commands and the view toggles. Its members are written in
    /// further parts.
    /// </summary>
    public partial class irkj
    {
        /// <summary>
        /// The command context of the pane that was activated last; whichever pane activates sets it.
        /// </summary>
        public static Quaratia.Platform.CommandContext vcap;
    }
}
