namespace yfM
{
    /// <summary>
    /// A small text button for panels: micro size, panel context (the twin of build A's
    /// TOVU.eOV1).
    /// </summary>
    public class tfi : Eff.wfO
    {
        public tfi(string text)
            : base(text, Quaratia.Platform.ControlSize.Micro, true, true, Quaratia.Platform.ControlContext.Panel)
        {
            VxDz.txDm.oWct5B();
        }
    }
}
