/*
 * Runs a loop that keeps asking fL9g.jL9q for a message with PM_REMOVE, passes each message oFyL
 * accepts through RLbn and the ILVi hooks, and returns zero after the quit message.
 */
using Quaratia.Win32Wrapper;
using hLHR;
using CLVs;
using EL9N;
using dLvA;
using System;
using wLVB;
using SLso;
using NativeMessages;
using pLcp;

namespace ELVE
{
    /// <summary>
    /// Represents a polling message loop with filter hooks, to be extended in case of specific needs
    /// </summary>
    /// <seealso cref="wLVB.ILVi" />
    public abstract class HLVG : ILVi
    {
        protected HLVG(object wrapped) : base(wrapped)
        {
            DLvO.MTTr();
        }

        public override int tFyq()
        {
            const uint quitMessage = 18;
            global::Quaratia.Win32Wrapper.User32.MSG message;
            while (true)
            {
                if (fL9g.jL9q(out message, IntPtr.Zero, 0, 0, User32.PeekMessageFlags.PM_REMOVE) && oFyL(ref message))
                {
                    dLHC.RLbn(ref message);
                    if (uFyF(ref message))
                        dLHC.yLbv(ref message);
                    yFys(ref message);
                }
                // This check runs on every pass, even when no message was retrieved or oFyL
                // rejected it, so a filtered quit message still ends the loop.
                if (message.message == quitMessage)
                    return 0;
            }
        }
    }
}
