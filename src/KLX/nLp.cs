using System;
using Quaratia.Platform;

namespace KLX
{
    /// <summary>
    /// Widget tree search box of build C: the readable SearchTreeView with its options given in a
    /// short form.
    /// </summary>
    public class nLp : QuaratiaRP.SearchTreeView
    {
        // The tool tip passed on is a hidden string and is left out (null).
        public nLp(EventHandler<S2p.ValueEventArgs<bool>> a, bool b, bool c, bool d, ControlSize e, bool f)
            : base(a, null, b, c, d, true, e, true, f)
        {
            VxDz.txDm.oWct5B();
        }
    }
}
