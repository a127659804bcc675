/*
 * Exception for shell interop failures, derived from LrgB.erg0 instead of System.Exception; each
 * constructor hands its arguments to that base, then calls Lraj.eraw.uYtZJ6.
 */
using System;

namespace ShellInterop
{
    [Serializable()]
    public class ShellInteropException : LrgB.erg0
    {
        public ShellInteropException(string message, System.Exception innerException) : base(message, innerException)
        {
            Lraj.eraw.uYtZJ6();
        }
        public ShellInteropException(string message) : base(message)
        {
            Lraj.eraw.uYtZJ6();
        }
        public ShellInteropException(System.Exception innerException) : base(innerException)
        {
            Lraj.eraw.uYtZJ6();
        }
    }
}
