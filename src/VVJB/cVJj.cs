using System.Collections.Generic;

namespace VVJB
{
    /// <summary>
    /// Build A's dictionary: a hash map whose indexer reads a missing key as default(TValue), as
    /// build B's twin hdO.ydF and the readable sPO.LPv do; build A's MultiMaps.MultiMap null-checks
    /// map[key] before its first add.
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

        /// <summary>
        /// Reading a missing key gives default(TValue) instead of throwing; setting adds or
        /// overwrites.
        /// </summary>
        public new TValue this[TKey key]
        {
            get { TryGetValue(key, out TValue value); return value; }
            set { base[key] = value; }
        }
    }
}
