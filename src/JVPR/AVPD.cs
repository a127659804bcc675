using System.Collections;
using System.Collections.Generic;

namespace JVPR
{
    /// <summary>
    /// Ordered list of distinct items kept in the order the user gives (build A's twin of build
    /// C's hrn.frO): added items go last, an item added again moves to the end, and Move reorders
    /// (the readable Quaratia.Collections.RecentItemsList, build A's OrderedSets.OrderedSet). The
    /// capacity only sizes the list.
    /// </summary>
    public class AVPD<T> : IEnumerable<T>
    {
        private readonly List<T> items;

        public AVPD(int capacity)
        {
            items = new List<T>(capacity);
        }

        public void Add(T item)
        {
            if (items.Contains(item))
            {
                items.Remove(item);
            }
            items.Add(item);
        }

        public bool Remove(T item) => items.Remove(item);

        /// <summary>Moves the item at index from to index to; the items between shift by one.</summary>
        public void Move(int from, int to)
        {
            T item = items[from];
            items.RemoveAt(from);
            items.Insert(to, item);
        }

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
