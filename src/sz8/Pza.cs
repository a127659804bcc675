/*
 * Builds a TzL reference of kind Weak from a gxsT or a Guid.
 */
using Quaratia.Platform.ObjectPersistanceContext;
using pxsC;
using System;
using Uz4;

namespace sz8
{
    public class Pza : TzL
    {
        public Pza(gxsT a)
              : base(a, ObjectReferenceType.Weak)
        {
        }

        public Pza(Guid a)
              : base(a, ObjectReferenceType.Weak)
        {
        }
    }
}
