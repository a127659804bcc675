using System;

namespace LrgB
{
    /// <summary>
    /// Error raised by the document model, e.g. a change to a read-only node.
    /// </summary>
    [Serializable]
    public class erg0 : Exception
    {
        public erg0(string message) : base(message)
        {
        }

        public erg0(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Wraps another error and takes over its message.
        /// </summary>
        public erg0(Exception innerException) : base(innerException.Message, innerException)
        {
        }
    }
}
