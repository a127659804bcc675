namespace Rp.Core.Elements
{
    public class ParabolicArcParameters : ArcParameters
    {
        /// <summary>
        /// Location is the end of the curve; the end point reported is Location reflected through
        /// MiddlePointOffset.
        /// </summary>
        public Vxq4.vxqL MiddlePoint, MiddlePointOffset, Location;

        public ParabolicArcParameters(Vxq4.vxqL middlePnt, Vxq4.vxqL middlePntOffs, Vxq4.vxqL location)
        {
            MiddlePoint = middlePnt.lWhj();
            MiddlePointOffset = middlePntOffs.lWhj();
            Location = location.lWhj();
        }

        public override Vxq4.vxqL GetEndPoint()
        {
            // Reflection of MiddlePointOffset through Location: with offset (4,0) and location
            // (5,0) this gives (6,0).
            Vxq4.vxqL a = MiddlePointOffset - Location;
            Vxq4.vxqL b = Location - (a);

            return b;
        }

        public LxAn.xxAf ToBezier(ref Vxq4.vxqL vStart)
        {
            Vxq4.vxqL vEnd1 = new Vxq4.vxqL(Location.X, Location.Y);
            Vxq4.vxqL vEnd2 = new Vxq4.vxqL(MiddlePointOffset.X, MiddlePointOffset.Y);
            Vxq4.vxqL vEnd3 = new Vxq4.vxqL(MiddlePoint.X, MiddlePoint.Y);

            // Control points go in the order MiddlePoint, then MiddlePointOffset, ending at
            // Location.
            LxAn.xxAf curve = new LxAn.xxAf(vStart, vEnd3, vEnd2, vEnd1, 0);

            // Moves the running point on so the next segment continues from here.
            vStart = Location;

            return curve;
        }

        public override string Serialize()
        {
            string u0 = wxDc.FxDB.bJku(526562);
            u0 += (MiddlePoint).AWhz();
            u0 += wxDc.FxDB.bJku(3272);
            u0 += (MiddlePointOffset).AWhz();
            u0 += wxDc.FxDB.bJku(3272);
            u0 += (Location).AWhz() + 
                wxDc.FxDB.bJku(3272);

            return u0;
        }
    }
}
