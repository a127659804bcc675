using System;

namespace Tz6
{
    /// <summary>
    /// Build B's cache of loaded packages, keyed by package id and sub-package id (a default
    /// sub-package id is the package itself). Reading a package passes the cache on, so packages
    /// that refer to each other are loaded once (build A: eOKA.DOKO; sDJ.zDo and RzR.IzY hold it).
    /// </summary>
    public interface xzH
    {
        /// <summary>The cached package, or null when it is not loaded.</summary>
        SzW.rz2 this[Guid packageId, Guid subId] { get; set; }

        bool ContainsKey(Guid packageId, Guid subId, bool flag);

        /// <summary>Loads the package into the cache and returns it; root seeds a new one.</summary>
        SzW.rz2 yFs3(Guid packageId, Guid subId, SzW.rz2 root);
    }
}
