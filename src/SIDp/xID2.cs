using System;
using System.Collections.Generic;

namespace SIDp
{
    /// <summary>
    /// Build A's diagram: a page, master or panel state's drawing surface that holds the widgets
    /// (eI6b.FI6j) placed on it. Build B holds the same class as mRL.NRt.
    /// </summary>
    public partial class xID2 : wORE.RORG
    {
        public xID2(cOam.GOad package, Guid id) : base(package, id)
        {
            dLvA.DLvO.MTTr();
        }

        public xID2(cOam.GOad package) : this(package, Guid.NewGuid())
        {
        }

        public override string TypeName
        {
            get { return lLQ0.ELQe.ULf1(17312); }
        }

        public override void TLCO()
        {
        }

        public override void sLCA()
        {
        }
    }
}
