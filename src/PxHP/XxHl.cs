using System;

namespace PxHP
{
    /// <summary>
    /// Base of the stored (legacy) fills: LxHj.cmGR reads one into a paint by its TypeName.
    /// </summary>
    public abstract class XxHl : pxsC.gxsT
    {
        protected XxHl(gzw.qzn owner, Guid id) : base(owner, id)
        {
        }
    }
}
