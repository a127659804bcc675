using System;
using System.Collections.Generic;
using TwoWayCollections;
using LenientCollections;
using System.Linq;
using ValueTypeHelpers;

#nullable enable

namespace SafeCollections
{
    /// <summary>
    /// Extended version of <see cref="Dictionary{TKey,TValue}"/> to have empty
    /// return if KeyNotFound instead of KeyNotFoundException.
    /// </summary>
    public class SafeDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary> Wrapped dictionary to operate upon </summary>
        private readonly IDictionary<TKey, TValue> inner;


        public SafeDictionary()
        { inner = new Dictionary<TKey, TValue>(); }


        public void Add(TKey key, TValue value) => inner.Add(key, value);

        public bool ContainsKey(TKey key)
        { return inner.ContainsKey(key); }

        public ICollection<TKey> Keys => inner.Keys;

        public bool Remove(TKey key)
        { return inner.Remove(key); }

        public bool TryGetValue(TKey key, out TValue val) => inner.TryGetValue(key, out val);

        public ICollection<TValue> Values => inner.Values;

        /// <summary>
        /// A missing key returns default(TValue) instead of throwing; the setter adds or
        /// overwrites.
        /// </summary>
        public TValue this[TKey key] {
            get {
                inner.TryGetValue(key, out var val);
                return val; }
            // Unlike Add, this overwrites an existing key without throwing.
            set => inner[key] = value; }

        public void Add(KeyValuePair<TKey, TValue> item) => inner.Add(item);

        public void Clear() => inner.Clear();

        public bool Contains(KeyValuePair<TKey, TValue> item) => inner.Contains(item);

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => inner.CopyTo(array, arrayIndex);

        public int Count => inner.Count;

        public bool IsReadOnly => inner.IsReadOnly;

        public bool Remove(KeyValuePair<TKey, TValue> item) => inner.Remove(item);

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => inner.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => inner.GetEnumerator();
    }
}

