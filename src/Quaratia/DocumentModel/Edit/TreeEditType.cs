namespace Quaratia.DocumentModel.Edit
{
    /// <summary>What a tree edit does to its nodes.</summary>
    public enum TreeEditType
    {
        AddNode,
        DeleteNode,
        MoveNode,
        RenameNode,
        EditNodeObject
    }
}
