/*
 * Builds a TzL reference of kind Internal from either a gxsT or a Guid.
 */
using Quaratia.Platform.ObjectPersistanceContext;
using pxsC;
using System;
using Uz4;

namespace hzT
{
    public class FzG : TzL
    {
        public FzG(gxsT a)
              : base(a, ObjectReferenceType.Internal)
        {
        }

        public FzG(Guid a)
              : base(a, ObjectReferenceType.Internal)
        {
        }
    }
}
