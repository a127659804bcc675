namespace Quaratia.DocumentModel
{
    /// <summary>
    /// Kinds of edit to a master in the masters tree; Normal is the plain edit.
    /// </summary>
    public enum MasterTreeMapEditType
    {
        Normal
    }
}
