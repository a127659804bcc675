using System.Collections;
using System.Collections.Generic;

namespace pG2
{
    /// <summary>
    /// Ordered list that the user arranges (favourite fills, annotation groups): new items go to
    /// the end, an item added again moves to the end, and items can be moved (the readable
    /// Quaratia.Collections.RecentItemsList, build A's OrderedSets.OrderedSet). The capacity only
    /// sizes the list.
    /// </summary>
    public class JGO<T> : IEnumerable<T>
    {
        private readonly List<T> items;

        public JGO()
        {
            items = new List<T>();
        }

        public JGO(int capacity)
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

        public bool Contains(T item) => items.Contains(item);

        public void Clear() => items.Clear();

        /// <summary>Takes the item at from out and puts it back at index to.</summary>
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
