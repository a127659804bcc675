namespace Quaratia.Platform.WindowlessControls
{
    /// <summary>
    /// How the values of a list column are compared when it is sorted.
    /// </summary>
    public enum SortTypes
    {
        Text,
        Number,
        DateAsString
    }
}
