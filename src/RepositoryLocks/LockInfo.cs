/*
 * Describes a lock on a repository item: its holder, computer, time and item, plus flags for local
 * or external type, current-user ownership and staleness.
 */
using System;
using Quaratia.Platform.Storage.RevisionTracking;

namespace RepositoryLocks
{
    public class LockInfo
    {
        public string OwnerName { get; set; }

        public DateTime LockedAt { get; set; }

        public string ItemName { get; set; }

        public RepositoryLockType LockType { get; set; }

        /// <summary>
        /// Computed from LockType rather than stored; it and IsExternal are both false when
        /// LockType is neither value.
        /// </summary>
        public bool IsLocal
        {
            get { return LockType == RepositoryLockType.Local; }
        }

        public bool IsExternal
        {
            get { return LockType == RepositoryLockType.External; }
        }

        public bool IsOwnedByCurrentUser { get; set; }

        public bool IsStale { get; set; }

        public string ComputerName { get; set; }

        public Guid ItemId { get; set; }

        public LockInfo()
        {
        }
    }
}
