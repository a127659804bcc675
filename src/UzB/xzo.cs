using System;
using Quaratia.Platform.ObjectPersistanceContext;

namespace UzB
{
    /// <summary>
    /// Build C's package dependency: the id of a package another package links to, and whether
    /// the link is strong (a master placed on it) or weak (a page shown as a screenshot). Build A
    /// holds the same class as yOlc.Dependency.
    /// </summary>
    public class xzo
    {
        private readonly ObjectDependencyType kind;
        private readonly Guid packageId;

        public xzo(Guid packageId, ObjectDependencyType kind)
        {
            this.packageId = packageId;
            this.kind = kind;
        }

        public bool IsWeak => kind == ObjectDependencyType.WeakPackage;

        public bool IsStrong => kind == ObjectDependencyType.StrongPackage;

        /// <summary>The id of the package linked to.</summary>
        public Guid Emhw() => packageId;
    }
}
