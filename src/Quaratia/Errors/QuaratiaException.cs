using System;

namespace Quaratia.Errors {
    /// <summary>
    /// This is the error type thrown for Quaratia-specific failures, such as reading temp paths
    /// before Create.
    /// </summary>
    public class QuaratiaException : ApplicationException {
        public QuaratiaException(string message) : base(message) { }
    }
}
