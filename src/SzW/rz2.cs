using System;

namespace SzW
{
    /// <summary>
    /// Build B's package: a stored object that owns other objects (a document, a page, a folder,
    /// a master). It is its own owner unless it sits inside another package as a sub-package. A
    /// package carries a package id besides its own id; two packages are equal when both ids
    /// are. Build A holds the same class as cOam.GOad.
    /// </summary>
    public abstract partial class rz2 : MryA.pryg
    {
        private Guid packageId;
        private string name;
        private bool isModified;

        /// <summary>
        /// A package with the given id and package id. It gets no owner, so it becomes its own.
        /// </summary>
        protected rz2(Guid id, Guid packageId) : base(null, id)
        {
            PackageId = packageId;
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

        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The cache of loaded packages this package reads the packages it refers to through; a
        /// plain package has none (build A: cOam.GOad.GLnl).
        /// </summary>
        public virtual Tz6.xzH HF3S() => null;

        /// <summary>True once the package's content was changed and is not saved yet (build A: iL6m).</summary>
        public virtual bool WFsl() => isModified;

        public virtual void AFs9(bool a)
        {
            isModified = a;
        }

        /// <summary>Binds the package to the package id, so it loads that package's content (build A: sOan).</summary>
        public void Jnjw(Guid packageId)
        {
            PackageId = packageId;
        }

        /// <summary>
        /// A package is identified by its package id, for a top-level package the key of its entry
        /// in the document (as C's qzn.WCEd).
        /// </summary>
        public override Guid PFVq()
        {
            return PackageId;
        }

        /// <summary>
        /// A sub-package belongs to the package that holds it; a top-level package is its own.
        /// </summary>
        public override rz2 FFVG()
        {
            if (IsSubPackage)
            {
                return TngZ();
            }

            return this;
        }

        /// <summary>
        /// Packages are equal when their ids and package ids both match. Once both are non-null
        /// and distinct they are cast to rz2, so comparing with another type throws.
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

            return ((rz2)a).SamePackage((rz2)b);
        }

        public static new bool op_Inequality(object a, object b)
        {
            return !op_Equality(a, b);
        }

        public override bool Equals(object a)
        {
            return SamePackage(a as rz2);
        }

        private bool SamePackage(rz2 a)
        {
            if ((object)a == null)
            {
                return false;
            }

            return vngU() == a.vngU() && PackageId == a.PackageId;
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
