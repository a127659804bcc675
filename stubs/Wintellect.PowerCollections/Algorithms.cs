// Stand-in for the outside library Wintellect.PowerCollections (no package registry here serves
// it), written from its callers in this project (FHt/jHD.cs): a stable in-place sort and removal
// of the items that match a predicate.
using System;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    public static class Algorithms
    {
        /// <summary>
        /// Sorts the list in place; items that compare equal keep their relative order.
        /// </summary>
        public static void StableSortInPlace<T>(IList<T> list, IComparer<T> comparer)
        {
            if (list == null)
                throw new ArgumentNullException(nameof(list));
            if (comparer == null)
                throw new ArgumentNullException(nameof(comparer));
            // Insertion sort by binary search: a moved item goes after every equal item before it,
            // which keeps the sort stable.
            for (int i = 1; i < list.Count; i++)
            {
                T item = list[i];
                int low = 0, high = i;
                while (low < high)
                {
                    int mid = low + (high - low) / 2;
                    if (comparer.Compare(list[mid], item) <= 0)
                        low = mid + 1;
                    else
                        high = mid;
                }
                for (int j = i; j > low; j--)
                    list[j] = list[j - 1];
                list[low] = item;
            }
        }

        /// <summary>
        /// Removes every item that matches the predicate, keeping the order of the others, and
        /// returns the removed items in their former order.
        /// </summary>
        public static ICollection<T> RemoveWhere<T>(ICollection<T> collection, Predicate<T> predicate)
        {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));
            if (predicate == null)
                throw new ArgumentNullException(nameof(predicate));
            List<T> removed = new List<T>();
            if (collection is IList<T> list)
            {
                // Compacts the kept items towards the front, then cuts off the tail.
                int kept = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    T item = list[i];
                    if (predicate(item))
                    {
                        removed.Add(item);
                    }
                    else
                    {
                        if (kept != i)
                            list[kept] = item;
                        kept++;
                    }
                }
                for (int i = list.Count - 1; i >= kept; i--)
                    list.RemoveAt(i);
            }
            else
            {
                foreach (T item in collection)
                {
                    if (predicate(item))
                        removed.Add(item);
                }
                foreach (T item in removed)
                    collection.Remove(item);
            }
            return removed;
        }
    }
}
