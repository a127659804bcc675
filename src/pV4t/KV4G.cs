using System;

namespace pV4t
{
    /// <summary>
    /// Carries the key and value of one entry removed from an LRU cache (Caching.LruCache) to its
    /// removal event handlers (build C's twin is Nlc.glY).
    /// </summary>
    public class KV4G<TKey, TValue> : EventArgs
    {
        private readonly TKey key;
        private readonly TValue value;

        public KV4G(TKey key, TValue value)
        {
            this.key = key;
            this.value = value;
        }

        public TKey Key
        {
            get { return key; }
        }

        public TValue Value
        {
            get { return value; }
        }
    }
}
