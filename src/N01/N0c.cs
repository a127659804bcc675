/*
 * Builds one instance of each tool type from the same model and keeps them together, so code
 * holding this object can reach any tool in the shared set. Two fields hold K0N instances made
 * through bO1j, one for rectangles and one for ellipses.
 */
namespace N01
{
    public class N0c
    {
        /// <summary>
        /// T0R.NOSj falls back to this tool when no previous tool is recorded, and Q0I forwards
        /// mouse presses to it.
        /// </summary>
        public readonly c0L.n0t aOSy;

        public readonly o0H.D0U OOSJ;

        public readonly M0m.A0p fOS4;

        public readonly OBy.P0z KOSd;

        public readonly e0J.u0o ROSk;

        public readonly eQJ.CQo JOSA;

        public readonly N0D.Q0I TOS6;

        public readonly Q0K.K0N aOSs;

        public readonly A0k.o0A tOSx;

        public readonly Q0K.K0N qOS9;

        public readonly P0g.p0S EOSm;

        public N0c(sQP.HQ4 model)
        {
            Lraj.eraw.uYtZJ6();
            this.aOSy = new c0L.n0t(model);
            this.OOSJ = new o0H.D0U(model);
            this.fOS4 = new M0m.A0p(model);
            this.KOSd = new OBy.P0z(model);
            this.ROSk = new e0J.u0o(model);
            this.JOSA = new eQJ.CQo(model);
            this.TOS6 = new N0D.Q0I(model);
            this.aOSs = Q0K.K0N.bO1j(model, Quaratia.Platform.Shape.Rectangle);
            this.tOSx = new A0k.o0A(model);
            this.qOS9 = Q0K.K0N.bO1j(model, Quaratia.Platform.Shape.Ellipse);
            this.EOSm = new P0g.p0S(model);
        }
    }
}
