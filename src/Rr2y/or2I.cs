using System;

namespace Rr2y
{
    /// <summary>
    /// A job whose Start (WLuC) runs the work on the calling thread and then raises the finished
    /// event (build C's twin is o8I.SynchronousOperation). Jobs that must not block override WLuC
    /// and queue WLuP on a pool thread instead.
    /// </summary>
    public abstract class or2I : hr2a.Ar2l
    {
        public override void WLuC()
        {
            Xr2C(true);
            Sr2P(false);
            WLuP();
            Xr2C(false);
            // An exception from the work skips the finished event and the flag below.
            tLuJ(EventArgs.Empty);
            Sr2P(true);
        }
    }
}
