using vxqL = global::Geometry.Vector2D;

namespace Ix7s
{
    /// <summary>
    /// Straight line command; its end point becomes the start of the next command.
    /// </summary>
    public class OxQz : jxQn.UxQf
    {
        public vxqL bmAj;

        public OxQz(vxqL point)
        {
            VxDz.txDm.oWct5B();
            bmAj = point.Sanitize();
        }

        public OxQz(double x, double y) : this(new vxqL(x, y))
        {
        }

        public override vxqL hCxb()
        {
            return bmAj;
        }

        /// <summary>
        /// Builds the segment from start to bmAj, then moves start on to bmAj so the caller can
        /// chain commands.
        /// </summary>
        public LxAn.xxAf LmAA(ref vxqL start)
        {
            NxqP.txql line = new NxqP.txql(start, bmAj);
            start = bmAj;
            return line.SWTD();
        }
    }
}
