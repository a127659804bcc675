using System;
using System.Collections.Generic;
using GzJ;

namespace pzN
{
    /// <summary>
    /// Raised by the package cache (fzY.AzF) when a context leaves it: the context's key, its
    /// packages, and the nested packages that no other entry still holds.
    /// </summary>
    public class Nz3 : EventArgs
    {
        private readonly Guid key;

        private readonly izk value;

        private readonly List<KeyValuePair<Guid, izk>> changedPackages;

        public Nz3(Guid key, izk value, List<KeyValuePair<Guid, izk>> changedPackages)
        {
            this.key = key;
            this.value = value;
            this.changedPackages = changedPackages;
        }
    }
}
