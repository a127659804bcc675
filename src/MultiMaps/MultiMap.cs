/*
 * Maps each key to a list of values. The list for a key is created by the first Add for that key.
 * The code treats a null from map[key] as a key with no list. Reading through the indexer returns
 * an empty list instead of null. Removing a single value can also drop the key, depending on
 * mVap.owv. Count counts keys, while GetPairs flattens the lists into one key-value pair per
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VVJB;
using zVPW;
using eVaz;

namespace MultiMaps
{
    public class MultiMap<TKey, TValue> : IEnumerable<KeyValuePair<TKey, IEnumerable<TValue>>>
    {
        private readonly cVJj<TKey, List<TValue>> map;

        public IEnumerable<TValue> this[TKey key]
        {
            get
            {
                var values = map[key];
                // The fresh empty list is not stored, so adding to it leaves the map unchanged.
                return values ?? new List<TValue>();
            }
            // The key's existing list is replaced outright by whatever mVap.lVD1 builds from the
            // given values.
            set { map[key] = mVap.lVD1(value); }
        }

        public IEnumerable<KeyValuePair<TKey, TValue>> GetPairs()
        {
            foreach (TKey key in map.Keys)
                foreach (TValue value in map[key])
                    yield return new KeyValuePair<TKey, TValue>(key, value);
        }

        public void Add(TKey key, TValue value)
        {
            // The list is created on demand so the first value for a key has somewhere to go.
            if (map[key] == null)
                map[key] = new List<TValue>();
            map[key].Add(value);
        }

        public void Add(TKey key, IEnumerable<TValue> values)
        {
            if (map[key] == null)
                map[key] = new List<TValue>();
            map[key].AddRange(new PVPe<TValue>(values));
        }

        public bool ContainsKey(TKey key)
        {
            return map.ContainsKey(key);
        }

        public ICollection<TKey> GetKeys()
        {
            return map.Keys;
        }

        public bool Remove(TKey key)
        {
            return map.Remove(key);
        }

        public bool Remove(TKey key, TValue value)
        {
            var list = map[key];
            if (list != null)
            {
                var result = list.Remove(value);
                // The key is dropped when mVap.owv holds for the list after the removal. The
                // result still reports only whether the value itself was found.
                if (mVap.owv(list))
                    map.Remove(key);

                return result;
            }

            return false;
        }

        public void Clear()
        {
            map.Clear();
        }

        public bool Contains(TKey key, TValue value)
        {
            var values = map[key];
            if (values != null)
                return values.Contains(value);
            return false;
        }

        public int Count
        {
            // This is the number of keys, not the total number of stored values.
            get { return map.Count; }
        }

        public IEnumerator<KeyValuePair<TKey, IEnumerable<TValue>>> GetEnumerator()
        {

            foreach (TKey key in map.Keys)
            {
                yield return new KeyValuePair<TKey, IEnumerable<TValue>>(key, map[key]);
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // This enumerator comes straight from map, so it yields map's own entries rather than
            // the pairs built by the generic GetEnumerator.
            return map.GetEnumerator();
        }

        public MultiMap()
        {
            map = new cVJj<TKey, List<TValue>>();
        }

    }
}
