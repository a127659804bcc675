using System;

namespace E92
{
    public abstract class f9C : SzW.rz2
    {
        protected f9C(Guid id, Guid packageId) : base(id, packageId)
        {
        }
    }
}
