using System;

namespace uMTr
{
    /// <summary>
    /// Error raised by the document model, e.g. an edit of a read-only list or an index out of
    /// range.
    /// </summary>
    [Serializable]
    public class jMTx : Exception
    {
        public jMTx(string message) : base(message)
        {
        }

        public jMTx(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Wraps another error and takes over its message.
        /// </summary>
        public jMTx(Exception innerException) : base(innerException.Message, innerException)
        {
        }
    }
}
