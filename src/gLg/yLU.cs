using System;
using Quaratia.Platform;

namespace gLg
{
    /// <summary>
    /// Page tree search box of build C (the link target page list in oyo.wyY): the readable
    /// SearchTreeView with its options given in a short form, as KLX.nLp does for the widget tree.
    /// </summary>
    public class yLU : QuaratiaRP.SearchTreeView
    {
        // The tool tip passed on is a hidden string with no known id and is left out (null).
        public yLU(EventHandler<S2p.ValueEventArgs<bool>> a, bool b, bool c, bool d, ControlSize e, bool f)
            : base(a, null, b, c, d, true, e, true, f)
        {
            VxDz.txDm.oWct5B();
        }
    }
}
