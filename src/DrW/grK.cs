using System.Collections.Generic;

namespace DrW
{
    /// <summary>
    /// One group of a grouping, as the sequence helpers' group-by (Wgh.zgc.STqm) gives it (build
    /// C; build A's twin is sVPy.lVPc): the key the elements share, and the elements, which the
    /// group also enumerates directly.
    /// </summary>
    public interface grK<out TKey, out TValue> : IEnumerable<TValue>
    {
        TKey Key { get; }

        IEnumerable<TValue> Group { get; }
    }
}
