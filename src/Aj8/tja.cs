using System.Collections.Generic;

namespace Aj8
{
    /// <summary>
    /// Build B's team workspace client. Build C's twin is AwX.Lwp, the readable one
    /// Quaratia.Platform.Storage.SpecStorage.AXStorage.
    /// </summary>
    public partial class tja
    {
        /// <summary>Joins path segments with '/', e.g. {"a","b"} gives "a/b".</summary>
        public static string RYaB(object paths) => string.Join("/", (IEnumerable<string>)paths);
    }
}
