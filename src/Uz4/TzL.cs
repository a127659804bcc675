using System;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Uz4
{
    /// <summary>
    /// A stored reference to an object (build B's Vzv.Ezh): its key is fixed at construction and
    /// gives its order and equality.
    /// </summary>
    public abstract class TzL : uxsR.yxs6
    {
        private readonly Guid key;

        private readonly ObjectReferenceType referenceType;

        private pxsC.gxsT referencedObject;

        private Guid packageId;

        protected TzL(pxsC.gxsT inside, ObjectReferenceType t)
        {
            // With a null object the reference type is left at its default, not t.
            if (inside == null)
            {
                packageId = Guid.Empty;
                key = Guid.Empty;
            }
            else
            {
                referencedObject = inside;
                // A package contributes its PackageId; any other object contributes its own id.
                gzw.qzn package = inside as gzw.qzn;
                packageId = package != null ? package.PackageId : inside.EmsJ();
                referenceType = t;
                key = packageId;
            }
        }

        protected TzL(Guid id, ObjectReferenceType t)
        {
            packageId = id;
            key = id;
            referenceType = t;
        }

        public override IComparable uCEl() => key;

        public ObjectReferenceType Type => referenceType;

        public virtual pxsC.gxsT vCE1() => referencedObject;

        public Guid pmw5() => packageId;

        /// <summary>
        /// Points the reference at value (build B's rYz7, A's UnsafeSetBlobDoNotCall): the package
        /// id follows value's own id, even for a package; the key stays, so the order does not move.
        /// </summary>
        public void SetTarget(pxsC.gxsT value)
        {
            referencedObject = value;
            packageId = value != null ? value.EmsJ() : Guid.Empty;
        }

        /// <summary>Changes only the id the reference names (build B's FYzj, A's SetBlobId_Unsafe).</summary>
        public void SetTargetId(Guid id) => packageId = id;

        /// <summary>
        /// Converts to a stored package id (txsy.Sxsb) as build B's Ezh.ConvertTo/AYzG do: a package
        /// reference (xxsx.axss) gives its id and name, else a referenced package its id and type
        /// name, else an empty id and name. Other targets convert as the base does.
        /// </summary>
        public override T ConvertTo<T>()
        {
            if (typeof(T) != typeof(txsy.Sxsb)) return base.ConvertTo<T>();
            xxsx.axss res = this as xxsx.axss;
            if (res != null) return (T)(object)new txsy.Sxsb(res.pmw5(), res.YmTW());
            gzw.qzn package = vCE1() as gzw.qzn;
            if (package != null) return (T)(object)new txsy.Sxsb(package.PackageId, package.TypeName);
            return (T)(object)new txsy.Sxsb(Guid.Empty, "");
        }
    }
}
