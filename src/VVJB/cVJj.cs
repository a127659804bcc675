using System.Collections.Generic;

namespace VVJB
{
    /// <summary>
    /// Build A's dictionary: a plain hash map. Reading a missing key through the indexer throws,
    /// as with Dictionary. Build B's twin is hdO.ydF.
    /// </summary>
    public class cVJj<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public cVJj()
        {
        }

        /// <summary>Compares the keys with the given comparer.</summary>
        public cVJj(IEqualityComparer<TKey> comparer) : base(comparer)
        {
        }
    }
}
