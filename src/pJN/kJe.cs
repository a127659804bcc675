namespace pJN
{
    /// <summary>
    /// Build B's mark of a document panel or tree node (implemented beside RJr.VJy). No caller
    /// reaches a member through it.
    /// </summary>
    public interface kJe
    {
    }
}
