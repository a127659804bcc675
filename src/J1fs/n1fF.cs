/*
 * Event data that holds a copy of the given imports and a Cancel flag a handler can set for the
 * code that raised the event.
 */
using System;
using System.Collections.Generic;
using byyy;
using eVaz;

namespace J1fs
{
    public class n1fF : EventArgs
    {
        private readonly IEnumerable<NyyI> imports;

        private bool cancel;

        public n1fF(IEnumerable<NyyI> suspiciousImports)
        {
            imports = mVap.lVD1(suspiciousImports);
        }

        public IEnumerable<NyyI> X1f9() { return imports; }

        public bool Cancel
        {
            get { return cancel; }
            set { cancel = value; }
        }
    }
}
