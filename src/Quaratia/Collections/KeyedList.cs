/*
 * Keeps items in a list for ordered, index-based access and also stores each one in a dictionary
 * under the key given by the selector, so lookups by key don't scan the list. Every method that
 * changes the contents updates both stores together. Keys must be unique, since the dictionary's
 * Add throws on a repeated key.
 */
using System;
using System.Collections.Generic;

namespace Quaratia.Collections
{
    public class KeyedList<TItem, TKey> : IList<TItem>
    {
        private readonly List<TItem> items;
        private readonly Dictionary<TKey, TItem> itemsByKey;
        /// <summary>
        /// Called whenever an item enters or leaves. It must give the same key for an item every
        /// time, or the removal steps will miss that item's dictionary entry.
        /// </summary>
        private readonly Func<TItem, TKey> keySelector;

        public KeyedList(Func<TItem, TKey> keySelector)
        {
            items = new List<TItem>();
            itemsByKey = new Dictionary<TKey, TItem>();
            this.keySelector = keySelector;
        }

        public KeyedList(IEnumerable<TItem> items, Func<TItem, TKey> keySelector) : this(keySelector)
        {
            // Goes through Add, so a repeated key in the input throws the dictionary's
            // ArgumentException.
            AddRange(items);
        }

        public void AddRange(IEnumerable<TItem> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        public bool ContainsKey(TKey key)
        {
            return itemsByKey.ContainsKey(key);
        }

        public TItem GetForKey(TKey key)
        {
            // Throws KeyNotFoundException when the key is absent, so check with ContainsKey first.
            return itemsByKey[key];
        }

        public int IndexOf(TItem item)
        {
            // Searches the list by item equality, not by key.
            return items.IndexOf(item);
        }

        public void Insert(int index, TItem item)
        {
            items.Insert(index, item);
            itemsByKey.Add(keySelector(item), item);
        }

        public void RemoveAt(int index)
        {
            var item = items[index];
            items.RemoveAt(index);
            itemsByKey.Remove(keySelector(item));
        }

        public TItem this[int index]
        {
            get => items[index];
            set
            {
                // The old item's key is dropped first, so replacing an item with another of the
                // same key does not collide in the dictionary.
                itemsByKey.Remove(keySelector(items[index]));
                items[index] = value;
                itemsByKey.Add(keySelector(value), value);
            }
        }

        public void Add(TItem item)
        {
            items.Add(item);
            itemsByKey.Add(keySelector(item), item);
        }

        public void Clear()
        {
            items.Clear();
            itemsByKey.Clear();
        }

        public bool Contains(TItem item)
        {
            // Answers by key, so an item whose key matches counts as contained even if it is a
            // different object. Remove and IndexOf use item equality instead.
            return itemsByKey.ContainsKey(keySelector(item));
        }

        public void CopyTo(TItem[] array, int index)
        {
            items.CopyTo(array, index);
        }

        public int Count => items.Count;
        public bool IsReadOnly => false;

        public bool Remove(TItem item)
        {
            // The key is removed only when the list actually held the item, which keeps the
            // dictionary in step with the list.
            var val = items.Remove(item);
            if (val)
            {
                itemsByKey.Remove(keySelector(item));
            }

            return val;
        }

        public IEnumerator<TItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
