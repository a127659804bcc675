using System;

namespace Nlc
{
    /// <summary>
    /// Carries the key and value of one entry removed from an LRU cache (Rln.bl0) to its removal
    /// callbacks and event handlers (build A's pV4t.KV4G, build B's EvictedEventArgs).
    /// </summary>
    public class glY<TKey, TValue> : EventArgs
    {
        private readonly TKey key;
        private readonly TValue value;

        public glY(TKey key, TValue value)
        {
            VxDz.txDm.oWct5B();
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
