namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Which items an add-items action adds to a data set: this item, all items, or the items
    /// that match a rule.
    /// </summary>
    public enum AddItemType
    {
        This,
        All,
        Rule
    }
}
