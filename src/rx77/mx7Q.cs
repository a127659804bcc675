using vxqL = global::Geometry.Vector2D;

namespace rx77
{
    /// <summary>
    /// Quadratic curve command with one control point and an end point.
    /// </summary>
    public class mx7Q : jxQn.UxQf
    {
        private readonly vxqL control;

        private readonly vxqL end;

        public mx7Q(vxqL controlPoint, vxqL endPoint)
        {
            VxDz.txDm.oWct5B();
            control = controlPoint;
            end = endPoint;
        }

        /// <summary>
        /// Reflects the control point through the end point, as for the cubic command.
        /// </summary>
        public override vxqL hCxb()
        {
            return end - (control - end);
        }

        public LxAn.xxAf Mmjm(ref vxqL start)
        {
            LxAn.xxAf curve = LxAn.xxAf.zmnh(start, control, end);
            start = end;
            return curve;
        }
    }
}
