using System.Collections.Generic;

namespace BGc
{
    /// <summary>
    /// Build B's set of T. Adding an item already present does nothing; enumeration follows the
    /// order of the backing dictionary until Sort rebuilds it.
    /// </summary>
    public class IGt<T> : ICollection<T>
    {
        /// <summary>Only the dictionary keys matter; the byte value is always zero.</summary>
        private readonly Dictionary<T, byte> items;

        public IGt()
        {
            items = new Dictionary<T, byte>();
        }

        public IGt(IEnumerable<T> items) : this()
        {
            // Duplicates collapse, since assigning an existing key just overwrites it.
            foreach (var item in items)
                this.items[item] = 0;
        }

        public IGt(params T[] items) : this((IEnumerable<T>)items)
        {
        }

        /// <summary>Takes ownership of the given dictionary without copying.</summary>
        private IGt(Dictionary<T, byte> items)
        {
            this.items = items;
        }

        /// <summary>A copy of this set; the two stay independent.</summary>
        public IGt<T> s2un()
        {
            return new IGt<T>(new Dictionary<T, byte>(this.items));
        }

        public void Add(T item)
        {
            items[item] = 0;
        }

        public void Add(IEnumerable<T> items)
        {
            foreach (var item in items)
                this.Add(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            items.Keys.CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            return items.Remove(item);
        }

        public void Remove(IEnumerable<T> items)
        {
            foreach (var item in items)
                this.Remove(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        public int Count => items.Count;

        /// <summary>The item at index in enumeration order (sorted order after Sort).</summary>
        public T this[int index] => System.Linq.Enumerable.ElementAt(items.Keys, index);

        public bool IsReadOnly => false;

        public bool Contains(T item)
        {
            return items.ContainsKey(item);
        }

        /// <summary>
        /// The items of the other sequence that are in this set; its duplicates and order carry
        /// through.
        /// </summary>
        public IEnumerable<T> Intersection(IEnumerable<T> other)
        {
            foreach (var item in other)
            {
                if (Contains(item))
                    yield return item;
            }
        }

        /// <summary>
        /// The items of this set that are not in the other sequence (which is searched once per
        /// item).
        /// </summary>
        public IEnumerable<T> V2uc(IEnumerable<T> other)
        {
            var comparer = EqualityComparer<T>.Default;
            foreach (var item in this)
            {
                bool found = false;
                foreach (var candidate in other)
                {
                    if (comparer.Equals(candidate, item))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    yield return item;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (var item in this.items.Keys)
                yield return item;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Rebuilds the set in sorted order; the order holds only while nothing is removed later.
        /// </summary>
        public void Sort()
        {
            var sorted = new List<T>(this.items.Keys);
            sorted.Sort();
            this.items.Clear();
            foreach (var item in sorted)
                this.items[item] = 0;
        }
    }
}
