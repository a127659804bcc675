using System;
using System.Collections.Generic;
using System.Linq;
using EventArgs = System.EventArgs;
using Quaratia;
using Quaratia.Constants;
using ElI;
using nref;
using SzW;
using Vrr4;
using Xre0;


namespace EreC
{
    public class ereO : crNV.irNK, vreF.Fre1, Nrec.ereL
    {
        public ereO(nzb.TzV source)
        {}
    }
}
