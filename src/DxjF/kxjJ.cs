namespace DxjF
{
    /// <summary>
    /// The desktop implementation of FtZ.Mt4 that Fxjf.BClK creates (build A: PqVY.dqVB, build B:
    /// drvY.grvi).
    /// </summary>
    public class kxjJ : FtZ.Mt4
    {
        public kxjJ()
        {
            VxDz.txDm.oWct5B();
        }
    }
}
