/*
 * Maps each key to a list of values held in map. A null list from map is treated as an absent key.
 * Add creates a key's list when the key is absent, and the two-argument Remove drops the key when
 * FHt.jHD.pqo accepts its list. Count and ContainsKey work on keys. GetPairs yields one pair per
 * value, while the enumerator yields each key with its whole list.
 */
using System;
using System.Collections.Generic;

namespace MultiMaps
{
    public class MultiValueDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, IEnumerable<TValue>>>
    {
        private readonly hdO.ydF<TKey, List<TValue>> map = new();

        public IEnumerable<TValue> this[TKey key]
        {
            get
            {
                var list = map[key];
                // An absent key gets a fresh empty list that is not stored, so reading never adds
                // the key.
                if (list == null)
                    list = new();
                return list;
            }
            set => map[key] = FHt.jHD.c2ed(value);
        }


        /// <summary>
        /// A key k holding [1, 2] yields (k, 1) and then (k, 2).
        /// </summary>
        public System.Collections.Generic.IEnumerable<KeyValuePair<TKey, TValue>> GetPairs()
        {
            foreach (var pairKey in map.Keys)
            foreach (var item in map[pairKey])
                yield return new KeyValuePair<TKey, TValue>(pairKey, item);
        }

        public void Add(TKey key, TValue value)
        {
            if (map[key] == null)
                map[key] = new();
            map[key].Add(value);
        }

        public void Add(TKey key, IEnumerable<TValue> values)
        {
            if (map[key] == null)
                map[key] = new();
            // The values are passed to BGc.IGt first, and the list is extended from that object
            // rather than from values directly.
            var snapshot = new BGc.IGt<TValue>(values);
            map[key].AddRange(snapshot);
        }

        public bool ContainsKey(TKey key)
        {
            return map.ContainsKey(key);
        }

        public System.Collections.Generic.ICollection<TKey> GetKeys() => map.Keys;

        public bool Remove(TKey key)
        {
            return map.Remove(key);
        }

        public bool Remove(TKey key, TValue value)
        {
            var list = map[key];
            if (list != null)
            {
                var removed = list.Remove(value);
                // The key is dropped only if FHt.jHD.pqo accepts the list. The return value
                // reports only whether the value was removed.
                if(FHt.jHD.pqo(list))
                {
                    map.Remove(key);
                }
                return removed;
            }
            return false;
        }

        public void Clear()
        {
            map.Clear();
        }

        public bool Contains(TKey key, TValue value)
        {
            var list = map[key];
            if(list!=null)
            {
                return list.Contains(value);
            }
            return false;
        }
        /// <summary>
        /// Counts keys, not values, so two keys with three values each give 2.
        /// </summary>
        public int Count => map.Count;

        public IEnumerator<KeyValuePair<TKey, IEnumerable<TValue>>> GetEnumerator()
        {
            foreach (var entryKey in map.Keys)
            {
                yield return new KeyValuePair<TKey, System.Collections.Generic.IEnumerable<TValue>>(entryKey, map[entryKey]);
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => map.GetEnumerator();
    }
}
