using System;

namespace d3M
{
    /// <summary>
    /// The profiler behind AppRuntime.AppHost's performance checks (build A's Profiling.Profiler
    /// is its twin). Profiling is switched off in this build, as in build A's: a check and a timing
    /// scope return null, which a using block accepts, and starting or reporting does nothing.
    /// </summary>
    public abstract class d3i
    {
        /// <summary>Starts a performance check.</summary>
        public static void VTIi()
        {
        }

        /// <summary>
        /// Measures a named checkpoint until the result is disposed; returns null while profiling
        /// is off.
        /// </summary>
        public static IDisposable bTIg(object checkpoint, params object[] args)
        {
            return null;
        }

        /// <summary>
        /// Times a category until the result is disposed; returns null while profiling is off.
        /// </summary>
        public static IDisposable Time(string category = "", params object[] p)
        {
            return null;
        }

        /// <summary>Ends the performance check and writes its report.</summary>
        public static void iTIP()
        {
        }
    }
}
