namespace aVnB
{
    /// <summary>
    /// Build A's panel or page that belongs to a client window (rVnT.aVnH): the owner can read
    /// and replace that client. Build B's twin: yoj.Kow.
    /// </summary>
    public interface TVni
    {
        rVnT.aVnH Client { get; set; }
    }
}
