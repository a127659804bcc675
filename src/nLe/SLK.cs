namespace nLe
{
    /// <summary>
    /// A notice: a message popup (g0X.r0p) with a title and a text that a page or the publish
    /// panel (MZ6.oZZ) shows beside the editor and hides again, moving it through its container
    /// info (IstK). Build C's error notice BRd.fRx is one.
    /// </summary>
    public class SLK : g0X.r0p
    {
        public SLK()
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>A notice with a title and a text; a null one adds no row.</summary>
        protected SLK(string title, string message)
            : base(title, message, 300.0, Quaratia.Platform.WindowlessControls.PopupShape.Normal)
        {
            VxDz.txDm.oWct5B();
        }
    }
}
