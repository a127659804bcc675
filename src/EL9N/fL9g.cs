using System;
using Quaratia.Win32Wrapper;
using hLHR;

namespace EL9N
{
    /// <summary>
    /// Build A's Win32 helpers (build C's bxSh.JxSc). Only the member that callers in this tree
    /// resolve so far is here; the others callers name (RL9y, bL9f, aL9o, DL9v) are not yet.
    /// </summary>
    public abstract class fL9g
    {
        /// <summary>
        /// PeekMessage with the removal flag as the enum (build C's JxSc.EJsR): true when a message
        /// was there. Whether it is taken off the queue depends on wRemoveMsg, not on this wrapper.
        /// </summary>
        public static bool jL9q(out global::Quaratia.Win32Wrapper.User32.MSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, User32.PeekMessageFlags wRemoveMsg)
        {
            return dLHC.xLbf(out lpMsg, hWnd, wMsgFilterMin, wMsgFilterMax, (uint)wRemoveMsg);
        }
    }
}
