namespace a9v
{
    /// <summary>
    /// One run of formatted text as paragraphs hand it out (build C; G2L.B2j is one): it can write
    /// itself out as a dictionary of its settings.
    /// </summary>
    public interface l92
    {
        CmB.kmo BCFY();
    }
}
