using System;
using System.Collections.Generic;
using System.Linq;
using EventArgs = System.EventArgs;
using Quaratia;
using Quaratia.Constants;
using ElI;
using nref;
using SzW;


namespace nref
{
    public partial class Nred
    {
        readonly PersistMap initialProperties;
        public PersistMap onJW()
        {
            return initialProperties;
        }

        protected Nred()
        {
            initialProperties = new PersistMap();
        }

        public Nred(PersistMap properties)
        {
            initialProperties = properties;
        }

        public PersistMap Properties { get; set; }
    }
}
