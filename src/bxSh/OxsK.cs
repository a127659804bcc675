using System;

namespace bxSh
{
    /// <summary>
    /// Information about the operating system this process runs on.
    /// </summary>
    public static class OxsK
    {
        /// <summary>
        /// The version of the running operating system, as the runtime reports it.
        /// </summary>
        public static Version AJsS => Environment.OSVersion.Version;
    }
}
