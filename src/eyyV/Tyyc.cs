using System;

namespace eyyV
{
    /// <summary>
    /// Build A's root node of a tree model: the root is its own tree, and every node added under
    /// it belongs to it. Build B holds the same class as u9d.B93.
    /// </summary>
    public sealed class Tyyc : byyy.NyyI
    {
        public Tyyc(cOam.GOad owner)
            : base(owner)
        {
        }

        public Tyyc(cOam.GOad owner, Guid id)
            : base(owner, id)
        {
            FyyU(this);
        }

        public override string TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(304496);
            }
        }
    }
}
