namespace Rp.Core.Elements
{
    public class CircularArcParameters : ArcParameters
    {
        public global::Geometry.Vector2D Location;

        public CircularArcParameters(global::Geometry.Vector2D location)
        {
            // Stored through Sanitize, which sets coordinates within 1e-05 of zero to exactly zero.
            Location = location.Sanitize();
        }

        public override global::Geometry.Vector2D GetEndPoint()
        {
            return Location;
        }

        public override string Serialize()
        {
            return wxDc.FxDB.bJku(526240) +
                (Location).ToFormattedString() + wxDc.FxDB.bJku(3272);
        }
    }
}
