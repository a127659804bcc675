using System;
using tVXI = PackageAggregates.PackageAggregateException;
namespace hIje
{
    /// <summary>
    /// The completion object of a response.
    /// Check the success flag; the exception is for logging.
    /// </summary>
    public struct ReturnFinalizer
    {
        /// <summary>
        /// Backing field for Success; a default-constructed struct leaves it false, so an unset
        /// result reads as not successful.
        /// </summary>
        private bool _success;

        /// <summary>
        /// The exception that occurred while processing.
        /// </summary>
        public tVXI? Exception;


        /// <summary>
        /// The success flag. It is false by default.
        /// </summary>
        public bool Success { get => _success; private set => _success = value; }

        /// <summary>
        /// Creates a result marked as not successful.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static ReturnFinalizer Cancel(tVXI? exception = null)
        {
            #region >--- Create default ---
            // A struct, so each call returns an independent copy; changing one result never
            // affects another.
            var retFin = new ReturnFinalizer();
            #endregion

            // Redundant with the default, but keeps Cancel explicit; a cancelled result may still
            // carry an exception.
            retFin.Success = false;

            retFin.Exception = exception;
            return retFin;
        }

        /// <summary>
        /// Creates a result marked as successful.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static ReturnFinalizer Finish(tVXI? exception = null)
        {
            #region >--- Create default ---
            var retFin = new ReturnFinalizer();
            #endregion

            // Finish may also carry an exception, so a non-null Exception never by itself means
            // failure; callers must read Success.
            retFin.Success = true;

            retFin.Exception = exception;

            return retFin;
        }

    }
}
