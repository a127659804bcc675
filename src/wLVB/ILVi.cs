/*
 * Adds three overridable hooks to the wrapped-object loop base; by default every message passes
 * both checks, and the final hook does nothing.
 */
using Quaratia.Win32Wrapper;
using eLis;
using hLHR;
using CLVs;
using dLvA;
using ALFY;
using SLso;
using pLcp;

namespace wLVB
{
    public abstract class ILVi : sLVF
    {
        protected ILVi(object wrapped) : base(wrapped)
        {
            DLvO.MTTr();
        }

        protected virtual bool oFyL(ref dLiF message) => true;

        protected virtual bool uFyF(ref dLiF message) => true;

        protected virtual void yFys(ref dLiF message) { }
    }
}
