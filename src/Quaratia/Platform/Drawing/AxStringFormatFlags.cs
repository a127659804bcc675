namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// Text layout flags (the values of System.Drawing.StringFormatFlags); None lays text out plainly.
    /// </summary>
    [System.Flags]
    public enum AxStringFormatFlags
    {
        None = 0
    }
}
