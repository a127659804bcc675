using System;
using System.Collections.Generic;
using System.Linq;

namespace C18p
{
    /// <summary>
    /// Event data carrying several values of one type (the changed properties, the moved objects,
    /// the invalidated areas). Build C holds the same class as uv8.Tvu.
    /// </summary>
    public class L18J<T> : EventArgs
    {
        private readonly IEnumerable<T> items;

        public L18J(IEnumerable<T> items)
        {
            dLvA.DLvO.MTTr();
            this.items = items;
        }

        public L18J(params T[] items)
            : this((IEnumerable<T>)items)
        {
        }

        public bool IsEmpty()
        {
            return !items.Any();
        }
    }
}
