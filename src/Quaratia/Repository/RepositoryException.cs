/*
 * Exception for repository failures that carries a settable integer status alongside its message.
 */
using System;

namespace Quaratia.Repository
{
    public class RepositoryException : Exception
    {
        private int _status;

        public RepositoryException(string message) : base(message) { }

        public int ExceptionStatus { get { return _status; } set { _status = value; } }
    }
}
