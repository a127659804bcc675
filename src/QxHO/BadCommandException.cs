/*
 * A plain Exception subclass whose three constructors pass an optional message and inner exception
 * straight to the base class.
 */
using System;

namespace QxHO
{
    public class BadCommandException : Exception
    {
        public BadCommandException() { }

        public BadCommandException(string message) : base(message) { }

        public BadCommandException(string message, Exception inner) : base(message, inner) { }
    }
}
