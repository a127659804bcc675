namespace Quaratia.Client.Dialogs.Aml.Interactions.RepeatersAndDataSets
{
    /// <summary>
    /// Sort order of a repeater sort; the values are the positions in the sort-order combo
    /// (Ascending 0, Descending 1, then the two toggle orders).
    /// </summary>
    public enum SortOrder
    {
        Ascending,
        Descending,
        ToggleAsc,
        ToggleDesc
    }
}
