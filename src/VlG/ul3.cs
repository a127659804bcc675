using System;

namespace VlG
{
    /// <summary>
    /// Thrown when a tree node cannot be placed among its siblings; the message gives the index and
    /// the list sizes.
    /// </summary>
    public class ul3 : Exception
    {
        public ul3(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
