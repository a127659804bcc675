namespace HVnm
{
    /// <summary>
    /// Build A's tool box of a client window: the client keeps these in its document collection
    /// and the tool box host shows, hides and lays them out. Build B marks the same items with the
    /// empty BJx.qJb.
    /// </summary>
    public interface dVnd
    {
        /// <summary>The context the tool box belongs to.</summary>
        Quaratia.Platform.ToolBoxContext wL0e();
    }
}
