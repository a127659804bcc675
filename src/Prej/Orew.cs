using System;
using System.Collections.Generic;
using System.Linq;
using EventArgs = System.EventArgs;
using Quaratia;
using Quaratia.Constants;
using ElI;
using nref;
using SzW;


namespace Prej
{
    public class Orew : crNV.irNK
    {
        readonly System.Guid id;
        public System.Guid pn4q()
        {
            return id;
        }

        FrNS.NrNn diagram;
        public FrNS.NrNn Diagram
        {
            get { return diagram; }
            set { diagram = value; }
        }
    }
}
