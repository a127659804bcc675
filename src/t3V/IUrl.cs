namespace t3V
{
    /// <summary>
    /// Internal read-only view of a URL's parts: scheme, host, authority, path, query, fragment,
    /// and full text with or without its fragment.
    /// </summary>
    internal interface IUrl
    {
        string GetScheme();
        string AbsoluteUri { get; }
        string GetPathAndQuery();
        string GetAbsolutePath();
        string GetAuthority();
        string Host { get; }
        string GetQuery();
        string GetFragment();
        string GetText();
        string GetTextWithoutFragment();
    }
}
