using System;
using System.Collections.Generic;

namespace pxsC
{
    /// <summary>
    /// Build C's stored object: every object of a design document has an id that never changes
    /// and an owner, the package (gzw.qzn) it belongs to. Two objects are equal when their ids
    /// are; ordering and hashing use the id too. Subclasses name their stored type (TypeName)
    /// and read and write their own data in LoadObjectData and CommitObjectData. Build B holds
    /// the same class as MryA.pryg, build A as wORE.RORG.
    /// </summary>
    public abstract partial class gxsT : IComparable, IDisposable
    {
        private Guid id;
        private gzw.qzn owner;
        private Wzu.ezq storedData;
        private bool loading = true;

        /// <summary>A new object of owner with a fresh id.</summary>
        protected gxsT(gzw.qzn owner) : this(owner, Guid.NewGuid())
        {
        }

        /// <summary>
        /// An object of owner with the given id. An empty id is refused, because equality,
        /// hashing and ordering rely on ids being distinct. A package created without an owner
        /// becomes its own owner, so Vmsi never returns null for it.
        /// </summary>
        protected gxsT(gzw.qzn owner, Guid id)
        {
            if (id == Guid.Empty)
            {
                // The message is a hidden string whose build C id is not known, so it is left out.
                throw new InvalidOperationException();
            }

            if (owner == null && this is gzw.qzn)
            {
                owner = (gzw.qzn)this;
            }

            this.owner = owner;
            this.id = id;
        }

        /// <summary>The name the object is stored under.</summary>
        public abstract string TypeName { get; }

        /// <summary>The object's id.</summary>
        public Guid EmsJ()
        {
            return id;
        }

        /// <summary>
        /// Gives the object a fresh id (build A's UORt). Equality and the hash change with it, so
        /// the object must be out of any hashed collection meanwhile.
        /// </summary>
        public void RenewId()
        {
            id = Guid.NewGuid();
        }

        /// <summary>The package that owns the object.</summary>
        public gzw.qzn Vmsi()
        {
            return owner;
        }

        /// <summary>Moves the object to another owner; its id stays (build A's RORG.hORm, build B's MryA.pryg.Yngy).</summary>
        public void SetOwner(gzw.qzn newOwner)
        {
            owner = newOwner;
        }

        /// <summary>
        /// The id of the package the object belongs to: the owner's package id.
        /// </summary>
        public virtual Guid WCEd()
        {
            return owner.WCEd();
        }

        /// <summary>
        /// The package the object belongs to: its owner, or, when the owner is a sub-package, the
        /// package that holds it (KmMd, else the owner's package cache entry under its id), as
        /// build A's RORG.PFrl and the readable OwningIdentifiedContainer have it.
        /// </summary>
        public virtual gzw.qzn qCEh()
        {
            if (owner != null && owner.IsSubPackage)
            {
                return owner.KmMd ?? owner.aCAs()[owner.WCEd(), Guid.Empty];
            }

            return owner;
        }

        /// <summary>The document the object belongs to: its owner's document.</summary>
        public virtual wxsG.ixs8 uCEn()
        {
            return owner.uCEn();
        }

        /// <summary>
        /// The stored data the object is attached to while it is loaded or saved (build A's
        /// RORG.qOR6), or null: CommitObjectData writes its values there and LoadObjectData reads
        /// them back.
        /// </summary>
        public Wzu.ezq Lmsk()
        {
            return storedData;
        }

        /// <summary>
        /// Attaches the object to its stored data, or detaches it with null (build A's RORG.OORn
        /// and VORe); the loader and saver call it around LoadObjectData and CommitObjectData.
        /// </summary>
        public virtual void AttachStoredData(Wzu.ezq data)
        {
            storedData = data;
        }

        /// <summary>
        /// True while the object is loading: from construction until EndLoad, which clears it just
        /// before OnLoadComplete (build A's RORG.DORa, cleared by iOR0; the readable IsLoading).
        /// Handlers that would react to changes stay quiet meanwhile.
        /// </summary>
        public bool YmsR()
        {
            return loading;
        }

