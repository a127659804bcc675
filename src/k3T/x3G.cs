using System;

namespace k3T
{
    /// <summary>
    /// Build C's exception helpers (build A's nIy6.ExceptionExtensions).
    /// </summary>
    public static class x3G
    {
        /// <summary>
        /// The exception in full for a log: type, message, the chain of inner exceptions and the
        /// stack traces (build A's ToDetailedString, build C's Errors.ExceptionExtensions). Anything
        /// but an exception throws on the cast.
        /// </summary>
        public static string NTQi(object exception)
        {
            return global::Errors.ExceptionExtensions.ToDetailedString(exception);
        }

        /// <summary>
        /// Wraps the exception in one whose message is the given stack trace, formatted by the log
        /// (build B's zXg.RXS.b2d1, build A's Wrap).
        /// </summary>
        public static Exception bTQk(this object exception, object stackTrace)
        {
            return new Exception(UVR.EV6.dTiZ(stackTrace, null), (Exception)exception);
        }

        /// <summary>
        /// Throws NullReferenceException naming the value when it is null (build A's ThrowIfNull,
        /// build B's zXg.RXS.o2du, build C's Errors.ExceptionExtensions.EnsureNotNull).
        /// </summary>
        public static void aTQ3(object value, object name)
        {
            global::Errors.ExceptionExtensions.EnsureNotNull(value, name);
        }
    }
}
