using Quaratia.Win32Wrapper;
using hLHR;
using CLVs;
using dLvA;
using System;
using wLVB;

namespace CLV3
{
    /// <summary>
    /// Represents a blocking message loop with filter hooks, to be extended in case of specific needs
    /// </summary>
    /// <seealso cref="wLVB.ILVi" />
    public abstract class KLVY : ILVi
    {
        protected KLVY(object wrapped) : base(wrapped)
        {
            DLvO.MTTr();
        }

        public override int tFyq()
        {
            while (true)
            {
                int result = dLHC.sLbe(out global::Quaratia.Win32Wrapper.User32.MSG message, IntPtr.Zero, 0, 0);
                // A zero or negative retrieval result ends the loop and is returned as is.
                if (result <= 0)
                    return result;
                // A rejected message is neither translated, dispatched nor passed to the
                // after-hook.
                if (!oFyL(ref message))
                    continue;
                dLHC.RLbn(ref message);
                // Translation always happens before this filter, even when dispatch is then
                // skipped.
                if (uFyF(ref message))
                    dLHC.yLbv(ref message);
                yFys(ref message);
            }
        }
    }
}
