namespace az9
{
    /// <summary>A widget that keeps state of its own (tJh.vCFd sorts these out).</summary>
    public interface tzE
    {
    }
}
