using System;
using System.Collections.Generic;

namespace jRA
{
    /// <summary>
    /// Base for the panels of the team dialogs (gR7.lRQ). It reports whether the panel has enough
    /// input to continue and takes the data the team session hands on. Readable twin:
    /// MelsaVan.TeamPanelBase.
    /// </summary>
    public abstract class qRH : VnM.jni
    {
        private readonly global::Events.WeakEvent<S2p.ValueEventArgs<bool>> readyChanged;

        protected qRH()
            : base(true, 0d, true, (IEnumerable<GnV.JnP>)null)
        {
            VxDz.txDm.oWct5B();
            readyChanged = new global::Events.WeakEvent<S2p.ValueEventArgs<bool>>();
        }

        /// <summary>
        /// Subclasses call this to report whether the panel has enough input to continue.
        /// </summary>
        protected void lMRi(bool ready)
        {
            readyChanged.Raise(this, new S2p.ValueEventArgs<bool>(ready));
        }

        public void OMRg(EventHandler<S2p.ValueEventArgs<bool>> handler)
        {
            readyChanged.Add(handler, true);
        }

        public void fMRP(EventHandler<S2p.ValueEventArgs<bool>> handler)
        {
            readyChanged.Remove(handler);
        }

        /// <summary>
        /// Does nothing by default. Panels that accept data override it.
        /// </summary>
        protected internal virtual void ACs1(object sender, fQd.wQx.Pee e)
        {
        }
    }
}
