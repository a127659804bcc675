namespace Brbv
{
    /// <summary>
    /// A canvas state saved by Save and handed back to MF5f to restore it; each canvas keeps its
    /// own implementation.
    /// </summary>
    public interface Jrbh
    {
    }
}
