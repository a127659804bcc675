using System;

namespace V15o
{
    /// <summary>
    /// Event data carrying one value: the new value of what changed, or what the event is about.
    /// </summary>
    public class N15m<T> : EventArgs
    {
        public N15m(T value)
        {
            dLvA.DLvO.MTTr();
            Value = value;
        }

        public T Value { get; private set; }
    }
}
