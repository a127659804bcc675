namespace Kid
{
    using System;

    /// <summary>
    /// Signals an error internal to the application, such as API misuse or application corruption.
    /// </summary>
    public class InternalException : System.ApplicationException
    {
        /// <summary>
        /// The message is passed unchanged to ApplicationException.
        /// </summary>
        public InternalException(string a) : base(a)
        {
        }
    }
}
