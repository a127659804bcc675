/*
 * An Ezh whose reference type is always Internal, built from either a pryg object or a bare Guid.
 */
using System;
using Quaratia.Platform.ObjectPersistanceContext;

namespace uzg {
    public class SzS : Vzv.Ezh {
        
        public SzS(MryA.pryg co) : base(co, ObjectReferenceType.Internal) {
        }

        public SzS(Guid id) : base(id, ObjectReferenceType.Internal) {
        }
    }
}
