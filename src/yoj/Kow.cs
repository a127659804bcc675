namespace yoj
{
    /// <summary>
    /// Build B's panel or tree node that belongs to a client window (doC.coO): the owner can read
    /// and replace that client.
    /// </summary>
    public interface Kow
    {
        doC.coO Client { get; set; }
    }
}
