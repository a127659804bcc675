/*
 * Works out the team revision-control state and allowed actions for one item, using a shared
 * RPTeamStateXID and a local lock flag. Status and lock data come from StateXID, while the
 * LockType setter can force an Unsafe lock that overrides it. The Can* properties combine the
 * derived flags. DiffersFrom compares those flags between two views, and PutIconModifierType maps
 * them to one icon modifier. StateXID must be set before most properties are read, because they
 * dereference it without null checks.
 */
using System;

using Quaratia.Platform;
using Quaratia.Platform.Storage.RevisionTracking;
using Quaratia.DocumentModel.Saving.Team;
using Quaratia.Model.Saving.Team;

namespace Quaratia.Model.Team
{
    public class ViewRito
    {
        /// <summary>
        /// Only the LockType setter changes this flag. When true, LockType reports Unsafe whatever
        /// StateXID holds, and IsResolving is true.
        /// </summary>
        private bool _isLocalLocked;
        private Guid _PackageId;
        private RPTeamStateXID _stateXID;

        public bool IsModified { get { return StateXID.Status == RepositoryItemState.Modified; } }
        public bool IsDeleted { get { return StateXID.Status == RepositoryItemState.Deleted; } }
        public bool IsConflicted { get { return StateXID.Status == RepositoryItemState.Conflicted; } }
        public bool IsResolving { get { return _isLocalLocked || IsConflicted; } }

        /// <summary>
        /// Reads MadeInEnvironment rather than Status, so an item can be Modified by Status yet not
        /// locally modified.
        /// </summary>
        public bool IsLocallyModified { get { return StateXID.MadeInEnvironment == RepositoryItemState.Modified; } }

        public bool IsNew { get { return StateXID.Status == RepositoryItemState.New; } }

        public bool IsCheckedIn
        {
            get
            {
                // Any lock, including the Unsafe flag, means the item is not checked in.
                if (LockType != TeamLockType.None)
                    return false;
                return StateXID.Status != RepositoryItemState.New;
            }
        }

        public bool IsCheckedOutLocal { get {
                if (LockType == TeamLockType.Local)
                    return true;

                return false;
            }
        }

        public bool IsCheckedOutExternal
        {
            get
            {
                return StateXID.Lock.ExternallyLocked;
            }
        }

        public bool CanCheckOut
        {
            get
            {
                // Order matters: a local checkout blocks first. For example, a New item with no
                // lock that is not conflicted fails every test below and cannot be checked out.
                if (IsCheckedOutLocal)
                    return false;

                if (IsCheckedIn)
                    return true;

                if (IsResolving)
                    return true;

                return IsCheckedOutExternal;
            }
        }

        public bool CanUndoCheckOut
        {
            get
            {
                if (IsCheckedOutLocal)
                    return true;
                return IsResolving;
            }
        }

        public bool CanCheckIn
        {
            get
            {
                if (IsNew)
                    return true;
                if (IsCheckedOutLocal)
                    return true;
                return IsResolving;
            }
        }

        public bool CanEdit
        {
            get
            {
                if (IsNew)
                    return true;
                if (IsCheckedOutLocal)
                    return true;
                return IsResolving;
            }
        }

        public bool CanGetChanges
        {
            get
            {
                // A New item has nothing stored yet to fetch changes from.
                if (IsCheckedOutLocal)
                    return false;
                return !IsNew;
            }
        }

        public Guid PackageId
        {
            get { return _PackageId; }
            set { _PackageId = value; }
        }

        public TeamLockType LockType
        {
            get
            {
                // The Unsafe flag wins over both StateXID locks. An item locked both locally and
                // externally reports Local, because that test comes first.
                if (_isLocalLocked)
                    return TeamLockType.Unsafe;

                if (StateXID.Lock.LocallyLocked)
                    return TeamLockType.Local;

                if (StateXID.Lock.ExternallyLocked)
                    return TeamLockType.External;

                return TeamLockType.None;
            }
            // Only records whether the value is Unsafe. Assigning Local, External or None clears
            // the flag and leaves StateXID alone, so the getter then reports the StateXID lock.
            set { _isLocalLocked = (value == TeamLockType.Unsafe); }
        }

        public RPTeamStateXID StateXID { get { return _stateXID; } set { _stateXID = value; } }

        public bool DiffersFrom(ViewRito other)
        {
            // Two missing states count as equal, and a state on only one side counts as a
            // difference.
            if (StateXID == null && other.StateXID == null)
                return false;

            if (StateXID == null && other.StateXID != null)
                return true;

            if (other.StateXID == null)
                return true;

            // Compares derived flags rather than the state objects, so two distinct StateXID
            // instances with matching flags are not different.
            if (IsNew != other.IsNew)
                return true;

            if (IsConflicted != other.IsConflicted)
                return true;

            if (IsModified != other.IsModified)
                return true;

            if (IsLocallyModified != other.IsLocallyModified)
                return true;

            if (IsCheckedOutLocal != other.IsCheckedOutLocal)
                return true;

            if (IsCheckedOutExternal != other.IsCheckedOutExternal)
                return true;

            if (IsCheckedIn != other.IsCheckedIn)
                return true;

            return IsResolving != other.IsResolving;
        }

        public Quaratia.Platform.IconModifierType PutIconModifierType()
        {
            // Checks in priority order. For example, a New item that is also externally locked
            // shows ExternalCheckedOut, since that test comes before IsNew.
            if (IsConflicted)
                return Quaratia.Platform.IconModifierType.Conflict;

            if (IsResolving)
                return Quaratia.Platform.IconModifierType.UnsafeCheckOut;

            if (IsCheckedOutExternal)
                return Quaratia.Platform.IconModifierType.ExternalCheckedOut;

            if (IsNew)
                return Quaratia.Platform.IconModifierType.NewLocal;

            if (IsCheckedOutLocal)
                return Quaratia.Platform.IconModifierType.CheckedOut;

            return Quaratia.Platform.IconModifierType.CheckedIn;
        }
    }
}
