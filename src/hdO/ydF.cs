using System.Collections.Generic;

namespace hdO
{
    /// <summary>
    /// Build B's dictionary: a hash map whose indexer reads a missing key as default(TValue), as
    /// B's MultiMaps.MultiValueDictionary expects (it null-checks map[key] before adding).
    /// </summary>
    public class ydF<TKey, TValue> : Dictionary<TKey, TValue>
    {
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
