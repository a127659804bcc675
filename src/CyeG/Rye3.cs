using System;
using Quaratia.DocumentModel.Saving.Team;
using Quaratia.Platform;
using Quaratia.Platform.Storage.RevisionTracking;

namespace CyeG
{
    /// <summary>
    /// Team-sharing state of one stored item, derived on each read from the tracked status (nyez)
    /// and a local unsafe-lock flag (build C uses the readable copy,
    /// Quaratia.Platform.TeamStatus.TeamItemStatus). In iOhd.vOht, State is the local state,
    /// Action the server state and ItemManifest the lock.
    /// </summary>
    public class Rye3
    {
        private bool hasUnsafeLock;
        private Guid packageId;
        private iOhd.vOht status;

        /// <summary>
        /// Most checks throw while no status is set; only lyeE tests for null first.
        /// </summary>
        public bool IsModified
        {
            get { return nyez().State == RepositoryItemState.Modified; }
        }

        public bool xyed()
        {
            return nyez().State == RepositoryItemState.Deleted;
        }

        public bool tyeh()
        {
            return nyez().State == RepositoryItemState.Conflicted;
        }

        /// <summary>An unsafe lock counts as conflicted for the action checks below.</summary>
        public bool LyeQ()
        {
            if (hasUnsafeLock)
            {
                return true;
            }
            return tyeh();
        }

        public bool Syev()
        {
            return nyez().Action == RepositoryItemState.Modified;
        }

        public bool Gyee()
        {
            return nyez().State == RepositoryItemState.New;
        }

        /// <summary>
        /// Only an unlocked item that already exists in the repository can be checked out; a new
        /// one has nothing to check out yet.
        /// </summary>
        public bool OyeW()
        {
            if (ryeJ() == TeamLockType.None)
            {
                return nyez().State != RepositoryItemState.New;
            }
            return false;
        }

        public bool iyeZ()
        {
            return ryeJ() == TeamLockType.Local;
        }

        public bool qyeu()
        {
            return nyez().ItemManifest.eOoQ() == RepositoryLockType.External;
        }

        /// <summary>
        /// Order matters: a local check-out gives false even when the item is also conflicted or
        /// locked elsewhere.
        /// </summary>
        public bool Tyel()
        {
            if (iyeZ())
            {
                return false;
            }
            if (OyeW() || LyeQ())
            {
                return true;
            }
            return qyeu();
        }

        /// <summary>A local lock, an unsafe lock or a conflict each give true.</summary>
        public bool ayek()
        {
            if (iyeZ())
            {
                return true;
            }
            return LyeQ();
        }

        public bool cyeD()
        {
            if (Gyee() || iyeZ())
            {
                return true;
            }
            return LyeQ();
        }

        /// <summary>Same rule as cyeD; change both together.</summary>
        public bool UyeR()
        {
            if (Gyee() || iyeZ())
            {
                return true;
            }
            return LyeQ();
        }

        /// <summary>
        /// Also true for items locked elsewhere or unsafely, since only a local check-out or being
        /// new rules it out.
        /// </summary>
        public bool PyeP()
        {
            if (iyeZ())
            {
                return false;
            }
            return !Gyee();
        }

        public Guid PackageId
        {
            get { return packageId; }
            set { packageId = value; }
        }

        /// <summary>
        /// Priority is unsafe, then local, then external; an item locked both ways reports Local,
        /// so qyeu can be true while this gives Local.
        /// </summary>
        public TeamLockType ryeJ()
        {
            if (hasUnsafeLock)
            {
                return TeamLockType.Unsafe;
            }
            if (nyez().ItemManifest.eOoQ() == RepositoryLockType.Local)
            {
                return TeamLockType.Local;
            }
            if (qyeu())
            {
                return TeamLockType.External;
            }
            return TeamLockType.None;
        }

        /// <summary>
        /// Only the unsafe flag is kept here; any other value clears it, since Local and External
        /// come from the tracked status.
        /// </summary>
        public void lye2(TeamLockType lockType)
        {
            hasUnsafeLock = lockType == TeamLockType.Unsafe;
        }

        public iOhd.vOht nyez()
        {
            return status;
        }

        public void xy0x(iOhd.vOht value)
        {
            status = value;
        }

        /// <summary>
        /// Two null statuses count as equal, and a single null counts as different. Only the
        /// derived flags are compared, so a change in PackageId or in other parts of the status is
        /// not reported.
        /// </summary>
        public bool lyeE(Rye3 other)
        {
            if (nyez() == null)
            {
                return other.nyez() != null;
            }
            if (other.nyez() == null)
            {
                return true;
            }
            if (Gyee() != other.Gyee())
            {
                return true;
            }
            if (tyeh() != other.tyeh())
            {
                return true;
            }
            if (IsModified != other.IsModified)
            {
                return true;
            }
            if (Syev() != other.Syev())
            {
                return true;
            }
            if (iyeZ() != other.iyeZ())
            {
                return true;
            }
            if (qyeu() != other.qyeu())
            {
                return true;
            }
            if (OyeW() != other.OyeW())
            {
                return true;
            }
            return LyeQ() != other.LyeQ();
        }

        /// <summary>
        /// The first match wins, so a conflict hides every other state, and an unsafe lock hides a
        /// lock held by someone else.
        /// </summary>
        public IconModifierType Syew()
        {
            if (tyeh())
            {
                return IconModifierType.Conflict;
            }
            if (LyeQ())
            {
                return IconModifierType.UnsafeCheckOut;
            }
            if (qyeu())
            {
                return IconModifierType.ExternalCheckedOut;
            }
            if (Gyee())
            {
                return IconModifierType.NewLocal;
            }
            if (iyeZ())
            {
                return IconModifierType.CheckedOut;
            }
            return IconModifierType.CheckedIn;
        }

        public Rye3()
        {
            dLvA.DLvO.MTTr();
        }
    }
}
