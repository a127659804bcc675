/*
 * Keeps a set of distinct items whose order is the key order of an internal dictionary, with the
 * byte values unused. Adding an item that is already present neither duplicates it nor moves it.
 * Sort rebuilds the dictionary by re-inserting the keys in sorted order, and the position indexer
 * walks that same key order.
 */
using System;
using System.Collections.Generic;
using Quaratia.Linq;

namespace Quaratia.Collections
{
    public class OrderedSet<T> : ICollection<T>
    {
        private readonly Dictionary<T, byte> items;

        public OrderedSet()
        {
            items = new Dictionary<T, byte>();
        }

        public OrderedSet(int capacity)
        {
            items = new Dictionary<T, byte>(capacity);
        }

        public OrderedSet(IEnumerable<T> items) : this()
        {
            foreach (var item in items)
            {
                // Duplicates in the input collapse into one entry.
                this.items[item] = 0;
            }
        }

        public OrderedSet(params T[] items) : this((IEnumerable<T>)items) {}

        /// <summary>
        /// Wraps the given dictionary without copying it; Copy passes in a fresh copy so the two
        /// sets do not share storage.
        /// </summary>
        private OrderedSet(Dictionary<T, byte> items)
        {
            this.items = items;
        }

        public OrderedSet<T> Copy()
        {
            return new OrderedSet<T>(new Dictionary<T, byte>(items));
        }

        public void Add(T item)
        {
            // Overwriting the value of an existing key leaves Count unchanged, and a null item
            // throws ArgumentNullException.
            items[item] = 0;
        }

        public void Add(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        public void CopyTo(T[] array, int index)
        {
            items.Keys.CopyTo(array, index);
        }
        
        public bool Remove(T item)
        {
            return items.Remove(item);
        }

        public void Remove(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Remove(item);
            }
        }

        public void Clear()
        {
            items.Clear();
        }

        public int Count => items.Count;
        public bool IsReadOnly => false;

        public T this[int index]
        {
            get
            {
                // ElementAt walks the keys from the start, so each lookup costs time in proportion
                // to the index, and an index outside 0 to Count-1 throws.
                var item = System.Linq.Enumerable.ElementAt(items, index);
                return item.Key;
            }
        }

        public bool Contains(T item)
        {
            return items.ContainsKey(item);
        }

        public IEnumerable<T> Intersection(IEnumerable<T> other)
        {
            // The result follows the order of other, and repeats of an item in other are kept.
            return other.Where(IsContained);
        }

        public IEnumerable<T> Except(IEnumerable<T> other)
        {
            return this.Where(item => !other.Contains(item));
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (var key in items.Keys)
            {
                yield return key;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Sort()
        {
            var sorted = new List<T>(items.Keys);
            // Uses the default comparer for T, so the sort throws if T is not comparable.
            sorted.Sort();

            items.Clear();
            foreach (var item in sorted)
            {
                items[item] = 0;
            }
        }

        public override string ToString()
        {
            var type = GetType();
            return type.Name + "{" + FHt.jHD.F21b(this, false);
        }

        private bool IsContained(T item)
        {
            return Contains(item);
        }
    }
}
