namespace yOF
{
    /// <summary>
    /// The line spacing box of the style panels: a number box from 0 to 1000 that takes
    /// fractions and shows the line spacing placeholder while blank, as build C's property editor
    /// sets up its LINE_SPACING stepper (build A's TNgC does the same). The panel binds it to
    /// LINE_SPACING itself (Jqv.ptPV).
    /// </summary>
    public class UOJ : R0q.G07
    {
        /// <summary>
        /// The controller is the style panel's (Jqv.ptPV passes its own); the box reads and writes
        /// its value through the panel, so it keeps no reference of its own.
        /// </summary>
        public UOJ(kxTi.KxTy controller)
            : base(true)
        {
            VxDz.txDm.oWct5B();
            jvpI(0d);
            gvpC(1000d);
            gvpQ(hVv.VV2.DT1g(wxDc.FxDB.bJku(207838)));
            hvp5(false);
        }
    }
}
