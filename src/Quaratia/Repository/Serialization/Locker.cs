/*
 * Describes who holds a repository lock, from which host and when, with flags for the current
 * user; IsLocal and IsExternal derive from Type and are both false for any other lock type.
 */
using System;
using Quaratia.Platform.Storage.RevisionTracking;

namespace Quaratia.Repository.Serialization
{
    public class Locker
    {
        public string Username { get; set; }

        public DateTime Timestamp { get; set; }

        public string Hostname { get; set; }

        public RepositoryLockType Type { get; set; }

        public bool MyUser { get; set; }

        public bool MyLock { get; set; }

        public string Email { get; set; }

        public Guid TeamProjectId { get; set; }

        public bool IsLocal => Type == RepositoryLockType.Local;
        public bool IsExternal => Type == RepositoryLockType.External;
    }
}
