namespace Glf
{
    /// <summary>A stored object shown under a name (a page, a view, a sub-package record).</summary>
    public interface old
    {
        string Name { get; }
    }
}
