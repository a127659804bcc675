using System;
using System.Collections.Generic;

namespace do2
{
    /// <summary>
    /// Raised by a keyed cache (MBA.eBx) when an entry leaves it: the entry's key and value, and
    /// the related values that no other entry still references.
    /// </summary>
    public class voh<TKey, TValue> : EventArgs
    {
        private readonly TKey key;

        private readonly TValue value;

        private readonly List<KeyValuePair<TKey, TValue>> orphaned;

        public voh(TKey key, TValue value, List<KeyValuePair<TKey, TValue>> orphaned)
        {
            this.key = key;
            this.value = value;
            this.orphaned = orphaned;
        }
    }
}
