/*
 * Creates ObjectReference instances tagged with the Weak reference type, from either a blob or a
 * bare Guid; all other behavior comes from the base class.
 */
using System;
using Quaratia.Platform;
using zOuB;
using wORE;
using eO6M;
using Blob = wORE.RORG;

namespace fOuV
{
    public class WeakObjectReference : ObjectReference
    {
        public WeakObjectReference(Blob o)
            : base(o, Quaratia.Platform.ObjectPersistanceContext.ObjectReferenceType.Weak)
        { }

        public WeakObjectReference(Guid id)
            : base(id, Quaratia.Platform.ObjectPersistanceContext.ObjectReferenceType.Weak)
        { }
    }
}
