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


namespace SrNN
{
    public class XrNe : crNV.irNK, nre7.ore5, Nrec.ereL
    {
        System.Collections.Generic.IEnumerable<Nrec.ereL> children;
        public XrNe(nzb.TzV source)
        {}

        public System.Collections.Generic.IEnumerable<Nrec.ereL> OF5m()
        {
            return children;
        }

        void SetChildren(System.Collections.Generic.IEnumerable<Nrec.ereL> value)
        {
            children = value;
        }
    }
}
