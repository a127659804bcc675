/*
 * Keeps an editable list alongside a dictionary that maps each item to the index it was stored at,
 * and reports additions and removals through weak events that are created on first subscription.
 * Add, Insert, Remove, RemoveAt and the indexer setter all go through Insert and RemoveAt, which
 * update both stores and raise ItemAdded or ItemRemoved with the index and the item. Clear, Move,
 * Reset and Sort change the storage directly and raise no events. Contains and CachedIndexOf read
 * the dictionary, while the other lookups read the list.
 */
using System;
using System.Collections.Generic;
using global::Events;

namespace eXO
{
    public class XXt<T> : IList<T>, IDisposable
    {
        readonly List<T> items;
        /// <summary>
        /// Maps an item to the index given when it was last inserted or reset; a duplicate item
        /// keeps only the latest index.
        /// </summary>
        readonly Dictionary<T, int> indexMap;

        global::Events.WeakEvent<global::Events.IndexedValueEventArgs<T>> itemAddedHandlers;
        global::Events.WeakEvent<global::Events.IndexedValueEventArgs<T>> itemRemovedHandlers;

        public XXt ()
        {
            items = new List<T> ();
            indexMap = new Dictionary<T, int> ();
        }
        /// <summary>
        /// Goes through the virtual Add, so overrides run for each item, but no handler can be
        /// subscribed yet, so no event is raised.
        /// </summary>
        public XXt (IEnumerable<T> items) {
            this.items = new List<T> ();
            indexMap = new Dictionary<T, int> ();
            foreach (var item in items)
                Add (item);
        }

        public event EventHandler<global::Events.IndexedValueEventArgs<T>> ItemAdded {
            add {
                // The handler store is created on the first subscription, so the raise methods
                // below return early until then.
                if (itemAddedHandlers == null)
                    itemAddedHandlers = new global::Events.WeakEvent<global::Events.IndexedValueEventArgs<T>> ();
                itemAddedHandlers.Add (value, true);
            }
            remove {
                if (itemAddedHandlers == null)
                    return;
                itemAddedHandlers.Remove (value);
            }
        }

        public event EventHandler<global::Events.IndexedValueEventArgs<T>> ItemRemoved {
            add {
                if (itemRemovedHandlers == null)
                    itemRemovedHandlers = new global::Events.WeakEvent<global::Events.IndexedValueEventArgs<T>> ();
                itemRemovedHandlers.Add (value, true);
            }
            remove {
                if (itemRemovedHandlers == null)
                    return;
                itemRemovedHandlers.Remove (value);
            }
        }

        void OnItemAdded (int index, T item) {
            if (itemAddedHandlers == null)
                return;
            itemAddedHandlers.Raise (this, new global::Events.IndexedValueEventArgs<T> (index, item));
        }

        void OnItemRemoved (int index, T item) {
            if (itemRemovedHandlers == null)
                return;
            itemRemovedHandlers.Raise (this, new global::Events.IndexedValueEventArgs<T> (index, item));
        }

        public virtual void Dispose () {
            // Disposes each IDisposable that Wgh.zgc.ATu5 yields for this instance.
            foreach (var item in Wgh.zgc.ATu5<IDisposable> (this))
                item.Dispose ();
            GC.SuppressFinalize (this);
        }

        #region IList
        public void Clear () {
            indexMap.Clear ();
            items.Clear ();
        }

        /// <summary>
        /// Answers from the dictionary, not by scanning the list.
        /// </summary>
        public virtual bool Contains (T item) {
            return indexMap.ContainsKey (item);
        }

        public void CopyTo (T[] array, int arrayIndex) {
            items.CopyTo (array, arrayIndex);
        }

        public bool Remove (T item) {
            int index = IndexOf (item);
            if (index < 0)
                return false;
            RemoveAt (index);
            return true;
        }

        public int Count { get { return items.Count; } }
        public bool IsReadOnly { get { return false; } }

        public int IndexOf (T item) {
            return items.IndexOf (item);
        }

        public int CachedIndexOf (T item) {
            // Throws KeyNotFoundException for an item that is not a key in the dictionary.
            return indexMap [item];
        }

        public virtual void Add (T item) {
            Insert (items.Count, item);
        }

        public virtual void Insert (int index, T item) {
            items.Insert (index, item);
            indexMap[item] = index;
            OnItemAdded (index, item);
        }

        public void RemoveAt (int index) {
            // The item is read before removal so that the dictionary key can be dropped and the
            // event can carry it.
            T item = this [index];
            indexMap.Remove (item);
            items.RemoveAt (index);
            OnItemRemoved (index, item);
        }

        public T this [int index] {
            get { return items [index]; }
            set {
                // The null test on the stored item avoids calling Equals on null. Only an unequal
                // value causes a RemoveAt and Insert at the same index, raising ItemRemoved and
                // then ItemAdded.
                if (items [index] == null ? value != null : !items [index].Equals (value)) {
                    RemoveAt (index);
                    Insert (index, value);
                }
            }
        }
        #endregion

        public void Move (int oldIndex, int newIndex) {
            if (oldIndex == newIndex)
                return;
            T item = items [oldIndex];
            items.RemoveAt (oldIndex);
            // Count is already one smaller here, so clamping to it keeps the insert valid. With
            // three items, Move(0, 5) clamps to 2 and the item goes last.
            items.Insert (global::Shared.Numerics.NumberExtensions.Clamp (newIndex, 0, Count), item);
        }

        public void Reset (IEnumerable<T> items) {
            this.items.Clear ();
            indexMap.Clear ();
            int index = 0;
            foreach (var item in items) {
                this.items.Add (item);
                // With the input a, b, a, the key a ends at index 2.
                indexMap [item] = index++;
            }
        }

        public void Sort (IComparer<T> comparer) {
            // Only the list is reordered.
            items.Sort (comparer);
        }

        public IEnumerator<T> GetEnumerator () {
            foreach (var item in items)
                yield return item;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
        {
            return GetEnumerator ();
        }
    }
}
