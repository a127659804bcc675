using System;

namespace q15X
{
    /// <summary>
    /// A value that changed from X15k to H15D, e.g. a view count, or a list item moved from one
    /// index to another.
    /// </summary>
    public class M150<T> : EventArgs
    {
        private readonly T oldValue;

        private readonly T newValue;

        public M150(T oldValue, T newValue)
        {
            this.oldValue = oldValue;
            this.newValue = newValue;
        }

        public T X15k()
        {
            return oldValue;
        }

        public T H15D()
        {
            return newValue;
        }
    }
}
