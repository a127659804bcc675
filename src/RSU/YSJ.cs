/*
 * Event data carrying one string and two integers, set once in the constructor and read back
 * through three accessors; a static slot holds a shared instance that two internal methods return
 * or test for null.
 */
using Lraj;
using System;

namespace RSU
{
    public class YSJ : EventArgs
    {
        private readonly int secondValue;

        private readonly string text;

        private readonly int firstValue;

        private static YSJ current;

        public YSJ(string text, int firstValue, int secondValue)
        {
            // Runs before any field is assigned, so the fields still hold their defaults during
            // this call.
            eraw.uYtZJ6();
            this.text = text;
            this.firstValue = firstValue;
            this.secondValue = secondValue;
        }

        public int CjZy()
        {
            return secondValue;
        }

        public string mjZ4()
        {
            return text;
        }

        public int WjZk()
        {
            return firstValue;
        }

        internal static YSJ s3r()
        {
            return current;
        }

        /// <summary>
        /// True while the shared instance is null, which is what s3r would then return.
        /// </summary>
        internal static bool i3l()
        {
            return current == null;
        }
    }

}
