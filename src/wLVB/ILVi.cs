/*
 * Adds three per-message hooks to sLVF for its loops. By default, oFyL and uFyF accept every
 * message and yFys does nothing.
 */
using Quaratia.Win32Wrapper;
using hLHR;
using CLVs;
using dLvA;
using pLcp;

namespace wLVB
{
    public abstract class ILVi : sLVF
    {
        protected ILVi(object wrapped) : base(wrapped)
        {
            DLvO.MTTr();
        }

        protected virtual bool oFyL(ref global::Quaratia.Win32Wrapper.User32.MSG message) => true;

        protected virtual bool uFyF(ref global::Quaratia.Win32Wrapper.User32.MSG message) => true;

        protected virtual void yFys(ref global::Quaratia.Win32Wrapper.User32.MSG message) { }
    }
}
