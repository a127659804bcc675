/*
 * Holds a jx7C item with two flags, a double and an optional Qxqy, all public and mutable.
 */
using Ix7j;
using gxqi;
using VxDz;

namespace IxqF
{
    public class nxqJ
    {
        public jx7C mWvT;
        public bool nWv0;
        public double iWvv;
        public Qxqy? MWvs;
        public bool pWvm;

        /// <summary>
        /// Unlike the item constructor, this leaves iWvv at 0 and mWvT at its default.
        /// </summary>
        public nxqJ()
        {
            txDm.oWct5B();
        }

        public nxqJ(jx7C item)
        {
            txDm.oWct5B();
            mWvT = item;
            nWv0 = false;
            iWvv = 1;
            MWvs = null;
            pWvm = false;
        }
    }
}
