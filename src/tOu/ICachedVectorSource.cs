using System;

namespace tOu
{
    /// <summary>
    /// The text box that the platform services create (tClf&lt;ICachedVectorSource&gt;), with its two
    /// options; kx4C.Dx4T implements it (build C; build A's twin is xU7g.jU7r).
    /// </summary>
    public interface ICachedVectorSource : JOT.cOG, VOA.JOH, IDisposable, vxTb.INamespaceContainer
    {

        /// <summary>The first option of the box (build A's xU7g.jU7r.rLzd).</summary>
        void UC1P(bool value);

        /// <summary>The second option of the box, on for the multi-line box (build A's xU7g.jU7r.QLzh).</summary>
        void qC16(bool value);

    }
}
