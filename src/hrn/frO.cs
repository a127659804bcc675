using System.Collections;
using System.Collections.Generic;

namespace hrn
{
    /// <summary>
    /// Ordered list of distinct items kept in the order the user gives (build C): added items go
    /// last, an item added again moves to the end, and Move reorders (the readable
    /// Quaratia.Collections.RecentItemsList, build A's OrderedSets.OrderedSet). The capacity only
    /// sizes the list.
    /// </summary>
    public class frO<T> : ICollection<T>
    {
        private readonly List<T> items;

        public frO()
        {
            items = new List<T>();
        }

        public frO(int capacity)
        {
            items = new List<T>(capacity);
        }

        public int Count => items.Count;

        public bool IsReadOnly => false;

        public T this[int index] => items[index];

        public void Add(T item)
        {
            if (items.Contains(item))
            {
                items.Remove(item);
            }
            items.Add(item);
        }

        public bool Remove(T item) => items.Remove(item);

        public bool Contains(T item) => items.Contains(item);

        public void Clear() => items.Clear();

        public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);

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
