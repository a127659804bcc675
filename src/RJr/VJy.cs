namespace RJr
{
    /// <summary>
    /// Build B's mark of a view that edits document content (a rich-text editor, a document
    /// panel, a tree node). No caller reaches a member through it; the implementers are told
    /// apart by it alone.
    /// </summary>
    public interface VJy
    {
    }
}
