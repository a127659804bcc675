/*
 * Wraps a Dictionary so that reading a missing key through the indexer yields the value type's
 * default instead of throwing. Every other member passes straight through to the wrapped
 * dictionary.
 */
using System.Collections;
using System.Collections.Generic;

namespace Common.Collections
{
    public class DefaultingDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so every member, including Keys and
        /// Values, works on the same underlying dictionary.
        /// </summary>
        readonly IDictionary<TKey, TValue> inner;
        public DefaultingDictionary()
        {
            inner = new Dictionary<TKey, TValue>();
        }
        public void Add(TKey key, TValue value)
        {
            // Unlike the indexer setter, this throws when the key is already present, as
            // Dictionary.Add does.
            inner.Add(key, value);
        }
        public bool ContainsKey(TKey key)
        {
            return inner.ContainsKey(key);
        }
        public ICollection<TKey> Keys
        {
            get { return inner.Keys; }
        }
        public bool Remove(TKey key)
        {
            return inner.Remove(key);
        }
        public bool TryGetValue(TKey key, out TValue value)
        {
            return inner.TryGetValue(key, out value);
        }
        public ICollection<TValue> Values
        {
            get { return inner.Values; }
        }
        public TValue this[TKey key]
        {
            // A missing key leaves value at its default, such as null for reference types or 0 for
            // int. Nothing is inserted, so ContainsKey still returns false afterwards.
            get { inner.TryGetValue(key, out TValue value); return value; }
            // Adds the key, or overwrites the value of an existing one.
            set { inner[key] = value; }
        }
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            inner.Add(item);
        }
        public void Clear()
        {
            inner.Clear();
        }
        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return inner.Contains(item);
        }
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            inner.CopyTo(array, arrayIndex);
        }
        public int Count
        {
            get { return inner.Count; }
        }
        public bool IsReadOnly
        {
            get { return inner.IsReadOnly; }
        }
        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            return inner.Remove(item);
        }
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return inner.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return inner.GetEnumerator();
        }
    }
}
