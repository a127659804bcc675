namespace Rp.Core.Elements
{
    public class CircularArcParameters : ArcParameters
    {
        public global::Geometry.Vector2D Location;

        public CircularArcParameters(global::Geometry.Vector2D location)
        {
            // Stored through lWhj rather than as passed, so later changes to the caller's value
            // are not seen here.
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
