using Quaratia.Win32Wrapper;
using hLHR;
using CLVs;
using dLvA;
using System;

namespace nLVb
{
    /// <summary>
    /// Represents a polling message loop, to be extended in case of specific needs
    /// </summary>
    /// <seealso cref="CLVs.sLVF" />
    public class LLVj : sLVF
    {
        /// <summary>
        /// A constructor that stores the wrapped object
        /// </summary>
        /// <param name="wrapped">The wrapped object</param>
        public LLVj(object wrapped = null) : base(wrapped)
        {
            DLvO.MTTr();
        }

        /// <summary>
        /// A loop that polls the messages sent to the thread until the quit message arrives
        /// </summary>
        /// <returns>Zero</returns>
        public override int tFyq()
        {
            const uint quitMessage = 18;
            global::Quaratia.Win32Wrapper.User32.MSG message;
            while (true)
            {
                // This call never blocks, so the loop keeps spinning even when the queue is empty.
                if (dLHC.xLbf(out message, IntPtr.Zero, 0, 0, (uint)User32.PeekMessageFlags.PM_REMOVE))
                {
                    dLHC.RLbn(ref message);
                    dLHC.yLbv(ref message);
                }
                // The quit check comes after dispatch, so the quit message is itself dispatched
                // before the loop returns zero.
                if (message.message == quitMessage)
                    return 0;
            }
        }
    }
}
