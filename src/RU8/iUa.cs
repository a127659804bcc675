using System;

namespace RU8
{
    /// <summary>
    /// Wraps an error whose message the user has already been shown (le7.feQ.cylB returns at once
    /// for it); the original error is the inner exception and gives the message.
    /// </summary>
    public class iUa : Exception
    {
        public iUa(Exception inner) : base(inner.Message, inner)
        {
        }
    }
}
