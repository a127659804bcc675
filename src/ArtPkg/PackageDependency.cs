/*
 * Models one dependency on a package as a package id paired with an ObjectDependencyType, plus a
 * mutable mark flag. Equality between dependencies looks only at the id and the type, never at the
 * mark. HaveSameDependencies compares two collections by sorting each on package id and then
 * matching the entries position by position.
 */
namespace ArtPkg
{
    using System;
    using System.Linq;
    using Quaratia.Platform.ObjectPersistanceContext;

    public class PackageDependency
    {
        /// <summary>
        /// Readonly, so the type is fixed at construction, while the package id can still be
        /// changed later through SetPackageId.
        /// </summary>
        private readonly ObjectDependencyType dependencyType;
        private Guid packageId;
        /// <summary>
        /// The mark is left out of IsSameAs, so marking an entry never changes how it compares.
        /// </summary>
        private bool isMarked;

        public PackageDependency(Guid id, ObjectDependencyType type)
        {
            dependencyType = type;
            SetPackageId(id);
        }

        public ObjectDependencyType GetDependencyType()
        {
            return dependencyType;
        }

        public bool IsWeak()
        {
            return GetDependencyType() == ObjectDependencyType.WeakPackage;
        }

        public bool IsStrong()
        {
            return GetDependencyType() == ObjectDependencyType.StrongPackage;
        }

        public Guid GetPackageId()
        {
            return packageId;
        }

        public void SetPackageId(Guid id)
        {
            packageId = id;
        }

        public bool GetIsMarked()
        {
            return isMarked;
        }

        public void SetIsMarked(bool value)
        {
            isMarked = value;
        }

        public bool DiffersFrom(PackageDependency other)
        {
            return !IsSameAs(other);
        }

        /// <summary>
        /// A null other gives false, which makes DiffersFrom(null) true.
        /// </summary>
        public bool IsSameAs(PackageDependency other)
        {
            if (other == null)
            {
                return false;
            }
            return GetPackageId() == other.GetPackageId() && GetDependencyType() == other.GetDependencyType();
        }

        /// <summary>
        /// A count mismatch returns false before any pairwise check, and duplicates count, so [A,
        /// A] against [A] is false. For example, {B strong, A weak} and {A weak, B strong} both
        /// sort to A, B and match.
        /// </summary>
        public static bool HaveSameDependencies(global::System.Collections.Generic.IEnumerable<PackageDependency> first, global::System.Collections.Generic.IEnumerable<PackageDependency> second)
        {
            var c = first.OrderBy((global::System.Func<PackageDependency, Guid>)((PackageDependency dep) => dep.GetPackageId())).ToList();
            var d = second.OrderBy((global::System.Func<PackageDependency, Guid>)((PackageDependency dep) => dep.GetPackageId())).ToList();
            if (c.Count != d.Count)
            {
                return false;
            }
            for (int i = 0; i < c.Count; i++)
            {
                if (c[i].DiffersFrom(d[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
