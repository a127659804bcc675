/*
 * Creates ObjectReference instances tagged with the Internal reference type, from either a blob or
 * a bare Guid; all other behavior comes from the base class.
 */
using System;
using Quaratia.Platform;
using zOuB;
using wORE;
using Blob = wORE.RORG;

namespace QOuy
{
    public class InternalObjectReference : ObjectReference
    {
        public InternalObjectReference(Blob o)
            : base(o, Quaratia.Platform.ObjectPersistanceContext.ObjectReferenceType.Internal)
        { }

        public InternalObjectReference(Guid id)
            : base(id, Quaratia.Platform.ObjectPersistanceContext.ObjectReferenceType.Internal)
        { }
    }
}
