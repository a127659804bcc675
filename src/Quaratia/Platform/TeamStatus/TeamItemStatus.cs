/*
 * Derives an item's team-storage state and the commands allowed on it from two inputs: a twV held
 * in Status, and a flag recorded when LockType is assigned Unsafe. The state queries compare
 * accessors of Status against RepositoryItemState values, and the command checks such as
 * CanCheckOut, CanGetLatest and CanCheckIn are built from those queries. DiffersFrom compares two
 * instances query by query, and GetIconModifier picks one icon modifier by fixed priority. Status
 * must be set before any query is read, because the queries dereference it.
 */
using Quaratia.DocumentModel.Saving.Team;
using Quaratia.Platform;
using Quaratia.Platform.Storage.RevisionTracking;
using cw3;
using System;
using VxDz;

namespace Quaratia.Platform.TeamStatus
{
    public class TeamItemStatus
    {
        /// <summary>
        /// Set only by the LockType setter; when true it overrides whatever lock Status reports.
        /// </summary>
        private bool hasUnsafeLock;
        private Guid packageId;
        private twV status;

        public bool IsModified
        {
            get
            {
                return Status.csUg() == RepositoryItemState.Modified;
            }
        }

        public bool IsDeleted
        {
            get
            {
                return Status.csUg() == RepositoryItemState.Deleted;
            }
        }

        public bool IsConflicted
        {
            get
            {
                return Status.csUg() == RepositoryItemState.Conflicted;
            }
        }

        public bool IsUnsafeOrConflicted
        {
            get
            {
                if (hasUnsafeLock)
                {
                    return true;
                }
                return IsConflicted;
            }
        }

        /// <summary>
        /// Reads zsU3 rather than csUg, so it can disagree with IsModified.
        /// </summary>
        public bool IsContentModified
        {
            get
            {
                return Status.zsU3() == RepositoryItemState.Modified;
            }
        }

        public bool IsNew
        {
            get
            {
                return Status.csUg() == RepositoryItemState.New;
            }
        }

        public bool CanCheckOut
        {
            get
            {
                // True only when there is no lock of any kind, unsafe included, and the item is
                // not New.
                if (LockType == TeamLockType.None)
                {
                    return !(Status.csUg() == RepositoryItemState.New);
                }
                return false;
            }
        }

        public bool IsCheckedOut
        {
            get
            {
                return LockType == TeamLockType.Local;
            }
        }

        public bool IsCheckedOutByOther
        {
            get
            {
                return Status.esUd().IsExternal;
            }
        }

        public bool CanGetLatest
        {
            get
            {
                // Order decides the result: a local checkout blocks it, and an unlocked item that
                // is not New allows it. Otherwise it is allowed for an unsafe or conflicted item,
                // or for one locked by another. For example, an item locked only externally fails
                // CanCheckOut and IsUnsafeOrConflicted, then returns IsCheckedOutByOther, which is
                // true.
                if (IsCheckedOut)
                {
                    return false;
                }
                if (CanCheckOut)
                {
                    return true;
                }
                if (!IsUnsafeOrConflicted)
                {
                    return IsCheckedOutByOther;
                }
                return true;
            }
        }

        public bool CanUndoCheckOut
        {
            get
            {
                if (IsCheckedOut)
                {
                    return true;
                }
                return IsUnsafeOrConflicted;
            }
        }

        public bool CanCheckIn
        {
            get
            {
                if (IsNew)
                {
                    return true;
                }
                if (IsCheckedOut)
                {
                    return true;
                }
                return IsUnsafeOrConflicted;
            }
        }

        /// <summary>
        /// Same conditions as CanCheckIn.
        /// </summary>
        public bool CanSubmit
        {
            get
            {
                if (IsNew)
                {
                    return true;
                }
                if (IsCheckedOut)
                {
                    return true;
                }
                return IsUnsafeOrConflicted;
            }
        }

        public bool IsCheckedIn
        {
            get
            {
                // True for any item that is neither New nor locally locked, so conflicted, unsafe
                // and deleted items all count as checked in.
                if (IsCheckedOut)
                {
                    return false;
                }
                return !IsNew;
            }
        }

        public Guid PackageId
        {
            get
            {
                return packageId;
            }
            set
            {
                packageId = value;
            }
        }

        public TeamLockType LockType
        {
            get
            {
                // Priority is Unsafe, then Local, then External, then None, so an unsafe flag
                // hides any lock that Status reports.
                if (hasUnsafeLock)
                {
                    return TeamLockType.Unsafe;
                }
                if (Status.esUd().IsLocal)
                {
                    return TeamLockType.Local;
                }
                if (Status.esUd().IsExternal)
                {
                    return TeamLockType.External;
                }
                return TeamLockType.None;
            }
            set
            {
                // Only whether the value is Unsafe is stored; assigning Local, External or None
                // clears the flag and leaves those lock kinds to Status.
                hasUnsafeLock = (value == TeamLockType.Unsafe);
            }
        }

        public twV Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        public bool DiffersFrom(TeamItemStatus other)
        {
            // A null Status on both sides counts as equal, and on one side as different. The
            // queries below are read only once both are non-null, since they dereference Status.
            // PackageId and IsDeleted are not compared, and other must not be null.
            if (Status == null)
            {
                return other.Status != null;
            }
            if (other.Status == null)
            {
                return true;
            }
            if (IsNew != other.IsNew)
            {
                return true;
            }
            if (IsConflicted != other.IsConflicted)
            {
                return true;
            }
            if (IsModified != other.IsModified)
            {
                return true;
            }
            if (IsContentModified != other.IsContentModified)
            {
                return true;
            }
            if (IsCheckedOut != other.IsCheckedOut)
            {
                return true;
            }
            if (IsCheckedOutByOther != other.IsCheckedOutByOther)
            {
                return true;
            }
            if (CanCheckOut != other.CanCheckOut)
            {
                return true;
            }
            return IsUnsafeOrConflicted != other.IsUnsafeOrConflicted;
        }

        public IconModifierType GetIconModifier()
        {
            // Checks run from the highest priority down. Conflicted comes first because
            // IsUnsafeOrConflicted is also true for conflicts, so the UnsafeCheckOut branch is
            // reached only for an unsafe lock without a conflict.
            if (IsConflicted)
            {
                return IconModifierType.Conflict;
            }
            if (IsUnsafeOrConflicted)
            {
                return IconModifierType.UnsafeCheckOut;
            }
            if (IsCheckedOutByOther)
            {
                return IconModifierType.ExternalCheckedOut;
            }
            if (IsNew)
            {
                return IconModifierType.NewLocal;
            }
            if (IsCheckedOut)
            {
                return IconModifierType.CheckedOut;
            }
            return IconModifierType.CheckedIn;
        }

        public TeamItemStatus()
        {
            // Runs before any field is assigned; Status stays null until it is set.
            txDm.oWct5B();
        }
    }
}
