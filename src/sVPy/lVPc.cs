using System.Collections.Generic;

namespace sVPy
{
    /// <summary>
    /// One group of a grouping (as the sequence helpers' group-by gives): the key the elements
    /// share, and the elements, which the group also enumerates directly.
    /// </summary>
    public interface lVPc<out TKey, out TValue> : IEnumerable<TValue>
    {
        TKey Key { get; }

        IEnumerable<TValue> Group { get; }
    }
}
