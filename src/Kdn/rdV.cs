namespace Kdn
{
    /// <summary>
    /// Build B's pair type, whose callers read ValueTypes.ValuePair; it holds the namespace Kdn
    /// that first-commit files name in their using lines.
    /// </summary>
    public struct rdV<T1, T2>
    {
    }
}
