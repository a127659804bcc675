using System;
using System.Diagnostics;

namespace Quaratia.Utils
{
    /// <summary>
    /// Timing aid for debugging: TimeIt measures the block of a using statement and, when the block
    /// ends, writes its label and the elapsed milliseconds to the debug output.
    /// </summary>
    public static class DebuggingHelper
    {
        public static IDisposable TimeIt(string label)
        {
            Stopwatch watch = Stopwatch.StartNew();
            return new DisposableAction(delegate
            {
                watch.Stop();
                Debug.WriteLine(string.Format("{0}: {1} ms", label, watch.ElapsedMilliseconds));
            });
        }
    }
}
