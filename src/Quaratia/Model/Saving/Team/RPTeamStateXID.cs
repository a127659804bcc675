using Quaratia.Platform.Storage.RevisionTracking;

namespace Quaratia.Model.Saving.Team
{
    /// <summary>
    /// A team item's state against the repository: its status there, the change made in this
    /// environment, and who holds its lock.
    /// </summary>
    public class RPTeamStateXID
    {
        public RepositoryItemState Status { get; set; }

        public RepositoryItemState MadeInEnvironment { get; set; }

        public LockState Lock { get; set; } = new LockState();

        public class LockState
        {
            public bool LocallyLocked { get; set; }

            public bool ExternallyLocked { get; set; }
        }
    }
}
