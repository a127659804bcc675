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


namespace Ere3
{
    public partial class xreG : Nred
    {
        public xreG(PersistMap properties)
            : base(properties)
        {}
        public override string Text
        {
            // Text is read through vnJf(null); assignments are ignored.
            get { return vnJf(null).Text; }
            set { }
        }
    }
}
