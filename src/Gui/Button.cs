using System;

namespace Gui
{
    /// <summary>
    /// The push button under the name the readable callers use: the build's button (sWC.MWO).
    /// </summary>
    public class Button : sWC.MWO
    {
        public void AddClick(EventHandler<P57.H55> handler)
        {
            eYmH(handler);
        }
    }
}
