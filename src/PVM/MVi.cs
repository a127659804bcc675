using System;
using System.Collections.Generic;
using System.IO;

namespace PVM
{
    /// <summary>
    /// Build C's project store: opens a stored part by its key (a path converts to one). The
    /// package file (GVD.dVe) and the folder store (aVu.hVq) are stores; zzz.yzm keeps the store a
    /// context was saved from. Build B holds the same thing as Qfp.BfM, build A as RIxs.VIxF.
    /// </summary>
    public interface MVi
    {
        /// <summary>The stored part under key, opened for reading.</summary>
        Stream NC5e(VV5.HVg key);

        /// <summary>The keys of the parts stored for the package with this id.</summary>
        IEnumerable<VV5.HVg> HC5n(Guid packageId);
    }
}
