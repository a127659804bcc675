/*
 * Represents a package-like node in a model whose identity depends on IsSubPackage: sub packages
 * are identified by PackageId, others by a separately assigned unique id, and kFra returns
 * whichever applies. That id keys lookups into the model attached through aOaf, both to read and
 * write Name and to find the owner. Equality and hashing combine base-derived values with
 * PackageId. Subscribers register on a weak event and, when bOaQ is called, receive id pairs
 * tagged with the owner's id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using C18p;
using eOKA;
using eVaz;
using lIy9;
using MV8j;
using uODH;
using uOlo;
using wORE;

namespace cOam
{
    [DebuggerDisplay("{TypeName}: {Name} - ID:{UniqueIdentifier} :: {PackageId}")]
    public abstract class GOad : RORG
    {
        #region VARIABLES

        /// <summary>
        /// Set only through SetDisposed from Dispose, and read through XOaW.
        /// </summary>
        private bool isDisposed;
        private Guid packageId;
        public GOad SOa6;
        private bool isFlagged;
        private uODH.DOD9 model;
        private Guid uniqueId;

        /// <summary>
        /// Handlers are registered with ROak, removed with EOa7 and raised by uOao.
        /// </summary>
        private readonly WeakEvent<
            QuaratiaRP.Shapes.TooltipEventArgs<
                ValueTypes.ValuePair<Guid, Guid>
            >
        > idsChanged = new WeakEvent<
            QuaratiaRP.Shapes.TooltipEventArgs<
                ValueTypes.ValuePair<Guid, Guid>
            >
        >();

        #endregion

        #region VIRTUAL PROPERTIES

        /// <summary>
        /// The base returns false, so this flag decides identity, copying, owner lookup and
        /// SubPackageId unless a derived type overrides it.
        /// </summary>
        public virtual bool IsSubPackage
        {
            get { return false; }
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// The a value goes to the base constructor together with null, and b becomes PackageId;
        /// uniqueId stays Guid.Empty until oOah or iFrk sets it.
        /// </summary>
        protected GOad(Guid a, Guid b) : base(null, a)
        {
            PackageId = b;
        }

        #endregion

        #region PUBLIC METHODS

        public void oOah(Guid a)
        {
            iFrk(a);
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
        /// Returns Guid.Empty for anything that is not a sub package.
        /// </summary>
        public Guid SubPackageId
        {
            get
            {
                if (IsSubPackage)
                {
                    return PackageId;
                }

                return Guid.Empty;
            }
        }

        /// <summary>
        /// The model field is null until aOaf runs, so calling this earlier throws a
        /// NullReferenceException on the gODS call.
        /// </summary>
        public uOlo.mOlh zOal() => rFrX().gODS(kFra());

        public virtual string Name
        {
            get { return zOal().SOlJ(); }
            set { zOal().QOl2(value); }
        }

        public virtual bool iL6m() => isFlagged;

        public virtual void RL6h(bool a)
        {
            isFlagged = a;
        }

        public bool XOaW() => isDisposed;

        private void SetDisposed(bool a)
        {
            isDisposed = a;
        }

        /// <summary>
        /// Yields this only when a is true; with the default false the base sequence is empty.
        /// </summary>
        public virtual IEnumerable<GOad> UL6n(bool a = false)
        {
            if (a)
            {
                yield return this;
            }
        }

        public void ROak(EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<ValueTypes.ValuePair<Guid, Guid>>> a)
        {
            idsChanged.Add(a, true);
        }

        public void EOa7(EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<ValueTypes.ValuePair<Guid, Guid>>> a)
        {
            idsChanged.Remove(a);
        }

        protected void uOao(QuaratiaRP.Shapes.TooltipEventArgs<ValueTypes.ValuePair<Guid, Guid>> a)
        {
            idsChanged.Raise(this, a);
        }

        public void bOaQ(IEnumerable<Guid> a)
        {
            // Each id in a becomes a pair of the owner's id and that id, so ids x and y with owner
            // id o produce (o, x) and (o, y).
            uOao(new QuaratiaRP.Shapes.TooltipEventArgs<ValueTypes.ValuePair<Guid, Guid>>(mVap.Select<Guid, ValueTypes.ValuePair<Guid, Guid>>(a, ToOwnerIdPair)));
        }

        public override void Dispose()
        {
            // The base disposal runs first, so XOaW still reports false while base.Dispose is
            // executing.
            base.Dispose();
            SetDisposed(true);
        }

        public override RORG Copy(GOad newOwner, out Dictionary<Guid, Guid> oldIdsToNewIds)
        {
            // Non-sub packages throw before the base copy runs, so oldIdsToNewIds is never
            // assigned on that path.
            if (IsSubPackage == false)
            {
                throw new Exception("Only sub packages can be copied");
            }

            return base.Copy(newOwner, out oldIdsToNewIds);
        }

        public virtual DOKO GLnl() => null;

        public override GOad PFrl()
        {
            if (IsSubPackage)
            {
                return FORD();
            }

            // Non-sub packages use SOa6 when it is set; otherwise kFra() is looked up through GLnl
            // and the result is cast to GOad.
            return SOa6 ?? (GOad)GLnl().iL6P(kFra(), default);
        }

        public override uODH.DOD9 rFrX() => model;

        public void aOaf(uODH.DOD9 a)
        {
            model = a;
        }

        #endregion

        #region OVERRIDE PROPERTIES

        /// <summary>
        /// For example, a sub package with PackageId P and uniqueId U returns P, while a non-sub
        /// package returns U.
        /// </summary>
        public override Guid kFra()
        {
            if (IsSubPackage)
            {
                return PackageId;
            }
            else
            {
                return uniqueId;
            }
        }

        protected override void iFrk(Guid a)
        {
            uniqueId = a;
        }

        #endregion

        #region OVERRIDE METHODS

        public override void TLCO()
        {
            CORW();
        }

        public override void sLCA()
        {
            sORX();
        }

        /// <summary>
        /// A new PackageId changes both equality and the hash code, so reassign it before the
        /// object is stored in hashed collections.
        /// </summary>
        public void gOav() => PackageId = Guid.NewGuid();

        public void sOan(Guid a)
        {
            PackageId = a;
        }

        #endregion

        #region EQUALS / HASHCODE

        /// <summary>
        /// Same reference, including both null, gives true; exactly one null gives false; otherwise
        /// both are cast to GOad and compared.
        /// </summary>
        public static bool op_Equality(object a, object b)
        {
            if (a == b)
                return true;

            if (a == null || b == null)
                return false;

            return ((GOad) a).aOae((GOad) b);
        }

        public static bool op_Inequality(object a, object b)
        {
            return !op_Equality(a, b);
        }

        public override bool Equals(object a) => aOae(a as GOad);

        public bool aOae(GOad a)
        {
            if (a == null)
                return false;

            // Equal only when both bORZ values and both PackageIds match; uniqueId takes no part.
            if (bORZ() == a.bORZ())
            {
                return PackageId == a.PackageId;
            }

            return false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int num;
                unchecked
                {
                    // Inside unchecked, the multiplication wraps on overflow instead of throwing.
                    num = base.GetHashCode() * 397;
                    var guid = PackageId;
                    num ^= guid.GetHashCode();
                }

                return num;
            }
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// The owner's id comes first and the given id second.
        /// </summary>
        private ValueTypes.ValuePair<Guid, Guid> ToOwnerIdPair(Guid a) => new ValueTypes.ValuePair<Guid, Guid>(FORD().kFra(), a);

        #endregion
    }
}
