namespace Ufs
{
    /// <summary>
    /// The text editor that the platform services create with its characters masked (bBga), for
    /// password entry (tClf&lt;MOz&gt;).
    /// </summary>
    public interface MOz : JOT.cOG
    {
    }
}
