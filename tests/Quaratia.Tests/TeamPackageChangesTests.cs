using System;
using oP8;
using Quaratia.DocumentModel.Saving;
using Quaratia.Team;
using Xunit;

namespace Quaratia.Tests
{
    // Team projects, get / send changes: the team controller (qoX.Dop) reports which packages changed; an open page,
    // panel or item view reacts only when the report names its own package (f08c, Y08e).
    public class TeamPackageChangesTests
    {
        private sealed class Package : gzw.qzn
        {
            public Package() : base(Guid.NewGuid(), Guid.NewGuid())
            {
            }

            public override string TypeName => nameof(Package);
        }

        private sealed class SubPackage : gzw.qzn
        {
            public SubPackage() : base(Guid.NewGuid(), Guid.NewGuid())
            {
            }

            public override bool IsSubPackage => true;

            public override string TypeName => nameof(SubPackage);
        }

        [Fact]
        public void OnlyThePackagesTheReportNamesReactWhateverTheirAction()
        {
            var renamed = new Package();
            var nested = new SubPackage();
            var untouched = new Package();
            var report = new TeamPackageActionsEventArgs(new[]
            {
                new ValueTypes.ValuePair<Guid, TeamPackageAction>(renamed.WCEd(), TeamPackageAction.Rename),
                // A nested diagram is reported under its package id.
                new ValueTypes.ValuePair<Guid, TeamPackageAction>(nested.PackageId, TeamPackageAction.StatusChanged),
            });

            Assert.True(report.f08c(renamed));
            Assert.True(report.f08c(nested));
            Assert.True(report.Y08e(renamed.WCEd()));
            Assert.False(report.f08c(untouched));
            Assert.False(report.Y08e(untouched.PackageId));
            Assert.False(report.f08c(null));

            // The single-package form the controller raises after a status change or a removal.
            var removed = new TeamPackageActionsEventArgs(untouched.WCEd(), TeamPackageAction.Removed);
            Assert.True(removed.f08c(untouched));
            Assert.False(removed.f08c(renamed));
        }
    }
}
