using System;
using pLcp;
using sLVT;
using NativeMessages;
using SLso;
using Quaratia.Win32Wrapper;
using dLvA;
using OLVL;
using VLLa;

namespace CLVs
{
    /// <summary>
    /// Base for a message loop that wraps an object
    /// </summary>
    /// <seealso cref="OLVL.HLVq" />
    public abstract class sLVF : HLVq
    {
        /// <summary>
        /// The wrapped object
        /// </summary>
        protected object MLV9;

        /// <summary>
        /// Runs the message loop
        /// </summary>
        /// <returns>The result of the loop</returns>
        public abstract int tFyq();

        /// <summary>
        /// A constructor that stores the wrapped object
        /// </summary>
        /// <param name="wrapped">The wrapped object</param>
        protected sLVF(object wrapped)
        {
            DLvO.MTTr();
            MLV9 = wrapped;
        }

        /// <summary>
        /// Runs the message loop, with an action registered on the given object while it runs
        /// </summary>
        /// <returns>The result of the loop</returns>
        public int WLuC(wLLl loop = null)
        {
            // One delegate instance is kept so that the removal after the loop matches the
            // registration exactly.
            Action action = () => hLHR.dLHC.wLb0(0);
            if (loop != null)
                loop.pLLp(action);
            int result = tFyq();
            // This removal is not in a finally block, so an exception from the loop leaves the
            // action registered.
            if (loop != null) loop.VLLz(action);
            return result;
        }
    }
}
