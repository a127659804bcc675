/*
 * TzV is a PersistMap entry that ties a Qzj.ezw package to one stored pryg. It is identified and
 * ordered by OYth, which prefers a non-empty override id over id. A static resolver, shared by
 * every instance, must be set through wYt6 before OYtd uses it to load the stored object.
 */
using System;

namespace nzb {
    public class TzV : ElI.PersistMap, IComparable {
        
        private static rzK.QzN resolver;
        
        public static rzK.QzN zYtA() => resolver;

        /// <summary>
        /// A value that is not a rzK.QzN throws InvalidCastException.
        /// </summary>
        public static void wYt6(object value) => resolver = (rzK.QzN) value;

        private Guid id;
        private Guid overrideId = Guid.Empty;
        private readonly Qzj.ezw package;
        private MryA.pryg storedObject;
        private string typeName;
        public bool cYtx() => ( (Platform.Versioning.VersionNumber)dYtQ() == xiV.HiK.E2mj());

        internal TzV(Qzj.ezw thePackage) => package = thePackage;

        internal TzV(Qzj.ezw thePackage, Guid id, string typeName) {
            package = thePackage;
            this.id = id;
            SetTypeName (typeName);
        }

        public int CompareTo(Object obj) {
            // obj must be a TzV, otherwise the cast throws.
            Guid r = OYth ();
            return r.CompareTo( ((TzV)obj).OYth() );
        }
        
        public Qzj.ezw cYtm() => package;
        public Platform.Versioning.VersionNumber dYtQ() => cYtm().Qn7H();
        public Guid OYth() => overrideId!=Guid.Empty ? overrideId : id;
        
        public MryA.pryg BYtK() => storedObject;

        private void SetStoredObject(MryA.pryg value) => storedObject = value;

        public string HYtZ() => typeName; // Type Name
        private void SetTypeName(string value) => typeName = value; // Set Type Name

        public void RYt4(Guid id) => overrideId = id;
        public void OYtd(SzW.rz2 package) {
            // An empty package id is replaced with a fresh Guid before the object is resolved.
            if (cYtm().Pn7D() == Guid.Empty) {
                cYtm().Ln7p(Guid.NewGuid()); // New Package
            }
            SetStoredObject ( TzV.zYtA()
                        .IFiz (this, package)
                 );
        }
        
        /// <summary>
        /// Sets id from co, but an override id set earlier still takes precedence in OYth.
        /// </summary>
        public void iYtk(MryA.pryg co) {
            SetStoredObject(co);
            id = co.vngU();
            SetTypeName(co.TypeName); // Type
        }
}
}
