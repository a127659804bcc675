namespace Rp.Core.Elements
{
    public class EllipticalArcParameters : ArcParameters
    {
        public Vxq4.vxqL Location;

        public EllipticalArcParameters(Vxq4.vxqL location)
        {
            // Kept as the far end; the start comes from the previous segment when converting.
            Location = location.lWhj();
        }

        public override Vxq4.vxqL GetEndPoint()
        {
            return Location;
        }

        public LxAn.xxAf ToBezier(ref Vxq4.vxqL cpPntPrev)
        {
            NxqP.txql ellipseProvider = new NxqP.txql(cpPntPrev, Location);
            // The caller's running point is moved to this segment's end so the next segment starts
            // where this one stops.
            cpPntPrev = Location;
            return ellipseProvider.SWTD();
        }

        public override string Serialize()
        {
            return wxDc.FxDB.bJku(526248) +
                (Location).AWhz() + wxDc.FxDB.bJku(3272);
        }
    }
}
