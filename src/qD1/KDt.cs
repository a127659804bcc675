/*
 * Event arguments that carry a key, its value and a collection of related key/value pairs, each
 * exposed through a getter.
 */
using System;
using System.Collections.Generic;

namespace qD1
{
    public class KDt<TKey, TValue> : EventArgs
    {
        private TValue value;
        private IEnumerable<KeyValuePair<TKey, TValue>> collection;

        public TKey Key { get; private set; }

        public TValue ggfc()
        {
            return this.value;
        }

        public IEnumerable<KeyValuePair<TKey, TValue>> ugfe()
        {
            return this.collection;
        }

        public KDt(TKey key, TValue value, IEnumerable<KeyValuePair<TKey, TValue>> collection)
        {
            this.Key = key;
            this.value = value;
            // The pairs are copied into a new List, so later changes to the caller's sequence do
            // not show through ugfe.
            this.collection = new List<KeyValuePair<TKey, TValue>>(collection);
        }
    }
}
