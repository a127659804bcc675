using System;
using fzY;
using Xunit;

namespace Quaratia.Tests
{
    // Team projects: when the team's package list is refreshed, the package cache keeps the
    // packages on the list and drops the others.
    public class PackageCacheKeepTests
    {
        private sealed class Package : gzw.qzn
        {
            public Package() : base(Guid.NewGuid(), Guid.NewGuid())
            {
            }

            public override string TypeName => nameof(Package);
        }

        [Fact]
        public void TheListedPackagesStayAndTheOthersGo()
        {
            var cache = new AzF();
            Guid listed = Guid.NewGuid(), unlisted = Guid.NewGuid();
            cache.Kmtb(listed, Guid.Empty, new Package());
            cache.Kmtb(unlisted, Guid.Empty, new Package());

            cache.Bmt7(new[] { listed });

            Assert.True(cache.ContainsKey(listed));
            Assert.False(cache.ContainsKey(unlisted));
        }
    }
}
