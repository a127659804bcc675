using System;
using System.Collections.Generic;
using System.IO;

namespace Qfp
{
    /// <summary>
    /// Build B's readable project store: opens a stored part by its path or key (UfB.If0, the
    /// package file, is one). Qzj.ezw keeps the store a context was saved from. Build A holds the
    /// same thing as RIxs.VIxF.
    /// </summary>
    public interface BfM
    {
        Stream BF6H(params string[] paths);

        Stream BF6H(global::Storage.FileKey a);

        /// <summary>The keys of the parts stored for the package with this id.</summary>
        List<global::Storage.FileKey> LF6X(Guid id);
    }
}
