/*
 * Keeps an ordered list of items alongside a dictionary from each item to the position it was
 * given when last inserted or loaded. Add, Insert, RemoveAt and the indexer setter also raise
 * ItemAdded or ItemRemoved events with the position and item. Clear, SetItems, Move and Sort
 * change the list without raising events. Subscriber lists are created only on first subscription.
 */
using System;
using System.Collections.Generic;

namespace TJO
{
    public class IndexedList<T> : IList<T>, IDisposable
    {
        private readonly List<T> items;
        /// <summary>
        /// Written by Insert and SetItems and cleared with the list. For a duplicate item, the
        /// later write wins.
        /// </summary>
        private readonly Dictionary<T, int> indices;
        private WeakEvents.WeakEvent<KJL.UJD<T>> itemAddedHandlers;
        private WeakEvents.WeakEvent<KJL.UJD<T>> itemRemovedHandlers;

        public IndexedList()
        {
            items = new List<T>();
            indices = new Dictionary<T, int>();
        }

        public IndexedList(IEnumerable<T> source)
        {
            items = new List<T>();
            indices = new Dictionary<T, int>();
            foreach (var item in source)
            {
                Add(item);
            }
        }

        public event EventHandler<KJL.UJD<T>> ItemAdded
        {
            add
            {
                if (itemAddedHandlers == null)
                {
                    itemAddedHandlers = new WeakEvents.WeakEvent<KJL.UJD<T>>();
                }
                // The event accessors store handlers in the lazily created WeakEvent instead of a
                // delegate field.
                itemAddedHandlers.Add(value, true);
            }
            remove
            {
                itemAddedHandlers?.Remove(value);
            }
        }

        public event EventHandler<KJL.UJD<T>> ItemRemoved
        {
            add
            {
                if (itemRemovedHandlers == null)
                {
                    itemRemovedHandlers = new WeakEvents.WeakEvent<KJL.UJD<T>>();
                }
                itemRemovedHandlers.Add(value, true);
            }
            remove
            {
                itemRemovedHandlers?.Remove(value);
            }
        }

        private void OnItemAdded(int index, T item)
        {
            itemAddedHandlers?.Raise(this, new KJL.UJD<T>(index, item));
        }

        private void OnItemRemoved(int index, T item)
        {
            itemRemovedHandlers?.Raise(this, new KJL.UJD<T>(index, item));
        }

        public virtual void Dispose()
        {
            // Disposes each IDisposable returned by this call on the list.
            foreach (var item in FHt.jHD.S2Eh<IDisposable>(this))
            {
                item.Dispose();
            }
            GC.SuppressFinalize(this);
        }

        public void Clear()
        {
            items.Clear();
            indices.Clear();
        }

        public virtual bool Contains(T item)
        {
            // Looks up the dictionary, so the result follows the recorded keys rather than a scan
            // of the list.
            return indices.ContainsKey(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            // Uses the list's IndexOf, so only the first matching element is removed.
            var index = IndexOf(item);
            if (index < 0)
            {
                return false;
            }
            RemoveAt(index);
            return true;
        }

        public int Count => items.Count;

        public bool IsReadOnly => false;

        public int IndexOf(T item)
        {
            return items.IndexOf(item);
        }

        public int GetStoredIndex(T item)
        {
            // Returns the index recorded at insertion or in SetItems. It throws
            // KeyNotFoundException when the item was never recorded or has been removed.
            return indices[item];
        }

        public virtual void Add(T item)
        {
            Insert(items.Count, item);
        }

        public virtual void Insert(int index, T item)
        {
            items.Insert(index, item);
            // Stores only the new item's index. Entries for items that follow it are not changed.
            indices[item] = index;
            OnItemAdded(index, item);
        }

        public void RemoveAt(int index)
        {
            // The item is read before removal so the event can report it.
            var item = this[index];
            items.RemoveAt(index);
            indices.Remove(item);
            OnItemRemoved(index, item);
        }

        public T this[int index]
        {
            get => items[index];
            set
            {
                // Replaces only when the value differs. For example, setting [1] = d on [a, b, c]
                // raises ItemRemoved(1, b), then ItemAdded(1, d), giving [a, d, c].
                if (!Equals(items[index], value))
                {
                    RemoveAt(index);
                    Insert(index, value);
                }
            }
        }

        public void Move(int fromIndex, int toIndex)
        {
            if (fromIndex == toIndex)
            {
                return;
            }
            var item = items[fromIndex];
            items.RemoveAt(fromIndex);
            // Clamps against Count after the removal. On a list of 3, moving index 0 to 5 clamps
            // to 2, so the item goes to the end.
            items.Insert(global::MathUtilities.MathExtensions.Clamp(toIndex, 0, Count), item);
        }

        public void SetItems(IEnumerable<T> source)
        {
            items.Clear();
            indices.Clear();
            var index = 0;
            foreach (var item in source)
            {
                items.Add(item);
                // Indices run 0, 1, 2 in source order. No events are raised.
                indices[item] = index++;
            }
        }

        public void Sort(IComparer<T> comparer)
        {
            // Reorders only the list, so recorded indices keep their old values.
            items.Sort(comparer);
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates the underlying list, so changing it during a foreach makes List throw
            // InvalidOperationException.
            foreach (var item in items)
            {
                yield return item;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
