namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// Kind of an edge of a graph being laid out: part of the spanning tree, sideways, or
    /// pointing backwards (closing a cycle).
    /// </summary>
    public enum EdgeType
    {
        Tree,
        Sideways,
        Backwards
    }
}
