using System.Collections.Generic;
using Quaratia.Linq;
using System.Linq;

namespace Quaratia.Collections
{
    /// <summary>
    /// This is a list that holds each item once; adding an item puts it at the end of the list.
    /// </summary>
    /// <typeparam name="T">Type of the data</typeparam>
    public class RecentItemsList<T> : ICollection<T>
    {
        /// <summary>
        /// Each item appears at most once; the last position holds the most recently added item.
        /// </summary>
        private readonly List<T> items;

        public RecentItemsList()
        {
            items = new List<T>();
        }

        public RecentItemsList(int capacity)
        {
            items = new List<T>(capacity);
        }
        
        public RecentItemsList(IEnumerable<T> items) : this()
        {
            // Unlike Add, this constructor does not remove duplicates, so the one-item rule holds
            // only for items added later.
            this.items.AddRange(items.ToList());
        }

        public int Count => items.Count;
        public bool IsReadOnly => false;

        #region Methods to replicate the interface of a collection.
        
        /// <summary>
        /// This method adds an item at the end of the list. If the item is already present it is moved to the end.
        /// </summary>
        /// <param name="item">The item to add.</param>
        public void Add(T item)
        {
            // Contains and Remove each scan the list, so Add takes time proportional to Count.
            if (items.Contains(item))
            {
                items.Remove(item);
            }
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

        public void CopyTo(T[] array, int index)
        {
            items.CopyTo(array, index);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public bool Remove(T item)
        {
            return items.Remove(item);
        }

        /// <summary>
        /// newIndex counts positions after the item has been removed; for example moving from 0 to
        /// 2 in a list of three puts the item last.
        /// </summary>
        public void Move(int currentIndex, int newIndex)
        {
            var item = items[currentIndex];
            items.RemoveAt(currentIndex);
            items.Insert(newIndex, item);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion
    }
}
