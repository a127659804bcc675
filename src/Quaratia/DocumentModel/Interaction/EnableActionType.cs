namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// What an enable/disable action does to its widgets. The name is written to the file.
    /// </summary>
    public enum EnableActionType
    {
        Enable,
        Disable,
        Toggle
    }
}
