/*
 * Stores a sanitized end location for an elliptical arc, reports it as the end point and
 * serializes it between two wxDc.FxDB.bJku strings; ToBezier chains consecutive segments through a
 * shared ref point.
 */
namespace Rp.Core.Elements
{
    public class EllipticalArcParameters : ArcParameters
    {
        public global::Geometry.Vector2D Location;

        public EllipticalArcParameters(global::Geometry.Vector2D location)
        {
            Location = location.Sanitize();
        }

        public override global::Geometry.Vector2D GetEndPoint()
        {
            return Location;
        }

        public LxAn.xxAf ToBezier(ref global::Geometry.Vector2D cpPntPrev)
        {
            NxqP.txql ellipseProvider = new NxqP.txql(cpPntPrev, Location);
            // Advanced only after the provider has taken the old start, so the next segment begins
            // here.
            cpPntPrev = Location;
            return ellipseProvider.SWTD();
        }

        public override string Serialize()
        {
            return wxDc.FxDB.bJku(526248) +
                (Location).ToFormattedString() + wxDc.FxDB.bJku(3272);
        }
    }
}
