using System;
using System.Linq;
using Quaratia.Platform.Storage.RevisionTracking;
using Quaratia.Repository.Serialization;

namespace cw3
{
    /// <summary>
    /// Repository status of one stored item: local and server state, the lock, the item's paths
    /// and, for a conflict, who made the server change. Build C's copy of the readable
    /// Quaratia.Repository.RepositoryItem; the lock is the readable Locker.
    /// </summary>
    public class twV
    {
        private RepositoryItemState localState;
        private RepositoryItemState remoteState;
        private string[] parents;
        private bool locked;
        private string[] path;
        private string[] pathInRepo;
        private Locker lockInfo;
        private string commitAuthor;
        private Guid commitAuthorId;

        public bool Locked
        {
            get { return locked; }
            set { locked = value; }
        }

        public RepositoryItemState csUg()
        {
            return localState;
        }

        public void QsUP(RepositoryItemState value)
        {
            localState = value;
        }

        public RepositoryItemState zsU3()
        {
            return remoteState;
        }

        public void HsU1(RepositoryItemState value)
        {
            remoteState = value;
        }

        public Locker esUd()
        {
            return lockInfo;
        }

        public void QsU9(Locker value)
        {
            lockInfo = value;
        }

        /// <summary>The item's own store path; every check below reads its segments.</summary>
        public string[] vsUQ()
        {
            return parents;
        }

        public void zsUG(string[] value)
        {
            parents = value;
        }

        /// <summary>The base copy's path, set when a conflict is found.</summary>
        public string[] nsU7()
        {
            return path;
        }

        public void FsUo(string[] value)
        {
            path = value;
        }

        public void VsUb(string[] value)
        {
            pathInRepo = value;
        }

        /// <summary>Author of the server change behind a conflict.</summary>
        public string fsU4()
        {
            return commitAuthor;
        }

        public void ksUO(string value)
        {
            commitAuthor = value;
        }

        public Guid nsUx()
        {
            return commitAuthorId;
        }

        public void HsUa(Guid value)
        {
            commitAuthorId = value;
        }

        /// <summary>
        /// The project's own document. The segment tests here throw when the path is null or
        /// empty.
        /// </summary>
        public bool bsUF()
        {
            return parents.Last() == wxDc.FxDB.bJku(223824);
        }

        /// <summary>Ends in the sub-package segment but fails the GUID test of IsSubPackage.</summary>
        private bool IsOtherSubpackage()
        {
            return parents.Last() == wxDc.FxDB.bJku(215234) && !IsSubPackage();
        }

        /// <summary>
        /// Items that stand for a package: the project's own document, or a sub-package entry that
        /// is not a dependency of it.
        /// </summary>
        public bool HsU5()
        {
            if (bsUF())
            {
                return true;
            }
            if (IsOtherSubpackage())
            {
                return !IsPackageDependency;
            }
            return false;
        }

        public bool XsU6()
        {
            return IsOtherSubpackage();
        }

        /// <summary>
        /// At least three segments ending in the sub-package segment, the two before it both
        /// GUIDs.
        /// </summary>
        private bool IsSubPackage()
        {
            int count = parents.Length;
            if (parents.Last() != wxDc.FxDB.bJku(215234) || count <= 2)
            {
                return false;
            }
            Guid ignore;
            return Guid.TryParse(parents[count - 3], out ignore) && Guid.TryParse(parents[count - 2], out ignore);
        }

        public bool IsPackageDependency
        {
            get
            {
                if (IsSubPackage())
                {
                    return true;
                }
                return parents.Last() == wxDc.FxDB.bJku(223802) || parents.Last() == wxDc.FxDB.bJku(42134);
            }
        }

        /// <summary>True whenever the path ends in the sub-package segment, GUIDs or not.</summary>
        public bool isUc()
        {
            if (IsOtherSubpackage())
            {
                return true;
            }
            return IsSubPackage();
        }
    }
}