namespace TwoWayCollections
{
    /// <summary>
    ///     Two-way Dictionary (allows bi-directional access with keys (T1&lt;-&gt;T2)).
    /// </summary>
    /// <typeparam name="T1">Type of first half of key</typeparam>
    /// <typeparam name="T2">Type of second half of key</typeparam>
    [System.Diagnostics.DebuggerDisplayAttribute("[{typeof(T1).Name}, {typeof(T2).Name}] : {Count}")]
    public class TwoWayDictionary<T1, T2> :
        IDictionary<T1, T2>, ICollection<KeyValuePair<T1, T2>>, 
        IEnumerable<KeyValuePair<T1, T2>>, System.Collections.IEnumerable,
        IReadOnlyDictionary<T1, T2>, IReadOnlyCollection<KeyValuePair<T1, T2>>
    {
        /// <summary> Backing data. Two direction lookup table. </summary>
        private readonly SafeCollections.SafeDictionary<T1, T2> forward;
        private readonly SafeCollections.SafeDictionary<T2, T1> reverse;

        public TwoWayDictionary()
        {
            forward = new SafeCollections.SafeDictionary<T1, T2>();
            reverse = new SafeCollections.SafeDictionary<T2, T1>();
        }

        /// <summary>
        /// Both directions must stay one-to-one; a duplicate key or duplicate value makes the
        /// matching Add throw. If only the reverse Add throws, the forward entry has already been
        /// added.
        /// </summary>
        public void Add(T1 key, T2 value)
        {
            forward.Add(key, value);
            reverse.Add(value, key);
        }

        public bool ContainsKey(T1 key)
        {
            return forward.ContainsKey(key);
        }

        public bool ContainsValue(T2 value)
        {
            return reverse.ContainsKey(value);
        }

        /// <summary> Returns the Key for a particular value. </summary>
        public virtual T1 GetKeyFromValue(T2 value) => reverse[value];

        IEnumerable<T1> IReadOnlyDictionary<T1, T2>.Keys => Keys;
        IEnumerable<T2> IReadOnlyDictionary<T1, T2>.Values => Values;

        /// <summary> Return List of all Keys (T1) </summary>
        public ICollection<T1> Keys { get => forward.Keys; }

        public bool Remove(T1 key)
        {
            if (forward.ContainsKey(key))
            {
                // The value is read before removal so the matching reverse entry can be removed
                // too.
                var val = this[key];
                forward.Remove(key);
                reverse.Remove(val);
                return true;
            }

            return false;
        }

        public bool RemoveValue(T2 value)
        {
            if (reverse.ContainsKey(value))
            {
                // Removal goes through the key so both directions are cleared together.
                return Remove(reverse[value]);
            }

            return false;
        }

        /// <summary>
        /// Build B's reverse lookup for a loosely typed value: the key mapped to it, or default
        /// when the value is not a T2 or is not in the table.
        /// </summary>
        public T1 T211<TValue>(TValue value)
        {
            if (value is T2 typed && reverse.ContainsKey(typed))
            {
                return reverse[typed];
            }

            return default(T1);
        }

        public bool TryGetValue(T1 key, out T2 a)
        {
            return forward.TryGetValue(key, out a);
        }

        /// <summary> Return List of all Values (T2) </summary>
        public ICollection<T2> Values { get => forward.Values; }
        
        /// <summary>Return Hash by key (T1). See <see cref="SafeCollections.SafeDictionary{TKey,TValue}.this[TKey]"/> </summary>
        /// <param name="key">First Key</param>
        public T2 this[T1 key] {
            get {
                // Reads through SafeDictionary, so a missing key returns default rather than
                // throwing.
                return forward[key];
            }
            set {
                // The old pair is removed from both directions before adding, so the reverse table
                // keeps no stale value. A new value already mapped to another key still makes Add
                // throw.
                if (forward.ContainsKey(key)) {
                    var val = this[key];
                    forward.Remove(key);
                    reverse.Remove(val);
                }

                Add(key, value);
            }
        }

        public void Add(KeyValuePair<T1, T2> item)
        {
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            forward.Clear();
            reverse.Clear();
        }

        public bool Contains(KeyValuePair<T1, T2> a)
        {
            // A pair counts only when the key exists and its stored value also matches, so a
            // matching key with a different value is not contained.
            return forward.ContainsKey(a.Key) && EqualityComparer<T2>.Default.Equals(forward[a.Key], a.Value);
        }

        public void CopyTo(KeyValuePair<T1, T2>[] a, int b)
        {
            // Only the forward direction is copied, giving pairs as key to value.
            forward.CopyTo(a, b);
        }

        public int Count { get => forward.Count; }

        /// <summary>
        /// Always false, because both tables can always be modified.
        /// </summary>
        public bool IsReadOnly { get => false; }

        public bool Remove(KeyValuePair<T1, T2> item)
        {
            if (Contains(item))
            {
                return Remove(item.Key);
            }

            return false;
        }

        public IEnumerator<KeyValuePair<T1, T2>> GetEnumerator()
        {
            return forward.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return forward.GetEnumerator();
        }
    }
}
namespace LenientCollections
{
    /// <summary> Specific version of TwoWayDictionary for our use case where we need
    /// a lenient behavior w.r.t. Non-Existent values </summary>
    public class LenientTwoWayDictionary<T1, T2> : TwoWayDictionary<T1, T2>
    {
        /// <summary> Return Hash by key (T1). If key does not exist, don't throw, just return null </summary>
        /// <param name="key">First Key</param>
        public new T2 this[T1 key] {
            // Hides rather than overrides the base indexer, so this getter runs only when the
            // variable's type is LenientTwoWayDictionary. The class exposes no setter of its own,
            // so through this type the indexer is read-only.
            get {
                if (!ContainsKey(key))
                    return default;

                return base[key];
            }
        }

        /// <summary> Return Hash by key (T2). If key does not exist, don't throw, just return null </summary>
        /// <param name="value">Second Key</param>
        public override T1 GetKeyFromValue(T2 value) {
            // Absent values return default(T1) instead of relying on the base lookup.
            if (!ContainsValue(value))
                return default;

            return base.GetKeyFromValue(value); }
    }
}
