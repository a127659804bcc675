/*
 * Keeps keyed entries both in an LRU cache and in a list, and gives each entry a dictionary of
 * related key/value pairs that lookups fall back to. xgfS adds or updates an entry and makes it
 * active. The indexer setter, yFs3 and non-promoting hits in ogfy write into the active entry's
 * related map, so xgfS or ygf5 must run before any of them. ygf5 opens a scope whose active map is
 * searched early. When the cache raises Evicted, subscribers added through zgf4 get the key, the
 * value and whichever related pairs can no longer be reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace rte
{
    public class TDz<TKey, TValue> : rDG.cD6<TKey, TValue>, IDisposable where TValue : class
    {
        private EventHandler<qD1.KDt<TKey, TValue>> keyDropped;

        /// <summary>
        /// Adds the handler with a compare-and-swap loop; if another thread replaced the delegate
        /// between the read and the exchange, CompareExchange returns that newer value and the
        /// combine is retried on it.
        /// </summary>
        public void zgf4(EventHandler<qD1.KDt<TKey, TValue>> handler)
        {
            EventHandler<qD1.KDt<TKey, TValue>> expected;
            EventHandler<qD1.KDt<TKey, TValue>> observed = this.keyDropped;
            do
            {
                expected = observed;
                EventHandler<qD1.KDt<TKey, TValue>> combined = (EventHandler<qD1.KDt<TKey, TValue>>) Delegate.Combine(expected, handler);
                observed = System.Threading.Interlocked.CompareExchange(ref this.keyDropped, combined, expected);
            }
            while (observed != expected);
        }

        /// <summary>
        /// Same loop as zgf4 but for removal; removing a handler that was never added leaves the
        /// delegate list as it was.
        /// </summary>
        public void jgfd(EventHandler<qD1.KDt<TKey, TValue>> handler)
        {
            EventHandler<qD1.KDt<TKey, TValue>> expected;
            EventHandler<qD1.KDt<TKey, TValue>> observed = this.keyDropped;
            do
            {
                expected = observed;
                EventHandler<qD1.KDt<TKey, TValue>> remaining = (EventHandler<qD1.KDt<TKey, TValue>>) Delegate.Remove(expected, handler);
                observed = System.Threading.Interlocked.CompareExchange(ref this.keyDropped, remaining, expected);
            }
            while (observed != expected);
        }
        private void OnKeyDropped(qD1.KDt<TKey, TValue> args)
        {
            if (this.keyDropped != null) this.keyDropped(this, args);
        }

        private readonly Caching.Lru.LruCache<TKey, Entry> cache;
        /// <summary>
        /// Lookups scan this list in insertion order, while the cache only holds entries for
        /// eviction; xgfS, OnCacheEvicted and Clear keep the two in step.
        /// </summary>
        private readonly BGc.IGt<Entry> entries;
        private readonly Func<TKey, TValue> factory;

        public TDz(int capacity = 10, Func<TKey, TValue> factory = null)
        {
            this.cache = new Caching.Lru.LruCache<TKey, Entry>(capacity, null, false);
            this.cache.Evicted += this.OnCacheEvicted;
            this.entries = new BGc.IGt<Entry>();
            this.factory = factory;
        }

        /// <summary>
        /// The entry leaves the list before the ContainsKey check, so nothing is reported if the
        /// key is still reachable through another entry's related map or the open scope.
        /// </summary>
        private void OnCacheEvicted(object sender, Caching.Events.EvictedEventArgs<TKey, Entry> args)
        {
            var evicted = args.Value;
            this.entries.Remove(args.Value);
            if (this.ContainsKey(args.Key))
            {
                return;
            }
            // Only related pairs that no other entry or scope still holds are reported; if the
            // evicted entry relates A and B and another entry relates B, only A is passed on.
            var released = evicted.Related.Where(this.IsNotContained).ToList();
            OnKeyDropped(new qD1.KDt<TKey, TValue>(args.Key, args.Value.Value, released));
        }

        public void xgfS(TKey key, TValue value)
        {
            // A null result from the cache indexer is taken to mean the key is absent; an existing
            // entry keeps its related map and only has its value replaced.
            var entry = this.cache[key];
            if (entry == null)
            {
                entry = new Entry(key, value);
                this.entries.Add(entry);
                this.cache[key] = entry;
            }
            else
            {
                entry.Value = value;
            }
            this.activeEntry = entry;
        }

        private Entry activeEntry;
        /// <summary>
        /// Also drops the active entry, so xgfS or ygf5 must run before the next related-value
        /// write.
        /// </summary>
        public void Clear()
        {
            var keys = this.cache.Keys.ToList();
            foreach (var key in keys)
            {
                var entry = this.cache[key];
                this.entries.Remove(entry);
                this.cache.Remove(key);
            }
            this.entries.Clear();
            this.cache.Clear();
            this.activeEntry = null;
        }

        private class Entry
        {
            public TKey Key { get; private set; }
            public TValue Value { get; set; }
            public Dictionary<TKey, TValue> Related { get; private set; }
            public Entry(TKey key, TValue value)
            {
                this.Key = key;
                this.Value = value;
                this.Related = new Dictionary<TKey, TValue>();
            }
        }
        private bool isScoped;
        /// <summary>
        /// The scoped entry has a null value and never enters the list or cache, so its related map
        /// lasts only for the scope. On dispose, a value the caller placed in holder[0] is stored
        /// through xgfS, which also makes it the active entry.
        /// </summary>
        public IDisposable ygf5(TKey key, TValue[] holder)
        {
            isScoped = true;
            this.activeEntry = new Entry(key, null);
            return new Disposal.DisposableAction(new gHU.FHJ(() => {
                if (holder[0] != null)
                {
                    this.xgfS(key, holder[0]);
                }
                isScoped = false;
            }), null);
        }

        /// <summary>
        /// Writes go only to the active entry's related map and never create a top-level entry.
        /// </summary>
        public TValue this[TKey key]
        {
            get => this.ogfy(key);
            set
            {
                this.activeEntry.Related[key] = value;
            }
        }

        /// <summary>
        /// Searches listed entries' own keys, then the scope map if a scope is open, then each
        /// entry's related map. A hit is promoted with xgfS or copied into the active map, so a key
        /// found only under entry E ends up related to both E and the active entry.
        /// </summary>
        public TValue ogfy(TKey key, bool promote = false)
        {
            TValue found = null;
            foreach (var entry in entries)
            {
                TKey entryKey = entry.Key;
                if (entryKey.Equals(key)) found = entry.Value;
                // A matching entry whose value is null does not stop the search.
                if (found!=null) break;
            }
            if ((found == null)&&isScoped)
            {
                found = (this.activeEntry.Related.TryGetValue(key, out var found172) ? found172 : default);
            }
            if (found == null)
            {
                foreach (var entry in entries)
                {
                    found = (entry.Related.TryGetValue(key, out var related) ? related : default);
                    if (found != null) break;
                }
            }
            if (found != null)
            {
                if (promote)
                {
                    this.xgfS(key, found);
                }
                else
                {
                    this.activeEntry.Related[key] = found;
                }
            }
            return found;
        }

        /// <summary>
        /// With skipOwnKeys, an entry whose own key matches is skipped entirely, its related map
        /// included, while other entries' related maps still count.
        /// </summary>
        public bool ContainsKey(TKey key, bool skipOwnKeys = false)
        {
            if (isScoped)
            {
                if (this.activeEntry.Related.ContainsKey(key))
                    return true;
            }
            foreach (var entry in entries)
            {
                if (entry.Key.Equals(key))
                {
                    if (skipOwnKeys) continue;
                    else return true;
                }
                if (entry.Related.ContainsKey(key)) return true;
            }
            return false;
        }

        public TValue yFs3(TKey key)
        {
            // A non-null result is recorded only as related to the active entry, not as a
            // top-level entry.
            var created = this.factory(key);
            if (created != null)
            {
                this.activeEntry.Related[key] = created;
            }
            return created;
        }

        public void Dispose()
        {
        }

        private bool IsNotContained(KeyValuePair<TKey, TValue> pair)
        {
            return !this.ContainsKey(pair.Key);
        }
    }
}
