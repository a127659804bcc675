namespace SHI
{
    /// <summary>
    /// A value that compares itself with another by content (name and property values).
    /// </summary>
    public interface gH9
    {
        bool BF6j(gH9 other);
    }
}
