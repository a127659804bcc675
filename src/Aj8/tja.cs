using System;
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

        /// <summary>A repository's manifest (build C: Lwp.KxC2).</summary>
        public class Urh1
        {
            public Guid RepositoryId { get; set; }
        }

        /// <summary>The version record of one file, by file id (build C: Lwp.ExCv).</summary>
        public class GrhF
        {
        }
    }
}
