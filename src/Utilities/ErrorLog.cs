using System;

namespace Utilities
{
    /// <summary>
    /// The one log for exceptions that are caught and passed over (FileUtils.DeleteDirectory): they
    /// go to the program's error log, as the twins of DeleteDirectory log them (A's Logger.cVzH, B's
    /// Logger.LogException, C's EV6.RTi4).
    /// </summary>
    public class ErrorLog
    {
        public static ErrorLog Instance { get; } = new ErrorLog();

        public void Write(Exception ex)
        {
            UVR.EV6.RTi4(ex);
        }
    }
}
