/*
 * Exception type whose only constructor requires both a message and the inner exception that
 * caused it.
 */
using System;

namespace wQA
{
    public class fQH : Exception
    {
        public fQH(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

}
