namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// How several filters of a repeater combine: all must match, any may match, an OR group,
    /// or the smart combination.
    /// </summary>
    public enum FilterComboType
    {
        All,
        Any,
        ORGroup,
        Smart
    }
}
