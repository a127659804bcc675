using System;
using Quaratia.DocumentModel.Saving.Team;
using Quaratia.Platform;
using Quaratia.Platform.Storage.RevisionTracking;

namespace vB3
{
    /// <summary>
    /// Team-sharing state of one stored item, derived on each read from the tracked status (c02l)
    /// and a local unsafe-lock flag (build B holds it as otd.Pt3; the readable copy is
    /// Quaratia.Platform.TeamStatus.TeamItemStatus).
    /// </summary>
    public class EBV
    {
        private bool hasUnsafeLock;
        private Guid packageId;
        private cw3.twV status;

        /// <summary>
        /// Most checks throw while no status is set; only b0Vj tests for null first.
        /// </summary>
        public bool IsModified
        {
            get { return c02l().csUg() == RepositoryItemState.Modified; }
        }

        public bool g02w()
        {
            return c02l().csUg() == RepositoryItemState.Deleted;
        }

        public bool v02W()
        {
            return c02l().csUg() == RepositoryItemState.Conflicted;
        }

        /// <summary>An unsafe lock counts as conflicted for the action checks below.</summary>
        public bool H02y()
        {
            if (hasUnsafeLock)
            {
                return true;
            }
            return v02W();
        }

        public bool j020()
        {
            return c02l().zsU3() == RepositoryItemState.Modified;
        }

        public bool Q02s()
        {
            return c02l().csUg() == RepositoryItemState.New;
        }

        /// <summary>
        /// Only an unlocked item that already exists in the repository can be checked out; a new
        /// one has nothing to check out yet.
        /// </summary>
        public bool f02h()
        {
            if (W02G() == TeamLockType.None)
            {
                return c02l().csUg() != RepositoryItemState.New;
            }
            return false;
        }

        public bool q02J()
        {
            return W02G() == TeamLockType.Local;
        }

        public bool C02q()
        {
            return c02l().esUd().vsYR();
        }

        /// <summary>
        /// Order matters: a local check-out gives false even when the item is also conflicted or
        /// locked elsewhere.
        /// </summary>
        public bool Q02O()
        {
            if (q02J())
            {
                return false;
            }
            if (f02h() || H02y())
            {
                return true;
            }
            return C02q();
        }

        /// <summary>A local lock, an unsafe lock or a conflict each give true.</summary>
        public bool T02x()
        {
            if (q02J())
            {
                return true;
            }
            return H02y();
        }

        public bool R02i()
        {
            if (Q02s() || q02J())
            {
                return true;
            }
            return H02y();
        }

        /// <summary>Same rule as R02i; change both together.</summary>
        public bool Y02P()
        {
            if (Q02s() || q02J())
            {
                return true;
            }
            return H02y();
        }

        /// <summary>
        /// Also true for items locked elsewhere or unsafely, since only a local check-out or being
        /// new rules it out.
        /// </summary>
        public bool B023()
        {
            if (q02J())
            {
                return false;
            }
            return !Q02s();
        }

        public Guid PackageId
        {
            get { return packageId; }
            set { packageId = value; }
        }

        /// <summary>
        /// Priority is unsafe, then local, then external; an item locked both ways reports Local,
        /// so C02q can be true while this gives Local.
        /// </summary>
        public TeamLockType W02G()
        {
            if (hasUnsafeLock)
            {
                return TeamLockType.Unsafe;
            }
            if (c02l().esUd().JsY4())
            {
                return TeamLockType.Local;
            }
            if (c02l().esUd().vsYR())
            {
                return TeamLockType.External;
            }
            return TeamLockType.None;
        }

        /// <summary>
        /// Only the unsafe flag is kept here; any other value clears it, since Local and External
        /// come from the tracked status.
        /// </summary>
        public void b02E(TeamLockType lockType)
        {
            hasUnsafeLock = lockType == TeamLockType.Unsafe;
        }

        public cw3.twV c02l()
        {
            return status;
        }

        public void I02Z(cw3.twV value)
        {
            status = value;
        }

        /// <summary>
        /// Two null statuses count as equal, and a single null counts as different. Only the
        /// derived flags are compared, so a change in PackageId or in other parts of the status is
        /// not reported.
        /// </summary>
        public bool b0Vj(EBV other)
        {
            if (c02l() == null)
            {
                return other.c02l() != null;
            }
            if (other.c02l() == null)
            {
                return true;
            }
            if (Q02s() != other.Q02s())
            {
                return true;
            }
            if (v02W() != other.v02W())
            {
                return true;
            }
            if (IsModified != other.IsModified)
            {
                return true;
            }
            if (j020() != other.j020())
            {
                return true;
            }
            if (q02J() != other.q02J())
            {
                return true;
            }
            if (C02q() != other.C02q())
            {
                return true;
            }
            if (f02h() != other.f02h())
            {
                return true;
            }
            return H02y() != other.H02y();
        }

        /// <summary>
        /// The first match wins, so a conflict hides every other state, and an unsafe lock hides a
        /// lock held by someone else.
        /// </summary>
        public IconModifierType P0VL()
        {
            if (v02W())
            {
                return IconModifierType.Conflict;
            }
            if (H02y())
            {
                return IconModifierType.UnsafeCheckOut;
            }
            if (C02q())
            {
                return IconModifierType.ExternalCheckedOut;
            }
            if (Q02s())
            {
                return IconModifierType.NewLocal;
            }
            if (q02J())
            {
                return IconModifierType.CheckedOut;
            }
            return IconModifierType.CheckedIn;
        }
    }
}
