namespace jxQn
{
    /// <summary>
    /// Base for one command of a vxQD.Path (build B's twin is RrV2.QrVC): hCxb gives the point the
    /// command ends at. The command's path text (SCxO, which vxQD.Path.ToSvgPathData calls) is left
    /// out: its command letters are strings build C hides and no C file uses.
    /// </summary>
    public abstract class UxQf
    {
        public abstract global::Geometry.Vector2D hCxb();

        protected UxQf()
        {
            VxDz.txDm.oWct5B();
        }
    }
}
