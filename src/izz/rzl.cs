using System;
using Quaratia.Platform.ObjectPersistanceContext;

namespace izz {
    /// <summary>
    /// A reference to a package known by its id and sub-package type name (build A's MO7T.DO7H).
    /// Its id and type name take precedence when the reference is turned into a zrys.TryP.
    /// </summary>
    public class rzl : Vzv.Ezh {
        private readonly string subPackageType;

        public rzl(Guid packageGuid, string subPackageType) : base(packageGuid, ObjectReferenceType.Package) {
            this.subPackageType = subPackageType;
        }

        public Guid DnG6() => qYzg();

        public string inG9() => subPackageType;
    }
}
