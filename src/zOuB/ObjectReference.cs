/*
 * Base for typed references to a blob, each holding a reference type, an optional blob and a
 * package id that serves as its identity. Construction from a blob takes a package's PackageId, or
 * otherwise the blob's bORZ(), and the readonly id copies that value. Construction from a Guid
 * sets both to that Guid. ToRepoId and the explicit GR cast build a GR from the DO7H members when
 * the reference is one, else from a package blob, else an empty GR.
 */
using System;
using Quaratia.Platform;
using eO6M;
using jO6I;
using UO6F;
using wORE;
using lLQ0;
using cOam;
using MO7T;
using Blob = wORE.RORG;
using Package = cOam.GOad;

namespace zOuB
{

    /// <summary>
    /// A lightweight pointer to an object.
    /// </summary>
    public abstract class ObjectReference : RO6A
    {
        readonly Guid id;
        readonly Quaratia.Platform.ObjectPersistanceContext.ObjectReferenceType type;

        Blob blob;
        Guid pkgId;

        protected ObjectReference(Blob o, Quaratia.Platform.ObjectPersistanceContext.ObjectReferenceType ObjectReferenceType)
        {
            // A null blob gives an empty package id, so IsNull returns true, and type keeps its
            // default value.
            if (o == null)
            {
                SetPkgId(Guid.Empty);
                this.id = Guid.Empty;
                return;
            }
            
            SetBlob(o);

            SetPkgId((o as Package) == null ? o.bORZ() : ((Package)o).PackageId);
            this.type = ObjectReferenceType;
            this.id = this.GetBlobId_Internal();
        }

        protected ObjectReference(Guid id, Quaratia.Platform.ObjectPersistanceContext.ObjectReferenceType ObjectReferenceType)
        {
            this.SetPkgId(id);
            this.id = id;
            this.type = ObjectReferenceType;
        }
        public override IComparable qFrS()
        {
            return this.id;
        }
        public Quaratia.Platform.ObjectPersistanceContext.ObjectReferenceType Type
        {
            get { return this.type; }
        }
        public virtual Blob GetBlob()
        {
            return blob;
        }

        void SetBlob(Blob blob)
        {
            this.blob = blob;
        }

        public Guid GetBlobId_Internal()
        {
            return pkgId;
        }

        void SetPkgId(Guid n)
        {
            this.pkgId = n;
        }

        public virtual bool IsNull()
        {
            return GetBlobId_Internal() == Guid.Empty;
        }

        /// <summary>
        /// Changing the package id here leaves the readonly id unchanged. qFrS keeps returning the
        /// value from construction, while IsNull follows the new one.
        /// </summary>
        internal void SetBlobId_Unsafe(Guid n)
        {
            this.SetPkgId(n);
        }

        internal void UnsafeSetBlobDoNotCall(Blob blob)
        {
            SetBlob(blob);
            // A null blob clears the package id, which makes IsNull true.
            SetPkgId(blob != null ? blob.bORZ() : Guid.Empty);
        }

        public override R1 ConvertTo<R1>()
        {
            // Only conversion to GR is handled here, and every other target type goes to the base
            // implementation.
            if (typeof(R1) == typeof(GR))
            {
                return (R1)(object)ToRepoId();
            }
            
            return base.ConvertTo<R1>();
        }
        public static explicit operator GR(ObjectReference o)
        {
            return o.ToRepoId();
        }
        public GR ToRepoId()
        {
            DO7H w;
            if ((w = this as DO7H) != null)
                return new GR(w.hO73(), w.PO7w());
            Package pkg;
            if ((pkg = (this.GetBlob() as Package)) != null)
                return new GR(pkg.PackageId, pkg.TypeName);

            return new GR(Guid.Empty, string.Empty);
        }

        public override string ToString()
        {
            return string.Format(ELQe.ULf1(266456), Type, this.GetBlob());
        }
    }
}
