using System.Collections;
using System.Collections.Generic;

namespace alF
{
    /// <summary>
    /// Most-recently-used list (build C): the newest item comes first, each item is held once, and
    /// items beyond the capacity fall off the end.
    /// </summary>
    public class Rlk<T> : IEnumerable<T>
    {
        private readonly List<T> items = new List<T>();
        private readonly int capacity;
        private readonly IEqualityComparer<T> comparer;

        public Rlk(int capacity, IEqualityComparer<T> comparer = null)
        {
            this.capacity = capacity;
            this.comparer = comparer ?? EqualityComparer<T>.Default;
        }

        public int Count => items.Count;

        /// <summary>
        /// Puts item first; an item already held is moved to the front. True when it was not held
        /// before.
        /// </summary>
        public bool Add(T item)
        {
            int index = items.FindIndex(x => comparer.Equals(x, item));
            if (index >= 0)
            {
                items.RemoveAt(index);
            }
            items.Insert(0, item);
            if (items.Count > capacity)
            {
                items.RemoveRange(capacity, items.Count - capacity);
            }
            return index < 0;
        }

        public bool Remove(T item)
        {
            int index = items.FindIndex(x => comparer.Equals(x, item));
            if (index < 0)
            {
                return false;
            }
            items.RemoveAt(index);
            return true;
        }

        public bool Contains(T item) => items.Exists(x => comparer.Equals(x, item));

        public void Clear() => items.Clear();

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
