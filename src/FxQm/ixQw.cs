using vxqL = global::Geometry.Vector2D;

namespace FxQm
{
    /// <summary>
    /// Move command: starts a new loop at fmAX.
    /// </summary>
    public class ixQw : jxQn.UxQf
    {
        public vxqL fmAX;

        public ixQw(vxqL point)
        {
            VxDz.txDm.oWct5B();
            fmAX = point.Sanitize();
        }

        public ixQw(double x, double y) : this(new vxqL(x, y))
        {
        }

        public override vxqL hCxb()
        {
            return fmAX;
        }
    }
}
