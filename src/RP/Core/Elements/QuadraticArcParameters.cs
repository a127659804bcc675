namespace Rp.Core.Elements
{
    public class QuadraticArcParameters : ArcParameters
    {
        public Vxq4.vxqL MiddlePoint, Location;

        public QuadraticArcParameters(Vxq4.vxqL middlePnt, Vxq4.vxqL location)
        {
            MiddlePoint = middlePnt.lWhj();
            Location = location.lWhj();
        }

        public override Vxq4.vxqL GetEndPoint()
        {
            // MiddlePoint reflected through Location; middle (2,2) and location (3,3) give (4,4).
            Vxq4.vxqL a = MiddlePoint - Location;
            Vxq4.vxqL vOffMidPoint = Location - (a);

            return vOffMidPoint;
        }

        public LxAn.xxAf ToBezier(ref Vxq4.vxqL vStart)
        {
            // Builds the cubic form of a quadratic curve from start through control MiddlePoint to
            // Location.
            LxAn.xxAf curve = LxAn.xxAf.zmnh(vStart, MiddlePoint, Location);
            vStart = Location;
            return curve;
        }

        public override string Serialize()
        {
            string u0 = wxDc.FxDB.bJku(526570);
            u0 += (MiddlePoint).AWhz();
            u0 += wxDc.FxDB.bJku(3272);
            u0 += (Location).AWhz() + 
                wxDc.FxDB.bJku(3272);

            return u0;
        }
    }
}
