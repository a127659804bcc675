namespace Rp.Core.Elements
{
    public class CircularArcParameters : ArcParameters
    {
        public Vxq4.vxqL Location;

        public CircularArcParameters(Vxq4.vxqL location)
        {
            // Stored through lWhj rather than as passed, so later changes to the caller's value
            // are not seen here.
            Location = location.lWhj();
        }

        public override Vxq4.vxqL GetEndPoint()
        {
            return Location;
        }

        public override string Serialize()
        {
            return wxDc.FxDB.bJku(526240) +
                (Location).AWhz() + wxDc.FxDB.bJku(3272);
        }
    }
}
