using System;
using System.Collections.Generic;

namespace gzw
{
    /// <summary>
    /// Build C's package: a stored object that owns other objects (a document, a page, a folder,
    /// a master). It is its own owner unless it sits inside another package as a sub-package. A
    /// package carries a package id besides its own id; two packages are equal when both ids
    /// are. Build B holds the same class as SzW.rz2, build A as cOam.GOad.
    /// </summary>
    public abstract partial class qzn : pxsC.gxsT
    {
        private Guid packageId;
        private bool isFlagged;
        private bool isDisposed;
        private Guid uniqueId;

        /// <summary>
        /// The package that holds this one, kept when a sub-package is loaded into its owner.
        /// </summary>
        public qzn KmMd;

        private wxsG.ixs8 document;

        /// <summary>
        /// A package with the given id and package id. It gets no owner, so it becomes its own.
        /// Its unique id starts as its id.
        /// </summary>
        protected qzn(Guid id, Guid packageId) : base(null, id)
        {
            PackageId = packageId;
            uniqueId = id;
        }

        /// <summary>Sets the unique id: a loaded sub-package gets its owner's id (build A's oOah).</summary>
        public void tmMx(Guid value)
        {
            uniqueId = value;
        }

        /// <summary>Gives the package another package id.</summary>
        public void hmMk(Guid value)
        {
            PackageId = value;
        }

        /// <summary>True for a package stored inside another package; a plain package is not.</summary>
        public virtual bool IsSubPackage
        {
            get { return false; }
        }

        public Guid PackageId
        {
            get => packageId;
            private set
            {
                packageId = value;
            }
        }

        /// <summary>
        /// The name kept in the document's entry for this package (build A's GOad.Name reads and
        /// writes its entry zOal() the same way); the document itself keeps its own.
        /// </summary>
        public virtual string Name
        {
            get { return VmMZ().rmhH(); }
            set { VmMZ().QmhF(value); }
        }

        /// <summary>The package's flag as set by tCaO; subclasses may add their own state to it.</summary>
        public virtual bool sCab()
        {
            return isFlagged;
        }

        public virtual void tCaO(bool value)
        {
            isFlagged = value;
        }

        /// <summary>True once the package has been disposed (build A's GOad.XOaW).</summary>
        public bool FmMK() => isDisposed;

        public override void Dispose()
        {
            // The disposed flag is set only once the base class has been disposed.
            base.Dispose();
            isDisposed = true;
        }

        /// <summary>
        /// The packages this package holds. The base package has no children, so this yields
        /// itself when includeSelf is true and nothing otherwise.
        /// </summary>
        public virtual IEnumerable<qzn> WCaz(bool includeSelf = false)
        {
            if (includeSelf)
            {
                yield return this;
            }
        }

        /// <summary>
        /// A package is identified by its package id, for a top-level package the key of its entry
        /// in the document.
        /// </summary>
        public override Guid WCEd()
        {
            return PackageId;
        }

        /// <summary>
        /// A sub-package belongs to the package that holds it (KmMd when set, else its owner); a
        /// top-level package is its own unless KmMd names another.
        /// </summary>
        /// <summary>The document the package was loaded into or created for.</summary>
        public override wxsG.ixs8 uCEn()
        {
            return document;
        }

        /// <summary>Binds the package to its document.</summary>
        public void SmMg(wxsG.ixs8 value)
        {
            document = value;
        }

        public override qzn qCEh()
        {
            if (IsSubPackage)
            {
                return KmMd ?? Vmsi();
            }

            return KmMd ?? this;
        }

        /// <summary>
        /// Packages are equal when their ids and package ids both match. Once both are non-null
        /// and distinct they are cast to qzn, so comparing with another type throws.
        /// </summary>
        public static new bool op_Equality(object a, object b)
        {
            if (a == b)
            {
                return true;
            }

            if (a == null || b == null)
            {
                return false;
            }

            return ((qzn)a).SamePackage((qzn)b);
        }

        public static new bool op_Inequality(object a, object b)
        {
            return !op_Equality(a, b);
        }

        public override bool Equals(object a)
        {
            return SamePackage(a as qzn);
        }

        private bool SamePackage(qzn a)
        {
            if ((object)a == null)
            {
                return false;
            }

            return EmsJ() == a.EmsJ() && PackageId == a.PackageId;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes the id hash with PackageId; multiplying by 397 spreads the bits before
                // the XOR.
                return base.GetHashCode() * 397 ^ PackageId.GetHashCode();
            }
        }
    }
}
