// Stand-in for the outside library Wintellect.PowerCollections (no package registry here serves
// it), written from its callers in this project: the gradient fills keep their stops in it sorted
// by position, and FindPathGrid uses it as a priority queue (Add, Count, RemoveFirst).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    /// <summary>
    /// A sorted collection that keeps duplicates. Items that compare equal stay in the order they
    /// were added, so a new item goes after every item equal to it.
    /// </summary>
    public class OrderedBag<T> : IEnumerable<T>
    {
        private readonly List<T> items = new List<T>();
        private readonly Comparison<T> comparison;

        public OrderedBag(Comparison<T> comparison)
        {
            if (comparison == null)
                throw new ArgumentNullException(nameof(comparison));
            this.comparison = comparison;
        }

        public int Count => items.Count;

        /// <summary>The item at this place in sorted order; index 0 is the smallest.</summary>
        public T this[int index] => items[index];

        public void Add(T item)
        {
            items.Insert(UpperBound(item), item);
        }

        public void AddMany(IEnumerable<T> collection)
        {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));
            // Copied first, so that adding a bag to itself does not change it while it is read.
            foreach (T item in new List<T>(collection))
                Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        /// <summary>Removes and returns the smallest item; throws when the bag is empty.</summary>
        public T RemoveFirst()
        {
            if (items.Count == 0)
                throw new InvalidOperationException("The collection is empty.");
            T first = items[0];
            items.RemoveAt(0);
            return first;
        }

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>The first index whose item sorts after the given one.</summary>
        private int UpperBound(T item)
        {
            int low = 0, high = items.Count;
            while (low < high)
            {
                int mid = low + (high - low) / 2;
                if (comparison(items[mid], item) <= 0)
                    low = mid + 1;
                else
                    high = mid;
            }
            return low;
        }
    }
}
