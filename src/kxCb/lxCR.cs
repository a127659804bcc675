namespace kxCb
{
    /// <summary>
    /// What a file dialog is to show (build C): the platform services' dialog call
    /// (PtI.Ft1.VCtd) shows a save dialog for a JxCi.txCy, an open dialog for a DxCS.ixCM and a
    /// folder dialog for a vxCe.XxCK, and writes the choice back into it.
    /// </summary>
    public interface lxCR
    {
    }
}
