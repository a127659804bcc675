using System;

namespace nxHo
{
    /// <summary>
    /// Build C's stored solid fill of older documents (a PxHP.XxHl): one colour, which
    /// DalvoBex.LxHj.cmGR turns into a solid paint. The readable twin is SolidFills/SolidFill.cs,
    /// left out of the build because its name is taken by the rendering SolidFill.
    /// </summary>
    public class YxHY : PxHP.XxHl
    {
        private nxAg.NxAU color;

        public YxHY(gzw.qzn owner, Guid id)
            : base(owner, id)
        {
            VxDz.txDm.oWct5B();
            Color = nxAg.NxAU.gmHA();
        }

        public nxAg.NxAU Color
        {
            get { return color; }
            set { color = value; }
        }

        public override string TypeName => wxDc.FxDB.bJku(300888);
    }
}
