namespace iVn9
{
    /// <summary>
    /// Marks the editor parts (panels, labels, vector shapes) that the diagram editor keeps in its
    /// own lists. Callers only store and compare them; the interface asks for no members.
    /// </summary>
    public interface sVns
    {
    }
}
