using System;
using Quaratia.Platform.ObjectPersistanceContext;
using Xunit;
using yOlc;

namespace Quaratia.Tests
{
    // Package conversion: two packages' dependency lists match when they hold the same ids with the same kinds, in any order.
    public class PackageDependencyMatchTests
    {
        [Fact]
        public void OrderDoesNotMatterButKindIdAndCountDo()
        {
            var p = Guid.NewGuid();
            var q = Guid.NewGuid();
            var r = Guid.NewGuid();
            var mine = new[] { new Dependency(p, ObjectDependencyType.StrongPackage), new Dependency(q, ObjectDependencyType.WeakPackage) };

            Assert.True(Dependency.EqualsExactForPackageConversion(mine,
                new[] { new Dependency(q, ObjectDependencyType.WeakPackage), new Dependency(p, ObjectDependencyType.StrongPackage) }));

            Assert.False(Dependency.EqualsExactForPackageConversion(mine,
                new[] { new Dependency(p, ObjectDependencyType.StrongPackage), new Dependency(q, ObjectDependencyType.StrongPackage) }));
            Assert.False(Dependency.EqualsExactForPackageConversion(mine,
                new[] { new Dependency(p, ObjectDependencyType.StrongPackage), new Dependency(r, ObjectDependencyType.WeakPackage) }));
            Assert.False(Dependency.EqualsExactForPackageConversion(mine,
                new[] { new Dependency(p, ObjectDependencyType.StrongPackage) }));
        }
    }
}
