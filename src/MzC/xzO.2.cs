using System;
using System.Collections.Generic;

namespace MzC
{
    /// <summary>
    /// The part of xzO that looks linked packages up in the design document (mryS.bryn.UnOh), kept
    /// apart while that half of bryn is out of the build.
    /// </summary>
    public partial class xzO
    {
        /// <summary>
        /// Like nnrQ, but follows the links through the document's packages, so the result holds
        /// indirect links too. An id with no package in the document is skipped with everything
        /// below it.
        /// </summary>
        public HashSet<Guid> inrL(bool includeStrong = true, bool includeWeak = true)
        {
            HashSet<Guid> ids = new HashSet<Guid>();
            CollectDependencies(this, ids, includeStrong, includeWeak);
            return ids;
        }

        private void CollectDependencies(xzO package, HashSet<Guid> result, bool includeStrong, bool includeWeak)
        {
            foreach (yOlc.Dependency dependency in package.dependencies)
            {
                if (includeStrong && dependency.IsStrong || includeWeak && dependency.IsWeak)
                {
                    xzO linked = (TngZ() as mryS.bryn)?.UnOh(dependency.PackageId);
                    // The id is added before the walk goes down, so a cycle stops at a known id.
                    if (linked == null || !result.Add(dependency.PackageId))
                    {
                        continue;
                    }
                    CollectDependencies(linked, result, includeStrong, includeWeak);
                }
            }
        }
    }
}
