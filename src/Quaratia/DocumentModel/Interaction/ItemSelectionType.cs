namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Which rows of a data set an action works on: this (the current) row, the selected or
    /// marked rows, rows matching a rule, the row at an index, an explicit list, or all rows.
    /// </summary>
    public enum ItemSelectionType
    {
        This,
        Current,
        Selected,
        Marked,
        Rule,
        RowIndex,
        Explicit,
        All
    }
}
