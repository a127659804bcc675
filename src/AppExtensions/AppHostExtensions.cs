/*
 * Extension methods on object that forward to AppHost: one raises its exception event, the other
 * checks a FileInfo through its services.
 */
using System.IO;
using AppRuntime;

namespace AppExtensions
{
    public static class AppHostExtensions
    {
        public static void ReportException(this object o)
        {
            AppHost.RaiseException(o);
        }

        public static bool Exists(this object fi)
        {
            // The argument is cast to FileInfo, so any other type throws InvalidCastException.
            return AppHost.Services.WClB((FileInfo)fi);
        }
    }
}
