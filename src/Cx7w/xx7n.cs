namespace Cx7w
{
    /// <summary>
    /// Build C's record of where two offset curves meet: each curve with its parameter there, the
    /// point, on which side each runs on, and what kind of node it is. Build A holds the same class
    /// as EdgeOverlaps.EdgeOverlap.
    /// </summary>
    internal class xx7n
    {
        internal LxAn.xxAf qWws;
        internal LxAn.xxAf JWwm;
        internal global::Geometry.Vector2D oWwW;

        internal double EWwB;
        internal double NWwJ;
        internal bool UWwu;
        internal bool hWwq;

        internal bool OWwO;

        /// <summary>The matching record seen from the other curve, linked both ways by rWwy.</summary>
        internal xx7n UWw4;

        internal Quaratia.Platform.Drawing.OffsetNodeType MWwR;

        /// <summary>
        /// The same node seen from the other curve: curves, parameters and sides swapped, and both
        /// records linked as each other's UWw4 (as build A's CreateTwin does).
        /// </summary>
        internal xx7n rWwy()
        {
            UWw4 = new xx7n
            {
                qWws = JWwm,
                JWwm = qWws,
                oWwW = oWwW,
                EWwB = NWwJ,
                NWwJ = EWwB,
                UWwu = hWwq,
                hWwq = UWwu,
                OWwO = OWwO,
                MWwR = MWwR,
                UWw4 = this
            };
            return UWw4;
        }
    }
}
