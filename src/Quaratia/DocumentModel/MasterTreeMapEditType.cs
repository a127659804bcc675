namespace Quaratia.DocumentModel
{
    /// <summary>
    /// Kinds of edit to a master in the masters tree. The builds name the change of a master's
    /// mode differently (creators pass SetMode, the edits test the other names): one value.
    /// </summary>
    public enum MasterTreeMapEditType
    {
        Normal,
        SetMode = Normal,
        UpdateMasterMode = Normal,
        Convert = Normal
    }
}
