namespace vVa2
{
    /// <summary>
    /// A value that compares itself with another by content (name and property values), as build
    /// A's styles (CO4U.gO41) do; build B's twin is SHI.gH9.
    /// </summary>
    public interface qVaJ
    {
        bool DL7z(qVaJ other);
    }
}
