namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// How a repeater sort compares the values of its column. Invalid stands for a stored name
    /// that matches none of the others.
    /// </summary>
    public enum SortType
    {
        String,
        Int,
        Date1,
        Date2,
        StringCaseSensitive,
        AlphaNumeric,
        Invalid
    }
}
