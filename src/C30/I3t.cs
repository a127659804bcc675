using System;
using System.Text;

namespace C30
{
    /// <summary>
    /// Build C's uniform resource identifier: the parts of a URI string, as System.Uri parses them.
    /// A URI made with dontEscape keeps that flag, so readers give its parts unescaped.
    /// </summary>
    public class I3t
    {
        private readonly Uri uri;
        private readonly bool userEscaped;

        public I3t(string uriString) : this(uriString, false)
        {
        }

        public I3t(string uriString, bool dontEscape)
        {
            uri = new Uri(uriString, UriKind.Absolute);
            userEscaped = dontEscape;
        }

        public I3t(string uriString, Quaratia.Core.UriKind uriKind)
        {
            uri = new Uri(uriString, (UriKind)uriKind);
        }

        public string AbsoluteUri { get { return uri.AbsoluteUri; } }

        public string Host { get { return uri.Host; } }

        /// <summary>Whether the URI was made with dontEscape.</summary>
        public bool ATZW() { return userEscaped; }

        public bool zTZO() { return uri.IsAbsoluteUri; }

        public bool ITlA() { return uri.IsFile; }

        public bool TTl6() { return uri.IsUnc; }

        public string xTZ0() { return uri.Scheme; }

        public int mTZh() { return uri.Port; }

        public string kTZJ() { return uri.UserInfo; }

        public string dTlF() { return uri.AbsolutePath; }

        public string jTZy() { return uri.Query; }

        public string pTle() { return uri.Fragment; }

        public string zTlL() { return uri.LocalPath; }

        public string[] NTZs() { return uri.Segments; }

        /// <summary>
        /// Escapes every character outside the URI set as %XX of its UTF-8 bytes; an escape
        /// already in the text (% and two hex digits) is kept. '#' is escaped only with escapeHex,
        /// '[' and ']' only with escapeBrackets, and the reserved ;/?:@&amp;=+$, only with
        /// escapeReserved. Null gives an empty string.
        /// </summary>
        public static string mTlm(string str, bool escapeReserved, bool escapeHex, bool escapeBrackets)
        {
            if (str == null) return string.Empty;
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < str.Length; i++)
            {
                if (Uri.IsHexEncoding(str, i))
                {
                    s.Append(str, i, 3);
                    i += 2;
                    continue;
                }
                foreach (byte b in Encoding.UTF8.GetBytes(new char[] { str[i] }))
                {
                    char c = (char)b;
                    if (c <= 0x20 || c >= 0x7f || "<>%\"{}|\\^`".IndexOf(c) != -1 || (escapeHex && c == '#')
                        || (escapeBrackets && (c == '[' || c == ']')) || (escapeReserved && ";/?:@&=+$,".IndexOf(c) != -1))
                        s.Append(Uri.HexEscape(c));
                    else
                        s.Append(c);
                }
            }
            return s.ToString();
        }

        public override bool Equals(object other) { return uri.Equals(other is I3t otherUri ? otherUri.uri : other); }

        public override int GetHashCode() { return uri.GetHashCode(); }

        public override string ToString() { return uri.ToString(); }
    }
}
