namespace Quaratia.Core
{
    /// <summary>
    /// How escaped characters come back from the URI reader (the values of System.UriFormat).
    /// </summary>
    public enum UriFormat
    {
        UriEscaped = 1,
        Unescaped = 2,
        SafeUnescaped = 3
    }
}
