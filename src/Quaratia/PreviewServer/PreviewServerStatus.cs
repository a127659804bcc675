namespace Quaratia.PreviewServer
{
    /// <summary>
    /// State of the preview web server. A new host is Stopped; StopAsync and Stop pass through
    /// Stopping back to Stopped.
    /// </summary>
    public enum PreviewServerStatus
    {
        Stopped,
        Started,
        Stopping
    }
}
