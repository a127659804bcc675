/*
 * Maps each key to a list of values kept in an inner LPv store, creating the list on the first Add
 * and removing the key once Remove empties it. Reads go through the store's indexer and treat a
 * null list as no entry for that key. Pairs and the enumerators go through the keys and then,
 * where needed, each key's values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jr9;
using sPO;

namespace Common.Collections {
    public class MultiValueDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, IEnumerable<TValue>>> {
        private readonly LPv<TKey, List<TValue>> _dictionary;

        public IEnumerable<TValue> this[TKey key] {
            get {
                var list = _dictionary[key];
                // A new empty list is returned on a miss and is not stored, so adding to it does
                // not change the dictionary.
                return list ?? new List<TValue>();
            }
            // ToList copies the incoming sequence, and the copy replaces any values already held
            // for the key.
            set => _dictionary[key] = value.ToList();
        }

        public IEnumerable<KeyValuePair<TKey, TValue>> Pairs {
            get {
                foreach (var key in _dictionary.Keys)
                foreach (var value in _dictionary[key])
                    yield return new KeyValuePair<TKey, TValue>(key, value);
            }
        }

        public void Add(TKey key, TValue value) {
            // The list is created only on the first value for a key, so a key never maps to null
            // after an Add.
            if (_dictionary[key] == null) _dictionary[key] = new List<TValue>();
            _dictionary[key].Add(value);
        }

        public void Add(TKey key, IEnumerable<TValue> values) {
            if (_dictionary[key] == null) _dictionary[key] = new List<TValue>();
            _dictionary[key].AddRange(new brh<TValue>(values));
        }

        public bool ContainsKey(TKey key) {
            return _dictionary.ContainsKey(key);
        }

        public ICollection<TKey> Keys => _dictionary.Keys;

        public bool Remove(TKey key) {
            return _dictionary.Remove(key);
        }

        public bool Remove(TKey key, TValue value) {
            var list = _dictionary[key];
            if (list == null) return false;
            var removed = list.Remove(value);
            // Removing an emptied list keeps ContainsKey and Count limited to keys that still hold
            // values.
            if (list.Any() == false) _dictionary.Remove(key);
            return removed;
        }

        public void Clear() {
            _dictionary.Clear();
        }

        public bool Contains(TKey key, TValue value) {
            var list = _dictionary[key];
            return list != null && list.Contains(value);
        }

        /// <summary>
        /// This counts keys, not values: one key holding three values adds one.
        /// </summary>
        public int Count => _dictionary.Count;

        public IEnumerator<KeyValuePair<TKey, IEnumerable<TValue>>> GetEnumerator() {
            foreach (var key in _dictionary.Keys)
                yield return new KeyValuePair<TKey, IEnumerable<TValue>>(key, _dictionary[key]);
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return _dictionary.GetEnumerator();
        }


        public MultiValueDictionary() {
            _dictionary = new LPv<TKey, List<TValue>>();
        }
    }
}
