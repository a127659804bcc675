namespace Quaratia.Client.Operations
{
    /// <summary>
    /// Stage of a publish to the prototype host: the upload, then the server-side generation, then
    /// how it ended.
    /// </summary>
    public enum ValdeRoPublishState
    {
        Uploading,
        Generating,
        Success,
        Failure,
        Canceled
    }
}
