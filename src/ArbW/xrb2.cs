namespace ArbW
{
    /// <summary>
    /// One node where offset curves meet, seen from Cnt4's side; sntS makes the matching node seen
    /// from vntd's side.
    /// </summary>
    internal class xrb2
    {
        internal LrK2.ErKC Cnt4;
        internal LrK2.ErKC vntd;
        internal irxv.srxh cntk;

        // Parameter of the node on Cnt4, and on vntd.
        internal double VntA;
        internal double Ant6;
        internal bool wnts;
        internal bool Mntx;

        internal xrb2 Dnt9;
        internal bool Qntm;

        internal Quaratia.Platform.Drawing.OffsetNodeType VntU;

        /// <summary>
        /// Swaps the curve, parameter and flag pairs and links both nodes as each other's Dnt9, so
        /// tracing can jump curves at the shared point.
        /// </summary>
        internal xrb2 sntS()
        {
            var twin = new xrb2
            {
                Cnt4 = vntd,
                vntd = Cnt4,
                cntk = cntk,
                VntA = Ant6,
                Ant6 = VntA,
                wnts = Mntx,
                Mntx = wnts,
                Qntm = Qntm,
                VntU = VntU,
                Dnt9 = this
            };
            Dnt9 = twin;
            return twin;
        }
    }
}
