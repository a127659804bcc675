/*
 * Event data that pairs an integer index with a value of any type, both set once in the
 * constructor and exposed read-only.
 */
using System;

namespace Platform.Events
{
    public class IndexedEventArgs<T> : EventArgs
    {
        private readonly int index;
        private readonly T value;

        public IndexedEventArgs(int index, T value)
        {
            this.index = index;
            this.value = value;
        }

        public int Index => index;
        public T Value => value;
    }
}
