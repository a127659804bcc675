using System;

namespace u2I
{
    /// <summary>
    /// Event data with two values of a change (the readable twin is ChangeEventArgs): YviA gives
    /// the first value given to the constructor and OviL the second. The swatch grids report a
    /// move as (source index, target index), which their handlers pass on as Move(YviA, OviL).
    /// </summary>
    public class d25<T> : EventArgs
    {
        private readonly T first;
        private readonly T second;

        public d25(T first, T second)
        {
            this.first = first;
            this.second = second;
        }

        public T YviA()
        {
            return first;
        }

        public T OviL()
        {
            return second;
        }
    }
}
