using System;

namespace txn
{
    /// <summary>
    /// Handle to a page package, by its package id, as the API hands it out for a package node or a
    /// link target.
    /// </summary>
    public struct PackageHandle
    {
        private readonly Guid packageId;

        public PackageHandle(Guid packageId)
        {
            this.packageId = packageId;
        }
    }
}
