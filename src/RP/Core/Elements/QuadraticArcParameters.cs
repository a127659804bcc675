/*
 * Holds a sanitized control point and end location for a quadratic arc, builds an LxAn.xxAf
 * through LxAn.xxAf.zmnh from the running start point, and serializes both points after a header
 * string.
 */
namespace Rp.Core.Elements
{
    public class QuadraticArcParameters : ArcParameters
    {
        public global::Geometry.Vector2D MiddlePoint, Location;

        public QuadraticArcParameters(global::Geometry.Vector2D middlePnt, global::Geometry.Vector2D location)
        {
            MiddlePoint = middlePnt.Sanitize();
            Location = location.Sanitize();
        }

        public override global::Geometry.Vector2D GetEndPoint()
        {
            // Mirrors MiddlePoint through Location; for example, MiddlePoint (1,2) and Location
            // (3,3) give a = (-2,-1) and a result of (5,4).
            global::Geometry.Vector2D a = MiddlePoint - Location;
            global::Geometry.Vector2D vOffMidPoint = Location - (a);

            return vOffMidPoint;
        }

        public LxAn.xxAf ToBezier(ref global::Geometry.Vector2D vStart)
        {
            LxAn.xxAf curve = LxAn.xxAf.zmnh(vStart, MiddlePoint, Location);
            // Updated after zmnh has used the old value, so the next segment chains from this end.
            vStart = Location;
            return curve;
        }

        public override string Serialize()
        {
            string u0 = wxDc.FxDB.bJku(526570);
            u0 += (MiddlePoint).ToFormattedString();
            u0 += wxDc.FxDB.bJku(3272);
            u0 += (Location).ToFormattedString() + 
                wxDc.FxDB.bJku(3272);

            return u0;
        }
    }
}
