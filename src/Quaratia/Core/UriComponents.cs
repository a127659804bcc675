using System;

namespace Quaratia.Core
{
    /// <summary>
    /// Parts of a URI that the program's own URI reader returns, with the values of the framework's
    /// System.UriComponents: AbsoluteUri is scheme, user info, host, port, path, query and
    /// fragment (127); PathAndQuery is path and query; KeepDelimiter keeps the "?" or "#" in front.
    /// </summary>
    [Flags]
    public enum UriComponents
    {
        UserInfo = 0x2,
        Host = 0x4,
        Port = 0x8,
        Path = 0x10,
        Query = 0x20,
        Fragment = 0x40,
        StrongPort = 0x80,
        PathAndQuery = Path | Query,
        AbsoluteUri = 0x7F,
        KeepDelimiter = 0x40000000
    }
}
