namespace oP8
{
    /// <summary>
    /// Build C's pair type, whose callers read ValueTypes.ValuePair; it holds the namespace oP8
    /// that first-commit files name in their using lines.
    /// </summary>
    public struct sPq<T1, T2>
    {
    }
}
