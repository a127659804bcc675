namespace Quaratia.DocumentModel.Edit
{
    /// <summary>What a ruler guide edit does to its guides.</summary>
    public enum RulerGuideEditType
    {
        Add,
        Remove,
        Move,
        Lock,
        UnLock
    }
}
