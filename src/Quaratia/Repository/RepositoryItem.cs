/*
 * Holds one repository entry as a mutable record (text, id, local and remote state, lock data and
 * path arrays) behind plain properties. The classification properties read the last segment of
 * Parents, and for subpackages the two before it, comparing them with the item's own id or with
 * three static segment strings. They build on one another, so IsPackageDependency,
 * IsOwnOrOtherSubpackage and BelongsToSubpackage all rest on IsSubPackage. Parents must be set and
 * non-empty before any of them is read, since Last() throws on a null or empty array.
 */
using System;
using System.IO;
using System.Linq;
using Quaratia.Platform.Storage.RevisionTracking;
using Quaratia.Repository.Serialization;

namespace Quaratia.Repository
{
    public partial class RepositoryItem
    {
        private string _text;
        private Guid _guid;
        private RepositoryItemState _localState;
        private RepositoryItemState _remoteState;
        private string[] _parents;
        private bool _locked;
        private string[] _subpackageInfo;
        private string[] _pathInRepo;
        private Locker _lock;

        // Parent-path segments, the same hidden strings build C's twin cw3.twV compares with.
        private static readonly string localCommentsOn = wxDc.FxDB.bJku(215234);
        private static readonly string localCommentsStored = wxDc.FxDB.bJku(223802);
        private static readonly string localCommentsDefault = wxDc.FxDB.bJku(42134);

        public string Text { get { return _text; } set { _text = value; } }
        public Guid Id { get { return _guid; } set { _guid = value; } }
        public RepositoryItemState LocalState { get { return _localState; } set { _localState = value; } }
        public RepositoryItemState RemoteState { get { return _remoteState; } set { _remoteState = value; } }
        public string[] Parents { get { return _parents; } set { _parents = value; } }
        public bool Locked { get { return _locked; } set { _locked = value; } }
        /// <summary>
        /// Derived from LocalState alone; RemoteState plays no part.
        /// </summary>
        public bool Conflicted { get { return LocalState == RepositoryItemState.Conflicted; } }
        public string[] Path { get { return _subpackageInfo; } set { _subpackageInfo = value; } }
        public string[] PathInRepo { get { return _pathInRepo; } set { _pathInRepo = value; } }
        public Locker Lock { get { return _lock; } set { _lock = value; } }

        /// <summary>
        /// Guid.ToString() gives the lowercase hyphenated "D" form, so a segment in another format
        /// or case will not match.
        /// </summary>
        public bool IsOwnItem { get { return Parents.Last() == _guid.ToString(); } }
        public bool IsOtherSubpackage { get { return Parents.Last() == localCommentsOn && !IsSubPackage; } }

        public bool IsOwnOrOtherSubpackage
        {
            get
            {
                // Own items win before any segment check.
                if (IsOwnItem)
                    return true;
                // Here IsSubPackage is already false, so IsPackageDependency falls back to
                // IsDefaultLocalCommentsOnly.
                if (IsOtherSubpackage)
                    return !IsPackageDependency;
                return false;
            }
        }

        public bool IsExternalSubpackage { get { return IsOtherSubpackage; } }

        public bool IsSubPackage
        {
            get
            {
                var count = Parents.Length;

                // Needs at least three segments, e.g. [root, guidA, guidB, seg] passes this check,
                // while [guidA, seg] fails because count is 2.
                if (Parents.Last() != localCommentsOn || count <= 2)
                    return false;

                Guid ignore;
                // Both segments before the last must parse as Guids; the earlier ones are not
                // checked.
                return Guid.TryParse(Parents[count - 3], out ignore) && Guid.TryParse(Parents[count - 2], out ignore);
            }
        }

        public bool IsPackageDependency
        {
            get
            {
                // Subpackages always count as dependencies; other items count only when they end
                // in one of the two other static segments.
                if (!IsSubPackage)
                    return IsDefaultLocalCommentsOnly;
                else
                    return true;
            }
        }

        public bool IsDefaultLocalCommentsOnly
        {
            get
            {
                return Parents.Last() == localCommentsStored || Parents.Last() == localCommentsDefault;
            }
        }

        public bool BelongsToSubpackage
        {
            get
            {
                // Together with IsSubPackage this is true exactly when the last segment equals
                // localCommentsOn, whether or not the Guid pair is present.
                if (IsOtherSubpackage)
                    return true;
                return IsSubPackage;
            }
        }

        // Build B's names (its callers know this class as pjd.nj3, e.g. otd.Pt3).
        public RepositoryItemState WYDP() { return LocalState; }

        /// <summary>
        /// Pass-through getter returning RemoteState, like WYDP for LocalState.
        /// </summary>
        public RepositoryItemState bYDM() { return RemoteState; }

        public Locker qYDz() { return Lock; }
    }
}
