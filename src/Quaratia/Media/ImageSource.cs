using System;

namespace Quaratia.Media
{
    /// <summary>
    /// Where an image comes from: a URI string parsed as System.Uri parses it (build C's twin is
    /// C30.I3t).
    /// </summary>
    public class ImageSource
    {
        private readonly Uri uri;

        public ImageSource(string uriString, Quaratia.Core.UriKind uriKind)
        {
            uri = new Uri(uriString, (UriKind)uriKind);
        }

        public bool IsAbsolute() { return uri.IsAbsoluteUri; }

        public override string ToString() { return uri.ToString(); }
    }
}
