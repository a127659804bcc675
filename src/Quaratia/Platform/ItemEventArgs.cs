using System;

namespace Quaratia.Platform
{
    /// <summary>
    /// Event data for one item of a list, grid or collection (the row activated, the item added).
    /// The item is fixed at construction; a handler marks the event handled so the sender skips
    /// its own default action. Build A's twin is P14K.o14S.
    /// </summary>
    public class ItemEventArgs<T> : EventArgs
    {
        private readonly T item;
        private bool handled;

        public ItemEventArgs(T item)
        {
            this.item = item;
        }

        public T Item => item;

        public T GetItem()
        {
            return item;
        }

        public bool Handled
        {
            get { return handled; }
            set { handled = value; }
        }

        public void SetHandled(bool value)
        {
            handled = value;
        }
    }
}
