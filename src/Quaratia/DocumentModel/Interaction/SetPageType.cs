namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Which page a set-repeater-page action shows: the page given by a value, the previous, the
    /// next or the last page. The order is the order of the editor's list (index 0 is Value).
    /// </summary>
    public enum SetPageType
    {
        Value,
        Previous,
        Next,
        Last
    }
}
