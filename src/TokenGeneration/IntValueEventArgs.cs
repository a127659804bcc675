/*
 * Event arguments carrying an optional integer, fixed once constructed and read through a method.
 */
using System;

namespace TokenGeneration
{
    public class IntValueEventArgs : EventArgs
    {
        private readonly int? value;
        public int? GetValue() => value;
        /// <summary>
        /// Called without an argument, the value stays null.
        /// </summary>
        public IntValueEventArgs(int? value = default)
        {
            this.value = value;
        }
    }
}
