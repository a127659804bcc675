namespace IKm
{
    /// <summary>
    /// The repeater data view shown in its own child window (Xdn.bCvn; build A: qc50.hc5e). Declared
    /// here under the name its callers use; its members and its model IKm.VKz are still to be
    /// written (see KKc.DKB for the uses).
    /// </summary>
    public class vKw
    {
    }
}
