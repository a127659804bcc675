using System;
using System.Diagnostics;

namespace Utilities
{
    /// <summary>
    /// The one log for exceptions that are caught and passed over (FileUtils.DeleteDirectory).
    /// </summary>
    public class ErrorLog
    {
        public static ErrorLog Instance { get; } = new ErrorLog();

        public void Write(Exception ex)
        {
            Trace.WriteLine(ex.ToString());
        }
    }
}
