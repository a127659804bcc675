using System.Collections;
using System.Collections.Generic;

namespace qOZB
{
    /// <summary>
    /// A dictionary of stored values (build A): the object node of the value tree, keyed by key
    /// values (strings, numbers, ids). Build C holds the same class as CmB.kmo, build B as
    /// ElI.PersistMap.
    /// </summary>
    public class iOZi : jO6I.xO6V, IEnumerable<KeyValuePair<eO6M.RO6A, jO6I.xO6V>>
    {
        /// <summary>
        /// A null value removes the key instead of storing null, so lookups never return a stored
        /// null.
        /// </summary>
        private readonly Dictionary<eO6M.RO6A, jO6I.xO6V> values = new Dictionary<eO6M.RO6A, jO6I.xO6V>();

        public void Add(eO6M.RO6A key, jO6I.xO6V value)
        {
            if (value != null)
            {
                values[key] = value;
            }
            else
            {
                values.Remove(key);
            }
        }

        /// <summary>The value stored under key, or null.</summary>
        public jO6I.xO6V DOZG(eO6M.RO6A key)
        {
            jO6I.xO6V value;
            values.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// Stores a plain value under a text key: stored values go in as they are, text, numbers,
        /// ids and flags as their key values.
        /// </summary>
        public void COZ3(string key, object value)
        {
            jO6I.xO6V stored = value as jO6I.xO6V;
            if (stored == null && value != null)
            {
                stored = ToKey(value);
            }
            Add(key, stored);
        }

        /// <summary>
        /// The value under a text key: text, numbers, ids and flags come back as plain values,
        /// nested lists and dictionaries as they are; a missing key gives null.
        /// </summary>
        public object rOZE(string key)
        {
            jO6I.xO6V value = DOZG(key);
            eO6M.RO6A plain = value as eO6M.RO6A;
            return plain != null ? plain.qFrS() : value;
        }

        private static eO6M.RO6A ToKey(object value)
        {
            if (value is string) return (string)value;
            if (value is int) return (int)value;
            if (value is long) return (long)value;
            if (value is float) return (float)value;
            if (value is double) return (double)value;
            if (value is System.Guid) return (System.Guid)value;
            return (bool)value;
        }

        public IEnumerable<eO6M.RO6A> zOSr()
        {
            return values.Keys;
        }

        public IEnumerable<jO6I.xO6V> VOZX()
        {
            return values.Values;
        }

        public int Count
        {
            get { return values.Count; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<KeyValuePair<eO6M.RO6A, jO6I.xO6V>> GetEnumerator()
        {
            return values.GetEnumerator();
        }
    }
}
