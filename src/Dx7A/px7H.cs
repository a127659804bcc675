using vxqL = global::Geometry.Vector2D;

namespace Dx7A
{
    /// <summary>
    /// Cubic curve command with two control points and an end point.
    /// </summary>
    public class px7H : jxQn.UxQf
    {
        private readonly vxqL firstControl;

        private readonly vxqL secondControl;

        private readonly vxqL end;

        public px7H(vxqL control1, vxqL control2, vxqL endPoint)
        {
            VxDz.txDm.oWct5B();
            firstControl = control1.Sanitize();
            secondControl = control2.Sanitize();
            end = endPoint.Sanitize();
        }

        /// <summary>
        /// Reflects the second control point through the end point, the first control point of a
        /// smooth curve that follows. For example a second control (3,4) and end (5,5) give (7,6).
        /// </summary>
        public override vxqL hCxb()
        {
            return end - (secondControl - end);
        }

        public LxAn.xxAf QmjT(ref vxqL start)
        {
            LxAn.xxAf curve = new LxAn.xxAf(start, firstControl, secondControl, end, 0);
            // start becomes the end point so the caller can chain commands.
            start = end;
            return curve;
        }
    }
}
