/*
 * Attribute used to tag the Marked classes. Both constructors, including the one taking a string,
 * only call Lraj.eraw.uYtZJ6() and keep nothing.
 */
using System;

using Components;
using Handlers;
using Features;

namespace Attributes
{
    public class MarkerAttribute : Attribute {
        private static MarkerAttribute instance;

        public MarkerAttribute()
        {
            Lraj.eraw.uYtZJ6();
        }

        public MarkerAttribute(string value)
        {
            Lraj.eraw.uYtZJ6();
        }

        /// <summary>
        /// Casting to object makes this a plain reference check on the static field.
        /// </summary>
        internal static bool IsInstanceMissing()
        {
            return (object)instance == null;
        }
        internal static MarkerAttribute GetInstance()
        {
            return instance;
        }
    }
}
