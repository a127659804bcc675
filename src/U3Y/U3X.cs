using System.Collections;
using System.Collections.Generic;

namespace U3Y
{
    /// <summary>
    /// Most-recently-used list: the newest item comes first, each item is held once, and items
    /// beyond the capacity fall off the end.
    /// </summary>
    public class U3X<T> : IEnumerable<T>
    {
        private readonly List<T> items = new List<T>();
        private readonly int capacity;
        private readonly IEqualityComparer<T> comparer;

        public U3X(int capacity, IEqualityComparer<T> comparer = null)
        {
            this.capacity = capacity;
            this.comparer = comparer ?? EqualityComparer<T>.Default;
        }

        /// <summary>Puts item first; an item already held is moved to the front.</summary>
        public void Add(T item)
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
        }

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
