using System;

namespace P14K
{
    /// <summary>
    /// Event data for one item of a list (clicked, activated, selected): the item is fixed at
    /// construction, and a handler can mark the event handled so the raiser knows it was acted on.
    /// </summary>
    public class o14S<T> : EventArgs
    {
        private readonly T item;

        private bool handled;

        public o14S(T item)
        {
            dLvA.DLvO.MTTr();
            this.item = item;
        }

        /// <summary>
        /// The item the event is about.
        /// </summary>
        public T o147()
        {
            return item;
        }

        /// <summary>
        /// Whether a handler has acted on the event; false until one sets it.
        /// </summary>
        public bool J14C()
        {
            return handled;
        }

        public void C14R(bool value)
        {
            handled = value;
        }
    }
}
