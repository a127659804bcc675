using Quaratia.DocumentModel.Saving.Team;
using Quaratia.Platform;
using Quaratia.Platform.Storage.RevisionTracking;
using Quaratia.Platform.TeamStatus;
using Xunit;

namespace Quaratia.Tests
{
    // Team projects, check out / check in: an item's repository state and lock decide which team actions it offers and its icon.
    public class TeamItemActionsTests
    {
        // Built the way the team controller (qoX.Dop) builds an item's state: the repository state plus its lock.
        private static TeamItemStatus Item(RepositoryItemState state, RepositoryLockType lockType)
        {
            var lockInfo = new Quaratia.Repository.Serialization.Locker();
            lockInfo.Type = lockType;
            var itemState = new cw3.twV();
            itemState.QsUP(state);
            itemState.QsU9(lockInfo);
            return new TeamItemStatus { Status = itemState };
        }

        [Fact]
        public void CheckedInItemsCanBeCheckedOutAndOnlyTheLocalCheckOutCanBeCheckedIn()
        {
            var checkedIn = Item(RepositoryItemState.None, RepositoryLockType.None);
            Assert.True(checkedIn.CanCheckOut);
            Assert.True(checkedIn.CanGetLatest);
            Assert.False(checkedIn.CanCheckIn);
            Assert.False(checkedIn.CanUndoCheckOut);
            Assert.Equal(IconModifierType.CheckedIn, checkedIn.GetIconModifier());

            var mine = Item(RepositoryItemState.Modified, RepositoryLockType.Local);
            Assert.Equal(TeamLockType.Local, mine.LockType);
            Assert.False(mine.CanCheckOut);
            Assert.False(mine.CanGetLatest);
            Assert.True(mine.CanCheckIn);
            Assert.True(mine.CanUndoCheckOut);
            Assert.Equal(IconModifierType.CheckedOut, mine.GetIconModifier());

            var othersLock = Item(RepositoryItemState.None, RepositoryLockType.External);
            Assert.False(othersLock.CanCheckOut);
            Assert.True(othersLock.CanGetLatest);
            Assert.False(othersLock.CanCheckIn);
            Assert.Equal(IconModifierType.ExternalCheckedOut, othersLock.GetIconModifier());

            var added = Item(RepositoryItemState.New, RepositoryLockType.None);
            Assert.False(added.CanCheckOut);
            Assert.True(added.CanCheckIn);
            Assert.Equal(IconModifierType.NewLocal, added.GetIconModifier());
        }

        [Fact]
        public void AnUnsafeLockOrAConflictLetsTheUserCheckInOrUndoAndAConflictShowsFirst()
        {
            var unsafeLock = Item(RepositoryItemState.None, RepositoryLockType.External);
            unsafeLock.LockType = TeamLockType.Unsafe;
            Assert.Equal(TeamLockType.Unsafe, unsafeLock.LockType);
            Assert.True(unsafeLock.CanCheckIn);
            Assert.True(unsafeLock.CanUndoCheckOut);
            Assert.Equal(IconModifierType.UnsafeCheckOut, unsafeLock.GetIconModifier());
            Assert.True(unsafeLock.DiffersFrom(Item(RepositoryItemState.None, RepositoryLockType.External)));

            var conflicted = Item(RepositoryItemState.Conflicted, RepositoryLockType.External);
            Assert.True(conflicted.CanCheckIn);
            Assert.True(conflicted.CanUndoCheckOut);
            Assert.Equal(IconModifierType.Conflict, conflicted.GetIconModifier());

            // Getting latest would overwrite the local check-out, conflict or not.
            Assert.False(Item(RepositoryItemState.Conflicted, RepositoryLockType.Local).CanGetLatest);
        }
    }
}
