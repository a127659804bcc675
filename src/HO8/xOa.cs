namespace HO8
{
    /// <summary>
    /// The multi-line text editor that the platform services create with its qC16 option on
    /// (tClf&lt;xOa&gt;); the same editor as tOu.ICachedVectorSource otherwise.
    /// </summary>
    public interface xOa : tOu.ICachedVectorSource
    {
    }
}
