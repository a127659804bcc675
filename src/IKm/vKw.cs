namespace IKm
{
    /// <summary>
    /// The repeater data view shown in its own child window (Xdn.bCvn; build A: qc50.hc5e). Declared
    /// here under the name its callers use; the control and its window handling are in vKw.2.cs.
    /// Its model is the repeater panel Des.RepeaterView (KKc.DKB's callers knew it as IKm.VKz).
    /// </summary>
    public partial class vKw
    {
    }
}
