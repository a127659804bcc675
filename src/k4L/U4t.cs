namespace k4L
{
    /// <summary>A publish panel: tells which kind of publish it sets up.</summary>
    public interface U4t
    {
        Quaratia.Platform.WindowlessControls.PublishType PublishType { get; }
    }
}
