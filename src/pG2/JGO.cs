using System.Collections;
using System.Collections.Generic;

namespace pG2
{
    /// <summary>
    /// Ordered list that the user arranges (favourite fills, annotation groups): new items go to
    /// the end, items can be moved, and past the capacity the oldest item at the front falls off.
    /// </summary>
    public class JGO<T> : IEnumerable<T>
    {
        private readonly List<T> items = new List<T>();
        private readonly int capacity;

        public JGO() : this(int.MaxValue)
        {
        }

        public JGO(int capacity)
        {
            this.capacity = capacity;
        }

        public void Add(T item)
        {
            items.Add(item);
            if (items.Count > capacity)
            {
                items.RemoveAt(0);
            }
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
