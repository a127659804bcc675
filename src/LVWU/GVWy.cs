using System;

namespace LVWU
{
    /// <summary>
    /// An item added to or removed from an indexed list, with its index in the list (build C:
    /// Events.IndexedValueEventArgs).
    /// </summary>
    public class GVWy<T> : EventArgs
    {
        private readonly int index;

        private readonly T value;

        public GVWy(int index, T value)
        {
            this.index = index;
            this.value = value;
        }

        public T Value
        {
            get { return value; }
        }
    }
}
