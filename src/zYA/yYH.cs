using System;
using Quaratia.DocumentModel.Objects;

namespace zYA
{
    /// <summary>
    /// Build C's base diagram of a repeater: the one item template that the repeater copies for
    /// each of its rows. It knows the repeater it belongs to.
    /// </summary>
    public class yYH : OYs.oFz
    {
        public yYH(gzw.qzn owner, Guid id) : base(owner, id)
        {
        }

        /// <summary>The repeater this diagram is the template of.</summary>
        public Repeater Repeater { get; set; }

        /// <summary>No diagram of its own to fall back to: the repeater (PCYZ) gives the parent.</summary>
        protected override pJE.tJh NCYN()
        {
            return null;
        }

        public override YJv.oJ2 PCYZ()
        {
            return (object)Repeater as YJv.oJ2;
        }

        /// <summary>The repeater's name.</summary>
        public override string NCYJ()
        {
            return PCYZ() == null ? Name : PCYZ().Name;
        }
    }
}
