using System;
using System.Diagnostics;
using Quaratia.Platform.Win32.Direct2d;

namespace Yx4Q
{
    /// <summary>
    /// Times steps of the Direct2D drawing path for the performance log (build C).
    /// </summary>
    public static class Mx4A
    {
        /// <summary>
        /// Starts timing one step. Disposing the result ends it and writes the number of the event,
        /// the name and the elapsed milliseconds to the timing log. While no performance log path
        /// is set nothing is timed, and the result is null, which a using block accepts.
        /// </summary>
        public static IDisposable hBiI(DxEvent step, string name)
        {
            if (UVR.EV6.ITi7() == null)
            {
                return null;
            }

            var watch = Stopwatch.StartNew();
            return new Disposables.DisposableAction(() =>
            {
                watch.Stop();
                UVR.EV6.gTii($"{(int)step} {name} {watch.Elapsed.TotalMilliseconds}");
            });
        }
    }
}
