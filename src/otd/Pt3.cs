/*
 * Derives team-collaboration status for one tracked repository item from two inputs: the item
 * stored through RgPE and an unsafe-lock flag set through CgPn. The boolean queries read states
 * through the item's WYDP, bYDM and qYDz results, and several of them build on ugPY's lock type
 * and on PgZM. ygZK compares every derived status with another instance, and ygZf collapses them
 * into one icon modifier. The item must be assigned before any query except ygZK, because the
 * others dereference it.
 */
using System;
using Quaratia.DocumentModel.Saving.Team;
using Quaratia.Platform;
using Quaratia.Platform.Storage.RevisionTracking;
using nj3 = global::Quaratia.Repository.RepositoryItem;

namespace otd
{
    public class Pt3
    {
        /// <summary>
        /// Set only by CgPn; when true, it outranks whatever lock the item itself reports.
        /// </summary>
        private bool isUnsafeLock;

        private Guid packageId;
        
        private nj3 trackedItem;
        
        public bool IsModified
        {
            get { return zgPI().WYDP() == RepositoryItemState.Modified; }
        }

        public bool WgZZ()
        {
            return zgPI().WYDP() == RepositoryItemState.Deleted;
        }

        public bool RgZW()
        {
            return zgPI().WYDP() == RepositoryItemState.Conflicted;
        }

        /// <summary>
        /// True for an unsafe lock, or for a conflicted item even when no unsafe lock is held.
        /// </summary>
        public bool PgZM()
        {
            if (isUnsafeLock)
            {
                return true;
            }
            
            return RgZW();
        }

        public bool agZH()
        {
            return zgPI().bYDM() == RepositoryItemState.Modified;
        }

        public bool JgZD()
        {
            return zgPI().WYDP() == RepositoryItemState.New;
        }

        /// <summary>
        /// True only when no lock of any kind is held and the item is not New.
        /// </summary>
        public bool sgZv()
        {
            if (ugPY() == TeamLockType.None)
            {
                return zgPI().WYDP() != RepositoryItemState.New;
            }
            
            return false;
        }

        public bool MgZB()
        {
            return ugPY() == TeamLockType.Local;
        }

        public bool OgZN()
        {
            return zgPI().qYDz().IsExternal;
        }

        /// <summary>
        /// A local lock returns false at once. Otherwise, with the unsafe flag set, sgZv is false
        /// because ugPY returns Unsafe, but PgZM is true, so the result is true.
        /// </summary>
        public bool ggZC()
        {
            if (MgZB())
            {
                return false;
            }

            if (sgZv() || PgZM())
            {
                return true;
            }

            return OgZN();
        }

        public bool sgZt()
        {
            if (MgZB())
            {
                return true;
            }

            return PgZM();
        }

        public bool rgPr()
        {
            if (JgZD() || MgZB())
            {
                return true;
            }

            return PgZM();
        }

        public bool ngP7()
        {
            if (JgZD() || MgZB())
            {
                return true;
            }
            
            return PgZM();
        }

        public bool ogPO()
        {
            if (MgZB())
            {
                return false;
            }

            return !JgZD();
        }

        public Guid PackageId
        {
            get { return packageId; }
            set
            {
                if (!(packageId == value)) packageId = value;
            }
        }

        /// <summary>
        /// The checks run in priority order: the unsafe flag wins over the item's local flag, and
        /// the local flag over the external flag.
        /// </summary>
        public TeamLockType ugPY()
        {
            if (isUnsafeLock)
            {
                return TeamLockType.Unsafe;
            }
            if (zgPI().qYDz().IsLocal)
            {
                return TeamLockType.Local;
            }
            if (zgPI().qYDz().IsExternal)
            {
                return TeamLockType.External;
            }

            return TeamLockType.None;
        }

        /// <summary>
        /// Only Unsafe is stored here; passing any other type clears the flag, and ugPY then falls
        /// back to the item's own lock flags.
        /// </summary>
        public void CgPn(TeamLockType lockType)
        {
            if (!(isUnsafeLock == (lockType == TeamLockType.Unsafe))) isUnsafeLock = lockType == TeamLockType.Unsafe;
        }

        public nj3 zgPI()
        {
            return trackedItem;
        }

        public void RgPE(nj3 value)
        {
            if (!(trackedItem == value)) trackedItem = value;
        }

        /// <summary>
        /// Returns true as soon as one derived status differs. Two missing items count as
        /// unchanged, and exactly one missing item counts as changed, before any query dereferences
        /// an item.
        /// </summary>
        public bool ygZK(Pt3 other)
        {
            if (zgPI() == null && other.zgPI() == null)
            {
                return false;
            }

            if (zgPI() == null || other.zgPI() == null)
            {
                return true;
            }

            if (JgZD() != other.JgZD())
            {
                return true;
            }

            if (RgZW() != other.RgZW())
            {
                return true;
            }

            if (IsModified != other.IsModified)
            {
                return true;
            }

            if (agZH() != other.agZH())
            {
                return true;
            }

            if (MgZB() != other.MgZB())
            {
                return true;
            }

            if (OgZN() != other.OgZN())
            {
                return true;
            }

            if (sgZv() != other.sgZv())
            {
                return true;
            }

            return PgZM() != other.PgZM();
        }

        /// <summary>
        /// The first matching case wins. For example, a New item that is also conflicted gets
        /// Conflict, not NewLocal.
        /// </summary>
        public IconModifierType ygZf()
        {
            if (RgZW())
            {
                return IconModifierType.Conflict;
            }

            if (PgZM())
            {
                return IconModifierType.UnsafeCheckOut;
            }

            if (OgZN())
            {
                return IconModifierType.ExternalCheckedOut;
            }

            if (JgZD())
            {
                return IconModifierType.NewLocal;
            }

            if (MgZB())
            {
                return IconModifierType.CheckedOut;
            }
            
            return IconModifierType.CheckedIn;
        }
    }
}
