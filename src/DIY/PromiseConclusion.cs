namespace diY
{
    using UUT = System.Exception;

    /// <summary>
    /// Describes how a promise should conclude.
    /// </summary>
    public struct PromiseConclusion
    {
        /// <summary>
        /// If true, then the concluding promise callback should be immediately executed;
        /// otherwise, it should be deferred.
        /// </summary>
        private bool completeImmediately;

        /// <summary>
        /// Exception (if any) to which the promise execution should result.
        /// </summary>
        public UUT Error;

        /// <summary>
        /// Exposed read-only from outside; only the factory methods below set it.
        /// </summary>
        public bool CompleteImmediately
        {
            readonly get => completeImmediately;
            private set => completeImmediately = value;
        }

        /// <summary>
        /// A deferred end: the callback is not run immediately. A null exception means there is no
        /// error to report.
        /// </summary>
        public static PromiseConclusion Cancel(UUT exception = null) => new() { CompleteImmediately = false, Error = exception };

        /// <summary>
        /// An immediate end: the callback runs right away. The optional exception is carried in
        /// Error.
        /// </summary>
        public static PromiseConclusion Finish(UUT exception = null) => new() { CompleteImmediately = true, Error = exception };
    }
}
