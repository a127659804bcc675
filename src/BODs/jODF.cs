namespace BODs
{
    /// <summary>
    /// Marks a document that keeps shared data blobs alive for the objects that refer to them
    /// (the library document IymE is one). Callers only hold on to it or pass it along; it asks
    /// for no members.
    /// </summary>
    public interface jODF
    {
    }
}
