using System;
namespace yFn
{
    public abstract class SFf
    {
        protected SFf(Guid a, Guid b) { }
    }
}
