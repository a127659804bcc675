using System;
using System.Collections.Generic;

namespace KlI
{
    /// <summary>
    /// A cache that keeps several values per key (build B's Caching.MultiValue.LruMultiCache, less
    /// the capacity: entries stay until their key is removed or the cache is cleared). Removed
    /// values that are IDisposable are disposed.
    /// </summary>
    public class Ulg<TKey, TValue>
    {
        private readonly Dictionary<TKey, List<TValue>> valuesByKey = new Dictionary<TKey, List<TValue>>();

        public void cTOe(TKey key, TValue value)
        {
            lock (this)
            {
                List<TValue> values;
                if (!valuesByKey.TryGetValue(key, out values))
                {
                    valuesByKey[key] = values = new List<TValue>();
                }
                // A value already held for the key is not added twice.
                if (!values.Contains(value))
                {
                    values.Add(value);
                }
            }
        }

        /// <summary>The first value of the key that matches, or the default value.</summary>
        public TValue lTOS(TKey key, Predicate<TValue> match)
        {
            lock (this)
            {
                List<TValue> values;
                if (valuesByKey.TryGetValue(key, out values))
                {
                    return values.Find(match);
                }
                return default(TValue);
            }
        }

        public void Remove(TKey key)
        {
            lock (this)
            {
                List<TValue> values;
                if (valuesByKey.TryGetValue(key, out values))
                {
                    valuesByKey.Remove(key);
                    values.ForEach(Release);
                }
            }
        }

        public void Clear()
        {
            lock (this)
            {
                foreach (List<TValue> values in valuesByKey.Values)
                {
                    values.ForEach(Release);
                }
                valuesByKey.Clear();
            }
        }

        private static void Release(TValue value)
        {
            (value as IDisposable)?.Dispose();
        }
    }
}
