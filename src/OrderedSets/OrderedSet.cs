/*
 * Holds items without repeats in a list whose order can be changed. Adding an item that is already
 * present moves it to the end, and Move shifts an item from one index to another. Add, Contains
 * and Remove each scan the list, so their cost grows with Count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using eVaz;

namespace OrderedSets
{
    public class OrderedSet<T> : ICollection<T>
    {
        readonly List<T> items;

        public OrderedSet()
        {
            items = new List<T>();
        }

        public OrderedSet(int capacity)
        {
            items = new List<T>(capacity);
        }

        public OrderedSet(IEnumerable<T> items)
            : this()
        {
            // Items pass through mVap.hVCN and go straight into the list, skipping the check that
            // Add performs.
            this.items.AddRange(mVap.hVCN(items));
        }

        public int Count
        {
            get { return items.Count; }
        }
        public bool IsReadOnly
        {
            get { return false; }
        }
        public void Add(T item)
        {
            // Re-adding an item moves it to the end. With a,b,c, calling Add(a) gives b,c,a.
            if (items.Contains(item)) items.Remove(item);
            items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public bool Remove(T item)
        {
            return items.Remove(item);
        }

        public void Move(int currentIndex, int newIndex)
        {
            // Removing first shifts later items down, so newIndex counts positions after the
            // removal. With a,b,c, calling Move(0,2) gives b,c,a.
            T item = items[currentIndex];
            items.RemoveAt(currentIndex);
            items.Insert(newIndex, item);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
