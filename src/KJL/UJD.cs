using System;

namespace KJL
{
    /// <summary>
    /// Event arguments that carry an item and its index in the list it was added to or removed
    /// from (build C's twin is Events.IndexedValueEventArgs). The index is kept as given, so the
    /// "whole list changed" notice passes -1 and a null item.
    /// </summary>
    public class UJD<T> : EventArgs
    {
        private readonly int index;

        private readonly T value;

        public UJD(int index, T value)
        {
            Lraj.eraw.uYtZJ6();
            this.index = index;
            this.value = value;
        }

        /// <summary>
        /// The item added or removed.
        /// </summary>
        public T Value
        {
            get { return this.value; }
        }
    }
}
