using System;

namespace ql6
{
    public class llH : MryA.pryg
    {
        public llH(SzW.rz2 context, Guid id) : base(context, id)
        {
        }
    }
}
