using System;

namespace Events
{
    /// <summary>
    /// Generic event arguments for passing a value with its index
    /// </summary>
    /// <typeparam name="T">Type of the value being passed</typeparam>
    public class IndexedValueEventArgs<T> : EventArgs
    {
        /// <summary>
        /// The index is stored as given, with no range check, so negative values pass through.
        /// </summary>
        private readonly int index;
        private readonly T value;


        public IndexedValueEventArgs(int index, T value)
        {
            VxDz.txDm.oWct5B();
            this.index = index;
            this.value = value;
        }

        /// <summary>
        /// Gets the value associated with this event
        /// </summary>
        public T Value
        {
            get { return value; }
        }

        /// <summary>
        /// Returns the index supplied at construction. It never changes afterwards.
        /// </summary>
        public int GetIndex()
        {
            return index;
        }

    }
}
