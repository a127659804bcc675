using System;

namespace QuaratiaRP.Ui
{
    /// <summary>
    /// The push button under the name the readable callers use: build C's Eff.wfO.
    /// </summary>
    public class PushButton : Eff.wfO
    {
        public void AddClickHandler(EventHandler<C20.a2t> handler)
        {
            osDP(handler);
        }
    }
}
