using System;
using System.Collections.Generic;

namespace MryA
{
    /// <summary>
    /// Build B's stored object: every object of a design document has an id that never changes
    /// and an owner, the package (SzW.rz2) it belongs to. Two objects are equal when their ids
    /// are; ordering and hashing use the id too. Subclasses name their stored type (TypeName)
    /// and read and write their own data in LoadObjectData and CommitObjectData. Build A holds
    /// the same class as wORE.RORG.
    /// </summary>
    public abstract partial class pryg : IComparable, IDisposable
    {
        private Guid id;
        private SzW.rz2 owner;

        /// <summary>A new object of owner with a fresh id.</summary>
        protected pryg(SzW.rz2 owner) : this(owner, Guid.NewGuid())
        {
        }

        /// <summary>
        /// An object of owner with the given id. An empty id is refused, because equality,
        /// hashing and ordering rely on ids being distinct. A package created without an owner
        /// becomes its own owner, so TngZ never returns null for it.
        /// </summary>
        protected pryg(SzW.rz2 owner, Guid id)
        {
            if (id == Guid.Empty)
            {
                // The message is a hidden string whose build B id is not known, so it is left out.
                throw new InvalidOperationException();
            }

            if (owner == null && this is SzW.rz2)
            {
                owner = (SzW.rz2)this;
            }

            this.owner = owner;
            this.id = id;
        }

        /// <summary>The name the object is stored under.</summary>
        public abstract string TypeName { get; }

        /// <summary>The object's id.</summary>
        public Guid vngU()
        {
            return id;
        }

        /// <summary>The package that owns the object.</summary>
        public SzW.rz2 TngZ()
        {
            return owner;
        }

        /// <summary>The object's id, as the merge of two documents keys objects by it.</summary>
        public Guid GetId()
        {
            return vngU();
        }

        /// <summary>Moves the object to another owner; its id stays.</summary>
        public void Yngy(SzW.rz2 newOwner)
        {
            owner = newOwner;
        }

        /// <summary>A copy of the object for the same owner, with a new id.</summary>
        public pryg Copy()
        {
            return Copy(TngZ());
        }

        /// <summary>A copy of the object for newOwner, with a new id.</summary>
        public pryg Copy(SzW.rz2 newOwner)
        {
            Dictionary<Guid, Guid> oldIdsToNewIds;
            return Copy(newOwner, out oldIdsToNewIds);
        }

        /// <summary>
        /// A copy for newOwner under a fresh id, so it never equals the source; oldIdsToNewIds
        /// maps the source id to the copy's. The copy is made by KngJ, so types that own further
        /// data override that.
        /// </summary>
        public virtual pryg Copy(SzW.rz2 newOwner, out Dictionary<Guid, Guid> oldIdsToNewIds)
        {
            pryg copy = KngJ(newOwner, false);
            copy.id = Guid.NewGuid();
            oldIdsToNewIds = new Dictionary<Guid, Guid> { { id, copy.id } };
            return copy;
        }

        /// <summary>
        /// A copy for newOwner that keeps the id, so it equals the source under ==: do not keep
        /// both in one hashed collection. The copy shares the source's field values; types that
        /// own further stored objects override this to copy those too (saveExternally then says
        /// whether sub-packages stay outside the copy).
        /// </summary>
        public virtual pryg KngJ(SzW.rz2 newOwner, bool saveExternally = false)
        {
            pryg copy = (pryg)MemberwiseClone();
            copy.owner = newOwner;
            return copy;
        }

        /// <summary>A copy for the same owner that keeps the id (see KngJ).</summary>
        public virtual pryg UFi4()
        {
            return KngJ(TngZ(), false);
        }

        /// <summary>
        /// The id of the package the object belongs to: the owner's package id.
        /// </summary>
        public virtual Guid PFVq()
        {
            return owner.PFVq();
        }

        /// <summary>The package the object belongs to: its owner.</summary>
        public virtual SzW.rz2 FFVG()
        {
            return owner;
        }

        /// <summary>
        /// The document the object belongs to: its package's document (a document is its own).
        /// A top-level package that is not a document has none.
        /// </summary>
        public virtual mryS.bryn pFVH()
        {
            SzW.rz2 package = TngZ();
            if ((object)package == null || (object)package == this)
            {
                return null;
            }

            return package.pFVH();
        }

        /// <summary>Reads the object's own data after it was loaded; objects without data of their own do nothing.</summary>
        public virtual void LoadObjectData()
        {
        }

        /// <summary>Writes the object's own data before it is saved; objects without data of their own do nothing.</summary>
        public virtual void CommitObjectData()
        {
        }

        /// <summary>Runs once the whole document has been loaded.</summary>
        protected virtual void OnLoadComplete()
        {
        }

        /// <summary>True when other is an object with the same id.</summary>
        public bool ong5(pryg other)
        {
            if ((object)other == null)
            {
                return false;
            }

            return vngU() == other.vngU();
        }

        public static bool operator ==(pryg a, pryg b)
        {
            // Reference identity first also covers both being null; after that only one side
            // can be null.
            if ((object)a == (object)b)
            {
                return true;
            }

            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            return a.ong5(b);
        }

        public static bool operator !=(pryg a, pryg b)
        {
            return !(a == b);
        }

        /// <summary>
        /// The equality test as the callers that compare plain object references call it: the
        /// same rule as ==, and a non-null argument that is not a pryg throws on the cast.
        /// </summary>
        public static bool op_Equality(object a, object b)
        {
            if (a == b)
            {
                return true;
            }

            if (a == null || b == null)
            {
                return false;
            }

            return ((pryg)a).ong5((pryg)b);
        }

        public static bool op_Inequality(object a, object b)
        {
            return !op_Equality(a, b);
        }

        public override bool Equals(object other)
        {
            return ong5(other as pryg);
        }

        public override int GetHashCode()
        {
            // Only the id, matching ong5.
            return vngU().GetHashCode();
        }

        /// <summary>
        /// Orders by id; null sorts after this object, and an object that is not a pryg throws
        /// on the cast.
        /// </summary>
        public virtual int CompareTo(object o)
        {
            pryg other = (pryg)o;
            if ((object)other != null)
            {
                return vngU().CompareTo(other.vngU());
            }

            return -1;
        }

        public virtual void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
