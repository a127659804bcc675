namespace Quaratia.DocumentModel.Edit
{
    /// <summary>Whether an objects edit adds objects, deletes them or adds an annotation.</summary>
    public enum DiagramEditAction
    {
        Add,
        Delete,
        AddAnnotation
    }
}
