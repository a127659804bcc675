using System;

namespace kwF
{
    /// <summary>
    /// Error of the revision provider (the team server's version control) that carries the
    /// provider's numeric error code, which the team operations turn into messages: 155004 is a
    /// locked working copy, 160013, 175002, 175013 and 210005 a partially online server, any other
    /// code an offline server.
    /// </summary>
    public class awJ : Exception
    {
        private readonly int errorCode;

        public awJ(string message, int errorCode, Exception innerException = null) : base(message, innerException)
        {
            this.errorCode = errorCode;
        }

        /// <summary>The provider's error code.</summary>
        public int KsYd()
        {
            return this.errorCode;
        }
    }
}
