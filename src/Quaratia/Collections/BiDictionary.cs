using System.Collections;
using System.Collections.Generic;

namespace Quaratia.Collections
{
    /// <summary>
    /// A one-to-one map that looks up in both directions: keys and values are each unique.
    /// </summary>
    public class BiDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private readonly Dictionary<TKey, TValue> forward = new Dictionary<TKey, TValue>();
        private readonly Dictionary<TValue, TKey> backward = new Dictionary<TValue, TKey>();

        public int Count => forward.Count;

        public TValue this[TKey key] => forward[key];

        /// <summary>Adds the pair; throws when the key or the value is already mapped.</summary>
        public void Add(TKey key, TValue value)
        {
            backward.Add(value, key);
            try
            {
                forward.Add(key, value);
            }
            catch
            {
                backward.Remove(value);
                throw;
            }
        }

        public void Clear()
        {
            forward.Clear();
            backward.Clear();
        }

        public bool ContainsKey(TKey key) => forward.ContainsKey(key);

        public bool ContainsValue(TValue value) => backward.ContainsKey(value);

        public bool TryGetValue(TKey key, out TValue value) => forward.TryGetValue(key, out value);

        /// <summary>The value of key, or fallback when key is not mapped.</summary>
        public TValue GetOrDefault(TKey key, TValue fallback = default)
        {
            return forward.TryGetValue(key, out TValue value) ? value : fallback;
        }

        public TValue GetValueOrDefault(TKey key, TValue fallback = default) => GetOrDefault(key, fallback);

        /// <summary>The key mapped to value, or the key type's default when value is not mapped.</summary>
        public TKey GetKeyFromValue(TValue value)
        {
            return backward.TryGetValue(value, out TKey key) ? key : default;
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => forward.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
