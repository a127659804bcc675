using System;
using System.Collections.Generic;
using System.Linq;

namespace Rln
{
    /// <summary>
    /// A least-recently-used cache (build A's Caching.LruCache, build B's Caching.Lru.LruCache).
    /// It keeps at most capacity entries; the usage list orders keys from least recently used
    /// (first) to most recently used (last), and each dictionary entry holds its list node so
    /// reordering never searches the list. Constructed without a capacity it never evicts by
    /// count: its owners trim it themselves through BTRW.
    /// </summary>
    public class bl0<TKey, TValue>
    {
        private readonly int capacity;
        private readonly LinkedList<TKey> usageList;
        private readonly Dictionary<TKey, KeyValuePair<LinkedListNode<TKey>, TValue>> entries;
        private readonly bool disposeOnRemove;
        private readonly Hg3.agl<TKey, TValue> onRemoved;

        private event EventHandler<Nlc.glY<TKey, TValue>> ItemRemoved;

        /// <param name="capacity">The most entries the cache holds.</param>
        /// <param name="onRemoved">Called with the key and value of each removed or evicted entry.</param>
        /// <param name="disposeOnRemove">Whether removed values that are IDisposable are disposed.</param>
        public bl0(int capacity = int.MaxValue, Hg3.agl<TKey, TValue> onRemoved = null, bool disposeOnRemove = false)
        {
            VxDz.txDm.oWct5B();
            usageList = new LinkedList<TKey>();
            entries = new Dictionary<TKey, KeyValuePair<LinkedListNode<TKey>, TValue>>();
            this.capacity = capacity;
            this.onRemoved = onRemoved;
            this.disposeOnRemove = disposeOnRemove;
        }

        /// <summary>
        /// Adds a handler called after each removal or eviction.
        /// </summary>
        public void kTRP(EventHandler<Nlc.glY<TKey, TValue>> handler)
        {
            ItemRemoved += handler;
        }

        /// <summary>
        /// The delegate runs first, then the event, then disposal, so both handlers still see an
        /// undisposed value.
        /// </summary>
        private void OnRemoved(Nlc.glY<TKey, TValue> args)
        {
            if (onRemoved != null)
            {
                onRemoved(args.Key, args.Value);
            }
            EventHandler<Nlc.glY<TKey, TValue>> handler = ItemRemoved;
            if (handler != null)
            {
                handler(this, args);
            }
            if (disposeOnRemove)
            {
                IDisposable disposable = args.Value as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// Evicts before inserting, so a full cache stays at its capacity.
        /// </summary>
        private void Add(TKey key, TValue value)
        {
            if (entries.Count >= capacity)
            {
                BTRW();
            }
            LinkedListNode<TKey> node = usageList.AddLast(key);
            entries.Add(key, new KeyValuePair<LinkedListNode<TKey>, TValue>(node, value));
        }

        public void Remove(TKey key)
        {
            KeyValuePair<LinkedListNode<TKey>, TValue> entry;
            if (entries.TryGetValue(key, out entry))
            {
                usageList.Remove(entry.Key);
                entries.Remove(key);
                OnRemoved(new Nlc.glY<TKey, TValue>(key, entry.Value));
            }
        }

        /// <summary>
        /// Removes the least recently used entry; both structures are updated before the
        /// callbacks, so a handler that reads the cache no longer sees the removed key.
        /// </summary>
        public void BTRW()
        {
            if (usageList.First == null)
            {
                return;
            }
            TKey leastRecentlyUsed = usageList.First.Value;
            TValue removedValue = entries[leastRecentlyUsed].Value;
            usageList.RemoveFirst();
            entries.Remove(leastRecentlyUsed);
            OnRemoved(new Nlc.glY<TKey, TValue>(leastRecentlyUsed, removedValue));
        }

        /// <summary>
        /// Callbacks run for every entry while the collections are still intact; the entries are
        /// cleared afterwards.
        /// </summary>
        public void Clear()
        {
            foreach (KeyValuePair<TKey, KeyValuePair<LinkedListNode<TKey>, TValue>> entry in entries.ToList())
            {
                OnRemoved(new Nlc.glY<TKey, TValue>(entry.Key, entry.Value.Value));
            }
            usageList.Clear();
            entries.Clear();
        }

        /// <summary>
        /// Reading a key marks it most recently used; a missing key reads as default. Setting a
        /// key that is present removes the old value first (with its callbacks).
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                KeyValuePair<LinkedListNode<TKey>, TValue> entry;
                if (!entries.TryGetValue(key, out entry))
                {
                    return default(TValue);
                }
                usageList.Remove(entry.Key);
                usageList.AddLast(entry.Key);
                return entry.Value;
            }
            set
            {
                if (entries.ContainsKey(key))
                {
                    Remove(key);
                }
                Add(key, value);
            }
        }

        /// <summary>Whether the key is cached (does not change its recency).</summary>
        public bool MTRB(TKey key)
        {
            return entries.ContainsKey(key);
        }

        /// <summary>The cached keys.</summary>
        public IEnumerable<TKey> bTRR()
        {
            return entries.Keys;
        }

        /// <summary>The cached values, read lazily.</summary>
        public IEnumerable<TValue> cTRa()
        {
            return entries.Values.Select(entry => entry.Value);
        }

        public int Count
        {
            get { return entries.Count; }
        }
    }
}
