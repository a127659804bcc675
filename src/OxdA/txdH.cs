namespace OxdA
{
    /// <summary>
    /// A value that copies itself for a new owner (build C; build A's Contracts.ICopyable).
    /// </summary>
    public interface txdH
    {
        /// <summary>
        /// newOwner defaults to null, so callers may copy without naming an owner.
        /// </summary>
        object Copy(gzw.qzn newOwner = null);
    }
}
