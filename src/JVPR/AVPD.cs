using System.Collections;
using System.Collections.Generic;

namespace JVPR
{
    /// <summary>
    /// Ordered list of distinct items kept in the order the user gives (build A's twin of build
    /// C's hrn.frO): added items go last, an item already held is not added again, and past the
    /// capacity the oldest (first) items are dropped. Move reorders.
    /// </summary>
    public class AVPD<T> : IEnumerable<T>
    {
        private readonly List<T> items = new List<T>();
        private readonly int capacity;

        public AVPD(int capacity)
        {
            this.capacity = capacity;
        }

        public void Add(T item)
        {
            if (items.Contains(item))
            {
                return;
            }
            items.Add(item);
            if (items.Count > capacity)
            {
                items.RemoveRange(0, items.Count - capacity);
            }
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
