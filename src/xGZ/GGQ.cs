using System.Collections.Generic;

namespace xGZ
{
    /// <summary>
    /// One group of a grouping: its key and its elements, in source order.
    /// </summary>
    public interface GGQ<TKey, TElement> : IEnumerable<TElement>
    {
        TKey Key { get; }

        IEnumerable<TElement> Group { get; }
    }
}
