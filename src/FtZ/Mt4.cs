namespace FtZ
{
    /// <summary>
    /// The object the platform services hand out from BClK (build A: GUTu, build B: XOT.kOv); no
    /// caller in the tree uses a member of it.
    /// </summary>
    public interface Mt4
    {
    }
}
