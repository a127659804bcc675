/*
 * Dependency pairs a package id with an ObjectDependencyType, and its equality for package
 * conversion compares only Kind and PackageId, ignoring DebugNonVisibleSelf.
 * EqualsExactForPackageConversion builds on that per-item test to compare whole collections
 * regardless of their input order.
 */
namespace yOlc
{
    using LVaf;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Quaratia.Platform.ObjectPersistanceContext;

    using Microsoft.FSharp.Core;

    public class Dependency
    {
        private readonly ObjectDependencyType _kind;

        public Dependency(Guid dep,
            ObjectDependencyType kind)
        {
            this.PackageId = dep;
            this._kind = kind;
        }

        public ObjectDependencyType Kind => this._kind;

        /// <summary>
        /// A kind other than WeakPackage or StrongPackage makes both IsWeak and IsStrong false.
        /// </summary>
        public bool IsWeak => this.Kind == ObjectDependencyType.WeakPackage;

        public bool IsStrong => this.Kind == ObjectDependencyType.StrongPackage;

        public Guid PackageId
        {
            get;
            set;
        }

        public bool DebugNonVisibleSelf
        {
            get;
            set;
        }

        public bool DiffersForPackageConversion(Dependency dep) => !this.EqualsForPackageConversion(dep);

        /// <summary>
        /// A null argument counts as unequal, so DiffersForPackageConversion(null) returns true.
        /// </summary>
        public bool EqualsForPackageConversion(Dependency dep) => dep != null && this.Kind == dep.Kind && this.PackageId == dep.PackageId;

        public static bool EqualsExactForPackageConversion(IEnumerable<Dependency> a, IEnumerable<Dependency> b)
        {
            // Sorting both sides by PackageId lets items be paired by position. OrderBy is stable,
            // so entries sharing a PackageId keep their input order when paired.
            var deps1 = a.OrderBy(dep => dep.PackageId).ToList();
            var deps2 = b.OrderBy(dep => dep.PackageId).ToList();

            // Lists of 2 and 3 items return false here before any item is compared.
            if (deps1.Count != deps2.Count)
            {
                return false;
            }

            for (int i = 0; i < deps1.Count; i++)
            {
                if (deps1[i].DiffersForPackageConversion(deps2[i]))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
