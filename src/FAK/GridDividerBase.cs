/*
 * Abstract grid divider that keeps a hidden flag, read by IC2u and set by wC2I, exposes its track
 * size through GridSize, and returns itself from hC2j as a GnV.JnP.
 */
using System;

namespace FAK
{
    public abstract class GridDividerBase : GnV.JnP, UAM.sAi
    {
        private bool hidden;

        public abstract global::MelsaVan.Models.Grid.GridTrackSize GridSize
        {
            get;
        }

        public abstract ValueTuple<gxqi.Qxqy, Quaratia.Platform.DockStyle> OC2Z();

        public virtual bool IC2u()
        {
            return hidden;
        }

        public virtual void wC2I(bool a)
        {
            hidden = a;
        }

        public GnV.JnP hC2j()
        {
            return this;
        }

        protected GridDividerBase()
        {
            VxDz.txDm.oWct5B();
        }
    }
}
