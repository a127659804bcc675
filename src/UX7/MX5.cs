using System;

namespace UX7
{
    /// <summary>
    /// Build B's uniform resource identifier (build C's C30.I3t): the parts of a URI string, as
    /// System.Uri parses them.
    /// </summary>
    public class MX5
    {
        private readonly Uri uri;

        public MX5(string uriString)
        {
            uri = new Uri(uriString, UriKind.Absolute);
        }

        public MX5(string uriString, Quaratia.Core.UriKind uriKind)
        {
            uri = new Uri(uriString, (UriKind)uriKind);
        }

        public string AbsoluteUri { get { return uri.AbsoluteUri; } }

        public string Host { get { return uri.Host; } }

        public bool c2xG() { return uri.IsAbsoluteUri; }

        public bool x2sw() { return uri.IsFile; }

        public bool F2sT() { return uri.IsUnc; }

        public string O2sb() { return uri.Scheme; }

        public string h2sa() { return uri.LocalPath; }

        public string[] A2s0() { return uri.Segments; }

        public override bool Equals(object other) { return other is MX5 otherUri && uri.Equals(otherUri.uri); }

        public override int GetHashCode() { return uri.GetHashCode(); }

        public override string ToString() { return uri.ToString(); }
    }
}
