namespace MV8j
{
    /// <summary>
    /// Build A's pair type, whose callers read ValueTypes.ValuePair; it holds the namespace MV8j
    /// that first-commit files name in their using lines.
    /// </summary>
    public struct aV89<T1, T2>
    {
    }
}
