// Stand-in for the outside library Wintellect.PowerCollections (no package registry here serves
// it), written from its callers in this project: sets of item ids that drop duplicates and answer
// Contains.
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    /// <summary>
    /// A set kept in the natural sort order of its items; each item is held once.
    /// </summary>
    public class OrderedSet<T>
    {
        private readonly SortedSet<T> items;

        public OrderedSet()
        {
            items = new SortedSet<T>(Comparer<T>.Default);
        }

        /// <summary>Copies the items; repeated items are kept once.</summary>
        public OrderedSet(IEnumerable<T> collection)
        {
            items = new SortedSet<T>(collection, Comparer<T>.Default);
        }

        public bool Contains(T item) => items.Contains(item);
    }
}
