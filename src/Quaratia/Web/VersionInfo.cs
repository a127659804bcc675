using System;
using System.Reflection;

namespace Quaratia.Web
{
    /// <summary>
    /// The running program's version; its text is what the browser's user agent string shows.
    /// </summary>
    public sealed class VersionInfo
    {
        public static readonly VersionInfo Instance = new VersionInfo();

        private readonly Version version = Assembly.GetExecutingAssembly().GetName().Version;

        public override string ToString()
        {
            return version.ToString();
        }
    }
}
