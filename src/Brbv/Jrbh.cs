namespace Brbv
{
    /// <summary>
    /// A canvas state saved by Save and handed back to MF5f to restore it; each canvas keeps its
    /// own implementation, whose native object identifies the saved state.
    /// </summary>
    public interface Jrbh
    {
        object NativeObject { get; }
    }
}
