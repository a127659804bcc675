/*
 * Exception type with the three standard constructors, each passing its arguments to the base
 * class.
 */
using System;

namespace VrNO
{
    public class irN7 : Exception
    {
        public irN7()
        {
        }

        public irN7(string message) : base(message)
        {
        }

        public irN7(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
