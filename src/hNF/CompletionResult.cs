/*
 * Holds a package operation's outcome as a finished-or-cancelled flag plus an optional package
 * manager exception, set through the two static factories.
 */
namespace hNF
{
    public struct CompletionResult
    {
        private bool finished;
        public MelsaVan.PackageManagement.PackageManagerException Exception;

        public bool IsFinished
        {
            // Marking the getter readonly lets it run on readonly instances without a defensive
            // copy.
            readonly get
            {
                return finished;
            }
            private set
            {
                finished = value;
            }
        }

        public static CompletionResult Cancel(MelsaVan.PackageManagement.PackageManagerException exception = null)
        {
            CompletionResult result = default(CompletionResult);
            result.IsFinished = false;
            result.Exception = exception;
            return result;
        }

        /// <summary>
        /// Finish also accepts an exception, so IsFinished being true does not by itself mean no
        /// error occurred.
        /// </summary>
        public static CompletionResult Finish(MelsaVan.PackageManagement.PackageManagerException exception = null)
        {
            CompletionResult result = default(CompletionResult);
            result.IsFinished = true;
            result.Exception = exception;
            return result;
        }
    }
}
