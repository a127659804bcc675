// Stand-in for the outside library Wintellect.PowerCollections (no package registry here serves
// it), written from its callers in this project: the documentation settings keep page note ids by
// content index in it and read the keys back in ascending order.
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    /// <summary>
    /// A dictionary whose keys come out in ascending order.
    /// </summary>
    public class OrderedDictionary<TKey, TValue>
    {
        private readonly SortedDictionary<TKey, TValue> items = new SortedDictionary<TKey, TValue>(Comparer<TKey>.Default);

        /// <summary>The keys in ascending order.</summary>
        public ICollection<TKey> Keys => items.Keys;

        /// <summary>Reading a key that is not there throws KeyNotFoundException; setting adds or replaces.</summary>
        public TValue this[TKey key]
        {
            get => items[key];
            set => items[key] = value;
        }
    }
}
