using Quaratia.Win32Wrapper;
using hLHR;
using CLVs;
using dLvA;
using System;

namespace sLVT
{
    /// <summary>
    /// Represents a blocking message loop
    /// </summary>
    /// <seealso cref="CLVs.sLVF" />
    public class DLVH : sLVF
    {
        /// <summary>
        /// A constructor that stores the wrapped object
        /// </summary>
        /// <param name="wrapped">The wrapped object</param>
        public DLVH(object wrapped = null) : base(wrapped)
        {
            DLvO.MTTr();
        }

        /// <summary>
        /// Retrieves and handles messages until retrieval returns zero or an error
        /// </summary>
        /// <returns>The last retrieval result</returns>
        public override int tFyq()
        {
            global::Quaratia.Win32Wrapper.User32.MSG message;
            int result;
            // Only positive results keep the loop going. Zero and negative results end it and are
            // returned unchanged, so callers can tell them apart.
            while ((result = dLHC.sLbe(out message, IntPtr.Zero, 0, 0)) > 0)
            {
                // Each message is translated before it is dispatched.
                dLHC.RLbn(ref message);
                dLHC.yLbv(ref message);
            }
            return result;
        }
    }
}
