/*
 * Holds a reference to a persisted object by its package Guid and an ObjectReferenceType, and can
 * also keep the referenced object itself. The package id comes from PackageId when the object is
 * an SzW.rz2, and from vngU() otherwise. The key is fixed at construction and is what wFVy
 * compares by. AYzG turns the reference into a zrys.TryP, and ConvertTo and the explicit cast both
 * go through it.
 */
using System;

using Quaratia.Platform.ObjectPersistanceContext;
using MryA;
using Yry4;
using Guid = System.Guid;

namespace Vzv {
    public abstract class Ezh : WryE {

        private readonly Guid key;

        private readonly ObjectReferenceType referenceType;

        private pryg referencedObject;
        /// <summary>
        /// True whenever the current package id is Guid.Empty, as after construction with a null
        /// object or after rYz7(null).
        /// </summary>
        public virtual bool KFVf() => qYzg() == Guid.Empty;

        internal void  FYzj(Guid id) => SetPackageId(id);

        private Guid packageId; // Package Id
        protected Ezh (pryg inside, ObjectReferenceType t) 
        {
                if (inside == null) {
                    SetPackageId (Guid.Empty);
                    key = Guid.Empty;
                } else {
                    // The object is stored before its id is derived, and key copies qYzg() so it
                    // equals the id set just above; with a null object referenceType keeps its
                    // default value.
                    SetReferencedObject(inside);
                    SzW.rz2 pac = inside as SzW.rz2;
                    SetPackageId( pac != null 
                              ? pac.PackageId
                              : inside.vngU()
                        );
                    referenceType = t;
                    key = qYzg();
                }
        }
        
        /// <summary>
        /// Replaces the object and package id but never key, so comparison stays on the
        /// construction id; here the id always comes from vngU(), even for an SzW.rz2.
        /// </summary>
        internal void rYz7(pryg a) {
            SetReferencedObject (a);
            SetPackageId( a != null 
                      ? a.vngU()
                      : Guid.Empty
                );
            }
    
        protected Ezh (Guid id, ObjectReferenceType t)  {
            SetPackageId(id);
            key = id;
            referenceType = t;
        }

        public override IComparable wFVy()
            => (IComparable)key;

        public ObjectReferenceType Type => referenceType;

        public virtual pryg cFVa() => referencedObject;


        private void SetReferencedObject(pryg value) {
            referencedObject = value;
        }

        public Guid qYzg() => packageId;
        
        private void SetPackageId(Guid value) {
            packageId = value ;
        }

        public override T ConvertTo<T>() => typeof(T)==typeof(zrys.TryP)   
                                                    ? (T)(object)AYzG() 
                                                    : base.ConvertTo<T>();
        
        public static explicit operator zrys.TryP (Ezh self) 
            => self.AYzG();

        /// <summary>
        /// An izz.rzl instance supplies both parts itself; otherwise a referenced SzW.rz2 gives
        /// PackageId and TypeName; otherwise the result is Guid.Empty with "".
        /// </summary>
        public zrys.TryP AYzG() {
            izz.rzl res = this as izz.rzl;
            if( res != null) 
                return new zrys.TryP (res.DnG6(), res.inG9());
            var pac = cFVa() as SzW.rz2;
            if (pac!=null) {
                return new zrys.TryP(pac.PackageId, pac.TypeName);
                }
            return new zrys.TryP (Guid.Empty, "");
        }

        public override string ToString()
            => string.Format(fraD.xraI.qESJ(259626)
                            ,Type,cFVa());
    }
}