        /// <summary>The file format version the object was stored with: its owner's.</summary>
        public virtual fXY.SXF LmsG()
        {
            return owner.LmsG();
        }

        /// <summary>Reads the object's own data after it was loaded; objects without data of their own do nothing.</summary>
        public virtual void LoadObjectData()
        {
        }

        /// <summary>Writes the object's own data before it is saved; objects without data of their own do nothing.</summary>
        public virtual void CommitObjectData()
        {
        }

        /// <summary>A copy of the object for the same owner, with a new id.</summary>
        public gxsT Copy()
        {
            return Copy(Vmsi());
        }

        /// <summary>A copy of the object for newOwner, with a new id.</summary>
        public gxsT Copy(gzw.qzn newOwner)
        {
            Dictionary<Guid, Guid> oldIdsToNewIds;
            return Copy(newOwner, out oldIdsToNewIds);
        }

        /// <summary>
        /// A copy for newOwner under a fresh id, so it never equals the source; oldIdsToNewIds
        /// maps the source id to the copy's. The copy shares the source's field values: types
        /// that own further stored objects override this to copy those too.
        /// </summary>
        public virtual gxsT Copy(gzw.qzn newOwner, out Dictionary<Guid, Guid> oldIdsToNewIds)
        {
            gxsT copy = (gxsT)MemberwiseClone();
            copy.owner = newOwner;
            copy.id = Guid.NewGuid();
            // The copy is not attached to the source's stored data.
            copy.storedData = null;
            oldIdsToNewIds = new Dictionary<Guid, Guid> { { id, copy.id } };
            return copy;
        }

        /// <summary>
        /// A copy for newOwner that keeps the id (build A's RORG.uORh), so it equals the source
        /// under ==. This copy shares the source's field values, so saveExternally (sub-packages
        /// stored apart rather than inside) changes nothing here.
        /// </summary>
        public gxsT Xmsh(gzw.qzn newOwner, bool saveExternally = false)
        {
            gxsT copy = (gxsT)MemberwiseClone();
            copy.owner = newOwner;
            copy.storedData = null;
            return copy;
        }

        /// <summary>A copy for the same owner that keeps the id (build A's RORG.PL6Y).</summary>
        public virtual gxsT XCaG()
        {
            return Xmsh(Vmsi(), false);
        }

        /// <summary>Runs before OnLoadComplete once the document and its packages are read.</summary>
        public virtual void PreLoadComplete()
        {
        }

        /// <summary>Runs once the whole document has been loaded.</summary>
        protected virtual void OnLoadComplete()
        {
        }

        /// <summary>Ends the object's load once every package is read (build A's iOR0, B's pryg.EndLoad).</summary>
        internal void EndLoad()
        {
            loading = false;
            OnLoadComplete();
        }

        /// <summary>True when other is an object with the same id.</summary>
        public bool SameObject(gxsT other)
        {
            if ((object)other == null)
            {
                return false;
            }

            return EmsJ() == other.EmsJ();
        }

        public static bool operator ==(gxsT a, gxsT b)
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

            return a.SameObject(b);
        }

        public static bool operator !=(gxsT a, gxsT b)
        {
            return !(a == b);
        }

        /// <summary>
        /// The == test under the name build C's callers write (gxsT.op_Equality(a, b)); a
        /// non-null argument that is not a gxsT throws on the cast.
        /// </summary>
        public static bool op_Equality(object a, object b)
        {
            return (gxsT)a == (gxsT)b;
        }

        /// <summary>The != test under the name build C's callers write.</summary>
        public static bool op_Inequality(object a, object b)
        {
            return !op_Equality(a, b);
        }

        public override bool Equals(object other)
        {
            return SameObject(other as gxsT);
        }

        public override int GetHashCode()
        {
            // Only the id, matching the equality test.
            return EmsJ().GetHashCode();
        }

        /// <summary>
        /// Orders by id; null sorts after this object, and an object that is not a gxsT throws
        /// on the cast.
        /// </summary>
        public virtual int CompareTo(object o)
        {
            gxsT other = (gxsT)o;
            if ((object)other != null)
            {
                return EmsJ().CompareTo(other.EmsJ());
            }

            return -1;
        }

        public virtual void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
