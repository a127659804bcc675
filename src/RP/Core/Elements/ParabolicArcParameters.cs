/*
 * Holds three sanitized points of a parabolic arc segment and turns them into an LxAn.xxAf curve
 * that begins at the caller's running point. Serialize writes MiddlePoint, MiddlePointOffset and
 * Location in that order, each followed by the bJku(3272) string.
 */
namespace Rp.Core.Elements
{
    public class ParabolicArcParameters : ArcParameters
    {
        public global::Geometry.Vector2D MiddlePoint, MiddlePointOffset, Location;

        public ParabolicArcParameters(global::Geometry.Vector2D middlePnt, global::Geometry.Vector2D middlePntOffs, global::Geometry.Vector2D location)
        {
            MiddlePoint = middlePnt.Sanitize();
            MiddlePointOffset = middlePntOffs.Sanitize();
            Location = location.Sanitize();
        }

        public override global::Geometry.Vector2D GetEndPoint()
        {
            // Reflects MiddlePointOffset through Location, giving 2*Location - MiddlePointOffset;
            // for example, Location (4,0) and offset (3,1) give a = (1,1) and a result of (3,-1).
            global::Geometry.Vector2D a = MiddlePointOffset - Location;
            global::Geometry.Vector2D b = Location - (a);

            return b;
        }

        public LxAn.xxAf ToBezier(ref global::Geometry.Vector2D vStart)
        {
            global::Geometry.Vector2D vEnd1 = new global::Geometry.Vector2D(Location.X, Location.Y);
            global::Geometry.Vector2D vEnd2 = new global::Geometry.Vector2D(MiddlePointOffset.X, MiddlePointOffset.Y);
            global::Geometry.Vector2D vEnd3 = new global::Geometry.Vector2D(MiddlePoint.X, MiddlePoint.Y);

            // The arguments run start, MiddlePoint, MiddlePointOffset, Location, which is the
            // reverse of the vEnd numbering.
            LxAn.xxAf curve = new LxAn.xxAf(vStart, vEnd3, vEnd2, vEnd1, 0);

            // Set after the curve is built, so the curve keeps the old start.
            vStart = Location;

            return curve;
        }

        public override string Serialize()
        {
            string u0 = wxDc.FxDB.bJku(526562);
            u0 += (MiddlePoint).ToFormattedString();
            u0 += wxDc.FxDB.bJku(3272);
            u0 += (MiddlePointOffset).ToFormattedString();
            u0 += wxDc.FxDB.bJku(3272);
            u0 += (Location).ToFormattedString() + 
                wxDc.FxDB.bJku(3272);

            return u0;
        }
    }
}
