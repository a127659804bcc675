/*
 * Keeps items in list order alongside itemsById, a lookup keyed by the id that idSelector computes
 * for each item, so an item can be reached by position or by id. Add, Insert, RemoveAt, the
 * indexer setter, Remove and Clear each change both the list and the lookup together. Index reads,
 * IndexOf, CopyTo and enumeration use only the list. ContainsId, GetById and Contains use only the
 * lookup.
 */
using System;
using System.Collections.Generic;
using VVJB;
using LVaf;

namespace KeyedLists
{
    public class KeyedList<T, TId> : IList<T>
    {
        private readonly List<T> items;
        private readonly cVJj<TId, T> itemsById;
        private readonly gVah<T, TId> idSelector;

        public KeyedList(gVah<T, TId> idSelector)
        {
            items = new List<T>();
            itemsById = new cVJj<TId, T>();
            this.idSelector = idSelector;
        }

        public KeyedList(IEnumerable<T> items, gVah<T, TId> idSelector)
            : this(idSelector)
        {
            // Each item goes through Add so that it is also registered by id.
            AddRange(items);
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
                Add(item);
        }

        public bool ContainsId(TId id)
        {
            return itemsById.ContainsKey(id);
        }

        public T GetById(TId id)
        {
            return itemsById[id];
        }

        public int IndexOf(T item)
        {
            return items.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            items.Insert(index, item);
            itemsById.Add(idSelector.Invoke(item), item);
        }

        public void RemoveAt(int index)
        {
            T item = items[index];
            items.RemoveAt(index);
            // The id is recomputed from the removed item, so idSelector must still return the id
            // it gave when the item was added.
            itemsById.Remove(idSelector.Invoke(item));
        }

        public T this[int index]
        {
            get { return items[index]; }
            set
            {
                // The old item's id is removed before the new one is added, so replacing an item
                // with another of the same id goes through.
                itemsById.Remove(idSelector.Invoke(items[index]));
                items[index] = value;
                itemsById.Add(idSelector.Invoke(value), value);
            }
        }

        public void Add(T item)
        {
            items.Add(item);
            itemsById.Add(idSelector.Invoke(item), item);
        }

        public void Clear()
        {
            items.Clear();
            itemsById.Clear();
        }

        public bool Contains(T item)
        {
            // This matches by id, not by equality. An item that differs from the stored one but
            // has the same id counts as contained.
            return itemsById.ContainsKey(idSelector.Invoke(item));
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(T item)
        {
            // Unlike Contains, this finds the item by equality in the list, and its id is dropped
            // only when that search succeeded.
            bool removed = items.Remove(item);
            if (removed)
                itemsById.Remove(idSelector.Invoke(item));
            return removed;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
