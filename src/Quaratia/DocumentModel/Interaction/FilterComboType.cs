namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// How several filters of a repeater combine: any may match, all must match, the smart
    /// combination, or an OR group. The first three keep the numbers the file uses for them
    /// (Any 0, All 1, Smart 2).
    /// </summary>
    public enum FilterComboType
    {
        Any,
        All,
        Smart,
        ORGroup
    }
}
