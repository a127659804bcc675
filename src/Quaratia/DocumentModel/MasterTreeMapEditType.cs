namespace Quaratia.DocumentModel
{
    /// <summary>
    /// Kinds of edit to a master in the masters tree: a plain edit, setting or updating its master
    /// mode, or converting it.
    /// </summary>
    public enum MasterTreeMapEditType
    {
        Normal,
        SetMode,
        UpdateMasterMode,
        Convert
    }
}
