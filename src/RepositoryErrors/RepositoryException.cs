/*
 * Exception for repository failures, carrying a message and a settable numeric error code.
 */
using System;

namespace RepositoryErrors
{
    public class RepositoryException : Exception
    {
        public RepositoryException(string message) : base(message)
        {
        }

        public int ErrorCode { get; set; }
    }
}
