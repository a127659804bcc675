/*
 * Holds up to a set number of key/value pairs and evicts the pair used least recently when a new
 * key arrives at the limit. A linked list keeps keys in use order, oldest at the front, while a
 * dictionary maps each key to its list node and value. Reading through the indexer moves the key
 * to the back, and writing replaces any existing entry before appending it. Explicit removal,
 * eviction, replacement and clearing all report through OnRemoved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValueTypeHelpers;

#nullable enable

namespace Caching
{
    public class LruCache<TKey, TValue>
    {
        /// <summary>
        /// Eviction runs before an add once the count reaches this value; with capacity 2 holding A
        /// and B, adding C evicts A and the count stays 2.
        /// </summary>
        private readonly int capacity;
        private readonly LinkedList<TKey> usageList;
        /// <summary>
        /// Keeping the list node next to the value lets Remove and the getter unlink a key directly
        /// instead of searching the list.
        /// </summary>
        private readonly Dictionary<TKey, ValueTypes.ValuePair<LinkedListNode<TKey>, TValue>> entries;
        public bool DisposeOnRemove
        {
            get => disposeOnRemove;
            private set => disposeOnRemove = value;
        }
        private bool disposeOnRemove;

        private readonly JVaR.kVa7<TKey, TValue>? onRemoved;

        public event EventHandler<pV4t.KV4G<TKey, TValue>>? ItemRemoved;

        /// <summary>
        /// The delegate runs first and then event subscribers, so both see the value before it can
        /// be disposed.
        /// </summary>
        private void OnRemoved(pV4t.KV4G<TKey, TValue> args)
        {
            onRemoved?.Invoke(args.Key, args.Value);
            ItemRemoved?.Invoke(this, args);

            if (DisposeOnRemove)
            {
                (args.Value as IDisposable)?.Dispose();
            }
        }

        /// <param name="capacity">Maximum number of elements that will be in cache</param>
        /// <param name="onRemoved">Delegate that will be called when an item is removed / evicted</param>
        /// <param name="disposeOnRemove">Should removed values that are IDisposable be disposed?</param>
        public LruCache(int capacity, JVaR.kVa7<TKey, TValue>? onRemoved = null, bool disposeOnRemove = false)
        {
            usageList = new LinkedList<TKey>();
            entries = new Dictionary<TKey, ValueTypes.ValuePair<LinkedListNode<TKey>, TValue>>();

            this.capacity = capacity;
            this.onRemoved = onRemoved;
            DisposeOnRemove = disposeOnRemove;
        }

        private void Add(TKey key, TValue val)
        {
            if (entries.Count >= capacity) RemoveLeastRecentlyUsed();

            LinkedListNode<TKey> node = usageList.AddLast(key);
            entries.Add(key, new ValueTypes.ValuePair<LinkedListNode<TKey>, TValue>(node, val));
        }

        public void Remove(TKey key)
        {
            if (entries.TryGetValue(key, out var x))
            {
                usageList.Remove(x.First);
                entries.Remove(key);

                OnRemoved(new pV4t.KV4G<TKey, TValue>(key, x.Second));
            }
        }

        public void RemoveLeastRecentlyUsed()
        {
            // Adds and reads both append at the back, so the front node is the key touched longest
            // ago.
            TKey leastRecentlyUsed = usageList.First.Value;
            TValue removedValue;

            try
            {
                var x = entries[leastRecentlyUsed];
                removedValue = x.Second;
                usageList.RemoveFirst();
                entries.Remove(leastRecentlyUsed);

                OnRemoved(new pV4t.KV4G<TKey, TValue>(leastRecentlyUsed, removedValue));
            }
            catch (KeyNotFoundException ex)
            {
                throw new Exception($"Existing key [{leastRecentlyUsed.GetType()}] {leastRecentlyUsed}"
                          , ex);
            }
        }

        public void Clear()
        {
            // Each value is reported, and disposed if DisposeOnRemove is set, before both
            // collections are emptied.
            foreach (var cachedItem in entries)
            {
                OnRemoved(new pV4t.KV4G<TKey, TValue>(cachedItem.Key, cachedItem.Value.Second));
            }

            usageList.Clear();
            entries.Clear();
        }

        public TValue this[TKey key]
        {
            get
            {
                // A missing key yields default and leaves the use order unchanged.
                if (!entries.TryGetValue(key, out var val))
                    return default;

                try
                {
                    // The same node is unlinked and appended again, so the node stored in the
                    // dictionary stays valid.
                    usageList.Remove(val.First);
                }
                catch (InvalidOperationException ex)
                {
                    throw new Exception($"Item existing [{key.GetType()}] {key}"
                                  , ex);
                }

                usageList.AddLast(val.First);
                return val.Second;
            }
            set
            {
                // Replacing a key fires removal callbacks for the old value, and the count drop
                // means Add does not evict another entry.
                if (entries.ContainsKey(key))
                    Remove(key);

                Add(key, value);
            }
        }

        public bool ContainsKey(TKey key)
        {
            return entries.ContainsKey(key);
        }

        public IEnumerable<TKey> Keys
        {
            get { return entries.Keys; }
        }

        public IEnumerable<TValue> Values
        {
            get { return entries.Values.Select(pair => pair.Second); }
        }

        public int Count => entries.Count;
    }
}
