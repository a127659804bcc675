/*
 * Extension methods that pass an exception to AxApp's ExceptionOccurred event and ask
 * AxApp.Platform whether a file is in use.
 */
namespace Quaratia
{
    using System;
    using System.IO;

    public static class AxExtensions
    {
        public static void ReportException(this Exception exception)
        {
            AxApp.OnExceptionOccurred(exception);
        }

        public static bool IsInUse(this FileInfo file)
        {
            return AxApp.Platform.IsFileInUse(file);
        }
    }
}
