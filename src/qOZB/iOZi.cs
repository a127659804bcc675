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
