namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Which rows of a data set an action works on: this (the current) row, the marked rows, rows
    /// matching a rule, the rows at given indices, or all rows. Current, Explicit and Selected are
    /// other names of This, Marked and RowIndex, as the evaluator and the update label use them.
    /// </summary>
    public enum ItemSelectionType
    {
        This,
        Current = This,
        Marked,
        Explicit = Marked,
        Rule,
        RowIndex,
        Selected = RowIndex,
        All
    }
}
